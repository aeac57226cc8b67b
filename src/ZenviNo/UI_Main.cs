/*
 * Builds the main window. Nested split containers hold the tool panel, the job panel, the image
 * window and the output log, each turned into a borderless child form. The menu bar covers
 * schemes, jobs, settings, lock and communication, and its items only forward to static operations
 * or dialog singletons. The constructor applies the start-up configuration, routes Project.Show
 * and Cthread.Mainshow to the title update, starts the plugins and restores devices. The project
 * itself loads only in the Load handler, after the splitters are sized.
 */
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

            // Fixing Panel2 keeps the log at its height when the window resizes. The two inner
            // splits fix Panel1, so the tool and job panels keep their width.
            SplitContainer vertical = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, FixedPanel = FixedPanel.Panel2 };
            SplitContainer left = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
            SplitContainer right = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
            vertical.Panel1.Controls.Add(left);
            left.Panel2.Controls.Add(right);
            // Each Embed takes a singleton, and adding a form to a host moves it there, so these
            // forms must not be embedded anywhere else.
            Embed(UI_Tool.M_instance, left.Panel1);
            Embed(UI_Job.M_instance, right.Panel1);
            Embed(UI_ImageWin.M_instance, right.Panel2);
            Embed(UI_Out.M_instance, vertical.Panel2);

            menuStrip = new MenuStrip();
            MainMenuStrip = menuStrip;
            ToolStripMenuItem scheme = new ToolStripMenuItem(L("Scheme", "方案", "プラン", "โครงการ"));
            scheme.DropDownItems.Add(L("New Scheme", "新建方案", "新規プラン", "สร้างโครงการ"), null, (s, e) => Solution.CreateScheme());
            scheme.DropDownItems.Add(L("Save", "保存", "保存", "บันทึก"), null, (s, e) => Project.SaveProject());
            ToolStripMenuItem job = new ToolStripMenuItem(L("Job", "流程", "プロセス", "กระบวนการ"));
            ToolStripMenuItem newJob = new ToolStripMenuItem(L("New Job", "新建流程", "新規プロセス", "สร้างกระบวนการ"));
            // Only these five models get an entry. Each foreach pass has its own variable, so each
            // lambda creates the model its item is labelled with.
            foreach (Ctheadmodel model in new[] { Ctheadmodel.none, Ctheadmodel.shapemodel, Ctheadmodel.cycle, Ctheadmodel.shapemodels, Ctheadmodel.lineangle })
            {
                newJob.DropDownItems.Add(model.ToString(), null, (s, e) => Cthread.CreateJob(model));
            }
            job.DropDownItems.Add(newJob);
            job.DropDownItems.Add(L("New Job With Number", "新建流程(编号)", "新規プロセス(番号)", "สร้างกระบวนการ(หมายเลข)"), null, (s, e) => Cthread.CreateAOIJob());
            job.DropDownItems.Add(L("Clone", "克隆流程", "プロセスクローン", "โคลนกระบวนการ"), null, (s, e) => Cthread.CloneJob());
            job.DropDownItems.Add(L("Batch Clone", "批量克隆", "一括クローン", "โคลนหลายรายการ"), null, (s, e) => Cthread.CloneMuchJob());
            job.DropDownItems.Add(L("Delete", "删除流程", "プロセス削除", "ลบกระบวนการ"), null, (s, e) => Cthread.DeleteJob());
            job.DropDownItems.Add(L("Delete All", "删除全部流程", "全プロセス削除", "ลบกระบวนการทั้งหมด"), null, (s, e) => Cthread.DelectALLjob());
            job.DropDownItems.Add(L("Import", "导入流程", "プロセスインポート", "นำเข้ากระบวนการ"), null, (s, e) => ImportJob());
            job.DropDownItems.Add(L("Export", "导出流程", "プロセスエクスポート", "ส่งออกกระบวนการ"), null, (s, e) => Cthread.ExportJob());
            menuStrip.Items.AddRange(new ToolStripItem[] { scheme, job });
            // The lock and maximise settings are read once, when the window is built.
            Project.locked = Project.Instance.configuration.autoLockAfterStart;
            if (Project.Instance.configuration.maxSizeAfterStart) WindowState = FormWindowState.Maximized;
            // saveWhenExit is read at close time, so a change made while the program runs still
            // takes effect.
            FormClosing += (s, e) => { if (Project.Instance.configuration.saveWhenExit) Project.SaveProject(); };
            menuStrip.Items.Add(L("Settings", "设置", "設定", "การตั้งค่า"), null, (s, e) => UI_Set.Instance.Show());
            // Its caption follows Project.locked at creation and is refreshed only by its own
            // click handler.
            ToolStripItem lockItem = menuStrip.Items.Add(LockText(), null, null);
            lockItem.Click += (s, e) => { Project.locked = !Project.locked; lockItem.Text = LockText(); };
            Controls.Add(vertical);
            Controls.Add(menuStrip);

            Load += (s, e) =>
            {
                // Sizes are set in Load because the form's height is final only then. The log gets
                // the bottom 160 pixels, the tools 240 pixels and the job panel 360 pixels of
                // width.
                vertical.SplitterDistance = vertical.Height - 160;
                left.SplitterDistance = 240;
                right.SplitterDistance = 360;
                // The project loads after the layout is sized and after the constructor has wired
                // the title hooks, so loading can update the title.
                Solution.LoadProject();
            };
            ToolStripMenuItem device = new ToolStripMenuItem(L("Communication", "通讯", "通信", "การสื่อสาร"));
            // 模态显示：关闭只隐藏窗口，设备列表保留
            device.Click += (s, e) => UI_DeviceManage.Instance.ShowDialog();
            menuStrip.Items.Add(device);

            // Both hooks end in ShowTitle, which moves the call to the UI thread, so worker
            // threads may call them.
            Project.Show = ShowTitle;
            Cthread.Mainshow = () => ShowTitle(Project.Instance.curEngine == null ? null : Project.Instance.curEngine.schemeName);
            PluginSerice.InitPlugin();
            UI_Tool.M_instance.tvw_tools.ExpandAll();

            // Devices are restored in the constructor, so this happens before the project loads in
            // Load.
            RestoreDevices();
        }

        /// <summary>
        /// 通讯设备：读入设备管理关闭时保存的文件
        /// </summary>
        internal static void RestoreDevices()
        {
            Configuration config = Project.Instance.configuration;
            // The name is the ProgramTitle slot chosen by Machine.programtitlenum when
            // Machine.netcheck is set, and NetTitle otherwise. Example: netcheck true and
            // programtitlenum 2 give ProgramTitle2 plus .net; a value outside 0 to 5 throws
            // IndexOutOfRangeException.
            string netFile = Configuration.Systempath + "\\Config\\Project\\Net\\" + (Machine.netcheck ? new[] { config.ProgramTitle0, config.ProgramTitle1, config.ProgramTitle2, config.ProgramTitle3, config.ProgramTitle4, config.ProgramTitle5 }[(int)Machine.programtitlenum] : config.NetTitle) + ".net";
            // If the file is missing, the device list is left as it is. LoadDevices refreshes the
            // dialog only after LoadDevice has read the file.
            if (File.Exists(netFile))
            {
                DevicePriject.LoadDevice(netFile);
                UI_DeviceManage.Instance.LoadDevices();
            }
        }

        /// <summary>
        /// 按当前语言取文字
        /// </summary>
        internal static string L(string en, string cn, string jpn, string thai)
        {
            // Any language other than En, Jpn and Thai, Cn included, gets the Chinese text.
            switch (Machine.language)
            {
                case Language.En: return en;
                case Language.Jpn: return jpn;
                case Language.Thai: return thai;
                default: return cn;
            }
        }

        /// <summary>
        /// 选择流程文件导入
        /// </summary>
        private void ImportJob()
        {
            using (OpenFileDialog ofd = new OpenFileDialog { Filter = L("Job", "流程文件", "プロセスファイル", "ไฟล์กระบวนการ") + "|*.job" })
            {
                // Cancelling the file dialog imports nothing.
                if (ofd.ShowDialog() == DialogResult.OK) Cthread.LoadJob(ofd.FileName);
            }
        }

        /// <summary>
        /// 把面板嵌入主窗口
        /// </summary>
        private static void Embed(Form form, Control host)
        {
            // TopLevel must be false before the form is added to another control, or WinForms
            // throws an ArgumentException.
            form.TopLevel = false;
            form.FormBorderStyle = FormBorderStyle.None;
            form.Dock = DockStyle.Fill;
            host.Controls.Add(form);
            // An embedded form stays invisible until Show is called.
            form.Show();
        }

        /// <summary>
        /// 锁定时显示“解锁”，否则显示“锁定”
        /// </summary>
        private static string LockText()
        {
            return Project.locked ? L("Unlock", "解锁", "ロック解除", "ปลดล็อก") : L("Lock", "锁定", "ロック", "ล็อก");
        }

        /// <summary>
        /// 标题显示方案名
        /// </summary>
        private void ShowTitle(string schemeName)
        {
            // BeginInvoke queues the update on the UI thread and returns without waiting for it.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(ShowTitle), schemeName);
                return;
            }
            // A null or empty name gives plain ZenviNo. Example: scheme A gives ZenviNo - A.
            Text = string.IsNullOrEmpty(schemeName) ? "ZenviNo" : "ZenviNo - " + schemeName;
        }
    }
}
