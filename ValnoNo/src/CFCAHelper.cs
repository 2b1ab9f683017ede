/*
 * Builds XML request bodies for certificate apply, update, renew, change, modify and query calls,
 * sends them through InstallCert or QueryCert, and can render a string as a QR code bitmap. The
 * three *AndDownloadCert methods follow one path: strip whitespace from the CSR, build the XML,
 * Base64-encode it, and pass it to InstallCert with a requesttype code. They then post the
 * resulting message and state to APP/UpdateYw for the given ywid. InstallCert and QueryCert sign a
 * form dictionary with CryptHelper.GetSign, post it, Base64-decode the reply and read it as XML.
 * Several builders write CertHelper.keyLength and cspName, which CertHelper.InstallCert reads
 * later, so the builder must run before installation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ValnoNo.Helper;
using System.Drawing;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;
using ZXing.QrCode.Internal;
namespace ValnoNo
{
    public class CFCAHelper
    {
        /// <summary>
        /// ZXingNet方式
        /// </summary>
        public static Bitmap GenByZXingNet(string msg)
        {
            // Renders msg as a 240 by 240 pixel QR code with the UTF-8 character set, high error
            // correction and a margin of 1. Encode builds the module matrix and Write rasterises
            // it into a new Bitmap that is returned to the caller.
            var writer = new BarcodeWriter();
            writer.Format = BarcodeFormat.QR_CODE;
            // The hints go into a writer created on each call, so repeated calls never add a
            // duplicate key to the hints dictionary.
            writer.Options.Hints.Add(EncodeHintType.CHARACTER_SET, "UTF-8");
            writer.Options.Hints.Add(EncodeHintType.ERROR_CORRECTION, ErrorCorrectionLevel.H);//设置二维码容错率为高                
            writer.Options.Height = writer.Options.Width = 240;
            writer.Options.Margin = 1;
            BitMatrix bitMatrix = writer.Encode(msg);
            Bitmap bitmap = writer.Write(bitMatrix);
            return bitmap;
        }
     
        /// <summary>
        /// Posts ywid to FaPiao/SendCFCAFp only when Program.XSFID equals one fixed ID; for every
        /// other value the method sends nothing and returns.
        /// </summary>
        public static void SendCFCAFp(string ywid)
        {
            if (Program.XSFID == "1FEDCA51-8694-4840-ABCA-2E363D84989F")
            {
                string baseCUrl = Program.baseCUrl + "FaPiao/";
                string url = baseCUrl + "SendCFCAFp";
                ReqHelper.PostRequestData(url, "ywid=" + ywid);
            }
        }

        ///<summary>
        /// 申请证书并下载证书
        /// </summary>
        /// <param name="csr">证书请求</param>
        /// <param name="ywid">业务ID</param>  
        /// <param name="period">证书有效期（月）</param>  
        ///<param name="zjlx">证件类型</param> 
        ///<param name="zjhm">证件号码</param>
        ///<param name="templateId">证书申请模板Id</param>
        /// <param name="cusname">证书持有人名称</param> 
        /// <param name="email">主题别名邮箱</param> 
        /// <param name="notAfter">证书到期日（格式:2016-12-03）period和notAfter二选一</param> 
        public static bool ApplyAndDownloadCert(string csr, string ywid, int period, string zjlx, string zjhm, string templateId, string cusname, string email, string notAfter = "")
        {
            // Returns true only when the install message contains 成功. An empty csr skips every
            // network call and returns false, and any exception is logged and also returns false.
            bool isok = false;
            try
            {
                // An empty or null email is replaced with a fixed default address before the XML
                // is built, so the Email element is never empty on this path.
                if (string.IsNullOrEmpty(email))
                {
                    email = "user@mail.example";
                }
                if (csr != "")
                {
                    // state is passed by ref to InstallCert, which resets and sets it, and is then
                    // reported to APP/UpdateYw with the message.
                    int state = 20;
                    // Newlines, spaces, tabs and carriage returns are removed so the CSR text sits
                    // on one line inside the Csr element; for example "MIIB\r\nAbc" becomes
                    // "MIIBAbc".
                    csr = csr.Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "");
                    // jzlx is rebuilt as "keyLength|cspName" from CertHelper's current values, for
                    // example "2048|X". GetApplyParam splits it back and writes the same values
                    // into CertHelper, so the apply path leaves them unchanged.
                    string jzlx = CertHelper.keyLength.ToString() + "|" + CertHelper.cspName;
                    string jsondata = GetApplyParam(csr, jzlx, period, zjlx, zjhm, templateId, cusname, email, notAfter);
                    string url = Program.baseCUrl + "CA/ApplyAndDownload";
                    // The XML is encoded as UTF-8 and then Base64, and the result becomes the
                    // requestdata field of the signed form post.
                    string encjsondata = CryptHelper.EncodeBase64("utf-8", jsondata);
                    // 3401 is the requesttype sent with this call; the update and renew methods
                    // send 3402 and 3403 through the same InstallCert.
                    string resultmsg = InstallCert(url, encjsondata, "3401", ywid, ref state);
                    url = Program.baseCUrl + "APP/UpdateYw";
                    // The message is URL-encoded because it may hold Chinese text or reserved
                    // characters such as & and =, which would otherwise split the form body.
                    string postdata = "ywid=" + ywid + "&msg=" + System.Web.HttpUtility.UrlEncode(resultmsg) + "&state=" + state.ToString();
                    ReqHelper.PostRequestData(url, postdata);
                    // Success is detected by searching for 成功, which is part of
                    // CertHelper.InstallCert's success text. Server error messages and installer
                    // error descriptions without it yield false.
                    if (resultmsg.IndexOf("成功") >= 0)
                    {
                        isok = true;
                    }
                    Tools.WriteLog(resultmsg);
                }
                return isok;
            }
            catch (Exception e)
            {
                Tools.WriteLog(e.Message);
                return isok;
            }

        }

        ///<summary>
        /// 更新证书并下载证书
        /// </summary>
        /// <param name="csr">证书请求</param>
        /// <param name="ywid">业务ID</param> 
        /// <param name="serialNo">旧证书序列号</param> 
        /// <param name="period">证书有效期（月）</param>   
        public static bool UpdateAndDownloadCert(string csr, string ywid, string serialNo, string period)
        {
            // Follows the same flow as ApplyAndDownloadCert, using CA/UpdateAndDownload and
            // requesttype 3402, but applies no email default. period is text and is copied
            // unchanged into the Period element.
            bool isok = false;
            try
            {
                if (csr != "")
                {
                    int state = 20;
                    csr = csr.Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "");
                    // Updates always send an empty NotAfter. KeyLength comes from the current
                    // static value.
                    string jsondata = GetUpdateParam(csr, serialNo, period, "");
                    string url = Program.baseCUrl + "CA/UpdateAndDownload";
                    string encjsondata = CryptHelper.EncodeBase64("utf-8", jsondata);
                    // The message and state are posted to APP/UpdateYw whether or not installation
                    // succeeded, so the server is told the outcome of each attempt that reaches
                    // this point.
                    string resultmsg = InstallCert(url, encjsondata, "3402", ywid, ref state);
                    url = Program.baseCUrl + "APP/UpdateYw";
                    string postdata = "ywid=" + ywid + "&msg=" + System.Web.HttpUtility.UrlEncode(resultmsg) + "&state=" + state.ToString();
                    ReqHelper.PostRequestData(url, postdata);
                    if (resultmsg.IndexOf("成功") >= 0)
                    {
                        isok = true;
                    }
                    Tools.WriteLog(resultmsg);
                }
                return isok;
            }
            catch (Exception e)
            {
                Tools.WriteLog(e.Message);
                return isok;
            }

        }

        ///<summary>
        /// 重发证书并下载证书
        /// </summary>
        /// <param name="csr">证书请求</param>
        /// <param name="ywid">业务ID</param> 
        /// <param name="serialNo">旧证书序列号</param>    
        public static bool RenewAndDownloadCert(string csr, string ywid, string serialNo)
        {
            // Follows the same flow with CA/RenewAndDownload and requesttype 3403; the request
            // carries only the old serial number, the current keyLength and the CSR.
            bool isok = false;
            try
            {
                if (csr != "")
                {
                    int state = 20;
                    csr = csr.Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "");
                    // The two-argument overload parses no jzlx, so CertHelper.keyLength and
                    // cspName must already hold the right values before this call, because
                    // CertHelper.InstallCert reuses them.
                    string jsondata = GetRenewParam(csr, serialNo);
                    string url = Program.baseCUrl + "CA/RenewAndDownload";
                    string encjsondata = CryptHelper.EncodeBase64("utf-8", jsondata);
                    string resultmsg = InstallCert(url, encjsondata, "3403", ywid, ref state);
                    url = Program.baseCUrl + "APP/UpdateYw";
                    string postdata = "ywid=" + ywid + "&msg=" + System.Web.HttpUtility.UrlEncode(resultmsg) + "&state=" + state.ToString();
                    ReqHelper.PostRequestData(url, postdata);
                    if (resultmsg.IndexOf("成功") >= 0)
                    {
                        isok = true;
                    }
                    Tools.WriteLog(resultmsg);
                }
                return isok;
            }
            catch (Exception e)
            {
                Tools.WriteLog(e.Message);
                return isok;
            }

        }
        /// <summary>
        /// Element order is SerialNo, KeyLength, NotAfter, Csr, CsrSub. KeyLength reads the static
        /// CertHelper.keyLength as it stands, which is 0 if nothing has set it yet.
        /// </summary>
        public static string GetRenewParam(string csr, string serialNo)
        {
            StringBuilder postdata = new StringBuilder();
            postdata.Append("<Request>");
            postdata.Append("<SerialNo>" + serialNo + "</SerialNo>");
            postdata.Append("<KeyLength>" + CertHelper.keyLength.ToString() + "</KeyLength>");
            postdata.Append("<NotAfter></NotAfter>");
            postdata.Append("<Csr>" + csr + "</Csr>");
            postdata.Append("<CsrSub></CsrSub>");
            postdata.Append("</Request>");
            return postdata.ToString();
        }
        /// <summary>
        /// 获取创建主体Dn信息参数
        /// </summary>
        public static string GetApplyParam(string csr, string jzlx, int period, string zjlx, string zjhm, string templateId, string cusname, string email, string notAfter = "", string extensionInfo = "")
        {
            // jzlx must have the form length|provider: "2048|X" gives keyLength 2048 and cspName
            // "X", and extra parts after a second bar are ignored. A missing bar throws
            // IndexOutOfRangeException, and a non-numeric length throws FormatException.
            CertHelper.keyLength = int.Parse(jzlx.Split('|')[0]);
            CertHelper.cspName = jzlx.Split('|')[1];
            StringBuilder postdata = new StringBuilder();
            postdata.Append("<Request>");
            postdata.Append("<Period>" + period.ToString() + "</Period>");
            postdata.Append("<NotAfter>" + notAfter + "</NotAfter>");
            postdata.Append("<TemplateId>" + templateId + "</TemplateId>");
            postdata.Append("<KeyLength>" + CertHelper.keyLength.ToString() + "</KeyLength>");
            // SubscriberName, IdentificationNo and Email pass through SecurityElement.Escape,
            // which turns characters such as & and < into XML entities; for example "A&B" becomes
            // "A&amp;B".
            postdata.Append("<SubscriberName>" + System.Security.SecurityElement.Escape(cusname) + "</SubscriberName>");
            postdata.Append("<IdentificationType>" + zjlx + "</IdentificationType>");
            postdata.Append("<IdentificationNo>" + System.Security.SecurityElement.Escape(zjhm) + "</IdentificationNo>");
            postdata.Append("<Email>" + System.Security.SecurityElement.Escape(email) + "</Email>");
            // Optional fields are sent as empty elements rather than left out, which keeps the
            // element layout the same on every request.
            postdata.Append("<IsSecurityEmailCert></IsSecurityEmailCert>");
            postdata.Append("<PhoneNo></PhoneNo>");
            postdata.Append("<Address></Address>");
            postdata.Append("<SubscriberNameInDn></SubscriberNameInDn>");
            postdata.Append("<SysIdentification></SysIdentification>");
            postdata.Append("<SubscriberIdentification></SubscriberIdentification>");
            // extensionInfo is inserted as given, unlike the escaped name fields, so any markup in
            // it becomes part of the request XML.
            postdata.Append("<ExtensionInfo>" + extensionInfo + "</ExtensionInfo>");
            postdata.Append("<Csr>" + csr + "</Csr>");
            postdata.Append("<CsrSub></CsrSub>");
            postdata.Append("</Request>");
            return postdata.ToString();
        }

        /// <summary>
        /// Works like GetApplyParam but sends an empty Period, a NotAfter normalised to yyyy-MM-dd
        /// and an empty ExtensionInfo. It also applies the default email itself.
        /// </summary>
        public static string GetChangeParam(string csr, string jzlx, string notAfter, string zjlx, string zjhm, string templateId, string cusname, string email)
        {
            CertHelper.keyLength = int.Parse(jzlx.Split('|')[0]);
            CertHelper.cspName = jzlx.Split('|')[1];
            if (string.IsNullOrEmpty(email))
            {
                email = "user@mail.example";
            }
            StringBuilder postdata = new StringBuilder();
            postdata.Append("<Request>");
            postdata.Append("<Period></Period>");
            // DateTime.Parse uses the current culture, and the format keeps only year, month and
            // day, so any time of day is dropped. A null or unparsable notAfter throws to the
            // caller, because this method has no catch.
            postdata.Append("<NotAfter>" + DateTime.Parse(notAfter).ToString("yyyy-MM-dd") + "</NotAfter>");
            postdata.Append("<TemplateId>" + templateId + "</TemplateId>");
            postdata.Append("<KeyLength>" + CertHelper.keyLength.ToString() + "</KeyLength>");
            postdata.Append("<SubscriberName>" + System.Security.SecurityElement.Escape(cusname) + "</SubscriberName>");
            postdata.Append("<IdentificationType>" + zjlx + "</IdentificationType>");
            postdata.Append("<IdentificationNo>" + System.Security.SecurityElement.Escape(zjhm) + "</IdentificationNo>");
            postdata.Append("<Email>" + System.Security.SecurityElement.Escape(email) + "</Email>");
            postdata.Append("<IsSecurityEmailCert></IsSecurityEmailCert>");
            postdata.Append("<PhoneNo></PhoneNo>");
            postdata.Append("<Address></Address>");
            postdata.Append("<SubscriberNameInDn></SubscriberNameInDn>");
            postdata.Append("<SysIdentification></SysIdentification>");
            postdata.Append("<SubscriberIdentification></SubscriberIdentification>");
            postdata.Append("<ExtensionInfo></ExtensionInfo>");
            postdata.Append("<Csr>" + csr + "</Csr>");
            postdata.Append("<CsrSub></CsrSub>");
            postdata.Append("</Request>");
            return postdata.ToString();
        }

        /// <summary>
        /// Sets the static key settings from jzlx as the other builders do and strips whitespace
        /// from csr itself. The request carries the name, IdentificationNo, old serial number and
        /// CSR, with no KeyLength element.
        /// </summary>
        public static string GetModifyParam(string csr, string jzlx, string cusname, string zjhm, string serialno)
        {
            CertHelper.keyLength = int.Parse(jzlx.Split('|')[0]);
            CertHelper.cspName = jzlx.Split('|')[1];
            csr = csr.Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "");
            StringBuilder postdata = new StringBuilder();
            postdata.Append("<Request>");
            postdata.Append("<SubscriberName>" + System.Security.SecurityElement.Escape(cusname) + "</SubscriberName>");
            postdata.Append("<IdentificationNo>" + System.Security.SecurityElement.Escape(zjhm) + "</IdentificationNo>");
            postdata.Append("<SerialNo>" + serialno + "</SerialNo>");
            postdata.Append("<Csr>" + csr + "</Csr>");
            postdata.Append("<CsrSub></CsrSub>");
            postdata.Append("</Request>");
            return postdata.ToString();
        }
        /// <summary>
        /// Reads CertHelper.keyLength instead of parsing a jzlx, so it sends whatever value the
        /// last builder or other code left there. period stays a string and is copied as given.
        /// </summary>
        public static string GetUpdateParam(string csr, string serialNo, string period, string notAfter)
        {
            StringBuilder postdata = new StringBuilder();
            postdata.Append("<Request>");
            postdata.Append("<SerialNo>" + serialNo + "</SerialNo>");
            postdata.Append("<Period>" + period + "</Period>");
            postdata.Append("<KeyLength>" + CertHelper.keyLength.ToString() + "</KeyLength>");
            postdata.Append("<NotAfter>" + notAfter + "</NotAfter>");
            postdata.Append("<Csr>" + csr + "</Csr>");
            postdata.Append("<CsrSub></CsrSub>");
            postdata.Append("</Request>");
            return postdata.ToString();
        }
        /// <summary>
        /// Produces the same XML as the two-argument overload, but first sets keyLength and cspName
        /// from jzlx, with the same parsing rules and exceptions as GetApplyParam.
        /// </summary>
        public static string GetRenewParam(string csr, string serialNo, string jzlx)
        {
            CertHelper.keyLength = int.Parse(jzlx.Split('|')[0]);
            CertHelper.cspName = jzlx.Split('|')[1];
            StringBuilder postdata = new StringBuilder();
            postdata.Append("<Request>");
            postdata.Append("<SerialNo>" + serialNo + "</SerialNo>");
            postdata.Append("<KeyLength>" + CertHelper.keyLength.ToString() + "</KeyLength>");
            postdata.Append("<NotAfter></NotAfter>");
            postdata.Append("<Csr>" + csr + "</Csr>");
            postdata.Append("<CsrSub></CsrSub>");
            postdata.Append("</Request>");
            return postdata.ToString();
        }
        /// <summary>
        /// Builds the query XML from four criteria copied as given; an empty argument produces an
        /// empty element.
        /// </summary>
        public static string GetQueryParam(string SubjectDn, string SubscriberName, string IdentificationNo, string SerialNo)
        {
            StringBuilder postdata = new StringBuilder();
            postdata.Append("<Request>");
            postdata.Append("<SubjectDn>" + SubjectDn + "</SubjectDn>");
            postdata.Append("<SubscriberName>" + SubscriberName + "</SubscriberName>");
            postdata.Append("<IdentificationNo>" + IdentificationNo + "</IdentificationNo>");
            postdata.Append("<SerialNo>" + SerialNo + "</SerialNo>");
            postdata.Append("</Request>");
            return postdata.ToString();
        }
        /// <summary>
        /// 查询指定的证书/查询全部证书
        /// </summary>
        public static string QueryCert(string url, string requestdata, string requesttype, ref string code, ref string msg)
        {
            // Returns the Response/Body node from XmlHelper.GetXmlSingleNode only when the code is
            // 2000. Otherwise it returns empty and fills msg from Response/Head/Message. code and
            // msg keep their incoming values when the decoded reply is empty.
            string data = "";
            try
            {
                string jsondata = "";
                Dictionary<string, string> postdata = new Dictionary<string, string>();
                postdata.Add("appkeyid", "YOUR_APP_KEY_ID");
                postdata.Add("requestdata", requestdata);
                postdata.Add("requesttype", requesttype);
                // The timestamp is local time with second precision, and it is part of the signed
                // content.
                postdata.Add("timestamp", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                // GetSign runs after the four fields are in the dictionary and adds datasign to
                // it, so any field added afterwards is not covered by the signature.
                CryptHelper.GetSign("YOUR_APP_SECRET", ref postdata);
                jsondata = ReqHelper.PostRequestData(url, postdata);
                jsondata = CryptHelper.DecodeBase64("utf-8", jsondata);
                if (jsondata != "")
                {
                    code = XmlHelper.GetXmlNodeText(jsondata, "Response/Head/Code");
                    if (code == "2000")
                    {
                        data = XmlHelper.GetXmlSingleNode(jsondata, "Response/Body");
                    }
                    else
                    {
                        msg = XmlHelper.GetXmlNodeText(jsondata, "Response/Head/Message");
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, including a reply that is not valid Base64, which
                // CryptHelper.DecodeBase64 throws for, is reported as code E000 with the exception
                // message.
                code = "E000";
                msg = e.Message;
            }
            return data;
        }
        /// <summary>
        /// 申请证书并下载证书
        /// </summary>
        public static string InstallCert(string url, string requestdata, string requesttype, string ywid, ref int state)
        {
            // state is reset to 20 first, so the caller's value is ignored. It stays 20 when the
            // decoded reply is empty or when an exception occurs before a branch sets 4 or 30.
            string data = "";
            state = 20;
            try
            {
                string jsondata = "";
                Dictionary<string, string> postdata = new Dictionary<string, string>();
                postdata.Add("appkeyid", "YOUR_APP_KEY_ID");
                postdata.Add("requestdata", requestdata);
                postdata.Add("requesttype", requesttype);
                postdata.Add("timestamp", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                CryptHelper.GetSign("YOUR_APP_SECRET", ref postdata);
                // ywid is added after signing, so it is posted with the request but is not part of
                // datasign.
                postdata.Add("ywid", ywid);
                jsondata = ReqHelper.PostRequestData(url, postdata);
                jsondata = CryptHelper.DecodeBase64("utf-8", jsondata);
                if (jsondata != "")
                {
                    string code = XmlHelper.GetXmlNodeText(jsondata, "Response/Head/Code");
                    if (code == "2000")
                    {
                        // Both encryption fields are read even when CertHelper.certType is 1, in
                        // which case CertHelper.InstallCert uses only signCert.
                        string signCert = XmlHelper.GetXmlNodeText(jsondata, "Response/Body/SignatureCert");
                        string encryptCert_PublickeyCert = "";
                        string encryptCert_PrivateData = "";
                        encryptCert_PublickeyCert = XmlHelper.GetXmlNodeText(jsondata, "Response/Body/EncryptionCert");
                        encryptCert_PrivateData = XmlHelper.GetXmlNodeText(jsondata, "Response/Body/EncryptionPrivateKey");
                        data = CertHelper.InstallCert(signCert, encryptCert_PublickeyCert, encryptCert_PrivateData);
                        // State 4 follows a result containing 成功; any error description from
                        // CertHelper.InstallCert gives state 30 and is returned as the message.
                        if (data.IndexOf("成功") >= 0)
                        {
                            state = 4;
                        }
                        else
                        {
                            state = 30;
                        }
                    }
                    else
                    {
                        state = 30;
                        data = XmlHelper.GetXmlNodeText(jsondata, "Response/Head/Message");
                    }
                }
            }
            catch (Exception e)
            {
                // The exception text becomes the returned message, which the *AndDownloadCert
                // callers post to APP/UpdateYw and then test for 成功.
                data = e.Message;
            }
            return data;
        }

    }
}
