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
            Assert.Same(set.pnl_window, UI_BaseSet.Instance.Parent);
            UI_BaseSet.Instance.tbx_programTitle.TextStr = " Line 2 ";
            UI_BaseSet.Instance.tbx_dataPath.TextStr = "C:data2";
            UI_BaseSet.Instance.ckb_dataSaveDays.Value = 15;
            UI_OtherSet.Instance.ckb_saveWhileExit.Checked = false;
            UI_OtherSet.Instance.cCheckBox1.Checked = true;
            set.tvw_setting.SelectedNode = set.tvw_setting.Nodes[1];
            Assert.Same(set.pnl_window, UI_OtherSet.Instance.Parent);
            set.confin.PerformClick();
            Assert.False(set.Visible);

            Configuration.dataPath = dataPath;
            Project.Instance.configuration = new Configuration();
            Project.Instance.configuration.Read();
            Configuration read = Project.Instance.configuration;
            Assert.Equal("Line 2", read.ProgramTitle0);
            Assert.Equal("C:data2", Configuration.dataPath);
            Assert.Equal(15, read.dataSaveDays);
            Assert.False(read.saveWhenExit);
            Assert.True(read.autoRunAfterStart);
            Assert.False(read.endStop);
            set.Close();
            Configuration.dataPath = dataPath;
            Project.Instance.configuration = new Configuration();
            Ui.CleanFiles();
        }

        [Fact]
        public void LockRefusesEditsUntilUnlockedFromTheMenu()
        {
            Project.Instance.configuration.autoLockAfterStart = true;
            using (UI_Main main = new UI_Main())
            {
                string tip = null;
                bool allowed = true;
                Assert.Equal(1, Ui.Answer(() => allowed = Project.CheckLimit(), Ui.On<UI_MessageBox>(m => tip = m.lbl_info.Text)));
                Assert.False(allowed);
                Assert.Equal("程序已锁定，请先解锁", tip);

                ToolStripItem lockItem = main.menuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "解锁");
                lockItem.PerformClick();
                Assert.Equal("锁定", lockItem.Text);
                Assert.Equal(0, Ui.Answer(() => allowed = Project.CheckLimit(), Ui.On<UI_MessageBox>(m => { })));
                Assert.True(allowed);
            }
            Project.Instance.configuration.autoLockAfterStart = false;
        }
    }
}
