// Example: reaches the library parts of ZenviNo that nothing in the program calls.
// Usage: Example.exe [results] [cameras] [section:key=value,...]
//   e.g. Example.exe OK,NG,OK Cam1,Cam2 Sensor:exposure=100,name=line
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LCF_Csharp_DEMO;
using VisionCore.Component;
using ZenviNo;

static class Example
{
    [STAThread]
    static void Main(string[] args)
    {
        string[] results = Arg(args, 0, "OK,NG,OK").Split(',');
        string[] cameras = Arg(args, 1, "Cam1,Cam2").Split(',');
        string[] profile = Arg(args, 2, "Sensor:exposure=100,name=line").Split(new[] { ':' }, 2);

        // Production statistics by shift, kept in ./shiftStatistics.json, which each update saves.
        // Counted from an empty file; the list is loaded back from the file before the last result.
        File.Delete("shiftStatistics.json");
        for (int i = 0; i < results.Length - 1; i++)
            ProductionStatisticsManager.UpdateStatistics(results[i]);
        ProductionStatisticsManager.LoadStatisticsFromFile();
        ProductionStatisticsManager.StatisticsChanged += (s, e) =>
        {
            foreach (var shift in e.ShiftStatistics)
                Console.WriteLine("{0}: OK {1}, NG {2}, yield {3:0.#}%", shift.Type, shift.Statistics.OKCount, shift.Statistics.NGCount, shift.Statistics.Yield);
        };
        ProductionStatisticsManager.UpdateStatistics(results[results.Length - 1]);

        // Camera list saved and loaded again.
        CamerProject.Instance.Camername.Clear();
        CamerProject.Instance.Camername.AddRange(cameras);
        CamerProject.SaveCamer();
        string camFile = Configuration.Systempath + "\\Config\\Project\\Camer\\" + Project.Instance.configuration.CamerTitle + ".cam";
        Console.WriteLine("cameras: " + string.Join(",", CamerProject.LoadCamer(camFile).Camername));

        // INI profile through the kernel32 profile functions; numbers are saved as Int32.
        Dictionary<string, object> saved = new Dictionary<string, object>();
        foreach (string pair in profile[1].Split(','))
        {
            string[] kv = pair.Split(new[] { '=' }, 2);
            int number;
            saved[kv[0]] = int.TryParse(kv[1], out number) ? (object)number : kv[1];
        }
        ProfilesOPClass profiles = new ProfilesOPClass();
        File.Delete("example.ini");
        profiles.saveConfigToFile("example.ini", profile[0], saved);
        Dictionary<string, object> map = saved.ToDictionary(x => x.Key, x => (object)null);
        profiles.loadConfigFromFile("example.ini", profile[0], ref map);
        Console.WriteLine("sections: " + string.Join(",", profiles.getAllSectionNames("example.ini")));
        foreach (var item in map)
            Console.WriteLine("{0} = {1} ({2})", item.Key, item.Value, item.Value == null ? "not loaded" : item.Value.GetType().Name);

        // Link control on a form: its link button opens UI_Link, which is confirmed at once.
        using (Form form = new Form())
        {
            LinkControls link = new LinkControls { Dock = DockStyle.Top, ControlType = EControlType.Both, DataType = DataType.图像 };
            form.Controls.Add(link);
            Timer confirm = new Timer { Interval = 500 };
            confirm.Tick += (s, e) =>
            {
                confirm.Stop();
                Form dialog = Application.OpenForms.OfType<UI_Link>().FirstOrDefault();
                Console.WriteLine("link dialog: " + (dialog == null ? "not open" : dialog.Text));
                if (dialog != null) dialog.DialogResult = DialogResult.OK;
            };
            form.Shown += (s, e) =>
            {
                confirm.Start();
                ((Button)link.Controls.Find("bt_Link", false)[0]).PerformClick();
                form.Close();
            };
            Application.Run(form);
        }
    }

    static string Arg(string[] args, int index, string fallback)
    {
        return args.Length > index ? args[index] : fallback;
    }
}
