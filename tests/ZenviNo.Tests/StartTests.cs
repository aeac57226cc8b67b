using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace ZenviNo.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowHostsItsPanelsAndTheOutputLog()
        {
            using (UI_Main main = new UI_Main())
            {
                Assert.Same(main, UI_Tool.M_instance.TopLevelControl);
                Assert.Same(main, UI_Job.M_instance.TopLevelControl);
                Assert.Same(main, UI_ImageWin.M_instance.TopLevelControl);
                Assert.Same(main, UI_Out.M_instance.TopLevelControl);
                Assert.Equal(1, UI_Tool.M_instance.tvw_tools.Nodes.Count);

                UI_Out.M_instance.OutputMsg("hello", Color.Red);
                Assert.Matches(@"^\d\d:\d\d:\d\d hello", UI_Out.M_instance.rtb_out.Lines[0]);
            }
        }
    }
}
