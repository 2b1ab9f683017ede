/*
 * Shows the signature certificate from the inserted lock and that lock's pending business items,
 * and opens the certificate-extension, seal-change and per-item dialogs. GetCertList fills
 * lisCert; GetSignCert picks from it the signature certificate that every dialog receives.
 * BindYwList asks the server for the lock's items and fills the grid. Both public methods move
 * themselves to the UI thread, and every dialog refreshes the grid when it closes.
 */
using certreqLib;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ValnoNo.BianGeng;
using ValnoNo.Defer;
using ValnoNo.Helper;

namespace ValnoNo.UC
{
    /// <summary>
    /// 业务办理：证书延期、签章变更和待办业务
    /// </summary>
    public partial class UC_Ywbl : UserControl
    {
        /// <summary>
        /// 锁中的证书
        /// </summary>
        private List<CertificateModel> lisCert = new List<CertificateModel>();

        public UC_Ywbl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 保存锁中的证书，cc为null表示没有锁
        /// </summary>
        public void GetCertList(ICertificateCollectionX cc)
        {
            // 业务窗体在后台线程中重新加载证书，证书列表和控件只在界面线程中修改
            if (this.InvokeRequired)
            {
                // Invoke blocks the calling thread until the UI-thread run finishes.
                this.Invoke(new Action(() => GetCertList(cc)));
                return;
            }
            // Cleared first, so a null cc leaves the list empty and the label shows that no
            // certificate was found.
            lisCert.Clear();
            if (cc != null)
            {
                OneCertHelper.GetCertList(cc, ref lisCert);
            }
            CertificateModel cert = GetSignCert();
            if (cert == null)
            {
                lblCert.Text = "未检测到签名证书";
            }
            else
            {
                lblCert.Text = "当前证书：" + cert.CusName + "（" + cert.Zjhm + "）  有效期至：" + cert.NotAfterSystemTime;
            }
        }

        /// <summary>
        /// 按锁号获取待办业务
        /// </summary>
        public void BindYwList()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(BindYwList));
                return;
            }
            // Rows are cleared before the lock check, so items of a removed lock do not stay on
            // screen.
            dgvYw.Rows.Clear();
            string keyno = OneCertHelper.GetKeyNo();
            if (string.IsNullOrEmpty(keyno))
            {
                lblMsg.Text = "未检测到CA锁";
                return;
            }
            string msg = "";
            DataTable dt = ReqHelper.GetDataTableRequest(Program.baseCUrl + "APP/GetYwList", "keyno=" + keyno, ref msg);
            foreach (DataRow dr in dt.Rows)
            {
                int ywlx = Convert.ToInt32(dr["ywlx"]);
                // 只有变更名称和变更签章在本程序中办理
                string cz = (ywlx == (int)BusinessType.变更名称 || ywlx == (int)BusinessType.变更签章) ? "办理" : "";
                // Values follow the grid's column order; ywid and ywlx go into hidden columns that
                // the click handler reads back, and ywlx is stored as an int so the cast there
                // holds.
                dgvYw.Rows.Add(((BusinessType)ywlx).ToString(), dr["cusname"], dr["ywstate"], dr["createtime"], cz, dr["ywid"], ywlx);
            }
            // A message from the request takes precedence over the empty-list text.
            if (!string.IsNullOrEmpty(msg))
            {
                lblMsg.Text = msg;
            }
            else
            {
                lblMsg.Text = dt.Rows.Count == 0 ? "暂无待办业务" : "";
            }
        }

        /// <summary>
        /// 签名证书
        /// </summary>
        private CertificateModel GetSignCert()
        {
            // Returns the first certificate whose Usage is 签名, or null if there is none, which
            // OpenForm reports as no lock.
            return lisCert.Find(c => c.Usage == "签名");
        }

        /// <summary>
        /// 用签名证书打开业务窗体，关闭后重新获取待办业务
        /// </summary>
        private void OpenForm(Func<CertificateModel, Form> create)
        {
            CertificateModel cert = GetSignCert();
            if (cert == null)
            {
                MessageBox.Show("未检测到签名证书，请插入CA锁！", "提示");
                return;
            }
            try
            {
                // The dialog is modal and is disposed when it closes.
                using (Form form = create(cert))
                {
                    form.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                Tools.WriteLog(ex.Message, "OpenForm");
                MessageBox.Show(ex.Message, "提示");
            }
            // Reached after the dialog closes and after a failure, so the grid is refreshed in
            // both cases.
            BindYwList();
        }

        private void btnDefer_Click(object sender, EventArgs e)
        {
            OpenForm(cert => new CFCAForm(cert));
        }

        private void btnSeal_Click(object sender, EventArgs e)
        {
            OpenForm(cert => new SealForm(cert));
        }

        private void dgvYw_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Ignores the header row (index -1) and clicks outside the operation column.
            if (e.RowIndex < 0 || e.ColumnIndex != colCz.Index)
            {
                return;
            }
            DataGridViewRow row = dgvYw.Rows[e.RowIndex];
            string ywid = row.Cells[colYwid.Index].Value.ToString();
            int ywlx = (int)row.Cells[colYwlx.Index].Value;
            // Other types have empty link text and fall through with no action.
            if (ywlx == (int)BusinessType.变更名称)
            {
                OpenForm(cert => new NameYwForm(cert, ywid));
            }
            else if (ywlx == (int)BusinessType.变更签章)
            {
                OpenForm(cert => new SealYwForm(cert, ywid));
            }
        }
    }
}
