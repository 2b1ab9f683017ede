/*
 * Static helpers over System.Xml and XmlSerializer. Three of them load a string into an
 * XmlDocument and then read one node's text or inner XML, or rewrap every XPath match under a new
 * element name. Two convert a DataTable to an XML string and an XML string back to the first table
 * of a DataSet. The rest serialize and deserialize objects and lists. Each XmlDocument and the
 * XmlTextReader get a null XmlResolver. Six methods catch errors and return "" or null, so an
 * empty result can mean either no match or bad input; XmlToList and XmlSerialize let exceptions
 * through.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;


namespace ValnoNo.Helper
{
    public class XmlHelper
    {
        /// <summary>
        /// 获取xml某个节点的值
        /// </summary>
        /// <param name="xmlString"></param>
        /// <returns></returns>
        public static string GetXmlNodeText(string xmlString, string xpath)
        {
            try
            {
                string retStr = "";
                XmlDocument doc = new XmlDocument();
                // A null XmlResolver stops LoadXml from fetching external DTDs or entities named
                // in the input.
                doc.XmlResolver = null;
                doc.LoadXml(xmlString);
                if (doc.SelectSingleNode(xpath) != null)
                {
                    // InnerText joins all descendant text without tags. For example,
                    // "<a><b>1</b><c>2</c></a>" at "/a" gives "12".
                    retStr = doc.SelectSingleNode(xpath).InnerText;
                }
                return retStr;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 获取xml某个节点的值
        /// </summary>
        /// <param name="xmlString"></param>
        /// <returns></returns>
        public static string GetXmlNodeList(string xmlString, string xpath, string nodeName)
        {
            try
            {
                string xmlStr = "";
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xmlString);
                if (doc.SelectNodes(xpath) != null)
                {
                    foreach (XmlNode node in doc.SelectNodes(xpath))
                    {
                        // Each match's inner XML is rewrapped under nodeName and joined with no
                        // root element. Two matches "<x>1</x>" and "<x>2</x>" with nodeName "item"
                        // give "<item>1</item><item>2</item>", and no match gives "".
                        xmlStr += "<" + nodeName + ">" + node.InnerXml + "</" + nodeName + ">";
                    }
                }
                return xmlStr;
            }
            catch (Exception ee)
            {
                return "";
            }
        }

        /// <summary>
        /// 获取xml某个节点的值
        /// </summary>
        /// <param name="xmlString"></param>
        /// <returns></returns>
        public static string GetXmlSingleNode(string xmlString, string xpath)
        {
            try
            {
                string retStr = "";
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xmlString);
                if (doc.SelectSingleNode(xpath) != null)
                {
                    // InnerXml keeps the child markup: for the "/a" example above this gives
                    // "<b>1</b><c>2</c>", not "12".
                    retStr = doc.SelectSingleNode(xpath).InnerXml;
                }
                return retStr;
            }
            catch (Exception ee)
            {
                return "";
            }
        }

        /// <summary>
        /// 将DataTable中数据转化为XML数据
        /// </summary>
        /// <param name="xmlDS">包含数据的DataTable</param>
        /// <returns>转化后的XML字符串</returns>
        public static string ConvertDataTableToXML(DataTable xmlDS)
        {
            MemoryStream stream = null;
            XmlTextWriter writer = null;
            try
            {
                stream = new MemoryStream();
                //从stream装载到XmlTextReader
                // UTF-8 without a byte order mark, the encoding the bytes are read back with.
                writer = new XmlTextWriter(stream, new UTF8Encoding(false));
                //用WriteXml方法写入文件.
                xmlDS.WriteXml(writer);
                int count = (int)stream.Length;
                byte[] arr = new byte[count];
                // Writing left the position at the end of the stream, so it is rewound before the
                // bytes are copied out.
                stream.Seek(0, SeekOrigin.Begin);
                stream.Read(arr, 0, count);
                // Trim removes whitespace around the XML text.
                return new UTF8Encoding().GetString(arr).Trim();
            }
            catch
            {
                return String.Empty;
            }
            finally
            {
                // Closing the XmlTextWriter also closes the MemoryStream under it.
                if (writer != null) writer.Close();
            }
        }

        /// <summary>
        /// 将XML文件转化为DataTableC#将XML文件数据转化为DataTable类型的数据
        /// </summary>
        /// <param name="xmlData">包含数据的XML字符串</param>
        /// <returns>包含数据的DataTable</returns>
        public static DataTable ConvertXMLToDataTable(string xmlData)
        {
            StringReader stream = null;
            XmlTextReader reader = null;
            try
            {
                DataSet xmlDS = new DataSet();
                stream = new StringReader(xmlData);
                //从stream装载到XmlTextReader
                reader = new XmlTextReader(stream);
                reader.XmlResolver = null;
                //用ReadXml方法读入到DataSet中
                xmlDS.ReadXml(reader);
                // Only the first table is returned. XML that yields no table makes Tables[0]
                // throw, which gives null. A string from ConvertDataTableToXML carries no schema,
                // so its columns are read back as strings.
                return xmlDS.Tables[0];
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                if (reader != null) reader.Close();
            }
        }

        /// <summary>
        /// xml格式的字符串转List
        /// </summary>
        public static List<T> XmlToList<T>(string xml, string rootName) where T : class
        {
            //创建序列化对象
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<T>), new XmlRootAttribute(rootName));
            // The root element must be named rootName, and by default XmlSerializer expects each
            // child element to be named after T's type name; any mismatch or bad XML throws to the
            // caller.
            using (StringReader xmlReader = new StringReader(xml))
            {
                //使用序列化对象的反序列化方法将内容装换为list 对象
                List<T> list = xmlSerializer.Deserialize(xmlReader) as List<T>;
                return list;
            }
        }

        /// <summary>
        /// XML字符串反序列化
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="strXML"></param>
        /// <returns></returns>
        public static T Deserialize<T>(string strXML) where T : class
        {
            try
            {
                using (StringReader sr = new StringReader(strXML))
                {
                    XmlSerializer xmldes = new XmlSerializer(typeof(T));
                    // Bad XML or a root that does not match T is caught and gives null, so null is
                    // also the failure result.
                    return xmldes.Deserialize(sr) as T;
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// 实体类 转 XML文件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string XmlSerialize<T>(T obj)
        {
            using (StringWriter sw = new StringWriter())
            {
                // obj.GetType() serializes the runtime type, so an object of a derived class keeps
                // its own members; a null obj throws NullReferenceException.
                XmlSerializer serializer = new XmlSerializer(obj.GetType());
                serializer.Serialize(sw, obj);
                // A StringWriter keeps its text after Close, so ToString still returns the full
                // XML, whose declaration names utf-16.
                sw.Close();
                return sw.ToString();
            }
        }
    }
}
