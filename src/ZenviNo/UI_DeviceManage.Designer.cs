namespace ZenviNo
{
    partial class UI_DeviceManage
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pnl_formPnl = new System.Windows.Forms.Panel();
            this.lbl_tip = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_close = new System.Windows.Forms.Button();
            this.btn_addDevice = new System.Windows.Forms.Button();
            this.dgv_deviceList = new System.Windows.Forms.DataGridView();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewImageColumn();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.删除toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.清除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TCPIP服务端ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TCPIP客户端ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.串口通讯ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uDP通讯ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mC客户端ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.s7客户端ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_deviceList)).BeginInit();
            this.contextMenuStrip2.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbl_title
            // 
            this.lbl_title.Size = new System.Drawing.Size(56, 17);
            this.lbl_title.Text = "通讯模块";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.Controls.Add(this.pnl_formPnl);
            this.panel3.Controls.Add(this.lbl_tip);
            this.panel3.Controls.Add(this.panel5);
            this.panel3.Controls.Add(this.panel9);
            this.panel3.Controls.Add(this.panel8);
            this.panel3.Controls.Add(this.panel7);
            this.panel3.Controls.Add(this.panel2);
            this.panel3.Controls.Add(this.btn_close);
            this.panel3.Controls.Add(this.btn_addDevice);
            this.panel3.Controls.Add(this.dgv_deviceList);
            this.panel3.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panel3.Location = new System.Drawing.Point(2, 25);
            this.panel3.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(753, 491);
            this.panel3.TabIndex = 119;
            // 
            // pnl_formPnl
            // 
            this.pnl_formPnl.Location = new System.Drawing.Point(208, 15);
            this.pnl_formPnl.Name = "pnl_formPnl";
            this.pnl_formPnl.Size = new System.Drawing.Size(535, 410);
            this.pnl_formPnl.TabIndex = 152;
            // 
            // lbl_tip
            // 
            this.lbl_tip.Location = new System.Drawing.Point(210, 436);
            this.lbl_tip.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbl_tip.Name = "lbl_tip";
            this.lbl_tip.Size = new System.Drawing.Size(446, 32);
            this.lbl_tip.TabIndex = 151;
            this.lbl_tip.Text = "提示：";
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.panel5.Location = new System.Drawing.Point(208, 431);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(536, 2);
            this.panel5.TabIndex = 150;
            // 
            // panel9
            // 
            this.panel9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(106)))), ((int)(((byte)(175)))));
            this.panel9.Location = new System.Drawing.Point(8, 468);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(194, 1);
            this.panel9.TabIndex = 147;
            // 
            // panel8
            // 
            this.panel8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(106)))), ((int)(((byte)(175)))));
            this.panel8.Location = new System.Drawing.Point(201, 34);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(1, 434);
            this.panel8.TabIndex = 148;
            // 
            // panel7
            // 
            this.panel7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(106)))), ((int)(((byte)(175)))));
            this.panel7.Location = new System.Drawing.Point(8, 34);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(1, 434);
            this.panel7.TabIndex = 146;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.panel2.Controls.Add(this.label1);
            this.panel2.Location = new System.Drawing.Point(8, 14);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(194, 20);
            this.panel2.TabIndex = 144;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(3, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 17);
            this.label1.TabIndex = 11;
            this.label1.Text = "通讯及设备列表";
            // 
            // btn_close
            // 
            this.btn_close.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.btn_close.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_close.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_close.FlatAppearance.BorderSize = 0;
            this.btn_close.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkGray;
            this.btn_close.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightGray;
            this.btn_close.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_close.ForeColor = System.Drawing.Color.White;
            this.btn_close.Location = new System.Drawing.Point(676, 439);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(67, 31);
            this.btn_close.TabIndex = 14;
            this.btn_close.TabStop = false;
            this.btn_close.Text = "关闭";
            this.btn_close.UseVisualStyleBackColor = false;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // btn_addDevice
            // 
            this.btn_addDevice.BackColor = System.Drawing.Color.White;
            this.btn_addDevice.BackgroundImage = global::Garretor.VisionCore.Properties.Resources._8创建ROI;
            this.btn_addDevice.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_addDevice.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_addDevice.FlatAppearance.BorderSize = 0;
            this.btn_addDevice.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btn_addDevice.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btn_addDevice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_addDevice.ForeColor = System.Drawing.Color.White;
            this.btn_addDevice.Location = new System.Drawing.Point(153, 421);
            this.btn_addDevice.Name = "btn_addDevice";
            this.btn_addDevice.Size = new System.Drawing.Size(35, 35);
            this.btn_addDevice.TabIndex = 12;
            this.btn_addDevice.TabStop = false;
            this.btn_addDevice.UseVisualStyleBackColor = false;
            this.btn_addDevice.Click += new System.EventHandler(this.btn_addDevice_Click);
            this.btn_addDevice.MouseEnter += new System.EventHandler(this.btn_addDevice_MouseEnter);
            // 
            // dgv_deviceList
            // 
            this.dgv_deviceList.AllowUserToAddRows = false;
            this.dgv_deviceList.AllowUserToDeleteRows = false;
            this.dgv_deviceList.AllowUserToResizeColumns = false;
            this.dgv_deviceList.AllowUserToResizeRows = false;
            this.dgv_deviceList.BackgroundColor = System.Drawing.Color.White;
            this.dgv_deviceList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgv_deviceList.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgv_deviceList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_deviceList.ColumnHeadersVisible = false;
            this.dgv_deviceList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column2,
            this.Column1,
            this.Column3});
            this.dgv_deviceList.ContextMenuStrip = this.contextMenuStrip2;
            this.dgv_deviceList.Location = new System.Drawing.Point(15, 41);
            this.dgv_deviceList.MultiSelect = false;
            this.dgv_deviceList.Name = "dgv_deviceList";
            this.dgv_deviceList.ReadOnly = true;
            this.dgv_deviceList.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgv_deviceList.RowHeadersVisible = false;
            this.dgv_deviceList.RowTemplate.Height = 23;
            this.dgv_deviceList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_deviceList.Size = new System.Drawing.Size(181, 372);
            this.dgv_deviceList.TabIndex = 0;
            this.dgv_deviceList.TabStop = false;
            this.dgv_deviceList.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_deviceList_CellClick);
            this.dgv_deviceList.SelectionChanged += new System.EventHandler(this.dgv_deviceList_SelectionChanged);
            // 
            // Column2
            // 
            this.Column2.HeaderText = "";
            this.Column2.MinimumWidth = 111;
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Width = 111;
            // 
            // Column1
            // 
            this.Column1.HeaderText = "";
            this.Column1.MinimumWidth = 30;
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Column1.Width = 30;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "";
            this.Column3.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.Column3.MinimumWidth = 40;
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Column3.Width = 40;
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.删除toolStripMenuItem,
            this.清除ToolStripMenuItem});
            this.contextMenuStrip2.Name = "cnt_rightClickMenu";
            this.contextMenuStrip2.Size = new System.Drawing.Size(133, 48);
            // 
            // 删除toolStripMenuItem
            // 
            this.删除toolStripMenuItem.BackColor = System.Drawing.Color.White;
            this.删除toolStripMenuItem.Name = "删除toolStripMenuItem";
            this.删除toolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.删除toolStripMenuItem.Text = "删除单个";
            this.删除toolStripMenuItem.Click += new System.EventHandler(this.删除toolStripMenuItem_Click);
            // 
            // 清除ToolStripMenuItem
            // 
            this.清除ToolStripMenuItem.Name = "清除ToolStripMenuItem";
            this.清除ToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.清除ToolStripMenuItem.Text = "清除所有";
            this.清除ToolStripMenuItem.Click += new System.EventHandler(this.清除ToolStripMenuItem_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TCPIP服务端ToolStripMenuItem,
            this.TCPIP客户端ToolStripMenuItem,
            this.串口通讯ToolStripMenuItem,
            this.uDP通讯ToolStripMenuItem,
            this.mC客户端ToolStripMenuItem,
            this.s7客户端ToolStripMenuItem});
            this.contextMenuStrip1.Name = "cnt_rightClickMenu";
            this.contextMenuStrip1.Size = new System.Drawing.Size(166, 136);
            // 
            // TCPIP服务端ToolStripMenuItem
            // 
            this.TCPIP服务端ToolStripMenuItem.BackColor = System.Drawing.Color.White;
            this.TCPIP服务端ToolStripMenuItem.Name = "TCPIP服务端ToolStripMenuItem";
            this.TCPIP服务端ToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.TCPIP服务端ToolStripMenuItem.Text = "TCP/IP 服务端";
            this.TCPIP服务端ToolStripMenuItem.Click += new System.EventHandler(this.TCPIP服务端ToolStripMenuItem_Click);
            // 
            // TCPIP客户端ToolStripMenuItem
            // 
            this.TCPIP客户端ToolStripMenuItem.BackColor = System.Drawing.Color.White;
            this.TCPIP客户端ToolStripMenuItem.Name = "TCPIP客户端ToolStripMenuItem";
            this.TCPIP客户端ToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.TCPIP客户端ToolStripMenuItem.Text = "TCP/IP 客户端";
            this.TCPIP客户端ToolStripMenuItem.Visible = false;
            this.TCPIP客户端ToolStripMenuItem.Click += new System.EventHandler(this.TCPIP客户端ToolStripMenuItem_Click);
            // 
            // 串口通讯ToolStripMenuItem
            // 
            this.串口通讯ToolStripMenuItem.Name = "串口通讯ToolStripMenuItem";
            this.串口通讯ToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.串口通讯ToolStripMenuItem.Text = "串口通讯";
            this.串口通讯ToolStripMenuItem.Visible = false;
            this.串口通讯ToolStripMenuItem.Click += new System.EventHandler(this.串口通讯ToolStripMenuItem_Click);
            // 
            // uDP通讯ToolStripMenuItem
            // 
            this.uDP通讯ToolStripMenuItem.Name = "uDP通讯ToolStripMenuItem";
            this.uDP通讯ToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.uDP通讯ToolStripMenuItem.Text = "UDP通讯";
            this.uDP通讯ToolStripMenuItem.Visible = false;
            this.uDP通讯ToolStripMenuItem.Click += new System.EventHandler(this.uDP通讯ToolStripMenuItem_Click);
            // 
            // mC客户端ToolStripMenuItem
            // 
            this.mC客户端ToolStripMenuItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.5F);
            this.mC客户端ToolStripMenuItem.Name = "mC客户端ToolStripMenuItem";
            this.mC客户端ToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.mC客户端ToolStripMenuItem.Text = "MC客户端";
            this.mC客户端ToolStripMenuItem.Visible = false;
            this.mC客户端ToolStripMenuItem.Click += new System.EventHandler(this.mC客户端ToolStripMenuItem_Click);
            // 
            // s7客户端ToolStripMenuItem
            // 
            this.s7客户端ToolStripMenuItem.Name = "s7客户端ToolStripMenuItem";
            this.s7客户端ToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.s7客户端ToolStripMenuItem.Text = "S7客户端";
            this.s7客户端ToolStripMenuItem.Visible = false;
            this.s7客户端ToolStripMenuItem.Click += new System.EventHandler(this.s7客户端ToolStripMenuItem_Click);
            // 
            // UI_DeviceManage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.ClientSize = new System.Drawing.Size(757, 519);
            this.Controls.Add(this.panel3);
            this.MaximumSize = new System.Drawing.Size(757, 519);
            this.MinimumSize = new System.Drawing.Size(757, 519);
            this.Name = "UI_DeviceManage";
            this.Text = "通讯";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UI_DeviceManage_FormClosing);
            this.VisibleChanged += new System.EventHandler(this.UI_DeviceManage_VisibleChanged);
            this.Controls.SetChildIndex(this.panel3, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_deviceList)).EndInit();
            this.contextMenuStrip2.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public System.Windows.Forms.Panel panel3;
        public System.Windows.Forms.Panel pnl_formPnl;
        public System.Windows.Forms.Label lbl_tip;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel panel2;
        public System.Windows.Forms.Label label1;
        internal System.Windows.Forms.Button btn_close;
        internal System.Windows.Forms.Button btn_addDevice;
        public System.Windows.Forms.DataGridView dgv_deviceList;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewImageColumn Column1;
        private System.Windows.Forms.DataGridViewImageColumn Column3;
        public System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem TCPIP服务端ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem TCPIP客户端ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 串口通讯ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uDP通讯ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mC客户端ToolStripMenuItem;
        public System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem 删除toolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 清除ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem s7客户端ToolStripMenuItem;
    }
}
