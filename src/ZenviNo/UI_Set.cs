/*
 * A singleton settings window that hosts one of two sub-pages and moves values between the shared
 * project configuration and their controls. Picking a tree node embeds the UI_BaseSet or
 * UI_OtherSet singleton in pnl_window, chosen by the node's display text. Load fills both
 * sub-pages from Project.Instance.configuration and the static Configuration.dataPath. Confirming
 * reads the values back, adds or removes the Windows startup entry when that option changed, and
 * saves the project and the configuration. ChangeLanguage relabels the tree, and its labels must
 * match the cases in tvw_setting_AfterSelect.
 */
using Microsoft.Win32;
using System;
using System.Windows.Forms;


namespace ZenviNo
{
    /// <summary>
    /// 设置界面
    /// </summary>
    public partial class UI_Set : UI_Base
    {
        private static UI_Set _instance;


        /// <summary>
        ///单例模式
        /// </summary>
        public static UI_Set Instance
        {
            get
            {
                // A disposed window cannot be shown again, so a disposed instance is replaced with
                // a new one. Otherwise the same window, with its current control values, is
                // returned to every caller.
                if (_instance == null || _instance.IsDisposed) _instance = new UI_Set();
                return _instance;
            }
        }

        public UI_Set()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 设置界面类型
        /// </summary>
        private static int windowType;



