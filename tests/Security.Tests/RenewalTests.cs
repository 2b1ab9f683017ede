/*
 * Covers certificate renewal from end to end. It runs CFCAForm's paid flow and its free flow, then
 * RenewForm's operator flow: password, order id, medium choice, retry and temporary certificate.
 * It also calls the lower-level outcomes of CFCAHelper.InstallCert and SealHelper.UpdateSeal
 * directly. Orders come either from the forms or from AddOrder. Results are checked two ways:
 * against the server's renewal record from DeferNew/GetYqInfo (state, qzstate, newno), and against
 * the files in the key directory (sign.cer in each container, and seal.xml). Stub/PayBill marks a
 * bill paid, and the paid flow is checked to change nothing on the key before that call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ValnoNo;
using ValnoNo.Defer;
using ValnoNo.Helper;
using XSSealComLib;
using Xunit;

namespace Security.Tests
{
    /// <summary>Job 6 (CFCAForm), job 10 (RenewForm) and the rules the renewal rests on.</summary>
    [Collection("stand-ins")]
    public class RenewalTests
    {
        readonly StandIns s;
        public RenewalTests(StandIns s) { this.s = s; }

        /// <summary>
        /// NotAfterSystemTime is a string, parsed with DateTime.Parse under the current culture.
        /// </summary>
        static DateTime End(CertificateModel c) { return DateTime.Parse(c.NotAfterSystemTime); }

        /// <summary>
        /// Keeps the message loop turning for the given seconds, so the form's timers and callbacks
        /// go on running. Thread.Sleep would block them.
        /// </summary>
        static void Pump(int seconds)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            Ui.Until(() => DateTime.Now > end);
        }

        static string SealDeadtime(string dir) { return XmlHelper.GetXmlNodeText(File.ReadAllText(Path.Combine(dir, "seal.xml")), "sealinfos/deadtime"); }

        /// <summary>
        /// The renewal record of an order, parsed from the service's JSON reply.
        /// </summary>
        JObject YqInfo(string ywid) { return JObject.Parse(s.Call("DeferNew/GetYqInfo", "ywid=" + ywid)); }

        /// <summary>
        /// An open renewal order of the key's certificate, posted as CFCAForm.AddYw posts one (jsonYw, jsonFp), with what
        /// RenewForm needs of it: a CA template it knows (1020) and the period in months.
        /// </summary>
        string AddOrder(CertificateModel cert)
        {
            // A fresh id each call, so orders made by different tests never collide.
            string ywid = Guid.NewGuid().ToString("N");
            // je 450 is caje 300 plus sealje 150. state 0 is an open order, and oldno names the
            // certificate being renewed.
            var yw = new { ywid, ywlx = "3402", templateid = "1020", cusname = cert.CusName, zjlx = "N", zjhm = cert.Zjhm, email = "a@b.example", xmid = "1001", cpid = "C01", period = "12", needfp = "0", je = "450", caje = "300", sealje = "150", state = 0, oldno = cert.SerialNumber };
            // Two invoice rows for the order: the isxs 1 row carries the seal price, 150, and the
            // isxs 3 row carries the CA price, 300.
            var fp = new[] { 3, 1 }.Select(isxs => new { ywid, XSFID = "", GMF_MC = "", GMF_NSRSBH = "", GMF_DZYX = "a@b.example", GMF_DZDH = "", GMF_YHZH = "", JSHJ = isxs == 1 ? "150" : "300", isxs, needfp = "0", ywstate = 0 });
            s.Ok("APP/AddYw", "jsonYw=" + JsonConvert.SerializeObject(yw), "jsonFp=" + JsonConvert.SerializeObject(fp));
            return ywid;
        }

        [Fact]
        public void RenewalInstallsALaterCertificateOnlyAfterTheBillIsPaid()
        {
            string dir = s.InsertKey("project=建设工程");
            CertificateModel old = StandIns.SignCert();
            string ywid = null;
            List<string> boxes = null;
            Ui.Run(() =>
            {
                // Every question is answered Yes; the texts are kept to check for the success box
                // afterwards.
                boxes = Ui.AnswerBoxes(t => DialogResult.Yes);
                var form = new CFCAForm(old);
                form.Show();
                Ui.Until(() => Ui.OnTop(form, "panInfo"));
                Ui.Get<TextBox>(form, "txtjbrName").Text = "张三";
                Ui.Get<TextBox>(form, "txtjbrTel").Text = "13800000000";
                Ui.Click(form, "btnInfo");
                Ui.Until(() => Ui.OnTop(form, "panPay"));
                Assert.NotNull(Ui.Get<PictureBox>(form, "picPay").Image);
                // Three seconds pass with the bill unpaid, and the key must still hold the old
                // certificate.
                Pump(3);
                Assert.Equal(old.SerialNumber, StandIns.SignCert().SerialNumber);
                // ywid is the form's private order id, needed to pay the bill.
                ywid = Ui.Get<string>(form, "ywid");
                s.Ok("Stub/PayBill", "ywid=" + ywid);
                // After installing, the form closes itself, so disposal marks the end of the
                // renewal.
                Ui.Until(() => form.IsDisposed, 120);
            });
            Assert.Contains("延期成功，请拔出锁重新插入检测！", boxes);
            CertificateModel renewed = StandIns.SignCert();
            Assert.NotEqual(old.SerialNumber, renewed.SerialNumber);
            Assert.True(End(renewed) > End(old));
            // The old certificate's container is removed from the key.
            Assert.False(Directory.Exists(Path.Combine(dir, old.ContainerName)));
            JObject yq = YqInfo(ywid);
            // Both the certificate part (state) and the seal part (qzstate) reach 4, and newno
            // records the new serial.
            Assert.Equal(new[] { "4", "4", renewed.SerialNumber }, new[] { (string)yq["state"], (string)yq["qzstate"], (string)yq["newno"] });
            // The seal record on the key runs to the renewed certificate's end.
            Assert.Equal(End(renewed), DateTime.Parse(SealDeadtime(dir)));
        }

        [Fact]
        public void NextStartsTheRenewalWithThePricesOfTheChosenPeriod()
        {
            // A priced product for 24 months: the order holds je2/sealper2 and the pay QR code shows.
            s.InsertKey("project=建设工程");
            string ywid = null;
            Ui.Run(() =>
            {
                Ui.AnswerBoxes(t => DialogResult.Yes);
                var form = new CFCAForm(StandIns.SignCert());
                form.Show();
                Ui.Until(() => Ui.OnTop(form, "panInfo"));
                // The period is chosen before Next, so the order must carry the 24-month prices.
                Ui.Get<ComboBox>(form, "DropPeriod").SelectedValue = "24";
                Ui.Get<TextBox>(form, "txtjbrName").Text = "张三";
                Ui.Get<TextBox>(form, "txtjbrTel").Text = "13800000000";
                Ui.Click(form, "btnInfo");
                Ui.Until(() => Ui.OnTop(form, "panPay"));
                ywid = Ui.Get<string>(form, "ywid");
                form.Close();
            });
            JToken yw = s.Ok("APP/GetYwById", "ywid=" + ywid);
            // caje 200 plus sealje 100 gives je 300.
            Assert.Equal(new[] { "200", "100", "300" }, new[] { (string)yw["caje"], (string)yw["sealje"], (string)yw["je"] });

            // A product priced 0: Next renews at once, without a QR code.
            s.InsertKey("xmid=1002");
            CertificateModel old = StandIns.SignCert();
            List<string> boxes = null;
            Ui.Run(() =>
            {
                boxes = Ui.AnswerBoxes(t => DialogResult.Yes);
                var form = new CFCAForm(old);
                form.Show();
                Ui.Until(() => Ui.OnTop(form, "panInfo"));
                Ui.Get<TextBox>(form, "txtjbrName").Text = "张三";
                Ui.Get<TextBox>(form, "txtjbrTel").Text = "13800000000";
                Ui.Click(form, "btnInfo");
                Ui.Until(() => form.IsDisposed, 120);
                // The form's fields stay readable after disposal; no QR code image was ever set.
                Assert.Null(Ui.Get<PictureBox>(form, "picPay").Image);
            });
            Assert.Contains("延期成功，请拔出锁重新插入检测！", boxes);
            Assert.True(End(StandIns.SignCert()) > End(old));
        }

        [Fact]
        public void RenewFormNeedsThePasswordThenRenewsAnOrderAndIssuesATemporaryCertificate()
        {
            // RenewForm takes an old number holding "ca" for a new application, so a serial without it is used.
            string dir;
            CertificateModel old;
            // New keys are made until the serial has no "ca" in any letter case.
            do { dir = s.InsertKey("project=建设工程"); old = StandIns.SignCert(); } while (old.SerialNumber.ToLower().Contains("ca"));
            string ywid = AddOrder(old);
            // The driver stand-in RenewForm looks for, started apart from this process (Mono names its own children after what it started).
            Process sh = Process.Start(new ProcessStartInfo("sh", "-c \"sh '" + Path.Combine(StandIns.Root, "stubs/driver.sh") + "' Epoint_CLT >/dev/null 2>&1 & echo $!\"") { UseShellExecute = false, RedirectStandardOutput = true });
            int clt = int.Parse(sh.StandardOutput.ReadLine());
            List<string> boxes = null;
            try
            {
                Ui.Run(() =>
                {
                    int revoked = 0;
                    // The first revocation question is answered Cancel and every later one OK.
                    // Because && stops early, revoked only counts boxes with that exact text.
                    boxes = Ui.AnswerBoxes(t => t == "确定当前证书已吊销了吗" && revoked++ == 0 ? DialogResult.Cancel : DialogResult.OK);
                    var form = new RenewForm();
                    form.Show();
                    // The renewal's worker shows and hides the buttons on the UI thread.
                    var ui = Thread.CurrentThread;
                    bool offUi = false;
                    EventHandler visible = (a, b) => offUi |= Thread.CurrentThread != ui;
                    Ui.Get<Panel>(form, "panBtn").VisibleChanged += visible;
                    Ui.Get<Button>(form, "button1").VisibleChanged += visible;
                    Ui.Get<TextBox>(form, "txtPass").Text = "wrong";
                    Ui.Click(form, "btnPass");
                    // A wrong password raises its box and leaves the order id panel hidden.
                    Ui.Until(() => boxes.Contains("密码错误！"));
                    Assert.False(Ui.Get<Panel>(form, "panYwid").Visible);
                    Ui.Get<TextBox>(form, "txtPass").Text = "ADMIN_PASSWORD_PLACEHOLDER";
                    Ui.Click(form, "btnPass");
                    Ui.Get<TextBox>(form, "txtYwid").Text = ywid;
                    Ui.Click(form, "btnYwid");
                    // A temporary certificate the operator cancels leaves the order as it was.
                    Ui.Click(form, "button3");
                    // A medium the key does not answer to gives no CSR; the buttons come back for a retry.
                    Ui.Get<ComboBox>(form, "dropcsp").SelectedItem = "HaiTai Cryptographic Service Provider 20003";
                    Ui.Get<ComboBox>(form, "dropKeylength").SelectedItem = "2048";
                    // The helper must be running before the look-up is exercised.
                    Ui.Until(() => Process.GetProcessesByName("Epoint_CLT").Any(p => p.Id == clt));
                    // Processes that end while RenewForm looks for a helper, running or not, do not stop the look-up.
                    Process churn = Process.Start(new ProcessStartInfo("sh", "-c \"while :; do /bin/true; done\"") { UseShellExecute = false });
                    // In each of the 50 rounds the running helper must be found and a missing name
                    // must not.
                    try { Assert.True(Enumerable.Range(0, 50).All(i => form.ExistProcess("Epoint_CLT") && !form.ExistProcess("NoSuchHelper"))); } finally { churn.Kill(); }
                    Ui.Click(form, "button1");
                    // After the failed CSR, the test waits for both the error box and the buttons
                    // coming back.
                    Ui.Until(() => boxes.Contains("CSR不能为空，请确认介质类型和驱动是否正确！！") && Ui.Get<Panel>(form, "panBtn").Visible && Ui.Get<Button>(form, "button1").Visible);
                    Ui.Get<ComboBox>(form, "dropcsp").SelectedItem = "HSIC SKF CSP For HD Provider";
                    Ui.Click(form, "button1");
                    Ui.Until(() => boxes.Contains("延期成功，请拔出锁重新插入识别！") && Ui.Get<Panel>(form, "panBtn").Visible, 120);
                    // After the renewal, button3 again issues the temporary certificate, which
                    // this time is installed.
                    Ui.Click(form, "button3");
                    Ui.Until(() => boxes.Contains("安装成功！"), 120);
                    Assert.False(offUi);
                    form.Close();
                });
            }
            finally
            {
                // The helper was started apart from this process, so it is stopped by its pid even
                // when the test fails.
                Process.GetProcessById(clt).Kill();
            }
            // Each container's sign.cer holds a base64 DER certificate.
            var certs = Directory.GetFiles(dir, "sign.cer", SearchOption.AllDirectories)
                .Select(f => new X509Certificate2(Convert.FromBase64String(File.ReadAllText(f)))).ToList();
            string newno = (string)YqInfo(ywid)["newno"];
            // Exactly one certificate on the key must carry the serial the server recorded as
            // newno.
            X509Certificate2 renewed = certs.Single(c => c.SerialNumber == newno);
            Assert.True(renewed.NotAfter > End(old));
            // The temporary certificate ends tomorrow and names the old holder.
            Assert.Contains(certs, c => c.NotAfter.Date == DateTime.Today.AddDays(1) && c.Subject.Contains(old.CusName));
        }

        [Fact]
        public void InstallCertStatesAndSealUpdateOutcomes()
        {
            // InstallCert: 4 installed, 30 refused by the CA or not installed, 20 no usable reply.
            // The holder's name has a '&', which the seal renewal request carries escaped.
            s.InsertKey("project=建设工程", "name=建设&科技有限公司");
            CertificateModel cert = StandIns.SignCert();
            // PKCS10Requisition takes its key length, medium and algorithm from these static
            // fields, so they are set first.
            CertHelper.keyLength = 2048;
            CertHelper.cspName = cert.ProviderName;
            CertHelper.keyAlg = "RSA";
            string csr = CertHelper.PKCS10Requisition(2);
            Func<string, string, string> install = (url, serial) =>
            {
                int state = 0;
                // The outcome code comes back through the ref argument. The lambda joins it with
                // the message as "state message".
                string msg = CFCAHelper.InstallCert(Program.baseCUrl + url, CryptHelper.EncodeBase64("utf-8", CFCAHelper.GetUpdateParam(csr, serial, "12", "")), "3402", "", ref state);
                return state + " " + msg;
            };
            Assert.Equal("4 安装成功", install("CA/UpdateAndDownload", cert.SerialNumber));
            // The serial "3ABC" is unknown to the CA, so it is refused with 30.
            Assert.StartsWith("30 原证书不存在", install("CA/UpdateAndDownload", "3ABC"));
            string container = CertHelper.containerName;
            // An empty container name is refused with 30. The name is restored afterwards so the
            // later calls still have it.
            CertHelper.containerName = "";
            Assert.Equal("30 密钥容器名称内容为空", install("CA/UpdateAndDownload", cert.SerialNumber));
            CertHelper.containerName = container;
            // A call the server does not have gives no usable reply, which is 20.
            Assert.StartsWith("20 ", install("CA/NoSuchCall", cert.SerialNumber));

            // SealHelper.UpdateSeal: too few fields (state 0), no business id (state 1), written (state 4).
            string ywid = AddOrder(cert);
            var fp = new Hashtable { ["JSHJ"] = "150" };
            Func<string, bool> update = info => SealHelper.UpdateSeal(new SealOperatorClass(), ywid, info, 12, 1, false, fp);
            // The seal information read from the key is the input a real update gets.
            string sealInfo = new SealOperatorClass().XS_API_GetSealInfos_JSGGZY();
            // A string with too few fields fails and leaves qzstate at 0.
            Assert.False(update("K1@@@P1"));
            Assert.Equal("0", (string)YqInfo(ywid)["qzstate"]);
            string key = Environment.GetEnvironmentVariable("UKEY_DIR");
            // With the key unreachable the update fails and qzstate becomes 1; UKEY_DIR is then
            // restored.
            Environment.SetEnvironmentVariable("UKEY_DIR", "/nonexistent");
            Assert.False(update(sealInfo));
            Assert.Equal("1", (string)YqInfo(ywid)["qzstate"]);
            Environment.SetEnvironmentVariable("UKEY_DIR", key);
            string before = SealDeadtime(key);
            Assert.True(update(sealInfo));
            Assert.Equal("4", (string)YqInfo(ywid)["qzstate"]);
            // The seal deadline moves forward by exactly the 12 months asked for.
            Assert.Equal(DateTime.Parse(before).AddMonths(12), DateTime.Parse(SealDeadtime(key)));
            // with an invoice, its head holding a '&': the seal service records the invoice request
            var withFp = new Hashtable { ["JSHJ"] = "150", ["GMF_MC"] = "建设&科技有限公司", ["GMF_NSRSBH"] = "91320000000000001X", ["GMF_SJH"] = "", ["GMF_DZDH"] = "", ["GMF_YHZH"] = "", ["GMF_DZYX"] = "a@b.example" };
            Assert.True(SealHelper.UpdateSeal(new SealOperatorClass(), ywid, sealInfo, 12, 1, true, withFp));
            // The '&' in the invoice head is recorded XML-escaped, as &amp;.
            Assert.Contains("<invoicehead>建设&amp;科技有限公司</invoicehead>", (string)YqInfo(ywid)["kpres"]);
        }
    }
}
