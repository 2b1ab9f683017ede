/*
 * Sequential layout keeps the eight 16-bit fields in declaration order, and that order must not
 * change for the native calls.
 */
using System;
using System.Runtime.InteropServices;

namespace ValnoNo
{
    /// <summary>
    /// Win32 SYSTEMTIME，供 kernel32 的 SetLocalTime/GetLocalTime 使用
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SystemTime
    {
        public ushort wYear;
        public ushort wMonth;
        public ushort wDayOfWeek;
        public ushort wDay;
        public ushort wHour;
        public ushort wMinute;
        public ushort wSecond;
        public ushort wMilliseconds;

        /// <summary>
        /// Copies each component unchanged, ignoring the DateTime's Kind. DayOfWeek gives Sunday as
        /// 0, which matches the native numbering.
        /// </summary>
        public void FromDateTime(DateTime time)
        {
            wYear = (ushort)time.Year;
            wMonth = (ushort)time.Month;
            wDayOfWeek = (ushort)time.DayOfWeek;
            wDay = (ushort)time.Day;
            wHour = (ushort)time.Hour;
            wMinute = (ushort)time.Minute;
            wSecond = (ushort)time.Second;
            wMilliseconds = (ushort)time.Millisecond;
        }
    }
}
