// Stand-in for the seal service at SealConfig.bstrUrl (…/XS_API_AddNewBussiness.ashx), which only
// the seal stand-ins (stubs/XSSealComLib, stubs/XSSealProvideSDKLib) talk to. Form posts:
//   action=renewal|apply|change|invoice, keysn=<seal serial on the key>, deadtime=<its deadline>,
//   data=<Base64 of the GBK <requestinfo> XML the program built>
//     → records a business and answers Base64 of GBK <business><businessid/><keysn/>…</business>
//   action=get, businessid=<id> → the same <business> XML, with deadtime and
//     <Seals><Seal><SealName/><SealType/><DeadTime/><SealData/></Seal>…</Seals>
// A renewal extends the deadline by validtime from the later of now and the key's deadline, a new
// seal runs validtime from now, a seal change keeps the key's deadline; a new seal or a change
// carries the request's seal images. An invoice must name a known business. Errors answer 400/404 with a text.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace StubServer
{
    public class SealBusiness
    {
        public string Id;
        public string Type;            // renewal | apply | change | invoice
        public string KeySn;
        public string DeadTime;
        public string SuccessTime;
        public Dictionary<string, string> Fields = new Dictionary<string, string>();
        public List<string[]> Seals = new List<string[]>();   // {name, data}
    }

    public static partial class Server
    {
        public static readonly Dictionary<string, SealBusiness> SealBusinesses = new Dictionary<string, SealBusiness>();
        static readonly Encoding SealGbk = Encoding.GetEncoding("gbk");

        static partial void RegisterSeal()
        {
            Route("*/XS_API_AddNewBussiness.ashx", SealService);
        }

        static Reply SealService(Req req)
        {
            string action = req.Form("action");
            SealBusiness b;
            lock (Lock)
            {
                if (action == "get")
                {
                    if (!SealBusinesses.TryGetValue(req.Form("businessid"), out b))
                        return new Reply { Status = 404, Bytes = Encoding.UTF8.GetBytes("unknown business") };
                    return SealBusinessReply(b);
                }
                var doc = new XmlDocument();
                doc.LoadXml(SealGbk.GetString(Convert.FromBase64String(req.Form("data"))));
                b = new SealBusiness { Type = action, KeySn = req.Form("keysn"), SuccessTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
                foreach (XmlNode n in doc.SelectNodes("requestinfo/*")) b.Fields[n.Name] = n.InnerText;
                string field;
                DateTime old;
                bool hasOld = DateTime.TryParse(req.Form("deadtime"), out old);
                switch (action)
                {
                    case "renewal":
                    case "apply":
                    case "change":
                        if (b.KeySn == "")
                            return new Reply { Status = 400, Bytes = Encoding.UTF8.GetBytes(action + " needs the key's serial") };
                        DateTime from = action == "renewal" && hasOld && old > DateTime.Now ? old : DateTime.Now;
                        b.DeadTime = (action == "change" && hasOld ? old : from.AddMonths(SealMonths(b.Fields))).ToString("yyyy-MM-dd HH:mm:ss");
                        // sealdata: "1-法定代表人公章,<base64>|2-…,<base64>"
                        if (b.Fields.TryGetValue("sealdata", out field))
                            foreach (string s in field.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                                b.Seals.Add(new[] { s.Split(',')[0], s.Substring(s.IndexOf(',') + 1) });
                        b.Fields.Remove("sealdata");
                        break;
                    case "invoice":
                        SealBusiness of;
                        if (!b.Fields.TryGetValue("businessid", out field) || !SealBusinesses.TryGetValue(field, out of))
                            return new Reply { Status = 404, Bytes = Encoding.UTF8.GetBytes("invoice for an unknown business") };
                        b.KeySn = of.KeySn;
                        b.Fields["invoicefor"] = field;
                        b.Fields.Remove("businessid");
                        break;
                    default:
                        return new Reply { Status = 400, Bytes = Encoding.UTF8.GetBytes("unknown action " + action) };
                }
                b.Id = NewId("SB");
                SealBusinesses[b.Id] = b;
            }
            return SealBusinessReply(b);
        }

        // validtime as the program sends it: "12月" (months) or "1年" (years).
        static int SealMonths(Dictionary<string, string> fields)
        {
            string v;
            Match m = Regex.Match(fields.TryGetValue("validtime", out v) ? v : "", @"(\d+)\s*(年?)");
            if (!m.Success) return 0;
            return int.Parse(m.Groups[1].Value) * (m.Groups[2].Value == "年" ? 12 : 1);
        }

        static readonly string[] SealRequestNames = { "customerType", "receivables" };
        static readonly string[] SealBusinessNames = { "customertype", "fee" };

        // Element names as the program's XS_API_Business reads them.
        static Reply SealBusinessReply(SealBusiness b)
        {
            var doc = new XmlDocument();
            XmlElement root = doc.CreateElement("business");
            doc.AppendChild(root);
            Action<string, string> add = (name, value) => root.AppendChild(doc.CreateElement(name)).InnerText = value ?? "";
            add("businessid", b.Id);
            add("keysn", b.KeySn);
            add("businesstype", b.Type);
            add("successtime", b.SuccessTime);
            add("deadtime", b.DeadTime);
            // the request's fields, under the names XS_API_Business gives them
            foreach (var f in b.Fields)
            {
                int i = Array.IndexOf(SealRequestNames, f.Key);
                add(i >= 0 ? SealBusinessNames[i] : f.Key.ToLower(), f.Value);
            }
            if (b.Seals.Count > 0)
            {
                XmlNode seals = root.AppendChild(doc.CreateElement("Seals"));
                foreach (string[] s in b.Seals)
                {
                    XmlNode seal = seals.AppendChild(doc.CreateElement("Seal"));
                    seal.AppendChild(doc.CreateElement("SealName")).InnerText = s[0];
                    seal.AppendChild(doc.CreateElement("SealType")).InnerText = s[0].Split('-')[0];
                    seal.AppendChild(doc.CreateElement("DeadTime")).InnerText = b.DeadTime ?? "";
                    seal.AppendChild(doc.CreateElement("SealData")).InnerText = s[1];
                }
            }
            return Reply.Text(Convert.ToBase64String(SealGbk.GetBytes(doc.OuterXml)));
        }
    }
}
