// Stand-in for every web service the program calls (version server, business and CA service,
// pay services, seal service). The program reaches it through http_proxy, so each request holds
// the full URL it was sent to; a handler is found by the URL's path (case-insensitive) and may
// look at the host. Answers are computed from the request, the state kept in memory and the
// fixed data in data.json.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public class Req
    {
        public string Host;
        public string Path;            // without the leading '/', e.g. "APP/AddYw"
        public NameValueCollection Query;
        public string ContentType;
        public byte[] Body;
        public Dictionary<string, string> RawForm = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string BodyText { get { return Encoding.UTF8.GetString(Body ?? new byte[0]); } }
        // A form value as sent, split on the first '=' and not decoded (the CA's callers send values unencoded).
        public string Raw(string name) { string v; return RawForm.TryGetValue(name, out v) ? v : (Query[name] ?? ""); }
        // A form value URL-decoded as a form post reads it ('+' is a space, "%2B" is '+').
        public string Form(string name) { return HttpUtility.UrlDecode(Raw(name)); }
    }

    public class Reply
    {
        public int Status = 200;
        public string ContentType = "text/plain; charset=utf-8";
        public byte[] Bytes;
        public static Reply Text(string s) { return new Reply { Bytes = Encoding.UTF8.GetBytes(s ?? "") }; }
        public static Reply Data(byte[] b, string type) { return new Reply { Bytes = b, ContentType = type }; }
    }

    public class CertRecord
    {
        public string Serial;          // upper-case hex
        public string Subject;
        public string CusName;
        public string IdType;          // the type char of the subject
        public string IdNo;
        public DateTime NotBefore;
        public DateTime NotAfter;
        public string Xmid;
        public string Status = "4";
        public string KeyNo;
        public string Pem;
    }

    public static partial class Server
    {
        public static readonly object Lock = new object();
        public static JObject Data;
        public static string Home;     // folder of data.json and the CA's files
        public static readonly Dictionary<string, CertRecord> Certs = new Dictionary<string, CertRecord>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, Func<Req, Reply>> Routes = new Dictionary<string, Func<Req, Reply>>(StringComparer.OrdinalIgnoreCase);
        static int nextId = 1000;

        public static string NewId(string prefix) { return prefix + Interlocked.Increment(ref nextId); }

        public static void Route(string path, Func<Req, Reply> handler) { Routes[path.Trim('/')] = handler; }

        // <Response><Head><Code/><Message/></Head><Body/></Response>; data goes in as Base64 of UTF-8 JSON.
        public static Reply Ok(object data, string message = "成功")
        {
            string body = data == null ? "" : Convert.ToBase64String(Encoding.UTF8.GetBytes(data as string ?? JsonConvert.SerializeObject(data)));
            return Reply.Text(ResponseXml("2000", message, body));
        }
        public static Reply Fail(string message, string code = "4000") { return Reply.Text(ResponseXml(code, message, "")); }
        public static string ResponseXml(string code, string message, string bodyXml)
        {
            return "<Response><Head><Code>" + code + "</Code><Message>" + SecurityElementEscape(message) + "</Message></Head><Body>" + bodyXml + "</Body></Response>";
        }
        public static string SecurityElementEscape(string s) { return System.Security.SecurityElement.Escape(s ?? ""); }

        public static JObject Project(string xmid)
        {
            foreach (JObject p in Data["projects"]) if ((string)p["xmid"] == xmid) return p;
            return null;
        }

        public static int Main(string[] args)
        {
            Home = Path.GetDirectoryName(typeof(Server).Assembly.Location);
            Data = JObject.Parse(File.ReadAllText(Path.Combine(Home, "data.json"), Encoding.UTF8));
            int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
            RegisterCore();
            RegisterOrders();
            RegisterSeal();
            var listener = new HttpListener();
            // "*" so that proxied requests for any host name are taken; requests from elsewhere are refused below.
            listener.Prefixes.Add("http://*:" + port + "/");
            listener.Start();
            Console.WriteLine("listening on " + port);
            while (true)
            {
                var ctx = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        // Each partial part registers its routes (and makes what it needs at start) in one of these.
        static partial void RegisterCore();    // version, base lists, the CA, the stand-in key
        static partial void RegisterOrders();  // orders, projects and products, pay, invoices, uploads, back office
        static partial void RegisterSeal();    // the seal service

        static void Handle(HttpListenerContext ctx)
        {
            Reply reply;
            try
            {
                if (!IPAddress.IsLoopback(ctx.Request.RemoteEndPoint.Address))
                    reply = new Reply { Status = 403, Bytes = new byte[0] };
                else
                    reply = Dispatch(Parse(ctx.Request));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                reply = new Reply { Status = 500, Bytes = Encoding.UTF8.GetBytes(ex.Message) };
            }
            try
            {
                ctx.Response.StatusCode = reply.Status;
                ctx.Response.ContentType = reply.ContentType;
                ctx.Response.ContentLength64 = reply.Bytes.Length;
                ctx.Response.OutputStream.Write(reply.Bytes, 0, reply.Bytes.Length);
                ctx.Response.Close();
            }
            catch (Exception ex) { Console.WriteLine(ex.Message); }
        }

        static Req Parse(HttpListenerRequest r)
        {
            string raw = r.RawUrl;
            Uri uri = raw.StartsWith("http", StringComparison.OrdinalIgnoreCase) ? new Uri(raw) : new Uri("http://" + r.Headers["Host"] + raw);
            var req = new Req { Host = uri.Host, Path = Uri.UnescapeDataString(uri.AbsolutePath).Trim('/'), Query = HttpUtility.ParseQueryString(uri.Query), ContentType = r.ContentType ?? "" };
            using (var ms = new MemoryStream()) { r.InputStream.CopyTo(ms); req.Body = ms.ToArray(); }
            if (req.ContentType.StartsWith("application/x-www-form-urlencoded"))
                foreach (string pair in req.BodyText.Split('&'))
                {
                    int i = pair.IndexOf('=');
                    if (i > 0) req.RawForm[pair.Substring(0, i)] = pair.Substring(i + 1);
                }
            Console.WriteLine(r.HttpMethod + " " + req.Host + "/" + req.Path);
            return req;
        }

        static Reply Dispatch(Req req)
        {
            Func<Req, Reply> h;
            if (Routes.TryGetValue(req.Path, out h)) return h(req);
            // Paths with a variable last part (e.g. WxPic/<name>) are registered as "WxPic/*".
            int slash = req.Path.LastIndexOf('/');
            if (slash > 0 && Routes.TryGetValue(req.Path.Substring(0, slash) + "/*", out h)) return h(req);
            // Paths that end in a fixed file name whatever the folder (the seal service) are registered as "*/<name>".
            if (slash > 0 && Routes.TryGetValue("*/" + req.Path.Substring(slash + 1), out h)) return h(req);
            return new Reply { Status = 404, Bytes = Encoding.UTF8.GetBytes("no route for " + req.Path) };
        }
    }
}
