namespace ValnoNo.BianGeng
{
    partial class SealForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SealForm));
            this.panInfo = new System.Windows.Forms.Panel();
            this.groupBoxJe = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.chkDzfp = new System.Windows.Forms.CheckedListBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtJe = new System.Windows.Forms.TextBox();
            this.groupBoxFp = new System.Windows.Forms.GroupBox();
            this.ChkConfirmFp = new System.Windows.Forms.CheckBox();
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
            this.btnInfo = new System.Windows.Forms.Button();
            this.groupBoxSeal = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.button7 = new System.Windows.Forms.Button();
            this.label103 = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.button6 = new System.Windows.Forms.Button();
            this.label102 = new System.Windows.Forms.Label();
            this.label101 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.button5 = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panPay = new System.Windows.Forms.Panel();
            this.lblYinLian = new System.Windows.Forms.Label();
            this.labWeiXin = new System.Windows.Forms.Label();
            this.picPay = new System.Windows.Forms.PictureBox();
            this.panLoading = new System.Windows.Forms.Panel();
            this.labTip = new System.Windows.Forms.Label();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.panFP = new System.Windows.Forms.Panel();
            this.label18 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.picKf = new System.Windows.Forms.PictureBox();
            this.btnFp = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panFj = new System.Windows.Forms.Panel();
            this.chkConfirmInfo = new System.Windows.Forms.CheckBox();
            this.btnFj = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtjbrTel = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtjbrName = new System.Windows.Forms.TextBox();
            this.groupBoxName = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtZjhm = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtOldName = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnSqb = new System.Windows.Forms.Button();
            this.btnYyzz = new System.Windows.Forms.Button();
            this.labSqb = new System.Windows.Forms.Label();
            this.labYyzz = new System.Windows.Forms.Label();
            this.labSqbMb = new System.Windows.Forms.Label();
            this.panInfo.SuspendLayout();
            this.groupBoxJe.SuspendLayout();
            this.groupBoxFp.SuspendLayout();
            this.groupBoxSeal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panPay.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPay)).BeginInit();
            this.panLoading.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.panFP.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picKf)).BeginInit();
            this.panFj.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBoxName.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panInfo
            // 
            this.panInfo.Controls.Add(this.groupBoxJe);
            this.panInfo.Controls.Add(this.groupBoxFp);
            this.panInfo.Controls.Add(this.btnInfo);
            this.panInfo.Controls.Add(this.groupBoxSeal);
            this.panInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panInfo.Location = new System.Drawing.Point(0, 0);
            this.panInfo.Name = "panInfo";
            this.panInfo.Size = new System.Drawing.Size(887, 515);
            this.panInfo.TabIndex = 0;
            // 
            // groupBoxJe
            // 
            this.groupBoxJe.Controls.Add(this.label9);
            this.groupBoxJe.Controls.Add(this.chkDzfp);
            this.groupBoxJe.Controls.Add(this.label11);
            this.groupBoxJe.Controls.Add(this.txtJe);
            this.groupBoxJe.Location = new System.Drawing.Point(11, 7);
            this.groupBoxJe.Name = "groupBoxJe";
            this.groupBoxJe.Size = new System.Drawing.Size(853, 82);
            this.groupBoxJe.TabIndex = 182;
            this.groupBoxJe.TabStop = false;
            this.groupBoxJe.Text = "变更费用";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label9.Location = new System.Drawing.Point(347, 36);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(90, 21);
            this.label9.TabIndex = 154;
            this.label9.Text = "电子发票：";
            // 
            // chkDzfp
            // 
            this.chkDzfp.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.chkDzfp.CheckOnClick = true;
            this.chkDzfp.ColumnWidth = 80;
            this.chkDzfp.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.chkDzfp.FormattingEnabled = true;
            this.chkDzfp.Location = new System.Drawing.Point(441, 33);
            this.chkDzfp.MultiColumn = true;
            this.chkDzfp.Name = "chkDzfp";
            this.chkDzfp.Size = new System.Drawing.Size(295, 24);
            this.chkDzfp.TabIndex = 153;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label11.Location = new System.Drawing.Point(9, 36);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(84, 21);
            this.label11.TabIndex = 152;
            this.label11.Text = "费用(元)：";
            // 
            // txtJe
            // 
            this.txtJe.BackColor = System.Drawing.Color.White;
            this.txtJe.Enabled = false;
            this.txtJe.Location = new System.Drawing.Point(99, 33);
            this.txtJe.Name = "txtJe";
            this.txtJe.ReadOnly = true;
            this.txtJe.Size = new System.Drawing.Size(218, 29);
            this.txtJe.TabIndex = 9;
            // 
            // groupBoxFp
            // 
            this.groupBoxFp.Controls.Add(this.ChkConfirmFp);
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
            this.groupBoxFp.Location = new System.Drawing.Point(12, 95);
            this.groupBoxFp.Name = "groupBoxFp";
            this.groupBoxFp.Size = new System.Drawing.Size(851, 271);
            this.groupBoxFp.TabIndex = 151;
            this.groupBoxFp.TabStop = false;
            this.groupBoxFp.Text = "发票信息";
            // 
            // ChkConfirmFp
            // 
            this.ChkConfirmFp.AutoSize = true;
            this.ChkConfirmFp.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ChkConfirmFp.ForeColor = System.Drawing.Color.Red;
            this.ChkConfirmFp.Location = new System.Drawing.Point(334, 215);
            this.ChkConfirmFp.Name = "ChkConfirmFp";
            this.ChkConfirmFp.Size = new System.Drawing.Size(183, 29);
            this.ChkConfirmFp.TabIndex = 183;
            this.ChkConfirmFp.Text = "确认发票信息无误";
            this.ChkConfirmFp.UseVisualStyleBackColor = true;
            this.ChkConfirmFp.Click += new System.EventHandler(this.ChkConfirmFp_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label7.ForeColor = System.Drawing.Color.Red;
            this.label7.Location = new System.Drawing.Point(644, 170);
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
            this.label6.Location = new System.Drawing.Point(644, 65);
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
            this.txtGMF_DZYX.Location = new System.Drawing.Point(152, 167);
            this.txtGMF_DZYX.Name = "txtGMF_DZYX";
            this.txtGMF_DZYX.Size = new System.Drawing.Size(482, 29);
            this.txtGMF_DZYX.TabIndex = 113;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label17.Location = new System.Drawing.Point(23, 170);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(122, 21);
            this.label17.TabIndex = 112;
            this.label17.Text = "接收发票邮箱：";
            // 
            // txtGMF_YHZH
            // 
            this.txtGMF_YHZH.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtGMF_YHZH.Location = new System.Drawing.Point(152, 131);
            this.txtGMF_YHZH.Name = "txtGMF_YHZH";
            this.txtGMF_YHZH.Size = new System.Drawing.Size(582, 29);
            this.txtGMF_YHZH.TabIndex = 111;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label29.Location = new System.Drawing.Point(23, 133);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(122, 21);
            this.label29.TabIndex = 110;
            this.label29.Text = "开户行及账号：";
            // 
            // txtGMF_DZDH
            // 
            this.txtGMF_DZDH.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtGMF_DZDH.Location = new System.Drawing.Point(152, 96);
            this.txtGMF_DZDH.Name = "txtGMF_DZDH";
            this.txtGMF_DZDH.Size = new System.Drawing.Size(582, 29);
            this.txtGMF_DZDH.TabIndex = 109;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label28.Location = new System.Drawing.Point(39, 98);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(106, 21);
            this.label28.TabIndex = 108;
            this.label28.Text = "地址、电话：";
            // 
            // txtGMF_NSRSBH
            // 
            this.txtGMF_NSRSBH.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtGMF_NSRSBH.Location = new System.Drawing.Point(152, 62);
            this.txtGMF_NSRSBH.Name = "txtGMF_NSRSBH";
            this.txtGMF_NSRSBH.Size = new System.Drawing.Size(482, 29);
            this.txtGMF_NSRSBH.TabIndex = 105;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label15.Location = new System.Drawing.Point(23, 64);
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
            // btnInfo
            // 
            this.btnInfo.BackColor = System.Drawing.Color.DodgerBlue;
            this.btnInfo.Enabled = false;
            this.btnInfo.ForeColor = System.Drawing.Color.White;
            this.btnInfo.Location = new System.Drawing.Point(348, 411);
            this.btnInfo.Name = "btnInfo";
            this.btnInfo.Size = new System.Drawing.Size(190, 56);
            this.btnInfo.TabIndex = 150;
            this.btnInfo.Text = "下一步";
            this.btnInfo.UseVisualStyleBackColor = false;
            this.btnInfo.Click += new System.EventHandler(this.btnInfo_Click);
            // 
            // groupBoxSeal
            // 
            this.groupBoxSeal.Controls.Add(this.label4);
            this.groupBoxSeal.Controls.Add(this.button7);
            this.groupBoxSeal.Controls.Add(this.label103);
            this.groupBoxSeal.Controls.Add(this.pictureBox3);
            this.groupBoxSeal.Controls.Add(this.button6);
            this.groupBoxSeal.Controls.Add(this.label102);
            this.groupBoxSeal.Controls.Add(this.label101);
            this.groupBoxSeal.Controls.Add(this.pictureBox2);
            this.groupBoxSeal.Controls.Add(this.button5);
            this.groupBoxSeal.Controls.Add(this.pictureBox1);
            this.groupBoxSeal.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBoxSeal.Location = new System.Drawing.Point(12, 7);
            this.groupBoxSeal.Name = "groupBoxSeal";
            this.groupBoxSeal.Size = new System.Drawing.Size(109, 14);
            this.groupBoxSeal.TabIndex = 9;
            this.groupBoxSeal.TabStop = false;
            this.groupBoxSeal.Text = "签章信息";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.Red;
            this.label4.Location = new System.Drawing.Point(257, 193);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(366, 21);
            this.label4.TabIndex = 8;
            this.label4.Text = "可联系技术帮你做章,qq:10000001,10000002";
            // 
            // button7
            // 
            this.button7.BackColor = System.Drawing.Color.DodgerBlue;
            this.button7.ForeColor = System.Drawing.Color.White;
            this.button7.Location = new System.Drawing.Point(593, 26);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(190, 44);
            this.button7.TabIndex = 146;
            this.button7.Text = "上传法定代表人签名";
            this.button7.UseVisualStyleBackColor = false;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // label103
            // 
            this.label103.AutoSize = true;
            this.label103.Location = new System.Drawing.Point(257, 141);
            this.label103.Name = "label103";
            this.label103.Size = new System.Drawing.Size(73, 21);
            this.label103.TabIndex = 149;
            this.label103.Text = "label103";
            this.label103.Visible = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Location = new System.Drawing.Point(643, 76);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(90, 90);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox3.TabIndex = 145;
            this.pictureBox3.TabStop = false;
            // 
            // button6
            // 
            this.button6.BackColor = System.Drawing.Color.DodgerBlue;
            this.button6.ForeColor = System.Drawing.Color.White;
            this.button6.Location = new System.Drawing.Point(332, 26);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(190, 44);
            this.button6.TabIndex = 144;
            this.button6.Text = "上传法定代表人印鉴";
            this.button6.UseVisualStyleBackColor = false;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // label102
            // 
            this.label102.AutoSize = true;
            this.label102.Location = new System.Drawing.Point(257, 111);
            this.label102.Name = "label102";
            this.label102.Size = new System.Drawing.Size(73, 21);
            this.label102.TabIndex = 148;
            this.label102.Text = "label102";
            this.label102.Visible = false;
            // 
            // label101
            // 
            this.label101.AutoSize = true;
            this.label101.Location = new System.Drawing.Point(257, 82);
            this.label101.Name = "label101";
            this.label101.Size = new System.Drawing.Size(73, 21);
            this.label101.TabIndex = 147;
            this.label101.Text = "label101";
            this.label101.Visible = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Location = new System.Drawing.Point(382, 76);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(90, 90);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox2.TabIndex = 143;
            this.pictureBox2.TabStop = false;
            // 
            // button5
            // 
            this.button5.BackColor = System.Drawing.Color.DodgerBlue;
            this.button5.ForeColor = System.Drawing.Color.White;
            this.button5.Location = new System.Drawing.Point(56, 26);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(190, 44);
            this.button5.TabIndex = 142;
            this.button5.Text = "上传法定代表人公章";
            this.button5.UseVisualStyleBackColor = false;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(71, 76);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(160, 160);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 141;
            this.pictureBox1.TabStop = false;
            // 
            // panPay
            // 
            this.panPay.Controls.Add(this.lblYinLian);
            this.panPay.Controls.Add(this.labWeiXin);
            this.panPay.Controls.Add(this.picPay);
            this.panPay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panPay.Location = new System.Drawing.Point(0, 0);
            this.panPay.Name = "panPay";
            this.panPay.Size = new System.Drawing.Size(887, 515);
            this.panPay.TabIndex = 1;
            // 
            // lblYinLian
            // 
            this.lblYinLian.AutoSize = true;
            this.lblYinLian.Font = new System.Drawing.Font("微软雅黑", 16F);
            this.lblYinLian.Location = new System.Drawing.Point(272, 47);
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
            this.labWeiXin.Location = new System.Drawing.Point(349, 84);
            this.labWeiXin.Name = "labWeiXin";
            this.labWeiXin.Size = new System.Drawing.Size(189, 30);
            this.labWeiXin.TabIndex = 1;
            this.labWeiXin.Text = "使用微信扫码支付";
            this.labWeiXin.Visible = false;
            // 
            // picPay
            // 
            this.picPay.Location = new System.Drawing.Point(293, 118);
            this.picPay.Name = "picPay";
            this.picPay.Size = new System.Drawing.Size(300, 300);
            this.picPay.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picPay.TabIndex = 0;
            this.picPay.TabStop = false;
            // 
            // panLoading
            // 
            this.panLoading.Controls.Add(this.labTip);
            this.panLoading.Controls.Add(this.pictureBox4);
            this.panLoading.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panLoading.Location = new System.Drawing.Point(0, 0);
            this.panLoading.Name = "panLoading";
            this.panLoading.Size = new System.Drawing.Size(887, 515);
            this.panLoading.TabIndex = 2;
            // 
            // labTip
            // 
            this.labTip.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labTip.Location = new System.Drawing.Point(234, 369);
            this.labTip.Name = "labTip";
            this.labTip.Size = new System.Drawing.Size(418, 30);
            this.labTip.TabIndex = 1;
            this.labTip.Text = "请稍等，正在处理，请不要拔出CA锁";
            this.labTip.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = global::ValnoNo.Properties.Resources.loading2;
            this.pictureBox4.Location = new System.Drawing.Point(318, 118);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(235, 200);
            this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox4.TabIndex = 0;
            this.pictureBox4.TabStop = false;
            // 
            // panFP
            // 
            this.panFP.Controls.Add(this.label18);
            this.panFP.Controls.Add(this.label2);
            this.panFP.Controls.Add(this.picKf);
            this.panFP.Controls.Add(this.btnFp);
            this.panFP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panFP.Location = new System.Drawing.Point(0, 0);
            this.panFP.Name = "panFP";
            this.panFP.Size = new System.Drawing.Size(887, 515);
            this.panFP.TabIndex = 3;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("微软雅黑", 16F);
            this.label18.ForeColor = System.Drawing.Color.Red;
            this.label18.Location = new System.Drawing.Point(327, 42);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(233, 30);
            this.label18.TabIndex = 157;
            this.label18.Text = "变更申请已提交成功！";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 16F);
            this.label2.Location = new System.Drawing.Point(151, 83);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(585, 30);
            this.label2.TabIndex = 156;
            this.label2.Text = "您可以微信扫码添加客服或在业务办理模块中了解审核进度";
            // 
            // picKf
            // 
            this.picKf.Location = new System.Drawing.Point(300, 133);
            this.picKf.Name = "picKf";
            this.picKf.Size = new System.Drawing.Size(293, 252);
            this.picKf.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picKf.TabIndex = 154;
            this.picKf.TabStop = false;
            // 
            // btnFp
            // 
            this.btnFp.BackColor = System.Drawing.Color.DodgerBlue;
            this.btnFp.ForeColor = System.Drawing.Color.White;
            this.btnFp.Location = new System.Drawing.Point(348, 433);
            this.btnFp.Name = "btnFp";
            this.btnFp.Size = new System.Drawing.Size(190, 56);
            this.btnFp.TabIndex = 151;
            this.btnFp.Text = "关闭";
            this.btnFp.UseVisualStyleBackColor = false;
            this.btnFp.Click += new System.EventHandler(this.btnFp_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // panFj
            // 
            this.panFj.Controls.Add(this.chkConfirmInfo);
            this.panFj.Controls.Add(this.btnFj);
            this.panFj.Controls.Add(this.groupBox3);
            this.panFj.Controls.Add(this.groupBoxName);
            this.panFj.Controls.Add(this.groupBox1);
            this.panFj.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panFj.Location = new System.Drawing.Point(0, 0);
            this.panFj.Name = "panFj";
            this.panFj.Size = new System.Drawing.Size(887, 515);
            this.panFj.TabIndex = 151;
            // 
            // chkConfirmInfo
            // 
            this.chkConfirmInfo.AutoSize = true;
            this.chkConfirmInfo.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.chkConfirmInfo.ForeColor = System.Drawing.Color.Red;
            this.chkConfirmInfo.Location = new System.Drawing.Point(333, 337);
            this.chkConfirmInfo.Name = "chkConfirmInfo";
            this.chkConfirmInfo.Size = new System.Drawing.Size(221, 29);
            this.chkConfirmInfo.TabIndex = 184;
            this.chkConfirmInfo.Text = "确认以上信息正确无误";
            this.chkConfirmInfo.UseVisualStyleBackColor = true;
            this.chkConfirmInfo.Click += new System.EventHandler(this.chkConfirmInfo_Click);
            // 
            // btnFj
            // 
            this.btnFj.BackColor = System.Drawing.Color.DodgerBlue;
            this.btnFj.Enabled = false;
            this.btnFj.ForeColor = System.Drawing.Color.White;
            this.btnFj.Location = new System.Drawing.Point(348, 391);
            this.btnFj.Name = "btnFj";
            this.btnFj.Size = new System.Drawing.Size(190, 56);
            this.btnFj.TabIndex = 183;
            this.btnFj.Text = "下一步";
            this.btnFj.UseVisualStyleBackColor = false;
            this.btnFj.Click += new System.EventHandler(this.btnFj_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.txtjbrTel);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.txtjbrName);
            this.groupBox3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox3.Location = new System.Drawing.Point(12, 80);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(853, 58);
            this.groupBox3.TabIndex = 11;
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
            // groupBoxName
            // 
            this.groupBoxName.Controls.Add(this.label3);
            this.groupBoxName.Controls.Add(this.txtZjhm);
            this.groupBoxName.Controls.Add(this.label1);
            this.groupBoxName.Controls.Add(this.txtOldName);
            this.groupBoxName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBoxName.Location = new System.Drawing.Point(12, 12);
            this.groupBoxName.Name = "groupBoxName";
            this.groupBoxName.Size = new System.Drawing.Size(853, 62);
            this.groupBoxName.TabIndex = 10;
            this.groupBoxName.TabStop = false;
            this.groupBoxName.Text = "单位信息";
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
            this.txtZjhm.Enabled = false;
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
            this.label1.Location = new System.Drawing.Point(14, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 21);
            this.label1.TabIndex = 2;
            this.label1.Text = "单位名称";
            // 
            // txtOldName
            // 
            this.txtOldName.BackColor = System.Drawing.Color.White;
            this.txtOldName.Enabled = false;
            this.txtOldName.Location = new System.Drawing.Point(110, 23);
            this.txtOldName.Name = "txtOldName";
            this.txtOldName.ReadOnly = true;
            this.txtOldName.Size = new System.Drawing.Size(304, 29);
            this.txtOldName.TabIndex = 3;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnSqb);
            this.groupBox1.Controls.Add(this.btnYyzz);
            this.groupBox1.Controls.Add(this.labSqb);
            this.groupBox1.Controls.Add(this.labYyzz);
            this.groupBox1.Controls.Add(this.labSqbMb);
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox1.Location = new System.Drawing.Point(11, 144);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(853, 160);
            this.groupBox1.TabIndex = 134;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "相关资料";
            // 
            // btnSqb
            // 
            this.btnSqb.BackColor = System.Drawing.Color.DodgerBlue;
            this.btnSqb.ForeColor = System.Drawing.Color.White;
            this.btnSqb.Location = new System.Drawing.Point(13, 22);
            this.btnSqb.Name = "btnSqb";
            this.btnSqb.Size = new System.Drawing.Size(190, 44);
            this.btnSqb.TabIndex = 143;
            this.btnSqb.Text = "上传业务申请单";
            this.btnSqb.UseVisualStyleBackColor = false;
            this.btnSqb.Click += new System.EventHandler(this.btnSqb_Click);
            // 
            // btnYyzz
            // 
            this.btnYyzz.BackColor = System.Drawing.Color.DodgerBlue;
            this.btnYyzz.ForeColor = System.Drawing.Color.White;
            this.btnYyzz.Location = new System.Drawing.Point(12, 105);
            this.btnYyzz.Name = "btnYyzz";
            this.btnYyzz.Size = new System.Drawing.Size(190, 44);
            this.btnYyzz.TabIndex = 144;
            this.btnYyzz.Text = "上传新公司营业执照";
            this.btnYyzz.UseVisualStyleBackColor = false;
            this.btnYyzz.Click += new System.EventHandler(this.btnYyzz_Click);
            // 
            // labSqb
            // 
            this.labSqb.AutoSize = true;
            this.labSqb.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labSqb.Location = new System.Drawing.Point(217, 34);
            this.labSqb.Name = "labSqb";
            this.labSqb.Size = new System.Drawing.Size(106, 21);
            this.labSqb.TabIndex = 179;
            this.labSqb.Text = "上传中。。。";
            // 
            // labYyzz
            // 
            this.labYyzz.AutoSize = true;
            this.labYyzz.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labYyzz.Location = new System.Drawing.Point(217, 117);
            this.labYyzz.Name = "labYyzz";
            this.labYyzz.Size = new System.Drawing.Size(106, 21);
            this.labYyzz.TabIndex = 180;
            this.labYyzz.Text = "上传中。。。";
            // 
            // labSqbMb
            // 
            this.labSqbMb.AutoSize = true;
            this.labSqbMb.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labSqbMb.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.labSqbMb.ForeColor = System.Drawing.Color.Red;
            this.labSqbMb.Location = new System.Drawing.Point(30, 73);
            this.labSqbMb.Name = "labSqbMb";
            this.labSqbMb.Size = new System.Drawing.Size(154, 21);
            this.labSqbMb.TabIndex = 147;
            this.labSqbMb.Text = "业务申请单模板下载";
            this.labSqbMb.Click += new System.EventHandler(this.labSqbMb_Click);
            // 
            // SealForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(887, 515);
            this.Controls.Add(this.panInfo);
            this.Controls.Add(this.panFP);
            this.Controls.Add(this.panLoading);
            this.Controls.Add(this.panPay);
            this.Controls.Add(this.panFj);
            this.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(5);
            this.MaximizeBox = false;
            this.Name = "SealForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "签章变更";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SealForm_FormClosing);
            this.Shown += new System.EventHandler(this.SealForm_Shown);
            this.panInfo.ResumeLayout(false);
            this.groupBoxJe.ResumeLayout(false);
            this.groupBoxJe.PerformLayout();
            this.groupBoxFp.ResumeLayout(false);
            this.groupBoxFp.PerformLayout();
            this.groupBoxSeal.ResumeLayout(false);
            this.groupBoxSeal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panPay.ResumeLayout(false);
            this.panPay.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPay)).EndInit();
            this.panLoading.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.panFP.ResumeLayout(false);
            this.panFP.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picKf)).EndInit();
            this.panFj.ResumeLayout(false);
            this.panFj.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBoxName.ResumeLayout(false);
            this.groupBoxName.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panInfo;
        private System.Windows.Forms.Panel panPay;
        private System.Windows.Forms.Panel panLoading;
        private System.Windows.Forms.Panel panFP;
        private System.Windows.Forms.Button btnInfo;
        private System.Windows.Forms.Button btnFp;
        private System.Windows.Forms.Label labTip;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.PictureBox picPay;
        private System.Windows.Forms.Label labWeiXin;
        private System.Windows.Forms.Label lblYinLian;
        private System.Windows.Forms.Panel panFj;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtjbrTel;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtjbrName;
        private System.Windows.Forms.GroupBox groupBoxName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtZjhm;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtOldName;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnSqb;
        private System.Windows.Forms.Button btnYyzz;
        private System.Windows.Forms.Label labSqb;
        private System.Windows.Forms.Label labYyzz;
        private System.Windows.Forms.Label labSqbMb;
        private System.Windows.Forms.GroupBox groupBoxSeal;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Label label103;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Label label102;
        private System.Windows.Forms.Label label101;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.GroupBox groupBoxJe;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckedListBox chkDzfp;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtJe;
        private System.Windows.Forms.Button btnFj;
        private System.Windows.Forms.GroupBox groupBoxFp;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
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
        private System.Windows.Forms.PictureBox picKf;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox chkConfirmInfo;
        private System.Windows.Forms.CheckBox ChkConfirmFp;
    }
}
