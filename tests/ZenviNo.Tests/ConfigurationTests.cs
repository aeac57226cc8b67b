/*
 * Checks that configuration values written by Save come back through Read on a fresh
 * Configuration. It also checks that Read, with no ini file on disk, shows a message box tip and
 * keeps its default of 7 data save days. Both tests delete the file at its fixed path under
 * Configuration.Systempath before they start.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace ZenviNo.Tests
{
    public class ConfigurationTests
    {
        private static readonly string iniPath = Configuration.Systempath + @"\Config\Configuration.ini";

        [Fact]
        public void SavedValuesComeBackThroughRead()
        {
            File.Delete(iniPath);
            Configuration saved = Project.Instance.configuration;
            saved.dataSaveDays = 30;
            saved.autoLockAfterStart = true;
            saved.Appath = "appdir";
            saved.toolname.Clear();
            saved.toolname.AddRange(new[] { "A", "B" });
            saved.Save();
            // Dropping the NetTitle line checks that a key missing from the file reads back as an
            // empty string and does not stop the other keys from loading.
            File.WriteAllLines(iniPath, File.ReadAllLines(iniPath).Where(l => !l.StartsWith("NetTitle=")));

            Configuration read = new Configuration();
            read.Read();

            Assert.Equal(30, read.dataSaveDays);
            Assert.True(read.autoLockAfterStart);
            Assert.Equal("appdir", read.Appath);
            Assert.Equal("", read.NetTitle);
            Assert.Equal(new[] { "A", "B" }, read.toolname);
            saved.autoLockAfterStart = false;
            File.Delete(iniPath);
        }

        [Fact]
        public void MissingFileShowsTheTipAndKeepsDefaults()
        {
            File.Delete(iniPath);
            Configuration read = new Configuration();
            string tip = null;
            Assert.Equal(1, Ui.Answer(() => read.Read(), Ui.On<UI_MessageBox>(m => tip = m.lbl_info.Text)));
            Assert.Equal("配置文件不存在，将以初始默认参数启动", tip);
            Assert.Equal(7, read.dataSaveDays);
        }
    }
}
