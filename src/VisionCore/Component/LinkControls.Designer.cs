namespace VisionCore.Component
{
    partial class LinkControls
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region 组件设计器生成的代码
      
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.TextBox = new System.Windows.Forms.TextBox();
            this.bt_Del = new System.Windows.Forms.Button();
            this.bt_Link = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // TextBox
            // 
            this.TextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBox.Font = new System.Drawing.Font("宋体", 9F);
            this.TextBox.Location = new System.Drawing.Point(1, 5);
            this.TextBox.Margin = new System.Windows.Forms.Padding(2, 20, 2, 2);
            this.TextBox.Name = "TextBox";
            this.TextBox.Size = new System.Drawing.Size(107, 21);
            this.TextBox.TabIndex = 9;
            this.TextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // bt_Del
            // 
            this.bt_Del.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_Del.BackColor = System.Drawing.Color.White;
            this.bt_Del.BackgroundImage = Garretor.VisionCore.Properties.Resources.交叉连接_link;
            this.bt_Del.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.bt_Del.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_Del.Location = new System.Drawing.Point(141, 0);
            this.bt_Del.Margin = new System.Windows.Forms.Padding(2);
            this.bt_Del.Name = "bt_Del";
            this.bt_Del.Size = new System.Drawing.Size(28, 31);
            this.bt_Del.TabIndex = 8;
            this.bt_Del.UseVisualStyleBackColor = false;
            this.bt_Del.Click += new System.EventHandler(this.bt_Del_Click);
            // 
            // bt_Link
            // 
            this.bt_Link.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_Link.BackColor = System.Drawing.Color.White;
            this.bt_Link.BackgroundImage = Garretor.VisionCore.Properties.Resources.链接_link_;
            this.bt_Link.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.bt_Link.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_Link.Location = new System.Drawing.Point(113, 0);
            this.bt_Link.Margin = new System.Windows.Forms.Padding(2);
            this.bt_Link.Name = "bt_Link";
            this.bt_Link.Size = new System.Drawing.Size(28, 31);
            this.bt_Link.TabIndex = 7;
            this.bt_Link.UseVisualStyleBackColor = false;
            this.bt_Link.Click += new System.EventHandler(this.bt_Link_Click);
            // 
            // LinkControls
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.TextBox);
            this.Controls.Add(this.bt_Link);
            this.Controls.Add(this.bt_Del);
            this.Name = "LinkControls";
            this.Size = new System.Drawing.Size(172, 31);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox TextBox;
        private System.Windows.Forms.Button bt_Link;
        private System.Windows.Forms.Button bt_Del;
    }
}
