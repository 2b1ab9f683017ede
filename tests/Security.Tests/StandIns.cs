using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using ValnoNo;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Security.Tests
{
    /// <summary>
    /// Starts the stand-in server once for the tests, points every request of this process at it
    /// (as http_proxy does for the program) and makes stand-in keys.
    /// </summary>
    public sealed class StandIns : IDisposable
    {
        public static readonly string Root = FindRoot();
        public readonly int Port;
        readonly Process server;

        public StandIns()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            Port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            server = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Root, "stubs/server/bin/Debug/net48/StubServer.exe") + "\" " + Port)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            server.OutputDataReceived += (s, e) => { };
            server.BeginOutputReadLine();
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", Port);
            for (int i = 0; i < 100; i++)
            {
                try { Call("Stub/Nothing", ""); break; } catch (WebException ex) when (ex.Response != null) { break; } catch (WebException) { Thread.Sleep(200); }
            }
            Program.lisCsp.Clear();
            Program.lisCsp.Add("HSIC SKF CSP For HD Provider");
            // A registry of the tests' own, with no driver installed
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "registry-" + Guid.NewGuid().ToString("N")));
        }

        static string FindRoot()
        {
            string d = Path.GetDirectoryName(new Uri(typeof(StandIns).Assembly.CodeBase).LocalPath);
            while (!File.Exists(Path.Combine(d, "Security.sln"))) d = Path.GetDirectoryName(d);
            return d;
        }

        /// <summary>A form post to the stand-in server, as the program's ReqHelper makes it.</summary>
        public string Call(string path, string form)
        {
            using (var wc = new WebClient { Encoding = Encoding.UTF8 })
            {
                wc.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                return wc.UploadString("http://stub.example/" + path, form);
            }
        }

        /// <summary>The Body of a 2000 answer, decoded; throws with the message otherwise.</summary>
        public JToken Ok(string path, params string[] fields)
        {
            string reply = Call(path, string.Join("&", fields.Select(f => f.Substring(0, f.IndexOf('=') + 1) + Uri.EscapeDataString(f.Substring(f.IndexOf('=') + 1)))));
            Assert.True(ValnoNo.Helper.XmlHelper.GetXmlNodeText(reply, "Response/Head/Code") == "2000", reply);
            string body = ValnoNo.Helper.XmlHelper.GetXmlNodeText(reply, "Response/Body");
            return body == "" ? null : JToken.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(body)));
        }

        /// <summary>Makes a stand-in key in a new folder and inserts it (UKEY_DIR).</summary>
        public string InsertKey(params string[] fields)
        {
            string dir = Path.Combine(Path.GetTempPath(), "ukey-" + Guid.NewGuid().ToString("N"));
            var all = new List<string> { "dir=" + dir, "name=测试科技有限公司", "idtype=N", "idno=91320000000000001X", "xmid=1001" };
            foreach (var f in fields)
            {
                all.RemoveAll(a => a.StartsWith(f.Substring(0, f.IndexOf('=') + 1)));
                all.Add(f);
            }
            Ok("Stub/MakeUkey", all.ToArray());
            Environment.SetEnvironmentVariable("UKEY_DIR", dir);
            return dir;
        }

        /// <summary>The inserted key's certificates as OneCertHelper.GetCertList reads them (also sets Program.ContainerNames).</summary>
        public static string CertList(List<ValnoNo.Helper.CertificateModel> list)
        {
            Type type = typeof(Program).Assembly.GetType("certreqLib.CertificateCollectionX");
            object cc = Activator.CreateInstance(type);
            type.GetMethod("Load").Invoke(cc, null);
            return (string)typeof(ValnoNo.Helper.OneCertHelper).GetMethod("GetCertList").Invoke(null, new object[] { cc, list });
        }

        /// <summary>The key's signing certificate, as 业务办理 (UC_Ywbl) picks it.</summary>
        public static ValnoNo.Helper.CertificateModel SignCert()
        {
            var list = new List<ValnoNo.Helper.CertificateModel>();
            CertList(list);
            return list.Single(c => c.Usage == "签名");
        }

        public void Dispose()
        {
            try { server.Kill(); } catch (Exception) { }
        }
    }

    [CollectionDefinition("stand-ins")]
    public class StandInsCollection : ICollectionFixture<StandIns> { }

    /// <summary>Runs form code on a UI thread of its own and answers the message boxes it shows.</summary>
    public static class Ui
    {
        // One UI thread for all tests: Mono's WinForms marshals BackgroundWorker completions to the
        // thread that made the first sync context.
        static readonly System.Collections.Concurrent.BlockingCollection<Action> work = new System.Collections.Concurrent.BlockingCollection<Action>();
        // What starting the thread's sync context threw: every test that waits on the thread fails with it.
        static Exception startError;

        static Ui()
        {
            var t = new Thread(() =>
            {
                try { SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext()); } catch (Exception ex) { startError = ex; }
                foreach (var a in work.GetConsumingEnumerable()) a();
            }) { IsBackground = true };
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
        }

        // The answering timers of the running test; stopped when it ends.
        static readonly List<System.Windows.Forms.Timer> timers = new List<System.Windows.Forms.Timer>();

        public static void Run(Action body)
        {
            Exception error = null;
            var done = new ManualResetEventSlim();
            work.Add(() =>
            {
                // Whatever throws here, the body or the cleanup after it, fails the test and leaves
                // the thread running for the next one (an exception leaving it would end the thread).
                try
                {
                    if (startError != null) throw new Exception("the UI thread's sync context did not start", startError);
                    try { body(); } catch (Exception ex) { error = ex; }
                    foreach (var t in timers) t.Dispose();
                    timers.Clear();
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
                    // A quit left by Application.Exit (UpdateForm) ends the next message loop at once:
                    // spend it on a loop of our own.
                    var drain = new Form { ShowInTaskbar = false };
                    var timer = new System.Windows.Forms.Timer { Interval = 50 };
                    timer.Tick += (a, b) => { timer.Stop(); drain.Close(); };
                    timer.Start();
                    Application.Run(drain);
                }
                catch (Exception ex) { error = error == null ? ex : new AggregateException(error, ex); }
                finally { done.Set(); }
            });
            done.Wait();
            if (error != null) throw new Exception("on the UI thread", error);
        }

        /// <summary>Pumps messages until the condition holds.</summary>
        public static void Until(Func<bool> done, int seconds = 60)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                if (DateTime.Now > end) throw new TimeoutException("the form did not get there");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Answers every message box from a timer with what answer gives for its text, and notes
        /// the texts in the returned list.
        /// </summary>
        public static List<string> AnswerBoxes(Func<string, DialogResult> answer)
        {
            var seen = new List<string>();
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timers.Add(timer);
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.GetType().Name != "MessageBoxForm" || !f.Visible || f.Tag as string == "answered") continue;
                    var field = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    string text = field == null ? f.Text : (string)field.GetValue(f);
                    seen.Add(text);
                    f.Tag = "answered";
                    f.DialogResult = answer(text);
                }
            };
            timer.Start();
            return seen;
        }

        public static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(o);
        }

        /// <summary>The forms' panels lie on top of each other; BringToFront shows one.</summary>
        public static bool OnTop(Form form, string panel)
        {
            var p = Get<Panel>(form, panel);
            return p.Parent.Controls.GetChildIndex(p) == 0;
        }

        public static void Click(object form, string buttonName)
        {
            Get<Button>(form, buttonName).PerformClick();
        }

        /// <summary>A user's click on a control that is not a button (label, check box).</summary>
        public static void Press(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }
    }
}
