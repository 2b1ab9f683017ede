// 替身：签章组件 XSSealProvideSDKLib 的 XSSealOperatorClass（读取 U 盾上的签章信息，申请新发与
// 变更签章、发票，把签章写入 U 盾）。seal.xml 的读写与对签章服务的提交继承自
// XSSealComLib.SealOperatorClass 的替身（那里写明了 seal.xml 的布局和提交的格式）。
using System;
using System.Xml;
using XSSealComLib;

namespace XSSealProvideSDKLib
{
    public class XSSealOperatorClass : SealOperatorClass
    {
        /// <summary>
        /// 锁内的签章信息：seal.xml 的 Base64（GBK），锁内没有签章信息时为 ""
        /// </summary>
        public string XS_API_GetSealInfo(int type)
        {
            XmlDocument doc = ReadSealXml();
            return doc == null ? "" : Convert.ToBase64String(Gbk.GetBytes(doc.DocumentElement.OuterXml));
        }

        /// <summary>
        /// 申请新发签章，返回服务的应答（Base64 的 GBK XML），失败为 ""
        /// </summary>
        public string XS_API_ApplyUniqueCode(string request)
        {
            return Apply("apply", request);
        }

        /// <summary>
        /// 申请变更签章，返回服务的应答（Base64 的 GBK XML），失败为 ""
        /// </summary>
        public string XS_API_ApplyBianGeng(string request)
        {
            return Apply("change", request);
        }

        /// <summary>
        /// 按申请应答中的业务号取回业务，把签章写入 U 盾
        /// </summary>
        public bool XS_API_WriteSealInfos(string reply)
        {
            try
            {
                var doc = new XmlDocument();
                doc.LoadXml(Gbk.GetString(Convert.FromBase64String(reply)));
                XmlNode id = doc.SelectSingleNode("business/businessid");
                return id != null && WriteBusiness(id.InnerText);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
