// 替身：证书控件 CryptoKitLib 的 CryptoAgent（在 U 盾上生成密钥对和 PKCS#10 申请，安装证书）。
// U 盾是 UKEY_DIR 目录：申请时新建一个容器目录，私钥存为 sign.key；安装时证书存为 sign.cer、
// enc.cer（Base64 的 DER），加密私钥数据存为 enc.key。密钥、申请与校验都由 openssl 命令完成，
// 只支持 RSA，SM2 返回错误信息。
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using certreqLib;

namespace CryptoKitLib
{
    public class CryptoAgent
    {
        private int keyLength;
        private string cspName = "";
        private string keyAlg = "";
        private string container = "";
        private string lastError = "";

        /// <summary>
        /// 最后一次失败的错误信息
        /// </summary>
        public string GetLastErrorDesc()
        {
            return lastError;
        }

        /// <summary>
        /// 设置密钥长度和 CSP，CSP 必须是已插入的 U 盾所应答的
        /// </summary>
        public bool CFCA_SetCSPInfo(int keyLength, string cspName)
        {
            if (!UKeyDir.Inserted)
            {
                return Fail("未检测到U盾");
            }
            if (!UKeyDir.AnswersTo(cspName))
            {
                return Fail("U盾不支持该CSP：" + cspName);
            }
            if (keyLength != 1024 && keyLength != 2048)
            {
                return Fail("不支持的密钥长度：" + keyLength);
            }
            this.keyLength = keyLength;
            this.cspName = cspName;
            return true;
        }

        /// <summary>
        /// 设置密钥算法，只支持 RSA
        /// </summary>
        public bool CFCA_SetKeyAlgorithm(string keyAlg)
        {
            if (keyAlg == "SM2")
            {
                return Fail("不支持SM2算法，只支持RSA");
            }
            if (keyAlg != "RSA")
            {
                return Fail("不支持的密钥算法：" + keyAlg);
            }
            this.keyAlg = keyAlg;
            return true;
        }

        /// <summary>
        /// 在新容器中生成密钥对，返回 SHA1 签名的 PKCS#10 申请（Base64 的 DER），失败返回 ""
        /// </summary>
        public string CFCA_PKCS10CertRequisition(string subjectDN, int certType, int flag)
        {
            return Requisition(subjectDN, "-sha1");
        }

        /// <summary>
        /// 同上，申请用 MD5 签名
        /// </summary>
        public string CFCA_PKCS10CertRequisitionwithMD5(string subjectDN, int certType, int flag)
        {
            return Requisition(subjectDN, "-md5");
        }

        /// <summary>
        /// 最近一次申请所用的容器名称
        /// </summary>
        public string CFCA_GetContainer()
        {
            if (container == "")
            {
                Fail("尚未生成密钥容器");
            }
            return container;
        }

        /// <summary>
        /// 安装签名证书：证书公钥须与容器中的私钥成对
        /// </summary>
        public bool CFCA_ImportSignCert(int certType, string signCert, string containerName)
        {
            string dir = ContainerDir(containerName);
            if (dir == null)
            {
                return false;
            }
            byte[] der;
            if (!Decode(signCert, out der))
            {
                return false;
            }
            byte[] certKey, ownKey = null;
            string err = Run("x509 -inform DER -noout -pubkey", der, out certKey)
                ?? Run("pkey -pubout -in " + Quote(Path.Combine(dir, "sign.key")), null, out ownKey);
            if (err != null)
            {
                return Fail("证书解析失败：" + err);
            }
            if (Encoding.ASCII.GetString(certKey) != Encoding.ASCII.GetString(ownKey))
            {
                return Fail("证书公钥与容器" + containerName + "中的密钥不匹配");
            }
            File.WriteAllText(Path.Combine(dir, "sign.cer"), Convert.ToBase64String(der));
            return true;
        }

