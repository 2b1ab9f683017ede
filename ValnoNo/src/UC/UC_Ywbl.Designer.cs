namespace ValnoNo.UC
{
    partial class UC_Ywbl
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
            this.lblCert = new System.Windows.Forms.Label();
            this.btnDefer = new System.Windows.Forms.Button();
            this.btnSeal = new System.Windows.Forms.Button();
            this.lblList = new System.Windows.Forms.Label();
            this.lblMsg = new System.Windows.Forms.Label();
            this.dgvYw = new System.Windows.Forms.DataGridView();
            this.colYwlxName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCusName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colYwState = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCreateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCz = new System.Windows.Forms.DataGridViewLinkColumn();
            this.colYwid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colYwlx = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvYw)).BeginInit();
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
            this.lblTitle.Text = "业务办理";
            // 
            // lblCert
            // 
            this.lblCert.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCert.Location = new System.Drawing.Point(20, 55);
            this.lblCert.Name = "lblCert";
            this.lblCert.Size = new System.Drawing.Size(560, 24);
            this.lblCert.TabIndex = 1;
            this.lblCert.Text = "未检测到签名证书";
            // 
            // btnDefer
            // 
            this.btnDefer.BackColor = System.Drawing.Color.DodgerBlue;
            this.btnDefer.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDefer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDefer.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnDefer.ForeColor = System.Drawing.Color.White;
            this.btnDefer.Location = new System.Drawing.Point(600, 48);
            this.btnDefer.Name = "btnDefer";
            this.btnDefer.Size = new System.Drawing.Size(130, 36);
            this.btnDefer.TabIndex = 2;
            this.btnDefer.Text = "证书延期";
            this.btnDefer.UseVisualStyleBackColor = false;
            this.btnDefer.Click += new System.EventHandler(this.btnDefer_Click);
            // 
            // btnSeal
            // 
            this.btnSeal.BackColor = System.Drawing.Color.DodgerBlue;
            this.btnSeal.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSeal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSeal.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSeal.ForeColor = System.Drawing.Color.White;
            this.btnSeal.Location = new System.Drawing.Point(750, 48);
            this.btnSeal.Name = "btnSeal";
            this.btnSeal.Size = new System.Drawing.Size(130, 36);
            this.btnSeal.TabIndex = 3;
            this.btnSeal.Text = "签章变更";
            this.btnSeal.UseVisualStyleBackColor = false;
            this.btnSeal.Click += new System.EventHandler(this.btnSeal_Click);
            // 
            // lblList
            // 
            this.lblList.AutoSize = true;
            this.lblList.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblList.ForeColor = System.Drawing.Color.DodgerBlue;
            this.lblList.Location = new System.Drawing.Point(20, 100);
            this.lblList.Name = "lblList";
            this.lblList.Size = new System.Drawing.Size(74, 21);
            this.lblList.TabIndex = 4;
            this.lblList.Text = "待办业务";
            // 
            // lblMsg
            // 
            this.lblMsg.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblMsg.ForeColor = System.Drawing.Color.Red;
            this.lblMsg.Location = new System.Drawing.Point(200, 100);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(680, 24);
            this.lblMsg.TabIndex = 5;
            // 
            // dgvYw
            // 
            this.dgvYw.AllowUserToAddRows = false;
            this.dgvYw.AllowUserToDeleteRows = false;
            this.dgvYw.AllowUserToResizeRows = false;
            this.dgvYw.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvYw.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvYw.BackgroundColor = System.Drawing.Color.White;
            this.dgvYw.ColumnHeadersHeight = 32;
            this.dgvYw.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colYwlxName,
            this.colCusName,
            this.colYwState,
            this.colCreateTime,
            this.colCz,
            this.colYwid,
            this.colYwlx});
            this.dgvYw.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dgvYw.Location = new System.Drawing.Point(20, 130);
            this.dgvYw.MultiSelect = false;
            this.dgvYw.Name = "dgvYw";
            this.dgvYw.ReadOnly = true;
            this.dgvYw.RowHeadersVisible = false;
            this.dgvYw.RowTemplate.Height = 30;
            this.dgvYw.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvYw.Size = new System.Drawing.Size(860, 325);
            this.dgvYw.TabIndex = 6;
            this.dgvYw.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvYw_CellContentClick);
            // 
            // colYwlxName
            // 
            this.colYwlxName.FillWeight = 90F;
            this.colYwlxName.HeaderText = "业务类型";
            this.colYwlxName.Name = "colYwlxName";
            this.colYwlxName.ReadOnly = true;
            // 
            // colCusName
            // 
            this.colCusName.FillWeight = 180F;
            this.colCusName.HeaderText = "持有人名称";
            this.colCusName.Name = "colCusName";
            this.colCusName.ReadOnly = true;
            // 
            // colYwState
            // 
            this.colYwState.FillWeight = 80F;
            this.colYwState.HeaderText = "状态";
            this.colYwState.Name = "colYwState";
            this.colYwState.ReadOnly = true;
            // 
            // colCreateTime
            // 
            this.colCreateTime.FillWeight = 120F;
            this.colCreateTime.HeaderText = "申请时间";
            this.colCreateTime.Name = "colCreateTime";
            this.colCreateTime.ReadOnly = true;
            // 
            // colCz
            // 
            this.colCz.FillWeight = 50F;
            this.colCz.HeaderText = "操作";
            this.colCz.LinkColor = System.Drawing.Color.DodgerBlue;
            this.colCz.Name = "colCz";
            this.colCz.ReadOnly = true;
            // 
            // colYwid
            // 
            this.colYwid.HeaderText = "ywid";
            this.colYwid.Name = "colYwid";
            this.colYwid.ReadOnly = true;
            this.colYwid.Visible = false;
            // 
            // colYwlx
            // 
            this.colYwlx.HeaderText = "ywlx";
            this.colYwlx.Name = "colYwlx";
            this.colYwlx.ReadOnly = true;
            this.colYwlx.Visible = false;
            // 
            // UC_Ywbl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.dgvYw);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.lblList);
            this.Controls.Add(this.btnSeal);
            this.Controls.Add(this.btnDefer);
            this.Controls.Add(this.lblCert);
            this.Controls.Add(this.lblTitle);
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Name = "UC_Ywbl";
            this.Size = new System.Drawing.Size(900, 476);
            ((System.ComponentModel.ISupportInitialize)(this.dgvYw)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblCert;
        private System.Windows.Forms.Button btnDefer;
        private System.Windows.Forms.Button btnSeal;
        private System.Windows.Forms.Label lblList;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.DataGridView dgvYw;
        private System.Windows.Forms.DataGridViewTextBoxColumn colYwlxName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCusName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colYwState;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCreateTime;
        private System.Windows.Forms.DataGridViewLinkColumn colCz;
        private System.Windows.Forms.DataGridViewTextBoxColumn colYwid;
        private System.Windows.Forms.DataGridViewTextBoxColumn colYwlx;
    }
}
