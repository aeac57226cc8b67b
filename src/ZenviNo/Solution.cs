/*
 * Defines the serializable project model: a Project singleton holding schemes (Engine) and their
 * jobs, plus Solution actions that create a scheme and load the saved project. SaveProject writes
 * the whole Instance with BinaryFormatter. LoadProject reads it back, copies the scheme list and
 * current scheme into the live Instance, then imports each job of the current scheme and starts
 * its thread. The static Show callback lets the UI refresh its title whenever the current scheme
 * changes.
 */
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
        /// <summary>
        /// 方案中的流程
        /// </summary>
        public List<Cthread> L_jobList = new List<Cthread>();
        /// <summary>
        /// h_kvisionrun时运行的流程
        /// </summary>
        public string Selectjobname;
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
                // Created lazily on first access; the setter lets the whole instance be replaced.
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
        /// <summary>
        /// 正在加载项目
        /// </summary>
        public static bool loadProject;
        /// <summary>
        /// 程序锁定，禁止编辑
        /// </summary>
        public static bool locked;

        /// <summary>
        /// 编辑权限：锁定时提示并返回false
        /// </summary>
        public static bool CheckLimit()
        {
            if (!locked) return true;
            // A drag enters again while the refusal is still open; it is shown once.
            if (!UI_MessageBox.Instance.Visible)
                UI_MessageBox.Instance.MessageBoxShow(UI_Main.L("\r\nThe program is locked, unlock it first", "\r\n程序已锁定，请先解锁", "\r\nプログラムはロックされています。先にロックを解除してください", "\r\nโปรแกรมถูกล็อก กรุณาปลดล็อกก่อน"), TipType.Tip);
            return false;
        }

        /// <summary>
        /// configuration is NonSerialized, so a deserialized Project has it null; LoadProject
        /// therefore keeps the live Instance and copies only the serialized lists into it.
        /// </summary>
        [NonSerialized]
        public Configuration configuration = new Configuration();
        public List<Engine> L_engineList = new List<Engine>();
        public Engine curEngine;
        /// <summary>
        /// 数据出队工具的队列，键为 流程.工具
        /// </summary>
        [NonSerialized]
        public Dictionary<string, Queue<object>> s_QueueDic = new Dictionary<string, Queue<object>>();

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
                // FileMode.Create truncates an existing project file, so each save replaces it
                // completely.
                using (FileStream stream = new FileStream(ProjectFile, FileMode.Create))
                {
                    // Only instance fields are written; static state such as locked and
                    // loadProject is not part of the file.
                    new BinaryFormatter().Serialize(stream, Instance);
                }
                UI_Out.M_instance.OutputMsg(UI_Main.L("Project saved", "项目已保存", "プロジェクトを保存しました", "บันทึกโครงการแล้ว"), Color.Green);
            }
            catch (Exception ex)
            {
                // Errors are reported in the output window and logged, not rethrown.
                UI_Out.M_instance.OutputMsg(UI_Main.L("Failed to save project", "项目保存失败", "プロジェクトの保存に失敗しました", "บันทึกโครงการไม่สำเร็จ"), Color.Red);
                Log.SaveError(ex);
            }
        }
    }

    /// <summary>
    /// 解决方案
    /// </summary>
    public static class Solution
    {
        public static ILogger _logger = LoggerFactory.Create(builder => builder.AddConsole()).CreateLogger("ZenviNo");

        /// <summary>
        /// 新建方案：输入方案名，设为当前方案
        /// </summary>
        public static void CreateScheme()
        {
            // The shared input dialog is reset before each use because its caption, text and
            // password mode persist between callers.
            UI_IntputMessage.Instance.lbl_title.Text = UI_IntputMessage.Instance.txt_input.DefaultText = UI_Main.L("Please Input New Scheme Name", "请输入新方案名", "新しいプラン名を入力してください", "กรุณาใส่ชื่อโครงการใหม่");
            UI_IntputMessage.Instance.btn_confirm.Text = UI_Main.L("Confirm", "确定", "確認", "ตกลง");
            UI_IntputMessage.Instance.passwordChar = false;
            UI_IntputMessage.Instance.txt_input.TextStr = string.Empty;
            UI_IntputMessage.Instance.ShowDialog();
            string name = UI_IntputMessage.input;
            // Cancel and an empty entry both give an empty string, so nothing is added. A name
            // already in the list is not checked and becomes another scheme.
            if (name == string.Empty) return;
            Engine engine = new Engine { schemeName = name };
            Project.Instance.L_engineList.Add(engine);
            Project.Instance.curEngine = engine;
            Project.Show?.Invoke(name);
        }

        /// <summary>
        /// 启动时加载保存的项目，显示各流程
        /// </summary>
        public static void LoadProject()
        {
            // With no project file the app starts empty and loadProject is never set.
            if (!File.Exists(Project.ProjectFile)) return;
            try
            {
                Project.loadProject = true;
                Project saved;
                using (FileStream stream = new FileStream(Project.ProjectFile, FileMode.Open, FileAccess.Read))
                {
                    saved = (Project)new BinaryFormatter().Deserialize(stream);
                }
                // BinaryFormatter keeps shared references within one stream, so the copied
                // curEngine is the same object as its entry in L_engineList.
                Project.Instance.L_engineList = saved.L_engineList;
                Project.Instance.curEngine = saved.curEngine;
                // Returning here still runs the finally block, so loadProject is reset even when
                // no scheme was current.
                if (saved.curEngine == null) return;
                foreach (Cthread job in saved.curEngine.L_jobList)
                {
                    // Each job is imported before its thread is created, in the saved order.
                    Cthread.InportJob(job);
                    job.CreateThread();
                }
                Project.Show?.Invoke(saved.curEngine.schemeName);
            }
            catch (Exception ex)
            {
                UI_Out.M_instance.OutputMsg(UI_Main.L("Failed to load project", "项目加载失败", "プロジェクトの読み込みに失敗しました", "โหลดโครงการไม่สำเร็จ"), Color.Red);
                Log.SaveError(ex);
            }
            finally
            {
                Project.loadProject = false;
            }
        }
    }
}
