/*
 * Reads device and certificate details through certreqLib and turns them into data for the UI.
 * GetKeyNo asks SOFClient for all device serial numbers, which come back as a semicolon-separated
 * string, and returns a serial only when exactly one distinct one is present. GetCertList walks a
 * certificate collection and keeps certificates whose issuer names JSCA, CFCA or GXCA. It takes
 * the holder name, ID number and customer type from the subject, fills the caller's
 * CertificateModel list, builds HTML table rows, and stores the container names in
 * Program.ContainerNames. GetArrAt and GetSubStr return "" where indexing would otherwise fail.
 */
using System;
using certreqLib;
using System.Collections.Generic;

namespace ValnoNo.Helper
{
    public static class OneCertHelper
    {
        /// <summary>
        /// 获取数组指定位置
        /// </summary>
        public static string GetArrAt(string[] strArr, int index)
        {
            try
            {
                // A negative index passes this check but throws in strArr[index], and a null array
                // throws too; both are caught and give "".
                if (strArr.Length - 1 < index)
                {
                    return "";
                }
                return strArr[index];
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 字符串截取
        /// </summary>
        public static string GetSubStr(string inStr, int begin)
        {
            try
            {
                if (string.IsNullOrEmpty(inStr))
                {
                    return "";
                }
                // A start beyond the last character returns "". For example, ("N123", 1) gives
                // "123", and ("N", 1) gives "".
                if (inStr.Length - 1 < begin)
                {
                    return "";
                }
                return inStr.Substring(begin);
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 获取key编号
        /// </summary>
        public static string GetKeyNo() 
        {
            string strRet = "";
            try
            {
                SOFClient sof = new SOFClient();
                string res = sof.GetAllDeviceSN();
                // The number of pieces after splitting on ';'. For example, "" gives 1, "SN1;"
                // gives 2 and "SN1;SN2;" gives 3.
                int c1 = res.Split(';').Length;
                if (c1 == 1)
                {
                    // One piece means no separator at all, such as an empty reply, so no device
                    // serial is returned.
                    return "";
                }
                else if (c1 == 2)
                {
                    // Two pieces, as in "SN1;", means a single device, and the text before the
                    // semicolon is returned.
                    strRet = res.Split(';')[0];
                    return strRet;
                }
                else
                {
                    // The outer semicolons are trimmed and duplicates dropped, so "SN1;SN1;" still
                    // yields SN1. "SN1;SN2;" has two distinct serials and returns "", since no
                    // single key can be chosen.
                    string[] arr = DelArraySame(res.Trim(';').Split(';'));
                    if (arr.Length == 1)
                    {
                        strRet = arr[0];
                        return strRet;
                    }
                    return "";
                }    

            }
            catch (Exception ex)
            {
                // Errors such as a failing device call are passed to Tools.WriteLog under
                // "GetKeyNo", and strRet, still "", is returned.
                Tools.WriteLog(ex.Message, "GetKeyNo");
            }

            return strRet;
        }

        /// <summary>
        /// 类数组去重
        /// </summary>
        public static string[] DelArraySame(string[] TempArray)
        {
            // Keeps the first occurrence of each value in its original order. Equality is
            // case-sensitive, and Contains scans the whole list, so cost grows with the square of
            // the length.
            System.Collections.ArrayList ArrayList = new System.Collections.ArrayList();
            for (int i = 0; i < TempArray.Length; i++)
            {
                if (!ArrayList.Contains(TempArray[i]))
                {
                    ArrayList.Add(TempArray[i]);
                }
            }


            string[] strArrNew = (string[])ArrayList.ToArray(typeof(string));

            return strArrNew;
        }

        /// <summary>
        /// 获取证书列表
        /// </summary>
        public static string GetCertList(ICertificateCollectionX cc, ref List<CertificateModel> lisCert)
        {
            string tbBody = "";
            string containerNames = "";
            try
            {
                // The caller's list is cleared first. If an exception stops the loop, the
                // certificates added before it stay in the list while the HTML comes back empty.
                lisCert.Clear();
                int certCnt = cc.Size;
                for (int i = 0; i < certCnt; i++)
                {
                    CertificateX thisCert = cc.GetAt(i);
                    // Issuer matching is a case-insensitive substring test, tried in the order
                    // JSCA, CFCA, GXCA; the first hit wins and any other issuer is skipped
                    // entirely.
                    string issuer = thisCert.Issuer.ToLower();
                    string strCa = "";
                    if (issuer.IndexOf("jsca") >= 0)
                    {
                        strCa = "JSCA";
                    }
                    else if (issuer.IndexOf("cfca") >= 0)
                    {
                        strCa = "CFCA";
                    }
                    else if (issuer.IndexOf("gxca") >= 0)
                    {
                        strCa = "GXCA";
                    }
                    else
                    {
                        continue;
                    }
                    
                    // KeyUsage 2 gets the encryption label, and every other value gets the signing
                    // label.
                    string usage = thisCert.KeyUsage == 2 ? "加密" : "签名";

                    Tools.WriteLog(thisCert.Subject, issuer);
                    CertificateModel certModel = new CertificateModel();
                    certModel.Subject = thisCert.Subject;
                    certModel.CaName = strCa;
                    certModel.SerialNumber = thisCert.SerialNumber;
                    certModel.ProviderName = thisCert.ProviderName;
                    certModel.Keybits = thisCert.Keybits;
                    certModel.ContainerName = thisCert.ContainerName;
                    certModel.NotBeforeSystemTime = thisCert.NotBeforeSystemTime;
                    certModel.NotAfterSystemTime = thisCert.NotAfterSystemTime;
                    certModel.Usage = usage;
                    certModel.SignatureAlgorithm = thisCert.SignatureAlgorithm;

                    if (strCa == "CFCA")
                    {
                        // CFCA subjects are split on '@': field 2 becomes the customer name, and
                        // field 1 is a type character followed by the ID number. For example,
                        // "x@N123@Name" gives the name "Name", the number "123" and the type
                        // character "n".
                        string[] subZjType = thisCert.Subject.Split('@');
                        certModel.CusName = GetArrAt(subZjType, 2);
                        certModel.Zjhm = GetSubStr(GetArrAt(subZjType, 1), 1);
                        // An empty field 1 gives no type character and no ID number, so only this
                        // certificate is skipped below.
                        string typeChar = GetArrAt(subZjType, 1) == "" ? "" : GetArrAt(subZjType, 1).Substring(0, 1).ToLower();
                        // The type character is compared in lower case: "n" gives CusType 1, "0"
                        // gives 2, and anything else gives 3. Zjlx stores the lower-case
                        // character.
                        if (typeChar == "n")
                        {
                            certModel.CusType = 1;
                        }
                        else if (typeChar == "0")
                        {
                            certModel.CusType = 2;
                        }
                        else
                        {
                            certModel.CusType = 3;
                        }
                        certModel.Zjlx = typeChar;
                    }
                    else
                    {
                        // Other CAs use a distinguished-name subject. All spaces are removed,
                        // including any inside the name, so "CN = X" matches as "CN=X".
                        string strCert = thisCert.Subject.Replace(" ", "");
                        // Everything after the first "CN=" becomes the name, including any
                        // attributes that follow it. A subject with no CN= throws here, and the
                        // outer catch then returns "" for the whole call.
                        string cusName = System.Text.RegularExpressions.Regex.Split(strCert, "CN=", System.Text.RegularExpressions.RegexOptions.IgnoreCase)[1];
                        string zjhm = "";
                        if (strCert.IndexOf("2.5.4.1=") >= 0)
                        {
                            zjhm = System.Text.RegularExpressions.Regex.Split(strCert, "2.5.4.1=", System.Text.RegularExpressions.RegexOptions.IgnoreCase)[1].Split(',')[0];
                        }
                        else
                        {
                            if (strCert.IndexOf("businessCategory=") >= 0)
                            {
                                zjhm = System.Text.RegularExpressions.Regex.Split(strCert, "businessCategory=", System.Text.RegularExpressions.RegexOptions.IgnoreCase)[1].Split(',')[0];
                            }
                        }
                       
                        certModel.CusName = cusName;
                        certModel.Zjhm = zjhm;
                        // The test is case-sensitive on the original subject. "entCert2" gives
                        // type 1 with "N", and "userCert2" gives type 2 with "0"; with neither,
                        // CusType and Zjlx are not set here.
                        if (thisCert.Subject.IndexOf("entCert2") >= 0)
                        {
                            certModel.CusType = 1;
                            certModel.Zjlx = "N";
                        }
                        else if (thisCert.Subject.IndexOf("userCert2") >= 0)
                        {
                            certModel.CusType = 2;
                            certModel.Zjlx = "0";
                        }
                    }

                    if (string.IsNullOrEmpty(certModel.CusName) || string.IsNullOrEmpty(certModel.Zjhm))//获取证书中无企业名称和证件是不添加
                    {
                        continue;
                    }

                    // Each kept certificate becomes one row of 11 cells: the CA, the name and the
                    // ID number; then six cells with class 'hidden' for the serial, provider, key
                    // bits, container, start time and customer type; then the expiry time and the
                    // usage.
                    tbBody += "<tr>";
                    tbBody += ("<td>" + strCa + "</td>");
                    tbBody += ("<td>" + certModel.CusName + "</td>");
                    tbBody += ("<td>" + certModel.Zjhm + "</td>");
                    tbBody += ("<td class='hidden'>" + thisCert.SerialNumber + "</td>");
                    tbBody += ("<td class='hidden'>" + thisCert.ProviderName + "</td>");
                    tbBody += ("<td class='hidden'>" + thisCert.Keybits.ToString() + "</td>");
                    tbBody += ("<td class='hidden'>" + thisCert.ContainerName + "</td>");
                    tbBody += ("<td class='hidden'>" + thisCert.NotBeforeSystemTime + "</td>");
                    tbBody += ("<td class='hidden'>" + certModel.CusType.ToString() + "</td>");
                    tbBody += ("<td>" + thisCert.NotAfterSystemTime + "</td>");
                    tbBody += ("<td>" + usage + "</td>");
                    tbBody += "</tr>";

                    // Only the part of each container name before the first U+F8F5 character is
                    // kept. The names are joined with commas and the trailing comma is trimmed,
                    // giving for example "c1,c2".
                    containerNames += thisCert.ContainerName.Split('\uF8F5')[0] + ",";
                    lisCert.Add(certModel);
                }
                Program.ContainerNames = containerNames.TrimEnd(',');
                Tools.WriteLog(Program.ContainerNames);
            }
            catch (Exception ee)
            {
                Tools.WriteLog(ee.Message);
                // Any exception discards the rows built so far and returns "", and
                // Program.ContainerNames then keeps its earlier value.
                tbBody = "";
            }
            return tbBody;
        }
    }
}
