namespace ZenviNo
{
    partial class UI_Set
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；otherwise, false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UI_Set));
            this.panel2 = new System.Windows.Forms.Panel();
            this.confin = new System.Windows.Forms.Button();
            this.pnl_window = new System.Windows.Forms.Panel();
            this.tvw_setting = new System.Windows.Forms.TreeView();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbl_title
            // 
            resources.ApplyResources(this.lbl_title, "lbl_title");
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.confin);
            this.panel2.Controls.Add(this.pnl_window);
            this.panel2.Controls.Add(this.tvw_setting);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // confin
            // 
            resources.ApplyResources(this.confin, "confin");
            this.confin.Name = "confin";
            this.confin.UseVisualStyleBackColor = true;
            this.confin.Click += new System.EventHandler(this.confin_Click);
            // 
            // pnl_window
            // 
            resources.ApplyResources(this.pnl_window, "pnl_window");
            this.pnl_window.Name = "pnl_window";
            // 
            // tvw_setting
            // 
            resources.ApplyResources(this.tvw_setting, "tvw_setting");
            this.tvw_setting.Name = "tvw_setting";
            this.tvw_setting.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("tvw_setting.Nodes"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("tvw_setting.Nodes1")))});
            this.tvw_setting.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvw_setting_AfterSelect);
            // 
            // UI_Set
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(106)))), ((int)(((byte)(175)))));
            this.Controls.Add(this.panel2);
            this.Name = "UI_Set";
            this.Load += new System.EventHandler(this.UI_Set_Load);
            this.VisibleChanged += new System.EventHandler(this.UI_Set_VisibleChanged);
            this.Controls.SetChildIndex(this.panel2, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel panel2;
        public System.Windows.Forms.TreeView tvw_setting;
        public System.Windows.Forms.Panel pnl_window;
        public System.Windows.Forms.Button confin;
    }
}
