/*
 * Applies for a seal renewal through a COM object and records the outcome with the back end.
 * UpdateSeal builds an XML renewal request from the '@@@'-separated seal info and the invoice
 * table and Base64-encodes it as GBK. It then calls ShareSun in order: set the service parameters,
 * apply for a renewal code, write the renewal with the business id parsed from the reply, and
 * request an invoice if one was asked for. A Hashtable collects the request fields and step
 * results. On success and on exception alike, the table is serialized to JSON, Base64-encoded as
 * UTF-8 and posted through ReqHelper as the jsonSeal form field.
 */
using System;
using System.Collections;
using System.Linq;
using System.Security;
using System.Text;
using XSSealComLib;
using Newtonsoft.Json;
using System.Xml;
using ValnoNo.Helper;

namespace ValnoNo
{
    public static class SealHelper
    {
        #region  更新签章状态
        /// <summary>
        /// 更新签章状态
        /// </summary>
        /// <param name="ywid"></param>
        /// <param name="sealInfo"></param>
        /// <param name="period"></param>
        /// <param name="custype"></param>
        /// <param name="fp"></param>
        /// <param name="htXsFp"></param>
        /// <returns></returns>
        public static bool UpdateSeal(SealOperatorClass ShareSun,string ywid, string sealInfo, int period, int custype, bool fp, Hashtable htXsFp)
        {
            // ht is filled step by step, so on the exception path it holds only the fields added
            // before the failure, and it is still posted.
            Hashtable ht = new Hashtable();
            //1.申请失败  3.申请成功，写入失败 4.成功
            int sealstat = 0;
            try
            {
                ht.Add("ywid", ywid);
                ht.Add("ywlx", 3402);

                // Each "@@@" becomes 'Δ' so that a single-character Split can be used, e.g.
                // "S1@@@P@@@C@@@2" gives sealsn S1, projectname P and customername C; fewer than
                // four parts makes the indexing throw into the catch.
                string[] sealInfoArr = sealInfo.Replace("@@@", "Δ").Split('Δ');
                string sealsn = sealInfoArr[0];
                string projectname = sealInfoArr[1];
                string customername = sealInfoArr[2];
                string custypes = sealInfoArr[3];
                Tools.WriteLog(sealInfo, "sealinfo");
                StringBuilder sbApplyReq = new StringBuilder();

                ht.Add("projectname", projectname);
                ht.Add("customername", customername);
                ht.Add("ownedEnterprises", "");
                // htXsFp must contain JSHJ, and its text goes unescaped into both the table and
                // the XML.
                ht.Add("receivables", htXsFp["JSHJ"].ToString());
                ht.Add("validtime", period);
                ht.Add("customerType", custype);
                ht.Add("paytype", 43);
                if (fp)
                {
                    ht.Add("needfp", 1);
                }
                else
                {
                    ht.Add("needfp", 0);
                }

                // keysn keeps the first part of sealInfo, because sealsn is reused below to hold
                // the service replies.
                ht.Add("keysn", sealsn);
                // state begins at 0 and is replaced by the final sealstat before the table is
                // posted.
                ht.Add("state", 0);

                sbApplyReq.Append("<requestinfo>");
                // Free text goes through SecurityElement.Escape so that characters such as & and <
                // cannot break the XML; numeric fields are inserted directly.
                sbApplyReq.Append("<projectname>" + SecurityElement.Escape(projectname) + "</projectname>");
                sbApplyReq.Append("<customername>" + SecurityElement.Escape(customername) + "</customername>");
                sbApplyReq.Append("<receivables>" + htXsFp["JSHJ"].ToString() + "</receivables>");
                sbApplyReq.Append("<paytype>43</paytype>");
                // The period is sent as a number followed by the month character, so 12 becomes
                // 12月.
                sbApplyReq.Append("<validtime>" + period.ToString() + "月</validtime>");
                sbApplyReq.Append("<customerType>" + custype.ToString() + "</customerType>");
                sbApplyReq.Append("<contactor></contactor>");
                sbApplyReq.Append("<contactorNum></contactorNum>");
                sbApplyReq.Append("<remark>在线年检</remark>");
                sbApplyReq.Append("</requestinfo>");
                Tools.WriteLog(sbApplyReq.ToString(), "applyreq");
                // The service URL and credentials from SealConfig are set on the COM object before
                // the apply call.
                ShareSun.XS_API_SetServiceParams(SealConfig.bstrUrl, SealConfig.bstrAppKeyID, SealConfig.bstrAppSecret);
                
                string encReqParam = "";
                // The request XML travels as Base64 of its GBK bytes, and the reply is decoded the
                // same way.
                encReqParam = EncodeBase64("gbk", sbApplyReq.ToString());
                sealsn = ShareSun.XS_API_ApplyRenewalCode_JSGGZY(encReqParam);
                sealsn = DecodeBase64("gbk", sealsn);
                Tools.WriteLog(sealsn, "applyres");
                // Getting here means the apply call returned and its reply decoded, so any later
                // outcome is recorded as at least 1.
                sealstat = 1;
                // An empty id, from a missing business/businessid node or an unparsable reply,
                // skips the write and invoice steps, which leaves state 1 and a false return.
                string bstrid = GetBstrID(sealsn);
                Tools.WriteLog(bstrid, "businessid");
                bool bwriteinfor = false;
                if (bstrid != "")
                {
                    ht.Add("businessid", bstrid);
                    bwriteinfor = ShareSun.XS_API_WriteRenewalInfos_JSGGZY(bstrid);
                    Tools.WriteLog(bwriteinfor.ToString(), "writeres");
                    if (bwriteinfor)
                    {
                        sealstat = 4;
                    }
                    else
                    {
                        sealstat = 3;
                    }
                    // An invoice is requested only after a successful write and only when fp asked
                    // for one; the decoded reply is stored under kpres.
                    if (bwriteinfor && fp)
                    {
                        StringBuilder sbapplyinvoicereq = new StringBuilder();
                        sbapplyinvoicereq.Append("<requestinfo>");
                        sbapplyinvoicereq.Append("<businessid>" + bstrid + "</businessid>");
                        // Every GMF_ key must be present in htXsFp, because the Hashtable indexer
                        // returns null for a missing key and ToString then throws into the catch.
                        sbapplyinvoicereq.Append("<invoicehead>" + SecurityElement.Escape(htXsFp["GMF_MC"].ToString()) + "</invoicehead>");
                        sbapplyinvoicereq.Append("<taxpayerid>" + SecurityElement.Escape(htXsFp["GMF_NSRSBH"].ToString()) + "</taxpayerid>");
                        sbapplyinvoicereq.Append("<ghf_lxr></ghf_lxr>");
                        sbapplyinvoicereq.Append("<ghf_sj>" + SecurityElement.Escape(htXsFp["GMF_SJH"].ToString()) + "</ghf_sj>");
                        sbapplyinvoicereq.Append("<dz>" + SecurityElement.Escape(htXsFp["GMF_DZDH"].ToString()) + "</dz>");
                        sbapplyinvoicereq.Append("<khh>" + SecurityElement.Escape(htXsFp["GMF_YHZH"].ToString()) + "</khh>");
                        sbapplyinvoicereq.Append("<kpr>赵甲</kpr>");
                        sbapplyinvoicereq.Append("<skr>钱乙</skr>");
                        sbapplyinvoicereq.Append("<fhr>孙丙</fhr>");
                        sbapplyinvoicereq.Append("<email>" + SecurityElement.Escape(htXsFp["GMF_DZYX"].ToString()) + "</email>");
                        sbapplyinvoicereq.Append("</requestinfo>");
                        Tools.WriteLog(sbapplyinvoicereq.ToString(), "开票请求");
                        encReqParam = EncodeBase64("gbk", sbapplyinvoicereq.ToString());
                        sealsn = ShareSun.XS_API_ApplyInvoiceid(encReqParam);
                        sealsn = DecodeBase64("gbk", sealsn);
                        Tools.WriteLog(sealsn, "开票结果");
                        ht.Add("kpres", sealsn);
                    }
                }
                // Indexer assignment replaces the existing state value, whereas Add would reject
                // the duplicate key.
                ht["state"] = sealstat;
                ht["sealinfo"] = sealInfo;
                
                string json = JsonConvert.SerializeObject(ht);               
                json = EncodeBase64("utf-8", json);
                json = json.Replace("+", "%2B");//base64转换后的+换成特殊字符，否则后台解析会有问题
                
                // The Base64 JSON becomes the value of the jsonSeal form field.
                encReqParam = "jsonSeal=" + json;
                sealsn = ReqHelper.PostRequestData(Program.baseCUrl + "DeferNew/AddSeal", encReqParam);
                // The return value reflects only the write step; the reply to the AddSeal post is
                // not inspected.
                return bwriteinfor;
            }
            catch (Exception ex)
            {
                // The indexer works whether or not state was added before the failure, so this
                // path cannot throw on a duplicate key; sealinfo is not included here.
                ht["state"] = sealstat;
                string json = JsonConvert.SerializeObject(ht);
                json = EncodeBase64("utf-8", json);
                json = json.Replace("+", "%2B");
                string encReqParam = "jsonSeal=" + json;
                string sealsn = ReqHelper.PostRequestData(Program.baseCUrl + "DeferNew/AddSeal", encReqParam);
                Tools.WriteLog(ex.Message, "UpdateSeal");
                return false;
            }
        }
        #endregion

