/*
 * Sends UTF-8 form-encoded POST requests and reads the replies as text. The two GetReqStream
 * overloads build the request. The string overload takes a body that is already formatted, catches
 * any failure, logs it and returns null. The dictionary overload joins the pairs itself and lets
 * exceptions reach its caller. The PostRequestData overloads read the response stream with UTF-8
 * and log it next to the URL and parameters. GetDataTableRequest also unwraps an XML envelope and
 * turns its Base64 JSON body into a DataTable. All logging goes through Tools.WriteLog, which
 * writes only when logging is switched on.
 */
using ValnoNo.Helper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace ValnoNo
{
    public static class ReqHelper
    {
        /// <summary>
        /// 模拟ajax请求方案
        /// </summary>
        /// <param name="url"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static Stream GetReqStream(string url, string param)
        {
            // Any failure from creating the request to getting the response lands in the catch,
            // including HTTP error statuses, which HttpWebRequest raises as WebException.
            try
            {
                HttpWebRequest httpRequest = WebRequest.Create(url) as HttpWebRequest;
                httpRequest.Method = "POST";
                httpRequest.ContentType = "application/x-www-form-urlencoded";
                
                // Sixty seconds in milliseconds; HttpWebRequest applies it to GetRequestStream and
                // GetResponse.
                httpRequest.Timeout = 60 * 1000;
                // The body is sent exactly as passed, so any form encoding must already have been
                // done by the caller.
                byte[] btBodys = Encoding.UTF8.GetBytes(param);
                using (Stream stream = httpRequest.GetRequestStream())
                {
                    stream.Write(btBodys, 0, btBodys.Length);
                    stream.Close();
                }
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpRequest.GetResponse();
                // The response object is not kept; the caller owns the returned stream and frees
                // the connection by disposing it, as the readers below do.
                return httpWebResponse.GetResponseStream();
            }
            catch (Exception ex)
            {
                Tools.WriteLog(ex.Message, url + "?" + param);
                // An error status's response holds its connection until it is closed.
                (ex as WebException)?.Response?.Close();
                // Null is the failure signal for every caller; PostRequestData turns it into an
                // empty string and GetDataTableRequest into an empty table.
                return null;
            }
        }
        /// <summary>
        /// http post请求数据
        /// </summary>
        /// <param name="url"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string PostRequestData(string url, string param)
        {
            Stream stream = GetReqStream(url, param);
            if (stream != null)
            {
                string responseContent;
                // Disposing the reader also disposes the response stream passed to it.
                using (var streamReader = new StreamReader(stream, Encoding.UTF8))
                {
                    responseContent = streamReader.ReadToEnd();
                }
                // The URL and body joined with '?' are only a label in the log, not the address
                // that was requested.
                Tools.WriteLog(responseContent, url + "?" + param);
                return responseContent;
            }
            else
            {
                // An empty string means the request failed, and it looks the same as a reply with
                // an empty body.
                return "";
            }            
        }
        /// <summary>
        /// 获取数据并转换为DataTable
        /// </summary>
        /// <param name="url"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static DataTable GetDataTableRequest(string url, string param,ref string msg)
        {
            // The caller gets this empty table on every failure path; msg is set only on a
            // non-2000 code or an exception, so it keeps its incoming value when GetReqStream
            // returns null or the reply is empty.
            DataTable dt = new DataTable();
            try
            {
                string response = string.Empty;
                Stream stream = GetReqStream(url, param);
                if (stream != null)
                {
                    using (var streamReader = new StreamReader(stream, Encoding.UTF8))
                    {
                        response = streamReader.ReadToEnd();
                    }
                    Tools.WriteLog(response, url + "?" + param);
                    if (!string.IsNullOrEmpty(response))
                    {
                        // The reply is an XML envelope, and only Head/Code text exactly equal to
                        // "2000" counts as success.
                        string code = XmlHelper.GetXmlNodeText(response, "Response/Head/Code");
                        if (code == "2000")
                        {
                            string body = XmlHelper.GetXmlNodeText(response, "Response/Body");
                            // The Body text is Base64 of UTF-8 JSON; Json.NET maps a JSON array of
                            // objects to rows, and each property becomes a column.
                            body = CryptHelper.DecodeBase64("utf-8", body);
                            dt = JsonConvert.DeserializeObject<DataTable>(body);
                        }
                        else
                        {
                            msg = XmlHelper.GetXmlNodeText(response, "Response/Head/Message");
                        }
                    }                    
                }
            }
            catch (Exception ex)
            {
                // Decoding and deserialization errors also end up here, with the exception text
                // returned through msg and an empty table.
                msg = ex.Message;
                Tools.WriteLog(ex.Message, url + "?" + param);
            }

            return dt;
        }

        /// <summary>
        /// 发送键值对表单请求
        /// </summary>
        /// <param name="url"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string PostRequestData(string url, Dictionary<string, string> param)
        {
            // This GetReqStream overload has no catch, so network and HTTP errors reach this
            // method's caller as exceptions.
            Stream stream = GetReqStream(url,param);
            string responseContent;
            using (var streamReader = new StreamReader(stream, Encoding.UTF8))
            {
                responseContent = streamReader.ReadToEnd();
            }
            // The log label rebuilds the same key=value pairs joined with '&' that make up the
            // body.
            Tools.WriteLog(responseContent, url + "?" + string.Join("&", param.Select(p => p.Key + "=" + p.Value)));

            return responseContent;
        }

        public static Stream GetReqStream(string url, Dictionary<string, string> param)
        {
            HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(url);
            httpRequest.Method = "POST";
            httpRequest.ContentType = "application/x-www-form-urlencoded";

            StringBuilder param0 = new StringBuilder();
            // The counter keeps '&' off the first pair only, so {a:1, b:2} in enumeration order
            // gives a=1&b=2, and an empty dictionary gives an empty body.
            int i = 0;
            foreach (KeyValuePair<string, string> keyValuePair in param)
            {
                if (i > 0) param0.Append("&");
                // Keys and values are written as given, with no escaping.
                param0.AppendFormat("{0}={1}", keyValuePair.Key, keyValuePair.Value);
                i++;
            }
            var data = Encoding.UTF8.GetBytes(param0.ToString());
            // ContentLength is the UTF-8 byte count, not the character count; a single Chinese
            // character in a value adds three bytes.
            httpRequest.ContentLength = data.Length;
            using (var stream = httpRequest.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
                stream.Close();
            }
            // No Timeout is set on this request, so HttpWebRequest's default applies.
            var httpResponse = (HttpWebResponse)httpRequest.GetResponse();
            Stream responseStream = httpResponse.GetResponseStream();
            return responseStream;
        }

    }
}
