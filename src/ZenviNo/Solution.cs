using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Extensions.Logging;

namespace ZenviNo
{
    /// <summary>
    /// 方案
    /// </summary>
    [Serializable]
    public class Engine
    {
        /// <summary>
        /// 方案名称
        /// </summary>
        public string schemeName { get; set; }
    }

    /// <summary>
    /// 项目，包含全部方案
    /// </summary>
    [Serializable]
    public class Project
    {
        private static Project _instance;
        public static Project Instance
        {
            get
            {
                if (_instance == null) _instance = new Project();
                return _instance;
            }
            set
            {
                _instance = value;
            }
        }

        /// <summary>
        /// 方案改名后刷新标题
        /// </summary>
        public static Action<string> Show;

        [NonSerialized]
        public Configuration configuration = new Configuration();
        public List<Engine> L_engineList = new List<Engine>();
        public Engine curEngine;

        /// <summary>
        /// 项目文件
        /// </summary>
        public static string ProjectFile { get { return Configuration.Systempath + @"\Config\Project\Project.pro"; } }

        /// <summary>
        /// 保存方案和流程
        /// </summary>
        public static void SaveProject()
        {
            try
            {
                Directory.CreateDirectory(Configuration.Systempath + @"\Config\Project");
                using (FileStream stream = new FileStream(ProjectFile, FileMode.Create))
                {
                    new BinaryFormatter().Serialize(stream, Instance);
                }
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Project saved", Color.Green);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("项目已保存", Color.Green);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("プロジェクトを保存しました", Color.Green);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("บันทึกโครงการแล้ว", Color.Green);
                        break;
                }
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Failed to save project", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("项目保存失败", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("プロジェクトの保存に失敗しました", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("บันทึกโครงการไม่สำเร็จ", Color.Red);
                        break;
                }
                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// 编辑锁：锁定时禁止编辑
        /// </summary>
        public static bool locked = false;

        /// <summary>
        /// 锁定时提示并返回false
        /// </summary>
        public static bool CheckLimit()
        {
            if (!locked) return true;
            switch (Machine.language)
            {
                case Language.En:
                    UI_MessageBox.Instance.MessageBoxShow("The program is locked, unlock it first", TipType.Tip);
                    break;
                case Language.Cn:
                    UI_MessageBox.Instance.MessageBoxShow("程序已锁定，请先解锁", TipType.Tip);
                    break;
                case Language.Jpn:
                    UI_MessageBox.Instance.MessageBoxShow("プログラムはロックされています。先にロックを解除してください", TipType.Tip);
                    break;
                case Language.Thai:
                    UI_MessageBox.Instance.MessageBoxShow("โปรแกรมถูกล็อก กรุณาปลดล็อกก่อน", TipType.Tip);
                    break;
            }
            return false;
        }
    }

    /// <summary>
    /// 解决方案
    /// </summary>
    public static class Solution
    {
        public static ILogger _logger = LoggerFactory.Create(builder => builder.AddConsole()).CreateLogger("ZenviNo");
    }
}