        #region 字符处理
        /// <summary>
        /// GetEncoding runs outside the try, so an unknown code page name throws to the caller; the
        /// catch returns the input unchanged only if the Base64 conversion fails.
        /// </summary>
        public static string EncodeBase64(string code_type, string code)
        {
            string encode = "";
            byte[] bytes = Encoding.GetEncoding(code_type).GetBytes(code);
            try
            {
                encode = Convert.ToBase64String(bytes);
            }
            catch
            {
                encode = code;
            }
            return encode;
        }
        /// <summary>
        /// Invalid Base64 throws from FromBase64String before the try; only a failure while turning
        /// bytes into text returns the input unchanged.
        /// </summary>
        public static string DecodeBase64(string code_type, string code)
        {
            string decode = "";
            byte[] bytes = Convert.FromBase64String(code);
            try
            {
                decode = Encoding.GetEncoding(code_type).GetString(bytes);
            }
            catch
            {
                decode = code;
            }
            return decode;
        }
        #endregion

        #region xml处理
        /// <summary>
        /// With XmlResolver set to null, no external entities or DTDs are fetched while loading;
        /// malformed XML throws to the caller.
        /// </summary>
        public static XmlDocument ConvertStringToXmlDocument(string xmlString)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xmlString);
            return doc;
        }
        /// <summary>
        /// Reads the businessid element under a root named business, e.g.
        /// &lt;business&gt;&lt;businessid&gt;B7&lt;/businessid&gt;&lt;/business&gt; yields B7; a
        /// missing node or a parse error yields an empty string.
        /// </summary>
        public static string GetBstrID(string xmlString)
        {
            try
            {
                string bstrid = "";
                string xmlpath = "business/businessid";
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xmlString);
                if (doc.SelectSingleNode(xmlpath) != null)
                {
                    bstrid = doc.SelectSingleNode(xmlpath).InnerText;
                }
                return bstrid;
            }
            catch (Exception ex)
            {
                return "";
            }
        }
        #endregion
    }
}
