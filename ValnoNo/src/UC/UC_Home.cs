/*
 * Shows the certificates of a certificate collection in a read-only grid, with a tip line above
 * it. Both public methods marshal themselves onto the UI thread, so background work can call them
 * directly.
 */
using certreqLib;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ValnoNo.Helper;

namespace ValnoNo.UC
{
    /// <summary>
    /// 首页：CA锁中的证书列表和提示
    /// </summary>
    public partial class UC_Home : UserControl
    {
        public UC_Home()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 列出锁中的证书，cc为null时清空列表
        /// </summary>
        public void GetCertList(ICertificateCollectionX cc)
        {
            // 检测和业务窗体在后台线程中重新加载证书，控件只在界面线程中修改
            if (this.InvokeRequired)
            {
                // Invoke blocks the calling thread while the UI thread runs this same method,
                // which then passes the check and updates the grid.
                this.Invoke(new Action(() => GetCertList(cc)));
                return;
            }
            // Clearing first means null empties the grid, and each call replaces the list instead
            // of appending to it.
            this.dgvCert.Rows.Clear();
            if (cc == null)
            {
                return;
            }
            List<CertificateModel> lisCert = new List<CertificateModel>();
            OneCertHelper.GetCertList(cc, ref lisCert);
            foreach (CertificateModel cert in lisCert)
            {
                // Values go in the designer's column order: CA, holder name, ID number, expiry and
                // usage.
                this.dgvCert.Rows.Add(cert.CaName, cert.CusName, cert.Zjhm, cert.NotAfterSystemTime, cert.Usage);
            }
        }

        /// <summary>
        /// 显示提示信息
        /// </summary>
        public void SetTip(string msg)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => SetTip(msg)));
                return;
            }
            this.lblTip.Text = msg;
        }
    }
}
