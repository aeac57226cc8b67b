using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenviNo
{
    /// <summary>
    /// 主窗口：工具箱和流程列表、流程面板、图像窗口、输出日志
    /// </summary>
    public class UI_Main : Form
    {
        public MenuStrip menuStrip;

        public UI_Main()
        {
            Text = "ZenviNo";
            ClientSize = new Size(1200, 760);
            StartPosition = FormStartPosition.CenterScreen;

            SplitContainer vertical = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, FixedPanel = FixedPanel.Panel2 };
            SplitContainer left = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
            SplitContainer right = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
            vertical.Panel1.Controls.Add(left);
            left.Panel2.Controls.Add(right);
            Embed(UI_Tool.M_instance, left.Panel1);
            Embed(UI_Job.M_instance, right.Panel1);
            Embed(UI_ImageWin.M_instance, right.Panel2);
            Embed(UI_Out.M_instance, vertical.Panel2);

            menuStrip = new MenuStrip();
            MainMenuStrip = menuStrip;
            Project.locked = Project.Instance.configuration.autoLockAfterStart;
            menuStrip.Items.Add(Lang("Settings", "设置", "設定", "การตั้งค่า"), null, (s, e) => UI_Set.Instance.Show());
            ToolStripItem lockItem = menuStrip.Items.Add(LockText(), null, null);
            lockItem.Click += (s, e) => { Project.locked = !Project.locked; lockItem.Text = LockText(); };
            Controls.Add(vertical);
            Controls.Add(menuStrip);

            Load += (s, e) =>
            {
                vertical.SplitterDistance = vertical.Height - 160;
                left.SplitterDistance = 240;
                right.SplitterDistance = 360;
            };
            Project.Show = ShowTitle;
            PluginSerice.InitPlugin();
            UI_Tool.M_instance.tvw_tools.ExpandAll();
        }

        /// <summary>
        /// 把面板嵌入主窗口
        /// </summary>
        private static void Embed(Form form, Control host)
        {
            form.TopLevel = false;
            form.FormBorderStyle = FormBorderStyle.None;
            form.Dock = DockStyle.Fill;
            host.Controls.Add(form);
            form.Show();
        }

        /// <summary>
        /// 按当前语言选菜单文字
        /// </summary>
        private static string Lang(string en, string cn, string jpn, string thai)
        {
            switch (Machine.language)
            {
                case Language.En: return en;
                case Language.Jpn: return jpn;
                case Language.Thai: return thai;
                default: return cn;
            }
        }

        /// <summary>
        /// 锁定时显示“解锁”，否则显示“锁定”
        /// </summary>
        private static string LockText()
        {
            return Project.locked ? Lang("Unlock", "解锁", "ロック解除", "ปลดล็อก") : Lang("Lock", "锁定", "ロック", "ล็อก");
        }

        /// <summary>
        /// 标题显示方案名
        /// </summary>
        private void ShowTitle(string schemeName)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(ShowTitle), schemeName);
                return;
            }
            Text = string.IsNullOrEmpty(schemeName) ? "ZenviNo" : "ZenviNo - " + schemeName;
        }
    }
}
