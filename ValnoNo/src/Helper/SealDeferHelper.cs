/*
 * Sends seal renewal and invoice requests through a second SDK object (XsDefer) from the COM seal
 * library, which is separate from the one SealApplyHelper uses. SetService configures this object
 * from the same SealConfig values. Defer builds a renewal XML, encodes it as GBK Base64 and
 * returns the SDK reply, or "" on failure. InvoiceFp follows the same build, send, decode and
 * forward path as the invoice method in SealApplyHelper, and it logs its errors under
 * "DeferInvoiceFp".
 */
using System;
using System.Collections;
using System.Linq;
using System.Security;
using System.Text;
using Newtonsoft.Json;
using XSSealComLib;

namespace ValnoNo.Helper
{
    /// <summary>
    /// 印章延期业务类
    /// </summary>
    public static class SealDeferHelper
    {
        /// <summary>
        /// 印章申请服务
        /// </summary>
        public static SealOperatorClass XsDefer = new SealOperatorClass();

        /// <summary>
        /// 设置印章延期
        /// </summary>
        public static void SetService()
        {
            // The URL and key pair go only to XsDefer. SealApplyHelper.SetService configures its
            // own object separately.
            XsDefer.XS_API_SetServiceParams(SealConfig.bstrUrl, SealConfig.bstrAppKeyID, SealConfig.bstrAppSecret);
        }

        /// <summary>
        /// Returns the raw device reply with no decoding. SealApplyHelper.GetSealInfo splits this
        /// reply on "@@@" into serial, project name and user name.
        /// </summary>
        public static string GetSealInfos_JSGGZY()
        {
            return XsDefer.XS_API_GetSealInfos_JSGGZY();
        }


        /// <summary>
        /// 印章续期
        /// </summary>
        /// <param name="model"></param>
        public static string Defer(MSealInfo model)
        {
            try
            {
                var xml = new StringBuilder();
                xml.Append("<requestinfo>");
                xml.Append("<projectname>" + SecurityElement.Escape(model.projectname) + "</projectname>");//标段名称
                xml.Append("<customername>" + SecurityElement.Escape(model.customername) + "</customername>");//客户名称 
                xml.Append("<receivables>" + model.receivables + "</receivables>");//缴费金额
                // Renewals always send payment type 43, whatever model.paytype holds.
                xml.Append("<paytype>43</paytype>");//付款方式 发票
                // validtime is a month count with 月 added, so "12" becomes "12月".
                xml.Append("<validtime>" + model.validtime + "月</validtime>");//时间（月份） 
                xml.Append("<customerType>" + model.customerType + "</customerType>");//客户类别         
                // The contact name and phone are always sent as empty elements on renewal.
                xml.Append("<contactor></contactor>");//联系人
                xml.Append("<contactorNum></contactorNum>");//联系人电话
                xml.Append("<remark>在线年检</remark>");
                xml.Append("</requestinfo>");
                // The plain XML is logged before encoding, and the SDK receives the GBK Base64
                // form.
                Expand.WriteLog(xml.ToString(), "延期请求", true);
                var str = CryptHelper.EncodeBase64("gbk", xml.ToString());
                // The reply is returned still encoded. An exception makes the method return ""
                // after logging.
                var returnData = XsDefer.XS_API_ApplyRenewalCode_JSGGZY(str);
                Expand.WriteLog(returnData, "延期结果", true);
                return returnData;
            }
            catch (Exception ex)
            {
                Expand.WriteLog(ex.Message, "Defer", true);
                return "";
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
                // The invoice XML has the same elements, in the same order, as
                // SealApplyHelper.InvoiceFp, but it is sent through XsDefer.
                StringBuilder xml = new StringBuilder();
                xml.Append("<requestinfo>");
                xml.Append("<businessid>" + businessid + "</businessid>");
                xml.Append("<invoicehead>" + SecurityElement.Escape(mc) + "</invoicehead>");
                xml.Append("<taxpayerid>" + SecurityElement.Escape(nsrsbh) + "</taxpayerid>");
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
                var res = XsDefer.XS_API_ApplyInvoiceid(str);
                res = CryptHelper.DecodeBase64("gbk", res);
                Expand.WriteLog(res, "开票结果", true);
                Hashtable h = new Hashtable();
                h.Add("kpres", res);
                h.Add("ywid", ywid);
                res = JsonConvert.SerializeObject(h);
                // The JSON holding kpres and ywid is Base64-encoded as UTF-8, then each '+' is
                // escaped as %2B so that form decoding does not turn it into a space.
                res = CryptHelper.EncodeBase64("utf-8", res);//base64字符需要替换空格
                res = res.Replace("+", "%2B");
                var params1 = "jsonSeal=" + res;
                res = ReqHelper.PostRequestData(ValnoNo.Program.baseCUrl + "FaPiao/UpdateSealFp", params1);
            }
            catch (Exception ex)
            {
                // All failures, including SDK and network errors, are logged and not shown to the
                // user.
                Expand.WriteLog(ex.Message, "DeferInvoiceFp", true);
            }
        }
    }
}
