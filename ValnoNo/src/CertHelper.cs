/*
 * Drives a CryptoAgent object to create a PKCS#10 certificate request and later import the issued
 * certificates into the same key container. Settings are shared through public static fields:
 * keyLength and cspName are written by the CFCAHelper builders, and PKCS10Requisition fills
 * containerName, which InstallCert reads. PKCS10Requisition must therefore succeed before
 * InstallCert. Neither method throws: PKCS10Requisition signals failure with an empty string, and
 * InstallCert returns an error description instead of its success text.
 */
using System;
using CryptoKitLib;
using System.Runtime.InteropServices;
namespace ValnoNo
{
    public static class CertHelper
    {
        [DllImport("advapi32.dll", EntryPoint = "CryptAcquireContextW", ExactSpelling = true, CharSet = CharSet.Unicode)]
        public static extern bool CryptAcquireContext(ref System.IntPtr phProv, string pszContainer, string pszProvider, uint dwProvType, uint dwFlags);
        /// <summary>
        /// Native export called only when cspName matches one particular provider name, and only
        /// before a new key pair is requested.
        /// </summary>
        [DllImport("HenryTech_CertIECtrl.dll")]
        private static extern bool HD_ClearEmptyContainer();
        /// <summary>
        /// A single CryptoAgent instance is shared by every call in the process; both methods set
        /// the key algorithm and CSP info on it before use.
        /// </summary>
        static CryptoAgent CryptoAgent = new CryptoAgent();
        #region 申请证书参数
        /// <summary>
        /// 密钥算法
        /// </summary>
        public static string keyAlg = "RSA";
        /// <summary>
        /// 摘要算法
        /// </summary>
        public static string digestAlg = "SHA1";
        /// <summary>
        /// 密钥长度
        /// </summary>
        public static int keyLength = 0;
        /// <summary>
        /// 密钥提供者
        /// </summary>
        public static string cspName = "";

        /// <summary>
        /// 申请证书的DN
        /// </summary>
        public static string subjectDN = "CN=certRequisition,O=CFCA TEST CA,C=CN";
        /// <summary>
        /// 需要释放的公私钥容器
        /// </summary>
        public static string containerName = "";
        /// <summary>
        /// 证书类型,1代表签名证书，2代表加密证书
        /// </summary>
        public static int certType = 2;

        /// <summary>
        /// 申请证书类型
        /// </summary>
        public enum CertType
        {
            /// <summary>
            /// 临时证书（只有签名证书）
            /// </summary>
            CERTTYPE_EMPORP_TEMP = 1
        }

