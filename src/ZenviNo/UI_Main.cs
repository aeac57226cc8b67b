using System;
using System.Drawing;
using System.IO;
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
            Controls.Add(vertical);
            Controls.Add(menuStrip);

            Load += (s, e) =>
            {
                vertical.SplitterDistance = vertical.Height - 160;
                left.SplitterDistance = 240;
                right.SplitterDistance = 360;
            };
            ToolStripMenuItem device = new ToolStripMenuItem();
            switch (Machine.language)
            {
                case Language.En:
                    device.Text = "Communication";
                    break;
                case Language.Cn:
                    device.Text = "通讯";
                    break;
                case Language.Jpn:
                    device.Text = "通信";
                    break;
                case Language.Thai:
                    device.Text = "การสื่อสาร";
                    break;
            }
            // 模态显示：关闭只隐藏窗口，设备列表保留
            device.Click += (s, e) => UI_DeviceManage.Instance.ShowDialog();
            menuStrip.Items.Add(device);

            Project.Show = ShowTitle;
            PluginSerice.InitPlugin();
            UI_Tool.M_instance.tvw_tools.ExpandAll();

            // 通讯设备：读入设备管理关闭时保存的文件
            Configuration config = Project.Instance.configuration;
            string netFile = Configuration.Systempath + "\\Config\\Project\\Net\\" + (Machine.netcheck ? new[] { config.ProgramTitle0, config.ProgramTitle1, config.ProgramTitle2, config.ProgramTitle3, config.ProgramTitle4, config.ProgramTitle5 }[(int)Machine.programtitlenum] : config.NetTitle) + ".net";
            if (File.Exists(netFile))
            {
                DevicePriject.LoadDevice(netFile);
                UI_DeviceManage.Instance.LoadDevices();
            }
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
