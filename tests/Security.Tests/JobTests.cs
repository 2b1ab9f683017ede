/*
 * Drives the program's user-visible jobs on a UI thread run by Ui.Run. These are: starting through
 * Program.Main with and without a newer version, downloading and running the update setup, listing
 * the key's certificates, the key check and repair screen, reacting to the key being pulled and
 * plugged in, remote help, and opening an order's business form. Each test prepares a key through
 * the shared StandIns object, which points UKEY_DIR at a key directory, then waits on the UI with
 * Ui.Until instead of sleeping. The tests share Program's static state (ActiveForm, APP_VERSION,
 * APP_ID, lisCsp, KeyNum), so a test that changes it puts it back afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ValnoNo;
using ValnoNo.BianGeng;
using ValnoNo.UC;
using Xunit;

namespace Security.Tests
{
    /// <summary>Start, the main window's screens and the version update.</summary>
    [Collection("stand-ins")]
    public class JobTests
    {
        /// <summary>
        /// The collection's shared StandIns, handed in by xunit through the constructor.
        /// </summary>
        readonly StandIns s;
        public JobTests(StandIns s) { this.s = s; }

        /// <summary>
        /// Program.Main is static and not public, so it is reached by reflection and invoked with
        /// no arguments.
        /// </summary>
        static readonly MethodInfo Main = typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);

        /// <summary>Runs Program.Main, answering its boxes, until it shows a form; closes that form.</summary>
        static Form RunMain(Func<string, DialogResult> answer, out System.Collections.Generic.List<string> seen)
        {
            // Both locals are set on the UI thread inside the lambda. They are read only after
            // Ui.Run returns, because an out parameter cannot be captured by a lambda.
            Form shown = null;
            System.Collections.Generic.List<string> texts = null;
            Ui.Run(() =>
            {
                texts = Ui.AnswerBoxes(answer);
                // Main.Invoke does not return while its form is open, so the polling comes from a
                // Windows Forms timer, which ticks on this thread inside whatever message loop
                // Main runs.
                var timer = new Timer { Interval = 200 };
                timer.Tick += (a, b) =>
                {
                    if (Program.ActiveForm != null && Program.ActiveForm.Visible)
                    {
                        shown = Program.ActiveForm;
                        // Stopped before Close so that no later tick can take the closing form
                        // again.
                        timer.Stop();
                        shown.Close();
                    }
                };
                timer.Start();
                Main.Invoke(null, null);
            });
            seen = texts;
            return shown;
        }

        [Fact]
        public void StartShowsTheMainWindowForTheCurrentVersionAndOffersTheUpdateForANewerOne()
        {
            s.InsertKey();
            int version = Program.APP_VERSION;
            string appId = Program.APP_ID;
            try
            {
                // ActiveForm is cleared before every run so a form left over from an earlier run
                // is not mistaken for the one Main shows.
                Program.ActiveForm = null;
                var first = RunMain(t => DialogResult.OK, out var seen);
                // The failure message lists every box text seen, joined by '|'.
                Assert.True(first is MainForm, string.Join("|", seen));
                Assert.DoesNotContain("发现新的版本，要升级吗？", seen);

                // With its own version one below the server's, the program sees a newer version.
                // Answering Cancel declines the upgrade, so Main still goes on to MainForm.
                Program.APP_VERSION = version - 1;
                Program.ActiveForm = null;
                var second = RunMain(t => DialogResult.Cancel, out seen);
                Assert.True(second is MainForm, string.Join("|", seen));
                Assert.Contains("发现新的版本，要升级吗？", seen);

                // no version known for this program: it starts as it is
                Program.APP_ID = "unknown";
                Program.ActiveForm = null;
                Assert.True(RunMain(t => DialogResult.OK, out seen) is MainForm, string.Join("|", seen));
            }
            finally
            {
                // Restored even on failure, because the following tests read these statics.
                Program.APP_VERSION = version;
                Program.APP_ID = appId;
            }
        }

        [Fact]
        public void UpdateDownloadsAndStartsTheNewerVersionsSetup()
        {
            // The setup's address is taken from the first record of the server's version list for
            // APP_ID, from its ADRESS field as the service spells it.
            string address = Newtonsoft.Json.Linq.JArray.Parse(Tools.WebGet("http://manager.certtool.example/Admin/ToolsAPI.aspx?id=" + Program.APP_ID + "&select=SelectVersionbyId"))[0]["ADRESS"].ToString();
            string log = null;
            Ui.Run(() =>
            {
                var seen = Ui.AnswerBoxes(t => DialogResult.OK);
                var form = new UpdateForm(address, "1-2");
                // fileName is a private field that holds where the download is saved. The setup
                // writes setup.log beside it.
                string file = Ui.Get<string>(form, "fileName");
                log = Path.Combine(Path.GetDirectoryName(file), "setup.log");
                // Leftovers from an earlier run are removed so they cannot satisfy the assertions
                // below.
                File.Delete(file);
                File.Delete(log);
                form.Show();
                // When the download ends the form starts the setup and ends the program.
                Ui.Until(() => form.IsDisposed);
                // No message box means the download and the start of the setup went without an
                // error.
                Assert.Empty(seen);
            });
            // The setup runs in its own process after the program ends, so the test polls for its
            // log for up to 100 × 100 ms, which is 10 s.
            for (int i = 0; i < 100 && !File.Exists(log); i++) System.Threading.Thread.Sleep(100);
            Assert.EndsWith("ValnoNoSetup.exe ran: VALNONO version 1\n", File.ReadAllText(log));
        }

        [Fact]
        public void HomeListsTheKeysCertificates()
        {
            // The key holds a holder name, an id number and a 24-month period, which the grid's
            // first row must show.
            s.InsertKey("name=首页测试有限公司", "idno=91320000000000777X", "period=24");
            Ui.Run(() =>
            {
                var form = new MainForm();
                Program.ActiveForm = form;
                form.Show();
                var grid = (DataGridView)form.uC_Home.Controls.Find("dgvCert", true)[0];
                // The grid fills after Show has returned, so the test waits for the rows instead
                // of reading them at once.
                Ui.Until(() => grid.Rows.Count == 2);
                var row = grid.Rows[0];
                Assert.Equal(new object[] { "CFCA", "首页测试有限公司", "91320000000000777X" }, new[] { row.Cells[0].Value, row.Cells[1].Value, row.Cells[2].Value });
                // Only the date is compared, so the time of day at which the certificate was made
                // does not matter.
                Assert.Equal(DateTime.Now.AddMonths(24).Date, DateTime.Parse((string)row.Cells[3].Value).Date);
                form.Close();
            });
        }

        [Fact]
        public void CheckFindsTheInsertedKeyRepairsItsDriverAndReportsNoKey()
        {
            s.InsertKey();
            foreach (var p in Process.GetProcessesByName("SKF_CLT")) p.Kill();
            Ui.Run(() =>
            {
                Ui.Until(() => Process.GetProcessesByName("SKF_CLT").Length == 0);
                var form = new MainForm();
                Program.ActiveForm = form;
                var tip = (Label)form.uC_Home.Controls.Find("lblTip", true)[0];
                // "?" marks the label as unwritten, so Until can tell when the check has written
                // to it, even when it writes an empty text.
                tip.Text = "?";
                form.Show();
                Ui.Until(() => tip.Text != "?");
                Assert.Equal(new[] { "HSIC SKF CSP For HD Provider" }, Program.lisCsp);
                Assert.Equal(1, Program.KeyNum);
                Assert.Equal("", tip.Text);

                // No driver installed, SKF_CLT not running: 修复 installs the drivers and starts it.
                form.ActiveUC("panYjjc");
                var rows = (ListView)form.uC_Yjjc.Controls.Find("lvResult", true)[0];
                var button = Ui.Get<Button>(form.uC_Yjjc, "btnTest");
                Assert.Equal("修复", button.Text);
                // The status column of the five check rows, in list order, before the repair.
                Assert.Equal(new[] { "未安装", "已插入", "未运行", "未安装", "未插入" }, rows.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
                button.PerformClick();
                Ui.Until(() => button.Text == "重新检测");
                Assert.Equal(new[] { "已安装", "已插入", "运行中", "已安装", "未插入" }, rows.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
                // After a clean repair no row is left marked in another colour.
                Assert.All(rows.Items.Cast<ListViewItem>(), i => Assert.Equal(System.Drawing.Color.Black, i.ForeColor));
                Assert.Equal("检测完成，未发现问题", Ui.Get<Label>(form.uC_Yjjc, "lblState").Text);

                // Pointing UKEY_DIR at a missing directory takes the key away. Setting
                // currentState back to Test makes InitTest run the check again instead of the
                // repair.
                Environment.SetEnvironmentVariable("UKEY_DIR", Path.Combine(Path.GetTempPath(), "no-key"));
                form.uC_Yjjc.currentState = ValnoNo.UC.ButtonState.Test;
                form.uC_Yjjc.InitTest();
                Ui.Until(() => tip.Text != "");
                Assert.Empty(Program.lisCsp);
                Assert.Equal(0, Program.KeyNum);
                Assert.Equal("未检测到CA锁，请插入CA锁", tip.Text);
                form.Close();
            });
            // Puts back the CSP name the no-key check cleared and stops the SKF_CLT the repair
            // started, so later tests begin from the same state.
            Program.lisCsp.Add("HSIC SKF CSP For HD Provider");
            foreach (var p in Process.GetProcessesByName("SKF_CLT")) p.Kill();
        }

        [Fact]
        public void PullingTheKeyRunsTheCheckAndPluggingItInShowsTheWindow()
        {
            // InsertKey returns the key directory. Moving it away acts as pulling the key, and
            // moving it back acts as plugging it in.
            string dir = s.InsertKey();
            Ui.Run(() =>
            {
                var form = new MainForm();
                Program.ActiveForm = form;
                var tip = (Label)form.uC_Home.Controls.Find("lblTip", true)[0];
                var rows = (ListView)form.uC_Yjjc.Controls.Find("lvResult", true)[0];
                // The key row is the second row of the list; the lambda gives an empty text until
                // the list has that row.
                Func<string> keyRow = () => rows.Items.Count > 1 ? rows.Items[1].SubItems[1].Text : "";
                form.Show();
                Ui.Until(() => keyRow() == "已插入");

                Directory.Move(dir, dir + "-out");
                // The longer timeout allows for the time the program takes to notice the key is
                // gone.
                Ui.Until(() => keyRow() == "未插入" && tip.Text == "未检测到CA锁，请插入CA锁", 15);

                // The form is hidden first, so only plugging the key in can make it visible again,
                // and it must come back on the check panel.
                form.Hide();
                Directory.Move(dir + "-out", dir);
                Ui.Until(() => form.Visible && keyRow() == "已插入" && tip.Text == "", 15);
                Assert.True(Ui.OnTop(form, "panYjjc_Main"));
                form.Close();
            });
        }

        [Fact]
        public void RemoteHelpStartsTheClientInTheBackground()
        {
            // Clients already running are stopped so that Single() below finds only the one the
            // click starts.
            foreach (var p in Process.GetProcessesByName("SunloginClient")) p.Kill();
            Ui.Run(() =>
            {
                var form = new MainForm();
                form.Show();
                var label = Ui.Get<Label>(form, "labyc");
                Ui.Press(label);
                // hidden while the client starts, back two seconds later, the window answering meanwhile
                Assert.False(label.Visible);
                Ui.Until(() => label.Visible, 5);
                form.Close();
            });
            var client = Process.GetProcessesByName("SunloginClient").Single();
            // /proc/<pid>/cmdline separates arguments with NUL characters; they are turned into
            // spaces to compare the whole command line.
            Assert.EndsWith("SunloginClient.exe --mod=green --admin=1", File.ReadAllText("/proc/" + client.Id + "/cmdline").Replace('\0', ' ').Trim());
            client.Kill();
        }

        [Fact]
        public void BusinessListsTheKeysOrdersAndOpensTheFormOfAnOrdersType()
        {
            // The key number ties the key to the order made below.
            s.InsertKey("keyno=HSYWBL0001");
            // Makes a certificate for project 1001 on the key, then opens a name-change order for
            // that certificate's serial with a new holder name.
            var cert = s.Ok("Stub/MakeUkey", "dir=" + Environment.GetEnvironmentVariable("UKEY_DIR"), "xmid=1001");
            string ywid = (string)s.Ok("Stub/OpenNameYw", "serial=" + cert["serial"], "cusname=更名后科技有限公司", "keyno=HSYWBL0001")["ywid"];
            Type opened = null;
            Ui.Run(() =>
            {
                var form = new MainForm();
                Program.ActiveForm = form;
                // ReLoadCert reads the key before the business panel is shown, so the grid lists
                // that key's orders.
                form.ReLoadCert();
                form.ActiveUC("panYwbl");
                var grid = (DataGridView)form.uC_Ywbl.Controls.Find("dgvYw", true)[0];
                Assert.Equal(1, grid.Rows.Count);
                Assert.Equal("变更名称", grid.Rows[0].Cells[0].Value);
                Assert.Equal(ywid, grid.Rows[0].Cells["colYwid"].Value);

                // The forms opened by the click may raise boxes of their own; answering OK keeps
                // them from waiting.
                Ui.AnswerBoxes(t => DialogResult.OK);
                // The timer closes whichever business form the click opened and records its type.
                // This lets the test go on whether that form is shown modally or not.
                var closer = new Timer { Interval = 200 };
                closer.Tick += (a, b) =>
                {
                    // ToList takes a copy, since closing a form changes Application.OpenForms
                    // while it is being enumerated.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is NameYwForm || f is SealYwForm).ToList())
                    {
                        opened = f.GetType();
                        f.Close();
                    }
                };
                closer.Start();
                // The click handler is private, so it is called by reflection with a click on the
                // colCz column of row 0.
                typeof(UC_Ywbl).GetMethod("dgvYw_CellContentClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form.uC_Ywbl, new object[] { grid, new DataGridViewCellEventArgs(grid.Columns["colCz"].Index, 0) });
                closer.Stop();
                form.Close();
            });
            Assert.Equal(typeof(NameYwForm), opened);
        }
    }
}
