/*
 * Value type that pairs two strings, Antecedent and Dependent, for one USB device link.
 */
using System.Management;

namespace ValnoNo.Helper
{
    /// <summary>
    /// USB 设备结构体
    /// </summary>
    public struct USBControllerDevice
    {
        public string Antecedent;
        public string Dependent;
    }
}
