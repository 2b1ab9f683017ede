namespace ValnoNo.Helper
{
    public class MSealInfo_Log
    {
        public string ywid { get; set; }
        public string sealinfo { get; set; }
    }

    /// <summary>
    /// All fields are strings except state. receivables must parse as a decimal for Apply. Apply
    /// and Defer send validtime with "月" appended, so it holds months; BianGeng ignores it and
    /// sends "1年".
    /// </summary>
    public class MSealInfo
    {
        #region 基本信息
        public string ywid { get; set; }
        public string ywlx { get; set; }
        public string needfp { get; set; }
        public string email { get; set; }
        public string businessid { get; set; }
        public int state { get; set; }
        public string projectname { get; set; }
        /// <summary>
        /// 个人/企业名称
        /// </summary>
        public string customername { get; set; }
        /// <summary>
        /// 印章/Key编号
        /// </summary>
        public string keysn { get; set; }
        #endregion

        #region 印章-制作需要
        /// <summary>
        /// 单位名称
        /// </summary>
        public string ownedEnterprises { get; set; }

        /// <summary>
        /// 收款金额
        /// </summary>
        public string receivables { get; set; }

        /// <summary>
        /// 年限
        /// </summary>
        public string validtime { get; set; }

        /// <summary>
        /// 角色证件号
        /// </summary>
        public string paperNum1 { get; set; }

        /// <summary>
        /// 客户类别
        /// </summary>
        public string customerType { get; set; }

        /// <summary>
        /// 联系人姓名
        /// </summary>
        public string contactor { get; set; }

        /// <summary>
        /// 联系人电话
        /// </summary>
        public string contactorNum { get; set; }

        /// <summary>
        /// 用章人员类型
        /// </summary>
        public string typesOfPersonnel { get; set; }

        /// <summary>
        /// 角色证件类型
        /// </summary>
        public string paperType1 { get; set; }

        /// <summary>
        /// 签章信息
        /// </summary>
        public string sealdata { get; set; }

        /// <summary>
        /// 备注信息
        /// </summary>
        public string remark { get; set; }

        /// <summary>
        /// 支付类型
        /// </summary>
        public string paytype { get; set; }

        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        public string bz { get; set; } = string.Empty;
        #endregion
    }
}
