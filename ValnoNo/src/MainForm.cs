/*
 * Runs the main borderless window. A top bar of four navigation tiles decides which of four
 * full-size content panels in splitContainer2's upper half is in front, and each content panel
 * holds one user control. Navigation depends on names: a tile "panX" maps to the content panel
 * "panX_Main", and an icon "picX" maps to its tile by replacing "pic" with "pan". A WMI watcher
 * started on Load reports USB arrival and removal, and a known device shows the window and reruns
 * uC_Yjjc's check. Close and minimize only hide the window, which comes back through the tray
 * icon.
 */
using ValnoNo.Helper;
using ValnoNo.Properties;
using ValnoNo.UC;
using certreqLib;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Management;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using uni_certreq_test;

namespace ValnoNo
{
	public class MainForm : Form
	{
		/// <summary>
		/// Set on a left press over label4; label4_MouseMove uses it to place the form while
		/// isMouseDown is true.
		/// </summary>
		private Point mouseOffset;

		private PictureBox activepic;

		private UserControl activeuc;

		/// <summary>
		/// This message, with HTCAPTION, makes a press in the top bar act as a press on a title
		/// bar, so Windows drags the borderless form.
		/// </summary>
		private const int WM_NCLBUTTONDOWN = 161;

		private const int HTCAPTION = 2;

		private SplitContainer splitContainer1;

		private PictureBox picYjjc;

		private Panel panYjjc;

		private Label label1;

		private Panel panHelp;

		private Label label4;

		private PictureBox picHelp;

		private Panel panYwbl;

		private Label label3;

		private PictureBox picYwbl;

		private Panel panHome;

		private Label label2;

		private PictureBox picHome;

		private Label lblAPP_TITLE;

		private Label lblAPP_NAME;

		private SplitContainer splitContainer2;

		private Label lblVersion;

		private Label lblJcgx;

		private Label lblKfdh;

		private PictureBox picMin;

		private PictureBox picClose;

		private Panel panHome_Main;

		private Panel panYjjc_Main;

		private Panel panYwbl_Main;

		private Panel panHelp_Main;

		private NotifyIcon notifyIcon1;

		private Label labyc;

