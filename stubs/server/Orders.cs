// Stand-in for the business service's order part (APP/*, DeferNew/*, FaPiao/*, FJ/UpLoadFile, WxPic/*),
// for the two pay services (a project's own at its payurl, keyed by ywid; the central one at NewPayUrl,
// keyed by billNo) and for the back office (Stub/* calls, made only by tests and tries: mark a bill
// paid, approve a seal change with its new seal images, open a name change for a key).
// Orders, bills, invoices and uploads are kept in memory; projects and products come from data.json,
// a certificate's project and status from Server.Certs.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public class Bill
    {
        public string BillNo;          // empty for a project's own bill (that one is keyed by ywid)
        public string Ywid;
        public decimal Je;
        public bool Paid;              // only Stub/PayBill sets it
    }

    public static partial class Server
    {
        // Orders by ywid: the fields the forms post in jsonYw, and fp (invoice rows from jsonFp),
        // fj (attachments from jsonFj), seals (new seal images), businessid, qzstate (seal state),
        // approved, createtime. Other parts may read an order by the ywid a request carries.
        public static readonly Dictionary<string, JObject> Orders = new Dictionary<string, JObject>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, Bill> Bills = new Dictionary<string, Bill>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, byte[]> Uploads = new Dictionary<string, byte[]>();

        // Business types (ValnoNo.Helper.BusinessType) of the orders a key can open.
        const int 变更名称 = 4, 变更签章 = 5;
        const string YwlxSeal = "3401B";   // seal change, as SealForm posts it
        const string YwlxName = "3204";    // name change, opened by the back office

        static partial void RegisterOrders()
        {
            Route("APP/AddYw", AddYw);
            Route("APP/UpdateYw", UpdateYw);
            Route("APP/AddSealYw", AddSealYw);
            Route("APP/GetYwById", GetYwById);
            Route("APP/GetXmById", GetXmById);
            Route("APP/GetSealsByYwId", GetSealsByYwId);
            Route("APP/GetYwList", GetYwList);
            Route("DeferNew/GetXmBySerialNumber", GetXmBySerialNumber);
            Route("DeferNew/GetCp", GetCp);
            Route("DeferNew/GetYqInfo", GetYqInfo);
            Route("DeferNew/UpdateCfca", UpdateCfca);
            Route("DeferNew/UpdateSeal", UpdateSeal);
            Route("DeferNew/AddSeal", AddSeal);
            Route("FaPiao/UpdateSealFp", UpdateSealFp);
            Route("FaPiao/GetFpNewByYwid", GetFpNewByYwid);
            Route("FaPiao/SendCFCAFp", SendCFCAFp);
            Route("FaPiao/GetFpInfo", GetFpInfo);
            Route("FJ/UpLoadFile", UpLoadFile);
            Route("WxPic/*", WxPic);
            Route("DeferNew/CreatePay", CreatePay);
            Route("DeferNew/VirtualPayVer", VirtualPayVer);
            Route("appyw/createPay", CreatePayCentral);
            Route("appyw/virtualPayVer", VirtualPayVerCentral);
            Route("Stub/PayBill", StubPayBill);
            Route("Stub/ApproveSealYw", StubApproveSealYw);
            Route("Stub/OpenNameYw", StubOpenNameYw);
        }

        static string Val(JToken t) { return t == null || t.Type == JTokenType.Null ? "" : t.ToString(); }
        static JToken JsonOf(string s)
        {
            try { return string.IsNullOrWhiteSpace(s) ? null : JToken.Parse(s); } catch { return null; }
        }
        static string Utf8OfBase64(string s)
        {
            try { return Encoding.UTF8.GetString(Convert.FromBase64String(s)); } catch { return ""; }
        }
        static string NowText() { return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); }

        public static JObject FindOrder(string ywid)
        {
            JObject o;
            return Orders.TryGetValue(ywid ?? "", out o) ? o : null;
        }

        static JObject ProductBy(string key, string value)
        {
            foreach (JObject p in Data["products"]) if (Val(p[key]) == value) return p;
            return null;
        }

        static bool IsPaid(string ywid) { return Bills.Values.Any(b => b.Ywid == ywid && b.Paid); }

        // ---- orders ----

        // jsonYw=<order>&jsonFp=<invoice rows>&jsonFj=<attachments>; a second post for a ywid updates it.
        static Reply AddYw(Req req)
        {
            var yw = JsonOf(req.Form("jsonYw")) as JObject;
            if (yw == null || Val(yw["ywid"]) == "") return Fail("业务信息为空");
            lock (Lock)
            {
                string ywid = Val(yw["ywid"]);
                JObject o = FindOrder(ywid);
                if (o == null)
                {
                    o = new JObject { ["createtime"] = NowText(), ["qzstate"] = "0" };
                    Orders[ywid] = o;
                }
                o.Merge(yw);
                var fp = JsonOf(req.Form("jsonFp")) as JArray;
                if (fp != null) o["fp"] = fp;
                var fj = JsonOf(req.Form("jsonFj")) as JArray;
                if (fj != null) o["fj"] = fj;
                return Ok(new JObject { ["ywid"] = ywid }, "业务提交成功");
            }
        }

        // ywid, msg, state: the outcome of a certificate step.
        static Reply UpdateYw(Req req)
        {
            lock (Lock)
            {
                JObject o = FindOrder(req.Form("ywid"));
                if (o == null) return Fail("业务不存在");
                o["state"] = req.Form("state");
                o["msg"] = req.Form("msg");
                return Ok(null, "更新成功");
            }
        }

        // jsonSeal=<MSealInfo>&jsonSealLog=<{ywid,sealinfo}>: the seal part of an order (state 30 submitted, 4 written).
        static Reply AddSealYw(Req req)
        {
            var seal = JsonOf(req.Form("jsonSeal")) as JObject;
            if (seal == null) return Fail("签章信息为空");
            lock (Lock)
            {
                JObject o = FindOrder(Val(seal["ywid"]));
                if (o == null) return Fail("业务不存在");
                o["qzstate"] = Val(seal["state"]);
                if (Val(seal["businessid"]) != "") o["businessid"] = Val(seal["businessid"]);
                var log = JsonOf(req.Form("jsonSealLog")) as JObject;
                if (log != null) o["sealinfo"] = Val(log["sealinfo"]);
                return Ok(null, "签章业务保存成功");
            }
        }

        // ywid → the order's fields the forms read, and fj, the attachments it was stored with.
        static Reply GetYwById(Req req)
        {
            lock (Lock)
            {
                JObject o = FindOrder(req.Form("ywid"));
                if (o == null) return Fail("业务不存在");
                var yw = new JObject();
                foreach (string k in new[] { "ywid", "keyno", "oldno", "xmid", "templateid", "cusname", "oldcusname", "jbr", "lxfs", "je", "caje", "sealje", "needfp", "email" })
                    yw[k] = Val(o[k]);
                yw["fj"] = o["fj"] ?? new JArray();
                return Ok(yw);
            }
        }

        // ywid → [{lx, sealdata}] the back office attached.
        static Reply GetSealsByYwId(Req req)
        {
            lock (Lock)
            {
                JObject o = FindOrder(req.Form("ywid"));
                if (o == null) return Fail("业务不存在");
                return Ok(o["seals"] ?? new JArray());
            }
        }

        // keyno → the key's orders that can be opened: approved seal changes not yet written, name changes not yet done.
        static Reply GetYwList(Req req)
        {
            string keyno = req.Form("keyno");
            if (keyno == "") return Fail("锁号为空");
            lock (Lock)
            {
                var list = new JArray();
                foreach (JObject o in Orders.Values.Where(x => Val(x["keyno"]).Equals(keyno, StringComparison.OrdinalIgnoreCase)).OrderBy(x => Val(x["createtime"])))
                {
                    int ywlx = 0;
                    if (Val(o["ywlx"]) == YwlxSeal && Val(o["approved"]) == "1" && Val(o["qzstate"]) != "4") ywlx = 变更签章;
                    else if (Val(o["ywlx"]) == YwlxName && Val(o["state"]) != "4") ywlx = 变更名称;
                    if (ywlx == 0) continue;
                    list.Add(new JObject { ["ywid"] = Val(o["ywid"]), ["ywlx"] = ywlx, ["cusname"] = Val(o["cusname"]), ["ywstate"] = "待办理", ["createtime"] = Val(o["createtime"]) });
                }
                return Ok(list);
            }
        }

        // ---- projects and products ----

        static JObject XmCopy(JObject p)
        {
            var xm = new JObject();
            foreach (string k in new[] { "xmid", "xmname", "xsfid", "payurl", "paytype", "fp", "wxpic", "templateid" }) xm[k] = Val(p[k]);
            return xm;
        }

        static Reply GetXmById(Req req)
        {
            JObject p = Project(req.Form("xmid"));
            if (p == null) return Fail("项目不存在");
            return Ok(XmCopy(p));
        }

        // serialnumber → the certificate's project with its templateid, and certstatus.
        static Reply GetXmBySerialNumber(Req req)
        {
            CertRecord c;
            lock (Lock)
                if (!Certs.TryGetValue(req.Form("serialnumber"), out c)) return Fail("未查询到该证书信息");
            JObject p = Project(c.Xmid);
            if (p == null) return Fail("未查询到该证书所属项目");
            JObject xm = XmCopy(p);
            xm["certstatus"] = c.Status;
            return Ok(xm);
        }

        // serialnumber, cusname, templateid, sealinfo → cpid and prices per year (je1..3, sealper1..3;
        // no seal on the key, no seal price).
        static Reply GetCp(Req req)
        {
            lock (Lock)
                if (!Certs.ContainsKey(req.Form("serialnumber"))) return Fail("未查询到该证书信息");
            JObject p = req.Form("templateid") == "" ? null : ProductBy("templateid", req.Form("templateid"));
            if (p == null) return Fail("未查询到该证书的产品信息");
            bool seal = req.Form("sealinfo") != "";
            var cp = new JObject { ["cpid"] = Val(p["cpid"]), ["cpname"] = Val(p["cpname"]) };
            for (int y = 1; y <= 3; y++)
            {
                cp["je" + y] = (int)p["je" + y];
                cp["sealper" + y] = seal ? (int)p["sealper" + y] : 0;
            }
            return Ok(cp);
        }

        // ---- the renewal tool (RenewForm) and seal renewals ----

        // ywid → the order as plain JSON.
        static Reply GetYqInfo(Req req)
        {
            lock (Lock)
            {
                JObject o = FindOrder(req.Form("ywid"));
                if (o == null) return Reply.Text("");
                JObject p = Project(Val(o["xmid"]));
                JObject cp = ProductBy("cpid", Val(o["cpid"]));
                var yq = new JObject
                {
                    ["xmname"] = p == null ? "" : Val(p["xmname"]),
                    ["cpname"] = cp == null ? "" : Val(cp["cpname"]),
                    ["intime"] = Val(o["createtime"]),
                };
                foreach (string k in new[] { "cusname", "zjhm", "templateid", "oldno", "newno", "period", "je", "state", "qzstate", "needfp", "email", "keyno", "kpres" })
                    yq[k] = Val(o[k]);
                return Reply.Text(yq.ToString(Formatting.None));
            }
        }

        // ywid: the tool starts the certificate again (state 20 until UpdateYw reports).
        static Reply UpdateCfca(Req req)
        {
            lock (Lock)
            {
                JObject o = FindOrder(req.Form("ywid"));
                if (o == null) return Fail("业务不存在");
                o["state"] = "20";
                return Ok(null, "更新成功");
            }
        }

        // ywid, sealres, projectname (the key's seal info): a seal renewal that did not get as far as AddSeal.
        static Reply UpdateSeal(Req req)
        {
            lock (Lock)
            {
                JObject o = FindOrder(req.Form("ywid"));
                if (o == null) return Fail("业务不存在");
                o["qzstate"] = req.Form("sealres") == "true" ? "4" : "1";
                o["sealinfo"] = req.Form("projectname");
                return Ok(null, "更新成功");
            }
        }

        // jsonSeal=Base64 of the seal renewal record (state 0/1/3/4, businessid, kpres, sealinfo).
        static Reply AddSeal(Req req)
        {
            var seal = JsonOf(Utf8OfBase64(req.Form("jsonSeal"))) as JObject;
            if (seal == null) return Fail("签章信息为空");
            lock (Lock)
            {
                JObject o = FindOrder(Val(seal["ywid"]));
                if (o == null) return Fail("业务不存在");
                o["qzstate"] = Val(seal["state"]);
                foreach (string k in new[] { "businessid", "kpres", "sealinfo" })
                    if (Val(seal[k]) != "") o[k] = Val(seal[k]);
                return Ok(null, "签章业务保存成功");
            }
        }

        // ---- invoices (rows from jsonFp: isxs 1 the seal part, 3 the certificate part) ----

        static JObject FpRow(JObject o, JObject row, bool lower)
        {
            var r = new JObject();
            foreach (var kv in row) r[lower ? kv.Key.ToLower() : kv.Key.ToUpper()] = Val(kv.Value);
            foreach (string k in new[] { "GMF_SJH", "BUSINESSID" })
                if (r[lower ? k.ToLower() : k] == null) r[lower ? k.ToLower() : k] = k == "BUSINESSID" ? Val(o["businessid"]) : "";
            return r;
        }

        static IEnumerable<JObject> FpRows(JObject o) { return (o["fp"] as JArray ?? new JArray()).OfType<JObject>(); }

        // jsonSeal=Base64 of {kpres, ywid}: the seal invoice was applied for.
        static Reply UpdateSealFp(Req req)
        {
            var fp = JsonOf(Utf8OfBase64(req.Form("jsonSeal"))) as JObject;
            if (fp == null) return Fail("发票信息为空");
            lock (Lock)
            {
                JObject o = FindOrder(Val(fp["ywid"]));
                if (o == null) return Fail("业务不存在");
                foreach (JObject row in FpRows(o).Where(r => Val(r["isxs"]) == "1")) row["kpres"] = Val(fp["kpres"]);
                return Ok(null, "更新成功");
            }
        }

        // ywid → plain JSON list of the order's invoice rows, upper-case keys, with BUSINESSID.
        static Reply GetFpNewByYwid(Req req)
        {
            lock (Lock)
            {
                JObject o = FindOrder(req.Form("ywid"));
                if (o == null) return Reply.Text("");
                return Reply.Text(new JArray(FpRows(o).Select(r => FpRow(o, r, false))).ToString(Formatting.None));
            }
        }

        // ywid, isxs → plain JSON of that invoice row (keyLower=1 lower-case keys), "" when there is none.
        static Reply GetFpInfo(Req req)
        {
            lock (Lock)
            {
                JObject o = FindOrder(req.Form("ywid"));
                JObject row = o == null ? null : FpRows(o).FirstOrDefault(r => Val(r["isxs"]) == req.Form("isxs"));
                if (row == null) return Reply.Text("");
                return Reply.Text(FpRow(o, row, req.Form("keyLower") == "1").ToString(Formatting.None));
            }
        }

        // ywid, isxs: the certificate invoice is to be issued (without isxs: the certificate rows).
        static Reply SendCFCAFp(Req req)
        {
            lock (Lock)
            {
                JObject o = FindOrder(req.Form("ywid"));
                if (o == null) return Fail("业务不存在");
                string isxs = req.Form("isxs");
                var rows = FpRows(o).Where(r => isxs == "" ? Val(r["isxs"]) != "1" : Val(r["isxs"]) == isxs).ToList();
                if (rows.Count == 0) return Fail("没有发票信息");
                foreach (JObject row in rows) row["kpstate"] = "1";
                return Ok(null, "发票已提交");
            }
        }

        // ---- uploads and pictures ----

        // ?name=&ywid=&lx= with a multipart file (an empty one is no file) → {"code":"0","message":..,"data":{"filetype":lx,"fileid",..}}
        static Reply UpLoadFile(Req req)
        {
            string fileName;
            byte[] data;
            if (!ReadUpload(req, out fileName, out data) || data.Length == 0)
                return Reply.Text(JsonConvert.SerializeObject(new { code = "1", message = "没有上传文件", data = (object)null }));
            string fileid = NewId("FJ");
            lock (Lock) Uploads[fileid] = data;
            var info = new JObject { ["filetype"] = req.Query["lx"] ?? "", ["fileid"] = fileid, ["filename"] = fileName, ["filesize"] = data.Length, ["ywid"] = req.Query["ywid"] ?? "" };
            return Reply.Text(new JObject { ["code"] = "0", ["message"] = "上传成功", ["data"] = info }.ToString(Formatting.None));
        }

        // The first part of a multipart/form-data body.
        static bool ReadUpload(Req req, out string fileName, out byte[] data)
        {
            fileName = "";
            data = null;
            Match b = Regex.Match(req.ContentType, "boundary=\"?([^\";]+)");
            if (!b.Success) return false;
            Encoding latin = Encoding.GetEncoding(28591);   // one char per byte, so indexes match the body
            string text = latin.GetString(req.Body);
            string boundary = "--" + b.Groups[1].Value;
            int start = text.IndexOf(boundary);
            int headEnd = start < 0 ? -1 : text.IndexOf("\r\n\r\n", start);
            int end = headEnd < 0 ? -1 : text.IndexOf("\r\n" + boundary, headEnd + 4);
            if (end < 0) return false;
            Match f = Regex.Match(text.Substring(start, headEnd - start), "filename=\"([^\"]*)\"");
            if (!f.Success) return false;
            fileName = Encoding.UTF8.GetString(latin.GetBytes(f.Groups[1].Value));
            data = new byte[end - headEnd - 4];
            Array.Copy(req.Body, headEnd + 4, data, 0, data.Length);
            return true;
        }

        // WxPic/<name>: the customer-service picture a project names (wxpic), drawn as a PNG.
        static Reply WxPic(Req req)
        {
            string name = req.Path.Substring(req.Path.LastIndexOf('/') + 1);
            JObject p = Data["projects"].OfType<JObject>().FirstOrDefault(x => Val(x["wxpic"]) == name);
            if (p == null) return new Reply { Status = 404, Bytes = new byte[0] };
            using (var bmp = new Bitmap(240, 240))
            using (var g = Graphics.FromImage(bmp))
            using (var font = new Font(FontFamily.GenericSansSerif, 12))
            using (var ms = new MemoryStream())
            {
                g.Clear(Color.White);
                g.DrawRectangle(Pens.Black, 0, 0, 239, 239);
                g.DrawString(Val(p["xmname"]) + "\n" + name, font, Brushes.Black, new RectangleF(10, 100, 220, 60));
                bmp.Save(ms, ImageFormat.Png);
                return Reply.Data(ms.ToArray(), "image/png");
            }
        }

        // ---- pay ----

        static decimal OrderJe(JObject o)
        {
            decimal je;
            return decimal.TryParse(Val(o["je"]), out je) ? je : 0m;
        }

        // A project's own pay service: ywid → a bill keyed by ywid and the text for its QR code.
        static Reply CreatePay(Req req)
        {
            lock (Lock)
            {
                string ywid = req.Form("ywid");
                JObject o = FindOrder(ywid);
                if (o == null) return Fail("业务不存在");
                if (OrderJe(o) <= 0) return Fail("业务金额为0，无需支付");
                Bill bill;
                if (!Bills.TryGetValue(ywid, out bill))
                    Bills[ywid] = bill = new Bill { BillNo = "", Ywid = ywid, Je = OrderJe(o) };
                string codeurl = "http://" + req.Host + "/DeferNew/WxPay?ywid=" + ywid + "&je=" + bill.Je;
                return Ok(new JObject { ["ywid"] = ywid, ["je"] = bill.Je.ToString("0.##"), ["codeurl"] = codeurl }, "账单创建成功");
            }
        }

        // ywid → "true" when its bill is paid, else "false".
        static Reply VirtualPayVer(Req req)
        {
            lock (Lock)
            {
                Bill bill;
                bool paid = Bills.TryGetValue(req.Form("ywid"), out bill) && bill.BillNo == "" && bill.Paid;
                return Reply.Text(paid ? "true" : "false");
            }
        }

        // The central pay service: ywid, xmid → a new billNo and the text for its QR code.
        static Reply CreatePayCentral(Req req)
        {
            lock (Lock)
            {
                string ywid = req.Form("ywid");
                JObject o = FindOrder(ywid);
                if (o == null) return Fail("业务不存在");
                if (OrderJe(o) <= 0) return Fail("业务金额为0，无需支付");
                string billNo = NewId("PAY" + DateTime.Now.ToString("yyyyMMdd"));
                var bill = Bills[billNo] = new Bill { BillNo = billNo, Ywid = ywid, Je = OrderJe(o) };
                string codeurl = "http://" + req.Host + "/appyw/scanPay?billNo=" + billNo + "&je=" + bill.Je;
                return Ok(new JObject { ["billNo"] = billNo, ["ywid"] = ywid, ["je"] = bill.Je.ToString("0.##"), ["codeurl"] = codeurl }, "账单创建成功");
            }
        }

        // billNo → "1" when paid, else "0".
        static Reply VirtualPayVerCentral(Req req)
        {
            lock (Lock)
            {
                Bill bill;
                bool paid = Bills.TryGetValue(req.Form("billNo"), out bill) && bill.BillNo != "" && bill.Paid;
                return Reply.Text(paid ? "1" : "0");
            }
        }

        // ---- back office (stand-in only) ----

        // billNo, or ywid (every bill of that order) → paid.
        static Reply StubPayBill(Req req)
        {
            lock (Lock)
            {
                string billNo = req.Form("billNo"), ywid = req.Form("ywid");
                var bills = Bills.Values.Where(b => billNo != "" ? b.BillNo == billNo : ywid != "" && b.Ywid == ywid).ToList();
                if (bills.Count == 0) return Fail("账单不存在");
                foreach (Bill b in bills) b.Paid = true;
                return Ok(null, "已支付");
            }
        }

        // Base64 images seal1 (公章), seal2 (印鉴), seal3 (签名) → [{lx, sealdata}], or null when one is not Base64.
        static JArray SealImages(Req req)
        {
            var seals = new JArray();
            for (int lx = 1; lx <= 3; lx++)
            {
                string data = req.Form("seal" + lx);
                if (data == "") continue;
                try { Convert.FromBase64String(data); } catch { return null; }
                seals.Add(new JObject { ["lx"] = lx.ToString(), ["sealdata"] = data });
            }
            return seals;
        }

        // ywid, seal1..seal3: approve a paid seal change and attach its new seal images.
        static Reply StubApproveSealYw(Req req)
        {
            JArray seals = SealImages(req);
            if (seals == null || seals.Count == 0) return Fail("印章图片不对");
            lock (Lock)
            {
                string ywid = req.Form("ywid");
                JObject o = FindOrder(ywid);
                if (o == null) return Fail("业务不存在");
                if (Val(o["ywlx"]) != YwlxSeal) return Fail("不是签章变更业务");
                if (OrderJe(o) > 0 && !IsPaid(ywid)) return Fail("业务未支付");
                o["seals"] = seals;
                o["approved"] = "1";
                return Ok(null, "审核通过");
            }
        }

        // serial (the key's certificate), cusname (the new name), keyno, jbr, lxfs, email, needfp, caje,
        // sealje, seal1..seal3 → a name change order for the key; answers {ywid}.
        static Reply StubOpenNameYw(Req req)
        {
            JArray seals = SealImages(req);
            if (seals == null) return Fail("印章图片不对");
            if (req.Form("cusname") == "") return Fail("新名称为空");
            lock (Lock)
            {
                CertRecord c;
                if (!Certs.TryGetValue(req.Form("serial"), out c)) return Fail("证书不存在");
                JObject p = Project(c.Xmid);
                if (p == null) return Fail("证书所属项目不存在");
                int caje, sealje;
                int.TryParse(req.Form("caje"), out caje);
                int.TryParse(req.Form("sealje"), out sealje);
                string ywid = Guid.NewGuid().ToString("N");
                string needfp = req.Form("needfp") == "1" ? "1" : "0";
                var o = new JObject
                {
                    ["ywid"] = ywid, ["ywlx"] = YwlxName, ["keyno"] = req.Form("keyno") != "" ? req.Form("keyno") : c.KeyNo ?? "",
                    ["oldno"] = c.Serial, ["xmid"] = c.Xmid, ["templateid"] = Val(p["templateid"]),
                    ["cusname"] = req.Form("cusname"), ["oldcusname"] = c.CusName, ["zjlx"] = c.IdType, ["zjhm"] = c.IdNo,
                    ["jbr"] = req.Form("jbr"), ["lxfs"] = req.Form("lxfs"), ["email"] = req.Form("email"), ["needfp"] = needfp,
                    ["caje"] = caje.ToString(), ["sealje"] = sealje.ToString(), ["je"] = (caje + sealje).ToString(),
                    ["state"] = "0", ["qzstate"] = "0", ["createtime"] = NowText(), ["seals"] = seals,
                };
                if (needfp == "1")
                {
                    var fp = new JArray();
                    foreach (var part in new[] { new { isxs = "3", xsfid = Val(p["xsfid"]), je = caje }, new { isxs = "1", xsfid = "", je = sealje } })
                        fp.Add(new JObject
                        {
                            ["ywid"] = ywid, ["XSFID"] = part.xsfid, ["GMF_MC"] = req.Form("cusname"), ["GMF_NSRSBH"] = "", ["GMF_DZYX"] = req.Form("email"),
                            ["GMF_DZDH"] = "", ["GMF_YHZH"] = "", ["JSHJ"] = part.je.ToString(), ["isxs"] = part.isxs, ["needfp"] = needfp, ["ywstate"] = "0",
                            ["source"] = Val(p["xmname"]),
                        });
                    o["fp"] = fp;
                }
                Orders[ywid] = o;
                return Ok(new JObject { ["ywid"] = ywid }, "业务已创建");
            }
        }
    }
}
