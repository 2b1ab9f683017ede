/*
 * Runs a step-by-step seal change for the certificate on the inserted key by bringing one of five
 * full-size panels to the front: panLoading, the uploads panel panFj, the invoice panel panInfo,
 * the payment panel panPay and the finished panel panFP. When the form is shown, a
 * BackgroundWorker reads the seal info from the key, and a second worker looks up the project
 * record by certificate serial number. The uploads panel opens only if that lookup succeeds and
 * returns a payurl. Next posts the business, invoice and attachment JSON to APP/AddYw; a positive
 * amount yields a payment QR code, and timer1 polls until the server answers "1". The fields msg,
 * htXm, htYw and model carry state from the worker threads to the completion handlers.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using Newtonsoft.Json;
using System.Linq;
using System.Web;
using System.Collections.Generic;
using ValnoNo.Helper;

namespace ValnoNo.BianGeng
{
    public partial class SealForm : Form
    {
        #region 全局变量
        /// <summary>
        /// Holds the certificate passed to the constructor; Init writes ProviderName onto this same
        /// object, and its Keybits, ProviderName and SignatureAlgorithm later set the CertHelper
        /// statics.
        /// </summary>
        private CertificateModel certificateModel = new CertificateModel();//证书
        /// <summary>
        /// Business id, made once per form in Init and reused as the key for AddYw, payment polling
        /// and BianGengSeal.
        /// </summary>
        private string ywid;
        /// <summary>
        /// Filled by CreateBar through ref. Empty selects the labWeiXin caption; when paytype is
        /// not "0" it is the value timer1_Tick posts to check payment.
        /// </summary>
        private string billNo;
        /// <summary>
        /// Last error or server message, written on worker threads and read by the completion
        /// handlers; empty after GetXmInfo means the lookup passed.
        /// </summary>
        private string msg = "";
        private string csr = "";
        private string templateid = "";
        /// <summary>
        /// Project record from GetXmBySerialNumber; the code reads its xmname, wxpic, payurl,
        /// paytype and xmid keys.
        /// </summary>
        private Hashtable htXm;
        private Hashtable htPay;
        private XS_API_SealInfo xs_API_SealInfo = new XS_API_SealInfo();
        /// <summary>
        /// True once CreateBar has produced a payment QR code; it gates timer1_Tick and is cleared
        /// when payment is confirmed.
        /// </summary>
        private bool IsBar = false;
        /// <summary>
        /// Latches true once any of the three image buttons reports a selection; a later failed
        /// selection does not reset it.
        /// </summary>
        private bool isSelectImg = false;
        private string certstatus = "";
        /// <summary>
        /// Amounts in yuan, set by GetXmInfo; their sum goes to txtJe and to the "je" entry in
        /// htYw.
        /// </summary>
        private int caje = 0;
        private int sealje = 0;
        private int curStep = 1;
        /// <summary>
        /// Read by WorkerBianGeng_RunWorkerCompleted to judge success; BianGengSeal sets 3 on entry
        /// and 4 only after the seal data is written to the key.
        /// </summary>
        private int bgStep = 0;
        private MSealInfo model = new MSealInfo();
        /// <summary>
        /// Business fields built by AddYw. BianGengSeal later reads its "email" and "sealje"
        /// entries, so it depends on AddYw having run first.
        /// </summary>
        private Hashtable htYw = new Hashtable();
        /// <summary>
        /// Attachment records that FileHelper.SelectFile adds through ref; CheckInfo demands
        /// exactly two.
        /// </summary>
        private List<Hashtable> lisFj = new List<Hashtable>();
        #endregion

        public SealForm(CertificateModel _certificateModel)
        {
            InitializeComponent();
            // GetXmInfo and AddYw write to controls from worker threads. With this static flag
            // off, WinForms does not throw on those cross-thread accesses.
            Control.CheckForIllegalCrossThreadCalls = false;
            certificateModel = _certificateModel;
            // Blanks the upload status labels, which the designer fills with placeholder text,
            // until a file is chosen.
            labSqb.Text = labYyzz.Text = "";
            // If Init throws, it calls Close from inside the constructor.
            Init();
        }

        private void SealForm_Shown(object sender, EventArgs e)
        {
            // Fills chkDzfp with the invoice options and hooks chkList_ItemCheck, then starts the
            // asynchronous seal read. Shown fires after the form is visible, so panLoading is on
            // screen while the read runs.
            BaseData.BindBaseChkList(chkDzfp, "电子发票", 0, chkList_ItemCheck);
            GetSealInfo();
        }

        #region 窗体事件
        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            try
            {
                // Each label holds what SelectImg or ShowImg puts in it for one seal slot, and
                // BianGengSeal joins only the non-empty ones, so all three start empty.
                label101.Text = label102.Text = label103.Text = "";
                // Keeps panLoading above the other Fill-docked panels until the seal and project
                // lookups finish.
                panLoading.BringToFront();
                txtOldName.Text = certificateModel.CusName;
                txtZjhm.Text = certificateModel.Zjhm;
                // e.g. a GUID such as 1b4e28ba-2fa1-11d2-883f-0016d3cca427 becomes the 32 hex
                // characters 1b4e28ba2fa111d2883f0016d3cca427.
                ywid = Guid.NewGuid().ToString().Replace("-", "");//业务ID

                // Takes the first provider in Program.lisCsp. An empty list throws here, and the
                // catch shows the message and closes the form.
                string pname = Program.lisCsp[0];
                // When the first provider matches one fixed name, it is replaced by one of two
                // related names: the first if that provider has at least one key container,
                // otherwise the second.
                if (pname == "HaiTai Cryptographic Service Provider 00001")
                {
                    if (KeyContainers.GetContainerNames("HaiTai Cryptographic Service Provider 30686").Length > 0)
                    {
                        pname = "HaiTai Cryptographic Service Provider 30686";
                    }
                    else
                    {
                        pname = "HaiTai Cryptographic Service Provider 20003";
                    }
                }

                // This name becomes CertHelper.cspName once the seal read succeeds.
                certificateModel.ProviderName = pname;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "，请联系客服人员咨询！");
                Close();
            }
        }

        private void button5_Click(object sender, EventArgs e)
        {
            // SelectImg fills label101 and pictureBox1 for the first seal slot, and its result
            // only feeds isSelectImg; buttons 6 and 7 do the same for slots 2 and 3.
            bool flag = SealApplyHelper.SelectImg("1-法定代表人公章", label101, pictureBox1);
            if (!isSelectImg)
            {
                isSelectImg = flag;
            }
        }

        private void button6_Click(object sender, EventArgs e)
        {
            bool flag = SealApplyHelper.SelectImg("2-法定代表人印鉴", label102, pictureBox2);
            if (!isSelectImg)
            {
                isSelectImg = flag;
            }
        }

        private void button7_Click(object sender, EventArgs e)
        {
            bool flag = SealApplyHelper.SelectImg("3-法定代表人签名", label103, pictureBox3);
            if (!isSelectImg)
            {
                isSelectImg = flag;
            }
        }
        #endregion

        #region 获取印章信息
        /// <summary>
        /// 获取印章信息
        /// </summary>
        private void GetSealInfo()
        {
            labTip.Text = "正在读取签章信息，请不要拔出CA锁";
            BackgroundWorker worker = new BackgroundWorker();
            // DoWork runs on a pool thread and only sets the field; the completion handler, back
            // on the UI thread, reads xs_API_SealInfo afterwards.
            worker.DoWork += (a, b) =>
            {
                SealApplyHelper.SetService();
                xs_API_SealInfo = SealApplyHelper.GetSealInfo();
            };

            worker.RunWorkerCompleted += workerGetSealInfo_RunWorkerCompleted;
            // The argument passed here is never read by the DoWork lambda.
            worker.RunWorkerAsync(this);
        }

        /// <summary>
        /// 设置印章信息
        /// </summary>
        private void SetSeal()
        {
            // Maps each sealinfo row to one of three slots, each accepting two name spellings;
            // rows with any other sealname are ignored.
            if (xs_API_SealInfo != null && xs_API_SealInfo.sealinfo != null)
            {
                DataTable dt = xs_API_SealInfo.sealinfo;
                foreach (DataRow dr in dt.Rows)
                {
                    string sealname = dr["sealname"].ToString();
                    switch (sealname)
                    {
                        case "1-法定代表人公章":
                        case "1-公章":
                            SealApplyHelper.ShowImg("1-法定代表人公章", dr["sealdata"].ToString(), label101, pictureBox1);
                            break;
                        case "2-法定代表人印鉴":
                        case "2-法人印鉴":
                            SealApplyHelper.ShowImg("2-法定代表人印鉴", dr["sealdata"].ToString(), label102, pictureBox2);
                            break;
                        case "3-法定代表人签名":
                        case "3-法人签名":
                            SealApplyHelper.ShowImg("3-法定代表人签名", dr["sealdata"].ToString(), label103, pictureBox3);
                            break;
                    }
                }
            }
        }

        private void workerGetSealInfo_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (xs_API_SealInfo == null)
                {
                    MessageBox.Show("获取签章信息失败，请联系客服人员咨询！");
                    Close();
                    return;
                }
                else
                {
                    // An empty projectname means the key carries no seal. Both answers to the
                    // Yes/No question close the form; only the message differs.
                    if (string.IsNullOrEmpty(xs_API_SealInfo.projectname))
                    {
                        if (MessageBox.Show("请确认当前锁是否为副锁（没有签章）？", "副锁提醒", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            MessageBox.Show("副锁无法变更签章，请联系客服人员咨询！");
                            Close();
                        }
                        else
                        {
                            MessageBox.Show("无法获取签章信息，请联系客服人员咨询！");
                            Close();
                        }
                    }
                    else
                    {
                        // Sets the CertHelper statics that AddYw later sends as jzlx and keyalg.
                        // e.g. SignatureAlgorithm "sha256RSA" lowercases to contain "rsa" and
                        // gives "RSA"; any value without "rsa" gives "SM2".
                        CertHelper.keyLength = certificateModel.Keybits;
                        CertHelper.cspName = certificateModel.ProviderName;
                        CertHelper.keyAlg = certificateModel.SignatureAlgorithm.ToLower().IndexOf("rsa") > -1 ? "RSA" : "SM2";
                        GetCertInfo();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception here, including a null SignatureAlgorithm, is logged and closes
                // the form.
                Tools.WriteLog(ex.Message, "workerGetSealInfo_RunWorkerCompleted");
                MessageBox.Show(ex.Message);
                Close();
            }
        }
        #endregion
        #region 获取证书信息
        /// <summary>
        /// 获取项目信息
        /// </summary>
        private void GetXmInfo()
        {
            // Runs inside the GetCertInfo worker, which starts only after the previous handler
            // found projectname non-empty.
            string projectname = xs_API_SealInfo.projectname;
            // templateid, msg and certstatus come back by ref from the lookup. msg is what
            // WorkerGetCertInfo shows when htXm is null or empty, or when the projects do not match.
            htXm = BianGengHelper.GetXmBySerialNumber(certificateModel.SerialNumber, projectname, ref templateid, ref msg, ref certstatus);
            // A null or empty htXm leaves txtJe and picKf untouched and keeps msg as the lookup
            // set it.
            if (htXm != null && htXm.Count > 0)
            {
                //判断机构是否一致
                string xmname = htXm["xmname"].ToString();
                // Both amounts are reset on every call and rebuilt below.
                caje = 0;
                sealje = 0;
                if (!string.IsNullOrEmpty(projectname))
                {
                    // On the path from the seal read, projectname is always non-empty here, so the
                    // fee comes out as 50.
                    sealje = 50;
                    // For each comma-separated name in Program.Projectname: if xmname contains it
                    // and projectname contains a fixed place name, msg is set and the completion
                    // handler closes the form. An empty segment, e.g. from a trailing comma,
                    // matches every xmname because IndexOf("") returns 0.
                    string[] xmnames = Program.Projectname.Split(new char[] { ',' });
                    foreach (string str in xmnames)
                    {
                        if (xmname.IndexOf(str) > -1 && projectname.IndexOf("宿迁") > -1)
                        {
                            msg = "证书签章项目不匹配，请联系客服人员咨询！";
                            break;
                        }
                    }
                }

                // e.g. 0 + 50 gives "50". btnFj_Click and WorkerAddYw_RunWorkerCompleted later
                // parse this text back to choose the invoice panel; the control is written from
                // the worker thread.
                txtJe.Text = (caje + sealje).ToString();
                // Loads the customer-service QR image shown on panFP from the server's WxPic
                // folder.
                picKf.Load(Program.baseCUrl + "WxPic/" + htXm["wxpic"].ToString());
            }
        }

        /// <summary>
        /// 获取证书信息
        /// </summary>
        private void GetCertInfo()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (a, b) =>
            {
                GetXmInfo();
            };

            worker.RunWorkerCompleted += WorkerGetCertInfo_RunWorkerCompleted;
            worker.RunWorkerAsync(this);
        }

        private void WorkerGetCertInfo_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // The uploads panel opens only if the lookup returned a record, left msg empty and
                // gave a non-empty payurl. Every other outcome shows a message and closes; a
                // missing payurl key yields null, so ToString throws into the catch.
                if (htXm != null && htXm.Count > 0 && string.IsNullOrEmpty(msg))
                {
                    if (string.IsNullOrEmpty(htXm["payurl"].ToString()))
                    {
                        MessageBox.Show("当前证书暂不支持变更，请联系客服人员咨询！");
                        Close();
                    }
                    else
                    {
                        panFj.BringToFront();
                    }
                }
                else
                {
                    MessageBox.Show(msg);
                    Close();
                }
            }
            catch (Exception ex)
            {
                Tools.WriteLog(ex.Message, "WorkerGetCertInfo_RunWorkerCompleted");
                MessageBox.Show(ex.Message);
                Close();
            }
        }
        #endregion

        #region 校验方法
        //验证信息
        bool CheckInfo()
        {
            bool flag = false;
            try
            {
                // Removing the prompt strings makes a box that holds only its prompt count as
                // empty.
                string jbrName = txtjbrName.Text.Trim().Replace("请输入经办人姓名", "");
                string jbrTel = txtjbrTel.Text.Trim().Replace("请输入经办人联系电话", "");

                if (string.IsNullOrEmpty(jbrName))
                {
                    MessageBox.Show("请输入经办人姓名!");
                    return flag;
                }
                if (string.IsNullOrEmpty(jbrTel))
                {
                    MessageBox.Show("请输入经办人联系电话!");
                    return flag;
                }
                else
                {
                    // The number passes if either the landline check or the mobile check accepts
                    // it.
                    if (!YzHelper.IsTelephone(jbrTel) && !YzHelper.IsHandset(jbrTel))
                    {
                        MessageBox.Show("联系电话错误，请输入正确的号码！");
                        return flag;
                    }
                }
                    // Exactly two attachments are required, one for each upload button (types "1"
                    // and "2").
                    if (lisFj==null || lisFj.Count != 2)
                    {
                        MessageBox.Show("请上传相关资料！");
                        return flag;
                    }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return flag;
            }
            flag = true;
            return flag;
        }

        //验证开票信息
        bool CheckFp()
        {
            bool flag = false;
            try
            {
                // The invoice fields are checked only when the selected option's DATACODE is "1";
                // any other choice leaves every field optional.
                string sfkj = Helper.Expand.GetChkVal(chkDzfp, "DATACODE");
                if (sfkj == "1")
                {
                    if (string.IsNullOrEmpty(txtGMF_MC.Text.Trim().Replace(" ", "")))
                    {
                        MessageBox.Show("请输入发票抬头！");
                        return flag;
                    }
                    if (string.IsNullOrEmpty(txtGMF_NSRSBH.Text.Trim().Replace(" ", "")))
                    {
                        MessageBox.Show("请输入纳税人识别号！");
                        return flag;
                    }
                    if (string.IsNullOrEmpty(txtGMF_DZYX.Text.Trim().Replace(" ", "")))
                    {
                        MessageBox.Show("请输入接收发票邮箱！");
                        return flag;
                    }
                    else
                    {
                        if (!YzHelper.IsEmail(txtGMF_DZYX.Text.Trim().Replace(" ", "")))
                        {
                            MessageBox.Show("发票接收人邮箱错误，请输入正确的发票接收人邮箱！");
                            return flag;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            flag = true;
            return flag;
        }
        #endregion
        #region 保存信息
        /// <summary>
        /// 保存信息
        /// </summary>
        private void btnInfo_Click(object sender, EventArgs e)
        {
            // Validates the invoice input, then runs AddYw off the UI thread with panLoading
            // shown.
            if (!CheckFp())
            {
                return;
            }

            labTip.Text = "正在处理业务信息，请不要拔出CA锁";
            panLoading.BringToFront();
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (a, b) =>
            {
                AddYw();
            };

            worker.RunWorkerCompleted += WorkerAddYw_RunWorkerCompleted;
            worker.RunWorkerAsync(this);
        }

        private void btnFp_Click(object sender, EventArgs e)
        {
            // The finished panel's button only closes the form; payment was already confirmed in
            // timer1_Tick.
            Close();
        }

        private void WorkerAddYw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // IsBar means CreateBar drew a QR code into picPay; which caption shows depends on
                // whether a billNo came back.
                if (IsBar)
                {
                    if (string.IsNullOrEmpty(billNo))
                    {
                        labWeiXin.Visible = true;
                    }
                    else
                    {
                        lblYinLian.Visible = true;
                    }
                    panPay.BringToFront();
                    // Starts polling. The designer sets no Interval, so the timer ticks at the
                    // WinForms default of 100 ms.
                    timer1.Enabled = IsBar;
                }
                else
                {
                    // Without a QR code, a message lacking the word 成功 counts as failure. The user
                    // goes back to panInfo when the fee is positive, otherwise to panFj, and can
                    // submit again.
                    if (!string.IsNullOrEmpty(msg) && msg.IndexOf("成功") == -1)
                    {
                        (Convert.ToInt32(txtJe.Text) > 0 ? panInfo : panFj).BringToFront();
                        MessageBox.Show(msg);
                    }
                }
            }
            catch (Exception ex)
            {
                Tools.WriteLog(ex.Message, "WorkerAddYw_RunWorkerCompleted");
                MessageBox.Show(ex.Message);
                Close();
            }
        }
        #endregion

        private void chkList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Makes the list single-choice by unchecking every other item. SetItemCheckState
            // raises ItemCheck again for items it changes; those nested calls carry NewValue
            // Unchecked and so skip the chkDzfp branch.
            CheckedListBox chk = sender as CheckedListBox;

            for (int i = 0; i < chk.Items.Count; i++)
            {
                if (i != e.Index)
                    chk.SetItemCheckState(i, CheckState.Unchecked);
            }
            if (chk.Name == "chkDzfp")
            {
                if (e.NewValue == CheckState.Checked)
                {
                    // Uses the part of DATACODE before the first '|'. "1" shows the invoice group
                    // and makes btnInfo wait for ChkConfirmFp; any other value hides the group and
                    // enables btnInfo at once.
                    string sfkj = Helper.Expand.GetChkVal(chkDzfp, "DATACODE").Split(new char[] { '|' })[0];
                    if (sfkj == "1")
                    {
                        groupBoxFp.Visible = true;
                        ChkConfirmFp.Checked = false;
                        btnInfo.Enabled = false;
                    }
                    else
                    {
                        groupBoxFp.Visible = false;
                        ChkConfirmFp.Checked = true;
                        btnInfo.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// A WinForms timer tick runs on the UI thread, so each status request blocks the form
        /// until it returns.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                if (IsBar && htXm != null && htXm.Count > 0)
                {
                    // paytype "0" polls the project's own payurl with ywid, and a "true" reply is
                    // mapped to "1". Any other paytype polls Program.NewPayUrl with billNo. Only
                    // "1" ends polling and shows panFP.
                    string paytype = htXm["paytype"].ToString();
                    string result = "";
                    if (paytype == "0")
                    {
                        string payurl = htXm["payurl"].ToString() + "/";
                        string url = payurl + "DeferNew/VirtualPayVer";
                        result = ReqHelper.PostRequestData(url, "ywid=" + ywid);
                        if (result == "true")
                        {
                            result = "1";
                        }
                    }
                    else
                    {
                        string url = Program.NewPayUrl + "appyw/virtualPayVer";
                        result = ReqHelper.PostRequestData(url, "billNo=" + billNo);
                    }
                    if (result == "1")
                    {
                        IsBar = false;
                        timer1.Enabled = false;
                        panFP.BringToFront();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; the timer keeps running and the next tick tries again.
                Tools.WriteLog(ex.Message, "VirtualPayVer");
            }
        }

        /// <summary>
        /// 变更签章
        /// </summary>
        private void WorkerBianGeng_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Success is judged by bgStep: 4 for a key with a projectname, 2 otherwise. Every
                // branch closes the form.
                if (!string.IsNullOrEmpty(xs_API_SealInfo.projectname))//当前锁是个签章
                {
                    if (bgStep == 4)
                    {
                        MessageBox.Show("变更成功，请拔出锁重新插入检测！");
                        Close();
                    }
                    else
                    {
                        MessageBox.Show("变更失败，请联系客服人员咨询！");
                        Close();
                    }
                }
                else//副锁
                {
                    if (bgStep == 2)
                    {
                        MessageBox.Show("变更成功，请拔出锁重新插入检测！");
                        Close();
                    }
                    else
                    {
                        MessageBox.Show("变更失败，请联系客服人员咨询！");
                        Close();
                    }
                }
            }
            catch (Exception ex)
            {
                Tools.WriteLog(ex.Message, "WorkerBianGeng_RunWorkerCompleted");
                MessageBox.Show(ex.Message);
                Close();
            }
        }
        #region 选用名称申请模板
        //填写业务模板
        private void labSqbMb_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                folderBrowserDialog.Description = "请选择文件路径";

                // Copies the bundled template from the package folder under the program directory
                // into the chosen folder, overwriting a file of the same name. If the template is
                // missing, nothing is copied and no message appears.
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    string filePath = Application.StartupPath + "\\package\\业务申请单.docx";
                    string savePath = folderBrowserDialog.SelectedPath + "\\业务申请单.docx";
                    //复制到下载的目录
                    FileInfo file = new FileInfo(filePath);
                    if (file.Exists)
                    {
                        file.CopyTo(savePath, true);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region 变更签章
        /// <summary>
        /// 变更签章
        /// </summary>
        private void BianGeng()
        {
            // Shows panLoading and runs BianGengSeal on a worker; the completion handler reads the
            // outcome from bgStep.
            panLoading.BringToFront();
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (a, b) =>
            {
                BianGengSeal();
            };

            worker.RunWorkerCompleted += WorkerBianGeng_RunWorkerCompleted;
            worker.RunWorkerAsync(this);
        }

        private void BianGengSeal()
        {
            try
            {
                // Marks the attempt as started; only a successful key write below raises it to 4.
                bgStep = 3;
                model.ywid = ywid;
                model.ywlx = "3401B";
                model.needfp = Helper.Expand.GetChkVal(chkDzfp, "DATACODE");
                // These htYw entries come from AddYw. If that has not run, the lookup returns
                // null, ToString throws, and the catch sets msg while bgStep stays 3.
                model.email = htYw["email"].ToString();
                model.remark = "在线接口变更";
                model.paytype = "43";
                model.validtime = "0";
                model.projectname = xs_API_SealInfo.projectname;//项目名称
                model.keysn = xs_API_SealInfo.serial;//证书序列号
                model.customername = txtOldName.Text.Trim();
                model.ownedEnterprises = "";
                model.receivables = htYw["sealje"].ToString();
                model.paperNum1 = txtZjhm.Text.Trim().ToUpper();
                model.customerType = "1";
                model.contactor = txtjbrName.Text.Trim();
                model.contactorNum = txtjbrTel.Text.Trim();
                model.typesOfPersonnel = "";
                model.paperType1 = "38";
                // e.g. label101 "A", label102 empty and label103 "C" build "A|C|", and the trim
                // gives "A|C".
                string sealdata = "";
                if (!string.IsNullOrEmpty(label101.Text))
                {
                    sealdata = sealdata + label101.Text + "|";
                }
                if (!string.IsNullOrEmpty(label102.Text))
                {
                    sealdata = sealdata + label102.Text + "|";
                }
                if (!string.IsNullOrEmpty(label103.Text))
                {
                    sealdata = sealdata + label103.Text + "|";
                }
                model.sealdata = sealdata.Trim(new char[] { '|' });
                string result = SealApplyHelper.BianGeng(model);
                if (string.IsNullOrEmpty(result))
                {
                    msg = "申请变更失败，请联系客服人员咨询！";
                }
                else
                {
                    // The response is Base64 of GBK-encoded XML; its business/businessid is kept
                    // for the following AddSealYw posts.
                    string xml = CryptHelper.DecodeBase64("gbk", result);
                    Expand.WriteLog(xml, "变更结果");
                    model.businessid = XmlHelper.GetXmlNodeText(xml, "business/businessid");
                    model.state = Convert.ToInt32(StateCode.业务受理);
                    // The business is recorded as accepted on the server before the key is
                    // touched. Only if that post succeeds is the undecoded Base64 result written
                    // to the key.
                    if (AddSealYw(false))
                    {
                        {
                            bool flag = SealApplyHelper.XsApply.XS_API_WriteSealInfos(result);
                            Expand.WriteLog(flag.ToString(), "写章结果");

                            // The state stays 业务受理 if the write fails. The second AddSealYw
                            // reports the final state either way, and with bWrite true it sets the
                            // write-failure text in msg when the state is not 发放成功.
                            StateCode c = StateCode.业务受理;
                            if (flag)
                            {
                                c = StateCode.发放成功;
                                bgStep = 4;
                            }
                            model.state = Convert.ToInt32(c);
                            AddSealYw(true);
                        }
                    }
                    else
                    {
                        msg = "操作失败，请联系客服人员咨询！";
                    }
                }

            }
            catch (Exception ex)
            {
                msg = ex.Message + "，请联系客服人员咨询！";
            }
        }

        /// <summary>
        /// 添加签章业务
        /// </summary>
        /// <returns></returns>
        private bool AddSealYw(bool bWrite)
        {
            bool flag = false;
            try
            {
                // Clears sealdata before serializing, so the joined seal data is not posted; model
                // keeps the cleared value afterwards.
                model.sealdata = "";
                string jsonSeal = JsonConvert.SerializeObject(model);
                string url = Program.baseCUrl + "APP/AddSealYw";
                // Only jsonSeal carries data; the other form fields are posted empty. UrlEncode
                // keeps any & or = inside the JSON from splitting the form.
                string param = "jsonYw=&jsonFp=&jsonSeal=" + HttpUtility.UrlEncode(jsonSeal) + "&jsonSealLog=";

                string result = ReqHelper.PostRequestData(url, param);
                string code = XmlHelper.GetXmlNodeText(result, "Response/Head/Code");
                // Only code 2000 counts as success. Any other code, including an empty one when
                // the node is missing, returns false with the server message in msg.
                if (code == "2000")
                {
                    flag = true;
                    msg = XmlHelper.GetXmlNodeText(result, "Response/Head/Message");
                    // An invoice is issued only when one was asked for ("1"), the amount is
                    // positive (e.g. receivables "50" gives 50) and the seal write reached 发放成功.
                    if (model.needfp == "1" && Convert.ToInt32(model.receivables) > 0 && model.state == Convert.ToInt32(StateCode.发放成功))
                    {
                        SealApplyHelper.InvoiceFp(model.ywid, model.businessid, txtGMF_MC.Text.Trim(), txtGMF_NSRSBH.Text.Trim(),
                            model.receivables, txtGMF_DZDH.Text.Trim(), txtGMF_YHZH.Text.Trim(), model.email);
                    }
                    if (bWrite && model.state != Convert.ToInt32(StateCode.发放成功))
                    {
                        msg = "写章失败,请联系客服人员咨询！";
                        Expand.WriteLog(msg, "AddSealYw");
                    }
                }
                else
                {
                    msg = XmlHelper.GetXmlNodeText(result, "Response/Head/Message");
                    Expand.WriteLog(msg, "AddSealYw");
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message + "，请联系客服人员咨询！";
                Expand.WriteLog(msg, "AddSealYw");
            }
            return flag;
        }
        #endregion

        #region 线程
        /// <summary>
        /// 创建支付二维码
        /// </summary>
        private void AddYw()
        {
            try
            {
                // Key type sent to the server, for example "2048|" followed by the CSP name picked
                // in Init.
                string jzlx = CertHelper.keyLength.ToString() + "|" + CertHelper.cspName;
                // cpid stays empty unless the key carries a projectname.
                string cpid = "";
                if (xs_API_SealInfo.projectname != "")
                {
                    cpid = "3EF0D6B3-0A2D-4985-AC77-1EA5E17A5898";
                }

                string needfp = Helper.Expand.GetChkVal(chkDzfp, "DATACODE");
                // A blank email is replaced by a fixed placeholder address; spaces are stripped
                // otherwise. The value goes to both htYw and the invoice record.
                string email = txtGMF_DZYX.Text.Trim() == "" ? "1@qq.com" : txtGMF_DZYX.Text.Trim().Replace(" ", "");

                model.ywid = ywid;
                // htYw is a field and Hashtable.Add throws on an existing key, so it is emptied
                // first: a second run after a failed submit fills it again.
                htYw.Clear();
                htYw.Add("ywid", ywid);
                htYw.Add("ywlx", "3401B");
                htYw.Add("keyid", "defer");
                htYw.Add("templateid", templateid);
                htYw.Add("cusname", txtOldName.Text.Trim());
                htYw.Add("zjlx", certificateModel.Zjlx.ToUpper());
                htYw.Add("zjhm", txtZjhm.Text);
                htYw.Add("email", email);
                htYw.Add("xmid", htXm["xmid"].ToString());
                htYw.Add("cpid", cpid);
                htYw.Add("haskey", 0);
                htYw.Add("period", 0);
                htYw.Add("period1", 0);
                htYw.Add("jbr", txtjbrName.Text.Trim());
                htYw.Add("lxfs", txtjbrTel.Text.Trim());
                htYw.Add("paytype", 4);
                htYw.Add("needfp", needfp);
                htYw.Add("bz", "");
                htYw.Add("jzlx", jzlx);
                htYw.Add("keyje", 0);
                htYw.Add("caje", 0);
                htYw.Add("sealje", sealje);
                // The total charged, e.g. 0 + 50 = 50; a positive je below is what leads to a
                // payment QR code.
                htYw.Add("je", caje + sealje);
                htYw.Add("keyalg", CertHelper.keyAlg);
                htYw.Add("custype", (int)Expand.custypeenum.法人);
                htYw.Add("ext", "");
                htYw.Add("state", (int)Expand.ywstateenum.正常进行);
                htYw.Add("inuser", "3a86e46e-7670-43a8-81e5-0e14bfe4f790");
                htYw.Add("oldno", certificateModel.SerialNumber);
                htYw.Add("keyno", xs_API_SealInfo.serial);
                htYw.Add("projectname", xs_API_SealInfo.projectname);
                htYw.Add("appid", Program.APP_ID);


                // One invoice record is built whatever needfp says, so jsonFp is never empty;
                // needfp travels with it for the server.
                List<Hashtable> lisFp = new List<Hashtable>();
                {
                    Hashtable htFp = new Hashtable();
                    htFp.Add("ywid", ywid);
                    htFp.Add("XSFID", "FF57E1FE-B0A4-41D6-B8F0-8DB1D76E4932");
                    htFp.Add("GMF_MC", txtGMF_MC.Text.Trim().Replace(" ", ""));
                    htFp.Add("GMF_NSRSBH", txtGMF_NSRSBH.Text.Trim().Replace(" ", "").ToUpper());
                    htFp.Add("GMF_DZYX", email);
                    htFp.Add("GMF_DZDH", txtGMF_DZDH.Text.Trim().Replace(" ", ""));
                    htFp.Add("GMF_YHZH", txtGMF_YHZH.Text.Trim().Replace(" ", ""));
                    htFp.Add("JSHJ", htYw["sealje"].ToString());
                    htFp.Add("isxs", 1);// 1电票，2纸票
                    htFp.Add("needfp", needfp);
                    htFp.Add("ywstate", 0);
                    htFp.Add("source", htXm["xmname"].ToString());
                    lisFp.Add(htFp);
                }

                string jsonYw = JsonConvert.SerializeObject(htYw);
                string jsonFp = "";
                if (lisFp.Count > 0)
                {
                    jsonFp = JsonConvert.SerializeObject(lisFp);
                }
                string jsonFj = "";
                if (lisFj != null && lisFj.Count > 0)
                {
                    jsonFj = JsonConvert.SerializeObject(lisFj);
                }
                string url = Program.baseCUrl + "APP/AddYw";
                // The three JSON strings are URL-encoded and sent as form fields of one POST.
                string param = "jsonYw=" + HttpUtility.UrlEncode(jsonYw) + "&jsonFp=" + HttpUtility.UrlEncode(jsonFp) + "&jsonFj=" + HttpUtility.UrlEncode(jsonFj);

                string result = ReqHelper.PostRequestData(url, param);
                string code = XmlHelper.GetXmlNodeText(result, "Response/Head/Code");
                // Code 2000 clears msg. With a positive je, CreateBar draws the QR code into
                // picPay, returns IsBar and fills htPay, billNo and possibly msg by ref. A je of 0
                // leaves IsBar false and msg empty.
                if (code == "2000")
                {
                    msg = "";
                    if (code == "2000")
                    {
                        if (Convert.ToInt32(htYw["je"]) > 0)
                        {
                            IsBar = BianGengHelper.CreateBar(htXm, picPay, ywid, ref htPay, ref billNo, ref msg);
                        }
                    }
                    else
                    {
                        msg = XmlHelper.GetXmlNodeText(result, "Response/Head/Message");
                    }
                }
                else
                {
                    msg = XmlHelper.GetXmlNodeText(result, "Response/Head/Message");
                }
            }
            catch (Exception ex)
            {
                // This runs on the worker thread, so the message box is shown from there and msg
                // keeps its earlier value.
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        private void SealForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops payment polling so no tick fires while the form closes or after it has closed.
            timer1.Enabled = false;
        }

        private void btnFj_Click(object sender, EventArgs e)
        {
            if (!CheckInfo())
            {
                return;
            }
            // A positive fee goes to the invoice panel first; a zero fee submits the business
            // straight away.
            if (Convert.ToInt32(txtJe.Text) > 0)
            {
                panInfo.BringToFront();
            }
            else
            {
                labTip.Text = "正在处理业务信息，请不要拔出CA锁";
                panLoading.BringToFront();
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += (a, b) =>
                {
                    AddYw();
                };

                worker.RunWorkerCompleted += WorkerAddYw_RunWorkerCompleted;
                worker.RunWorkerAsync(this);
            }
        }

        private void btnSqb_Click(object sender, EventArgs e)
        {
            // Passes type "1" with labSqb and btnSqb for SelectFile to update, and lisFj by ref
            // for the attachment record; btnYyzz does the same with type "2".
            FileHelper.SelectFile("", "", "1", labSqb, btnSqb, ref lisFj);
        }
        private void btnYyzz_Click(object sender, EventArgs e)
        {
            FileHelper.SelectFile("", "", "2", labYyzz, btnYyzz, ref lisFj);
        }

        private void chkConfirmInfo_Click(object sender, EventArgs e)
        {
            // Click fires after Checked toggles, so the button follows the new state; btnFj is
            // usable only while the box is ticked.
            if (chkConfirmInfo.Checked)
            {
                btnFj.Enabled = true;
            }
            else
            { 
                btnFj.Enabled = false;
            }
        }

        private void ChkConfirmFp_Click(object sender, EventArgs e)
        {
            // btnInfo follows this box. chkList_ItemCheck also sets both, so choosing a no-invoice
            // option enables btnInfo without a click here.
            if (ChkConfirmFp.Checked)
            {
                btnInfo.Enabled = true;
            }
            else
            {
                btnInfo.Enabled = false;
            }
        }
    }
}
