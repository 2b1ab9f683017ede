/*
 * Runs an administrator-only certificate renewal window. A fixed password unlocks the order
 * panels. An order id then fetches the order record as a JSON hashtable, and BindInfo copies it
 * into read-only fields and hides buttons that the record's states make pointless. The renew
 * button picks request type 3401, 3402 or 3403 from the serial numbers and state, then RenewApply
 * generates a CSR, calls the service, downloads the certificate and, for seal or personal
 * products, updates the seal, all on a BackgroundWorker. The two temporary-issue buttons skip the
 * order entirely: they clear ywid and request a one-day certificate through ApplyCert and
 * DownloadCert. ywid, htYqinfo and sealInfo are shared form state, so GetYqInfo must run before
 * the renew path reads them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using XSSealComLib;
using XSSealProvideSDKLib;
using System.Collections;
using Newtonsoft.Json;
using System.IO;
using System.Xml;
using System.Web;

namespace ValnoNo
{
    public partial class RenewForm : Form
    {
        /// <summary>
        /// caInfo keeps the last raw XML reply read by DownloadCert, and sealInfo keeps the seal
        /// data read from the device; UpdateSeal's catch block reuses sealInfo in its failure
        /// report.
        /// </summary>
        private string caInfo = "";
        private string sealInfo = "";
        /// <summary>
        /// Order id sent with every service call. It is set only by btnYwid_Click after its length
        /// check and cleared by ApplyTemCert.
        /// </summary>
        private string ywid = "";

        private string baseJUrl = Program.baseJUrl;
        /// <summary>
        /// The DeferNew/ segment is appended once here, so GetYqInfo, UpdateCfca and UpdateSeal's
        /// failure report add only the action name.
        /// </summary>
        private string baseCUrl = Program.baseCUrl + "DeferNew/";
        private string baseFpUrl = Program.baseCUrl + "FaPiao/";

        /// <summary>
        /// Order record from GetYqInfo. BindInfo indexes it by fixed keys, so a reply missing any
        /// key throws inside GetYqInfo's try and shows up only as a message box.
        /// </summary>
        private Hashtable htYqinfo = new Hashtable();

        /// <summary>
        /// Passed to every PKCS10Requisition call in this form, for renewals and temporary issues
        /// alike.
        /// </summary>
        private int certType = (int)CertHelper.CertType.CERTTYPE_EMPORP_TEMP;

        public RenewForm()
        {
            InitializeComponent();
            // GetCsr and GetApplyParam pass the selected item's text unchanged as the CSP name, so
            // these strings must match the installed providers exactly.
            this.dropcsp.Items.AddRange(new object[] {
                "HaiTai Cryptographic Service Provider 20003",
                "HaiTai Cryptographic Service Provider 20575",
                "HaiTai Cryptographic Service Provider 30686",
                "HSIC SKF CSP For HD Provider",
                "GarvedexTech Cryptographic Service Provider"});
            // The selected key-length item is read with int.Parse in GetCsr and GetApplyParam, so
            // every item here must stay numeric.
            this.dropKeylength.Items.AddRange(new object[] {
                "1024",
                "2048"});
            // At start only the password panel shows; btnPass_Click swaps it for the other two
            // panels.
            panYwid.Visible = false;
            panBf.Visible = false;

            // 设置允许跨线程对控件操作
            Control.CheckForIllegalCrossThreadCalls = false;
        }
        private void btnPass_Click(object sender, EventArgs e)
        {
            // The trimmed input is compared with a fixed string. On a match the password panel is
            // hidden and never shown again for this form instance.
            if (this.txtPass.Text.Trim() == "ADMIN_PASSWORD_PLACEHOLDER")
            {
                panPass.Visible = false;
                panYwid.Visible = true;
                panBf.Visible = true;
            }
            else
            {
                MessageBox.Show("密码错误！");
            }
        }

        /// <summary>
        /// Posts ywid and expects a JSON object. An empty reply and an empty or null table give the
        /// same message, and BindInfo runs only for a non-empty table.
        /// </summary>
        private void GetYqInfo()
        {
            try
            {
                string url = baseCUrl + "GetYqInfo";
                string param = "ywid=" + ywid;
                string result = ReqHelper.PostRequestData(url, param);
                if (result != "")
                {
                    htYqinfo = JsonConvert.DeserializeObject<Hashtable>(result);
                    if (htYqinfo != null && htYqinfo.Count > 0)
                    {
                        BindInfo();
                    }
                    else
                    {
                        MessageBox.Show("订单信息有误！");
                    }
                }
                else
                {
                    MessageBox.Show("订单信息有误！");
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);

            }
        }

        /// <summary>
        /// Field keys are read in a fixed order. A missing key throws a NullReferenceException
        /// part-way through, leaving the fields before it filled from the new record and the rest
        /// unchanged.
        /// </summary>
        private void BindInfo()
        {
            txtxmname.Text = htYqinfo["xmname"].ToString();
            txtcpname.Text = htYqinfo["cpname"].ToString();
            txtcusname.Text = htYqinfo["cusname"].ToString();
            txtcuscode.Text = htYqinfo["zjhm"].ToString();
            txttemplateid.Text = htYqinfo["templateid"].ToString();
            txtoldno.Text = htYqinfo["oldno"].ToString();
            txtnewno.Text = htYqinfo["newno"].ToString();
            txtperiod.Text = htYqinfo["period"].ToString();
            txtje.Text = htYqinfo["je"].ToString();
            txtintime.Text = htYqinfo["intime"].ToString();
            txtstate.Text = htYqinfo["state"].ToString();
            txtqzstate.Text = htYqinfo["qzstate"].ToString();
            txtneedfp.Text = htYqinfo["needfp"].ToString();
            txtEmail.Text = htYqinfo["email"].ToString();
            txtKeyno.Text = htYqinfo["keyno"].ToString();
            // Once an order has a new serial number, both temporary-issue buttons are hidden.
            if (!string.IsNullOrEmpty(txtnewno.Text.Trim()))
            {
                button2.Visible = false;
                button3.Visible = false;
            }
            // State 4 (the label beside the field reads 4 as success) hides the renew button. Seal
            // or personal products keep it visible until qzstate is also 4. For example, state 4,
            // a product name containing 签章 and qzstate 0 leaves button1 visible so the seal step
            // can be retried.
            if (txtstate.Text.Trim() == "4")
            {
                if (txtcpname.Text.IndexOf("签章") >= 0 || txtcpname.Text.IndexOf("个人") >= 0)
                {
                    if (txtqzstate.Text.Trim() == "4")
                    {
                        button1.Visible = false;
                    }
                }
                else
                {
                    button1.Visible = false;
                }
            }
        }

        private void btnYwid_Click(object sender, EventArgs e)
        {
            // The trimmed order id must be exactly 32 characters long. Otherwise ywid keeps
            // whatever value it had before.
            if (txtYwid.Text.Trim().Length != 32)
            {
                MessageBox.Show("订单信息有误！");
            }
            else
            {
                ywid = txtYwid.Text.Trim();
                // GetYqInfo runs synchronously, so the check below sees the freshly bound serial.
                // When a new serial exists, the expiry picker is hidden because only the 3401
                // branch reads it.
                GetYqInfo();
                if (txtnewno.Text.Trim() != "")
                {
                    dateEnd.Visible = false;
                }
            }
        }

        /// <summary>   
        ///  
        /// 判断进程是否已经运行   
        ///  
        /// </summary>   
        ///  
        /// <param name="processName">要检查是否运行的进程名称（如打开的计算器应该是calc）</param>   
        ///  
        /// <returns>是否运行</returns>   
        public bool ExistProcess(string processName)
        {
            // GetProcessesByName matches the name without regard to case.
            return System.Diagnostics.Process.GetProcessesByName(processName).Length > 0;
        }



        private void button1_Click(object sender, EventArgs e)
        {
            // Every renewal first requires the named tool process to be running and both a medium
            // type and a key length to be chosen.
            bool result = ExistProcess("Epoint_CLT");
            if (!result)
            {
                MessageBox.Show("请先打开新点检测工具(江苏省互联互通版)");
                button1.Enabled = true;
                return;
            }

            if (dropcsp.SelectedItem == null)
            {
                MessageBox.Show("请选择介质类型！");
                return;
            }

            if (dropKeylength.SelectedItem == null)
            {
                MessageBox.Show("请选择密钥长度！");
                return;
            }

            // The button is hidden while work is under way; each failure or finish branch below
            // shows it again.
            button1.Visible = false;

            DateTime dt = DateTime.Now;
            // Without a new serial, an empty old serial, or one containing "ca" in any case, takes
            // 3401: a fresh application with a computed end date. Any other old serial takes 3402,
            // an update keyed by that serial.
            if (txtnewno.Text.Trim() == "")
            {
                if (txtoldno.Text.Trim() == "" || txtoldno.Text.Trim().ToLower().IndexOf("ca") >= 0)
                {
                    string end = "";

                    // The designer starts dateEnd at 1900-01-01, so a value before 2010 means the
                    // operator never set it. Nothing further runs in this branch.
                    if (dateEnd.Value < DateTime.Parse("2010-01-01"))
                    {
                        MessageBox.Show("请选择证书的过期时间！");
                        button1.Visible = true;

                    }
                    else
                    {
                        // An old expiry more than 60 months ahead is rejected.
                        if (dateEnd.Value > DateTime.Now.AddMonths(60))
                        {
                            MessageBox.Show("老证书的过期时间有问题！");
                            button1.Visible = true;
                            return;
                        }
                        // The period runs from the later of now and the old expiry. For example,
                        // with period 12 and an expiry two months ahead, end is expiry plus 12
                        // months; if the certificate has already expired, end is now plus 12
                        // months. The end date is formatted yyyy-MM-dd.
                        if (dt >= dateEnd.Value)
                        {
                            end = dt.AddMonths(int.Parse(txtperiod.Text)).ToString("yyyy-MM-dd");
                        }
                        else
                        {
                            end = dateEnd.Value.AddMonths(int.Parse(txtperiod.Text)).ToString("yyyy-MM-dd");
                        }
                        RenewApply(end, "3401");
                    }

                }
                else
                {
                    RenewApply("", "3402");
                }
            }
            else
            {
                // With a new serial, state 30 retries through 3403. State 4 means the certificate
                // is done, so only a product name containing 签章 with qzstate not 4 gets a direct
                // UpdateSeal. int.Parse throws if either state field is not numeric.
                int state = int.Parse(txtstate.Text.Trim());
                int qzstate = int.Parse(txtqzstate.Text.Trim());
                if (state == 30)
                {
                    RenewApply("", "3403");
                }
                else if (state == 4)
                {
                    if (txtcpname.Text.IndexOf("签章") >= 0)
                    {
                        if (qzstate != 4)
                        {
                            if (UpdateSeal(txtperiod.Text.Trim()))
                            {
                                MessageBox.Show("签章延期成功！");
                            }
                            else
                            {
                                MessageBox.Show("签章延期失败！");
                            }
                        }
                        else
                        {
                            MessageBox.Show("已经成功，无需再延期！");
                        }
                        button1.Visible = true;
                    }
                    else
                    {
                        MessageBox.Show("已经成功，无需再延期！");
                        button1.Visible = true;
                    }
                }
                else
                {
                    MessageBox.Show("出问题啦，请联系客服人员咨询！");
                    button1.Visible = true;
                }
            }

        }

        /// <summary>
        /// Template 1018 maps to identification type "0" and 1020 to "N". Any other template leaves
        /// it empty, which aborts in the worker only after the CSR and UpdateCfca steps have
        /// already run.
        /// </summary>
        private void RenewApply(string notAfter, string requesttype)
        {
            string identificationType = "";
            if (txttemplateid.Text.Trim() == "1018")
            {
                identificationType = "0";
            }
            else if (txttemplateid.Text.Trim() == "1020")
            {
                identificationType = "N";
            }
            // Nothing happens unless the operator confirms.
            if (MessageBox.Show("确定要操作了吗", "延期提醒", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                if (dropcsp.SelectedItem == null)
                {
                    MessageBox.Show("请选择介质类型！");
                    button1.Visible = true;
                    return;
                }

                if (dropKeylength.SelectedItem == null)
                {
                    MessageBox.Show("请选择密钥长度！");
                    button1.Visible = true;
                    return;
                }
                // Name, ID number and email are required only for 3401, the only request type that
                // sends them.
                if (requesttype == "3401")
                {
                    if (string.IsNullOrEmpty(txtcusname.Text.Trim()))
                    {
                        MessageBox.Show("请填写用户名称！");
                        button1.Visible = true;
                        return;
                    }
                    if (string.IsNullOrEmpty(txtcuscode.Text.Trim()))
                    {
                        MessageBox.Show("请填写证件号码！");
                        button1.Visible = true;
                        return;
                    }
                    if (string.IsNullOrEmpty(txtEmail.Text.Trim()))
                    {
                        MessageBox.Show("请填写邮箱！");
                        button1.Visible = true;
                        return;
                    }
                }
                // The work runs on a BackgroundWorker, with control changes routed through Invoke.
                // panBtn stays hidden for the whole run and is shown again on every exit path.
                BackgroundWorker bw1 = new BackgroundWorker();
                bw1.DoWork += (a1, b1) =>
                {
                    this.Invoke(new Action(() => panBtn.Visible = false));

                    // The CSR comes first, built from the chosen CSP and key length. An empty
                    // result means the medium or its driver could not produce one.
                    string csr = GetCsr();
                    if (csr == "")
                    {
                        MessageBox.Show("CSR不能为空，请确认介质类型和驱动是否正确！！");
                        this.Invoke(new Action(() => { button1.Visible = true; panBtn.Visible = true; }));
                        return;
                    }

                    // UpdateCfca must complete without an exception before any certificate request
                    // is sent.
                    if (!UpdateCfca())
                    {
                        this.Invoke(new Action(() => { button1.Visible = true; panBtn.Visible = true; }));
                        return;
                    }

                    if (identificationType != "")
                    {
                        if (requesttype == "3401")
                        {
                            // 3401 sends the period, identification type, customer fields and the
                            // computed notAfter. On success the invoice call always runs, before
                            // the seal step.
                            if (CFCAHelper.ApplyAndDownloadCert(csr, ywid, int.Parse(txtperiod.Text.Trim()), identificationType, txtcuscode.Text.Trim(), txttemplateid.Text.Trim(), txtcusname.Text.Trim(), txtEmail.Text.Trim(), notAfter))
                            {
                                CFCAHelper.SendCFCAFp(ywid);
                                if (txtcpname.Text.IndexOf("签章") >= 0 || txtcpname.Text.IndexOf("个人") >= 0)
                                {
                                    if (UpdateSeal(txtperiod.Text.Trim()))
                                    {
                                        MessageBox.Show("延期成功，请拔出锁重新插入识别！");
                                        this.Invoke(new Action(() => button1.Visible = true));
                                    }
                                    else
                                    {
                                        MessageBox.Show("电子签章延期失败！");
                                        this.Invoke(new Action(() => button1.Visible = true));
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("延期成功，请拔出锁重新插入识别！");
                                    this.Invoke(new Action(() => button1.Visible = true));
                                }
                            }
                            else
                            {
                                MessageBox.Show("证书模板不对！");
                                this.Invoke(new Action(() => button1.Visible = true));
                            }
                        }
                        else if (requesttype == "3402")
                        {
                            // 3402 sends the old serial and the period. Here, and in 3403, the
                            // invoice call runs only for seal or personal products.
                            if (CFCAHelper.UpdateAndDownloadCert(csr, ywid, txtoldno.Text.Trim(), txtperiod.Text.Trim()))
                            {
                                if (txtcpname.Text.IndexOf("签章") >= 0 || txtcpname.Text.IndexOf("个人") >= 0)
                                {
                                    CFCAHelper.SendCFCAFp(ywid);

                                    if (UpdateSeal(txtperiod.Text.Trim()))
                                    {
                                        MessageBox.Show("延期成功，请拔出锁重新插入识别！");
                                        this.Invoke(new Action(() => button1.Visible = true));
                                    }
                                    else
                                    {
                                        MessageBox.Show("电子签章延期失败！");
                                        this.Invoke(new Action(() => button1.Visible = true));
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("延期成功，请拔出锁重新插入识别！");
                                    this.Invoke(new Action(() => button1.Visible = true));
                                }
                            }
                            else
                            {
                                MessageBox.Show("延期失败！");
                                this.Invoke(new Action(() => button1.Visible = true));
                            }
                        }
                        else if (requesttype == "3403")
                        {
                            // 3403 renews against the new serial already recorded on the order.
                            if (CFCAHelper.RenewAndDownloadCert(csr, ywid, txtnewno.Text.Trim()))
                            {
                                if (txtcpname.Text.IndexOf("签章") >= 0 || txtcpname.Text.IndexOf("个人") >= 0)
                                {
                                    CFCAHelper.SendCFCAFp(ywid);

                                    if (UpdateSeal(txtperiod.Text.Trim()))
                                    {
                                        MessageBox.Show("延期成功，请拔出锁重新插入识别！");
                                        this.Invoke(new Action(() => button1.Visible = true));
                                    }
                                    else
                                    {
                                        MessageBox.Show("电子签章延期失败！");
                                        this.Invoke(new Action(() => button1.Visible = true));
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("延期成功，请拔出锁重新插入识别！");
                                    this.Invoke(new Action(() => button1.Visible = true));
                                }
                            }
                            else
                            {
                                MessageBox.Show("延期失败！");
                                this.Invoke(new Action(() => button1.Visible = true));
                            }
                        }
                        // Reached after any of the three branches; an unrecognised request type
                        // falls straight through to here.
                        this.Invoke(new Action(() => panBtn.Visible = true));
                    }
                    else
                    {
                        MessageBox.Show("证件类型不能为空！");
                        this.Invoke(new Action(() => { button1.Visible = true; panBtn.Visible = true; }));
                    }
                };
                bw1.RunWorkerAsync(this);
            }
        }

        /// <summary>
        /// Returns true whenever the post does not throw; the reply content is not inspected.
        /// </summary>
        private bool UpdateCfca()
        {
            try
            {
                string url = baseCUrl + "UpdateCfca";
                string param = "ywid=" + ywid;
                string result = ReqHelper.PostRequestData(url, param);
                return true;
            }
            catch (Exception aex)
            {
                MessageBox.Show(aex.Message);
                return false;
            }
        }

        /// <summary>
        /// Reads the seal data from the local seal operator, then fetches invoice data for the
        /// order, then hands both to SealHelper.UpdateSeal. It passes customer type 1, or 2 when
        /// the product name contains 个人, and sets the invoice flag only when NEEDFP is "1". A
        /// missing NEEDFP key throws into the catch below.
        /// </summary>
        private bool UpdateSeal(string period)
        {
            Hashtable ht = new Hashtable();
            try
            {
                SealOperatorClass localOper = new SealOperatorClass();
                sealInfo = localOper.XS_API_GetSealInfos_JSGGZY();
                if (string.IsNullOrEmpty(sealInfo))
                {
                    MessageBox.Show("没有签章信息！");
                    this.Invoke(new Action(() => button1.Visible = true));
                    return false;
                }

                //根据ywid获取发票信息
                string result = ReqHelper.PostRequestData("http://defer.example/FaPiao/GetFpInfo", "ywid=" + ywid + "&isxs=1&keyLower=0");
                if (string.IsNullOrEmpty(result))
                {
                    MessageBox.Show("该订单有问题，请联系客服人员咨询!");
                    this.Invoke(new Action(() => button1.Visible = true));
                    return false;
                }
                Hashtable htfp = JsonConvert.DeserializeObject<Hashtable>(result);

                if (htfp == null || htfp.Count == 0)
                {
                    MessageBox.Show("该订单有问题，请联系客服人员咨询!");
                    this.Invoke(new Action(() => button1.Visible = true));
                    return false;
                }

                int custype = 1;
                if (txtcpname.Text.IndexOf("个人") >= 0)
                {
                    custype = 2;
                }
                return SealHelper.UpdateSeal(localOper, ywid, sealInfo, int.Parse(txtperiod.Text.Trim()), custype, htfp["NEEDFP"].ToString() == "1", htfp);
            }
            catch (Exception aex)
            {
                // On any exception, a failed-seal report carrying the URL-encoded seal data is
                // posted before the message is shown. If that post itself throws, the exception
                // leaves this method.
                string urlseal = baseCUrl + "UpdateSeal";
                string paramseal = "ywid=" + ywid + "&sealres=false&projectname=" + HttpUtility.UrlEncode(sealInfo);
                ReqHelper.PostRequestData(urlseal, paramseal);
                MessageBox.Show(aex.Message);
                return false;

            }


        }

        /// <summary>
        /// PKCS10Requisition reads the static keyLength and cspName, so both are set immediately
        /// before the call. An empty result gets exactly one retry.
        /// </summary>
        private string GetCsr()
        {
            string result = "";
            int KeyLength = int.Parse(dropKeylength.SelectedItem.ToString());
            string cspname = dropcsp.SelectedItem.ToString();
            CertHelper.keyLength = KeyLength; //1024,2048
            CertHelper.cspName = cspname;
            result = CertHelper.PKCS10Requisition(certType);//PKCS10产生
            if (result == "")
            {
                result = CertHelper.PKCS10Requisition(certType);//PKCS10产生
            }
            return result;
        }

        private string GetApplyParam(string templateid, string notAfter, string identificationType)
        {

            // Builds a form body whose first pair starts with '&'. The identification number is
            // upper-cased before encoding.
            string para = "";
            para += "&subscriberName=" + HttpUtility.UrlEncode(txtcusname.Text.Trim()); //用户
            para += "&identificationNo=" + HttpUtility.UrlEncode(txtcuscode.Text.Trim().ToUpper());
            para += "&identificationType=" + identificationType; //证件类型
            para += "&email=" + HttpUtility.UrlEncode(txtEmail.Text.Trim()); //邮箱
            para += "&templateId=" + templateid; //模板id
            para += "&notAfter=" + notAfter; //截止时间
            int KeyLength = int.Parse(dropKeylength.SelectedItem.ToString());
            string cspname = dropcsp.SelectedItem.ToString();
            para += "&keyLength=" + KeyLength.ToString();
            CertHelper.keyLength = KeyLength; //1024,2048
            CertHelper.cspName = cspname;
            // Same CSR generation and single retry as GetCsr.
            string csr = CertHelper.PKCS10Requisition(certType);//PKCS10产生
            if (csr == "")
            {
                csr = CertHelper.PKCS10Requisition(certType);//PKCS10产生
            }
            if (csr != "")
            {
                // Line breaks, tabs and spaces are stripped from the CSR and the result is Unicode
                // URL-encoded before it is appended. If the CSR is still empty, the whole body
                // becomes empty so that ApplyCert can detect the failure.
                csr = csr.Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "");
                csr = HttpUtility.UrlEncodeUnicode(csr);
                para += "&csr=" + csr;
            }
            else
            {
                para = "";
            }
            return para;
        }

        private bool ApplyCert(string templateid, string notAfter, string identificationType)
        {
            try
            {
                // Posts to applyAndDownload on the baseJUrl root rather than the DeferNew/ root.
                string url = baseJUrl + "applyAndDownload";
                string param = GetApplyParam(templateid, notAfter, identificationType);
                if (param == "")
                {
                    MessageBox.Show("CSR不能为空，请确认介质类型和驱动是否正确！！");
                    this.Invoke(new Action(() => button1.Visible = true));
                    return false;
                }
                return DownloadCert(url, param);
            }
            catch (Exception aex)
            {
                MessageBox.Show(aex.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns true only when the reply parses, its head Code is 2000, and
        /// CertHelper.InstallCert returns exactly its success text. Any other code shows the
        /// reply's Message. An empty reply returns false without any message.
        /// </summary>
        public bool DownloadCert(string url, string param)
        {
            bool result = false;
            try
            {
                caInfo = ReqHelper.PostRequestData(url, param);
                if (caInfo != "")
                {
                    StringReader sr = new StringReader(caInfo);
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, Load does not fetch external DTDs or entities named in the
                    // reply.
                    doc.XmlResolver = null;
                    doc.Load(sr);
                    XmlNode codenode = doc.SelectSingleNode("Response/Head/Code");
                    XmlNode messagenode = doc.SelectSingleNode("Response/Head/Message");

                    if (codenode.InnerText == "2000")//成功
                    {
                        string encryptCert_PublickeyCert = "";
                        string encryptCert_PrivateData = "";
                        string signCert = doc.SelectSingleNode("Response/Body/SignatureCert").InnerText;// 签名证书
                        string serialNo = doc.SelectSingleNode("Response/Body/SerialNo").InnerText;
                        // The encryption certificate and private key are optional. When
                        // EncryptionCert is absent, InstallCert receives empty strings for both.
                        if (doc.SelectSingleNode("Response/Body/EncryptionCert") != null)
                        {
                            encryptCert_PublickeyCert = doc.SelectSingleNode("Response/Body/EncryptionCert").InnerText; // 加密证书
                            encryptCert_PrivateData = doc.SelectSingleNode("Response/Body/EncryptionPrivateKey").InnerText; // 加密私钥
                        }

                        string installMsg = CertHelper.InstallCert(signCert, encryptCert_PublickeyCert, encryptCert_PrivateData);//安装证书
                        if (installMsg != "安装成功")
                        {
                            MessageBox.Show(installMsg);
                            this.Invoke(new Action(() => button1.Visible = true));
                            return result;
                        }
                        else
                        {
                            result = true;
                            this.Invoke(new Action(() => button1.Visible = true));
                        }
                    }
                    else
                    {
                        MessageBox.Show(messagenode.InnerText);
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return result;
            }
        }

        /// <summary>
        /// The operator must confirm that the current certificate is already revoked. ywid is
        /// cleared so that no loaded order is tied to the temporary certificate, which means a
        /// later renewal needs the order id entered again.
        /// </summary>
        private void ApplyTemCert(string templateid, string notAfter, string identificationType)
        {
            if (MessageBox.Show("确定当前证书已吊销了吗", "新发提醒", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                ywid = "";
                if (dropcsp.SelectedItem == null)
                {
                    MessageBox.Show("请选择介质类型！");
                    return;
                }
                if (dropKeylength.SelectedItem == null)
                {
                    MessageBox.Show("请选择密钥长度！");
                    return;
                }
                if (string.IsNullOrEmpty(txtcusname.Text.Trim()))
                {
                    MessageBox.Show("请填写用户名称！");
                    return;
                }
                if (string.IsNullOrEmpty(txtcuscode.Text.Trim()))
                {
                    MessageBox.Show("请填写证件号码！");
                    return;
                }
                if (string.IsNullOrEmpty(txtEmail.Text.Trim()))
                {
                    MessageBox.Show("请填写邮箱！");
                    return;
                }
                BackgroundWorker bw1 = new BackgroundWorker();
                // Runs ApplyCert on a BackgroundWorker with panBtn hidden, and reports success
                // only when installation succeeded.
                bw1.DoWork += (a1, b1) =>
                {
                    this.Invoke(new Action(() => panBtn.Visible = false));
                    if (ApplyCert(templateid, notAfter, identificationType))
                    {
                        MessageBox.Show("安装成功！");
                    }
                    this.Invoke(new Action(() => panBtn.Visible = true));
                };
                bw1.RunWorkerAsync(this);
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Personal temporary issue: template 1018 with identification type "0", valid until
            // tomorrow's date in yyyy-MM-dd.
            string templateid = "1018";//个人临时

            DateTime dt = DateTime.Now.AddDays(1);
            string notAfter = dt.ToString("yyyy-MM-dd");
            ApplyTemCert(templateid, notAfter, "0");
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // Enterprise temporary issue: template 1020 with identification type "N", also valid
            // until tomorrow's date.
            string templateid = "1020";//企业临时

            DateTime dt = DateTime.Now.AddDays(1);
            string notAfter = dt.ToString("yyyy-MM-dd");
            ApplyTemCert(templateid, notAfter, "N");
        }
    }
}
