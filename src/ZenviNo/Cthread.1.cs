using System;
using System.Collections.Generic;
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
        public RunMode RunMode { get; set; }
        /// <summary>
        /// 连续运行中
        /// </summary>
        public bool m_ThreadStatus;
        public JobRunStates jobRunStates = JobRunStates.None;
        [NonSerialized]
        private Thread m_Thread;

        /// <summary>
        /// 创建流程的运行线程
        /// </summary>
        public void CreateThread()
        {
        }

        /// <summary>
        /// 按运行模式运行流程
        /// </summary>
        public void Start()
        {
        }

        /// <summary>
        /// 工具的输出类型和名称
        /// </summary>
        public void GetOutDataType(string moduleName, out List<string> types, out List<string> names)
        {
            types = new List<string>();
            names = new List<string>();
        }

        /// <summary>
        /// 工具的一个输出的值
        /// </summary>
        public object GeOutPutParamByNamestring(string id, string outputtype)
        {
            return null;
        }

        /// <summary>
        /// 启用全部工具
        /// </summary>
        void toolStripItem_启用全部_Click(object sender, EventArgs e)
        {
            foreach (ToolBase tool in L_toolList) tool.ModuleParam.IsUse = true;
            foreach (TreeNode node in GetJobTree(jobName).Nodes) node.ForeColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// 忽略全部工具
        /// </summary>
        void toolStripItem_忽略全部_Click(object sender, EventArgs e)
        {
            foreach (ToolBase tool in L_toolList) tool.ModuleParam.IsUse = false;
            foreach (TreeNode node in GetJobTree(jobName).Nodes) node.ForeColor = System.Drawing.Color.DarkGray;
        }
    }
}
