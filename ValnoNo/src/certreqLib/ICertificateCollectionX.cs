/*
 * COM interop interface for a certificate collection, matched by its GUID and marked
 * TypeIdentifier for type equivalence, exposing a count, positional access and a Load call.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace certreqLib
{
    [ComImport, Guid("74191BDB-BDDE-4BB3-B4A1-B08FE3B0BB32"), TypeIdentifier]
    public interface ICertificateCollectionX
    {
        [DispId(4)]
        int Size
        {
            // InternalCall means the accessor has no managed body; calls go through the runtime's
            // COM interop.
            [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
            get;
        }
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        CertificateX GetAt([In] int pos);
        /// <summary>
        /// Unlike Size, CryptoInterface can be both read and written.
        /// </summary>
        [DispId(11)]
        int CryptoInterface
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
            set;
        }
        /// <summary>
        /// Load returns an int whose meaning is defined by the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        int Load();
    }
}
