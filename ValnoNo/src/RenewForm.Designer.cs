namespace ValnoNo
{
    partial class RenewForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panPass = new System.Windows.Forms.Panel();
            this.btnPass = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtPass = new System.Windows.Forms.TextBox();
            this.panYwid = new System.Windows.Forms.Panel();
            this.btnYwid = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtYwid = new System.Windows.Forms.TextBox();
            this.panBf = new System.Windows.Forms.Panel();
            this.label21 = new System.Windows.Forms.Label();
            this.txtKeyno = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.dropKeylength = new System.Windows.Forms.ComboBox();
            this.label20 = new System.Windows.Forms.Label();
            this.panBtn = new System.Windows.Forms.Panel();
            this.button3 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.label18 = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.dateEnd = new System.Windows.Forms.DateTimePicker();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.txtneedfp = new System.Windows.Forms.TextBox();
            this.dropcsp = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.txtperiod = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txttemplateid = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtstate = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtintime = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtje = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtcpname = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtxmname = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtnewno = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtoldno = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtcuscode = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtcusname = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.txtqzstate = new System.Windows.Forms.TextBox();
            this.panPass.SuspendLayout();
            this.panYwid.SuspendLayout();
            this.panBf.SuspendLayout();
            this.panBtn.SuspendLayout();
            this.SuspendLayout();
            // 
            // panPass
            // 
            this.panPass.Controls.Add(this.btnPass);
            this.panPass.Controls.Add(this.label1);
            this.panPass.Controls.Add(this.txtPass);
            this.panPass.Location = new System.Drawing.Point(2, 12);
            this.panPass.Name = "panPass";
            this.panPass.Size = new System.Drawing.Size(795, 50);
            this.panPass.TabIndex = 0;
            // 
            // btnPass
            // 
            this.btnPass.Font = new System.Drawing.Font("宋体", 12F);
            this.btnPass.Location = new System.Drawing.Point(545, 7);
            this.btnPass.Name = "btnPass";
            this.btnPass.Size = new System.Drawing.Size(126, 31);
            this.btnPass.TabIndex = 2;
            this.btnPass.Text = "确认";
            this.btnPass.UseVisualStyleBackColor = true;
            this.btnPass.Click += new System.EventHandler(this.btnPass_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 12F);
            this.label1.Location = new System.Drawing.Point(23, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "密码：";
            // 
            // txtPass
            // 
            this.txtPass.Font = new System.Drawing.Font("宋体", 12F);
            this.txtPass.Location = new System.Drawing.Point(113, 11);
            this.txtPass.Name = "txtPass";
            this.txtPass.PasswordChar = '*';
            this.txtPass.Size = new System.Drawing.Size(422, 26);
            this.txtPass.TabIndex = 0;
            // 
            // panYwid
            // 
            this.panYwid.Controls.Add(this.btnYwid);
            this.panYwid.Controls.Add(this.label2);
            this.panYwid.Controls.Add(this.txtYwid);
            this.panYwid.Location = new System.Drawing.Point(3, 69);
            this.panYwid.Name = "panYwid";
            this.panYwid.Size = new System.Drawing.Size(794, 41);
            this.panYwid.TabIndex = 1;
            // 
            // btnYwid
            // 
            this.btnYwid.Font = new System.Drawing.Font("宋体", 12F);
            this.btnYwid.Location = new System.Drawing.Point(544, 4);
            this.btnYwid.Name = "btnYwid";
            this.btnYwid.Size = new System.Drawing.Size(126, 31);
            this.btnYwid.TabIndex = 5;
            this.btnYwid.Text = "确认";
            this.btnYwid.UseVisualStyleBackColor = true;
            this.btnYwid.Click += new System.EventHandler(this.btnYwid_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 12F);
            this.label2.Location = new System.Drawing.Point(22, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 16);
            this.label2.TabIndex = 4;
            this.label2.Text = "订单号：";
            // 
            // txtYwid
            // 
            this.txtYwid.Font = new System.Drawing.Font("宋体", 12F);
            this.txtYwid.Location = new System.Drawing.Point(112, 6);
            this.txtYwid.Name = "txtYwid";
            this.txtYwid.Size = new System.Drawing.Size(422, 26);
            this.txtYwid.TabIndex = 3;
            // 
            // panBf
            // 
            this.panBf.Controls.Add(this.label22);
            this.panBf.Controls.Add(this.label23);
            this.panBf.Controls.Add(this.txtqzstate);
            this.panBf.Controls.Add(this.label21);
            this.panBf.Controls.Add(this.txtKeyno);
            this.panBf.Controls.Add(this.label19);
            this.panBf.Controls.Add(this.dropKeylength);
            this.panBf.Controls.Add(this.label20);
            this.panBf.Controls.Add(this.panBtn);
            this.panBf.Controls.Add(this.label18);
            this.panBf.Controls.Add(this.txtEmail);
            this.panBf.Controls.Add(this.dateEnd);
            this.panBf.Controls.Add(this.label16);
            this.panBf.Controls.Add(this.label17);
            this.panBf.Controls.Add(this.txtneedfp);
            this.panBf.Controls.Add(this.dropcsp);
            this.panBf.Controls.Add(this.label15);
            this.panBf.Controls.Add(this.label14);
            this.panBf.Controls.Add(this.label13);
            this.panBf.Controls.Add(this.txtperiod);
            this.panBf.Controls.Add(this.label12);
            this.panBf.Controls.Add(this.txttemplateid);
            this.panBf.Controls.Add(this.label11);
            this.panBf.Controls.Add(this.txtstate);
            this.panBf.Controls.Add(this.label10);
            this.panBf.Controls.Add(this.txtintime);
            this.panBf.Controls.Add(this.label9);
            this.panBf.Controls.Add(this.txtje);
            this.panBf.Controls.Add(this.label8);
            this.panBf.Controls.Add(this.txtcpname);
            this.panBf.Controls.Add(this.label7);
            this.panBf.Controls.Add(this.txtxmname);
            this.panBf.Controls.Add(this.label6);
            this.panBf.Controls.Add(this.txtnewno);
            this.panBf.Controls.Add(this.label5);
            this.panBf.Controls.Add(this.txtoldno);
            this.panBf.Controls.Add(this.label4);
            this.panBf.Controls.Add(this.txtcuscode);
            this.panBf.Controls.Add(this.label3);
            this.panBf.Controls.Add(this.txtcusname);
            this.panBf.Location = new System.Drawing.Point(3, 111);
            this.panBf.Name = "panBf";
            this.panBf.Size = new System.Drawing.Size(798, 441);
            this.panBf.TabIndex = 2;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("宋体", 12F);
            this.label21.Location = new System.Drawing.Point(18, 282);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(72, 16);
            this.label21.TabIndex = 45;
            this.label21.Text = "介质号：";
            // 
            // txtKeyno
            // 
            this.txtKeyno.Font = new System.Drawing.Font("宋体", 12F);
            this.txtKeyno.Location = new System.Drawing.Point(113, 279);
            this.txtKeyno.Name = "txtKeyno";
            this.txtKeyno.ReadOnly = true;
            this.txtKeyno.Size = new System.Drawing.Size(255, 26);
            this.txtKeyno.TabIndex = 44;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("宋体", 12F);
            this.label19.ForeColor = System.Drawing.Color.Red;
            this.label19.Location = new System.Drawing.Point(200, 402);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(296, 16);
            this.label19.TabIndex = 42;
            this.label19.Text = "海泰的锁操作之前请把里面的证书删除掉";
            // 
            // dropKeylength
            // 
            this.dropKeylength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dropKeylength.Font = new System.Drawing.Font("宋体", 12F);
            this.dropKeylength.FormattingEnabled = true;
            this.dropKeylength.Location = new System.Drawing.Point(682, 245);
            this.dropKeylength.Name = "dropKeylength";
            this.dropKeylength.Size = new System.Drawing.Size(108, 24);
            this.dropKeylength.TabIndex = 43;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("宋体", 12F);
            this.label20.Location = new System.Drawing.Point(587, 249);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(88, 16);
            this.label20.TabIndex = 42;
            this.label20.Text = "密钥长度：";
            // 
            // panBtn
            // 
            this.panBtn.Controls.Add(this.button3);
            this.panBtn.Controls.Add(this.button1);
            this.panBtn.Controls.Add(this.button2);
            this.panBtn.Location = new System.Drawing.Point(113, 316);
            this.panBtn.Name = "panBtn";
            this.panBtn.Size = new System.Drawing.Size(627, 68);
            this.panBtn.TabIndex = 41;
            // 
            // button3
            // 
            this.button3.Font = new System.Drawing.Font("宋体", 12F);
            this.button3.Location = new System.Drawing.Point(190, 7);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(130, 53);
            this.button3.TabIndex = 38;
            this.button3.Text = "新办企业临时";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("宋体", 12F);
            this.button1.Location = new System.Drawing.Point(347, 7);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(130, 53);
            this.button1.TabIndex = 6;
            this.button1.Text = "重新延期";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Font = new System.Drawing.Font("宋体", 12F);
            this.button2.Location = new System.Drawing.Point(33, 7);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(130, 53);
            this.button2.TabIndex = 37;
            this.button2.Text = "新办个人临时";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("宋体", 12F);
            this.label18.Location = new System.Drawing.Point(439, 68);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(88, 16);
            this.label18.TabIndex = 40;
            this.label18.Text = "电子邮箱：";
            // 
            // txtEmail
            // 
            this.txtEmail.Font = new System.Drawing.Font("宋体", 12F);
            this.txtEmail.Location = new System.Drawing.Point(534, 65);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(256, 26);
            this.txtEmail.TabIndex = 39;
            // 
            // dateEnd
            // 
            this.dateEnd.Font = new System.Drawing.Font("宋体", 12F);
            this.dateEnd.Location = new System.Drawing.Point(535, 96);
            this.dateEnd.Name = "dateEnd";
            this.dateEnd.Size = new System.Drawing.Size(255, 26);
            this.dateEnd.TabIndex = 36;
            this.dateEnd.Value = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("宋体", 12F);
            this.label16.Location = new System.Drawing.Point(391, 102);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(136, 16);
            this.label16.TabIndex = 35;
            this.label16.Text = "老证书到期时间：";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("宋体", 12F);
            this.label17.Location = new System.Drawing.Point(438, 195);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(88, 16);
            this.label17.TabIndex = 33;
            this.label17.Text = "需要发票：";
            // 
            // txtneedfp
            // 
            this.txtneedfp.Font = new System.Drawing.Font("宋体", 12F);
            this.txtneedfp.Location = new System.Drawing.Point(535, 191);
            this.txtneedfp.Name = "txtneedfp";
            this.txtneedfp.ReadOnly = true;
            this.txtneedfp.Size = new System.Drawing.Size(107, 26);
            this.txtneedfp.TabIndex = 32;
            // 
            // dropcsp
            // 
            this.dropcsp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dropcsp.Font = new System.Drawing.Font("宋体", 12F);
            this.dropcsp.FormattingEnabled = true;
            this.dropcsp.Location = new System.Drawing.Point(112, 249);
            this.dropcsp.Name = "dropcsp";
            this.dropcsp.Size = new System.Drawing.Size(422, 24);
            this.dropcsp.TabIndex = 28;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("宋体", 12F);
            this.label15.Location = new System.Drawing.Point(17, 253);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(88, 16);
            this.label15.TabIndex = 27;
            this.label15.Text = "介质型号：";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("宋体", 12F);
            this.label14.Location = new System.Drawing.Point(183, 223);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(120, 16);
            this.label14.TabIndex = 25;
            this.label14.Text = "4成功,其他失败";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("宋体", 12F);
            this.label13.Location = new System.Drawing.Point(17, 160);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(88, 16);
            this.label13.TabIndex = 24;
            this.label13.Text = "延期(月)：";
            // 
            // txtperiod
            // 
            this.txtperiod.Font = new System.Drawing.Font("宋体", 12F);
            this.txtperiod.Location = new System.Drawing.Point(112, 157);
            this.txtperiod.Name = "txtperiod";
            this.txtperiod.ReadOnly = true;
            this.txtperiod.Size = new System.Drawing.Size(255, 26);
            this.txtperiod.TabIndex = 23;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("宋体", 12F);
            this.label12.Location = new System.Drawing.Point(438, 131);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(88, 16);
            this.label12.TabIndex = 22;
            this.label12.Text = "证书类型：";
            // 
            // txttemplateid
            // 
            this.txttemplateid.Font = new System.Drawing.Font("宋体", 12F);
            this.txttemplateid.Location = new System.Drawing.Point(535, 126);
            this.txttemplateid.Name = "txttemplateid";
            this.txttemplateid.ReadOnly = true;
            this.txttemplateid.Size = new System.Drawing.Size(255, 26);
            this.txttemplateid.TabIndex = 21;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("宋体", 12F);
            this.label11.Location = new System.Drawing.Point(17, 223);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(88, 16);
            this.label11.TabIndex = 20;
            this.label11.Text = "证书状态：";
            // 
            // txtstate
            // 
            this.txtstate.Font = new System.Drawing.Font("宋体", 12F);
            this.txtstate.Location = new System.Drawing.Point(113, 218);
            this.txtstate.Name = "txtstate";
            this.txtstate.ReadOnly = true;
            this.txtstate.Size = new System.Drawing.Size(64, 26);
            this.txtstate.TabIndex = 19;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("宋体", 12F);
            this.label10.Location = new System.Drawing.Point(17, 192);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(88, 16);
            this.label10.TabIndex = 18;
            this.label10.Text = "延期时间：";
            // 
            // txtintime
            // 
            this.txtintime.Font = new System.Drawing.Font("宋体", 12F);
            this.txtintime.Location = new System.Drawing.Point(112, 189);
            this.txtintime.Name = "txtintime";
            this.txtintime.ReadOnly = true;
            this.txtintime.Size = new System.Drawing.Size(255, 26);
            this.txtintime.TabIndex = 17;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("宋体", 12F);
            this.label9.Location = new System.Drawing.Point(437, 161);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(88, 16);
            this.label9.TabIndex = 16;
            this.label9.Text = "支付金额：";
            // 
            // txtje
            // 
            this.txtje.Font = new System.Drawing.Font("宋体", 12F);
            this.txtje.Location = new System.Drawing.Point(535, 158);
            this.txtje.Name = "txtje";
            this.txtje.ReadOnly = true;
            this.txtje.Size = new System.Drawing.Size(255, 26);
            this.txtje.TabIndex = 15;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("宋体", 12F);
            this.label8.Location = new System.Drawing.Point(437, 8);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(88, 16);
            this.label8.TabIndex = 14;
            this.label8.Text = "产品名称：";
            // 
            // txtcpname
            // 
            this.txtcpname.Font = new System.Drawing.Font("宋体", 12F);
            this.txtcpname.Location = new System.Drawing.Point(535, 2);
            this.txtcpname.Name = "txtcpname";
            this.txtcpname.ReadOnly = true;
            this.txtcpname.Size = new System.Drawing.Size(259, 26);
            this.txtcpname.TabIndex = 13;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("宋体", 12F);
            this.label7.Location = new System.Drawing.Point(17, 8);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(88, 16);
            this.label7.TabIndex = 12;
            this.label7.Text = "项目名称：";
            // 
            // txtxmname
            // 
            this.txtxmname.Font = new System.Drawing.Font("宋体", 12F);
            this.txtxmname.Location = new System.Drawing.Point(112, 3);
            this.txtxmname.Name = "txtxmname";
            this.txtxmname.ReadOnly = true;
            this.txtxmname.Size = new System.Drawing.Size(259, 26);
            this.txtxmname.TabIndex = 11;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("宋体", 12F);
            this.label6.Location = new System.Drawing.Point(17, 130);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(88, 16);
            this.label6.TabIndex = 10;
            this.label6.Text = "新序列号：";
            // 
            // txtnewno
            // 
            this.txtnewno.Font = new System.Drawing.Font("宋体", 12F);
            this.txtnewno.Location = new System.Drawing.Point(113, 127);
            this.txtnewno.Name = "txtnewno";
            this.txtnewno.ReadOnly = true;
            this.txtnewno.Size = new System.Drawing.Size(255, 26);
            this.txtnewno.TabIndex = 9;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("宋体", 12F);
            this.label5.Location = new System.Drawing.Point(17, 100);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(88, 16);
            this.label5.TabIndex = 8;
            this.label5.Text = "老序列号：";
            // 
            // txtoldno
            // 
            this.txtoldno.Font = new System.Drawing.Font("宋体", 12F);
            this.txtoldno.Location = new System.Drawing.Point(113, 95);
            this.txtoldno.Name = "txtoldno";
            this.txtoldno.ReadOnly = true;
            this.txtoldno.Size = new System.Drawing.Size(255, 26);
            this.txtoldno.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 12F);
            this.label4.Location = new System.Drawing.Point(17, 68);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 16);
            this.label4.TabIndex = 6;
            this.label4.Text = "证件号码：";
            // 
            // txtcuscode
            // 
            this.txtcuscode.Font = new System.Drawing.Font("宋体", 12F);
            this.txtcuscode.Location = new System.Drawing.Point(112, 65);
            this.txtcuscode.Name = "txtcuscode";
            this.txtcuscode.Size = new System.Drawing.Size(256, 26);
            this.txtcuscode.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("宋体", 12F);
            this.label3.Location = new System.Drawing.Point(17, 39);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(88, 16);
            this.label3.TabIndex = 4;
            this.label3.Text = "用户名称：";
            // 
            // txtcusname
            // 
            this.txtcusname.Font = new System.Drawing.Font("宋体", 12F);
            this.txtcusname.Location = new System.Drawing.Point(112, 34);
            this.txtcusname.Name = "txtcusname";
            this.txtcusname.Size = new System.Drawing.Size(678, 26);
            this.txtcusname.TabIndex = 3;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("宋体", 12F);
            this.label22.Location = new System.Drawing.Point(605, 223);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(120, 16);
            this.label22.TabIndex = 48;
            this.label22.Text = "4成功,其他失败";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new System.Drawing.Font("宋体", 12F);
            this.label23.Location = new System.Drawing.Point(439, 223);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(88, 16);
            this.label23.TabIndex = 47;
            this.label23.Text = "签章状态：";
            // 
            // txtqzstate
            // 
            this.txtqzstate.Font = new System.Drawing.Font("宋体", 12F);
            this.txtqzstate.Location = new System.Drawing.Point(535, 218);
            this.txtqzstate.Name = "txtqzstate";
            this.txtqzstate.ReadOnly = true;
            this.txtqzstate.Size = new System.Drawing.Size(64, 26);
            this.txtqzstate.TabIndex = 46;
            // 
            // RenewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(807, 564);
            this.Controls.Add(this.panBf);
            this.Controls.Add(this.panYwid);
            this.Controls.Add(this.panPass);
            this.Name = "RenewForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "管理员";
            this.panPass.ResumeLayout(false);
            this.panPass.PerformLayout();
            this.panYwid.ResumeLayout(false);
            this.panYwid.PerformLayout();
            this.panBf.ResumeLayout(false);
            this.panBf.PerformLayout();
            this.panBtn.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panPass;
        private System.Windows.Forms.Button btnPass;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtPass;
        private System.Windows.Forms.Panel panYwid;
        private System.Windows.Forms.Button btnYwid;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtYwid;
        private System.Windows.Forms.Panel panBf;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtperiod;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txttemplateid;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtstate;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtintime;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtje;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtcpname;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtxmname;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtnewno;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtoldno;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtcuscode;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtcusname;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox dropcsp;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtneedfp;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.DateTimePicker dateEnd;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Panel panBtn;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.ComboBox dropKeylength;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox txtKeyno;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox txtqzstate;
    }
}
