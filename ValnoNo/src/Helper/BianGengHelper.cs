/*
 * Wraps the server calls used in renewal and change work. Each query builds a URL from
 * Program.baseCUrl, posts form parameters through GetBody and deserializes the decoded JSON body
 * into Hashtables. GetXmBySerialNumber supplies the project table: GetCp takes its templateid, and
 * CreateBar needs its paytype, payurl and xmid. Server failures come back as a null or empty
 * result with the reason in msg. DelOldContainer works on the local key store instead, deleting
 * every listed container except the current one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace ValnoNo.Helper
{
    /// <summary>
    /// 延期、变更业务用到的查询（项目、产品、业务、印章），支付二维码和旧证书容器的删除。
    /// 接口回复为 Response/Head/Code，2000 时 Body 为 UTF-8 JSON 的 Base64；失败时 msg 为 Head/Message。
    /// </summary>
    public static class BianGengHelper
    {
        /// <summary>
        /// Provider type passed together with the deletion flag to CryptAcquireContext.
        /// </summary>
        private const uint PROV_RSA_FULL = 1;
        /// <summary>
        /// 删除密钥容器
        /// </summary>
        private const uint CRYPT_DELETEKEYSET = 0x00000010;

        /// <summary>
        /// 请求接口并返回解码后的Body；失败返回""并设置msg
        /// </summary>
        private static string GetBody(string url, string param, ref string msg)
        {
            // Starts empty so that every failure path returns "", which is what callers test with
            // IsNullOrEmpty.
            string body = "";
            try
            {
                string result = ReqHelper.PostRequestData(url, param);
                string code = XmlHelper.GetXmlNodeText(result, "Response/Head/Code");
                // Any code other than "2000" leaves body empty, so callers see a failure even if
                // the reply also carries a Body.
                if (code == "2000")
                {
                    body = CryptHelper.DecodeBase64("utf-8", XmlHelper.GetXmlNodeText(result, "Response/Body"));
                }
                else
                {
                    msg = XmlHelper.GetXmlNodeText(result, "Response/Head/Message");
                    // 请求失败或回复为空时也要有提示
                    if (string.IsNullOrEmpty(msg))
                    {
                        msg = "服务器连接失败";
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the request, the XML reading or the decoding end here. They
                // become msg and are logged with the full URL and query, so GetBody itself does
                // not throw.
                msg = ex.Message;
                Tools.WriteLog(ex.Message, url + "?" + param);
            }
            return body;
        }

        /// <summary>
        /// 根据证书序列号获取项目信息（xmid,xmname,xsfid,payurl,paytype,fp,wxpic）、证书模板和证书状态
        /// </summary>
        public static Hashtable GetXmBySerialNumber(string serialNumber, string projectname, ref string templateid, ref string msg, ref string certstatus)
        {
            Hashtable htXm = null;
            string url = Program.baseCUrl + "DeferNew/GetXmBySerialNumber";
            // projectname is URL-encoded so spaces, ampersands or non-ASCII text keep the form
            // body intact; null is sent as an empty value.
            string param = "serialnumber=" + serialNumber + "&projectname=" + HttpUtility.UrlEncode(projectname ?? "");
            string body = GetBody(url, param, ref msg);
            if (!string.IsNullOrEmpty(body))
            {
                htXm = JsonConvert.DeserializeObject<Hashtable>(body);
                // Set only when a body came back; otherwise the caller's ref values keep what they
                // held.
                templateid = htXm["templateid"].ToString();
                certstatus = htXm["certstatus"].ToString();
            }
            return htXm;
        }

        /// <summary>
        /// 获取产品及价格（cpid，je1..je3，sealper1..sealper3，按年）
        /// </summary>
        public static Hashtable GetCp(string serialNumber, string cusname, string templateid, string sealinfo, ref string msg)
        {
            Hashtable htCp = null;
            string url = Program.baseCUrl + "DeferNew/GetCp";
            string param = "serialnumber=" + serialNumber + "&cusname=" + HttpUtility.UrlEncode(cusname ?? "")
                + "&templateid=" + templateid + "&sealinfo=" + HttpUtility.UrlEncode(sealinfo ?? "");
            string body = GetBody(url, param, ref msg);
            if (!string.IsNullOrEmpty(body))
            {
                htCp = JsonConvert.DeserializeObject<Hashtable>(body);
            }
            return htCp;
        }

        /// <summary>
        /// 创建支付账单并在picPay中显示二维码。
        /// paytype为0时是项目自己的支付（payurl，按ywid查询，billNo为空），否则是统一支付（NewPayUrl，返回billNo）
        /// </summary>
        public static bool CreateBar(Hashtable htXm, PictureBox picPay, string ywid, ref Hashtable htPay, ref string billNo, ref string msg)
        {
            bool flag = false;
            try
            {
                string url = "";
                string param = "ywid=" + ywid;
                // Compared as text, so a JSON number 0 and the string "0" both pick the project's
                // own payment route.
                if (htXm["paytype"].ToString() == "0")
                {
                    url = htXm["payurl"].ToString() + "/DeferNew/CreatePay";
                }
                else
                {
                    url = Program.NewPayUrl + "appyw/createPay";
                    param = param + "&xmid=" + htXm["xmid"].ToString();
                }
                string body = GetBody(url, param, ref msg);
                if (!string.IsNullOrEmpty(body))
                {
                    htPay = JsonConvert.DeserializeObject<Hashtable>(body);
                    // A reply without billNo gives "", the same value the project-payment route
                    // leads to.
                    billNo = htPay["billNo"] == null ? "" : htPay["billNo"].ToString();
                    // Runs before the new QR code made from codeurl is assigned, so repeated calls
                    // replace the picture.
                    Expand.ReleasePictureBox(picPay);
                    picPay.Image = CFCAHelper.GenByZXingNet(htPay["codeurl"].ToString());
                    // True only after a body was decoded and the image set; a failed request
                    // leaves false with msg from GetBody.
                    flag = true;
                }
            }
            catch (Exception ex)
            {
                // A missing paytype, payurl, xmid or codeurl entry throws on ToString and ends
                // here with flag still false.
                msg = ex.Message;
                Expand.WriteLog(ex.Message, "CreateBar", true);
            }
            return flag;
        }

        /// <summary>
        /// 新证书安装后删除旧证书的密钥容器（Program.ContainerNames），新容器CertHelper.containerName不删
        /// </summary>
        public static void DelOldContainer(string providerName)
        {
            try
            {
                // Splitting "a,,b," gives a, "", b and "". The empty pieces are skipped, as is the
                // container of the new certificate, so only a and b are tried.
                string[] names = Program.ContainerNames.Split(',');
                foreach (string name in names)
                {
                    if (string.IsNullOrEmpty(name) || name == CertHelper.containerName)
                    {
                        continue;
                    }
                    IntPtr hProv = IntPtr.Zero;
                    // With CRYPT_DELETEKEYSET the call deletes the named container instead of
                    // opening it, so no handle needs releasing. The result is only logged, so one
                    // failed deletion does not stop the rest.
                    bool result = CertHelper.CryptAcquireContext(ref hProv, name, providerName, PROV_RSA_FULL, CRYPT_DELETEKEYSET);
                    Tools.WriteLog(name + ":" + result.ToString(), "DelOldContainer");
                }
            }
            catch (Exception ex)
            {
                // Only exceptions reach this log, for example from a null ContainerNames; failed
                // deletions return false and are logged above.
                Tools.WriteLog(ex.Message, "DelOldContainer");
            }
        }

        /// <summary>
        /// 获取业务的新印章图片（lx 1公章 2印鉴 3签名，sealdata为Base64），不返回null
        /// </summary>
        public static List<Hashtable> GetSealsByYwId(string ywid, ref string msg)
        {
            List<Hashtable> lisSeal = new List<Hashtable>();
            string url = Program.baseCUrl + "APP/GetSealsByYwId";
            string body = GetBody(url, "ywid=" + ywid, ref msg);
            if (!string.IsNullOrEmpty(body))
            {
                // A body of "null" deserializes to null. The ?? keeps the empty list, so callers
                // can iterate without a null check.
                lisSeal = JsonConvert.DeserializeObject<List<Hashtable>>(body) ?? lisSeal;
            }
            return lisSeal;
        }

        /// <summary>
        /// 获取业务信息，失败时msg不为空
        /// </summary>
        public static Hashtable GetYwById(string ywid, ref string msg)
        {
            Hashtable htYw = null;
            string url = Program.baseCUrl + "APP/GetYwById";
            string body = GetBody(url, "ywid=" + ywid, ref msg);
            if (!string.IsNullOrEmpty(body))
            {
                htYw = JsonConvert.DeserializeObject<Hashtable>(body);
            }
            else if (string.IsNullOrEmpty(msg))
            {
                // Set only when GetBody left msg empty, which covers a success code with an empty
                // Body, so a server message is never overwritten.
                msg = "未获取到业务信息";
            }
            return htYw;
        }

        /// <summary>
        /// 获取项目信息，与GetXmBySerialNumber返回的相同
        /// </summary>
        public static Hashtable GetXmById(string xmid, ref string msg)
        {
            Hashtable htXm = null;
            string url = Program.baseCUrl + "APP/GetXmById";
            string body = GetBody(url, "xmid=" + xmid, ref msg);
            if (!string.IsNullOrEmpty(body))
            {
                htXm = JsonConvert.DeserializeObject<Hashtable>(body);
            }
            else if (string.IsNullOrEmpty(msg))
            {
                // Same rule as in GetYwById: the server's message is kept when present.
                msg = "未获取到项目信息";
            }
            return htXm;
        }
    }
}
