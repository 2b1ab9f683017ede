/*
 * Wraps a shared seal SDK object (XsApply) so that Windows Forms screens can read the seals on a
 * device, show and pick seal images, and send new-issue, change and invoice requests. SetService
 * passes the configured service URL and key pair to that object, and every other SDK call here
 * goes through the same instance. Each request is built as an XML string and Base64-encoded as GBK
 * text before it is passed to the SDK. Each reply is written to the log by Expand.WriteLog. Image
 * methods pass seals around as "name,base64" text in a Label, and SetSealData splits that text
 * back into a list of XS_API_Business_Seal. Failures are caught in every method except ShowImg and
 * SetPicImg, and are reported either in a message box or in the log.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using XSSealProvideSDKLib;

namespace ValnoNo.Helper
{
    /// <summary>
    /// 印章申请相关
    /// </summary>
    public static class SealApplyHelper
    {
        /// <summary>
        /// 印章申请服务
        /// </summary>
        public static XSSealOperatorClass XsApply = new XSSealOperatorClass();

        /// <summary>
        /// 设置印章申请
        /// </summary>
        public static void SetService()
        {
            // SealDeferHelper.SetService sends the same three SealConfig values to its own
            // separate SDK object, so the two helpers are configured independently.
            XsApply.XS_API_SetServiceParams(SealConfig.bstrUrl, SealConfig.bstrAppKeyID, SealConfig.bstrAppSecret);
        }

        /// <summary>
        /// 获取印章信息 （旧版）
        /// </summary>
        /// <returns></returns>
        public static DataTable GetSealInfoOld()
        {
            var sealtable = new DataTable();
            try
            {
                // The raw Base64 reply is logged as it is. The next line asks the SDK again with
                // the same argument and decodes that second reply as GBK text.
                var pbstrDeviceKeySN = XsApply.XS_API_GetSealInfo(1);
                Expand.WriteLog(pbstrDeviceKeySN, "签章信息", true);
                var sealinfos = CryptHelper.DecodeBase64("gbk", XsApply.XS_API_GetSealInfo(1));
                Expand.WriteLog(sealinfos, "签章信息", true);
                // If the decoded text is empty, the method returns the new DataTable with no rows
                // and no columns, not null.
                if (!string.IsNullOrEmpty(sealinfos))
                {
                    sealtable = XmlHelper.ConvertXMLToDataTable(sealinfos);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the SDK, the decoding or the XML conversion is shown to the
                // user, and whatever table exists at that point is returned.
                MessageBox.Show(ex.Message);
            }
            return sealtable;
        }

        /// <summary>
        /// 获取印章信息
        /// </summary>
        /// <returns></returns>
        public static XS_API_SealInfo GetSealInfo()
        {
            var sealinfo = new XS_API_SealInfo();
            try
            {
                // The renewal SDK returns one string whose fields are joined by "@@@". For
                // example, "S1@@@P1@@@U1" fills serial "S1", projectname "P1" and username "U1".
                var allinfo = SealDeferHelper.GetSealInfos_JSGGZY();
                if (!string.IsNullOrEmpty(allinfo))
                {
                    // The three-character separator is turned into a single character so that
                    // Split(char) can cut on it. A reply with fewer than three parts throws
                    // IndexOutOfRangeException, which the catch below reports.
                    var arr = allinfo.Replace("@@@", "Δ").Split('Δ');
                    sealinfo.serial = arr[0];
                    sealinfo.projectname = arr[1];
                    sealinfo.username = arr[2];
                    var pbstrDeviceKeySN = XsApply.XS_API_GetSealInfo(1);
                    var sealinfos = CryptHelper.DecodeBase64("gbk", XsApply.XS_API_GetSealInfo(1));
                    Expand.WriteLog(sealinfos, "签章信息", true);

                    // The seal table is filled only when the apply SDK returns non-empty decoded
                    // XML; otherwise sealinfo.sealinfo stays null.
                    if (!string.IsNullOrEmpty(sealinfos))
                    {
                        var sealinfotable = XmlHelper.ConvertXMLToDataTable(sealinfos);
                        sealinfo.sealinfo = sealinfotable;
                    }
                }
                else
                {
                    // An empty reply from the renewal SDK gives empty strings instead of nulls,
                    // but the seal table still stays null.
                    sealinfo.serial = "";
                    sealinfo.projectname = "";
                    sealinfo.username = "";
                }
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return sealinfo;
        }

        /// <summary>
        /// 获取印章信息
        /// </summary>
        /// <returns></returns>
        public static XS_API_SealInfo GetSealInfos()
        {
            var sealinfo = new XS_API_SealInfo();
            try
            {
                var sealinfos = XsApply.XS_API_GetSealInfo(1);
                var xml = CryptHelper.DecodeBase64("gbk", sealinfos);
                Expand.WriteLog(xml, "签章信息", true);
                // The reply is expected to have a sealinfos root that holds serial, username,
                // projectname and repeated sealinfo nodes. The text fields are read one at a time
                // by XPath.
                sealinfo.serial = XmlHelper.GetXmlNodeText(xml, "sealinfos/serial");
                sealinfo.username = XmlHelper.GetXmlNodeText(xml, "sealinfos/username");
                sealinfo.projectname = XmlHelper.GetXmlNodeText(xml, "sealinfos/projectname");
                var xmlList = XmlHelper.GetXmlNodeList(xml, "sealinfos/sealinfo", "sealinfo");
                if (!string.IsNullOrEmpty(xmlList))
                {
                    // The sealinfo node fragment is given a single sealinfos root again, so that
                    // ConvertXMLToDataTable receives one well-formed document.
                    var listxml = "<sealinfos>" + xmlList + "</sealinfos>";
                    sealinfo.sealinfo = XmlHelper.ConvertXMLToDataTable(listxml);
                }
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return sealinfo;
        }

        /// <summary>
        /// 展示图片
        /// </summary>
        /// <param name="sealname"></param>
        /// <param name="sealdata"></param>
        /// <param name="label"></param>
        /// <param name="pictureBox"></param>
        public static void ShowImg(string sealname, string sealdata, Label label, PictureBox pictureBox)
        {
            // The label keeps "name,base64" text, which is the same shape that SetSealData later
            // splits on its first comma.
            label.Text = sealname + "," + sealdata;
            Base64StringToImage(sealdata, pictureBox);
        }

        /// <summary>
        /// Base64String转换成图片
        /// </summary>
        /// <param name="inputStr"></param>
        public static void Base64StringToImage(string inputStr, PictureBox pictureBox)
        {
            try
            {
                // Input that is not valid Base64, or is null, throws here. The catch below reports
                // it, and the PictureBox keeps its previous image.
                var arr = Convert.FromBase64String(inputStr);
                MemoryStream ms = new MemoryStream(arr);
                // A copy, so the picture does not rest on the stream closed below.
                Bitmap bmp;
                using (Image img = Image.FromStream(ms)) bmp = new Bitmap(img);
                ms.Close();
                pictureBox.Image = bmp;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Base64StringToImage 转换失败\nException：" + ex.Message);
            }
        }

        /// <summary>
        /// 根据印章类型设置图片
        /// </summary>
        /// <param name="Seals"></param>
        /// <param name="sealType"></param>
        public static void SetPicImg(List<XS_API_Business_Seal> Seals, string sealType, PictureBox pictureBox)
        {
            // Only the first seal whose SealType matches is shown. If no seal matches, the picture
            // is cleared so that an image from another type does not stay on screen.
            var seal = Seals.Where(u => u.SealType == sealType).FirstOrDefault();
            if (seal != null)
            {
                Base64StringToImage(seal.SealData, pictureBox);
            }
            else
            {
                pictureBox.Image = null;
            }
        }

        /// <summary>
        /// 把选取的印章图片放进Seal类的Seals集合
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Seals"></param>
        /// <returns></returns>
        public static List<XS_API_Business_Seal> SetSealData(string data, string deadTime, List<XS_API_Business_Seal> Seals)
        {
            var sealName = "";
            var sealData = "";
            try
            {
                // Given data "A-x,R0lG", sealType is "A" (text before the first '-'), sealName is
                // "A-x" (text before the first ',') and sealData is "R0lG" (text between the first
                // and second ',').
                var sealType = data.Split('-')[0];
                sealName = data.Split(',')[0];
                sealData = data.Split(',')[1];
                // SealType acts as the key. An existing seal of that type gets only its SealData
                // replaced, and it keeps its SealName and DeadTime.
                var seal = Seals.Where(u => u.SealType == sealType).FirstOrDefault();
                if (seal != null)
                {
                    seal.SealData = sealData;
                }
                else
                {
                    Seals.Add(new XS_API_Business_Seal
                    {
                        DeadTime = deadTime,
                        SealData = sealData,
                        SealName = sealName,
                        SealType = sealType
                    });
                }
            }
            catch (Exception ex)
            {
                // If the data has no comma, indexing [1] throws, and the list is returned
                // unchanged after the message. The same list instance is always returned, whether
                // or not it was changed.
                MessageBox.Show("转换失败\nSetSealData:" + ex.Message);
            }
            return Seals;
        }

        /// <summary>
        /// 选择图片
        /// </summary>
        /// <param name="title"></param>
        /// <param name="label"></param>
        /// <param name="pictureBox"></param>
        /// <returns></returns>
        public static bool SelectImg(string title, Label label, PictureBox pictureBox)
        {
            bool flag = false;
            try
            {
                // The title must contain a '-'. The part after it, such as "公章" in "A-公章", is
                // shown in the dialog caption.
                var tType = title.Split('-')[1];
                var open = new OpenFileDialog();
                open.Title = "选择" + tType;
                open.Filter = "Image files (*.gif)|*.jpg*.jpeg;*.gif;*.bmp|AllFiles (*.*)|*.*";
                if (DialogResult.OK == open.ShowDialog())
                {
                    // The extension is the text after the last dot, and the check is
                    // case-sensitive. "seal.GIF" is rejected, and a name with no dot yields the
                    // whole file name, which is rejected too.
                    var type = open.FileName.Substring(open.FileName.LastIndexOf('.') + 1);
                    if (type != "gif")
                    {
                        MessageBox.Show("签章图片不对！");
                        return flag;
                    }
                    var fileInfo = new FileInfo(open.FileName);
                    // Files larger than 8000 bytes are refused. For example, a 7,900-byte GIF
                    // passes and a 9,000-byte GIF does not.
                    if (fileInfo.Length > 8000)
                    {
                        MessageBox.Show("签章图片不对！");
                        return flag;
                    }
                    // The label ends up as "title,base64", which is the input format SetSealData
                    // expects.
                    label.Text = title + "," + ImgToBase64String(open.FileName, pictureBox);
                    flag = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                flag = false;
            }
            return flag;

        }

        /// <summary>
        /// 转换为Base64String
        /// </summary>
        /// <param name="pictureBox"></param>
        /// <returns></returns>
        public static string ImgToBase64String(string Imagefilename, PictureBox pictureBox)
        {
            try
            {
                // The bitmap is both shown in the PictureBox and encoded, so the preview matches
                // what is sent.
                Bitmap bmp = new Bitmap(Imagefilename);
                pictureBox.Image = bmp;
                MemoryStream ms = new MemoryStream();
                // The image is encoded again as GIF in memory, so the Base64 string comes from
                // GDI+ output rather than from the file's own bytes.
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
                byte[] arr = new byte[ms.Length];
                ms.Position = 0;
                // The stream is rewound to 0 after Save so that Read copies all ms.Length bytes
                // from the start.
                ms.Read(arr, 0, (int)ms.Length);
                ms.Close();
                return Convert.ToBase64String(arr);
            }
            catch (Exception ex)
            {
                MessageBox.Show("转换失败\nException:" + ex.Message);
                // If the file cannot be loaded or encoded, the method returns an empty string
                // after the message.
                return "";
            }
        }

        /// <summary>
        /// 签章申请
        /// </summary>
        /// <param name="model"></param>
        public static string Apply(MSealInfo model)
        {
            try
            {
                // Apply always overwrites remark and paytype, so values the caller set there are
                // ignored.
                model.remark = "江苏在线接口新办";
                model.paytype = "47";
                // paytype stays "47" for a zero amount and becomes "43" for a positive one. For
                // example, receivables "0" gives 47 and "300" gives 43. A null or non-numeric
                // amount throws, and the method returns "".
                if (decimal.Parse(model.receivables) > 0)
                {
                    model.paytype = "43";
                }
                var xml = new StringBuilder();
                xml.AppendFormat("<requestinfo>");
                xml.AppendFormat("<projectname>{0}</projectname>", SecurityElement.Escape(model.projectname));//标段名称
                xml.AppendFormat("<customername>{0}</customername>", SecurityElement.Escape(model.customername));//客户名称
                xml.AppendFormat("<ownedEnterprises>{0}</ownedEnterprises>", SecurityElement.Escape(model.ownedEnterprises));//客户单位
                xml.AppendFormat("<receivables>{0}</receivables>", model.receivables);//金额
                // The month count gets the suffix 月, so validtime "12" is sent as "12月".
                xml.AppendFormat("<validtime>{0}</validtime>", model.validtime + "月");//时间
                xml.AppendFormat("<paperNum1>{0}</paperNum1>", SecurityElement.Escape(model.paperNum1));//角色证件号
                xml.AppendFormat("<customerType>{0}</customerType>", model.customerType);//客户类别
                xml.AppendFormat("<contactor>{0}</contactor>", SecurityElement.Escape(model.contactor));//联系人姓名
                xml.AppendFormat("<contactorNum>{0}</contactorNum>", SecurityElement.Escape(model.contactorNum));//联系人电话
                xml.AppendFormat("<typesOfPersonnel>{0}</typesOfPersonnel>", model.typesOfPersonnel);//人员类型
                xml.AppendFormat("<paperType1>{0}</paperType1>", model.paperType1);//法人证件类型
                xml.AppendFormat("<sealdata>{0}</sealdata>", model.sealdata);
                xml.AppendFormat("<remark>{0}</remark>", model.remark);
                xml.AppendFormat("<paytype>{0}</paytype>", model.paytype);
                xml.AppendFormat("</requestinfo>");
                // The request is logged as plain XML, but it is sent to the SDK as Base64 of its
                // GBK bytes.
                var str = CryptHelper.EncodeBase64("gbk", xml.ToString());
                Expand.WriteLog(xml.ToString(), "新发请求", true);
                // The SDK reply is returned without decoding. On any exception, an empty string is
                // returned instead, so callers cannot tell an empty reply from a failure.
                var returnData = XsApply.XS_API_ApplyUniqueCode(str);
                Expand.WriteLog(returnData, "新发结果", true);
                return returnData;
            }
            catch (Exception ex)
            {
                // Errors here go only to the log, with no message box, unlike the read and image
                // methods above.
                Expand.WriteLog(ex.Message, "Apply", true);
                return "";
            }
        }

        /// <summary>
        /// 变更申请
        /// </summary>
        /// <param name="model"></param>
        public static string BianGeng(MSealInfo model)
        {
            try
            {
                var xml = new StringBuilder();
                xml.AppendFormat("<requestinfo>");
                xml.AppendFormat("<projectname>{0}</projectname>", SecurityElement.Escape(model.projectname));//标段名称
                xml.AppendFormat("<customername>{0}</customername>", SecurityElement.Escape(model.customername));//客户名称
                xml.AppendFormat("<ownedEnterprises>{0}</ownedEnterprises>", SecurityElement.Escape(model.ownedEnterprises));//客户单位
                xml.AppendFormat("<receivables>{0}</receivables>", model.receivables);//金额
                // A change request always sends the fixed term "1年", whatever model.validtime
                // holds.
                xml.AppendFormat("<validtime>{0}</validtime>", "1年");//时间
                xml.AppendFormat("<paperNum1>{0}</paperNum1>", SecurityElement.Escape(model.paperNum1));//角色证件号
                xml.AppendFormat("<customerType>{0}</customerType>", model.customerType);//客户类别
                // An empty contact name or phone is sent as "1", so these elements are never
                // empty.
                xml.AppendFormat("<contactor>{0}</contactor>", SecurityElement.Escape(string.IsNullOrEmpty(model.contactor) ? "1" : model.contactor));//联系人姓名
                xml.AppendFormat("<contactorNum>{0}</contactorNum>", SecurityElement.Escape(string.IsNullOrEmpty(model.contactorNum) ? "1" : model.contactorNum));//联系人电话
                xml.AppendFormat("<typesOfPersonnel>{0}</typesOfPersonnel>", model.typesOfPersonnel);//人员类型
                xml.AppendFormat("<paperType1>{0}</paperType1>", model.paperType1);//法人证件类型
                xml.AppendFormat("<sealdata>{0}</sealdata>", model.sealdata);
                // Unlike Apply, this method sends the model's remark and paytype exactly as the
                // caller set them.
                xml.AppendFormat("<remark>{0}</remark>", model.remark);
                xml.AppendFormat("<paytype>{0}</paytype>", model.paytype);
                xml.AppendFormat("</requestinfo>");
                var str = CryptHelper.EncodeBase64("gbk", xml.ToString());
                Expand.WriteLog(xml.ToString(), "变更请求", true);
                var returnData = XsApply.XS_API_ApplyBianGeng(str);
                Expand.WriteLog(returnData, "变更结果", true);
                return returnData;
            }
            catch (Exception ex)
            {
                Expand.WriteLog(ex.Message, "BianGeng", true);
                return "";
            }
        }

        /// <summary>
        /// 查询成功后开发票
        /// </summary>
        /// <param name="ywid"></param>
        public static void InvoiceFp(string ywid)
        {
            try
            {
                var params1 = "ywid=" + ywid;
                // The form body is "ywid=<value>" and is posted to the FaPiao/GetFpNewByYwid
                // endpoint under Program.baseCUrl. An empty response ends the method silently.
                var res = ReqHelper.PostRequestData(ValnoNo.Program.baseCUrl + "FaPiao/GetFpNewByYwid", params1);
                if (string.IsNullOrEmpty(res))
                    return;
                // The response is read as a JSON array of objects, each loaded into a Hashtable
                // keyed by field name.
                var tmpList = JsonConvert.DeserializeObject<List<Hashtable>>(res);
                foreach (Hashtable h in tmpList)
                {
                    // Only the first record with ISXS equal to "1" is invoiced, and break stops
                    // the loop after it. A missing key throws on ToString, and the catch logs it.
                    if (h["ISXS"].ToString() == "1")
                    {
                        // GMF_DZYX is passed into the email parameter of the overload below.
                        InvoiceFp(ywid, h["BUSINESSID"].ToString(), h["GMF_MC"].ToString(), h["GMF_NSRSBH"].ToString(), h["JSHJ"].ToString(), h["GMF_DZDH"].ToString(), h["GMF_YHZH"].ToString(), h["GMF_DZYX"].ToString());
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Expand.WriteLog(ex.Message, "InvoiceFp", true);
            }
        }

        /// <summary>
        /// 开发票
        /// </summary>
        /// <param name="ywid"></param>
        /// <param name="businessid"></param>
        /// <param name="mc"></param>
        /// <param name="nsrsbh"></param>
        /// <param name="je"></param>
        /// <param name="dzdh"></param>
        /// <param name="yhzh"></param>
        public static void InvoiceFp(string ywid, string businessid, string mc, string nsrsbh, string je, string dzdh, string yhzh, string email)
        {
            try
            {
                // An invoice is requested only for a positive amount. For example, je "0" does
                // nothing and je "150.00" goes on. Non-numeric text throws, and the catch logs it.
                if (decimal.Parse(je) > 0)
                {
                    StringBuilder xml = new StringBuilder();
                    xml.Append("<requestinfo>");
                    xml.Append("<businessid>" + businessid + "</businessid>");
                    xml.Append("<invoicehead>" + SecurityElement.Escape(mc) + "</invoicehead>");
                    xml.Append("<taxpayerid>" + SecurityElement.Escape(nsrsbh) + "</taxpayerid>");
                    // The contact name and phone elements are always sent empty.
                    xml.Append("<ghf_lxr></ghf_lxr>");
                    xml.Append("<ghf_sj></ghf_sj>");
                    xml.Append("<dz>" + SecurityElement.Escape(dzdh) + "</dz>");
                    xml.Append("<khh>" + SecurityElement.Escape(yhzh) + "</khh>");
                    xml.Append("<kpr>赵甲</kpr>");
                    xml.Append("<skr>钱乙</skr>");
                    xml.Append("<fhr>孙丙</fhr>");
                    xml.Append("<email>" + SecurityElement.Escape(email) + "</email>");
                    xml.Append("</requestinfo>");
                    var str = CryptHelper.EncodeBase64("gbk", xml.ToString());
                    Expand.WriteLog(xml.ToString(), "开票请求", true);
                    var res = XsApply.XS_API_ApplyInvoiceid(str);
                    // Unlike the apply replies, the invoice reply is decoded from GBK Base64
                    // before it is logged and forwarded.
                    res = CryptHelper.DecodeBase64("gbk", res);
                    Expand.WriteLog(res, "开票结果", true);
                    Hashtable h = new Hashtable();
                    h.Add("kpres", res);
                    h.Add("ywid", ywid);
                    // The decoded reply and the ywid are wrapped as a JSON object with the keys
                    // kpres and ywid.
                    res = JsonConvert.SerializeObject(h);
                    res = CryptHelper.EncodeBase64("utf-8", res);//base64字符需要替换空格
                    // In a form-encoded body a literal '+' decodes as a space, so each '+' in the
                    // Base64 text is escaped as %2B before posting.
                    res = res.Replace("+", "%2B");
                    var params1 = "jsonSeal=" + res;
                    // The response from FaPiao/UpdateSealFp is assigned but never read, so its
                    // content does not affect this method.
                    res = ReqHelper.PostRequestData(ValnoNo.Program.baseCUrl + "FaPiao/UpdateSealFp", params1);
                }
            }
            catch (Exception ex)
            {
                Expand.WriteLog(ex.Message, "InvoiceFp", true);
            }
        }
    }
}