		[DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
		public static extern bool ReleaseCapture();

		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

		public UC_Yjjc uC_Yjjc = new UC_Yjjc();

		public UC_Home uC_Home = new UC_Home();

		public UC_Ywbl uC_Ywbl = new UC_Ywbl();

		/// <summary>
		/// Holds the tile that SetBackColor last highlighted; the hover handlers skip repainting
		/// when it is unchanged.
		/// </summary>
		private string hoverName = "";

		private string clickName = "";

		private bool isMouseDown = false;

		private USB ezUSB = new USB();

		private IContainer components = null;

		/// <summary>
		/// InitializeComponent must run first because every later step uses its controls. The
		/// window starts with the Home tile highlighted and the Home content panel in front.
		/// </summary>
		public MainForm()
		{
			this.InitializeComponent();
			CheckForIllegalCrossThreadCalls = false;
			this.Init();
			this.BindChangeColor();
			this.panHome.BackColor = SystemColors.MenuHighlight;
			this.BindUc();
			this.ActiveUC("panHome");
		}

		private void Init()
		{
			this.lblVersion.Text = "当前版本号：" + Program.APP_VERSION_STR;
			this.lblAPP_TITLE.Text = Program.APP_TITLE + "专用";
			this.lblAPP_NAME.Text = Program.APP_NAME;
			this.notifyIcon1.Text = Program.APP_TITLE + Program.APP_NAME;
		}

		private void BindUc()
		{
			this.panHome_Main.Controls.Add(this.uC_Home);
			this.panYjjc_Main.Controls.Add(this.uC_Yjjc);
			this.panYwbl_Main.Controls.Add(this.uC_Ywbl);
			this.panHelp_Main.Controls.Add(new UC_Help());
		}

		private void BindChangeColor()
		{
			this.panHome.MouseHover += this.PanNav_MouseHover;
			this.panYjjc.MouseHover += this.PanNav_MouseHover;
			this.panYwbl.MouseHover += this.PanNav_MouseHover;
			this.panHelp.MouseHover += this.PanNav_MouseHover;
			this.picHome.MouseHover += this.PicNav_MouseHover;
			this.picYjjc.MouseHover += this.PicNav_MouseHover;
			this.picYwbl.MouseHover += this.PicNav_MouseHover;
			this.picHelp.MouseHover += this.PicNav_MouseHover;
			this.panHome.Click += this.PanNav_Click;
			this.picHome.Click += this.PicNav_Click;
			this.panYjjc.Click += this.PanNav_Click;
			this.picYjjc.Click += this.PicNav_Click;
			this.panYwbl.Click += this.PanNav_Click;
			this.picYwbl.Click += this.PicNav_Click;
			this.panHelp.Click += this.PanNav_Click;
			this.picHelp.Click += this.PicNav_Click;
		}

		/// <summary>
		/// Looks the panel up by key, so "panYwbl" brings "panYwbl_Main" forward. An unknown name
		/// gives a null lookup and throws. The Ywbl list is rebuilt every time that page is shown.
		/// </summary>
		public void ActiveUC(string name)
		{
			this.splitContainer2.Panel1.Controls[name + "_Main"].BringToFront();
			if (name == "panYwbl")
			{
				this.uC_Ywbl.BindYwList();
			}
		}

		private void PicNav_Click(object sender, EventArgs e)
		{
			// For example, "picYjjc" becomes "panYjjc".
			string text = ((PictureBox)sender).Name.Replace("pic", "pan");
			if (this.clickName != text)
			{
				this.ActiveUC(text);
			}
		}

		private void PanNav_Click(object sender, EventArgs e)
		{
			// Panel names already start with "pan", so the replace leaves them as they are.
			string text = ((Panel)sender).Name.Replace("pic", "pan");
			if (this.clickName != text)
			{
				this.ActiveUC(text);
			}
		}

		private void PicNav_MouseHover(object sender, EventArgs e)
		{
			string text = ((PictureBox)sender).Name.Replace("pic", "pan");
			if (this.hoverName != text)
			{
				this.SetBackColor(text);
			}
		}

		private void PanNav_MouseHover(object sender, EventArgs e)
		{
			string text = ((Panel)sender).Name.Replace("pic", "pan");
			if (this.hoverName != text)
			{
				this.SetBackColor(text);
			}
		}

		/// <summary>
		/// Hiding keeps the process and its USB watcher running.
		/// </summary>
		private void btnClose_Click(object sender, EventArgs e)
		{
			base.Hide();
		}

		private void btnMin_Click(object sender, EventArgs e)
		{
			base.Hide();
		}

		private void label4_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// With e.X = 10 and a frame width of 4, x is -14; MouseMove then adds 5, so the
				// form's left edge sits 9 pixels left of the cursor.
				int x = -e.X - SystemInformation.FrameBorderSize.Width;
				int y = -e.Y - SystemInformation.CaptionHeight - SystemInformation.FrameBorderSize.Height;
				this.mouseOffset = new Point(x, y);
				this.isMouseDown = true;
			}
		}

		private void label4_MouseMove(object sender, MouseEventArgs e)
		{
			if (this.isMouseDown)
			{
				Point mousePosition = Control.MousePosition;
				mousePosition.Offset(this.mouseOffset.X + 5, this.mouseOffset.Y + 20);
				base.Location = mousePosition;
			}
		}

