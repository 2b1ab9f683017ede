/*
 * Runs a unit-name change for the certificate on a CA key, and also for the key's seal data when
 * it has a seal project, as a wizard of stacked full-size panels that are brought to the front in
 * turn. Once shown, the form binds its lists and starts a chain of BackgroundWorkers: seal info is
 * read from the key, then the business and project records are fetched by ywid, and the
 * confirmation panel appears. The next-step buttons call BianGeng, whose worker builds a PKCS#10
 * request, changes the certificate on the server, then changes the seal if there is one. The
 * fields msg, csr, htYw, htXm and bgStep carry results from each worker to its completion handler,
 * so every handler relies on the stage before it having set them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ValnoNo.Helper;
using System.Collections;
using System.IO;
using Newtonsoft.Json;
using System.Management;
using System.Linq;
using Newtonsoft.Json.Linq;
using System.Security;
using System.Web;
namespace ValnoNo.BianGeng
{
    /// <summary>
    /// 单位名称变更
    /// </summary>
    public partial class NameYwForm : Form
    {
        //上页传来的证书
        private CertificateModel certificateModel = new CertificateModel();
        /// <summary>
        /// Business ID from the caller, used as the key for every server lookup and for the seal
        /// business; the extra AddYw record made in BianGengCert uses this value with "B" appended.
        /// </summary>
        private String ywid;
        //创建办理编号
        private string billNo;
        // 提示信息
        private String msg = "";
        /// <summary>
        /// Request text produced by GetP10; an empty value means generation failed, and the
        /// BianGeng worker then skips all changes.
        /// </summary>
        private String csr = "";

        //模板ID
        private string templateid = "";

        // 公章信息
        private XS_API_SealInfo xs_API_SealInfo = new XS_API_SealInfo();


        //调用接口返回的业务信息
        private Hashtable htYw;
        //项目信息
        private Hashtable htXm;
        private Hashtable htPay;
        //变更图片步骤
        private int bgStep = 0;

        //条形码是否付款成功
        private bool IsBar = false;
        //是否选中了印章图片
        private bool isSelectImg = false;
        //签章信息
        private MSealInfo model = new MSealInfo();
        //附件列表
        List<Hashtable> lisFj = new List<Hashtable>();
        /// <summary>
        /// 单位名称变更
        /// </summary>
        /// <param name="_certificateModel">原证书信息</param>
        /// <param name="_ywid">业务ID</param>
        public NameYwForm(CertificateModel _certificateModel,String _ywid)
        {
            // Must run before Init, which writes into the labels and text boxes created here.
            InitializeComponent();
            // Worker threads in this form read txtNewName, txtZjhm, DropRylx and the seal labels;
            // with this set to false, WinForms raises no cross-thread exception for those reads.
            CheckForIllegalCrossThreadCalls = false;
            this.certificateModel = _certificateModel;
            this.ywid = _ywid;
            // Init only fills local fields and shows the loading panel; the server and key reads
            // wait for the Shown event.
            Init(); 
        }

        #region 窗体加载事件
        //窗体初始化事件
        private void NameYwForm_Shown(object sender, EventArgs e)
        {
            //发票信息
            BaseData.BindBaseChkList(chkDzfp, "电子发票", 0, chkList_ItemCheck);
            //人员类型
            Expand.BindDropBase("签章人员类型", DropRylx, 0, false);
            // Starts the loading chain only after both lists are bound: GetSealInfo, then
            // GetCertInfo, then panFj.
            GetSealInfo();
        }
        #endregion

        #region 初始化数据
        /// <summary>
        /// Fills the read-only fields from the certificate passed in and settles the CSP name that
        /// GetP10, BianGengCert and DelOldContainer use later.
        /// </summary>
        private void Init()
        {
            // These hidden labels hold the image data for slots 1, 2 and 3; blanking them means
            // BianGengSeal sends only the slots that SetSeal or a select handler fills.
            this.label101.Text = this.label102.Text = this.label103.Text = "";
            // Covers the other panels until WorkerGetCertInfo brings panFj to the front.
            this.panLoading.BringToFront();
            this.txtOldName.Text = certificateModel.CusName;  
            this.txtZjhm.Text = certificateModel.Zjhm;
            // Only the first entry of Program.lisCsp is used, and an empty list throws here.
            string provider = Program.lisCsp[0];
            // The 00001 provider name is replaced: 30686 if that provider already reports key
            // containers, otherwise 20003. Any other provider name passes through unchanged.
            if (provider == "HaiTai Cryptographic Service Provider 00001")
            {
                //判断旧版CSP是否安装
                string[] containerNames = KeyContainers.GetContainerNames("HaiTai Cryptographic Service Provider 30686");
                if (containerNames.Length != 0)
                {
                    provider = "HaiTai Cryptographic Service Provider 30686";
                }
                else
                {
                    provider = "HaiTai Cryptographic Service Provider 20003";
                }
            }
            certificateModel.ProviderName = provider;
        }
        #endregion

        #region 选择印章
        //公章图片
        private void button5_Click(object sender, EventArgs e)
        {
            // SelectImg reports whether an image was picked and writes it into label101 and
            // pictureBox1.
            bool b = SealApplyHelper.SelectImg("1-法定代表人公章", label101, pictureBox1);
            // Latches the flag: once any of the three select handlers gets true, it stays true.
            if (!isSelectImg)
            {
                isSelectImg = b;
            }
        }
        //印鉴
        private void button6_Click(object sender, EventArgs e)
        {
            // Same latch as the seal handler, but for slot 2 (label102, pictureBox2).
            bool b = SealApplyHelper.SelectImg("2-法定代表人印鉴", label102, pictureBox2);
            if (!isSelectImg)
            {
                isSelectImg = b;
            }
        }

        //签名
        private void button7_Click(object sender, EventArgs e)
        {
            // Same latch again, for slot 3 (label103, pictureBox3).
            bool b = SealApplyHelper.SelectImg("3-法定代表人签名", label103, pictureBox3);
            if (!isSelectImg)
            {
                isSelectImg = b;
            }
        }
        #endregion

        //获取印章信息
        private void GetSealInfo()
        {
            this.labTip.Text = "正在读取签章信息，请不要拔出CA锁";
            //添加线程
            BackgroundWorker worker = new BackgroundWorker();
            // Runs on a pool thread; SetService has to come before GetSealInfo. A null result
            // means the read failed.
            worker.DoWork += (s, args) =>
            {
                SealApplyHelper.SetService();
                xs_API_SealInfo = SealApplyHelper.GetSealInfo();
            };
            worker.RunWorkerCompleted += workerGetSealInfo_RunWorkerCompleted;
            //开始工作
            worker.RunWorkerAsync(this);
        }

        /// <summary>
        /// Runs on the UI thread once the key read ends; a null result closes the form, otherwise
        /// the business lookup stage starts.
        /// </summary>
        private void workerGetSealInfo_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (xs_API_SealInfo == null)
            {
                MessageBox.Show("获取签章信息失败，请联系客服人员咨询！");
                this.Close();
            }
            else
            {
                GetCertInfo();
                // A non-empty projectname means the key already carries a seal project, so the
                // stored images are loaded now, on the UI thread, while the GetCertInfo worker
                // runs.
                if (!string.IsNullOrEmpty(xs_API_SealInfo.projectname))
                {
                    SetSeal();
                }
            }
        }

        #region 填充印章业务的图片
        //加载图片
        private void SetSeal()
        {
            msg = "";
            // Each row's lx picks which of the three slots gets its sealdata. Values other than 1
            // to 3 are ignored, and a non-numeric lx throws in int.Parse.
            List<Hashtable> lisSeal = BianGengHelper.GetSealsByYwId(ywid, ref msg);
            foreach (Hashtable ht in lisSeal)
            {
                int lx = int.Parse(ht["lx"].ToString());
                switch (lx)
                {
                    case 1:
                        //公章
                        SealApplyHelper.ShowImg("1-法定代表人公章", ht["sealdata"].ToString(), label101, pictureBox1);
                        break;
                    case 2:
                        //印鉴
                        SealApplyHelper.ShowImg("2-法定代表人印鉴", ht["sealdata"].ToString(), label102, pictureBox2);
                        break;
                    case 3:
                        //签名
                        SealApplyHelper.ShowImg("3-法定代表人签名", ht["sealdata"].ToString(), label103, pictureBox3);
                        break;
                }
            }
        }
        #endregion

        #region 获取p10
        //获取p10
        private void GetP10()
        {
            // Copies the key parameters into static CertHelper fields; BianGengCert reads these
            // statics again to build algType, so GetP10 must run first.
            CertHelper.keyLength = certificateModel.Keybits;
            CertHelper.cspName = certificateModel.ProviderName;
            // Any algorithm name containing "rsa", in any case, selects RSA; for example
            // "sha256RSA" gives RSA and "SM3WithSM2" gives SM2.
            CertHelper.keyAlg = certificateModel.SignatureAlgorithm.ToLower().IndexOf("rsa") > -1 ? "RSA" : "SM2";
            csr = CertHelper.PKCS10Requisition(2);
            // Retries once; if the second call is also empty, BianGeng skips the change and its
            // completion handler reports that P10 generation failed.
            if (csr == "")
            {
                csr = CertHelper.PKCS10Requisition(2);
            }
        }
        #endregion

        #region 取证书信息
        private void GetCertInfo()
        {
            //添加线程
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (s, args) =>
            {
                msg = "";
                // msg is reset before each call, so after this worker it holds only the error from
                // the last lookup; htXm is fetched only when htYw has entries.
                htYw = BianGengHelper.GetYwById(ywid, ref msg);
                if (htYw != null && htYw.Count > 0)
                {
                    msg = "";
                    htXm = BianGengHelper.GetXmById(htYw["xmid"].ToString(), ref msg);
                }
            };
            worker.RunWorkerCompleted += WorkerGetCertInfo_RunWorkerCompleted;
            //开始工作
            worker.RunWorkerAsync(this);
        }
        //完成读取ca及收费信息
        private void WorkerGetCertInfo_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An empty msg is the only success test; whatever the workers set is displayed as-is.
            if (string.IsNullOrEmpty(msg))
            {
                // The key has no seal: if the business charges a seal fee (sealje above 0) the
                // form closes; otherwise the seal group and person type are hidden and the flow
                // continues for the certificate only.
                if (string.IsNullOrEmpty(xs_API_SealInfo.projectname))
                {
                    if (decimal.Parse(htYw["sealje"].ToString()) > 0)
                    {
                        MessageBox.Show("获取签章信息失败，请重新插拔锁，若还不行，请联系客服！");
                        this.Close();
                    }
                    else
                    {
                        groupBoxSeal.Visible = label16.Visible = DropRylx.Visible = false;
                    }
                }
                //ca证书信息
                this.txtOldName.Text = htYw["oldcusname"].ToString();                      
                // The new name comes from the business record, not from user input; BianGengCert
                // and BianGengSeal send this text.
                this.txtNewName.Text = htYw["cusname"].ToString();
                //申请人信息   
                this.txtjbrName.Text = htYw["jbr"].ToString();
                this.txtjbrTel.Text = htYw["lxfs"].ToString();
                //费用
                this.txtJe.Text = htYw["je"].ToString();
                // panFj keeps btnFj disabled until chkConfirmInfo is checked.
                this.panFj.BringToFront();
            }
            else
            {
                MessageBox.Show(msg + "，请联系客服！");
                this.Close();
            }
        }
        #endregion

        #region 信息确认，发票填写的部分验证
        /// <summary>
        /// Returns false only when the user answers No; if the dialog throws, the message is shown
        /// and true is returned.
        /// </summary>
        private bool CheckInfo()
        {
            bool bOk = false;
            try
            {
                if (MessageBox.Show("请确认变更的信息是正确的吗？", "信息变更确认", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return bOk;
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            bOk = true;
            return bOk;
        }
        //发票的验证
        private bool CheckFp()
        {
            // Validates the fields only when the chosen invoice type code is "1"; any other
            // choice, or none, passes. An exception is shown and still yields true.
            bool bOk = false;
            try
            {
                //获取发票类型
                string fptype = Expand.GetChkVal(this.chkDzfp, "DATACODE");
                //电子发票
                if (fptype == "1")
                {
                    // Trimming and removing all spaces makes a value of only spaces count as
                    // empty.
                    if (string.IsNullOrEmpty(txtGMF_MC.Text.Trim().Replace(" ", "")))
                    {
                        MessageBox.Show("请输入发票抬头！");
                        return bOk;
                    }
                    if (string.IsNullOrEmpty(this.txtGMF_NSRSBH.Text.Trim().Replace(" ", "")))
                    {
                        MessageBox.Show("请输入纳税人识别号！");
                        return bOk;
                    }

                    if (string.IsNullOrEmpty(txtGMF_DZYX.Text.Trim().Replace(" ", "")))
                    {
                        MessageBox.Show("请输入接收发票邮箱！");
                        return bOk;
                    }
                    // The e-mail check runs on the same space-stripped text.
                    if (!YzHelper.IsEmail(txtGMF_DZYX.Text.Trim().Replace(" ", "")))
                    {
                        MessageBox.Show("发票接收人邮箱错误，请输入正确的发票接收人邮箱！");
                        return bOk;
                    }
                    //提示一下
                    if (MessageBox.Show("确认发票信息没问题吗", "发票信息提醒", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return bOk;
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            bOk = true;
            return bOk;
        }
        #endregion

        #region 确认费用业务付款及发票按扭
        //费用按扭，单击直接进行下一步操作
        private void btnInfo_Click(object sender, EventArgs e)
        {
            //验证发票
            if (!CheckFp())
            {
                return;
            }
            // Reached only after CheckFp passes on the panInfo page.
            BianGeng();
        }

        //发票按扭点击事件
        private void btnFp_Click(object sender, EventArgs e)
        {
            // Closes the form from the final customer-service panel.
            this.Close();
        }


        //扫码付款完成
        private void WorkerAddYw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // When IsBar is set, the payment panel is shown with one of two labels, chosen by
            // whether billNo is empty, and polling starts; otherwise msg is shown unless it
            // contains "成功".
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

                this.panPay.BringToFront();
                timer1.Enabled = true;
            }
            else
            {
                if (!string.IsNullOrEmpty(msg))
                {
                    if (msg.IndexOf("成功") == -1)
                    {
                        MessageBox.Show(msg);
                    }
                }
            }
        }



        #endregion

        #region 基础数据的多选框检查控件被选中触发事件
        //多选的单复选列控件。
        //点击其中一选项，其他选项取消选中，只显示一个
        //所有的此类控件全部用此事件，控件名：chkList 开头
        private void chkList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Makes the list single-choice: every item except the one being changed is unchecked.
            CheckedListBox chkl = sender as CheckedListBox;
            for (int index = 0; index < chkl.Items.Count; index++)
            {
                if (index != e.Index)
                {
                    chkl.SetItemCheckState(index, CheckState.Unchecked);
                }
            }
            if (chkl.Name == "chkDzfp")
            {
                if (e.NewValue == CheckState.Checked)
                {
                    // Only the part before the first '|' in the returned code decides whether the
                    // invoice fields are visible.
                    string fptype = Expand.GetChkVal(chkDzfp, "DATACODE").Split('|')[0];
                    if (fptype == "1")
                    {
                        this.groupBoxFp.Visible = true;
                    }
                    else
                    {
                        this.groupBoxFp.Visible = false;
                    }
                }
            }
        }

        #endregion

        #region 定时器，每两秒获取是否支付完成
        //定时器操作
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Polls only while IsBar is set and the project record is loaded.
            try
            {
                //条形码未处理
                if (IsBar && htXm != null && htXm.Count > 0)
                {
                    string payType = htXm["paytype"].ToString();
                    string returnvalue = "";
                    // paytype "0" checks the project's own payurl by ywid and maps "true" to "1";
                    // any other type checks NewPayUrl by billNo. Both paths treat "1" as paid.
                    if (payType == "0")
                    {
                        string url = htXm["payurl"].ToString() + "/";
                        url += "DeferNew/VirtualPayVer";
                        string strParam = "ywid=" + ywid;
                        //这里返回的是付款状态
                        returnvalue = ReqHelper.PostRequestData(url, strParam);
                        if (returnvalue == "true")
                        {
                            returnvalue = "1";
                        }
                    }
                    else
                    {
                        string url = Program.NewPayUrl + "appyw/virtualPayVer";
                        returnvalue = ReqHelper.PostRequestData(url, "billNo=" + billNo);
                    }
                    if (returnvalue == "1")
                    {
                        // IsBar and the timer are cleared before BianGeng, so a later tick cannot
                        // start a second change.
                        IsBar = false;
                        timer1.Enabled = false;
                        this.BianGeng();
                    }
                }

            }
            catch (Exception ex)
            {
                // Errors are only logged; the next tick tries again.
                Tools.WriteLog(ex.Message, "VirtualPayVer");
            }
        }
        #endregion

        #region 变更 开始
        //变更完成
        private void WorkerBianGeng_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The result is judged by bgStep: 1 means the certificate change started, 2 that it
            // succeeded, 3 that the seal change started, 4 that the seal was written. With a seal
            // project only 4 counts; without one, only 2.
            if (string.IsNullOrEmpty(csr))
            {
                MessageBox.Show("P10生成失败，请联系客服！");
                this.Close();
            }
            else
            {
                if (!string.IsNullOrEmpty(xs_API_SealInfo.projectname))
                {
                    // For example, if the certificate changes but writing the seal fails, bgStep
                    // stays 3 and the failure message is shown even though the certificate has
                    // changed.
                    if (bgStep == 4)
                    {
                        MessageBox.Show("变更成功，请拔出锁重新插入检测！");
                        this.Close();
                    }
                    else
                    {
                        MessageBox.Show("变更失败，请联系客服人员咨询！");
                        this.Close();
                    }
                }
                else
                {
                    if (bgStep == 2)
                    {
                        MessageBox.Show("变更成功，请拔出锁重新插入检测！");
                        this.Close();
                    }
                    else
                    {
                        MessageBox.Show("变更失败，请联系客服人员咨询！");
                        this.Close();
                    }
                }
            }

        }
        //变更
        private void BianGeng()
        {
            // These UI updates run before the worker starts, so they happen on the UI thread.
            this.labTip.Text = "正在变更证书信息，请不要拔出CA锁";
            this.panLoading.BringToFront();
            //添加线程
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (s, args) =>
            {
                GetP10();
                if (!string.IsNullOrEmpty(csr))
                {
                    // The seal change runs only after a successful certificate change and only for
                    // keys that have a seal project.
                    if (BianGengCert())
                    {

                        if (!string.IsNullOrEmpty(xs_API_SealInfo.projectname))
                        {
                            BianGengSeal();
                        }
                    }
                    // The main window's certificate and business lists are reloaded whenever a
                    // request was produced, whether the change succeeded or not.
                    MainForm mainForm = (MainForm)Application.OpenForms["MainForm"];
                    mainForm.ReLoadCert();
                    mainForm.ReLoadYwList();
                }
            };
            worker.RunWorkerCompleted += WorkerBianGeng_RunWorkerCompleted;
            //开始工作
            worker.RunWorkerAsync(this);
        }

        //变更签章
        private void BianGengSeal()
        {
            try
            {
                // This label update goes through Invoke because this method runs on the BianGeng
                // worker.
                labTip.Invoke(new Action(() => labTip.Text = "正在变更签章信息，请不要拔出CA锁"));
                // Moves to 3 here; only a successful seal write below raises it to 4, the value
                // WorkerBianGeng needs.
                bgStep = 3;
                model.ywid = ywid;//业务ID
                model.ywlx = "3401B";
                model.needfp = htYw["needfp"].ToString();//是否需要发票
                model.email = htYw["email"].ToString();//邮箱
                model.remark = "在线接口变更";//备注
                model.paytype = "43";
                model.validtime = "0";
                model.projectname = xs_API_SealInfo.projectname;//项目名称
                model.keysn = this.xs_API_SealInfo.serial;//锁序列号
                // The seal record uses the new unit name.
                model.customername = txtNewName.Text.Trim();//企业名称
                model.ownedEnterprises = "";//所属企业
                model.receivables = htYw["sealje"].ToString();//费用
                model.paperNum1 = txtZjhm.Text.Trim().ToUpper();//证件号
                model.customerType = "1";//企业类型
                model.contactor = txtjbrName.Text.Trim();//经办人
                model.contactorNum = txtjbrTel.Text.Trim();//联系电话
                // A null SelectedValue throws here, and the catch turns that into msg.
                model.typesOfPersonnel = DropRylx.SelectedValue.ToString();//人员类型
                model.paperType1 = "38";//证件类型
                // Joins the filled slots with '|'; with label101 "A", label102 empty and label103
                // "C", this builds "A|C|", which is trimmed to "A|C".
                string sealdata = "";
                if (!string.IsNullOrEmpty(label101.Text))
                {
                    sealdata += label101.Text + "|";
                }
                if (!string.IsNullOrEmpty(label102.Text))
                {
                    sealdata += label102.Text + "|";
                }
                if (!string.IsNullOrEmpty(label103.Text))
                {
                    sealdata += label103.Text + "|";
                }
                model.sealdata = sealdata.Trim('|');//图片式

                // An empty reply means the change request failed, and bgStep stays 3.
                string resultStr = SealApplyHelper.BianGeng(model);
                if (string.IsNullOrEmpty(resultStr))
                {
                    msg = "申请变更失败，请联系客服人员咨询！";
                }
                else
                {
                    // The reply is base64 text in GBK holding XML; businessid is read from
                    // business/businessid.
                    string xmlInfo = CryptHelper.DecodeBase64("gbk", resultStr);
                    Expand.WriteLog(xmlInfo, "变更结果", true);
                    model.businessid = XmlHelper.GetXmlNodeText(xmlInfo, "business/businessid");
                    model.state = (int)StateCode.业务受理;
                    //非数字证书用户
                    if (AddSealYw(false))
                    {
                        // The business is first recorded with the accepted state; only if that
                        // works is the raw reply written to the key, and then the record is posted
                        // again with the final state.
                        bool ok = SealApplyHelper.XsApply.XS_API_WriteSealInfos(resultStr);
                        Expand.WriteLog(ok.ToString(), "写章结果", true);
                        int state = (int)StateCode.业务受理;
                        if (ok)
                        {
                            state = (int)StateCode.发放成功;
                            // 4 is set only when the key write succeeds.
                            bgStep = 4;
                        }
                        model.state = state;
                        //添加业务
                        AddSealYw(true);
                    }
                    else
                    {
                        msg = "操作失败，请联系客服人员咨询！";
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions only set msg; bgStep stays 3, so the completion handler reports
                // failure.
                msg = ex.Message + "，请联系客服人员咨询！";
            }
        }

        //填写发票信息接口时使用
        private void InvoiceFpXS()
        {

        }

        //添加业务--
        private bool AddSealYw(bool bWrite)
        {
            // Because model.sealdata is emptied below, the image data built in BianGengSeal
            // reaches the server only through SealApplyHelper.BianGeng, which is called earlier.
            bool bOk = false;
            try
            {
                //因为非数字证书用户，新版接口d里没有file_body这个属性，就报错了。所以印章
                //只保存在model里，而不保存到数据里。
                model.sealdata = "";
                string jsonYw = JsonConvert.SerializeObject(model);
                string url = Program.baseCUrl + "APP/AddSealYw";
                // Only jsonSeal carries data; the other three parameters are posted empty.
                string param = "jsonYw=&jsonFp=&jsonSeal=" + HttpUtility.UrlEncode(jsonYw) + "&jsonSealLog=";
                string result = ReqHelper.PostRequestData(url, param);
                string node = XmlHelper.GetXmlNodeText(result, "Response/Head/Code");
                // "2000" in Response/Head/Code is the only success code; msg takes the server's
                // message in both branches.
                if (node == "2000")
                {
                    bOk = true;
                    msg = XmlHelper.GetXmlNodeText(result, "Response/Head/Message");
                    //开具发票
                    if (model.needfp == "1" && decimal.Parse(model.receivables) > 0 && model.state == (int)StateCode.发放成功)
                    {
                        // The first call, made with the accepted state, never sends an invoice;
                        // only a record in the issued state with a fee above 0 and needfp "1"
                        // does.
                        SealApplyHelper.InvoiceFp(model.ywid);
                    }
                    // On the second call a failed write replaces msg, yet the method still returns
                    // true because the server accepted the record.
                    if (bWrite)
                    {
                        if (model.state != (int)StateCode.发放成功)
                        {
                            msg = "写章失败,请联系客服人员咨询！";
                            Expand.WriteLog(msg, "AddSealYw", true);
                        }
                    }
                }
                else
                {
                    msg = XmlHelper.GetXmlNodeText(result, "Response/Head/Message");
                    Expand.WriteLog(msg, "AddSealYw", true);
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message + "，请联系客服人员咨询！";
                Expand.WriteLog(msg, "AddSealYw", true);
            }
            return bOk;
        }
        //变更证书
        private bool BianGengCert()
        {
            bool bOk = false;
            try
            {
                // Set before any server call, so an exception leaves 1 and the completion handler
                // reports failure.
                bgStep = 1;
                msg = "";
                //参数变更
                string postBody = "";
                // Built from the statics that GetP10 set, for example "2048|HaiTai Cryptographic
                // Service Provider 20003".
                string algType = CertHelper.keyLength.ToString() + "|" + CertHelper.cspName;
                templateid = htYw["templateid"].ToString();
                //是否发票
                string needfp = htYw["needfp"].ToString();
                //邮箱
                string email = htYw["email"].ToString() == "" ? "1@qq.com" : htYw["email"].ToString();
                int state = 0;
                string url = Program.baseCUrl + "CA/ApplyAndDownload";
                // The change parameters are sent base64-encoded as UTF-8; InstallCert returns the
                // outcome message and sets state by reference.
                string param = CFCAHelper.GetChangeParam(this.csr, algType, certificateModel.NotAfterSystemTime
                , certificateModel.Zjlx.ToUpper(), certificateModel.Zjhm.ToUpper()
                , templateid, txtNewName.Text.Trim(), email);
                string paramdata = CryptHelper.EncodeBase64("utf-8", param);
                //变更
                msg = CFCAHelper.InstallCert(url, paramdata, "3401", ywid, ref state);
                // The cusname, ywid and other keys written below stay changed in htYw for every
                // later reader, including BianGengSeal.
                htYw["bz"] = "变更办理";
                // The AddYw record is a copy of the business under type 3204D and ID ywid+"B",
                // carrying the old name.
                htYw["cusname"] = txtOldName.Text.Trim();
                htYw["msg"] = "变更办理";
                htYw["ywlx"] = "3204D";
                htYw["ywid"] = ywid + "B";
                url = Program.baseCUrl + "APP/AddYw";
                postBody = "jsonYw=" + HttpUtility.UrlEncode(JsonConvert.SerializeObject(htYw)) + "&jsonFp=" + HttpUtility.UrlEncode(GetJsonFp());
                ReqHelper.PostRequestData(url, postBody);
                // Both posts run whether or not the install succeeded, and their replies are
                // ignored; UpdateYw reports msg and state for the original ywid.
                url = Program.baseCUrl + "APP/UpdateYw";
                postBody = "ywid=" + ywid + "&msg=" + HttpUtility.UrlEncode(msg) + "&state=" + state.ToString();
                ReqHelper.PostRequestData(url, postBody);

                // Success is decided only by "成功" appearing in the install message.
                if (msg.IndexOf("成功") >= 0)
                {
                    bOk = true;
                    bgStep = 2;
                    //发送发票
                    if (needfp == "1"
                        && htXm["fp"].ToString() == "1"
                        && decimal.Parse(htYw["caje"].ToString()) > 0)
                    {
                        // Sent only when the business wants an invoice, the project's fp flag is
                        // "1" and the certificate fee is above 0.
                        url = "http://defer.ca-service.example/FaPiao/SendCFCAFp";
                        postBody = "ywid=" + ywid + "&isxs=" + ((int)Expand.fpenum.销售方主开).ToString();
                        ReqHelper.PostRequestData(url, postBody);
                    }
                    //删除之前的证书
                    BianGengHelper.DelOldContainer(certificateModel.ProviderName);
                }


            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            return bOk;
        }

        //返回发票信息
        private string GetJsonFp()
        {
            // Returns an empty string, so jsonFp is posted empty in BianGengCert.
            return "";
        }
        #endregion

        #region 窗体关闭时
        //窗体关闭
        private void NameYwForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops polling so no tick can call BianGeng after the form closes.
            this.timer1.Enabled = false;
        }

        #endregion

        #region 附件信息
        //变更附件信息的下一步认证点击手印
        private void btnFj_Click(object sender, EventArgs e)
        {
            // This path starts the change without CheckFp, which only btnInfo calls.
            this.BianGeng();
        }
        //申请办理完成
        private void WorkerGetCsr_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A non-empty csr shows panInfo; an empty one ends the form.
            if (string.IsNullOrEmpty(csr))
            {
                MessageBox.Show("P10生成失败，请联系客服人员咨询！");
                this.Close();
            }
            else
            {
                //显示附件信息
                this.panInfo.BringToFront();
            }
        }
        #endregion

        #region 填写个人信息确认
        /// <summary>
        /// A mouse click changes Checked before Click fires, so the button follows the new state.
        /// </summary>
        private void chkConfirmInfo_Click(object sender, EventArgs e)
        {
            if (this.chkConfirmInfo.Checked)
            {
                this.btnFj.Enabled = true;
            }
            else
            {
                this.btnFj.Enabled = false;
            }
        }
        #endregion

        private void chkConfirmInfo_CheckedChanged(object sender, EventArgs e)
        {

        }

    }
}
