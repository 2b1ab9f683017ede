namespace ValnoNo.UC
{
    partial class UC_Home
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblTip = new System.Windows.Forms.Label();
            this.dgvCert = new System.Windows.Forms.DataGridView();
            this.colCa = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCusName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colZjhm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNotAfter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUsage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCert)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTitle.ForeColor = System.Drawing.Color.DodgerBlue;
            this.lblTitle.Location = new System.Drawing.Point(20, 15);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(88, 26);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "证书列表";
            // 
            // lblTip
            // 
            this.lblTip.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTip.ForeColor = System.Drawing.Color.Red;
            this.lblTip.Location = new System.Drawing.Point(200, 17);
            this.lblTip.Name = "lblTip";
            this.lblTip.Size = new System.Drawing.Size(680, 24);
            this.lblTip.TabIndex = 1;
            // 
            // dgvCert
            // 
            this.dgvCert.AllowUserToAddRows = false;
            this.dgvCert.AllowUserToDeleteRows = false;
            this.dgvCert.AllowUserToResizeRows = false;
            this.dgvCert.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvCert.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvCert.BackgroundColor = System.Drawing.Color.White;
            this.dgvCert.ColumnHeadersHeight = 32;
            this.dgvCert.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colCa,
            this.colCusName,
            this.colZjhm,
            this.colNotAfter,
            this.colUsage});
            this.dgvCert.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dgvCert.Location = new System.Drawing.Point(20, 55);
            this.dgvCert.MultiSelect = false;
            this.dgvCert.Name = "dgvCert";
            this.dgvCert.ReadOnly = true;
            this.dgvCert.RowHeadersVisible = false;
            this.dgvCert.RowTemplate.Height = 30;
            this.dgvCert.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvCert.Size = new System.Drawing.Size(860, 400);
            this.dgvCert.TabIndex = 2;
            // 
            // colCa
            // 
            this.colCa.FillWeight = 60F;
            this.colCa.HeaderText = "CA";
            this.colCa.Name = "colCa";
            this.colCa.ReadOnly = true;
            // 
            // colCusName
            // 
            this.colCusName.FillWeight = 160F;
            this.colCusName.HeaderText = "持有人名称";
            this.colCusName.Name = "colCusName";
            this.colCusName.ReadOnly = true;
            // 
            // colZjhm
            // 
            this.colZjhm.FillWeight = 130F;
            this.colZjhm.HeaderText = "证件号码";
            this.colZjhm.Name = "colZjhm";
            this.colZjhm.ReadOnly = true;
            // 
            // colNotAfter
            // 
            this.colNotAfter.FillWeight = 110F;
            this.colNotAfter.HeaderText = "有效期至";
            this.colNotAfter.Name = "colNotAfter";
            this.colNotAfter.ReadOnly = true;
            // 
            // colUsage
            // 
            this.colUsage.FillWeight = 50F;
            this.colUsage.HeaderText = "用途";
            this.colUsage.Name = "colUsage";
            this.colUsage.ReadOnly = true;
            // 
            // UC_Home
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.dgvCert);
            this.Controls.Add(this.lblTip);
            this.Controls.Add(this.lblTitle);
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Name = "UC_Home";
            this.Size = new System.Drawing.Size(900, 476);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCert)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblTip;
        private System.Windows.Forms.DataGridView dgvCert;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCa;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCusName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colZjhm;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNotAfter;
        private System.Windows.Forms.DataGridViewTextBoxColumn colUsage;
    }
}
