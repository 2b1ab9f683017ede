using ValnoNo.Properties;
namespace ValnoNo.Defer
{
    partial class CFCAForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CFCAForm));
            this.panInfo = new System.Windows.Forms.Panel();
            this.groupBoxFp = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtGMF_DZYX = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txtGMF_YHZH = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.txtGMF_DZDH = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.txtGMF_NSRSBH = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.txtGMF_MC = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.groupBoxJe = new System.Windows.Forms.GroupBox();
            this.DropPeriod = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.chkDzfp = new System.Windows.Forms.CheckedListBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtJe = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtjbrTel = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtjbrName = new System.Windows.Forms.TextBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnInfo = new System.Windows.Forms.Button();
            this.groupBoxName = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtZjhm = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtOldName = new System.Windows.Forms.TextBox();
            this.panPay = new System.Windows.Forms.Panel();
            this.lblYinLian = new System.Windows.Forms.Label();
            this.labWeiXin = new System.Windows.Forms.Label();
            this.picPay = new System.Windows.Forms.PictureBox();
            this.panLoading = new System.Windows.Forms.Panel();
            this.label12 = new System.Windows.Forms.Label();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panInfo.SuspendLayout();
            this.groupBoxFp.SuspendLayout();
            this.groupBoxJe.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBoxName.SuspendLayout();
            this.panPay.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPay)).BeginInit();
            this.panLoading.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.SuspendLayout();
            // 
            // panInfo
            // 
            this.panInfo.Controls.Add(this.groupBoxFp);
            this.panInfo.Controls.Add(this.groupBoxJe);
            this.panInfo.Controls.Add(this.groupBox3);
            this.panInfo.Controls.Add(this.lblTitle);
            this.panInfo.Controls.Add(this.btnInfo);
            this.panInfo.Controls.Add(this.groupBoxName);
            this.panInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panInfo.Location = new System.Drawing.Point(0, 0);
            this.panInfo.Name = "panInfo";
            this.panInfo.Size = new System.Drawing.Size(887, 567);
            this.panInfo.TabIndex = 0;
            // 
            // groupBoxFp
            // 
            this.groupBoxFp.Controls.Add(this.label7);
            this.groupBoxFp.Controls.Add(this.label6);
            this.groupBoxFp.Controls.Add(this.label5);
            this.groupBoxFp.Controls.Add(this.txtGMF_DZYX);
            this.groupBoxFp.Controls.Add(this.label17);
            this.groupBoxFp.Controls.Add(this.txtGMF_YHZH);
            this.groupBoxFp.Controls.Add(this.label29);
            this.groupBoxFp.Controls.Add(this.txtGMF_DZDH);
            this.groupBoxFp.Controls.Add(this.label28);
            this.groupBoxFp.Controls.Add(this.txtGMF_NSRSBH);
            this.groupBoxFp.Controls.Add(this.label15);
            this.groupBoxFp.Controls.Add(this.txtGMF_MC);
            this.groupBoxFp.Controls.Add(this.label13);
            this.groupBoxFp.Location = new System.Drawing.Point(17, 235);
            this.groupBoxFp.Name = "groupBoxFp";
            this.groupBoxFp.Size = new System.Drawing.Size(853, 239);
            this.groupBoxFp.TabIndex = 0;
            this.groupBoxFp.TabStop = false;
            this.groupBoxFp.Text = "发票信息";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label7.ForeColor = System.Drawing.Color.Red;
            this.label7.Location = new System.Drawing.Point(644, 203);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(49, 21);
            this.label7.TabIndex = 116;
            this.label7.Text = "*必填";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label6.ForeColor = System.Drawing.Color.Red;
            this.label6.Location = new System.Drawing.Point(644, 74);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(49, 21);
            this.label6.TabIndex = 115;
            this.label6.Text = "*必填";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.ForeColor = System.Drawing.Color.Red;
            this.label5.Location = new System.Drawing.Point(644, 32);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(49, 21);
            this.label5.TabIndex = 114;
            this.label5.Text = "*必填";
            // 
            // txtGMF_DZYX
            // 
            this.txtGMF_DZYX.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtGMF_DZYX.Location = new System.Drawing.Point(152, 200);
            this.txtGMF_DZYX.Name = "txtGMF_DZYX";
            this.txtGMF_DZYX.Size = new System.Drawing.Size(482, 29);
            this.txtGMF_DZYX.TabIndex = 113;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label17.Location = new System.Drawing.Point(23, 203);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(122, 21);
            this.label17.TabIndex = 112;
            this.label17.Text = "接收发票邮箱：";
            // 
            // txtGMF_YHZH
            // 
            this.txtGMF_YHZH.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtGMF_YHZH.Location = new System.Drawing.Point(152, 157);
            this.txtGMF_YHZH.Name = "txtGMF_YHZH";
            this.txtGMF_YHZH.Size = new System.Drawing.Size(582, 29);
            this.txtGMF_YHZH.TabIndex = 111;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label29.Location = new System.Drawing.Point(23, 159);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(122, 21);
            this.label29.TabIndex = 110;
            this.label29.Text = "开户行及账号：";
            // 
            // txtGMF_DZDH
            // 
            this.txtGMF_DZDH.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtGMF_DZDH.Location = new System.Drawing.Point(152, 114);
            this.txtGMF_DZDH.Name = "txtGMF_DZDH";
            this.txtGMF_DZDH.Size = new System.Drawing.Size(582, 29);
            this.txtGMF_DZDH.TabIndex = 109;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label28.Location = new System.Drawing.Point(39, 116);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(106, 21);
            this.label28.TabIndex = 108;
            this.label28.Text = "地址、电话：";
            // 
            // txtGMF_NSRSBH
            // 
            this.txtGMF_NSRSBH.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtGMF_NSRSBH.Location = new System.Drawing.Point(152, 71);
            this.txtGMF_NSRSBH.Name = "txtGMF_NSRSBH";
            this.txtGMF_NSRSBH.Size = new System.Drawing.Size(482, 29);
            this.txtGMF_NSRSBH.TabIndex = 105;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label15.Location = new System.Drawing.Point(23, 73);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(122, 21);
            this.label15.TabIndex = 104;
            this.label15.Text = "纳税人识别号：";
            // 
            // txtGMF_MC
            // 
            this.txtGMF_MC.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtGMF_MC.Location = new System.Drawing.Point(152, 28);
            this.txtGMF_MC.Name = "txtGMF_MC";
            this.txtGMF_MC.Size = new System.Drawing.Size(482, 29);
            this.txtGMF_MC.TabIndex = 103;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label13.Location = new System.Drawing.Point(55, 30);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(90, 21);
            this.label13.TabIndex = 102;
            this.label13.Text = "发票抬头：";
            // 
            // groupBoxJe
            // 
            this.groupBoxJe.Controls.Add(this.DropPeriod);
            this.groupBoxJe.Controls.Add(this.label9);
            this.groupBoxJe.Controls.Add(this.label16);
            this.groupBoxJe.Controls.Add(this.chkDzfp);
            this.groupBoxJe.Controls.Add(this.label11);
            this.groupBoxJe.Controls.Add(this.txtJe);
            this.groupBoxJe.Location = new System.Drawing.Point(17, 174);
            this.groupBoxJe.Name = "groupBoxJe";
            this.groupBoxJe.Size = new System.Drawing.Size(853, 55);
            this.groupBoxJe.TabIndex = 151;
            this.groupBoxJe.TabStop = false;
            this.groupBoxJe.Text = "延期费用";
            // 
            // DropPeriod
            // 
            this.DropPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DropPeriod.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.DropPeriod.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.DropPeriod.FormattingEnabled = true;
            this.DropPeriod.Location = new System.Drawing.Point(124, 21);
            this.DropPeriod.Name = "DropPeriod";
            this.DropPeriod.Size = new System.Drawing.Size(142, 29);
            this.DropPeriod.TabIndex = 153;
            this.DropPeriod.SelectedValueChanged += new System.EventHandler(this.DropPeriod_SelectedValueChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label9.Location = new System.Drawing.Point(505, 25);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(74, 21);
            this.label9.TabIndex = 154;
            this.label9.Text = "电子发票";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label16.Location = new System.Drawing.Point(9, 25);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(74, 21);
            this.label16.TabIndex = 152;
            this.label16.Text = "延期时间";
            // 
            // chkDzfp
            // 
            this.chkDzfp.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.chkDzfp.CheckOnClick = true;
            this.chkDzfp.ColumnWidth = 80;
            this.chkDzfp.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.chkDzfp.FormattingEnabled = true;
            this.chkDzfp.Location = new System.Drawing.Point(610, 23);
            this.chkDzfp.MultiColumn = true;
            this.chkDzfp.Name = "chkDzfp";
            this.chkDzfp.Size = new System.Drawing.Size(233, 24);
            this.chkDzfp.TabIndex = 153;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label11.Location = new System.Drawing.Point(281, 25);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(68, 21);
            this.label11.TabIndex = 152;
            this.label11.Text = "费用(元)";
            // 
            // txtJe
            // 
            this.txtJe.BackColor = System.Drawing.Color.White;
            this.txtJe.Location = new System.Drawing.Point(380, 21);
            this.txtJe.Name = "txtJe";
            this.txtJe.ReadOnly = true;
            this.txtJe.Size = new System.Drawing.Size(110, 29);
            this.txtJe.TabIndex = 9;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.txtjbrTel);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.txtjbrName);
            this.groupBox3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox3.Location = new System.Drawing.Point(17, 110);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(853, 58);
            this.groupBox3.TabIndex = 9;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "经办人信息";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label8.Location = new System.Drawing.Point(446, 27);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(74, 21);
            this.label8.TabIndex = 6;
            this.label8.Text = "联系电话";
            // 
            // txtjbrTel
            // 
            this.txtjbrTel.BackColor = System.Drawing.Color.White;
            this.txtjbrTel.Location = new System.Drawing.Point(542, 23);
            this.txtjbrTel.Name = "txtjbrTel";
            this.txtjbrTel.Size = new System.Drawing.Size(304, 29);
            this.txtjbrTel.TabIndex = 7;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label10.Location = new System.Drawing.Point(9, 27);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(90, 21);
            this.label10.TabIndex = 2;
            this.label10.Text = "经办人姓名";
            // 
            // txtjbrName
            // 
            this.txtjbrName.BackColor = System.Drawing.Color.White;
            this.txtjbrName.Location = new System.Drawing.Point(110, 23);
            this.txtjbrName.Name = "txtjbrName";
            this.txtjbrName.Size = new System.Drawing.Size(304, 29);
            this.txtjbrName.TabIndex = 3;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lblTitle.ForeColor = System.Drawing.Color.Red;
            this.lblTitle.Location = new System.Drawing.Point(21, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(618, 21);
            this.lblTitle.TabIndex = 8;
            this.lblTitle.Text = "注意：延期之前请确认锁内没有已经上传等待开标的项目，否则将导致延期后无法使用";
            // 
            // btnInfo
            // 
            this.btnInfo.BackColor = System.Drawing.Color.DodgerBlue;
            this.btnInfo.ForeColor = System.Drawing.Color.White;
            this.btnInfo.Location = new System.Drawing.Point(347, 489);
            this.btnInfo.Name = "btnInfo";
            this.btnInfo.Size = new System.Drawing.Size(190, 56);
            this.btnInfo.TabIndex = 150;
            this.btnInfo.Text = "下一步";
            this.btnInfo.UseVisualStyleBackColor = false;
            this.btnInfo.Click += new System.EventHandler(this.btnInfo_Click);
            // 
            // groupBoxName
            // 
            this.groupBoxName.Controls.Add(this.label3);
            this.groupBoxName.Controls.Add(this.txtZjhm);
            this.groupBoxName.Controls.Add(this.label1);
            this.groupBoxName.Controls.Add(this.txtOldName);
            this.groupBoxName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBoxName.Location = new System.Drawing.Point(17, 41);
            this.groupBoxName.Name = "groupBoxName";
            this.groupBoxName.Size = new System.Drawing.Size(853, 65);
            this.groupBoxName.TabIndex = 8;
            this.groupBoxName.TabStop = false;
            this.groupBoxName.Text = "用户信息";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label3.Location = new System.Drawing.Point(446, 27);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 21);
            this.label3.TabIndex = 6;
            this.label3.Text = "证件号码";
            // 
            // txtZjhm
            // 
            this.txtZjhm.BackColor = System.Drawing.Color.White;
            this.txtZjhm.Location = new System.Drawing.Point(542, 23);
            this.txtZjhm.Name = "txtZjhm";
            this.txtZjhm.ReadOnly = true;
            this.txtZjhm.Size = new System.Drawing.Size(304, 29);
            this.txtZjhm.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.Location = new System.Drawing.Point(9, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 21);
            this.label1.TabIndex = 2;
            this.label1.Text = "用户名称";
            // 
            // txtOldName
            // 
            this.txtOldName.BackColor = System.Drawing.Color.White;
            this.txtOldName.Location = new System.Drawing.Point(110, 23);
            this.txtOldName.Name = "txtOldName";
            this.txtOldName.ReadOnly = true;
            this.txtOldName.Size = new System.Drawing.Size(304, 29);
            this.txtOldName.TabIndex = 3;
            // 
            // panPay
            // 
            this.panPay.Controls.Add(this.lblYinLian);
            this.panPay.Controls.Add(this.labWeiXin);
            this.panPay.Controls.Add(this.picPay);
            this.panPay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panPay.Location = new System.Drawing.Point(0, 0);
            this.panPay.Name = "panPay";
            this.panPay.Size = new System.Drawing.Size(887, 567);
            this.panPay.TabIndex = 1;
            // 
            // lblYinLian
            // 
            this.lblYinLian.AutoSize = true;
            this.lblYinLian.Font = new System.Drawing.Font("微软雅黑", 16F);
            this.lblYinLian.Location = new System.Drawing.Point(288, 82);
            this.lblYinLian.Name = "lblYinLian";
            this.lblYinLian.Size = new System.Drawing.Size(343, 30);
            this.lblYinLian.TabIndex = 2;
            this.lblYinLian.Text = "支持微信、支付宝、银联扫码支付";
            this.lblYinLian.Visible = false;
            // 
            // labWeiXin
            // 
            this.labWeiXin.AutoSize = true;
            this.labWeiXin.Font = new System.Drawing.Font("微软雅黑", 16F);
            this.labWeiXin.Location = new System.Drawing.Point(350, 119);
            this.labWeiXin.Name = "labWeiXin";
            this.labWeiXin.Size = new System.Drawing.Size(189, 30);
            this.labWeiXin.TabIndex = 1;
            this.labWeiXin.Text = "使用微信扫码支付";
            this.labWeiXin.Visible = false;
            // 
            // picPay
            // 
            this.picPay.Location = new System.Drawing.Point(293, 133);
            this.picPay.Name = "picPay";
            this.picPay.Size = new System.Drawing.Size(300, 300);
            this.picPay.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picPay.TabIndex = 0;
            this.picPay.TabStop = false;
            // 
            // panLoading
            // 
            this.panLoading.Controls.Add(this.label12);
            this.panLoading.Controls.Add(this.pictureBox4);
            this.panLoading.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panLoading.Location = new System.Drawing.Point(0, 0);
            this.panLoading.Name = "panLoading";
            this.panLoading.Size = new System.Drawing.Size(887, 567);
            this.panLoading.TabIndex = 2;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("宋体", 16F);
            this.label12.Location = new System.Drawing.Point(254, 369);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(340, 22);
            this.label12.TabIndex = 1;
            this.label12.Text = "请稍等，正在处理，请不要拔出CA锁";
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = global::ValnoNo.Properties.Resources.loading1;
            this.pictureBox4.Location = new System.Drawing.Point(318, 118);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(235, 200);
            this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox4.TabIndex = 0;
            this.pictureBox4.TabStop = false;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // CFCAForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(887, 567);
            this.Controls.Add(this.panInfo);
            this.Controls.Add(this.panLoading);
            this.Controls.Add(this.panPay);
            this.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "CFCAForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CA延期";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CFCAForm_FormClosing);
            this.Shown += new System.EventHandler(this.CFCAForm_Shown);
            this.panInfo.ResumeLayout(false);
            this.panInfo.PerformLayout();
            this.groupBoxFp.ResumeLayout(false);
            this.groupBoxFp.PerformLayout();
            this.groupBoxJe.ResumeLayout(false);
            this.groupBoxJe.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBoxName.ResumeLayout(false);
            this.groupBoxName.PerformLayout();
            this.panPay.ResumeLayout(false);
            this.panPay.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPay)).EndInit();
            this.panLoading.ResumeLayout(false);
            this.panLoading.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panInfo;
        private System.Windows.Forms.Panel panPay;
        private System.Windows.Forms.Panel panLoading;
        private System.Windows.Forms.TextBox txtOldName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtZjhm;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBoxName;
        private System.Windows.Forms.Button btnInfo;
        private System.Windows.Forms.GroupBox groupBoxJe;
        private System.Windows.Forms.TextBox txtJe;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckedListBox chkDzfp;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.GroupBox groupBoxFp;
        private System.Windows.Forms.TextBox txtGMF_DZYX;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtGMF_YHZH;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.TextBox txtGMF_DZDH;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.TextBox txtGMF_NSRSBH;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtGMF_MC;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtjbrTel;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtjbrName;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.PictureBox picPay;
        private System.Windows.Forms.Label labWeiXin;
        private System.Windows.Forms.Label lblYinLian;
        private System.Windows.Forms.ComboBox DropPeriod;
        private System.Windows.Forms.Label label16;
    }
}
