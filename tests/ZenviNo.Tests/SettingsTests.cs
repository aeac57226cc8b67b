/*
 * Checks the settings window and the lock menu. The first test edits fields on the shared
 * UI_BaseSet and UI_OtherSet panels, confirms, and reads a fresh Configuration back. The second
 * locks the program from the main menu and calls the job tree's DragEnter handler directly, to see
 * drags refused while locked and accepted after unlocking.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ZenviNo.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void ConfirmSavesTheSettingsAndReadGetsThemBack()
        {
            Ui.CleanFiles();
            string dataPath = Configuration.dataPath;
            UI_Set set = UI_Set.Instance;
            set.Show();
            // Showing the window docks the base settings panel in pnl_window; selecting the second
            // tree node swaps in the other settings panel.
            Assert.Same(set.pnl_window, UI_BaseSet.Instance.Parent);
            // The spaces around the title are expected to be trimmed on save, and the data save
            // days maximum is expected to read back as short.MaxValue.
            UI_BaseSet.Instance.tbx_programTitle.TextStr = " Line 2 ";
            UI_BaseSet.Instance.tbx_dataPath.TextStr = "C:data2";
            UI_BaseSet.Instance.nud_dataSaveDays.Value = UI_BaseSet.Instance.nud_dataSaveDays.Maximum;
            UI_OtherSet.Instance.ckb_saveWhileExit.Checked = false;
            // cCheckBox1 is read back as autoRunAfterStart.
            UI_OtherSet.Instance.cCheckBox1.Checked = true;
            set.tvw_setting.SelectedNode = set.tvw_setting.Nodes[1];
            Assert.Same(set.pnl_window, UI_OtherSet.Instance.Parent);
            set.confin.PerformClick();
            Assert.False(set.Visible);

            // dataPath is static, so it is restored before the read, which shows the checked value
            // came from the file, and restored again at the end.
            Configuration.dataPath = dataPath;
            Project.Instance.configuration = new Configuration();
            // With the file present, no message box is expected, so Ui.Answer reports 0.
            Assert.Equal(0, Ui.Answer(() => Project.Instance.configuration.Read(), Ui.On<UI_MessageBox>(m => { })));
            Configuration read = Project.Instance.configuration;
            Assert.Equal("Line 2", read.ProgramTitle0);
            Assert.Equal("C:data2", Configuration.dataPath);
            Assert.Equal(short.MaxValue, read.dataSaveDays);
            Assert.False(read.saveWhenExit);
            Assert.True(read.autoRunAfterStart);
            set.Close();
            Configuration.dataPath = dataPath;
            Project.Instance.configuration = new Configuration();
            Ui.CleanFiles();
        }

        [Fact]
        public void LockFromTheMenuRefusesTreeEditsUntilUnlocked()
        {
            UI_Main main = Ui.Scheme("A");
            Cthread job = Project.Instance.curEngine.L_jobList[0];
            TreeView tree = Cthread.GetJobTree("A");
            ToolStripItem lockItem = main.menuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "锁定");
            Func<DragEventArgs> drag = () => new DragEventArgs(new DataObject(tree.Nodes[0]), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
            lockItem.PerformClick();
            Assert.Equal("解锁", lockItem.Text);

            string tip = null;
            DragEventArgs locked = drag();
            DragEventArgs again = drag();
            // The message box handler runs a second DragEnter while the first one's box is open.
            // Both leave Effect at None, and Ui.Answer sees only one box.
            Assert.Equal(1, Ui.Answer(() => job.tvw_job_DragEnter(tree, locked), Ui.On<UI_MessageBox>(m => { tip = m.lbl_info.Text; job.tvw_job_DragEnter(tree, again); })));
            Assert.Equal(DragDropEffects.None, locked.Effect);
            Assert.Equal(DragDropEffects.None, again.Effect);
            Assert.Equal("程序已锁定，请先解锁", tip);
            Assert.DoesNotContain("异常", Ui.Log());

            lockItem.PerformClick();
            DragEventArgs unlocked = drag();
            job.tvw_job_DragEnter(tree, unlocked);
            // Once unlocked, the same drag is accepted as a move.
            Assert.Equal(DragDropEffects.Move, unlocked.Effect);
        }
    }
}
