// 替身：证书客户端组件 certreqLib 中 CLSID 920FDA6B-BA6D-4171-897A-1C44D6E180FA 的 COM 类
// （U 盾内证书的集合）。Load 读取 UKEY_DIR 各容器目录中的 sign.cer（签名）与 enc.cer（加密）。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace certreqLib
{
    [Guid("920FDA6B-BA6D-4171-897A-1C44D6E180FA")]
    public class CertificateCollectionX : ICertificateCollectionX
    {
        private readonly List<CertificateX> certs = new List<CertificateX>();

        public int Size
        {
            get { return certs.Count; }
        }

        public CertificateX GetAt(int pos)
        {
            return certs[pos];
        }

        /// <summary>
        /// 只保存设置的值
        /// </summary>
        public int CryptoInterface { get; set; }

        /// <summary>
        /// 读取锁内全部证书，返回证书个数
        /// </summary>
        public int Load()
        {
            certs.Clear();
            string provider = UKeyDir.ReadLine("csp");
            foreach (string container in UKeyDir.Containers())
            {
                string dir = Path.Combine(UKeyDir.Root, container);
                AddCert(Path.Combine(dir, "sign.cer"), 1, provider, container);
                AddCert(Path.Combine(dir, "enc.cer"), 2, provider, container);
            }
            return certs.Count;
        }

        private void AddCert(string file, int keyUsage, string provider, string container)
        {
            if (!File.Exists(file))
            {
                return;
            }
            var cert = new X509Certificate2(Convert.FromBase64String(File.ReadAllText(file).Trim()));
            certs.Add(new Certificate
            {
                Issuer = cert.Issuer,
                Subject = cert.Subject,
                KeyUsage = keyUsage,
                SerialNumber = cert.SerialNumber,
                ProviderName = provider,
                Keybits = cert.PublicKey.Key.KeySize,
                ContainerName = container,
                NotBeforeSystemTime = cert.NotBefore.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                NotAfterSystemTime = cert.NotAfter.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                SignatureAlgorithm = cert.SignatureAlgorithm.FriendlyName
            });
        }

        private class Certificate : CertificateX
        {
            public string Issuer { get; set; }
            public string Subject { get; set; }
            public int KeyUsage { get; set; }
            public string SerialNumber { get; set; }
            public string ProviderName { get; set; }
            public int Keybits { get; set; }
            public string ContainerName { get; set; }
            public string NotBeforeSystemTime { get; set; }
            public string NotAfterSystemTime { get; set; }
            public string SignatureAlgorithm { get; set; }
        }
    }
}
