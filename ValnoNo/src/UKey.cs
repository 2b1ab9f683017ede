/*
 * Lists the key container names held by a named cryptographic provider through the Windows
 * CryptoAPI. Win32 declares the advapi32 imports. GetContainerNames opens a verify-only context on
 * the provider, asks for PP_ENUMCONTAINERS repeatedly until the call fails, and then releases the
 * context. A failure to open the provider is logged with its Win32 error code and message.
 */
using System;
using System.Text;
using System.Collections;
using System.Runtime.InteropServices;
using ValnoNo.Helper;
using System.ComponentModel;

namespace ValnoNo
{
    #region windows API
    public class Win32
    {
        /// <summary>
        /// CharSet.Auto binds to the Unicode CryptAcquireContextW on current Windows versions.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "CryptAcquireContext", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool CryptAcquireContext(ref IntPtr hProv, string pszContainer, string pszProvider, uint dwProvType, uint dwFlags);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptReleaseContext(IntPtr hProv, uint dwFlags);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptGetProvParam(
            IntPtr hProv,
            uint dwParam,
            [In, Out] byte[] pbData,
            ref uint dwDataLen,
            uint dwFlags);

        /// <summary>
        /// This overload marshals pbData as an ANSI string buffer, which is how GetContainerNames
        /// receives each container name.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptGetProvParam(
            IntPtr hProv,
            uint dwParam,
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder pbData,
            ref uint dwDataLen,
            uint dwFlags);
    }
    #endregion
    /// <summary>
    /// 证书容器的具体操作，列出，查询，删除
    /// </summary>
    public static class KeyContainers
    {
        private const uint PROV_RSA_FULL = 1;
        private const uint CRYPT_VERIFYCONTEXT = 0xF0000000;
        private const uint CRYPT_FIRST = 1;
        private const uint PP_ENUMCONTAINERS = 2;
        private const uint CRYPT_MACHINE_KEYSET = 0x00000020;

        /// <summary>
        /// 枚举所有的证书容器并返回列表
        /// </summary>
        /// <returns>string[]</returns>
        public static string[] GetContainerNames(string provider)
        {
            // Returns null both when the provider cannot be opened and when it holds no
            // containers, so callers must handle null rather than an empty array.
            ArrayList containerList = new ArrayList();

            const int BUFFER_SIZE = 1024;
            byte[] pbData = new byte[BUFFER_SIZE];
            uint dataLen = BUFFER_SIZE;
            string strPvdName = null;
            uint provType = PROV_RSA_FULL;
            // CRYPT_VERIFYCONTEXT opens the provider without a particular container, which is why
            // strPvdName is null.
            uint flags = CRYPT_VERIFYCONTEXT;
            uint dwParam = PP_ENUMCONTAINERS;
            IntPtr hPvd = IntPtr.Zero; //先声明一个空指针  
            uint dwFlags = 0;

            //首先打开加密服务提供者  
            bool bRet = Win32.CryptAcquireContext(ref hPvd, strPvdName, provider, provType, flags);   //指定默认的服务提供者；  
            if (!bRet)
            {
                showWin32Error(Marshal.GetLastWin32Error());
                return null;
            }

            //枚举容器对象  
            // CRYPT_FIRST restarts the enumeration on the first call, and 0 continues it. The loop
            // ends when the call returns false.
            dwFlags = CRYPT_FIRST;
            StringBuilder str = new StringBuilder(BUFFER_SIZE);
            //依次读取容器名称，S为字符串结束符为空时结束，可以参考DATA_BLOB  
            while (Win32.CryptGetProvParam(hPvd, dwParam, str, ref dataLen, dwFlags))
            {
                dwFlags = 0;

                containerList.Add(str.ToString());
                // dataLen is reset on each pass because the call overwrites it with the length of
                // the name just read; without the reset, a short name would cap the next read.
                dataLen = BUFFER_SIZE;
            }
            if (hPvd != IntPtr.Zero)
                Win32.CryptReleaseContext(hPvd, 0);

            if (containerList.Count == 0)
                return null;
            else
                return (string[])containerList.ToArray(typeof(string));
        }

        /// <summary>
        /// Logs the numeric code and the system message text through Tools.WriteLog, and throws
        /// nothing.
        /// </summary>
        public static void showWin32Error(int errorcode)
        {
            Win32Exception x = new Win32Exception(errorcode);
            Tools.WriteLog("Error code:" + x.NativeErrorCode.ToString());
            Tools.WriteLog("Error message: " + x.Message);
        }
    }
}
