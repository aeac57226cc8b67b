/*
 * Checks that the main window built by Ui.Fresh holds the tool, job, image and output panels, that
 * the first tool under the palette's first group is "采集图像", and that OutputMsg starts each log
 * line with an hh:mm:ss time.
 */
using System.Drawing;
using Xunit;

namespace ZenviNo.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowHostsItsPanelsAndTheOutputLog()
        {
            UI_Main main = Ui.Fresh();
            Assert.Same(main, UI_Tool.M_instance.TopLevelControl);
            Assert.Same(main, UI_Job.M_instance.TopLevelControl);
            Assert.Same(main, UI_ImageWin.M_instance.TopLevelControl);
            Assert.Same(main, UI_Out.M_instance.TopLevelControl);
            Assert.Equal("采集图像", UI_Tool.M_instance.tvw_tools.Nodes[0].Nodes[0].Text);

            UI_Out.M_instance.OutputMsg("hello", Color.Red);
            Assert.Matches(@"^\d\d:\d\d:\d\d hello", UI_Out.M_instance.rtb_out.Lines[0]);
        }
    }
}
