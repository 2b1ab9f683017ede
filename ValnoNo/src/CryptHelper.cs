/*
 * Provides the signing, hashing and Base64 helpers used for the certificate requests. GetSign
 * sorts the form fields by ordinal key order through AsciiDictionary and concatenates the secret
 * with each key and value. It hashes the result with SHA1 and adds the uppercase hex digest as
 * datasign to the caller's dictionary. The Base64 helpers convert between text in a named encoding
 * and Base64 strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
namespace ValnoNo
{
    public static class CryptHelper
    {

        /// <summary>
        /// 根据字母升序
        /// </summary>
        /// <param name="sArray">key是字母value是值的字典</param>
        /// <returns>根据字母升序排序的字典</returns>
        public static Dictionary<string, string> AsciiDictionary(Dictionary<string, string> sArray)
        {
            // Keys are added in sorted order; Dictionary enumeration follows insertion order when
            // nothing is removed, which is what GetSign depends on. Ordinal order puts uppercase
            // before lowercase: appkeyid, requestdata, requesttype, timestamp.
            Dictionary<string, string> increDictionary = new Dictionary<string, string>();
            string[] arrKeys = sArray.Keys.ToArray();
            //按字典AscII码进行升序排序
            Array.Sort(arrKeys, string.CompareOrdinal);
            foreach (var key in arrKeys)
            {
                var myVal = sArray[key];
                increDictionary.Add(key, myVal);
            }
            return increDictionary;
        }

        /// <summary>
        /// 生成签名字符串到字典（按序拼接）
        /// </summary>
        public static void GetSign(string appsecret, ref Dictionary<string, string> dicreq)
        {
            // For appkeyid=K, requestdata=D, requesttype=T and timestamp=S, the hashed text is
            // secret+"appkeyidK"+"requestdataD"+"requesttypeT"+"timestampS". Because datasign is
            // added to dicreq, calling GetSign twice on one dictionary throws on the duplicate
            // key.
            Dictionary<string, string> ascDic = CryptHelper.AsciiDictionary(dicreq);
            StringBuilder sb = new StringBuilder();
            sb.Append(appsecret);
            foreach (KeyValuePair<string, string> kv in ascDic)
            {
                sb.Append(kv.Key + kv.Value);
            }
            var str = sb.ToString();
            var sign = CryptHelper.SHA1(str);
            dicreq.Add("datasign", sign);
        }



        /// <summary>
        /// SHA1加密字符串
        /// </summary>
        /// <param name="Source_String">明文</param>
        /// <returns>密文</returns>
        public static string SHA1(string Source_String)
        {
            // Encoding.Default is the system ANSI code page on .NET Framework, so non-ASCII text
            // can hash differently on machines with different locale settings.
            byte[] StrRes = Encoding.Default.GetBytes(Source_String);
            using (HashAlgorithm iSHA = new SHA1CryptoServiceProvider())
                StrRes = iSHA.ComputeHash(StrRes);
            StringBuilder EnText = new StringBuilder();
            foreach (byte iByte in StrRes)
            {
                EnText.AppendFormat("{0:x2}", iByte);
            }
            // x2 writes two lowercase hex digits per byte before ToUpper, so the 20-byte SHA-1
            // digest becomes 40 uppercase characters.
            return EnText.ToString().ToUpper();
        }

        #region base64编码解码
        /// <summary> 
        /// 将文本转换Base64编码
        /// </summary> 
        /// <param name="code_type">编码（例如GB2312）</param> 
        /// <param name="code">源文本</param> 
        public static string EncodeBase64(string code_type, string code)
        {
            string encode = "";
            // GetEncoding runs outside the try, so an unknown encoding name throws to the caller.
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
        /// 将Base64转换为文本 
        /// </summary> 
        /// <param name="code_type">编码（例如GB2312）</param> 
        /// <param name="code">Base64 编码</param> 
        public static string DecodeBase64(string code_type, string code)
        {
            string decode = "";
            // FromBase64String runs before the try, so invalid Base64 throws to the caller; only a
            // failure of the text decoding returns the input unchanged.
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
        #endregion base64编码解码

        #region MD5加密相关
        /// <summary>
        /// 32位的MD5散列方法
        /// </summary>
        public static string MD5Encrypt32(string str)
        {

            // Returns the MD5 digest as 32 hex characters, forced to uppercase.
            return System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(str, "MD5").ToUpper();
        }

        #endregion
    }

}
