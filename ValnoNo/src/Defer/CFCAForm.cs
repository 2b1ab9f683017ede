/*
 * Walks one certificate renewal through a chain of BackgroundWorkers, each started from the
 * previous one's completion handler on the UI thread. Once the form is shown, seal info is read, a
 * PKCS#10 request is generated and the project looked up, then product prices are fetched before
 * the info panel appears. The Next button validates input and posts the business record, then
 * either shows a pay QR code polled by timer1 or renews at once. Renewal installs the certificate
 * and, if a seal project was read, renews and records the seal. Workers write msg, csr, htXm,
 * htCp, htYw, model and bgStep, which the completion handlers read afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Web;
using System.Windows.Forms;
using ValnoNo.Helper;
using Newtonsoft.Json;


namespace ValnoNo.Defer
{
    public partial class CFCAForm : Form
    {
        /// <summary>
        /// 用户自定义的业务编号,对业务的唯一性进行判断
        /// </summary>
        private string ywid = "";

        /// <summary>
        /// ca续期P10证书申请
        /// </summary>
        private CertificateModel certificateModel = new CertificateModel();

        /// <summary>
        /// 请求结果
        /// </summary>
        private string msg = "";

        /// <summary>
        /// P10
        /// </summary>
        private string csr = "";

        /// <summary>
        /// 印章类型
        /// </summary>
        private string templateid = "";

        /// <summary>
        /// 委托编号
        /// </summary>
        private string billNo;

        /// <summary>
        /// 项目-hashtable
        /// </summary>
        private Hashtable htXm;
        /// <summary>
        /// 产品-hashtable
        /// </summary>
        private Hashtable htCp = new Hashtable();

        /// <summary>
        /// 支付-hashtable
        /// </summary>
        private Hashtable htPay;

        /// <summary>
        /// 业务-hashtable
        /// </summary>
        private Hashtable htYw = new Hashtable();

        /// <summary>
        /// 是否启动查询业务线程
        /// </summary>
        private bool IsBar = false;

        /// <summary>
        /// 是否免费延期
        /// </summary>
        private bool isfree = false;

        /// <summary>
        /// 当前步骤
        /// </summary>
        private int curStep = 1;

        /// <summary>
        /// 后台获取签章步骤
        /// </summary>
        private int bgStep = 0;

        /// <summary>
        /// 签章信息
        /// </summary>
        private MSealInfo_Log sealInfo_Log = new MSealInfo_Log();

        /// <summary>
        /// Filled through a ref argument by GetXmBySerialNumber; GetXmInfo accepts only the value
        /// "4".
        /// </summary>
        private string certstatus = "";

        /// <summary>
        /// Seal record shared by the steps. GetSealInfo sets keysn and projectname, AddYw sets
        /// ywid, and DeferSeal fills the rest. A non-empty projectname decides whether the seal is
        /// renewed and which bgStep counts as success.
        /// </summary>
        private MSealInfo model = new MSealInfo();

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="_certificateModel">证书信息</param>
        public CFCAForm(CertificateModel _certificateModel)
        {
            // Must run before Init, which writes into the text boxes and brings panLoading
            // forward.
            InitializeComponent();
            // Lets the BackgroundWorker handlers read controls from the worker thread without
            // raising InvalidOperationException (they set controls through Invoke). DeferSeal,
            // AddYw and GetCpInfo all read text boxes and DropPeriod there.
            CheckForIllegalCrossThreadCalls = false;
            // Assigned before Init because Init reads CusName and Zjhm and sets ProviderName on
            // this same object.
            this.certificateModel = _certificateModel;
            Init();
        }

        /// <summary>
        /// Starts the whole chain: seal info, then certificate and project info, then product
        /// prices. htCp is still empty here, so if binding DropPeriod raises SelectedValueChanged,
        /// that handler computes no price.
        /// </summary>
        private void CFCAForm_Shown(object sender, EventArgs e)
        {
            // chkList_ItemCheck is attached here to keep at most one invoice option checked.
            BaseData.BindBaseChkList(this.chkDzfp, "电子发票", 0, chkList_ItemCheck);
            Expand.BindDropBase("证书有效期", DropPeriod, 3, true);
            // Runs after both bindings, so later steps can read chkDzfp and DropPeriod.
            GetSealInfo();
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void Init()
        {
            // The loading panel covers the form until WorkerGetCpInfo_RunWorkerCompleted brings
            // panInfo forward.
            this.panLoading.BringToFront();
            this.txtOldName.Text = certificateModel.CusName;
            this.txtZjhm.Text = certificateModel.Zjhm;
            // A 32-character hex id with the dashes removed. The same value ties together AddYw,
            // UpdateYw, AddSealYw and the payment poll.
            this.ywid = Guid.NewGuid().ToString().Replace("-", "");
            //如果30686目录存在的话优先请求30686
            string csp = Program.lisCsp[0];
            // Only the provider ending in 00001 is swapped. The one ending in 30686 is used when
            // it has any key container, and the one ending in 20003 otherwise. Any other first
            // entry of Program.lisCsp is kept as is.
            if (csp == "HaiTai Cryptographic Service Provider 00001")
            {
                if (KeyContainers.GetContainerNames(@"HaiTai Cryptographic Service Provider 30686").Length > 0)
                {
                    csp = "HaiTai Cryptographic Service Provider 30686";
                }
                else
                {
                    csp = "HaiTai Cryptographic Service Provider 20003";
                }
            }
            // Read later by GetP10 as the CSP for the key pair and by DeferCert when it deletes
            // the old container.
            this.certificateModel.ProviderName = csp;
        }

        /// <summary>
        /// 获取签章信息
        /// </summary>
        private void GetSealInfo()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (a, b) =>
            {
                // The service is set up before the seal query on the same worker thread.
                SealDeferHelper.SetService();
                string sealinfo = SealDeferHelper.GetSealInfos_JSGGZY();
                sealInfo_Log.sealinfo = sealinfo;
                if (!string.IsNullOrEmpty(sealinfo))
                {
                    // The separator is swapped for one char so Split(char) can be used. For
                    // "K1@@@P1" arr[0] is "K1" and arr[1] is "P1". A value without the separator
                    // makes arr[1] throw, and the worker then completes with e.Error set.
                    string[] arr = sealinfo.Replace("@@@", "Δ").Split('Δ');
                    model.projectname = arr[1];//建设工程
                    model.keysn = arr[0];//锁号
                }
            };

            worker.RunWorkerCompleted += workerGetSealInfo_RunWorkerCompleted;
            worker.RunWorkerAsync(this);
        }


        /// <summary>
        /// Runs on the UI thread after the seal worker, whether it threw or not.
        /// </summary>
        private void workerGetSealInfo_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Any exception from SetService, the query or the split ends the form here.
            if (sealInfo_Log == null || e.Error != null)
            {
                MessageBox.Show("获取签章信息失败，请联系客服人员咨询！");
                this.Close();
                return;
            }
            // With no seal info the key may be a secondary key. Answering Yes goes on with
            // model.projectname empty, so only the certificate is renewed and success later means
            // bgStep 2.
            if (string.IsNullOrEmpty(sealInfo_Log.sealinfo))
            {
                if (MessageBox.Show("请确认当前锁是否为副锁（没有签章）？", "副锁提醒", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    GetCertInfo();
                }
                else
                {
                    MessageBox.Show("无法获取签章信息，请联系客服人员咨询！");
                    this.Close();
                    return;
                }
            }
            else
            {
                GetCertInfo();
            }
        }

        /// <summary>
        /// 获取P10
        /// </summary>
        private void GetP10()
        {
            // These static CertHelper settings stay in place after the request; AddYw reads them
            // again to build jzlx and keyalg.
            CertHelper.keyLength = certificateModel.Keybits;
            CertHelper.cspName = certificateModel.ProviderName;
            // A case-insensitive match: an algorithm such as "sha256RSA" gives "RSA", and anything
            // without "rsa" gives "SM2".
            CertHelper.keyAlg = certificateModel.SignatureAlgorithm.ToLower().IndexOf("rsa") > -1 ? "RSA" : "SM2";
            csr = CertHelper.PKCS10Requisition(2);
            // One retry on an empty result. If both calls return "", csr stays empty and
            // WorkerGetCertInfo_RunWorkerCompleted closes the form.
            if (csr == "")
            {
                csr = CertHelper.PKCS10Requisition(2);
            }
        }

        /// <summary>
        /// 获取项目信息
        /// </summary>
        private void GetXmInfo()
        {
            // Cleared so that only this lookup's errors reach the completion handler.
            msg = "";
            string projectname = model.projectname;
            // Besides the project table, this call fills templateid, msg and certstatus through
            // ref arguments.
            htXm = BianGengHelper.GetXmBySerialNumber(certificateModel.SerialNumber, projectname, ref templateid, ref msg, ref certstatus);
            if (htXm != null && htXm.Count > 0)
            {
                // Any status other than "4" stops here with msg set, and the completion handler
                // closes the form.
                if (certstatus != "4")
                {
                    msg = "证书状态不对，请联系客服人员咨询！";
                    return;
                }
                string xmname = htXm["xmname"].ToString();
                if (!string.IsNullOrEmpty(projectname))
                {
                    // Program.Projectname is a comma list. If xmname contains any entry and the
                    // seal's project name contains the city name in the check, msg is set and the
                    // renewal is refused.
                    string lsXm = Program.Projectname;
                    string[] ls = lsXm.Split(',');
                    foreach (string s in ls)
                    {
                        if (xmname.IndexOf(s) > -1 && projectname.IndexOf("宿迁") > -1)
                        {                           
                            msg = "证书签章项目不匹配，请联系客服人员咨询！";
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 获取证书的更改信息
        /// </summary>
        private void GetCertInfo()
        {
            // Project lookup is skipped when no request could be generated, so htXm stays unset
            // and the csr check in the handler fires first.
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (a, b) =>
            {
                GetP10();
                if (!string.IsNullOrEmpty(csr))
                {
                    //获取项目信息
                    GetXmInfo();
                }
            };

            worker.RunWorkerCompleted += WorkerGetCertInfo_RunWorkerCompleted;
            worker.RunWorkerAsync(this);
        }

        private void WorkerGetCertInfo_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Checked in order: request, then project table, then msg, then payurl. The first
            // failure closes the form.
            if (string.IsNullOrEmpty(csr))
            {
                MessageBox.Show("P10生成失败，请联系客服人员咨询！");
                Close();
                return;
            }
            if (htXm != null && htXm.Count > 0)
            {
                if (!string.IsNullOrEmpty(msg))
                {
                    MessageBox.Show(msg);
                    Close();
                }
                else
                {
                    // payurl also serves as the base address that timer1_Tick polls when paytype
                    // is "0".
                    if (string.IsNullOrEmpty(htXm["payurl"].ToString()))
                    {
                        MessageBox.Show("当前证书暂不支持延期，请联系客服人员咨询！");
                        Close();
                        return;
                    }
                    GetCpInfo();
                }
            }
            else
            {
                MessageBox.Show(msg);
                this.Close();
            }
        }

        /// <summary>
        /// 获取产品
        /// </summary>
        private void GetCpInfo()
        {
            // Cleared on the UI thread before the worker starts so a stale message cannot reach
            // the handler.
            msg = "";
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (a, b) =>
            {
                // sealinfo may be empty here when the user confirmed a secondary key.
                htCp = BianGengHelper.GetCp(certificateModel.SerialNumber, txtOldName.Text, templateid, sealInfo_Log.sealinfo, ref msg);
            };

            worker.RunWorkerCompleted += WorkerGetCpInfo_RunWorkerCompleted;
            worker.RunWorkerAsync(this);
        }

        private void WorkerGetCpInfo_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (htCp != null && htCp.Count > 0)
            {
                // The default price uses the three-year keys je3 and sealper3. For je3 "200" and
                // sealper3 "50" the box shows 250. When je3 is 0 the box stays empty unless a
                // period change fills it, and AddYw then sends je as "0" and renews without
                // payment.
                if (decimal.Parse(htCp["je3"].ToString()) > 0m)
                {
                    this.txtJe.Text = (decimal.Parse(htCp["je3"].ToString()) + decimal.Parse(htCp["sealper3"].ToString())).ToString();
                }
                else
                {
                    isfree = true;
                }
                // The only place panInfo is shown, and it happens only after prices are loaded.
                this.panInfo.BringToFront();
            }
            else
            {
                MessageBox.Show(msg);
                this.Close();
            }
        }

        /// <summary>
        /// 检查用户输入的数据
        /// </summary>
        /// <returns></returns>
        private bool CheckInfo()
        {
            bool result = false;
            try
            {
                // The prompt text is stripped, so a box that still shows its prompt counts as
                // empty.
                string jbrName = txtjbrName.Text.Trim().Replace("请输入经办人姓名", "");
                string jbrTel = txtjbrTel.Text.Trim().Replace("请输入经办人联系电话", "");
                if (string.IsNullOrEmpty(jbrName))
                {
                    MessageBox.Show("请输入经办人姓名!");
                    return result;
                }
                if (string.IsNullOrEmpty(jbrTel))
                {
                    MessageBox.Show("请输入经办人联系电话!");
                    return result;
                }
                // The number passes if it matches either the landline check or the mobile check.
                if (!YzHelper.IsTelephone(jbrTel) && !YzHelper.IsHandset(jbrTel))
                {
                    MessageBox.Show("联系电话错误，请输入正确的号码！");
                    return result;
                }
                // Invoice fields are required only when the checked option's DATACODE is "1".
                // Spaces are removed before the emptiness test, so "  " counts as empty.
                string needfp = Expand.GetChkVal(chkDzfp, "DATACODE");
                if (needfp == "1")
                {
                    if (string.IsNullOrEmpty(txtGMF_MC.Text.Trim().Replace(" ", "")))
                    {
                        MessageBox.Show("请输入发票抬头！");
                        return result;
                    }
                    if (string.IsNullOrEmpty(txtGMF_NSRSBH.Text.Trim().Replace(" ", "")))
                    {
                        MessageBox.Show("请输入纳税人识别号！");
                        return result;
                    }
                    if (string.IsNullOrEmpty(txtGMF_DZYX.Text.Trim().Replace(" ", "")))
                    {
                        MessageBox.Show("请输入接收发票邮箱！");
                        return result;
                    }
                }
                // Answering No returns false, and the step stays at 1.
                if (MessageBox.Show("请确认延期的信息是正确的吗？", "信息延期确认", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return result;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            result = true;
            return result;
        }

        /// <summary>
        /// 下一步
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnInfo_Click(object sender, EventArgs e)
        {
            // Each click validates again; a failed check leaves curStep unchanged.
            if (!CheckInfo())
            {
                return;
            }
            if (curStep == 1)
            {
                // The step moves to 2 on the first click that passes CheckInfo, so later clicks
                // never start AddYw a second time. AddYw chooses between the pay QR code and
                // renewing at once.
                curStep = 2;
                // Shown while AddYw posts the business record and picks payment or direct renewal.
                this.panLoading.BringToFront();
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += (a, b) =>
                {
                    AddYw();
                };
                worker.RunWorkerCompleted += WorkerAddYw_RunWorkerCompleted;
                worker.RunWorkerAsync(this);
            }
        }

        /// <summary>
        /// IsBar was set by CreateBar inside AddYw. False means either the free path, where Defer
        /// is already running and reports on its own, or a failure reported through msg.
        /// </summary>
        private void WorkerAddYw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (IsBar)
            {
                // An empty billNo comes with labWeiXin; a billNo from the newer pay service comes
                // with lblYinLian.
                if (string.IsNullOrEmpty(billNo))
                {
                    labWeiXin.Visible = true;
                }
                else
                {
                    lblYinLian.Visible = true;
                }

                this.panPay.BringToFront();
                // Starts polling. The designer sets no interval, so the timer uses its default of
                // 100 ms.
                timer1.Enabled = IsBar;
            }
            else
            {
                if (!string.IsNullOrEmpty(msg))
                {
                    // Messages that contain the success text are not shown.
                    if (msg.IndexOf("成功") == -1)
                    {
                        MessageBox.Show(msg);
                    }
                }
            }
        }

        /// <summary>
        /// 多选1的checkboxlist做出调整
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the clicked item changes, so every other item is cleared
            // here. This leaves at most one option checked.
            var chkList = sender as CheckedListBox;
            for (int i = 0; i < chkList.Items.Count; i++)
            {
                if (i != e.Index)
                {
                    chkList.SetItemCheckState(i, CheckState.Unchecked);
                }
            }
            if (chkList.Name == "chkDzfp")
            {
                if (e.NewValue == CheckState.Checked)
                {
                    // Only the part before the first '|' of DATACODE is compared. Unchecking an
                    // item leaves groupBoxFp as it was.
                    string fptype = Expand.GetChkVal(chkDzfp, "DATACODE").Split('|')[0];
                    if (fptype == "1")//专用发票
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

        /// <summary>
        /// 签发证书
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                if (IsBar)
                {
                    if (htXm != null && htXm.Count > 0)
                    {
                        // paytype "0" polls the project's payurl by ywid and turns its "true" into
                        // "1". Any other paytype polls the newer pay service by billNo.
                        string paytype = htXm["paytype"].ToString();
                        string response = "";
                        if (paytype == "0")
                        {
                            string strUrl = htXm["payurl"].ToString() + "/";
                            strUrl = strUrl + "DeferNew/VirtualPayVer";
                            response = ReqHelper.PostRequestData(strUrl, "ywid=" + this.ywid);
                            if (response == "true")
                            {
                                response = "1";
                            }
                        }
                        else
                        {
                            string strUrl = Program.NewPayUrl + "appyw/virtualPayVer";
                            response = ReqHelper.PostRequestData(strUrl, "billNo=" + billNo);
                        }
                        // IsBar and the timer are switched off before Defer so that later ticks
                        // cannot start a second renewal.
                        if (response == "1")
                        {
                            IsBar = false;
                            timer1.Enabled = false;
                            Defer();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed poll is only logged; the timer keeps running and tries again on the
                // next tick.
                Tools.WriteLog(ex.Message, "VirtualPayVer");
            }
        }

        private void WorkerDefer_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // bgStep is 1 after the certificate attempt starts, 2 after the certificate is
            // renewed, 3 once the seal attempt starts and 4 after the seal is written. With a seal
            // project both parts must finish, so success means 4; without one it means 2.
            if (!string.IsNullOrEmpty(model.projectname))
            {
                if (bgStep == 4)
                {
                    MessageBox.Show("延期成功，请拔出锁重新插入检测！");
                    this.Close();
                }
                else
                {
                    MessageBox.Show("延期失败，请联系客服人员咨询！");
                    this.Close();
                }
            }
            else
            {
                if (bgStep == 2)
                {
                    MessageBox.Show("延期成功，请拔出锁重新插入检测！");
                    this.Close();
                }
                else
                {
                    MessageBox.Show("延期失败，请联系客服人员咨询！");
                    this.Close();
                }
            }
        }

        /// <summary>
        /// 延期
        /// </summary>
        private void Defer()
        {
            // Runs on the UI thread, either from the timer after payment or through Invoke from
            // AddYw when the price is 0.
            this.panLoading.BringToFront();
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (a, b) =>
            {
                // The certificate is renewed first; the seal is renewed only if that succeeded and
                // a seal project was read.
                if (DeferCert() && !string.IsNullOrEmpty(model.projectname))
                {
                    DeferSeal();
                }
            };
            worker.RunWorkerCompleted += WorkerDefer_RunWorkerCompleted;
            worker.RunWorkerAsync(this);
        }

        /// <summary>
        /// 延期签章
        /// </summary>
        private void DeferSeal()
        {
            try
            {
                // Marks the seal attempt. Only a confirmed write moves bgStep to 4.
                bgStep = 3;
                model.ywid = ywid;
                model.ywlx = "3402";
                model.needfp = Expand.GetChkVal(chkDzfp, "DATACODE");
                // email and sealje come from htYw, so this relies on AddYw having filled the table
                // for this ywid.
                model.email = htYw["email"].ToString();
                model.remark = "在线接口延期";
                model.paytype = "43";
                model.validtime = DropPeriod.SelectedValue.ToString();
                model.customername = txtOldName.Text.Trim();
                model.ownedEnterprises = "";
                model.receivables = htYw["sealje"].ToString();
                model.paperNum1 = txtZjhm.Text.Trim().ToUpper();
                model.customerType = "1";
                model.contactor = txtjbrName.Text.Trim();
                model.contactorNum = txtjbrTel.Text.Trim();
                // The same period value from DropPeriod is sent both as validtime and as
                // typesOfPersonnel.
                model.typesOfPersonnel = DropPeriod.SelectedValue.ToString();
                model.paperType1 = "38";
                string response = SealDeferHelper.Defer(model);
                if (string.IsNullOrEmpty(response))
                {
                    msg = "申请延期失败，请联系客服人员咨询！";
                }
                else
                {
                    // The response is Base64 of GBK-encoded XML. The keysn read from it replaces
                    // the one taken from the seal info.
                    string info = CryptHelper.DecodeBase64("gbk", response);
                    Expand.WriteLog(info, "发章结果", true);
                    model.businessid = XmlHelper.GetXmlNodeText(info, "business/businessid");
                    model.keysn = XmlHelper.GetXmlNodeText(info, "business/keysn");
                    // Recorded as submitted first, so the first AddSealYw logs the business before
                    // anything is written to the key.
                    model.state = (int)Expand.ywsealstateenum.业务提交成功;
                    //业务添加成功，开始写数据库
                    if (AddSealYw(false))
                    {
                        // The seal is written only after the submission has been recorded. The
                        // second AddSealYw then stores the final state; if the write failed, the
                        // state stays submitted and that call sets the failure message.
                        bool result = SealDeferHelper.XsDefer.XS_API_WriteRenewalInfos_JSGGZY(model.businessid);
                        Expand.WriteLog(result.ToString(), "写章结果", true);
                        int state = (int)Expand.ywsealstateenum.业务提交成功;
                        if (result)
                        {
                            state = (int)Expand.ywsealstateenum.业务完成;
                            bgStep = 4;
                        }
                        model.state = state;
                        //业务更新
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

        /// <summary>
        /// 调用添加接口
        /// </summary>
        /// <returns></returns>
        private bool AddSealYw(bool bWrite)
        {
            bool result = false;
            try
            {
                // sealdata is cleared before the model is serialized.
                model.sealdata = "";
                sealInfo_Log.ywid = ywid;
                string jsonYw = JsonConvert.SerializeObject(model);
                string jsonLog = JsonConvert.SerializeObject(sealInfo_Log);
                string strUrl = Program.baseCUrl + "APP/AddSealYw";
                // jsonYw and jsonFp go out empty; only the seal model and the log are sent, both
                // URL-encoded.
                string strParam = "jsonYw=" + "&jsonFp=" + "" + "&jsonSeal=" + HttpUtility.UrlEncode(jsonYw) + "&jsonSealLog=" + HttpUtility.UrlEncode(jsonLog);
                string response = ReqHelper.PostRequestData(strUrl, strParam);
                string state = XmlHelper.GetXmlNodeText(response, "Response/Head/Code");
                // Code 2000 counts as success; for any other code the server's message is kept in
                // msg and logged.
                if (state == "2000")
                {
                    result = true;
                    msg = XmlHelper.GetXmlNodeText(response, "Response/Head/Message");
                    // An invoice is issued only when one was requested, the seal amount parses as
                    // an integer above 0 and the state is complete. That happens only on the
                    // second call after a successful write.
                    if (model.needfp == "1" && int.Parse(model.receivables) > 0)
                    {
                        if (model.state == (int)Expand.ywsealstateenum.业务完成)
                        {
                            SealDeferHelper.InvoiceFp(model.ywid, model.businessid, txtGMF_MC.Text.Trim(), txtGMF_NSRSBH.Text.Trim(), model.receivables, txtGMF_DZDH.Text.Trim(), txtGMF_YHZH.Text.Trim(), model.email);
                        }
                    }
                    // The result stays true here. The failed write is reported only through msg
                    // and through bgStep staying at 3.
                    if (bWrite && model.state != (int)Expand.ywsealstateenum.业务完成)
                    {
                        msg = "写章失败,请联系客服人员咨询！";
                        Expand.WriteLog(msg, "AddSealYw", true);
                    }
                }
                else
                {
                    msg = XmlHelper.GetXmlNodeText(response, "Response/Head/Message");
                    Expand.WriteLog(msg, "AddSealYw", true);
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message + "，请联系客服人员咨询！";
                Expand.WriteLog(msg, "AddSealYw", true);
            }
            return result;
        }

        /// <summary>
        /// 安装证书
        /// </summary>
        ///<returns></returns>
        private bool DeferCert()
        {
            bool result = false;
            try
            {
                // Set first so that a throw anywhere below leaves bgStep at 1, which the
                // completion handler reports as failure.
                bgStep = 1;
                msg = "";
                string strUrl = "";
                string strParam = "";
                string needfp = Expand.GetChkVal(chkDzfp, "DATACODE");
                int state = 0;
                //签发证书
                strUrl = Program.baseCUrl + "CA/UpdateAndDownload";
                // The request, old serial number and period in months are packed, then
                // Base64-encoded as UTF-8.
                string param = CFCAHelper.GetUpdateParam(csr, certificateModel.SerialNumber, DropPeriod.SelectedValue.ToString(), "");
                string paramdata = CryptHelper.EncodeBase64("utf-8", param);
                // Returns a message and sets state through ref. Whether the renewal succeeded is
                // judged only from the text of the message.
                msg = CFCAHelper.InstallCert(strUrl, paramdata, "3401", ywid, ref state);
                //插入或更新业务操作记录表
                strUrl = Program.baseCUrl + "APP/UpdateYw";
                // The business record is updated whatever the outcome, and the reply is not
                // checked.
                strParam = "ywid=" + ywid + "&msg=" + HttpUtility.UrlEncode(msg) + "&state=" + state.ToString();
                ReqHelper.PostRequestData(strUrl, strParam);

                if (msg.IndexOf("成功") > -1)
                {
                    result = true;
                    bgStep = 2;
                    if (needfp == "1")
                    {
                        // The invoice request is sent only when the user asked for one and the
                        // project's fp flag is "1".
                        if (htXm["fp"].ToString() == "1")
                        {
                            strUrl = "http://defer.invoice.example/FaPiao/SendCFCAFp";
                            strParam = "ywid=" + ywid + "&isxs=" + ((int)Expand.fpenum.销售方主开).ToString();
                            ReqHelper.PostRequestData(strUrl, strParam);
                        }
                    }
                    //证书延期成功
                    BianGengHelper.DelOldContainer(certificateModel.ProviderName);
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// 添加业务
        /// </summary>
        /// <returns></returns>
        private void AddYw()
        {
            try
            {
                // Key length and CSP name joined by '|'. A 2048-bit key gives "2048|" followed by
                // the provider name.
                string jzlx = CertHelper.keyLength.ToString() + "|" + CertHelper.cspName;
                string needfp = Expand.GetChkVal(chkDzfp, "DATACODE");
                // An empty mailbox box is replaced by a fixed fallback address, and this value is
                // used for both the business and invoice rows.
                string email = txtGMF_DZYX.Text.Trim() == "" ? "1@qq.com" : txtGMF_DZYX.Text.Trim().Replace(" ", "");
                model.ywid = ywid;
                // Hashtable.Add throws on a duplicate key, so htYw must be filled only once;
                // curStep in btnInfo_Click keeps AddYw to a single run.
                htYw.Add("ywid", ywid);
                htYw.Add("ywlx", "3402");
                htYw.Add("keyid", "defer");
                htYw.Add("templateid", templateid);
                htYw.Add("cusname", txtOldName.Text.Trim());
                htYw.Add("zjlx", certificateModel.Zjlx.ToUpper());
                htYw.Add("zjhm", txtZjhm.Text);
                htYw.Add("email", email);
                htYw.Add("xmid", htXm["xmid"].ToString());
                htYw.Add("cpid", htCp["cpid"].ToString());
                htYw.Add("haskey", 0);
                htYw.Add("period", 0);
                htYw.Add("period1", 0);
                htYw.Add("paytype", (int)Expand.ywpaystateenum.免费);
                htYw.Add("needfp", needfp);
                htYw.Add("bz", "");
                htYw.Add("jzlx", jzlx);
                htYw.Add("keyje", 0);
                // The price keys are years: the drop-down's months divided by 12, as in
                // DropPeriod_SelectedValueChanged.
                string years = (int.Parse(DropPeriod.SelectedValue.ToString()) / 12).ToString();
                // For 24 months the keys are je2 and sealper2. A missing key throws, and the catch
                // below shows the error.
                htYw.Add("caje", htCp["je" + years].ToString());
                htYw.Add("sealje", htCp["sealper" + years].ToString());
                // The amount shown to the user decides below whether a QR code is made or the
                // renewal starts at once.
                htYw.Add("je", this.txtJe.Text.Trim() == "" ? "0" : this.txtJe.Text.Trim());
                htYw.Add("keyalg", CertHelper.keyAlg);
                htYw.Add("custype", (int)Expand.custypeenum.法人);
                htYw.Add("ext", "");
                htYw.Add("state", (int)Expand.ywstateenum.正常进行);
                htYw.Add("inuser", "3a86e46e-7670-43a8-81e5-0e14bfe4f790");
                htYw.Add("oldno", certificateModel.SerialNumber);
                htYw.Add("keyno", model.keysn);
                htYw.Add("projectname", model.projectname);
                htYw.Add("appid", Program.APP_ID);
                // Two invoice rows are always sent, each carrying needfp. The first bills the CA
                // amount to the project's seller; the second bills the seal amount to a fixed
                // seller id.
                List<Hashtable> listFp = new List<Hashtable>();
                Hashtable htFp = new Hashtable();
                //列表参数
                htFp.Add("ywid", ywid);
                htFp.Add("XSFID", htXm["xsfid"].ToString());
                htFp.Add("GMF_MC", txtGMF_MC.Text.Trim().Replace(" ", ""));
                htFp.Add("GMF_NSRSBH", txtGMF_NSRSBH.Text.Trim().Replace(" ", "").ToUpper());
                htFp.Add("GMF_DZYX", email);
                htFp.Add("GMF_DZDH", txtGMF_DZDH.Text.Trim().Replace(" ", ""));
                htFp.Add("GMF_YHZH", txtGMF_YHZH.Text.Trim().Replace(" ", ""));
                htFp.Add("JSHJ", htYw["caje"].ToString());
                htFp.Add("isxs", (int)Expand.fpenum.销售方主开);
                htFp.Add("needfp", needfp);
                htFp.Add("ywstate", 0);
                htFp.Add("source", htXm["xmname"].ToString());
                listFp.Add(htFp);
                htFp = new Hashtable();
                htFp.Add("ywid", ywid);
                htFp.Add("XSFID", "FF57E1FE-B0A4-41D6-B8F0-8DB1D76E4932");
                htFp.Add("GMF_MC", txtGMF_MC.Text.Trim().Replace(" ", ""));
                htFp.Add("GMF_NSRSBH", txtGMF_NSRSBH.Text.Trim().Replace(" ", "").ToUpper());
                htFp.Add("GMF_DZYX", email);
                htFp.Add("GMF_DZDH", txtGMF_DZDH.Text.Trim().Replace(" ", ""));
                htFp.Add("GMF_YHZH", txtGMF_YHZH.Text.Trim().Replace(" ", ""));
                htFp.Add("JSHJ", htYw["sealje"].ToString());
                htFp.Add("isxs", (int)Expand.fpenum.客户云盾主开);
                htFp.Add("needfp", needfp);
                htFp.Add("ywstate", 0);
                htFp.Add("source", htXm["xmname"].ToString());
                listFp.Add(htFp);
                string jsonYw = JsonConvert.SerializeObject(htYw);
                string jsonFp = "";
                // listFp always holds two rows here, so jsonFp is never sent empty.
                if (listFp.Count > 0)
                {
                    jsonFp = JsonConvert.SerializeObject(listFp);
                }
                //业务信息
                string strUrl = Program.baseCUrl + "APP/AddYw";
                string strParam = "jsonYw=" + HttpUtility.UrlEncode(jsonYw) + "&jsonFp=" + HttpUtility.UrlEncode(jsonFp);
                string response = ReqHelper.PostRequestData(strUrl, strParam);
                string state = XmlHelper.GetXmlNodeText(response, "Response/Head/Code");
                if (state == "2000")
                {
                    msg = "";
                    if (state == "2000")
                    {
                        // je must parse as an integer. A value such as "250.5" throws, and the
                        // catch shows the error.
                        if (int.Parse(htYw["je"].ToString()) > 0)
                        {
                            //创建二维码
                            this.Invoke(new Action(() => IsBar = BianGengHelper.CreateBar(htXm, picPay, ywid, ref htPay, ref billNo, ref msg)));
                        }
                        else
                        {
                            // A free renewal starts Defer on the UI thread, so its worker is
                            // created there. IsBar stays false, and the completion handler only
                            // shows msg.
                            this.Invoke(new Action(Defer));
                        }
                    }
                    else
                    {
                        msg = XmlHelper.GetXmlNodeText(response, "Response/Head/Message");
                    }
                }
                else
                {
                    msg = XmlHelper.GetXmlNodeText(response, "Response/Head/Message");
                }
            }
            catch (Exception ex)
            {
                // Shown from the worker thread; IsBar stays false, so the completion handler shows
                // the loading panel's result without a QR code.
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// 窗体关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CFCAForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops polling so a late tick cannot start Defer after the form has closed.
            timer1.Enabled = false;
        }

        /// <summary>
        /// 证书有效期切换，改变金额
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DropPeriod_SelectedValueChanged(object sender, EventArgs e)
        {
            // Before the product prices arrive htCp is empty, and the price is left alone.
            if (htCp != null && htCp.Count > 0)
            {
                string years = DropPeriod.SelectedValue.ToString();
                if (!string.IsNullOrEmpty(years))
                {
                    // The drop-down gives months. "12" becomes "1", and the box shows je1 plus
                    // sealper1.
                    years = (int.Parse(years) / 12).ToString();
                    txtJe.Text = (decimal.Parse(htCp["je" + years].ToString()) + decimal.Parse(htCp["sealper" + years].ToString())).ToString();
                }
            }
        }
    }
}