        #region 切换TabControls
        /// <summary>
        /// 切换设置界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvw_setting_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                TreeNode node = tvw_setting.SelectedNode;
                // Matches on the node's display text, so every label ChangeLanguage assigns must also
                // appear here as a case. A label with no case leaves the panel unchanged.
                switch (node.Text)
                {

                    case "基本设置":
                    case "Base set":
                    case "基本設定":
                    case "การตั้งค่าพื้นฐาน":
                        // Controls.Clear detaches the hosted page without disposing it, so the
                        // singleton sub-form survives and can be attached again when its node is
                        // picked later.
                        pnl_window.Controls.Clear();
                        // A Form must stop being top-level before it can take a control as Parent;
                        // setting Parent on a top-level form throws ArgumentException.
                        UI_BaseSet.Instance.TopLevel = false;
                        UI_BaseSet.Instance.Parent = pnl_window;
                        // The page is relabelled on every selection, so a language changed since
                        // the last visit is shown.
                        UI_BaseSet.Instance.ChangeLanguage();
                        UI_BaseSet.Instance.Show();
                        windowType = 3;
                        break;
                    case "其他设置":
                    case "Other set":
                    case "その他設定":
                    case "การตั้งค่าอื่นๆ":
                        pnl_window.Controls.Clear();
                        UI_OtherSet.Instance.TopLevel = false;
                        UI_OtherSet.Instance.Parent = pnl_window;
                        UI_OtherSet.Instance.ChangeLanguage();
                        UI_OtherSet.Instance.Show();
                        windowType = 1;
                        break;
                    

                }
            }
            catch (Exception ex)
            {
                // Failures are only logged; the panel may be left empty if Clear ran before the
                // throw.
                Log.SaveError(ex);
            }



        }
        #endregion

        private void UI_Set_Load(object sender, EventArgs e)
        {
            try
            {
                // Setting SelectedNode raises AfterSelect, which hosts the page whose case matches
                // the node's current text. The tree labels are only renamed by ChangeLanguage at
                // the end of this method.
                tvw_setting.SelectedNode = tvw_setting.Nodes[0];
                // dataPath is read from the static Configuration member, unlike the other values,
                // which come from the project's configuration instance.
                UI_BaseSet.Instance.tbx_dataPath.TextStr = Configuration.dataPath;
                //文本框初始化
                switch (Machine.programtitlenum)
                {
                    // The title slot follows Machine.programtitlenum, and any other value falls
                    // back to ProgramTitle0. confin_Click uses the same mapping to write the title
                    // back, so the two switches must stay in step.
                    case programnum.program0:
                        UI_BaseSet.Instance.tbx_programTitle.TextStr = Project.Instance.configuration.ProgramTitle0;
                        break;
                    case programnum.program1:
                        UI_BaseSet.Instance.tbx_programTitle.TextStr = Project.Instance.configuration.ProgramTitle1;
                        break;
                    case programnum.program2:
                        UI_BaseSet.Instance.tbx_programTitle.TextStr = Project.Instance.configuration.ProgramTitle2;
                        break;
                    case programnum.program3:
                        UI_BaseSet.Instance.tbx_programTitle.TextStr = Project.Instance.configuration.ProgramTitle3;
                        break;
                    case programnum.program4:
                        UI_BaseSet.Instance.tbx_programTitle.TextStr = Project.Instance.configuration.ProgramTitle4;
                        break;
                    case programnum.program5:
                        UI_BaseSet.Instance.tbx_programTitle.TextStr = Project.Instance.configuration.ProgramTitle5;
                        break;
                    default:
                        UI_BaseSet.Instance.tbx_programTitle.TextStr = Project.Instance.configuration.ProgramTitle0;
                        break;
                }

                // cCheckBox1 is loaded from autoRunAfterStart only, but confin_Click writes its
                // state to both autoRunAfterStart and endStop.
                UI_OtherSet.Instance.cCheckBox1.Checked = Project.Instance.configuration.autoRunAfterStart;
                UI_OtherSet.Instance.ckb_autoConnect.Checked = Project.Instance.configuration.autoConnectAfterStart;
                UI_OtherSet.Instance.ckb_switchedToAutoRunMode.Checked = Project.Instance.configuration.switchedToAutoMode;
                UI_OtherSet.Instance.ckb_autoLock.Checked = Project.Instance.configuration.autoLockAfterStart;
                UI_OtherSet.Instance.ckb_maxSizeAfterStart.Checked = Project.Instance.configuration.maxSizeAfterStart;
                UI_OtherSet.Instance.ckb_autoStartAfterStartup.Checked = Project.Instance.configuration.autoStartAfterStartup;

                UI_OtherSet.Instance.cCheckBox2.Checked = Project.Instance.configuration.onlyUseHalconInterface;
                // NumericUpDown.Value throws ArgumentOutOfRangeException for a stored value
                // outside its Minimum to Maximum range. The catch then logs it, and the remaining
                // checkbox and ChangeLanguage steps are skipped.
                UI_BaseSet.Instance.nud_dataSaveDays.Value = Project.Instance.configuration.dataSaveDays;

                UI_OtherSet.Instance.ckb_saveWhileExit.Checked = Project.Instance.configuration.saveWhenExit;


                ChangeLanguage();
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }

        }

        /// <summary>
        /// Languages other than these four leave every label as it is. The method indexes Nodes[0]
        /// and Nodes[1], so the tree needs at least two nodes.
        /// </summary>
        private void ChangeLanguage()
        {
            switch (Machine.language)
            {
                case Language.En:
                    confin.Text = "Confirm";
                    lbl_title.Text = "System Settings";
                    tvw_setting.Nodes[0].Text = "Base set";
                    tvw_setting.Nodes[1].Text = "Other set";
                    break;
                case Language.Cn:
                    confin.Text = "确定";
                    lbl_title.Text = "系统设置";
                    tvw_setting.Nodes[0].Text = "基本设置";
                    tvw_setting.Nodes[1].Text = "其他设置";
                    break;
                case Language.Jpn:
                    confin.Text = "確認";
                    lbl_title.Text = "システム設定";
                    tvw_setting.Nodes[0].Text = "基本設定";
                    tvw_setting.Nodes[1].Text = "その他設定";
                    break;
                case Language.Thai:
                    confin.Text = "ยืนยัน";
                    lbl_title.Text = "การตั้งค่าระบบ";
                    tvw_setting.Nodes[0].Text = "การตั้งค่าพื้นฐาน";
                    tvw_setting.Nodes[1].Text = "การตั้งค่าอื่นๆ";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Adds or removes a value under the HKEY_LOCAL_MACHINE Run key, which Windows starts at
        /// logon for every user. Writing there needs administrator rights. Any failure shows a
        /// message, puts the checkbox back and is not rethrown.
        /// </summary>
        internal static void Auto_Start(bool isAuto)
        {
            try
            {
                if (isAuto)
                {
                    //通过修改注册表实现开机自启
                    RegistryKey root = Registry.LocalMachine;//注册表根项
                    // CreateSubKey opens the Run key for writing and creates it if absent. Without
                    // write access to HKEY_LOCAL_MACHINE it throws, which lands in the catch.
                    RegistryKey runKey = root.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run");//定义注册表子健位置
                    // The value name is fixed, so enabling again overwrites the same entry instead
                    // of adding a second one.
                    runKey.SetValue("应用名称", Application.ExecutablePath);
                    runKey.Close();
                    root.Close();
                }
                else
                {
                    RegistryKey root = Registry.LocalMachine;
                    RegistryKey runKey = root.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run");
                    // Passing false makes deleting a missing value a no-op, so disabling when no
                    // entry exists is not an error.
                    runKey.DeleteValue("应用名称", false);
                    runKey.Close();
                    root.Close();
                }
            }
            catch (Exception)
            {
                UI_MessageBox.Instance.MessageBoxShow("\r\n开机程序自启动设置失败，请以管理员权限运行此程序后重新尝试", TipType.Tip);
                // Setting !isAuto restores the state before the request; for example, a failed
                // enable (isAuto true) unticks the box.
                UI_OtherSet.Instance.ckb_autoStartAfterStartup.Checked = !isAuto;
            }
        }

        private void confin_Click(object sender, EventArgs e)
        {
            try
            {
                // The window hides before anything is read or saved, so it closes even if a later
                // step throws. Such an exception is logged, and the steps after it, including both
                // saves, do not run.
                Hide();
                Project.Instance.configuration.autoConnectAfterStart = UI_OtherSet.Instance.ckb_autoConnect.Checked;
                switch (Machine.programtitlenum)
                {
                    case programnum.program0:
                        Project.Instance.configuration.ProgramTitle0 = UI_BaseSet.Instance.tbx_programTitle.TextStr.Trim();
                        break;
                    case programnum.program1:
                        Project.Instance.configuration.ProgramTitle1 = UI_BaseSet.Instance.tbx_programTitle.TextStr.Trim();
                        break;
                    case programnum.program2:
                        Project.Instance.configuration.ProgramTitle2 = UI_BaseSet.Instance.tbx_programTitle.TextStr.Trim();
                        break;
                    case programnum.program3:
                        Project.Instance.configuration.ProgramTitle3 = UI_BaseSet.Instance.tbx_programTitle.TextStr.Trim();
                        break;
                    case programnum.program4:
                        Project.Instance.configuration.ProgramTitle4 = UI_BaseSet.Instance.tbx_programTitle.TextStr.Trim();
                        break;
                    case programnum.program5:
                        Project.Instance.configuration.ProgramTitle5 = UI_BaseSet.Instance.tbx_programTitle.TextStr.Trim();
                        break;
                    default:
                        Project.Instance.configuration.ProgramTitle0 = UI_BaseSet.Instance.tbx_programTitle.TextStr.Trim();
                        break;
                }
                // schemeName follows the title only when an engine is loaded; Project.Show is
                // still invoked, with null, when there is none.
                if (Project.Instance.curEngine != null)
                    Project.Instance.curEngine.schemeName = UI_BaseSet.Instance.tbx_programTitle.TextStr.Trim();
                Project.Show?.Invoke(Project.Instance.curEngine?.schemeName);
                Project.Instance.configuration.switchedToAutoMode = UI_OtherSet.Instance.ckb_switchedToAutoRunMode.Checked;
                Configuration.dataPath = UI_BaseSet.Instance.tbx_dataPath.TextStr.Trim();
                Project.Instance.configuration.autoConnectAfterStart = UI_OtherSet.Instance.ckb_autoConnect.Checked;
                Project.Instance.configuration.autoRunAfterStart = UI_OtherSet.Instance.cCheckBox1.Checked;
                Project.Instance.configuration.endStop = UI_OtherSet.Instance.cCheckBox1.Checked;
                // Convert.ToInt16 rounds the decimal to the nearest integer, with ties going to
                // even so that 2.5 becomes 2, and throws OverflowException above 32767.
                Project.Instance.configuration.dataSaveDays = Convert.ToInt16(UI_BaseSet.Instance.nud_dataSaveDays.Value);
                Project.Instance.configuration.autoLockAfterStart = UI_OtherSet.Instance.ckb_autoLock.Checked;
                Project.Instance.configuration.maxSizeAfterStart = UI_OtherSet.Instance.ckb_maxSizeAfterStart.Checked;
                if (UI_OtherSet.Instance.ckb_autoStartAfterStartup.Checked != Project.Instance.configuration.autoStartAfterStartup)
                {
                    // Both branches pass the negated stored flag, which equals the new checkbox
                    // state because the two differ here. Stored false with the box ticked gives
                    // Auto_Start(true); stored true with the box cleared gives Auto_Start(false).
                    if (UI_OtherSet.Instance.ckb_autoStartAfterStartup.Checked)
                        Auto_Start(!Project.Instance.configuration.autoStartAfterStartup);
                    else
                        Auto_Start(!Project.Instance.configuration.autoStartAfterStartup);
                }
                // When Auto_Start failed it has put the checkbox back, so the old flag is stored.
                Project.Instance.configuration.autoStartAfterStartup = UI_OtherSet.Instance.ckb_autoStartAfterStartup.Checked;

                Project.Instance.configuration.saveWhenExit = UI_OtherSet.Instance.ckb_saveWhileExit.Checked;

                Project.Instance.configuration.onlyUseHalconInterface = UI_OtherSet.Instance.cCheckBox2.Checked;
                // The project is saved before the configuration; if SaveProject throws, the
                // configuration is not written.
                Project.SaveProject();
                Project.Instance.configuration.Save();
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        private void UI_Set_VisibleChanged(object sender, EventArgs e)
        {
            // Hide in confin_Click also raises this event with Visible false, so only showing the
            // window reapplies the language.
            if (this.Visible)
            {
                ChangeLanguage();
            }
        }


    }
}
