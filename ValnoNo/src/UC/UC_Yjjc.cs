/*
 * Checks, for each lock model in Tools.initUsbModels, whether its driver is registered, whether a
 * lock is present and whether its service process is running, and can first repair what is
 * missing. InitTest passes the current button state to a BackgroundWorker. Its DoWork runs Repair
 * when that state is Repair, then always runs Test. The completed handler runs on the UI thread:
 * it fills the list view from lisResult, sets the button to Retest or Repair and updates the main
 * form's tip. lisResult, Program.lisCsp and Program.KeyNum are written by the worker and read only
 * after it finishes.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ValnoNo.UC
{
    /// <summary>
    /// 一键检测：驱动、CA锁和锁服务程序的检测与修复
    /// </summary>
    public partial class UC_Yjjc : UserControl
    {
        /// <summary>
        /// 按钮状态：检测、修复、重新检测
        /// </summary>
        public ButtonState currentState = ButtonState.Test;

        /// <summary>
        /// 检测项：项目、结果、是否通过
        /// </summary>
        private List<string[]> lisResult = new List<string[]>();

        private BackgroundWorker worker = new BackgroundWorker();

        public UC_Yjjc()
        {
            InitializeComponent();
            worker.DoWork += Worker_DoWork;
            worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
            SetButtonText();
        }

        /// <summary>
        /// 按当前状态检测或修复
        /// </summary>
        public void InitTest()
        {
            // A click while a run is in progress is ignored, not queued.
            if (worker.IsBusy)
            {
                return;
            }
            btnTest.Enabled = false;
            lblState.Text = currentState == ButtonState.Repair ? "正在修复，请稍候……" : "正在检测，请稍候……";
            // The state goes in as the argument, so DoWork acts on the value at start even if
            // currentState changes later.
            worker.RunWorkerAsync(currentState);
        }

        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            if ((ButtonState)e.Argument == ButtonState.Repair)
            {
                Repair();
            }
            // Test also runs after Repair, so the shown result is the state after repairing.
            e.Result = Test();
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The short-circuit leaves e.Result unread when DoWork threw, because reading Result
            // after an error throws; any error counts as a failed check.
            bool pass = e.Error == null && (bool)e.Result;
            if (e.Error != null)
            {
                Tools.WriteLog(e.Error.Message, "InitTest");
            }
            lvResult.Items.Clear();
            foreach (string[] item in lisResult)
            {
                ListViewItem lvi = new ListViewItem(new string[] { item[0], item[1] });
                lvi.ForeColor = item[2] == "1" ? Color.Black : Color.Red;
                lvResult.Items.Add(lvi);
            }
            currentState = pass ? ButtonState.Retest : ButtonState.Repair;
            SetButtonText();
            lblState.Text = pass ? "检测完成，未发现问题" : "检测到问题，请点击修复";
            btnTest.Enabled = true;

            MainForm mainForm = Program.ActiveForm as MainForm;
            if (mainForm != null)
            {
                mainForm.ReLoadCert();
                // KeyNum was set by Test to the number of models with a lock present; for example
                // one driver installed but no lock gives KeyNum 0 and the insert-lock tip.
                if (Program.KeyNum == 0)
                {
                    mainForm.SetTip("未检测到CA锁，请插入CA锁");
                }
                else if (Program.KeyNum > 1)
                {
                    mainForm.SetTip("检测到多把CA锁，请只插入一把CA锁");
                }
                else
                {
                    mainForm.SetTip("");
                }
            }
        }

        /// <summary>
        /// 检测每种锁的驱动、是否插入和服务程序，全部通过返回true
        /// </summary>
        private bool Test()
        {
            bool pass = true;
            // Both lists are rebuilt on every run, so rows and CSPs from an earlier run never
            // remain.
            lisResult.Clear();
            Program.lisCsp.Clear();
            foreach (InitUsbModel model in Tools.initUsbModels)
            {
                bool driver = IsDriverInstalled(model);
                lisResult.Add(new string[] { model.DeviceName + " 驱动", driver ? "已安装" : "未安装", driver ? "1" : "0" });
                pass = pass && driver;

                // A non-null container list counts as inserted; the lock row is always flagged
                // "1", so a missing lock alone never fails the check.
                bool insert = KeyContainers.GetContainerNames(model.CspName) != null;
                lisResult.Add(new string[] { model.DeviceName + " CA锁", insert ? "已插入" : "未插入", "1" });
                if (!insert)
                {
                    // Without a lock the service process is not checked and the CSP is not
                    // counted.
                    continue;
                }
                Program.lisCsp.Add(model.CspName);

                bool run = Process.GetProcessesByName(model.TrueProcessName).Length > 0;
                lisResult.Add(new string[] { model.DeviceName + " 服务程序 " + model.TrueProcessName, run ? "运行中" : "未运行", run ? "1" : "0" });
                pass = pass && run;
            }
            Program.KeyNum = Program.lisCsp.Count;
            return pass;
        }

        /// <summary>
        /// 安装缺少的驱动，启动未运行的服务程序，注册证书
        /// </summary>
        private void Repair()
        {
            foreach (InitUsbModel model in Tools.initUsbModels)
            {
                try
                {
                    if (!IsDriverInstalled(model))
                    {
                        // WaitForExit lets each installer finish before the lock and process check
                        // and before the next model.
                        Process.Start(Application.StartupPath + model.PackagePath).WaitForExit();
                    }
                    if (KeyContainers.GetContainerNames(model.CspName) != null
                        && Process.GetProcessesByName(model.TrueProcessName).Length == 0)
                    {
                        // Started only when a lock is present and the process is not running; the
                        // call does not wait for it.
                        Process.Start(model.StartPath);
                    }
                }
                catch (Exception ex)
                {
                    // A failure for one model is logged and the loop goes on with the remaining
                    // models.
                    Tools.WriteLog(ex.Message, "Repair " + model.DeviceName);
                }
            }
            RegCspHelper.RegCsp();
        }

        /// <summary>
        /// 驱动已安装：注册表中有RegPath下的KeyName值
        /// </summary>
        private static bool IsDriverInstalled(InitUsbModel model)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(model.RegPath))
            {
                // Installed only when both the key and the named value exist; a missing key makes
                // OpenSubKey return null.
                return key != null && key.GetValue(model.KeyName) != null;
            }
        }

        private void SetButtonText()
        {
            switch (currentState)
            {
                case ButtonState.Repair:
                    btnTest.Text = "修复";
                    break;
                case ButtonState.Retest:
                    btnTest.Text = "重新检测";
                    break;
                default:
                    btnTest.Text = "检测";
                    break;
            }
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            InitTest();
        }
    }
}
