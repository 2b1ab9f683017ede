namespace ValnoNo.Helper
{
    /// <summary>
    /// 证书信息（OneCertHelper.GetCertList 从锁中读出的一张证书）
    /// </summary>
    public class CertificateModel
    {
        public string Subject { get; set; }
        /// <summary>
        /// 颁发机构 JSCA/CFCA/GXCA
        /// </summary>
        public string CaName { get; set; }
        public string SerialNumber { get; set; }
        public string ProviderName { get; set; }
        public int Keybits { get; set; }
        public string ContainerName { get; set; }
        public string NotBeforeSystemTime { get; set; }
        public string NotAfterSystemTime { get; set; }
        /// <summary>
        /// 用途 签名/加密
        /// </summary>
        public string Usage { get; set; }
        public string SignatureAlgorithm { get; set; }
        /// <summary>
        /// 客户名称
        /// </summary>
        public string CusName { get; set; }
        /// <summary>
        /// 证件号码
        /// </summary>
        public string Zjhm { get; set; }
        /// <summary>
        /// 客户类型 1法人 2个人 3其他
        /// </summary>
        public int CusType { get; set; }
        /// <summary>
        /// 证件类型
        /// </summary>
        public string Zjlx { get; set; }
    }
}
