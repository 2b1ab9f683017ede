/*
 * Value type grouping the fields that identify and describe one Plug and Play device, together
 * with its class GUID.
 */
using System;
using System.Runtime.InteropServices;
using System.Management;

namespace ValnoNo
{
    public struct PnPEntityInfo
    {
        public string PNPDeviceID;
        public string Name;
        public string Description;
        public string Service;
        public string Status;
        /// <summary>
        /// Vendor and product identifiers are held as 16-bit unsigned numbers.
        /// </summary>
        public ushort VendorID;
        public ushort ProductID;
        public Guid ClassGuid;
    }
}
