/*
 * Shows the help address and support phone taken from Program settings, and opens the address when
 * the link is clicked.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace ValnoNo.UC
{
    /// <summary>
    /// 在线帮助：帮助地址和客服电话
    /// </summary>
    public partial class UC_Help : UserControl
    {
        public UC_Help()
        {
            InitializeComponent();
            this.lnkHelp.Text = Program.OnlineHelp;
            this.lblPhone.Text = "客服电话：" + Program.OnlinePhone;
        }

        private void lnkHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Passes the address to the shell's default handler; a failure such as an empty or
                // invalid address is only logged.
                Process.Start(Program.OnlineHelp);
            }
            catch (Exception ex)
            {
                Tools.WriteLog(ex.Message, "OnlineHelp");
            }
        }
    }
}
