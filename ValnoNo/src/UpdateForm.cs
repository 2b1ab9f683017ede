/*
 * Downloads an installer into the program folder while showing progress, then starts it and exits
 * the application. The constructor works out the target file from the URL, and the download begins
 * in Shown. WebClient raises its progress and completion events on the UI thread, so the handlers
 * update controls directly.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace ValnoNo
{
    /// <summary>
    /// 下载新版本安装程序并启动
    /// </summary>
    public partial class UpdateForm : Form
    {
        /// <summary>
        /// 安装程序下载地址
        /// </summary>
        private string address;

        /// <summary>
        /// 下载到程序目录的文件
        /// </summary>
        private string fileName;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="address">安装程序下载地址</param>
        /// <param name="versions">旧版本-新版本</param>
        public UpdateForm(string address, string versions)
        {
            InitializeComponent();
            this.address = address;
            // versions is "old-new": "2.0-2.1" shows current 2.0 and latest 2.1; without a '-' the
            // latest version is left blank.
            string[] arr = versions.Split('-');
            this.lblVersion.Text = "当前版本：" + arr[0] + "    最新版本：" + (arr.Length > 1 ? arr[1] : "");
            // The file name is the last segment of the URL path; a path ending in setup.exe gives
            // StartupPath\setup.exe.
            this.fileName = Path.Combine(Application.StartupPath, Path.GetFileName(new Uri(address).LocalPath));
        }

        private void UpdateForm_Shown(object sender, EventArgs e)
        {
            this.lblState.Text = "正在下载新版本……";
            WebClient client = new WebClient();
            client.DownloadProgressChanged += Client_DownloadProgressChanged;
            client.DownloadFileCompleted += Client_DownloadFileCompleted;
            client.DownloadFileAsync(new Uri(address), fileName);
        }

        private void Client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // ProgressPercentage runs from 0 to 100, which matches the progress bar's default
            // range.
            this.progressBar1.Value = e.ProgressPercentage;
            this.lblState.Text = "正在下载新版本……" + e.ProgressPercentage + "%";
        }

        private void Client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            ((WebClient)sender).Dispose();
            // On a failed download the form stays open and the application keeps running.
            if (e.Error != null)
            {
                Tools.WriteLog(e.Error.Message, "UpdateForm");
                this.lblState.Text = "下载失败：" + e.Error.Message;
                MessageBox.Show("下载新版本失败，请稍后再试！", "提示信息");
                return;
            }
            this.progressBar1.Value = 100;
            this.lblState.Text = "下载完成，正在启动安装程序……";
            try
            {
                Process.Start(fileName);
            }
            catch (Exception ex)
            {
                Tools.WriteLog(ex.Message, "UpdateForm");
                MessageBox.Show("启动安装程序失败：" + ex.Message, "提示信息");
            }
            // Reached whether or not the installer started, so a finished download always ends the
            // application.
            Application.Exit();
        }
    }
}
