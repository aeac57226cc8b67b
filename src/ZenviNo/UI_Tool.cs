/*
 * The left panel holds a tools tree, whose root node gathers the plugin entries, and a job tree
 * with one node per job; both share 39 blank 16-pixel icons. Dragging any tool except the root
 * records it in static fields and starts a drag and drop. Selecting a job node shows the job panel
 * at the same index and puts the job's name in the job panel header. AddTool creates or copies a
 * plugin tool, adds it to the selected job under a unique name, and inserts a matching node at the
 * same position in that job's tree.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenviNo
{
    /// <summary>
    /// 拖动来源树：流程树（无Tag，为0）或工具箱
    /// </summary>
    public enum MoveTreeView
    {
        Job,
        Tools,
    }

    /// <summary>
    /// 工具箱和流程列表
    /// </summary>
    public class UI_Tool : Form
    {
        private static UI_Tool _instance;
        public static UI_Tool M_instance
        {
            get
            {
                if (_instance == null || _instance.IsDisposed) _instance = new UI_Tool();
                return _instance;
            }
        }

        /// <summary>
        /// 工具箱，插件加在根节点0下
        /// </summary>
        public TreeView tvw_tools;
        /// <summary>
        /// 流程列表，每个流程一个节点
        /// </summary>
        public TreeView jobView;
        public ImageList imageList;
        /// <summary>
        /// 正在从工具箱拖动的节点
        /// </summary>
        public static TreeNode m_DragNode;
        public static TreeNode m_NodeSource;
        /// <summary>
        /// 拖动来源树
        /// </summary>
        public static MoveTreeView m_MoveFrom;

        public UI_Tool()
        {
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            imageList = new ImageList { ImageSize = new Size(16, 16) };
            // 空白占位图标：36流程，38工具
            for (int i = 0; i < 39; i++) imageList.Images.Add(new Bitmap(16, 16));
            // Tag holds Tools as an int, and ItemDrag turns it back into m_MoveFrom.
            tvw_tools = new TreeView { Dock = DockStyle.Fill, ImageList = imageList, Tag = (int)MoveTreeView.Tools, HideSelection = false };
            jobView = new TreeView { Dock = DockStyle.Fill, ImageList = imageList, HideSelection = false };
            tvw_tools.Nodes.Add("", UI_Main.L("Tools", "工具", "ツール", "เครื่องมือ"), 38, 38);
            tvw_tools.ItemDrag += tvw_tools_ItemDrag;
            jobView.AfterSelect += jobView_AfterSelect;
            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            split.Panel1.Controls.Add(tvw_tools);
            split.Panel2.Controls.Add(jobView);
            Controls.Add(split);
        }
    
        /// <summary>
        /// 从工具箱拖出工具
        /// </summary>
        private void tvw_tools_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode node = (TreeNode)e.Item;
            // The root category node, at level 0, cannot be dragged.
            if (node.Level == 0) return;
            m_DragNode = node;
            // Example: Tag is 1, so m_MoveFrom becomes Tools.
            m_MoveFrom = (MoveTreeView)Convert.ToInt32(tvw_tools.Tag);
            // DoDragDrop blocks until the drop ends, and m_DragNode is not cleared afterwards.
            tvw_tools.DoDragDrop(node, DragDropEffects.Move);
        }

        /// <summary>
        /// 选中流程时显示它的面板
        /// </summary>
        internal void jobView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Job nodes match Cthread.Jobcontrolpanels by index, so node order must follow the
            // panel list. A node past the end of the list changes nothing.
            if (e.Node == null || e.Node.Index >= Cthread.Jobcontrolpanels.Count) return;
            for (int i = 0; i < Cthread.Jobcontrolpanels.Count; i++)
            {
                // Exactly one panel is shown and fills the area; the rest are hidden and undocked.
                Cthread.Jobcontrolpanels[i].Visible = i == e.Node.Index;
                Cthread.Jobcontrolpanels[i].Dock = i == e.Node.Index ? DockStyle.Fill : DockStyle.None;
            }
            UI_Job.M_instance.lbl_jobName.Text = e.Node.Text;
        }

        /// <summary>
        /// 向选中流程添加工具：tool为空时新建，否则添加它的副本；index为-1或工具数时加在末尾
        /// </summary>
        public void AddTool(string toolName, ToolBase tool = null, int index = -1)
        {
            try
            {
                // With no job selected, nothing is added and no message is shown.
                if (jobView.SelectedNode == null) return;
                Cthread job = Cthread.FindJobByName(jobView.SelectedNode.Text);
                // The name passes through Machine.TranslationStr before the lookup, so the plugin
                // dictionary is keyed by the translated name.
                string pluginName = Machine.TranslationStr(toolName);
                if (!PluginSerice.s_PluginDic.ContainsKey(pluginName))
                {
                    UI_Out.M_instance.OutputMsg(string.Format(UI_Main.L("Tool [{0}] is not installed", "工具 [{0}] 未安装", "ツール [{0}] はインストールされていません", "ไม่ได้ติดตั้งเครื่องมือ [{0}]"), toolName), Color.Red);
                    return;
                }
                // A new tool is built from the plugin's ModuleObjType. A tool passed in is not
                // added itself; a copy from Cthread.ObjectCopierToolInfo.Clone is added instead.
                ToolBase newTool = tool == null
                    ? (ToolBase)Activator.CreateInstance(PluginSerice.s_PluginDic[pluginName].ModuleObjType)
                    : Cthread.ObjectCopierToolInfo.Clone(tool);
                newTool.ModuleParam.PluginName = pluginName;
                newTool.jobName = job.jobName;
                newTool.ModuleParam.ProjectID = job.ProjectInfo.ProjectID;
                // The tool is added first and named after. If GetNewToolName answers TooMuch or
                // Error, the tool is taken out of the list again and no node is made.
                job.AddModuleObj(newTool);
                // 名称已被节点占用（如重命名过的工具）时加后缀_1.._100，超出则不添加
                string name = job.GetNewToolName(newTool.ModuleParam.ModuleName);
                if (name == "TooMuch" || name == "Error")
                {
                    job.L_toolList.Remove(newTool);
                    return;
                }
                newTool.ModuleParam.ModuleName = name;
                TreeView tree = Cthread.GetJobTree(job.jobName);
                // Example with 3 tools before adding, so Count is 4 now: index -1, 3 or 7 leaves
                // the tool last at 3. Index 1 moves it from the end to position 1, and the node
                // goes to 1 as well, so the list and the tree keep the same order.
                if (index < 0 || index >= job.L_toolList.Count - 1)
                {
                    index = job.L_toolList.Count - 1;
                }
                else
                {
                    job.L_toolList.Remove(newTool);
                    job.L_toolList.Insert(index, newTool);
                }
                // Disabled tools, with IsUse false, are drawn dark grey.
                TreeNode node = new TreeNode(name, 38, 38) { ForeColor = newTool.ModuleParam.IsUse ? Color.Black : Color.DarkGray };
                tree.Nodes.Insert(index, node);
                tree.SelectedNode = node;
            }
            catch (Exception ex)
            {
                // Any exception, including one from the plugin's constructor, is reported as a
                // single red line and passed to Log.SaveError.
                UI_Out.M_instance.OutputMsg(UI_Main.L("Add Tool Error", "添加工具异常", "ツール追加異常", "ข้อยกเว้นการเพิ่มเครื่องมือ"), Color.Red);
                Log.SaveError(ex);
            }
        }
    }
}