		private void label4_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				this.isMouseDown = false;
			}
		}

		private void ni_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			base.Show();
		}

		private void tsmi_exit_Click(object sender, EventArgs e)
		{
			// On Yes the form is disposed before the message loop is ended.
			DialogResult dialogResult = MessageBox.Show("确定退出程序？", "提示", MessageBoxButtons.YesNo);
			if (dialogResult == DialogResult.Yes)
			{
				base.Dispose();
				Application.ExitThread();
				Application.Exit();
			}
		}

		/// <summary>
		/// Searches only the form's direct children for "pic"+index and "uc"+index. It hides the
		/// current one and shows the match. If the picture is already active, the method returns
		/// before the user control step; if nothing matches, nothing changes.
		/// </summary>
		public void ActiveLabel(int index)
		{
			Control[] array = base.Controls.Find("pic" + index, false);
			if (array.Length == 1)
			{
				if (this.activepic.Name == (array[0] as PictureBox).Name)
				{
					return;
				}
				this.activepic.Hide();
				array[0].Show();
				this.activepic = (array[0] as PictureBox);
			}
			Control[] array2 = base.Controls.Find("uc" + index, false);
			if (array2.Length == 1)
			{
				if (this.activeuc.Name == (array2[0] as UserControl).Name)
				{
					return;
				}
				this.activeuc.Hide();
				array2[0].Show();
				this.activeuc = (array2[0] as UserControl);
			}
		}

		private void label1_Click(object sender, EventArgs e)
		{
			this.ActiveLabel(1);
		}

		private void label2_Click(object sender, EventArgs e)
		{
			this.ActiveLabel(2);
		}

		private void label3_Click(object sender, EventArgs e)
		{
			this.ActiveLabel(3);
			new PDFForm().Show();
		}

		private void label4_Click(object sender, EventArgs e)
		{
			this.ActiveLabel(4);
		}

		private void button1_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Changes the highlight and the content panel together, so the two stay in step.
		/// </summary>
		public void ViewCert()
		{
			this.SetBackColor("panHome");
			this.ActiveUC("panHome");
		}

		/// <summary>
		/// cc may be null; ReLoadCert passes null when no certificates load.
		/// </summary>
		public void LoadCert(ICertificateCollectionX cc)
		{
			this.uC_Home.GetCertList(cc);
			this.uC_Ywbl.GetCertList(cc);
		}

		private void MainForm_Shown(object sender, EventArgs e)
		{
			this.uC_Yjjc.InitTest();
		}

		private void lable6_Click(object sender, EventArgs e)
		{
			this.Update();
		}

		private new void Update()
		{
			// Expects a JSON array and reads OUTVERSION and ADRESS from its first element. An
			// empty array shows nothing, and a non-integer OUTVERSION throws. UpdateForm gets
			// "current-new", for example "3-5".
			string webResult = Tools.WebGet("http://manager.vendor.example/Admin/ToolsAPI.aspx?id=" + Program.APP_ID + "&select=SelectVersionbyId");
			List<Hashtable> list = JsonConvert.DeserializeObject<List<Hashtable>>(webResult);
			if (list.Count > 0)
			{
				int num = int.Parse(list[0]["OUTVERSION"].ToString());
				string address = list[0]["ADRESS"].ToString();
				new UpdateForm(address, Program.APP_VERSION.ToString() + "-" + num).Show();
			}
		}

		private void lblversion_Click(object sender, EventArgs e)
		{
			new RenewForm().ShowDialog();
		}

		/// <summary>
		/// Resets all four tiles to DodgerBlue, then highlights the one named. The name must be a
		/// tile in splitContainer1.Panel1, or the cast gives null and the assignment throws.
		/// </summary>
		public void SetBackColor(string name)
		{
			this.hoverName = name;
			this.panHome.BackColor = Color.DodgerBlue;
			this.panYjjc.BackColor = Color.DodgerBlue;
			this.panYwbl.BackColor = Color.DodgerBlue;
			this.panHelp.BackColor = Color.DodgerBlue;
			(this.splitContainer1.Panel1.Controls[name] as Panel).BackColor = SystemColors.MenuHighlight;
		}

		private void picMin_Click(object sender, EventArgs e)
		{
			base.Hide();
		}

		private void picClose_Click(object sender, EventArgs e)
		{
			base.Hide();
		}

		/// <summary>
		/// The press captured the mouse for the panel; releasing it first lets the caption message
		/// start a normal window move.
		/// </summary>
		private void splitContainer1_Panel1_MouseDown(object sender, MouseEventArgs e)
		{
			MainForm.ReleaseCapture();
			MainForm.SendMessage(base.Handle, WM_NCLBUTTONDOWN, HTCAPTION, 0);
		}

		private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
		{
			base.Show();
		}

		private void MainForm_Load(object sender, EventArgs e)
		{
			// One handler serves both arrival and removal, and a three-second interval is passed
			// to the watcher.
			this.ezUSB.AddUSBEventWatcher(this.USBEventHandler, this.USBEventHandler, new TimeSpan(0, 0, 3));
		}

		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				// A failure here is only shown, so it never stops the form from closing.
				this.ezUSB.RemoveUSBEventWatcher();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Arrival and removal come in the same handler and are told apart by the WMI event class
		/// name.
		/// </summary>
		private void USBEventHandler(object sender, EventArrivedEventArgs e)
		{
			// WMI raises its events on a thread of its own: the window is shown and changed on its
			// own thread.
			if (base.InvokeRequired)
			{
				base.BeginInvoke(new EventArrivedEventHandler(this.USBEventHandler), sender, e);
				return;
			}
			if (e.NewEvent.ClassPath.ClassName == "__InstanceCreationEvent")
			{
				this.USBJc(USB.WhoUSBControllerDevice(e), true);
			}
			else if (e.NewEvent.ClassPath.ClassName == "__InstanceDeletionEvent")
			{
				this.USBJc(USB.WhoUSBControllerDevice(e), false);
			}
		}

		/// <summary>
		/// Builds "VID_xxxx&amp;PID_yyyy" with upper-case hex padded to four digits, so Vid 0x96E
		/// gives "096E", and looks for it as a substring of Dependent. The first match ends both
		/// loops. Devices not in Tools.initUsbModels are ignored.
		/// </summary>
		private void USBJc(USBControllerDevice[] arrUSB, bool insert)
		{
			bool flag = false;
			for (int i = 0; i < arrUSB.Length; i++)
			{
				USBControllerDevice uSBControllerDevice = arrUSB[i];
				string dependent = uSBControllerDevice.Dependent;
				foreach (InitUsbModel current in Tools.initUsbModels)
				{
					string text = string.Format("{0:X}", current.Vid).PadLeft(4, '0');
					string text2 = string.Format("{0:X}", current.Pid).PadLeft(4, '0');
					Console.WriteLine(dependent + "\tVID_" + text + "&PID_" + text2);
					if (dependent.IndexOf("VID_" + text + "&PID_" + text2) > -1)
					{
						flag = true;
						break;
					}
				}
				if (flag)
				{
					break;
				}
			}
			if (flag)
			{
				// Insertion brings the window up on the Yjjc page. Removal clears the home tip and
				// reruns the check without switching pages.
				if (insert)
				{
					base.Show();
					this.ActiveUC("panYjjc");
					this.SetBackColor("panYjjc");
					this.uC_Yjjc.currentState = UC.ButtonState.Test;
					this.uC_Yjjc.InitTest();
					return;
				}
				this.uC_Home.SetTip("");
				this.uC_Yjjc.currentState = UC.ButtonState.Test;
				this.uC_Yjjc.InitTest();
			}
		}

		public void ReLoadCert()
		{
			try
			{
				ICertificateCollectionX certificateCollectionX = new CertificateCollectionX();
				// Interface 1 is chosen when that provider name is not among Program.lisCsp.
				if (!Program.lisCsp.Contains("HenryTech Cryptographic Service Provider"))
				{
					certificateCollectionX.CryptoInterface = 1;
				}
				certificateCollectionX.Load();
				// An empty load and a thrown exception both push null, so the hosted controls show
				// no certificates.
				if (certificateCollectionX.Size > 0)
				{
					this.LoadCert(certificateCollectionX);
				}
				else
				{
					this.LoadCert(null);
				}
			}
			catch (Exception ex)
			{
				Tools.WriteLog(ex.Message, "ReLoadCert");
				this.LoadCert(null);
			}
		}

		public void ReLoadYwList()
		{
			this.uC_Ywbl.BindYwList();
		}

		public void SetTip(string msg)
		{
			this.uC_Home.SetTip(msg);
		}

		private void labyc_Click(object sender, EventArgs e)
		{
			// The label stays hidden while the command starts and for two seconds after.
			this.labyc.Visible = false;
			string text = Application.StartupPath + "\\package\\SunloginClient.exe --mod=green --admin=1";
			// "Program Files (x86)" must be replaced first; otherwise the shorter match would
			// leave " (x86)" and its space in the unquoted path.
			text = text.Replace("Program Files (x86)", "progra~2").Replace("Program Files", "progra~1");
			CmdHelper.ExeCommand(text);
			// The label comes back after two seconds without holding up the window.
			System.Threading.Tasks.Task.Delay(2000).ContinueWith(t => this.labyc.Visible = true, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
		}

		private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
		{
		}

		/// <summary>
		/// Disposes designer-owned components, such as the tray icon, before the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// All four content panels fill the same area, so only BringToFront decides which one is
		/// visible. The Help tile and lblJcgx start hidden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(MainForm));
			this.splitContainer1 = new SplitContainer();
			this.picClose = new PictureBox();
			this.picMin = new PictureBox();
			this.lblAPP_NAME = new Label();
			this.lblAPP_TITLE = new Label();
			this.panHelp = new Panel();
			this.label4 = new Label();
			this.picHelp = new PictureBox();
			this.panYwbl = new Panel();
			this.label3 = new Label();
			this.picYwbl = new PictureBox();
			this.panHome = new Panel();
			this.label2 = new Label();
			this.picHome = new PictureBox();
			this.panYjjc = new Panel();
			this.label1 = new Label();
			this.picYjjc = new PictureBox();
			this.splitContainer2 = new SplitContainer();
			this.panHome_Main = new Panel();
			this.panYjjc_Main = new Panel();
			this.panYwbl_Main = new Panel();
			this.panHelp_Main = new Panel();
			this.labyc = new Label();
			this.lblKfdh = new Label();
			this.lblJcgx = new Label();
			this.lblVersion = new Label();
			this.notifyIcon1 = new NotifyIcon(this.components);
			((ISupportInitialize)this.splitContainer1).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((ISupportInitialize)this.picClose).BeginInit();
			((ISupportInitialize)this.picMin).BeginInit();
			this.panHelp.SuspendLayout();
			((ISupportInitialize)this.picHelp).BeginInit();
			this.panYwbl.SuspendLayout();
			((ISupportInitialize)this.picYwbl).BeginInit();
			this.panHome.SuspendLayout();
			((ISupportInitialize)this.picHome).BeginInit();
			this.panYjjc.SuspendLayout();
			((ISupportInitialize)this.picYjjc).BeginInit();
			((ISupportInitialize)this.splitContainer2).BeginInit();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			base.SuspendLayout();
			this.splitContainer1.Dock = DockStyle.Fill;
			this.splitContainer1.FixedPanel = FixedPanel.Panel1;
			this.splitContainer1.IsSplitterFixed = true;
			this.splitContainer1.Location = new Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = Orientation.Horizontal;
			this.splitContainer1.Panel1.BackColor = Color.DodgerBlue;
			this.splitContainer1.Panel1.Controls.Add(this.picClose);
			this.splitContainer1.Panel1.Controls.Add(this.picMin);
			this.splitContainer1.Panel1.Controls.Add(this.lblAPP_NAME);
			this.splitContainer1.Panel1.Controls.Add(this.lblAPP_TITLE);
			this.splitContainer1.Panel1.Controls.Add(this.panHelp);
			this.splitContainer1.Panel1.Controls.Add(this.panYwbl);
			this.splitContainer1.Panel1.Controls.Add(this.panHome);
			this.splitContainer1.Panel1.Controls.Add(this.panYjjc);
			this.splitContainer1.Panel1.MouseDown += this.splitContainer1_Panel1_MouseDown;
			this.splitContainer1.Panel2.BackColor = SystemColors.Window;
			this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
			this.splitContainer1.Size = new Size(900, 623);
			this.splitContainer1.SplitterDistance = 106;
			this.splitContainer1.TabIndex = 0;
			this.splitContainer1.TabStop = false;
			this.picClose.Image = (Resources.关闭);
			this.picClose.Location = new Point(876, 3);
			this.picClose.Name = "picClose";
			this.picClose.Size = new Size(21, 17);
			this.picClose.SizeMode =PictureBoxSizeMode.CenterImage;
			this.picClose.TabIndex = 6;
			this.picClose.TabStop = false;
			this.picClose.Click += this.picClose_Click;
			this.picMin.Image = (Resources.最小化);
			this.picMin.Location = new Point(844, 3);
			this.picMin.Name = "picMin";
			this.picMin.Size = new Size(21, 17);
			this.picMin.SizeMode = PictureBoxSizeMode.CenterImage;
			this.picMin.TabIndex = 5;
			this.picMin.TabStop = false;
			this.picMin.Click += this.picMin_Click;
			this.lblAPP_NAME.AutoSize = true;
			this.lblAPP_NAME.Font = new Font("微软雅黑", 16f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.lblAPP_NAME.ForeColor = Color.White;
			this.lblAPP_NAME.Location = new Point(766, 67);
			this.lblAPP_NAME.Name = "lblAPP_NAME";
			this.lblAPP_NAME.Size = new Size(131, 30);
			this.lblAPP_NAME.TabIndex = 4;
			this.lblAPP_NAME.Text = "CA投标助手";
			this.lblAPP_TITLE.AutoSize = true;
			this.lblAPP_TITLE.Font = new Font("微软雅黑", 20f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.lblAPP_TITLE.ForeColor = Color.White;
			this.lblAPP_TITLE.Location = new Point(529, 38);
			this.lblAPP_TITLE.Name = "lblAPP_TITLE";
			this.lblAPP_TITLE.Size = new Size(231, 35);
			this.lblAPP_TITLE.TabIndex = 3;
			this.lblAPP_TITLE.Text = "示例交易平台专用";
			this.panHelp.Controls.Add(this.label4);
			this.panHelp.Controls.Add(this.picHelp);
			this.panHelp.Cursor = Cursors.Hand;
			this.panHelp.Location = new Point(317, 3);
			this.panHelp.Name = "panHelp";
			this.panHelp.Size = new Size(105, 100);
			this.panHelp.TabIndex = 2;
			this.panHelp.Visible = false;
			this.label4.AutoSize = true;
			this.label4.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.label4.ForeColor = Color.White;
			this.label4.Location = new Point(20, 73);
			this.label4.Name = "label4";
			this.label4.Size = new Size(74, 21);
			this.label4.TabIndex = 1;
			this.label4.Text = "在线帮助";
			this.picHelp.Image = (Resources.在线帮助__1_1);
			this.picHelp.Location = new Point(34, 22);
			this.picHelp.Name = "picHelp";
			this.picHelp.Size = new Size(48, 48);
			this.picHelp.SizeMode = PictureBoxSizeMode.Zoom;
			this.picHelp.TabIndex = 0;
			this.picHelp.TabStop = false;
			this.panYwbl.Controls.Add(this.label3);
			this.panYwbl.Controls.Add(this.picYwbl);
			this.panYwbl.Cursor = Cursors.Hand;
			this.panYwbl.Location = new Point(212, 3);
			this.panYwbl.Name = "panYwbl";
			this.panYwbl.Size = new Size(105, 100);
			this.panYwbl.TabIndex = 2;
			this.label3.AutoSize = true;
			this.label3.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.label3.ForeColor = Color.White;
			this.label3.Location = new Point(18, 73);
			this.label3.Name = "label3";
			this.label3.Size = new Size(74, 21);
			this.label3.TabIndex = 1;
			this.label3.Text = "业务办理";
			this.picYwbl.Image = (Resources.业务办理);
			this.picYwbl.Location = new Point(32, 22);
			this.picYwbl.Name = "picYwbl";
			this.picYwbl.Size = new Size(48, 48);
			this.picYwbl.SizeMode = PictureBoxSizeMode.Zoom;
			this.picYwbl.TabIndex = 0;
			this.picYwbl.TabStop = false;
			this.panHome.BackColor = Color.DodgerBlue;
			this.panHome.Controls.Add(this.label2);
			this.panHome.Controls.Add(this.picHome);
			this.panHome.Cursor = Cursors.Hand;
			this.panHome.Location = new Point(2, 3);
			this.panHome.Name = "panHome";
			this.panHome.Size = new Size(105, 100);
			this.panHome.TabIndex = 2;
			this.label2.AutoSize = true;
			this.label2.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.label2.ForeColor = Color.White;
			this.label2.Location = new Point(33, 73);
			this.label2.Name = "label2";
			this.label2.Size = new Size(42, 21);
			this.label2.TabIndex = 1;
			this.label2.Text = "首页";
			this.picHome.Image = (Resources.首页_首页);
			this.picHome.Location = new Point(27, 22);
			this.picHome.Name = "picHome";
			this.picHome.Size = new Size(48, 48);
			this.picHome.SizeMode = PictureBoxSizeMode.Zoom;
			this.picHome.TabIndex = 0;
			this.picHome.TabStop = false;
			this.panYjjc.Controls.Add(this.label1);
			this.panYjjc.Controls.Add(this.picYjjc);
			this.panYjjc.Cursor = Cursors.Hand;
			this.panYjjc.Location = new Point(107, 3);
			this.panYjjc.Name = "panYjjc";
			this.panYjjc.Size = new Size(105, 100);
			this.panYjjc.TabIndex = 1;
			this.label1.AutoSize = true;
			this.label1.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.label1.ForeColor = Color.White;
			this.label1.Location = new Point(18, 73);
			this.label1.Name = "label1";
			this.label1.Size = new Size(74, 21);
			this.label1.TabIndex = 1;
			this.label1.Text = "一键检测";
			this.picYjjc.Image = (Resources.一键检测1);
			this.picYjjc.Location = new Point(32, 22);
			this.picYjjc.Name = "picYjjc";
			this.picYjjc.Size = new Size(48, 48);
			this.picYjjc.SizeMode = PictureBoxSizeMode.Zoom;
			this.picYjjc.TabIndex = 0;
			this.picYjjc.TabStop = false;
			this.splitContainer2.Dock = DockStyle.Fill;
			this.splitContainer2.FixedPanel = FixedPanel.Panel1;
			this.splitContainer2.IsSplitterFixed = true;
			this.splitContainer2.Location = new Point(0, 0);
			this.splitContainer2.Name = "splitContainer2";
			this.splitContainer2.Orientation = Orientation.Horizontal;
			this.splitContainer2.Panel1.Controls.Add(this.panHome_Main);
			this.splitContainer2.Panel1.Controls.Add(this.panYjjc_Main);
			this.splitContainer2.Panel1.Controls.Add(this.panYwbl_Main);
			this.splitContainer2.Panel1.Controls.Add(this.panHelp_Main);
			this.splitContainer2.Panel2.BackColor = SystemColors.Control;
			this.splitContainer2.Panel2.Controls.Add(this.labyc);
			this.splitContainer2.Panel2.Controls.Add(this.lblKfdh);
			this.splitContainer2.Panel2.Controls.Add(this.lblJcgx);
			this.splitContainer2.Panel2.Controls.Add(this.lblVersion);
			this.splitContainer2.Size = new Size(900, 513);
			this.splitContainer2.SplitterDistance = 476;
			this.splitContainer2.TabIndex = 0;
			this.splitContainer2.TabStop = false;
			this.panHome_Main.Dock = DockStyle.Fill;
			this.panHome_Main.Location = new Point(0, 0);
			this.panHome_Main.Name = "panHome_Main";
			this.panHome_Main.Size = new Size(900, 476);
			this.panHome_Main.TabIndex = 0;
			this.panYjjc_Main.Dock = DockStyle.Fill;
			this.panYjjc_Main.Location = new Point(0, 0);
			this.panYjjc_Main.Name = "panYjjc_Main";
			this.panYjjc_Main.Size = new Size(900, 476);
			this.panYjjc_Main.TabIndex = 1;
			this.panYwbl_Main.Dock = DockStyle.Fill;
			this.panYwbl_Main.Location = new Point(0, 0);
			this.panYwbl_Main.Name = "panYwbl_Main";
			this.panYwbl_Main.Size = new Size(900, 476);
			this.panYwbl_Main.TabIndex = 2;
			this.panHelp_Main.Dock = DockStyle.Fill;
			this.panHelp_Main.Location = new Point(0, 0);
			this.panHelp_Main.Name = "panHelp_Main";
			this.panHelp_Main.Size = new Size(900, 476);
			this.panHelp_Main.TabIndex = 3;
			this.labyc.AutoSize = true;
			this.labyc.Cursor = Cursors.Hand;
			this.labyc.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.labyc.ForeColor = Color.DodgerBlue;
			this.labyc.Location = new Point(422, 8);
			this.labyc.Name = "labyc";
			this.labyc.Size = new Size(80, 17);
			this.labyc.TabIndex = 3;
			this.labyc.Text = "启动远程软件";
			this.labyc.Click += this.labyc_Click;
			this.lblKfdh.AutoSize = true;
			this.lblKfdh.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.lblKfdh.ForeColor = SystemColors.ControlText;
			this.lblKfdh.Location = new Point(740, 8);
			this.lblKfdh.Name = "lblKfdh";
			this.lblKfdh.Size = new Size(148, 17);
			this.lblKfdh.TabIndex = 2;
			this.lblKfdh.Text = "客服电话：400-000-0000";
			this.lblJcgx.AutoSize = true;
			this.lblJcgx.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.lblJcgx.ForeColor = Color.DodgerBlue;
			this.lblJcgx.Location = new Point(136, 8);
			this.lblJcgx.Name = "lblJcgx";
			this.lblJcgx.Size = new Size(56, 17);
			this.lblJcgx.TabIndex = 1;
			this.lblJcgx.Text = "检测更新";
			this.lblJcgx.Visible = false;
			this.lblVersion.AutoSize = true;
			this.lblVersion.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.lblVersion.ForeColor = SystemColors.ControlText;
			this.lblVersion.Location = new Point(11, 8);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new Size(107, 17);
			this.lblVersion.TabIndex = 0;
			this.lblVersion.Text = "当前版本号：1.0.1";
			this.lblVersion.Click += this.lblversion_Click;
			this.notifyIcon1.Icon = ((Icon)componentResourceManager.GetObject("notifyIcon1.Icon"));
			this.notifyIcon1.Text = "notifyIcon1";
			this.notifyIcon1.Visible = true;
			this.notifyIcon1.MouseClick += this.notifyIcon1_MouseClick;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Window;
			this.BackgroundImageLayout = ImageLayout.Stretch;
			base.ClientSize = new Size(900, 623);
			base.Controls.Add(this.splitContainer1);
			base.FormBorderStyle = FormBorderStyle.None;
			base.Icon = ((Icon)componentResourceManager.GetObject("$this.Icon"));
			base.Name = "MainForm";
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "CA投标助手";
			base.FormClosing += this.MainForm_FormClosing;
			base.FormClosed += this.MainForm_FormClosed;
			base.Load += this.MainForm_Load;
			base.Shown += this.MainForm_Shown;
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel1.PerformLayout();
			this.splitContainer1.Panel2.ResumeLayout(false);
			((ISupportInitialize)this.splitContainer1).EndInit();
			this.splitContainer1.ResumeLayout(false);
			((ISupportInitialize)this.picClose).EndInit();
			((ISupportInitialize)this.picMin).EndInit();
			this.panHelp.ResumeLayout(false);
			this.panHelp.PerformLayout();
			((ISupportInitialize)this.picHelp).EndInit();
			this.panYwbl.ResumeLayout(false);
			this.panYwbl.PerformLayout();
			((ISupportInitialize)this.picYwbl).EndInit();
			this.panHome.ResumeLayout(false);
			this.panHome.PerformLayout();
			((ISupportInitialize)this.picHome).EndInit();
			this.panYjjc.ResumeLayout(false);
			this.panYjjc.PerformLayout();
			((ISupportInitialize)this.picYjjc).EndInit();
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			this.splitContainer2.Panel2.PerformLayout();
			((ISupportInitialize)this.splitContainer2).EndInit();
			this.splitContainer2.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
}
