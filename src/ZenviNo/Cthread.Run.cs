/*
 * Runs a job's tools on a background thread and serves their outputs to other code. CreateThread
 * starts a loop that polls RunMode every 10 ms; Start is called after RunMode is set and either
 * enables cycling or waits for a single pass to finish. Each pass rebuilds the name list and map
 * from L_toolList, runs the tools in order with LogicMethod able to redirect the next step, then
 * shows the image output chosen by GetoneImage. Outputs are read from m_OutPutMap, keyed by tool
 * name and then output name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using HalconDotNet;

namespace ZenviNo
{
    /// <summary>
    /// 流程运行模式
    /// </summary>
    public enum RunMode
    {
        None,
        RunOnce,
        RunCycle,
    }

    /// <summary>
    /// 流程运行状态
    /// </summary>
    public enum JobRunStates
    {
        None,
        Running,
        RanToCompletion,
    }

    /// <summary>
    /// 流程信息
    /// </summary>
    [Serializable]
    public class ProjectInfo
    {
        /// <summary>
        /// 流程ID，方案内唯一
        /// </summary>
        public int ProjectID;
        /// <summary>
        /// 流程名
        /// </summary>
        public string ProjectName = string.Empty;
    }

    /// <summary>
    /// 运行顺序树的结点
    /// </summary>
    [Serializable]
    public class ModuleNameTreeNode
    {
        public ModuleNameTreeNode Parent;
        public string Name;
        public List<string> ChildList = new List<string>();

        public ModuleNameTreeNode(string name)
        {
            Name = name;
        }
    }

    /// <summary>
    /// 工具结果
    /// </summary>
    [Serializable]
    public class CommonResult
    {
    }

    public partial class Cthread
    {
        /// <summary>
        /// 流程名 = 流程列表节点文本 = 流程面板名
        /// </summary>
        public string jobName = string.Empty;
        public ProjectInfo ProjectInfo = new ProjectInfo();
        public bool ShowNode;
        /// <summary>
        /// 工具列表，顺序即运行顺序
        /// </summary>
        public List<ToolBase> L_toolList = new List<ToolBase>();
        /// <summary>
        /// 流程列表变化
        /// </summary>
        public static Action Mainshow;
        /// <summary>
        /// 选中节点文本，重命名时为原名
        /// </summary>
        public string nodeTextBeforeEdit = string.Empty;
        public ToolType Nodetype = ToolType.None;
        /// <summary>
        /// 复制的工具
        /// </summary>
        public static ToolBase toolInfoCopied;
        /// <summary>
        /// 打开设置窗口的工具所属流程ID
        /// </summary>
        public static int Moudelid;
        [NonSerialized]
        internal int m_MouseClicks;

        /// <summary>
        /// 工具名 → 输出名 → 属性 → 值
        /// </summary>
        public Dictionary<string, Dictionary<string, Dictionary<string, object>>> m_OutPutMap = new Dictionary<string, Dictionary<string, Dictionary<string, object>>>();
        /// <summary>
        /// 选中工具的输出
        /// </summary>
        public Dictionary<string, Dictionary<string, object>> OutPutMa = new Dictionary<string, Dictionary<string, object>>();
        /// <summary>
        /// Runtime-only results, excluded from serialization.
        /// </summary>
        [NonSerialized]
        public Dictionary<string, List<CommonResult>> ResultsDic = new Dictionary<string, List<CommonResult>>();
        [NonSerialized]
        public Dictionary<int, double> Resultlist = new Dictionary<int, double>();
        [NonSerialized]
        public HImage ResultImage = new HImage();
        [NonSerialized]
        public HRegion ResultRegion = new HRegion();

        public Dictionary<string, ModuleNameTreeNode> m_ModuleTreeNodeMap = new Dictionary<string, ModuleNameTreeNode>();
        public ModuleNameTreeNode m_BaseTreeNode = new ModuleNameTreeNode("");
        /// <summary>
        /// RunPass rebuilds this list and m_ModuleMap from L_toolList at the start of every pass,
        /// so direct edits to them only last until the next pass.
        /// </summary>
        public List<string> m_ModulenameList = new List<string>();
        public Dictionary<string, ModuleParam> m_ModuleMap = new Dictionary<string, ModuleParam>();
        /// <summary>
        /// 正在执行的工具名
        /// </summary>
        public string m_ExeModuleName = string.Empty;

        /// <summary>
        /// 调试图像窗口名
        /// </summary>
        public string debugImageWindow = string.Empty;
        /// <summary>
        /// The field: target puts NonSerialized on the property's backing field, since the
        /// attribute can't be applied to the property itself.
        /// </summary>
        [field: NonSerialized]
        public RunMode RunMode { get; set; }
        /// <summary>
        /// 连续运行中
        /// </summary>
        [NonSerialized]
        public bool m_ThreadStatus;
        [NonSerialized]
        public JobRunStates jobRunStates = JobRunStates.None;
        [NonSerialized]
        private Thread m_Thread;

        /// <summary>
        /// 创建流程的运行线程：空闲时等待运行模式，单次运行一遍后回到None，连续运行直到Stop
        /// </summary>
        public void CreateThread()
        {
            // The loop never exits; IsBackground keeps it from holding the process open. Start
            // waits for this thread to move RunMode from RunOnce to None, so CreateThread must
            // have run first.
            m_Thread = new Thread(() =>
            {
                while (true)
                {
                    // RunOnce runs whatever m_ThreadStatus holds; RunCycle runs only once Start
                    // has set m_ThreadStatus.
                    if (RunMode == RunMode.RunOnce || (RunMode == RunMode.RunCycle && m_ThreadStatus))
                    {
                        jobRunStates = JobRunStates.Running;
                        RunPass();
                        // Checked after each pass: while cycling with m_ThreadStatus true, passes
                        // follow each other with no sleep; once m_ThreadStatus is false, the
                        // current pass finishes and the job returns to idle here.
                        if (RunMode == RunMode.RunOnce || !m_ThreadStatus)
                        {
                            RunMode = RunMode.None;
                            jobRunStates = JobRunStates.RanToCompletion;
                        }
                    }
                    else Thread.Sleep(10);
                }
            }) { IsBackground = true };
            m_Thread.Start();
        }

        /// <summary>
        /// 按运行模式运行流程：连续运行置m_ThreadStatus，单次运行等待运行结束
        /// </summary>
        public void Start()
        {
            // With RunCycle this only sets the flag and returns at once; with None it returns
            // immediately.
            if (RunMode == RunMode.RunCycle) m_ThreadStatus = true;
            while (RunMode == RunMode.RunOnce)
            {
                // When called on the UI thread, DoEvents keeps its messages, including Invoke
                // calls from the run thread, processed while waiting for RunOnce to end.
                Application.DoEvents();
                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// 按L_toolList顺序执行启用的工具一遍，条件分支和循环经LogicMethod跳转，最后显示图像
        /// </summary>
        private void RunPass()
        {
            try
            {
                m_ModulenameList = L_toolList.Select(t => t.ModuleParam.ModuleName).ToList();
                // ToDictionary throws on two tools with the same ModuleName; the catch below
                // reports that as a run error.
                m_ModuleMap = L_toolList.ToDictionary(t => t.ModuleParam.ModuleName, t => t.ModuleParam);
                Convert2ModuleNameTreeNode();
                int index = 0;
                while (index < m_ModulenameList.Count)
                {
                    m_ExeModuleName = m_ModulenameList[index];
                    ModuleParam moduleParam = m_ModuleMap[m_ExeModuleName];
                    // A disabled tool isn't executed and counts as a false result; && skips
                    // ExeModule. L_toolList[index] matches the name at index because both lists
                    // were built from L_toolList in the same order.
                    bool moduleResult = moduleParam.IsUse && L_toolList[index].ExeModule();
                    bool isNextModuleUpdate = false;
                    LogicMethod(ref moduleParam, moduleResult, ref isNextModuleUpdate);
                    // The next index is found by name, not by adding one. With tools A, B, C and B
                    // just run, IndexOf("B") is 1, so C at index 2 runs next; isNextModuleUpdate
                    // true runs the named tool itself instead. A name missing from the list gives
                    // −1, which restarts at the first tool, or fails on index −1 when
                    // isNextModuleUpdate is true.
                    index = m_ModulenameList.IndexOf(m_ExeModuleName) + (isNextModuleUpdate ? 0 : 1);
                }
                string imageId = GetoneImage();
                // No image is shown when GetoneImage returns null or no window control is found.
                if (imageId != null) GetImageWindowControl()?.ShowImage(GeOutPutParamByNamestring(imageId, "HImage") as HImage);
            }
            catch (Exception ex)
            {
                // Any exception ends the pass, and the remaining tools don't run; the message
                // names the tool that was running when it was thrown.
                UI_Out.M_instance.OutputMsg(m_ExeModuleName + UI_Main.L(": The Job Run Error", "：流程运行异常", "：プロセスの実行に異常があります", ": ข้อยกเว้นการทำงานของกระบวนการ"), Color.Red);
                Log.SaveError(ex);
                // 出错时结束连续运行，按钮回到"连续运行"
                if (m_ThreadStatus) UI_Job.M_instance.Invoke(new Action(Stop));
            }
        }

        /// <summary>
        /// 工具的输出类型和名称（未运行的工具没有输出）
        /// </summary>
        public void GetOutDataType(string moduleName, out List<string> types, out List<string> names)
        {
            // The two lists run in parallel: index i of both describes the same output. A tool
            // with no entry in m_OutPutMap gives two empty lists.
            types = new List<string>();
            names = new List<string>();
            Dictionary<string, Dictionary<string, object>> outputs;
            if (!m_OutPutMap.TryGetValue(moduleName, out outputs)) return;
            foreach (KeyValuePair<string, Dictionary<string, object>> output in outputs)
            {
                // Every output dictionary needs a "类型" entry holding a string; otherwise this
                // throws.
                types.Add((string)output.Value["类型"]);
                names.Add(output.Key);
            }
        }

        /// <summary>
        /// 工具的一个输出的值：id为"工具名.输出名"，outputtype为输出类型；没有此输出时为null
        /// </summary>
        public object GeOutPutParamByNamestring(string id, string outputtype)
        {
            // LastIndexOf lets tool names contain dots: "Tool.A.Image" gives tool "Tool.A" and
            // output "Image"; output names therefore can't contain a dot.
            int dot = id.LastIndexOf('.');
            Dictionary<string, Dictionary<string, object>> outputs;
            Dictionary<string, object> output;
            // Returns null for an id without a dot, an unknown tool or output, or a "类型" value
            // that doesn't equal outputtype exactly.
            if (dot < 0 || !m_OutPutMap.TryGetValue(id.Substring(0, dot), out outputs) || !outputs.TryGetValue(id.Substring(dot + 1), out output)
                || (string)output["类型"] != outputtype) return null;
            return output["值"];
        }

        /// <summary>
        /// 启用全部工具
        /// </summary>
        void toolStripItem_启用全部_Click(object sender, EventArgs e)
        {
            foreach (ToolBase tool in L_toolList) tool.ModuleParam.IsUse = true;
            // Only the top-level nodes of the job tree are recoloured; black marks enabled tools.
            foreach (TreeNode node in GetJobTree(jobName).Nodes) node.ForeColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// 忽略全部工具
        /// </summary>
        void toolStripItem_忽略全部_Click(object sender, EventArgs e)
        {
            foreach (ToolBase tool in L_toolList) tool.ModuleParam.IsUse = false;
            // Dark grey marks ignored tools, which RunPass then skips.
            foreach (TreeNode node in GetJobTree(jobName).Nodes) node.ForeColor = System.Drawing.Color.DarkGray;
        }
    }
}
