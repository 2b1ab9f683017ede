/*
 * Runs a seal-change order for a certificate key in stages, each shown by bringing one docked
 * panel to the front. On Shown, the form reads the seal data from the key in a background worker
 * and loads the order's stored seal images. It then fetches the order and its project record and
 * shows the confirmation panel. Confirming starts BianGeng, which submits the change, records it
 * with the server, writes the returned seals to the key and reloads the main form's list. A second
 * path posts the order through AddYw and, when a fee is due, shows a payment code and polls until
 * it is paid before starting the same change. Background steps report back through the shared msg,
 * htYw, htXm and bgStep fields, which the completed handlers read once each worker ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using System.Web.Configuration;
using System.Windows.Forms;
using ValnoNo.Helper;
using Newtonsoft.Json;

namespace ValnoNo.BianGeng
{
    public partial class SealYwForm : Form
    {
        #region 变量
        /// <summary>
        /// The certificate the form was opened for. Init overwrites its ProviderName, and AddYw
        /// reads its Zjlx and SerialNumber.
        /// </summary>
        CertificateModel certificateModel = new CertificateModel();

        /// <summary>
        /// Error text shared between the background workers and their completed handlers. An empty
        /// string counts as success, so each step resets it before calling the server.
        /// </summary>
        string msg = "";
        string csr = "";
        /// <summary>
        /// Order id passed in by the caller. It keys the server calls, the seal lookup and the
        /// payment polling.
        /// </summary>
        string ywid = "";
        string templateid = "";
        /// <summary>
        /// Bill number filled by CreateBar. When it is empty labWeiXin is shown, otherwise
        /// lblYinLian. The timer also polls by it for projects whose paytype isn't "0".
        /// </summary>
        string billNo;
        /// <summary>
        /// Project record of the order, loaded by GetXmById. It supplies paytype, payurl, xmid,
        /// xsfid and xmname.
        /// </summary>
        Hashtable htXm;
        Hashtable htPay;

        /// <summary>
        /// Seal information read from the key. An empty projectname closes the form, and its serial
        /// is sent to the server as the key number.
        /// </summary>
        XS_API_SealInfo xs_API_SealInfo = new XS_API_SealInfo();

        /// <summary>
        /// IsBar is true while a payment code is shown and the timer is polling for payment.
        /// </summary>
        bool IsBar = false, isSelectImg = false;
        string certstatus = "";

        /// <summary>
        /// bgStep marks how far BianGengSeal got: 3 once it starts, and 4 only after the key
        /// accepted the new seals. The completed handler reports success from it.
        /// </summary>
        int curStep = 1, bgStep = 0;
        #endregion

        public SealYwForm(CertificateModel _certificateModel,string _ywid)
        {
            InitializeComponent();
            // Turns off cross-thread checks for all controls in the process. This lets the
            // background workers read text boxes, the dropdown and labels, and fill picPay,
            // directly.
            Control.CheckForIllegalCrossThreadCalls = false;
            this.certificateModel = _certificateModel;
            this.ywid = _ywid;
            // Init runs before the form is shown, so the loading panel is already in front when
            // the seal read starts.
            Init();
        }

        private void SealYwForm_Shown(object sender, EventArgs e)
        {
            
            // The invoice choice list gets chkList_ItemCheck as its handler. DropRylx is filled
            // here, and BianGengSeal later reads its SelectedValue.
            BaseData.BindBaseChkList(chkDzfp, "电子发票", 0, chkList_ItemCheck);

            Expand.BindDropBase("签章人员类型", DropRylx, 0, false);

            GetSealInfo();

        }

        /// <summary>
        /// The change request built by BianGengSeal and posted by AddSealYw. It persists across
        /// both AddSealYw calls, so the second call sends the updated state and businessid.
        /// </summary>
        MSealInfo model = new MSealInfo();
        /// <summary>
        /// The order record from GetYwById. AddYw clears it and rebuilds it with the values it
        /// posts.
        /// </summary>
        Hashtable htYw = new Hashtable();
        //加载数据
        private void Init()
        {
            try
            {
                // Blank labels matter because BianGengSeal joins only non-empty label texts into
                // the seal data. Any seal that SetSeal doesn't load stays out of the request.
                label101.Text= label102.Text = label103.Text = "";
                panLoading.BringToFront();
                txtOldName.Text = certificateModel.CusName;
                txtZjhm.Text = certificateModel.Zjhm;

                // The first entry of Program.lisCsp picks the provider. An empty list throws, and
                // the catch below shows the error and closes.
                string cspName = Program.lisCsp[0];
                // For this provider name the key's containers are probed: the 30686 provider is
                // used if it lists any container, otherwise 20003. Other names pass through
                // unchanged. For example, "...00001" with no 30686 containers becomes "...20003".
                if (cspName == "HaiTai Cryptographic Service Provider 00001")
                {
                    if (KeyContainers.GetContainerNames("HaiTai Cryptographic Service Provider 30686").Length > 0)
                    {
                        cspName = "HaiTai Cryptographic Service Provider 30686";
                    }
                    else
                    {
                        cspName = "HaiTai Cryptographic Service Provider 20003";
                    }
                }
                certificateModel.ProviderName = cspName;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "，请联系客服人员咨询！");
                this.Close();
            }
        }

        private void button5_Click(object sender, EventArgs e)
        {
            bool b = SealApplyHelper.SelectImg("1-法定代表人公章", label101, pictureBox1);
            if (!isSelectImg)
            {
                isSelectImg = b;
            }
        }

        private void button6_Click(object sender, EventArgs e)
        {
            bool b = SealApplyHelper.SelectImg("2-法定代表人印鉴", label102, pictureBox2);
            if (!isSelectImg)
            {
                isSelectImg = b;
            }
        }

        private void button7_Click(object sender, EventArgs e)
        {
            bool b = SealApplyHelper.SelectImg("3-法定代表人签名", label103, pictureBox3);
            if (!isSelectImg)
            {
                isSelectImg = b;
            }
        }

        /// <summary>
        /// Reads the key in a background worker so the UI stays responsive. SetService must run
        /// before GetSealInfo in the same worker. The result lands in xs_API_SealInfo and is
        /// checked in workerGetSealInfo_RunWorkerCompleted.
        /// </summary>
        private void GetSealInfo()
        {
            labTip.Text = "正在读取签章信息，请不要拔出CA锁";
            BackgroundWorker workerGetSealInfo = new BackgroundWorker();
            workerGetSealInfo.DoWork += (sender, e) =>
            {
                SealApplyHelper.SetService();

                xs_API_SealInfo = SealApplyHelper.GetSealInfo();
            };
            workerGetSealInfo.RunWorkerCompleted += workerGetSealInfo_RunWorkerCompleted;
            workerGetSealInfo.RunWorkerAsync(this);
        }
        #region 加载印章
        /// <summary>
        /// Loads the seal images stored for the order. Each record's lx picks the slot: 1 goes to
        /// pictureBox1/label101, 2 to pictureBox2/label102, 3 to pictureBox3/label103, and other
        /// values are ignored. ShowImg fills the label that BianGengSeal later joins into the seal
        /// data.
        /// </summary>
        private void SetSeal()
        {
            msg = "";
            List<Hashtable> lisSeal = BianGengHelper.GetSealsByYwId(ywid, ref msg);
            foreach (Hashtable htSeal in lisSeal)
            {
                // This runs on the UI thread from the completed handler. A non-numeric lx throws
                // here, and that handler's catch logs the error and closes the form.
                int lx = int.Parse(htSeal["lx"].ToString());
                if (lx == 1)
                {
                    SealApplyHelper.ShowImg("1-法定代表人公章", htSeal["sealdata"].ToString(), label101, pictureBox1);
                }
                else if (lx == 2)
                {
                    SealApplyHelper.ShowImg("2-法定代表人印鉴", htSeal["sealdata"].ToString(), label102, pictureBox2);
                }
                else if (lx == 3)
                {
                    SealApplyHelper.ShowImg("3-法定代表人签名", htSeal["sealdata"].ToString(), label103, pictureBox3);
                }
            }
        }

        #endregion

        /// <summary>
        /// Gate between reading the key and loading the order. A null result or an empty
        /// projectname closes the form. Otherwise the seals load first and GetCertInfo then starts
        /// the next worker. Any exception is logged and closes the form.
        /// </summary>
        private void workerGetSealInfo_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (xs_API_SealInfo == null)
                {
                    MessageBox.Show("获取签章信息失败，请联系客服人员咨询！");
                    this.Close();
                    return;
                }
                else
                {
                    if (string.IsNullOrEmpty(xs_API_SealInfo.projectname))
                    {
                        MessageBox.Show("获取签章信息失败，请重新插拔锁，若还不行，请联系客服！");
                        this.Close();
                        return;
                    }
                    else
                    {

                        SetSeal();

                        GetCertInfo();
                    }
                }

            }
            catch (Exception ex)
            {
                Tools.WriteLog(ex.Message, "workerGetSealInfo_RunWorkerCompleted");
                MessageBox.Show(ex.Message);
                this.Close();
            }
        }

   
        #region 获取项目信息
        private void GetXmInfo()
        {
            string projectname = xs_API_SealInfo.projectname;
            #region 项目信息
            htXm = BianGengHelper.GetXmBySerialNumber(certificateModel.SerialNumber, projectname, ref templateid, ref msg, ref certstatus);
            if (htXm != null && htXm.Count > 0)
            {
                string xmname = htXm["xmname"].ToString();
                int money = 0;
                if (!string.IsNullOrEmpty(projectname))
                {
                    money = money + 50;
                    string[] str = Program.Projectname.Split(',');
                    foreach (var item in str)
                    {
                        if (xmname.IndexOf(item) > -1 && projectname.IndexOf("宿迁") > -1)
                        {
                            msg = "证书签章项目不匹配，请联系客服人员咨询！";
                            break;
                        }
                    }
                }
                txtJe.Text = money.ToString();
            }
            #endregion
        }
        #endregion


        #region 获取基本信息
        //获取基本信息
        private void GetCertInfo()
        {

            // Fetches the order and then, only if it has rows, its project by xmid. msg is reset
            // before each call, so it holds the error of the last call made.
            BackgroundWorker workerGetCertInfo = new BackgroundWorker();
            workerGetCertInfo.DoWork += (sender, e) =>
            {
                msg = "";
                htYw = BianGengHelper.GetYwById(ywid, ref msg);

                //获取项目信息
                if (htYw != null && htYw.Count > 0)
                {
                    msg = "";
                    htXm = BianGengHelper.GetXmById(htYw["xmid"].ToString(), ref msg);
                }
            };
            workerGetCertInfo.RunWorkerCompleted += WorkerGetCertInfo_RunWorkerCompleted;
            workerGetCertInfo.RunWorkerAsync(this);
        }

        private void WorkerGetCertInfo_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An empty msg is taken as success: the order's company, handler, phone and fee fill
            // the fields and the confirmation panel comes forward. Any message is shown with a
            // contact hint and the form closes.
            if (string.IsNullOrEmpty(msg))
            {
                txtOldName.Text = htYw["cusname"].ToString();
                txtjbrName.Text = htYw["jbr"].ToString();
                txtjbrTel.Text = htYw["lxfs"].ToString();
                txtJe.Text = htYw["je"].ToString();
                panFj.BringToFront();
            }
            else
            {
                MessageBox.Show(msg + "，请联系客服！");
                this.Close();
            }
        }
        #endregion


        #region 验证数据
        private bool CheckInfo()
        {
            bool bRes = false;


            bRes = true;
            return bRes;
        }

        /// <summary>
        /// Checks the invoice fields only when the order's needfp is "1". Title, tax number and
        /// email must be non-blank after spaces are removed, and the email must pass
        /// YzHelper.IsEmail. The user must then press OK on the confirmation. Each failure shows a
        /// message and returns false. Other needfp values return true without checks, and an
        /// exception is shown and then still returns true.
        /// </summary>
        private bool CheckFp()
        {
            bool bRes = false;
            try
            {
                string needfp = htYw["needfp"].ToString();
                if (needfp == "1")
                {
                    if (string.IsNullOrEmpty(txtGMF_MC.Text.Trim().Replace(" ", "")))
                    {
                        MessageBox.Show("请输入发票抬头！");
                        return bRes;
                    }

                    if (string.IsNullOrEmpty(txtGMF_NSRSBH.Text.Trim().Replace(" ", "")))
                    {
                        MessageBox.Show("请输入纳税人识别号！");
                        return bRes;
                    }
                    if (string.IsNullOrEmpty(txtGMF_DZYX.Text.Trim().Replace(" ", "")))
                    {
                        MessageBox.Show("请输入接收发票邮箱！");
                        return bRes;
                    }

                    if (!YzHelper.IsEmail(txtGMF_DZYX.Text.Trim().Replace(" ", "")))
                    {
                        MessageBox.Show("发票接收人邮箱错误，请输入正确的发票接收人邮箱！");
                        return bRes;
                    }

                    DialogResult dr = MessageBox.Show("确认发票信息没问题吗", "发票信息提醒", MessageBoxButtons.OKCancel);

                    if (dr == System.Windows.Forms.DialogResult.Cancel)
                    {
                        return bRes;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            bRes = true;
            return bRes;
        }
        #endregion

        #region 下一步
        //基本信息确认
        private void btnInfo_Click(object sender, EventArgs e)
        {
          
            // The invoice checks must pass before the change starts. A failure leaves the panel as
            // it is.
            if (!CheckFp())
            {
                
            }
            else
            {
                
                this.BianGeng();
            }
                
           
        }




        private void btnFp_Click(object sender, EventArgs e)
        {

            // Once the invoice checks pass, the loading panel comes forward and AddYw posts the
            // order in a background worker. WorkerAddYw_RunWorkerCompleted decides what shows
            // next.
            if (!CheckFp())
            {
            }
            else
            {

                panLoading.BringToFront();

                BackgroundWorker workerAddYw = new BackgroundWorker();
                workerAddYw.DoWork += (sender1, e1) =>
                {

                    AddYw();
                };
                workerAddYw.RunWorkerCompleted += WorkerAddYw_RunWorkerCompleted;
                workerAddYw.RunWorkerAsync(this);
            }
        }

        private void WorkerAddYw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // If AddYw produced a payment code, the matching hint and the code are shown and
                // the timer starts polling. Otherwise a non-empty msg without "成功" sends the user
                // back to panFP with the message. When no fee was due, AddYw has already invoked
                // BianGeng, which put the loading panel in front.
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
                    timer1.Enabled = IsBar;
                }
              
                else
                {

                    if (!string.IsNullOrEmpty(msg) && msg.IndexOf("成功") == -1)
                    {
                        panFP.BringToFront();
                        MessageBox.Show(msg);
                    }
                }


            }
            catch (Exception ex)
            {
                Tools.WriteLog(ex.Message, "WorkerAddYw_RunWorkerCompleted");
                MessageBox.Show(ex.Message);
                this.Close();
            }
        }
  
        /// <summary>
        /// Makes the list single-choice by unchecking every other item. ItemCheck fires before the
        /// clicked item changes, so e.NewValue, not the item's state, tells whether it is being
        /// checked. For chkDzfp, a new check reads DATACODE through GetChkVal and takes the text
        /// before the first '|'. The invoice group is shown only when that text is "1".
        /// </summary>
        void chkList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            CheckedListBox chklist = sender as CheckedListBox;

            for (int i = 0; i < chklist.Items.Count; i++)
            {
                if (i != e.Index)
                {
                    chklist.SetItemCheckState(i, CheckState.Unchecked);
                }
            }
            if (chklist.Name == "chkDzfp")
            {
                if (e.NewValue == CheckState.Checked)
                {
                    string needfp = Expand.GetChkVal(chkDzfp, "DATACODE").Split('|')[0];
                    if (needfp == "1")
                    {

                        groupBoxFp.Visible = true;
                    }
                    else
                    {

                        groupBoxFp.Visible = false;
                    }
                }
            }
        }
        #endregion



        /// <summary>
        /// Polls the payment service on each tick while IsBar is set. With paytype "0" it posts the
        /// ywid to the project's payurl and maps a "true" reply to "1". Any other paytype posts
        /// billNo to Program.NewPayUrl. Only "1" counts as paid. Exceptions are logged, and the
        /// next tick tries again.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                if (IsBar)
                {
                    if (htXm != null && htXm.Count > 0)
                    {


                        string paytype = htXm["paytype"].ToString();
                        string result = "";
                        if (paytype == "0")
                        {
                            string payurl = htXm["payurl"].ToString() + "/";
                           
                            result = ReqHelper.PostRequestData(payurl + "DeferNew/VirtualPayVer", "ywid=" + ywid);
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
                            // IsBar and the timer are cleared before BianGeng so a later tick
                            // can't start the change a second time.
                            IsBar = false;
                            timer1.Enabled = false;
                            this.BianGeng();
                        }


                    }


                }
            }
            catch (Exception ex)
            {
                Tools.WriteLog(ex.Message, "VirtualPayVer");
            }
        }

        private void WorkerBianGeng_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {

                // The outcome is judged by bgStep alone, not by e.Error or msg. With a
                // projectname, success needs bgStep 4, which BianGengSeal sets only after the key
                // accepted the seals. Every branch closes the form.
                if (!string.IsNullOrEmpty(xs_API_SealInfo.projectname))
                {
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
            catch (Exception ex)
            {
                Tools.WriteLog(ex.Message, "WorkerBianGeng_RunWorkerCompleted");
                MessageBox.Show(ex.Message);
                this.Close();
            }
        }
        /// <summary>
        /// Brings the loading panel forward and runs BianGengSeal in a background worker.
        /// Afterwards the worker reloads the list in the open form named "MainForm". That form must
        /// exist and be a MainForm, or the cast or the call throws inside the worker.
        /// </summary>
        private void BianGeng()
        {
            labTip.Text = "正在变更签章信息，请不要拔出CA锁";
            panLoading.BringToFront();
            BackgroundWorker workerBianGeng = new BackgroundWorker();
            workerBianGeng.DoWork += (sender, e) =>
            {
               
                BianGengSeal();

                MainForm mainForm = (MainForm)Application.OpenForms["MainForm"];
                mainForm.ReLoadYwList();
            };
            workerBianGeng.RunWorkerCompleted += WorkerBianGeng_RunWorkerCompleted;
            workerBianGeng.RunWorkerAsync(this);
        }

        //获取发票信息
        private string GetJsonFp()
        {
            string jsonFp = "";

            return jsonFp;
        }

        #region 变更
        /// <summary>
        /// Builds the change request from the order, the key and the form fields, sends it, and
        /// records the result. The seal data is the non-empty label texts joined by '|'; for
        /// example, "A|C" when only label101 and label103 hold text. Failures and exceptions are
        /// turned into msg for the caller.
        /// </summary>
        private void BianGengSeal()
        {
            try
            {
                bgStep = 3;
                model.ywid = ywid;
                model.ywlx = "3401B";
                model.needfp = htYw["needfp"].ToString();
                model.email = htYw["email"].ToString();
                model.remark = "在线接口变更";
                model.paytype = "43";
                model.validtime = "0";

                model.projectname = xs_API_SealInfo.projectname;
                model.keysn = xs_API_SealInfo.serial;
                model.customername = txtOldName.Text.Trim();
                model.ownedEnterprises = "";
                model.receivables = htYw["sealje"].ToString();

        
                model.paperNum1 = txtZjhm.Text.Trim().ToUpper();
                model.customerType = "1";

                model.contactor = txtjbrName.Text.Trim();
                model.contactorNum = txtjbrTel.Text.Trim();
                model.typesOfPersonnel = DropRylx.SelectedValue.ToString();
               

                model.paperType1 = "38";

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
                // Trim('|') drops the trailing separator that each appended part leaves.
                model.sealdata = sealdata.Trim('|');

                // SealApplyHelper.BianGeng must see sealdata here, because AddSealYw clears
                // model.sealdata before posting.
                string result = SealApplyHelper.BianGeng(model);


                if (string.IsNullOrEmpty(result))
                {
                    msg = "申请变更失败，请联系客服人员咨询！";
                }
                else
                {
                    
                    // The reply is Base64 text decoded as GBK XML, and its business/businessid is
                    // kept on the model. The raw, undecoded reply is what gets written to the key
                    // below.
                    string xml = CryptHelper.DecodeBase64("gbk", result);
                    Expand.WriteLog(xml, "变更结果", true);

                    model.businessid = XmlHelper.GetXmlNodeText(xml, "business/businessid");
                    // The first record is sent with the accepted state. Only its success allows
                    // writing to the key.
                    model.state = (int)StateCode.业务受理;
                    if (AddSealYw(false))
                    {
                        bool ok = SealApplyHelper.XsApply.XS_API_WriteSealInfos(result);
                        Expand.WriteLog(ok.ToString(), "写章结果", true);
                       
                        // The state defaults to accepted. A successful write raises it to issued
                        // and sets bgStep to 4, and the second AddSealYw reports the state either
                        // way.
                        int state = (int)StateCode.业务受理;
                        if (ok)
                        {
                            state = (int)StateCode.发放成功;
                            bgStep = 4;
                        }
                        model.state = state;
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
                msg = ex.Message + "，请联系客服人员咨询！";
            }
           
        }


        #endregion


        #region 添加同步到库
        //添加到库
        private bool AddSealYw(bool bWrite)
        {
            // Posts the model as jsonSeal to APP/AddSealYw, with jsonYw and jsonSealLog empty and
            // jsonFp taken from GetJsonFp, which returns an empty string. Code "2000" means
            // success, and msg then takes the server's message. With bWrite set, any state other
            // than issued replaces msg with the write-failure text. It returns false on any other
            // code, or on an exception before success is set.
            bool bRes = false;
            try
            {
                model.sealdata = "";
                string jsonSeal = JsonConvert.SerializeObject(model);

                string url = Program.baseCUrl + "APP/AddSealYw";

                //申请数据
                string param = "jsonYw=" + "&jsonFp=" + HttpUtility.UrlEncode(GetJsonFp()) + "&jsonSeal=" + HttpUtility.UrlEncode(jsonSeal) + "&jsonSealLog=";
                string retStr = ReqHelper.PostRequestData(url, param);

                string retCode = XmlHelper.GetXmlNodeText(retStr, "Response/Head/Code");
                if (retCode == "2000")
                {
                    bRes = true;
                    msg = XmlHelper.GetXmlNodeText(retStr, "Response/Head/Message");

                    // An invoice is requested only for orders that need one, carry a positive seal
                    // fee and were issued. receivables must parse as an integer. If it doesn't,
                    // the catch sets msg but the method still returns true.
                    if (model.needfp == "1" && int.Parse(model.receivables) > 0)
                    {
                        if (model.state == (int)StateCode.发放成功)
                        {
                            SealApplyHelper.InvoiceFp(model.ywid);
                        }
                    }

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
                    msg = XmlHelper.GetXmlNodeText(retStr, "Response/Head/Message");
                    Expand.WriteLog(msg, "AddSealYw", true);
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message + "，请联系客服人员咨询！";
                Expand.WriteLog(msg, "AddSealYw", true);
            }

            return bRes;
        }
        #endregion



        #region 添加到库
        /// <summary>
        /// Rebuilds htYw as the order and posts it with two invoice records to APP/AddYw. On code
        /// "2000", a fee above 0 creates a payment code in picPay and sets IsBar and billNo. A fee
        /// of 0 instead runs BianGeng on the UI thread. Other codes leave the server message in
        /// msg.
        /// </summary>
        private void AddYw()
        {
            try
            {
                // jzlx joins the key length and the CSP name with '|', for example "2048|name".
                string jzlx = CertHelper.keyLength.ToString() + "|" + CertHelper.cspName;
                string cpid = "";
                if (xs_API_SealInfo.projectname != "")
                {
                    cpid = "3EF0D6B3-0A2D-4985-AC77-1EA5E17A5898";
                }

                // needfp and email must be read here, before htYw is cleared below.
                string needfp = htYw["needfp"].ToString();
                string email = htYw["email"].ToString();

                model.ywid = ywid;

                // htYw holds the order as GetYwById loaded it, and Hashtable.Add throws on an
                // existing key, so it is emptied first (needfp and email are read above).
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
                // An empty fee box becomes "0" for both fees, so the later int.Parse sees a
                // number. Non-integer text still throws and lands in the catch.
                htYw.Add("sealje", txtJe.Text.Trim() == "" ? "0" : txtJe.Text.Trim());
                htYw.Add("je", txtJe.Text.Trim() == "" ? "0" : txtJe.Text.Trim());
                htYw.Add("keyalg", CertHelper.keyAlg);
                htYw.Add("custype", (int)Expand.custypeenum.法人);
                htYw.Add("ext", "");
                htYw.Add("state", (int)Expand.ywstateenum.正常进行);
                htYw.Add("inuser", "3a86e46e-7670-43a8-81e5-0e14bfe4f790");
                htYw.Add("oldno", certificateModel.SerialNumber);
                htYw.Add("keyno", xs_API_SealInfo.serial);
                htYw.Add("projectname", xs_API_SealInfo.projectname);
                htYw.Add("appid", Program.APP_ID);
              
                //发票
                List<Hashtable> lisFp = new List<Hashtable>();
                // Two invoice records are built. htJj uses the project's xsfid, with JSHJ taken
                // from caje, which was just set to 0. htSj uses the seal fee as JSHJ. Both reuse
                // the buyer fields with spaces removed, and the tax number upper-cased.
                Hashtable htJj = new Hashtable();


                htJj.Add("ywid", ywid);
                htJj.Add("XSFID", htXm["xsfid"].ToString());
                htJj.Add("GMF_MC", txtGMF_MC.Text.Trim().Replace(" ", ""));
                htJj.Add("GMF_NSRSBH", txtGMF_NSRSBH.Text.Trim().Replace(" ", "").ToUpper());
                htJj.Add("GMF_DZYX", email);
                htJj.Add("GMF_DZDH", txtGMF_DZDH.Text.Trim().Replace(" ", ""));
                htJj.Add("GMF_YHZH", txtGMF_YHZH.Text.Trim().Replace(" ", ""));
                htJj.Add("JSHJ", htYw["caje"].ToString());
                htJj.Add("isxs", (int)Expand.fpenum.销售方主开);
                htJj.Add("needfp", needfp);
                htJj.Add("ywstate", 0);
                htJj.Add("source", htXm["xmname"].ToString());

                lisFp.Add(htJj);

                Hashtable htSj = new Hashtable();
                htSj.Add("ywid", ywid);
                htSj.Add("XSFID", "FF57E1FE-B0A4-41D6-B8F0-8DB1D76E4932");
                htSj.Add("GMF_MC", txtGMF_MC.Text.Trim().Replace(" ", ""));
                htSj.Add("GMF_NSRSBH", txtGMF_NSRSBH.Text.Trim().Replace(" ", "").ToUpper());
                htSj.Add("GMF_DZYX", email);
                htSj.Add("GMF_DZDH", txtGMF_DZDH.Text.Trim().Replace(" ", ""));
                htSj.Add("GMF_YHZH", txtGMF_YHZH.Text.Trim().Replace(" ", ""));
                htSj.Add("JSHJ", htYw["sealje"].ToString());
                htSj.Add("isxs", (int)Expand.fpenum.客户云盾主开);
                htSj.Add("needfp", needfp);
                htSj.Add("ywstate", 0);
                htSj.Add("source", htXm["xmname"].ToString());

                lisFp.Add(htSj);

                string jsonYw = JsonConvert.SerializeObject(htYw);
                string jsonFp = "";

                if (lisFp.Count > 0)
                {
                    jsonFp = JsonConvert.SerializeObject(lisFp);
                }
                string url = Program.baseCUrl + "APP/AddYw";

                //申请数据
                string param = "jsonYw=" + HttpUtility.UrlEncode(jsonYw) + "&jsonFp=" + HttpUtility.UrlEncode(jsonFp);

                string retStr = ReqHelper.PostRequestData(url, param);

                string retCode = XmlHelper.GetXmlNodeText(retStr, "Response/Head/Code");

                if (retCode == "2000")
                {
                    msg = "";

                    if (retCode == "2000")
                    {
                        if (int.Parse(htYw["je"].ToString()) > 0)
                        {
                            IsBar = BianGengHelper.CreateBar(htXm, picPay, ywid, ref htPay, ref billNo, ref msg);
                        }

                        else
                        {
                            // AddYw runs inside a worker, so BianGeng is marshalled to the UI
                            // thread through Invoke. BianGeng touches controls and starts another
                            // worker.
                            this.Invoke(new Action(() => BianGeng()));
                        }
                    }
                    else
                    {
                        msg = XmlHelper.GetXmlNodeText(retStr, "Response/Head/Message");
                    }
                }
                else
                {
                    msg = XmlHelper.GetXmlNodeText(retStr, "Response/Head/Message");
                }
            }
            catch (Exception ex)
            {
                // Errors are shown straight from the worker thread, and msg keeps whatever it held
                // before.
                MessageBox.Show(ex.Message); 
            }
        }

        #endregion

        private void SealYwForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops payment polling so no tick starts a change while the form closes.
            timer1.Enabled = false;
        }

        //经办人确认
        private void btnFj_Click(object sender, EventArgs e)
        {
           
            // Starts the change directly. The button is enabled only while chkConfirmInfo is
            // checked.
            BianGeng();
        }



        private void chkConfirmInfo_Click(object sender, EventArgs e)
        {
            // Click fires after the box has toggled, so Checked already holds the new state and
            // the button's Enabled follows it.
            if (chkConfirmInfo.Checked)
            {

                btnFj.Enabled = true;
            }
            else
            {
                btnFj.Enabled = false;
            }
        }
    }
}
