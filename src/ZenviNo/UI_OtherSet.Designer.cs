namespace ZenviNo
{
    public class UI_OtherSet : System.Windows.Forms.Form
    {
        private static UI_OtherSet _instance;
        public Controls.CCheckBox cCheckBox3;
        public Controls.CCheckBox cCheckBox4;
        public Controls.CCheckBox cCheckBox2;
        public Controls.CCheckBox cCheckBox1;
        public Controls.CCheckBox ckb_saveWhileExit;
        public Controls.CCheckBox ckb_allowResizeFormSize;
        public Controls.CCheckBox ckb_maxSizeAfterStart;
        public Controls.CCheckBox ckb_autoLock;
        public Controls.CCheckBox ckb_autoStartAfterStartup;
        public Controls.CCheckBox ckb_switchedToAutoRunMode;
        public Controls.CCheckBox ckb_autoConnect;
        private System.Windows.Forms.ToolTip toolTip1;
        public Controls.CCheckBox cCheckBox5;
        public UI_OtherSet()
        {
            InitializeComponent();
        }
         public static UI_OtherSet Instance
         {
             get
             {
                if (_instance == null || _instance.IsDisposed)
                    _instance = new UI_OtherSet();
                return _instance;
             }
         }
       public void ChangeLanguage()
        {

            switch (Machine.language)
            {
                case Language.En:

                    ckb_autoConnect.TextStr = "Automatically connect third party communication devices";
                    ckb_switchedToAutoRunMode.TextStr = "Automatically switch to automatic running mode";
                    ckb_autoStartAfterStartup.TextStr = "The program starts automatically after boot";
                    ckb_autoLock.TextStr = "Automatic Lock when program is opened";
                    ckb_maxSizeAfterStart.TextStr = "The program is automatically maximized after opening";
                    ckb_saveWhileExit.TextStr = "Save data when you exit the program";
                    cCheckBox1.TextStr = "The program starts automatically after it is opened";
                    cCheckBox4.TextStr = "Displays the running status of the process";
                    cCheckBox3.TextStr = "Displays the image source";
                    ckb_allowResizeFormSize.TextStr = "Allows changing the size of a form";
                    cCheckBox2.TextStr = "Only the Halcon capture interface is used";
                    cCheckBox5.TextStr = "The camera follows the recipe";
                    break;
                case Language.Cn:

                    ckb_autoConnect.TextStr = "程序开启后自动连接第三方通讯设备";
                    ckb_switchedToAutoRunMode.TextStr = "程序开启后自动切换到自动运行模式";
                    ckb_autoStartAfterStartup.TextStr = "开机后程序自启动";
                    ckb_autoLock.TextStr = "程序开启后自动锁定";
                    ckb_maxSizeAfterStart.TextStr = "程序开启后自动最大化";
                    ckb_saveWhileExit.TextStr = "退出程序时保存数据";
                    cCheckBox1.TextStr = "程序打开后自动启动";
                    cCheckBox4.TextStr = "显示流程运行状态";
                    cCheckBox3.TextStr = "显示图像源";
                    ckb_allowResizeFormSize.TextStr = "允许调整窗体尺寸";
                    cCheckBox2.TextStr = "只使用Halcon接口采集";
                    cCheckBox5.TextStr = "相机跟随配方";
                    break;
                case Language.Jpn:

                    ckb_autoConnect.TextStr = "プログラム起動後、自動で外部通信デバイスに接続";
                    ckb_switchedToAutoRunMode.TextStr = "プログラム起動後、自動で自動運転モードに切り替え";
                    ckb_autoStartAfterStartup.TextStr = "起動後、プログラムが自動起動";
                    ckb_autoLock.TextStr = "プログラム起動後、自動ロック";
                    ckb_maxSizeAfterStart.TextStr = "プログラム起動後、自動最大化";
                    ckb_saveWhileExit.TextStr = "プログラム終了時にデータ保存";
                    cCheckBox1.TextStr = "プログラム起動後、自動開始";
                    cCheckBox4.TextStr = "プロセス実行状態を表示";
                    cCheckBox3.TextStr = "画像ソースを表示";
                    ckb_allowResizeFormSize.TextStr = "フォームサイズの調整を許可";
                    cCheckBox2.TextStr = "Halconインターフェースのみで収集";
                    cCheckBox5.TextStr = "カメラがレシピに追従";
                    break;
                case Language.Thai:

                    ckb_autoConnect.TextStr = "เชื่อมต่ออุปกรณ์สื่อสารภายนอกโดยอัตโนมัติเมื่อเริ่มโปรแกรม";
                    ckb_switchedToAutoRunMode.TextStr = "เปลี่ยนเป็นโหมดทำงานอัตโนมัติเมื่อเริ่มโปรแกรมโดยอัตโนมัติ";
                    ckb_autoStartAfterStartup.TextStr = "โปรแกรมเริ่มทำงานอัตโนมัติเมื่อเปิดเครื่อง";
                    ckb_autoLock.TextStr = "ล็อกอัตโนมัติเมื่อเริ่มโปรแกรม";
                    ckb_maxSizeAfterStart.TextStr = "ขยายเต็มหน้าจออัตโนมัติเมื่อเริ่มโปรแกรม";
                    ckb_saveWhileExit.TextStr = "บันทึกข้อมูลเมื่อออกจากโปรแกรม";
                    cCheckBox1.TextStr = "เริ่มทำงานอัตโนมัติเมื่อเปิดโปรแกรม";
                    cCheckBox4.TextStr = "แสดงสถานะการทำงานของกระบวนการ";
                    cCheckBox3.TextStr = "แสดงแหล่งภาพ";
                    ckb_allowResizeFormSize.TextStr = "อนุญาตการปรับขนาดหน้าต่าง";
                    cCheckBox2.TextStr = "ใช้อินเตอร์เฟซ Halcon เท่านั้นสำหรับการจัดเก็บ";
                    cCheckBox5.TextStr = "กล้องตามสูตร";
                    break;
            }
        }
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UI_OtherSet));
            this.cCheckBox3 = new ZenviNo.Controls.CCheckBox();
            this.cCheckBox4 = new ZenviNo.Controls.CCheckBox();
            this.cCheckBox2 = new ZenviNo.Controls.CCheckBox();
            this.cCheckBox1 = new ZenviNo.Controls.CCheckBox();
            this.ckb_saveWhileExit = new ZenviNo.Controls.CCheckBox();
            this.ckb_allowResizeFormSize = new ZenviNo.Controls.CCheckBox();
            this.ckb_maxSizeAfterStart = new ZenviNo.Controls.CCheckBox();
            this.ckb_autoLock = new ZenviNo.Controls.CCheckBox();
            this.ckb_autoStartAfterStartup = new ZenviNo.Controls.CCheckBox();
            this.ckb_switchedToAutoRunMode = new ZenviNo.Controls.CCheckBox();
            this.ckb_autoConnect = new ZenviNo.Controls.CCheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cCheckBox5 = new ZenviNo.Controls.CCheckBox();
            this.SuspendLayout();
            // 
            // cCheckBox3
            // 
            this.cCheckBox3.BackColor = System.Drawing.Color.White;
            this.cCheckBox3.Checked = false;
            resources.ApplyResources(this.cCheckBox3, "cCheckBox3");
            this.cCheckBox3.Name = "cCheckBox3";
            this.cCheckBox3.TextStr = "Displays the image source";
            // 
            // cCheckBox4
            // 
            this.cCheckBox4.BackColor = System.Drawing.Color.White;
            this.cCheckBox4.Checked = false;
            resources.ApplyResources(this.cCheckBox4, "cCheckBox4");
            this.cCheckBox4.Name = "cCheckBox4";
            this.cCheckBox4.TextStr = "Displays the running status of the process";
            // 
            // cCheckBox2
            // 
            this.cCheckBox2.BackColor = System.Drawing.Color.White;
            this.cCheckBox2.Checked = false;
            resources.ApplyResources(this.cCheckBox2, "cCheckBox2");
            this.cCheckBox2.Name = "cCheckBox2";
            this.cCheckBox2.TextStr = "Only the Halcon capture interface is used";
            // 
            // cCheckBox1
            // 
            this.cCheckBox1.BackColor = System.Drawing.Color.White;
            this.cCheckBox1.Checked = false;
            resources.ApplyResources(this.cCheckBox1, "cCheckBox1");
            this.cCheckBox1.Name = "cCheckBox1";
            this.cCheckBox1.TextStr = "The program starts automatically after it is opened";
            // 
            // ckb_saveWhileExit
            // 
            this.ckb_saveWhileExit.BackColor = System.Drawing.Color.White;
            this.ckb_saveWhileExit.Checked = false;
            resources.ApplyResources(this.ckb_saveWhileExit, "ckb_saveWhileExit");
            this.ckb_saveWhileExit.Name = "ckb_saveWhileExit";
            this.ckb_saveWhileExit.TextStr = "Save data when you exit the program";
            // 
            // ckb_allowResizeFormSize
            // 
            this.ckb_allowResizeFormSize.BackColor = System.Drawing.Color.White;
            this.ckb_allowResizeFormSize.Checked = false;
            resources.ApplyResources(this.ckb_allowResizeFormSize, "ckb_allowResizeFormSize");
            this.ckb_allowResizeFormSize.Name = "ckb_allowResizeFormSize";
            this.ckb_allowResizeFormSize.TextStr = "Allows changing the size of a form";
            // 
            // ckb_maxSizeAfterStart
            // 
            this.ckb_maxSizeAfterStart.BackColor = System.Drawing.Color.White;
            this.ckb_maxSizeAfterStart.Checked = false;
            resources.ApplyResources(this.ckb_maxSizeAfterStart, "ckb_maxSizeAfterStart");
            this.ckb_maxSizeAfterStart.Name = "ckb_maxSizeAfterStart";
            this.ckb_maxSizeAfterStart.TextStr = "The program is automatically maximized after opening";
            // 
            // ckb_autoLock
            // 
            this.ckb_autoLock.BackColor = System.Drawing.Color.White;
            this.ckb_autoLock.Checked = false;
            resources.ApplyResources(this.ckb_autoLock, "ckb_autoLock");
            this.ckb_autoLock.Name = "ckb_autoLock";
            this.ckb_autoLock.TextStr = "Automatic Lock when program is opened";
            // 
            // ckb_autoStartAfterStartup
            // 
            this.ckb_autoStartAfterStartup.BackColor = System.Drawing.Color.White;
            this.ckb_autoStartAfterStartup.Checked = false;
            resources.ApplyResources(this.ckb_autoStartAfterStartup, "ckb_autoStartAfterStartup");
            this.ckb_autoStartAfterStartup.Name = "ckb_autoStartAfterStartup";
            this.ckb_autoStartAfterStartup.TextStr = "The program starts automatically after boot";
            // 
            // ckb_switchedToAutoRunMode
            // 
            this.ckb_switchedToAutoRunMode.BackColor = System.Drawing.Color.White;
            this.ckb_switchedToAutoRunMode.Checked = false;
            resources.ApplyResources(this.ckb_switchedToAutoRunMode, "ckb_switchedToAutoRunMode");
            this.ckb_switchedToAutoRunMode.Name = "ckb_switchedToAutoRunMode";
            this.ckb_switchedToAutoRunMode.TextStr = "Automatically switch to automatic running mode";
            // 
            // ckb_autoConnect
            // 
            this.ckb_autoConnect.BackColor = System.Drawing.Color.White;
            this.ckb_autoConnect.Checked = false;
            resources.ApplyResources(this.ckb_autoConnect, "ckb_autoConnect");
            this.ckb_autoConnect.Name = "ckb_autoConnect";
            this.ckb_autoConnect.TextStr = "Automatically connect third party communication devices";
            // 
            // cCheckBox5
            // 
            this.cCheckBox5.BackColor = System.Drawing.Color.White;
            this.cCheckBox5.Checked = false;
            resources.ApplyResources(this.cCheckBox5, "cCheckBox5");
            this.cCheckBox5.Name = "cCheckBox5";
            this.cCheckBox5.TextStr = "The camera follows the recipe";
            // 
            // UI_OtherSet
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.cCheckBox3);
            this.Controls.Add(this.cCheckBox4);
            this.Controls.Add(this.cCheckBox2);
            this.Controls.Add(this.cCheckBox1);
            this.Controls.Add(this.ckb_saveWhileExit);
            this.Controls.Add(this.cCheckBox5);
            this.Controls.Add(this.ckb_allowResizeFormSize);
            this.Controls.Add(this.ckb_maxSizeAfterStart);
            this.Controls.Add(this.ckb_autoLock);
            this.Controls.Add(this.ckb_autoStartAfterStartup);
            this.Controls.Add(this.ckb_switchedToAutoRunMode);
            this.Controls.Add(this.ckb_autoConnect);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "UI_OtherSet";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