        #endregion 
        /// <summary>
        /// PKCS#10证书申请
        /// </summary>
        public static string PKCS10Requisition(int certType)
        {
            // The certType parameter shadows the static field, so the value passed here goes only
            // to the request call and does not change which import path InstallCert takes.
            try
            {
                if (cspName == "HenryTech Cryptographic Service Provider")
                {
                    HD_ClearEmptyContainer();
                }

                #region 设置KeyAlgorithm和CSP信息
                bool flag;
                // Order matters: CSP info, then key algorithm, then request generation, then the
                // container name. Any failed step returns an empty string, and the error text is
                // logged only for a missing container or an exception.
                flag = CryptoAgent.CFCA_SetCSPInfo(keyLength, cspName);
                if (!flag)
                {
                    string errMsg = CryptoAgent.GetLastErrorDesc();
                    return "";
                }
                else
                {

                    flag = CryptoAgent.CFCA_SetKeyAlgorithm(keyAlg);
                    if (!flag)
                    {
                        string errMsg = CryptoAgent.GetLastErrorDesc();
                        return "";
                    }
                }
                #endregion
                #region 申请
                string csr = "";
                // With RSA, any digest setting other than SHA1 selects the MD5 request call.
                // Non-RSA algorithms always use the default call and ignore digestAlg.
                if (keyAlg == "RSA")
                {
                    if (digestAlg != "SHA1")
                    {
                        csr = CryptoAgent.CFCA_PKCS10CertRequisitionwithMD5(subjectDN, certType, 0);
                    }
                    else
                    {
                        csr = CryptoAgent.CFCA_PKCS10CertRequisition(subjectDN, certType, 0);
                    }
                }
                else
                {
                    csr = CryptoAgent.CFCA_PKCS10CertRequisition(subjectDN, certType, 0);
                }
                if (csr == "")
                {
                    string errMsg = CryptoAgent.GetLastErrorDesc();
                    return "";
                }
                #endregion
                // The container name is kept in the static field so that a later InstallCert
                // imports into the container created for this request.
                containerName = CryptoAgent.CFCA_GetContainer();
                if (containerName == "")
                {
                    string errMsg = CryptoAgent.GetLastErrorDesc();
                    Tools.WriteLog(errMsg, "PKCS10Requisition");
                    return "";
                }
                return csr;
            }
            catch (Exception e)
            {
                string errMsg = CryptoAgent.GetLastErrorDesc();
                Tools.WriteLog(errMsg, "PKCS10Requisition");
                return "";
            }

        }
        /// <summary>
        /// 安装证书
        /// </summary>
        /// <param name="signCert">签名证书</param>
        /// <param name="encryptCert_PublickeyCert">加密证书的公钥证书</param>
        /// <param name="encryptCert_PrivateData">加密证书的私钥数据</param>
        public static string InstallCert(string signCert = "", string encryptCert_PublickeyCert = "", string encryptCert_PrivateData = "")
        {
            // When certType is 1, only the signature certificate is imported, with flag 1. Any
            // other value requires both encryption parts, imports the signature certificate with
            // flag 2, and then imports the encryption material with flag 3.
            try
            {
                bool flag = CryptoAgent.CFCA_SetKeyAlgorithm(keyAlg);
                if (!flag)
                {
                    string errMsg = CryptoAgent.GetLastErrorDesc();
                    return errMsg;
                }
                flag = CryptoAgent.CFCA_SetCSPInfo(keyLength, cspName);
                if (!flag)
                {
                    string errMsg = CryptoAgent.GetLastErrorDesc();
                    return errMsg;
                }
                // An empty containerName means PKCS10Requisition has not succeeded in this
                // process, so there is no container to import into.
                if (containerName == "")
                {
                    return "密钥容器名称内容为空";
                }
                flag = false;
                if (certType == 1)//下载的证书为签名证书
                {
                    flag = CryptoAgent.CFCA_ImportSignCert(1, signCert, containerName);
                    if (!flag)
                    {
                        string errMsg = CryptoAgent.GetLastErrorDesc();
                        return errMsg;
                    }
                    return "安装成功";
                }
                else //下载的证书为加密证书，先安装签名部分
                {
                    if (encryptCert_PublickeyCert == "")
                    {
                        return "加密证书公钥证书内容为空";
                    }
                    if (encryptCert_PrivateData == "")
                    {
                        return "加密证书私钥数据为空";
                    }
                    // The signature certificate is imported before the encryption material; if
                    // that import fails, the encryption import is never attempted.
                    flag = CryptoAgent.CFCA_ImportSignCert(2, signCert, containerName);
                    if (!flag)
                    {
                        string errMsg = CryptoAgent.GetLastErrorDesc();
                        return errMsg;
                    }
                    flag = CryptoAgent.CFCA_ImportEncryptCert(encryptCert_PrivateData, encryptCert_PublickeyCert, containerName, 3);
                    if (!flag)
                    {
                        string errMsg = CryptoAgent.GetLastErrorDesc();
                        return errMsg;
                    }
                    return "安装成功";
                }
            }
            catch (Exception e)
            {
                string errMsg = CryptoAgent.GetLastErrorDesc();
                return errMsg;
            }
        }
    }
}
