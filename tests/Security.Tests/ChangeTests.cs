/*
 * Runs the seal change application, seal change and name change forms on a UI thread, then checks
 * what they leave behind: the stored order, seal.xml on the key, or the certificate folders. Each
 * test first prepares a key with s.InsertKey and seeds the service through s.Ok. Ui.AnswerBoxes
 * answers every message box and collects its text, so the texts can be checked after Ui.Run
 * returns. PickFile and AnswerDialog answer modal dialogs with a timer that polls the open forms
 * while the click is blocked. Static Program settings that a test changes are put back before it
 * ends.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Xml;
using Newtonsoft.Json.Linq;
using ValnoNo;
using ValnoNo.BianGeng;
using ValnoNo.Helper;
using Xunit;

namespace Security.Tests
{
    /// <summary>Seal change application, seal change and name change (SealForm, SealYwForm, NameYwForm).</summary>
    [Collection("stand-ins")]
    public class ChangeTests
    {
        /// <summary>
        /// The StandIns instance passed to the constructor; every test uses it to insert the key
        /// and to call services through Ok.
        /// </summary>
        readonly StandIns s;
        public ChangeTests(StandIns s) { this.s = s; }

        // 1001 pays the project's own bill, polled by ywid (paytype 0); 1002 the central one, polled by billNo.
        [Theory]
        [InlineData("1001")]
        [InlineData("1002")]
        public void SealChangeApplicationStoresThePaidOrderWithItsDocuments(string xmid)
        {
            // The xmid chosen here decides which of the two paying paths the form takes.
            s.InsertKey("xmid=" + xmid, "project=公共资源交易签章");
            string ywid = null, billNo = null;
            // ywid and billNo are captured outside the UI body so they can be checked after Ui.Run
            // returns.
            Ui.Run(() =>
            {
                // Every box is answered OK, and the returned list fills as boxes appear; the retry
                // step below waits on its count.
                var boxes = Ui.AnswerBoxes(t => DialogResult.OK);
                var form = new SealForm(StandIns.SignCert());
                form.Show();
                // The form is ready for input only once the attachment panel is on top.
                Ui.Until(() => Ui.OnTop(form, "panFj"));
                Ui.Get<TextBox>(form, "txtjbrName").Text = "张三";
                Ui.Get<TextBox>(form, "txtjbrTel").Text = "13800000000";
                // an empty file is refused: the button takes a file again and none shows as attached
                PickFile(form, "btnSqb", "");
                // After an empty file, the button must still be enabled and the label must still
                // be empty.
                Assert.True(Ui.Get<Button>(form, "btnSqb").Enabled && Ui.Get<Label>(form, "labSqb").Text == "");
                PickFile(form, "btnSqb", "申请表.pdf");
                PickFile(form, "btnYyzz", "营业执照.pdf");
                Ui.Press(Ui.Get<CheckBox>(form, "chkConfirmInfo"));
                Ui.Click(form, "btnFj");
                Ui.Press(Ui.Get<CheckBox>(form, "ChkConfirmFp"));
                // the pay service does not answer at the first try: its message, back on the fee panel, and a second try goes on
                var htXm = Ui.Get<System.Collections.Hashtable>(form, "htXm");
                // Both pay URLs are broken, so the first try fails whichever path the project
                // takes; the originals are kept to put them back.
                string payUrl = Program.NewPayUrl, ownPayUrl = (string)htXm["payurl"];
                Program.NewPayUrl = payUrl + "down/";
                htXm["payurl"] = ownPayUrl + "/down";
                Ui.Click(form, "btnInfo");
                // The finally restores Program.NewPayUrl even if the wait fails. htXm belongs to
                // this form only, so it is restored after the wait.
                try { Ui.Until(() => boxes.Count > 0 && Ui.OnTop(form, "panInfo"), 20); } finally { Program.NewPayUrl = payUrl; }
                htXm["payurl"] = ownPayUrl;
                Ui.Click(form, "btnInfo");
                Ui.Until(() => Ui.OnTop(form, "panPay"));
                // For one second nothing is paid, and the form must stay on the pay panel; it
                // moves on only after the payment below.
                var unpaid = DateTime.Now.AddSeconds(1);
                Ui.Until(() => DateTime.Now > unpaid);
                Assert.True(Ui.OnTop(form, "panPay"));
                ywid = Ui.Get<string>(form, "ywid");
                billNo = Ui.Get<string>(form, "billNo");
                // Marks the bill paid by ywid; the form's polling should then bring up the invoice
                // panel.
                s.Ok("Stub/PayBill", "ywid=" + ywid);
                Ui.Until(() => Ui.OnTop(form, "panFP"));
                form.Close();
            });
            // Only project 1002 gets a billNo, and 1001 must have none.
            Assert.Equal(xmid == "1002", !string.IsNullOrEmpty(billNo));
            var yw = s.Ok("APP/GetYwById", "ywid=" + ywid);
            // The stored order must carry the fee of 50 and the two picked documents, as filetypes
            // 1 and 2.
            Assert.Equal("50", (string)yw["je"]);
            Assert.Equal(new[] { "1", "2" }, yw["fj"].Select(f => (string)f["filetype"]).OrderBy(x => x));
        }

        // btnFp submits the loaded order again and pays before the change
        [Theory]
        [InlineData("btnFj")]
        [InlineData("btnFp")]
        public void SealChangeWritesTheApprovedSealsToTheKey(string button)
        {
            // InsertKey returns the key folder, and seal.xml is read from it at the end.
            string dir = s.InsertKey("project=公共资源交易签章");
            // Two differently coloured images, so that both seals can be found on their own in
            // seal.xml.
            string seal1 = Png(Color.Red), seal2 = Png(Color.Blue);
            List<string> boxes = null;
            Ui.Run(() =>
            {
                boxes = Ui.AnswerBoxes(t => DialogResult.OK);
                var cert = StandIns.SignCert();
                // the order as SealForm stores it, paid, and approved by the back office with the new seals
                string ywid = Guid.NewGuid().ToString("N");
                var yw = new JObject
                {
                    ["ywid"] = ywid, ["ywlx"] = "3401B", ["keyno"] = OneCertHelper.GetKeyNo(), ["oldno"] = cert.SerialNumber, ["xmid"] = "1001",
                    ["templateid"] = "T01", ["cusname"] = cert.CusName, ["jbr"] = "张三", ["lxfs"] = "13800000000", ["needfp"] = "0",
                    ["email"] = "1@qq.com", ["caje"] = 0, ["sealje"] = 50, ["je"] = 50,
                };
                // These calls take the order through its steps in sequence: stored, billed, paid,
                // then approved with the two seals.
                s.Ok("APP/AddYw", "jsonYw=" + yw.ToString(Newtonsoft.Json.Formatting.None), "jsonFp=", "jsonFj=");
                s.Ok("DeferNew/CreatePay", "ywid=" + ywid);
                s.Ok("Stub/PayBill", "ywid=" + ywid);
                s.Ok("Stub/ApproveSealYw", "ywid=" + ywid, "seal1=" + seal1, "seal2=" + seal2);
                // The form gets the ywid of the prepared order.
                var form = new SealYwForm(cert, ywid);
                form.Show();
                Ui.Until(() => Ui.OnTop(form, "panFj"));
                Ui.Press(Ui.Get<CheckBox>(form, "chkConfirmInfo"));
                Ui.Click(form, button);
                // The form disposes itself when the change is finished, so the wait ends there.
                Ui.Until(() => form.IsDisposed);
            });
            Assert.Contains("变更成功，请拔出锁重新插入检测！", boxes);
            var xml = new XmlDocument();
            xml.Load(Path.Combine(dir, "seal.xml"));
            // Reads the image data from every sealinfo node, so the order of the seals does not
            // matter.
            var seals = xml.SelectNodes("sealinfos/sealinfo/sealdata").Cast<XmlNode>().Select(n => n.InnerText).ToList();
            Assert.Contains(seal1, seals);
            Assert.Contains(seal2, seals);
        }

        [Fact]
        public void NameChangeInstallsACertificateWithTheNewNameAndDropsTheOldContainer()
        {
            string dir = s.InsertKey();
            string oldContainer = null;
            List<string> boxes = null;
            Ui.Run(() =>
            {
                boxes = Ui.AnswerBoxes(t => DialogResult.OK);
                var cert = StandIns.SignCert();
                // The container name is saved before the change so that its folder can be checked
                // for removal afterwards.
                oldContainer = cert.ContainerName;
                // The new name contains an ampersand, and the subject check below looks for it
                // whole, between @ signs.
                string ywid = (string)s.Ok("Stub/OpenNameYw", "serial=" + cert.SerialNumber, "cusname=新名称&科技有限公司", "keyno=" + OneCertHelper.GetKeyNo(),
                    "jbr=张三", "lxfs=13800000000", "email=a@b.example", "needfp=0", "caje=0", "sealje=0")["ywid"];
                var form = new NameYwForm(cert, ywid);
                form.Show();
                Ui.Until(() => Ui.OnTop(form, "panFj"));
                Ui.Press(Ui.Get<CheckBox>(form, "chkConfirmInfo"));
                Ui.Click(form, "btnFj");
                Ui.Until(() => form.IsDisposed);
            });
            Assert.Contains("变更成功，请拔出锁重新插入检测！", boxes);
            // The folder of the old container must be gone from the key.
            Assert.False(Directory.Exists(Path.Combine(dir, oldContainer)));
            // Each remaining folder holds sign.cer as Base64 text, and the certificate subjects
            // are read from these files.
            var subjects = Directory.GetDirectories(dir).Select(d => new X509Certificate2(Convert.FromBase64String(File.ReadAllText(Path.Combine(d, "sign.cer")))).Subject);
            Assert.Contains(subjects, x => x.Contains("@新名称&科技有限公司@"));
        }

        [Fact]
        public void SealFormStopsWhenTheCertificateAndSealProjectsDoNotMatch()
        {
            // The key is marked with the 宿迁 project, while Program.Projectname is changed below.
            s.InsertKey("project=宿迁公共资源交易签章");
            // Saved so the setting can be put back inside the UI body.
            string projects = Program.Projectname;
            List<string> boxes = null;
            Ui.Run(() =>
            {
                boxes = Ui.AnswerBoxes(t => DialogResult.OK);
                // 公共资源交易 as a project whose certificates do not go with a 宿迁 seal
                Program.Projectname = "公共资源交易";
                var form = new SealForm(StandIns.SignCert());
                form.Show();
                // The wait accepts either outcome so it cannot hang; the assert then requires that
                // the form closed.
                Ui.Until(() => form.IsDisposed || Ui.OnTop(form, "panFj"));
                // Restored before the assert, so a failing check does not leave the changed name
                // for later tests.
                Program.Projectname = projects;
                Assert.True(form.IsDisposed);
            });
            Assert.Contains("证书签章项目不匹配，请联系客服人员咨询！", boxes);
        }

        // "type-name,Base64": one seal per type; a known type gets only the new image; no image, no change.
        [Fact]
        public void SetSealDataKeepsOneSealPerTypeAndRenewsOnlyItsImage()
        {
            // Trace: type 1 is added with AAAA and type 2 with BBBB. Then "1-公章,CCCC" finds type 1
            // already present, so only its data becomes CCCC, and its name and 2030 date stay.
            var seals = new List<XS_API_Business_Seal>();
            SealApplyHelper.SetSealData("1-法定代表人公章,AAAA", "2030-01-01", seals);
            SealApplyHelper.SetSealData("2-法定代表人印鉴,BBBB", "2030-01-01", seals);
            SealApplyHelper.SetSealData("1-公章,CCCC", "2031-01-01", seals);
            List<string> boxes = null;
            // The entry without a comma shows a message box, so it runs on the UI thread with
            // boxes answered; the list stays unchanged.
            Ui.Run(() =>
            {
                boxes = Ui.AnswerBoxes(t => DialogResult.OK);
                SealApplyHelper.SetSealData("3-法定代表人签名", "2030-01-01", seals);
            });
            Assert.Equal(new[] { "1 1-法定代表人公章 CCCC 2030-01-01", "2 2-法定代表人印鉴 BBBB 2030-01-01" },
                seals.Select(x => string.Join(" ", x.SealType, x.SealName, x.SealData, x.DeadTime)));
            Assert.StartsWith("转换失败", Assert.Single(boxes));
        }

        [Fact]
        public void SealFormCopiesTheApplicationTemplateToTheChosenFolder()
        {
            s.InsertKey("project=公共资源交易签章");
            // A fresh temporary folder, so the copied template cannot already be there.
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            Ui.Run(() =>
            {
                Ui.AnswerBoxes(t => DialogResult.OK);
                var form = new SealForm(StandIns.SignCert());
                form.Show();
                Ui.Until(() => Ui.OnTop(form, "panFj"));
                // Pressing the label opens a folder chooser. The answer finds the chooser through
                // the private owner field read by reflection, and any other form returns false, so
                // polling goes on.
                AnswerDialog(() => Ui.Press(Ui.Get<Label>(form, "labSqbMb")), f =>
                {
                    var chooser = f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) as FolderBrowserDialog;
                    if (chooser == null) return false;
                    chooser.SelectedPath = dir;
                    // Accepts the chosen folder by clicking the button whose text is OK.
                    f.Controls.OfType<Button>().First(c => c.Text == "OK").PerformClick();
                    return true;
                });
                form.Close();
            });
            // The copy must match the packaged template byte for byte.
            Assert.Equal(File.ReadAllBytes(Path.Combine(StandIns.Root, "ValnoNo/package/业务申请单.docx")), File.ReadAllBytes(Path.Combine(dir, "业务申请单.docx")));
        }

        /// <summary>Clicks the button and picks a new file in the open-file dialog it shows.</summary>
        static void PickFile(Form form, string button, string name)
        {
            // A Guid prefix keeps every file new, and the given name ends the path; an empty name
            // still gives a unique file.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + name);
            // The file's content is its name, so the empty-name case writes an empty file.
            File.WriteAllText(path, name);
            AnswerDialog(() => Ui.Click(form, button), f =>
            {
                // The open-file dialog is taken to be a visible form other than the owner that has
                // an accept button and a plain ComboBox in DropDown style; the path is typed into
                // that box.
                var box = f.Controls.OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                if (f == form || !(f.AcceptButton is Button) || box == null) return false;
                box.Text = path;
                ((Button)f.AcceptButton).PerformClick();
                return true;
            });
        }

        /// <summary>Does click, answering the first visible dialog that answer takes (returns true for).</summary>
        static void AnswerDialog(Action click, Func<Form, bool> answer)
        {
            // A Windows Forms timer ticks on the UI thread, and it keeps ticking while click is
            // blocked in the modal dialog's message loop.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (a, b) =>
            {
                // The list is copied first, because answering a dialog can close it while the open
                // forms are being walked.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.Visible && answer(f))
                    {
                        // Stops after the first answered dialog, so a later dialog is not answered
                        // by mistake.
                        timer.Stop();
                        break;
                    }
                }
            };
            timer.Start();
            click();
            // Runs only after click returns, that is, once the dialog has been answered and
            // closed.
            timer.Dispose();
        }

        /// <summary>
        /// Returns a 40×40 PNG of one colour as Base64, used as seal image data.
        /// </summary>
        static string Png(Color color)
        {
            using (var bmp = new Bitmap(40, 40))
            using (var g = Graphics.FromImage(bmp))
            using (var ms = new MemoryStream())
            {
                g.Clear(color);
                bmp.Save(ms, ImageFormat.Png);
                return Convert.ToBase64String(ms.ToArray());
            }
        }
    }
}