        /// <summary>
        /// 安装加密证书及 CA 下发的加密私钥数据
        /// </summary>
        public bool CFCA_ImportEncryptCert(string privateData, string encCert, string containerName, int flag)
        {
            string dir = ContainerDir(containerName);
            if (dir == null)
            {
                return false;
            }
            byte[] der, text;
            if (!Decode(encCert, out der))
            {
                return false;
            }
            if (string.IsNullOrEmpty(privateData))
            {
                return Fail("加密私钥数据为空");
            }
            string err = Run("x509 -inform DER -noout -subject", der, out text);
            if (err != null)
            {
                return Fail("加密证书解析失败：" + err);
            }
            File.WriteAllText(Path.Combine(dir, "enc.cer"), Convert.ToBase64String(der));
            File.WriteAllText(Path.Combine(dir, "enc.key"), privateData);
            return true;
        }

        private string Requisition(string subjectDN, string digest)
        {
            if (cspName == "" || !UKeyDir.AnswersTo(cspName))
            {
                Fail("未设置U盾支持的CSP");
                return "";
            }
            if (keyAlg != "RSA")
            {
                Fail("未设置密钥算法");
                return "";
            }
            string name = Guid.NewGuid().ToString("B").ToUpper();
            string dir = Path.Combine(UKeyDir.Root, name);
            string key = Path.Combine(dir, "sign.key");
            Directory.CreateDirectory(dir);
            byte[] p10;
            string err = Run("genrsa -out " + Quote(key) + " " + keyLength, null, out p10)
                ?? Run("req -new -utf8 " + digest + " -outform DER -key " + Quote(key) + " -subj " + Quote(ToSubj(subjectDN)), null, out p10);
            if (err != null)
            {
                Directory.Delete(dir, true);
                Fail("生成证书申请失败：" + err);
                return "";
            }
            container = name;
            return Convert.ToBase64String(p10);
        }

        /// <summary>
        /// "CN=a,O=b,C=CN" 转为 openssl 的 "/C=CN/O=b/CN=a"（字符串中最后一项是 DER 中的第一项）
        /// </summary>
        private static string ToSubj(string dn)
        {
            var parts = dn.Split(',').Select(p => p.Trim()).Where(p => p != "").Reverse();
            return string.Concat(parts.Select(p => "/" + p.Replace("/", "\\/")));
        }

        /// <summary>
        /// 已插入的 U 盾上已有的容器目录，否则记录错误并返回 null
        /// </summary>
        private string ContainerDir(string containerName)
        {
            string dir = Path.Combine(UKeyDir.Root, containerName ?? "");
            if (!UKeyDir.Inserted || string.IsNullOrEmpty(containerName) || !File.Exists(Path.Combine(dir, "sign.key")))
            {
                Fail("U盾上没有密钥容器：" + containerName);
                return null;
            }
            return dir;
        }

        private bool Decode(string base64, out byte[] der)
        {
            der = null;
            try
            {
                der = Convert.FromBase64String(base64 ?? "");
            }
            catch (FormatException)
            {
            }
            if (der == null || der.Length == 0)
            {
                return Fail("证书内容不是有效的Base64");
            }
            return true;
        }

        private bool Fail(string msg)
        {
            lastError = msg;
            return false;
        }

        /// <summary>
        /// 运行 openssl，成功返回 null 并给出标准输出，失败返回错误输出
        /// </summary>
        private static string Run(string args, byte[] input, out byte[] output)
        {
            var psi = new ProcessStartInfo("openssl", args)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (var p = Process.Start(psi))
            {
                Task<string> err = p.StandardError.ReadToEndAsync();
                if (input != null)
                {
                    p.StandardInput.BaseStream.Write(input, 0, input.Length);
                }
                p.StandardInput.Close();
                var ms = new MemoryStream();
                p.StandardOutput.BaseStream.CopyTo(ms);
                p.WaitForExit();
                output = ms.ToArray();
                return p.ExitCode == 0 ? null : err.Result.Trim();
            }
        }

        /// <summary>
        /// 一个命令行参数加上双引号（Mono 按 shell 规则拆分参数）
        /// </summary>
        private static string Quote(string arg)
        {
            var sb = new StringBuilder("\"");
            foreach (char c in arg)
            {
                if (c == '\\' || c == '"' || c == '$' || c == '`')
                {
                    sb.Append('\\');
                }
                sb.Append(c);
            }
            return sb.Append('"').ToString();
        }
    }
}
