// Example: reaches the library parts of ZenviNo that nothing in the program calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using LCF_Csharp_DEMO;
using VeldeTor;
using VisionCore.Component;
using ZenviNo;

static class Example
{
    [STAThread]
    static void Main()
    {
        // Production statistics by shift, kept in ./shiftStatistics.json.
        ProductionStatisticsManager.StatisticsChanged += (s, e) =>
        {
            foreach (var shift in e.ShiftStatistics)
                Console.WriteLine("{0}: OK {1}, NG {2}", shift.Type, shift.Statistics.OKCount, shift.Statistics.NGCount);
        };
        ProductionStatisticsManager.LoadStatisticsFromFile();
        ProductionStatisticsManager.UpdateStatistics("OK");
        ProductionStatisticsManager.UpdateStatistics("NG");
        Console.WriteLine("statistics file: " + Path.GetFullPath("shiftStatistics.json"));

        // Camera list saved and loaded again.
        CamerProject.Instance.Camername.Add("Cam1");
        CamerProject.SaveCamer();
        string camFile = Configuration.Systempath + "\\Config\\Project\\Camer\\" + Project.Instance.configuration.CamerTitle + ".cam";
        Console.WriteLine("cameras: " + string.Join(",", CamerProject.LoadCamer(camFile).Camername));

        // INI profile through the kernel32 profile functions.
        ProfilesOPClass profiles = new ProfilesOPClass();
        profiles.saveConfigToFile("example.ini", "Sensor", new Dictionary<string, object> { { "exposure", 100 }, { "name", "line" } });
        Dictionary<string, object> map = new Dictionary<string, object> { { "exposure", 0 }, { "name", "" } };
        profiles.loadConfigFromFile("example.ini", "Sensor", ref map);
        Console.WriteLine("sections: " + string.Join(",", profiles.getAllSectionNames("example.ini")) + "; exposure " + map["exposure"] + ", name " + map["name"]);

        // Controller return codes.
        Console.WriteLine("RT_SUCCESS: " + LEReturnValue.GetEnumDesc(ErrorCode.RT_SUCCESS));

        // Link control on a form.
        using (Form form = new Form())
        {
            LinkControls link = new LinkControls { Dock = DockStyle.Top, ControlType = EControlType.Both, DataType = DataType.图像 };
            form.Controls.Add(link);
            form.Shown += (s, e) => { link.Text = "采集图像0.图像 "; Console.WriteLine("link: " + link.Text); form.Close(); };
            Application.Run(form);
        }
    }
}
