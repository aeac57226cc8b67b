/*
 * Keeps a job's tool tree and its tool list, L_toolList, in step, and finds jobs and tools for the
 * editor. Tree nodes are tied to tools only by text: a top-level node's Text is compared with a
 * tool's ModuleName, so the order of top-level nodes and the order of L_toolList are expected to
 * match. Each drag-drop branch that moves a top-level node repeats the move in L_toolList, while
 * drops coming from another tree go through UI_Tool.M_instance.AddTool instead. Double-click opens
 * a tool's settings dialog built from the plugin registry, and static helpers look jobs up in
 * Project.Instance.curEngine.L_jobList and run the selected job once. Most methods catch every
 * exception, log it through Log.SaveError and, where they return something, hand back a neutral
 * value such as null, false or an empty TreeView.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZenviNo
{
    public partial class Cthread
    {
        /// <summary>
        /// 鼠标释放事件
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A <see cref="DragEventArgs"/> that contains the event data.</param>
        internal void tvw_job_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Handles two kinds of drop. While UI_Tool.m_DragNode is set and the tree dropped on
            // has a Tag that, read as a MoveTreeView, differs from UI_Tool.m_MoveFrom, the dragged
            // node is added as a new tool. Otherwise the TreeNode in the drag data is moved within
            // this job's tree, and for top-level nodes L_toolList is reordered to match. After a
            // move the moved node is selected and the target expanded.
            try
            {
                if (UI_Tool.m_DragNode != null)
                {
                    if (sender != null && sender is TreeView)
                    {
                        TreeView treeView = sender as TreeView;
                        // The tree's Tag must convert to an integer that maps onto MoveTreeView; a
                        // Tag Convert.ToInt32 cannot convert throws and lands in the catch below.
                        MoveTreeView dropTree = (MoveTreeView)(Convert.ToInt32(treeView.Tag));
                        // Dropping back onto the tree the drag began in cancels the add: the
                        // shared drag state is cleared and control falls through to the ordinary
                        // in-tree move below.
                        if (dropTree == UI_Tool.m_MoveFrom)
                        {
                            UI_Tool.m_DragNode = null;
                            UI_Tool.m_NodeSource = null;
                        }
                        else
                        {
                            // e.X and e.Y are screen coordinates, so they are converted to the
                            // tree's client space before the node under them is looked up.
                            Point p = treeView.PointToClient(new Point(e.X, e.Y));
                            TreeNode dropNode = treeView.GetNodeAt(p);
                            if (treeView.Nodes.Count > 0)
                            {
                                // A drop below the top edge of the last top-level node, including
                                // onto that node itself, appends at L_toolList.Count; a drop on
                                // another top-level node inserts at its index, so the new tool
                                // goes before it; a drop on a child inserts right after its
                                // parent. Example: with three top-level nodes, dropping on a child
                                // of the second (Parent.Index 1) adds at index 2.
                                if (p.Y > treeView.Nodes[treeView.Nodes.Count - 1].Bounds.Y)
                                    UI_Tool.M_instance.AddTool(UI_Tool.m_DragNode.Text, null, L_toolList.Count);
                                else if (dropNode.Level == 0)
                                {
                                    UI_Tool.M_instance.AddTool(UI_Tool.m_DragNode.Text, null, dropNode.Index);
                                }
                                else
                                {
                                    UI_Tool.M_instance.AddTool(UI_Tool.m_DragNode.Text, null, dropNode.Parent.Index + 1);
                                }
                            }
                            else
                            {
                                // An empty tree has nothing to aim at, so the tool is appended.
                                UI_Tool.M_instance.AddTool(UI_Tool.m_DragNode.Text, null, L_toolList.Count);
                            }
                            return;
                        }
                    }

                }
                // 检索被拖动的Node 
                System.Windows.Forms.TreeNode moveNode = (System.Windows.Forms.TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");

                // 检索目标位置的坐标
                Point pt = ((System.Windows.Forms.TreeView)sender).PointToClient(new Point(e.X, e.Y));

                // 检索目标位置的Node 
                System.Windows.Forms.TreeNode targetNode = GetJobTree(jobName).GetNodeAt(pt);

                // A node dropped on itself changes nothing, so the method leaves before any
                // selection or expansion.
                if (moveNode == targetNode)
                    return;

                // 移动  Node

                if (targetNode == null)//拖动到了tree 最底部
                {
                    // Only a top-level node is moved to the end; its tool, found by the first
                    // ModuleName equal to the node text, is moved to the end of L_toolList too. A
                    // child dropped below the tree keeps its place and is just selected.
                    if (moveNode.Level == 0)
                    {
                        moveNode.Remove();
                        GetJobTree(jobName).Nodes.Add(moveNode);
                        for (int i = 0; i < L_toolList.Count; i++)
                        {
                            if (L_toolList[i].ModuleParam.ModuleName == moveNode.Text)
                            {
                                ToolBase toolbase = L_toolList[i];
                                L_toolList.RemoveAt(i);
                                L_toolList.Insert(L_toolList.Count, toolbase);
                                break;
                            }
                        }
                    }
                    // GetToolNodeByNodeText returns null when no node matches (a child node), and
                    // then nothing is expanded.
                    GetJobTree(jobName).SelectedNode = moveNode;
                    // 展开被移动到的目标Node
                    GetToolNodeByNodeText(moveNode.Text)?.Expand();
                    
                    return;
                }

                // Reordering children inside one parent touches only the tree, not L_toolList.
                // Because the node is removed first, it lands just before the target: with
                // children A, B, C, dropping A on C gives B, A, C and dropping C on A gives C, A,
                // B.
                if (moveNode.Level == 1 && targetNode.Level == 1 && moveNode.Parent == targetNode.Parent)
                {
                    moveNode.Remove();
                    targetNode.Parent.Nodes.Insert(targetNode.Index, moveNode);
                    return;
                }


                // From here on a moved node must be top-level; a node below the top level dropped
                // onto a node of another parent, or onto a top-level node, keeps its place and is
                // just selected.
                if (moveNode.Level == 0)
                {
                    if (targetNode.Level == 0)
                    {
                        
                        {
                            // A top-level node whose text contains 循环结束 is not moved by a drop
                            // onto another top-level node; it is only selected and the target
                            // expanded.
                            if (!moveNode.Text.Contains("循环结束"))
                            {
                                if (moveNode.Text.StartsWith("循环开始"))
                                {
                                    // 循环开始 is four characters long, so Substring(4) keeps whatever
                                    // follows it, and the matching end node is the top-level node
                                    // whose text is 循环结束 plus that suffix. First throws when no
                                    // such node exists, which is caught and logged below before
                                    // anything has moved.
                                    string suffix = moveNode.Text.Substring(4);
                                    string endModuleName = "循环结束" + suffix;
                                    TreeNode endNode = GetJobTree(jobName).Nodes.Cast<TreeNode>().First(n => n.Text == endModuleName);
                                    // Dropping a loop start onto its own end node changes nothing.
                                    if (targetNode == endNode)
                                        return;
                                    // Both nodes leave the tree before the start goes back, so
                                    // targetNode.Index is read after both removals; child nodes
                                    // move with their parent node.
                                    moveNode.Remove();
                                    endNode.Remove();
                                    GetJobTree(jobName).Nodes.Insert(targetNode.Index, moveNode);
                                    // Worked example: nodes and tools A, S, B, E, C with S the
                                    // start and E its end; dragging S onto C removes S and E (C
                                    // now at 2), puts S at 2 (C moves to 3) and places E at min(3
                                    // - 1 + (3 - 1), 4) = 4, giving A, B, S, C, E. The list steps
                                    // below reach the same order.
                                    int loopStartIndex = L_toolList.FindIndex(c => c.ModuleParam.ModuleName == moveNode.Text);
                                    int loopEndIndex = L_toolList.FindIndex(c => c.ModuleParam.ModuleName == endModuleName);
                                    // The loop-end node's new position comes from the distance
                                    // between the two tools in L_toolList, worked out before
                                    // L_toolList is reordered; an end that would fall past the
                                    // last node goes last.
                                    GetJobTree(jobName).Nodes.Insert(Math.Min(targetNode.Index - 1 + (loopEndIndex - loopStartIndex), GetJobTree(jobName).Nodes.Count), endNode);
                                    // Both tools are taken out and put back at their nodes'
                                    // places, the start first, so run order follows the tree.
                                    ToolBase endTool = L_toolList[loopEndIndex];
                                    // With the end tool out first, the start tool is reinserted at
                                    // moveNode.Index in a list that matches the tree without the
                                    // end; the end tool then goes in at endNode.Index, so both
                                    // line up with their nodes.
                                    L_toolList.Remove(endTool);
                                    for (int i = 0; i < L_toolList.Count; i++)
                                    {
                                        if (L_toolList[i].ModuleParam.ModuleName == moveNode.Text)
                                        {
                                            ToolBase toolbase = L_toolList[i];
                                            L_toolList.RemoveAt(i);
                                            L_toolList.Insert(moveNode.Index, toolbase);
                                            break;
                                        }
                                    }
                                    L_toolList.Insert(endNode.Index, endTool);
                                }
                                else
                                {
                                    // Inserting at the target's index, read after the removal,
                                    // puts the node just before the target.
                                    moveNode.Remove();
                                    GetJobTree(jobName).Nodes.Insert(targetNode.Index, moveNode);
                                    for (int i = 0; i < L_toolList.Count; i++)
                                    {
                                        if (L_toolList[i].ModuleParam.ModuleName == moveNode.Text)
                                        {
                                            ToolBase toolbase = L_toolList[i];
                                            L_toolList.RemoveAt(i);
                                            // After the tree insert the target has shifted one
                                            // place down, so targetNode.Index - 1 is the moved
                                            // node's new index and the tool lands in the same
                                            // place. Example: nodes A, B, C, D, dragging D onto B
                                            // gives A, D, B, C in both the tree and L_toolList.
                                            L_toolList.Insert(targetNode.Index-1, toolbase);
                                            break;
                                        }
                                    }
                                }
                            }

                        }
                    }
                    else
                    {
                        // A top-level node dropped on a child is placed right after that child's
                        // parent, in both the tree and L_toolList; Parent.Index is read after the
                        // removal. Example: B (with a child), C, D, dropping D on B's child gives
                        // B, D, C in both.
                        moveNode.Remove();
                        GetJobTree(jobName).Nodes.Insert(targetNode.Parent.Index + 1, moveNode);
                        for (int i = 0; i < L_toolList.Count; i++)
                        {
                            if (L_toolList[i].ModuleParam.ModuleName == moveNode.Text)
                            {
                                ToolBase toolbase = L_toolList[i];
                                L_toolList.RemoveAt(i);
                                L_toolList.Insert(targetNode.Parent.Index + 1, toolbase);
                                break;
                            }
                        }
                    }
                    
                }
                else
                {
                    if (moveNode.Level == 0)
                        moveNode.Remove();
                }
                // 选择移动Node
                 
                GetJobTree(jobName).SelectedNode = moveNode;

                // 展开被移动到的目标Node
                targetNode.Expand();
            }
            catch (Exception ex)
            {
                // Only English and Chinese have a message here; for other languages nothing is
                // printed, but the exception is still saved.
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Mouse release exception", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("鼠标释放异常", Color.Red);
                        break;
                }
                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// Finds a node in this job's tree by text: a top-level node matches on its whole Text, a
        /// child when its Text with the first three characters dropped equals nodeText, so a child
        /// abcX is returned for X. Nodes are checked in order, each parent before its own children.
        /// A child whose text is shorter than three characters makes Substring throw, which is
        /// caught, reported and turned into null.
        /// </summary>
        internal TreeNode GetToolNodeByNodeText(string nodeText)
        {
            try
            {
                foreach (TreeNode node in GetJobTree(jobName).Nodes)
                {
                    if (node.Text != nodeText)
                    {
                        foreach (TreeNode childNode in node.Nodes)
                        {
                            if (childNode.Text.Substring(3) == nodeText)
                            {
                                return childNode;
                            }
                        }
                    }
                    else
                    {
                          return node;
                    }
                } 
                return null;
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Gets the node text exception", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("获取节点文本异常", Color.Red);
                        break;
                }
                Log.SaveError(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns the first job in the current engine whose jobName equals the given name, using
        /// ordinary case-sensitive string equality. On a miss a message box in the current language
        /// is shown and null returned, so callers need not report the miss themselves. A null
        /// curEngine or job list throws, which is caught and also ends in null.
        /// </summary>
        public static Cthread FindJobByName(string jobName)
        {
            try
            {
                for (int i = 0; i < Project.Instance.curEngine.L_jobList.Count; i++)
                {
                    if (Project.Instance.curEngine.L_jobList[i].jobName == jobName)
                        return Project.Instance.curEngine.L_jobList[i];
                }
                switch (Machine.language)
                {
                    case Language.En:
                        UI_MessageBox.Instance.MessageBoxShow("Not Have " + jobName + "Job（Error：00001）", TipType.Tip);
                        break;
                    case Language.Cn:
                        UI_MessageBox.Instance.MessageBoxShow("未找到名为" + jobName + "的流程（错误代码：00001）", TipType.Tip);
                        break;
                    case Language.Jpn:
                        UI_MessageBox.Instance.MessageBoxShow("プロセス名" + jobName + "が見つかりません（エラーコード：00001）", TipType.Tip);
                        break;
                    case Language.Thai:
                        UI_MessageBox.Instance.MessageBoxShow("ไม่พบกระบวนการชื่อ" + jobName , TipType.Tip);
                        break;
                }
                return null;
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Gets the process name exception", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("获取流程名异常", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("プロセス名の取得に異常があります", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("ข้อยกเว้นการได้มาชื่อกระบวนการ", Color.Red);
                        break;
                }
                Log.SaveError(ex);
                return null;
            }
        }

        /// <summary>
        /// Looks a job up by ProjectInfo.ProjectID through FirstOrDefault, so the first job with
        /// that ID wins. A miss writes a red line through UI_Out.M_instance.Output rather than a
        /// message box, and returns null.
        /// </summary>
        public static Cthread FindJobByID(int jobID)
        {
            try
            {
                var job = Project.Instance.curEngine.L_jobList.FirstOrDefault(c => c.ProjectInfo.ProjectID == jobID);

                if (job != null)
                    return job;

                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.Output("Not Have ID:" + jobID + "Job（Error：00001）", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.Output("未找到ID为" + jobID + "的流程（错误代码：00001）", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.Output("プロセスID" + jobID + "が見つかりません（エラーコード：00001）", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.Output("\u200Bไม่พบกระบวนการไอดี" + jobID+ "(รหัสข้อผิดพลาด: 00001)", Color.Red);
                        break;
                }
                return null;
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Gets the process number exception", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("获取流程号异常", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("プロセスIDの取得に異常があります", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("ข้อยกเว้นการได้มาเลขกระบวนการ", Color.Red);
                        break;
                }
               
                Log.SaveError(ex);
                return null;
            }
        }
        /// <summary>
        /// Same lookup by ProjectInfo.ProjectID as FindJobByID, but silent: a miss returns null
        /// with no message, and an exception is only logged.
        /// </summary>
        public static Cthread FindJobByoperaID(int jobID)
        {
            try
            {
                for (int i = 0; i < Project.Instance.curEngine.L_jobList.Count; i++)
                {
                    if (Project.Instance.curEngine.L_jobList[i].ProjectInfo.ProjectID == jobID)
                        return Project.Instance.curEngine.L_jobList[i];
                }
                return null;
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
                return null;
            }
        }
        /// <summary>
        /// Picks a name for a new tool that no top-level node of this job's tree uses: the bare
        /// toolType if free, else the first free of toolType_1 to toolType_100, so gaps are reused;
        /// with X and X_2 present, X_1 is returned. When all 101 names are taken the text TooMuch
        /// comes back, and Error on an exception, as plain strings a caller can only tell from a
        /// real name by comparing them.
        /// </summary>
        internal string GetNewToolName(string toolType)
        {
            try
            {
                if (!CheckTreeViewContainsKey(toolType))
                {
                    return (toolType);
                }
                for (int i = 1; i < 101; i++)
                {
                    if (!CheckTreeViewContainsKey(toolType + "_" + i))
                    {
                        return (toolType + "_" + i);
                    }
                }
                switch (Machine.language)
                {
                    case Language.En:
                        UI_MessageBox.Instance.MessageBoxShow("\r\nThis tool has been added to the maximum number, can not continue to add", TipType.Error);
                        break;
                    case Language.Cn:
                        UI_MessageBox.Instance.MessageBoxShow("\r\n此工具已添加个数已达到数量上限，无法继续添加", TipType.Error);
                        break;
                    case Language.Jpn:
                        UI_MessageBox.Instance.MessageBoxShow("\r\nこのツールの追加数が上限に達しました。これ以上追加できません", TipType.Error);
                        break;
                    case Language.Thai:
                        UI_MessageBox.Instance.MessageBoxShow("\r\nจำนวนเครื่องมือนี้ที่ถูกเพิ่มถึงขีดจำกัดสูงสุดแล้ว ไม่สามารถเพิ่มได้อีก", TipType.Error);
                        break;
                }
               return "TooMuch";
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("New Tool Error", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("生成新工具异常", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("新しいツールの生成に異常があります", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("ข้อยกเว้นในการสร้างเครื่องมือใหม่", Color.Red);
                        break;
                }
                Log.SaveError(ex);
                return "Error";
            }
        }

        /// <summary>
        /// Compares key exactly with the Text of top-level nodes only; child nodes are not
        /// searched. On an exception it reports and returns false, which GetNewToolName reads as
        /// the name being free.
        /// </summary>
        private bool CheckTreeViewContainsKey(string key)
        {
            try
            {
                foreach (System.Windows.Forms.TreeNode node in GetJobTree(jobName).Nodes)
                {
                    if (node.Text == key)
                        return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("The node judges the exception", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("节点判断异常", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("ノード判定に異常があります", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("ข้อยกเว้นการตัดสินใจโหนด", Color.Red);
                        break;
                }
                Log.SaveError(ex);
                return false;
            }
        }
        /// <summary>
        /// Returns the first control of the panel in Jobcontrolpanels whose Name equals this job's
        /// jobName, cast to TreeView. When no panel matches, or the cast throws, a new empty
        /// TreeView is returned instead of null; it sits on no form, so callers see no nodes and a
        /// null SelectedNode, and changes made to it are not displayed.
        /// </summary>
        internal TreeView GetJobTree()
        {
            
            try
            {
               for (int i = 0; i < Jobcontrolpanels.Count; i++)
                {
                    if (Jobcontrolpanels[i].Name== jobName)
                    {
                        return (TreeView)Jobcontrolpanels[i].Controls[0];
                    }
                }

                
                return new TreeView();


            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("The node object gets the exception", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("节点对象获取异常", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("ノード判定に異常があります", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("ข้อยกเว้นการได้มาอ็อบเจ็กต์โหนด", Color.Red);
                        break;
                }
                Log.SaveError(ex);
                return new TreeView();
            }
        }

        //反序列化
        public void Serialtoollist(string toolName)
        {
            // Opens the ModuleSunFormType dialog of each tool whose ModuleName equals toolName,
            // handing the tool over through ModuleObjBase; nothing happens while
            // Project.loadProject is set. The form type comes from the plugin registered in
            // PluginSerice.s_PluginDic under the tool's PluginName and is created from the
            // assembly holding ModuleObjType. A missing key throws, and a type the assembly cannot
            // find makes CreateInstance return null so the next assignment throws; both end in the
            // catch.
            if (Project.loadProject)
                return;
            try
            {
                for (int i = 0; i < L_toolList.Count; i++)
                {
                    if (L_toolList[i].ModuleParam.ModuleName == toolName)
                    { 
                            //窗体加载
                            PluginsInfo pluginsInfo = PluginSerice.s_PluginDic[L_toolList[i].ModuleParam.PluginName];
                            // 得到实例;
                            using (UI_Basewin instance = (UI_Basewin)(pluginsInfo.ModuleObjType.Assembly.CreateInstance(pluginsInfo.ModuleSunFormType.FullName)))
                            {
                                // ShowDialog blocks until the dialog closes, then the using block
                                // disposes it; the loop goes on, so tools sharing one name each
                                // get a dialog in list order.
                                instance.ModuleObjBase = L_toolList[i];
                                instance.ShowDialog();
                            }
                         
                    }
                }
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Module deserialization exception", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("模块反序列化异常", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("モジュールのデシリアライズに異常があります", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("ข้อยกเว้นการแปลงโมดูลกลับเป็นอ็อบเจ็กต์", Color.Red);
                        break;
                }
                Log.SaveError(ex);
            }

            return;
        }

        /// <summary>
        /// Opens the settings dialog of the tool double-clicked in this job's tree. It stops early
        /// when Project.CheckLimit fails, while Machine.InstallStatic is set, when the click misses
        /// a node's label, or when no node is selected. Exceptions are logged without an on-screen
        /// message.
        /// </summary>
        internal void TVW_DoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                System.Windows.Forms.Application.DoEvents();
                if (!Project.CheckLimit())
                    return;
                if (Machine.InstallStatic)
                {
                    switch (Machine.language)
                    {
                        case Language.En:
                            UI_Out.M_instance.OutputMsg("Dispensing machine running, not allowed to operate, please pause dispensing machine", Color.Black);
                            break;
                        case Language.Cn:
                            UI_Out.M_instance.OutputMsg("点胶机运行，不允许操作，请先暂停点胶机", Color.Red);
                            break;
                        case Language.Jpn:
                            UI_Out.M_instance.OutputMsg("設備が稼働中です。操作は許可されません。まず設備を停止してください", Color.Red);
                            break;
                        case Language.Thai:
                            UI_Out.M_instance.OutputMsg("เครื่องจ่ายกาวกำลังทำงานอยู่ การดำเนินการไม่ได้รับอนุญาต กรุณาหยุดเครื่องจ่ายกาวก่อน", Color.Red);
                            break;
                    }

                    return;
                }

                // Only a hit on a node's label goes on; clicks on the expand box, the indent or
                // empty space return at once.
                TreeViewHitTestInfo hitInfo = GetJobTree().HitTest(e.X, e.Y);
                if (hitInfo.Node == null || !(hitInfo.Location == TreeViewHitTestLocations.Label))
                {
                    return;
                }

                loadForm = true;
                TreeNode node = GetJobTree().SelectedNode;
                if (node == null)
                {
                    return;
                }

                string nodeText = node.Text;
                // Text containing 如果 is mapped to a name starting with 条件分支: Substring(2) drops
                // the first two characters and keeps the rest as suffix, so 如果1 becomes 条件分支1 and
                // a bare 如果 becomes 条件分支.
                if (node.Text.Contains("如果"))
                {
                    if (node.Text.Length > 2)
                    {
                        string suffix = node.Text.Substring(2);
                        nodeText = "条件分支" + suffix;
                    }
                    else
                    {
                        nodeText = "条件分支";
                    }
                }
                for (int i = 0; i < L_toolList.Count; i++)
                {
                    string moduleName=L_toolList[i].ModuleParam.ModuleName ;
                    // The tree shows names as passed through Machine.TranslationStr, so each
                    // ModuleName is translated before comparing, and the plugin name is translated
                    // the same way before the registry lookup.
                    moduleName = Machine.TranslationStr(moduleName);
                    if (moduleName == nodeText)
                    {
                        
                        
                        // Nodes whose text contains 文件夹 open no dialog; every other tool whose
                        // translated name matches gets its own dialog, one after another.
                        if (!nodeText.Contains("文件夹"))
                        {
                            string pluginName = L_toolList[i].ModuleParam.PluginName;
                            pluginName = Machine.TranslationStr(pluginName);
                            PluginsInfo pluginsInfo = PluginSerice.s_PluginDic[pluginName];
                            using (UI_Base instance = (UI_Base)(pluginsInfo.ModuleObjType.Assembly.CreateInstance(pluginsInfo.ModuleFormType.FullName)))// 得到实例
                            {
                                instance.ModuleObjBase = L_toolList[i];
                                // Moudelid is set to the tool's ProjectID before the modal dialog
                                // opens and is not reset afterwards.
                                Moudelid = L_toolList[i].ModuleParam.ProjectID;
                                instance.ShowDialog();
                            }
                        }
                    }
                }
                loadForm = false;
                System.Windows.Forms.Application.DoEvents();
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// Appends a tool after giving it the smallest ModuleEncode not used by another tool of the
        /// same PluginName, and names it PluginName followed by that number. The scan restarts
        /// after every bump, so list order does not matter: with 0, 1 and 3 in use, the passes stop
        /// on 0, then 1, then find 2 free. Tools of other plugins never block a number, and the
        /// tree is not touched.
        /// </summary>
        public void AddModuleObj(ToolBase moduleObjBase)
        {
            bool encodeIsFree = false;
            int encode = 0;
            while (true)
            {
                encodeIsFree = true;
                foreach (ToolBase moduleObj in this.L_toolList)
                {
                    ModuleParam  moduleParam = moduleObj.ModuleParam;
                    if (moduleObjBase.ModuleParam.PluginName == moduleParam.PluginName && moduleParam.ModuleEncode == encode)
                    {
                        encode++;
                        encodeIsFree = false;
                        break;
                    }
                }
                if (encodeIsFree)
                {
                    break;
                }
            }
            moduleObjBase.ModuleParam.ModuleEncode = encode;
            moduleObjBase.ModuleParam.ModuleName = moduleObjBase.ModuleParam.PluginName + encode;
            this.L_toolList.Add(moduleObjBase);
        }

        //执行当前选中流程
        public static void RunCurTaskJob()
        {
            // Marks the selected job to run once without starting it, after stopping with a
            // message when the project has no engine or the current engine has no job. With
            // h_kvisionrun set the job is the one named by curEngine.Selectjobname, otherwise the
            // one named by the node selected in UI_Tool.M_instance.jobView; with no selection or
            // no matching job nothing changes.
            try
            {
                System.Windows.Forms.Application.DoEvents();
                if (Project.Instance.L_engineList.Count == 0)
                {
                    switch (Machine.language)
                    {
                        case Language.En:
                            UI_Out.M_instance.OutputMsg("No schema has been added to the current project. Create a new schema first", Color.Black);
                            break;
                        case Language.Cn:
                            UI_Out.M_instance.Output("当前项目中未添加任何方案，请先新建方案", Color.Black);
                            break;
                        case Language.Jpn:
                            UI_Out.M_instance.Output("現在のプロジェクトにはプランが追加されていません。まず新しいプランを作成してください", Color.Black);
                            break;
                        case Language.Thai:
                            UI_Out.M_instance.Output("ไม่มีโครงการใดถูกเพิ่มในโปรแกรมปัจจุบัน โปรดสร้างโครงการใหม่ก่อน", Color.Black);
                            break;
                    }
                    return;
                }
                if (Project.Instance.curEngine.L_jobList.Count == 0)
                {
                    switch (Machine.language)
                    {
                        case Language.En:
                            UI_Out.M_instance.Output("No process has been added to the current scenario. Create a new process first", Color.Black);
                            break;
                        case Language.Cn:
                            UI_Out.M_instance.OutputMsg("当前方案中未添加任何流程，请先新建流程", Color.Black);
                            break;
                        case Language.Jpn:
                            UI_Out.M_instance.OutputMsg("現在のプランにはプロセスが追加されていません。まず新しいプロセスを作成してください", Color.Black);
                            break;
                        case Language.Thai:
                            UI_Out.M_instance.OutputMsg("ไม่มีกระบวนการใดถูกเพิ่มในโครงการปัจจุบัน โปรดสร้างกระบวนการใหม่ก่อน", Color.Black);
                            break;
                    }
                    return;
                }
                if (h_kvisionrun)
                {
                    if (Project.Instance.curEngine.Selectjobname != null)
                    {
                        // FindJobByName has already said so when no job has this name.
                        Cthread job = FindJobByName(Project.Instance.curEngine.Selectjobname);
                        if (job != null)
                            job.RunMode = RunMode.RunOnce;
                    }

                }
                else
                {
                    if (UI_Tool.M_instance.jobView.SelectedNode != null)
                    {
                        if (UI_Tool.M_instance.jobView.SelectedNode.Text != null)
                        {
                            Cthread job = FindJobByName(UI_Tool.M_instance.jobView.SelectedNode.Text);
                            if (job != null)
                                job.RunMode = RunMode.RunOnce;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }

        }
        //执行一次当前流程
        public static void RunCurJob()
        {
            // Chooses the job as RunCurTaskJob does, sets RunOnce and calls Start. btn_runOnce is
            // disabled only once both emptiness checks pass, and the finally block enables it
            // again on every way out of the try, including those early returns and an exception
            // from Start.
            try
            {
                System.Windows.Forms.Application.DoEvents();
                if (Project.Instance.L_engineList.Count == 0)
                {
                    switch (Machine.language)
                    {
                        case Language.En:
                            UI_Out.M_instance.OutputMsg("No schema has been added to the current project. Create a new schema first", Color.Black);
                            break;
                        case Language.Cn:
                            UI_Out.M_instance.Output("当前项目中未添加任何方案，请先新建方案", Color.Black);
                            break;
                        case Language.Jpn:
                            UI_Out.M_instance.Output("現在のプロジェクトにはプランが追加されていません。まず新しいプランを作成してください", Color.Black);
                            break;
                        case Language.Thai:
                            UI_Out.M_instance.Output("ไม่มีโครงการใดถูกเพิ่มในโปรแกรมปัจจุบัน โปรดสร้างโครงการใหม่ก่อน", Color.Black);
                            break;
                    }
                    return;
                }
                if (Project.Instance.curEngine.L_jobList.Count == 0)
                {
                    switch (Machine.language)
                    {
                        case Language.En:
                            UI_Out.M_instance.Output("No process has been added to the current scenario. Create a new process first", Color.Black);
                            break;
                        case Language.Cn:
                            UI_Out.M_instance.OutputMsg("当前方案中未添加任何流程，请先新建流程", Color.Black);
                            break;
                        case Language.Jpn:
                            UI_Out.M_instance.OutputMsg("現在のプランにはプロセスが追加されていません。まず新しいプロセスを作成してください", Color.Black);
                            break;
                        case Language.Thai:
                            UI_Out.M_instance.OutputMsg("ไม่มีกระบวนการใดถูกเพิ่มในโครงการปัจจุบัน โปรดสร้างกระบวนการใหม่ก่อน", Color.Black);
                            break;
                    }
                    return;
                }
                UI_Job.M_instance.btn_runOnce.Enabled = false;
                if (h_kvisionrun)
                {
                    if (Project.Instance.curEngine.Selectjobname != null)
                    {
                        // FindJobByName has already said so when no job has this name.
                        Cthread job = FindJobByName(Project.Instance.curEngine.Selectjobname);
                        if (job != null)
                        {
                            job.RunMode = RunMode.RunOnce;
                            job.Start();
                        }
                    }

                }
                else
                {
                    if (UI_Tool.M_instance.jobView.SelectedNode != null)
                    {
                        if (UI_Tool.M_instance.jobView.SelectedNode.Text != null)
                        {
                            Cthread job = FindJobByName(UI_Tool.M_instance.jobView.SelectedNode.Text);
                            if (job != null)
                            {
                                job.RunMode = RunMode.RunOnce;
                                job.Start();
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("The Job Run Error", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("流程运行异常", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("プロセスの実行に異常があります", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("ข้อยกเว้นการทำงานของกระบวนการ", Color.Red);
                        break;
                }
            
                Log.SaveError(ex);
            }
            finally
            {
                UI_Job.M_instance.btn_runOnce.Enabled = true;
            }

        }

        /// <summary>
        /// Returns a reference of the form ModuleName.图像 for the first tool, in L_toolList order,
        /// whose output names from GetOutDataType include 图像, or null when no tool has one.
        /// </summary>
        public string GetoneImage()
        {
            for (int i = 0; i < L_toolList.Count; i++)
            {
                List<string> outputTypes;
                List<string> outputNames;
                this.GetOutDataType(L_toolList[i].ModuleParam.ModuleName, out outputTypes, out outputNames);
                for (int iout = 0; iout < outputNames.Count; iout++)
                {
                    if (outputNames[iout] == "图像")
                    {
                        return L_toolList[i].ModuleParam.ModuleName + "." + outputNames[iout];
                    } 
                }
            }
            return null;

        }
        /// <summary>
        /// Runs ExeModule on the tool info of every tool whose ModuleName is exactly 模板匹配, in list
        /// order; names with any suffix, such as the _1 form GetNewToolName makes, are skipped.
        /// Exceptions are not caught here and reach the caller.
        /// </summary>
        public void  Getpoint()
        {
            for (int i = 0; i < L_toolList.Count; i++)
            {

                if (L_toolList[i].ModuleParam.ModuleName == "模板匹配")
                {
                    FindToolInfoByName(L_toolList[i].ModuleParam.ModuleName).ExeModule();
                }
            }

        }

         /// <summary>
         /// Fills UI_Link.Instance.table with one row per tool that comes before the selected tool
         /// in L_toolList, giving job name, module name and remarks, so only earlier tools are
         /// offered. It acts only when this job is the one selected in UI_Tool's jobView, and rows
         /// already in the table are kept. With no selection in jobView the property read throws,
         /// and nothing here catches it.
         /// </summary>
         public void SelectTool()
        {
            TreeNode node = GetJobTree().SelectedNode;
            if (node == null)
            {
                return;
            }
            string nodeText = node.Text;

            if (UI_Tool.M_instance.jobView.SelectedNode.Text == this.jobName)
            {
                for (int i = 0; i < L_toolList.Count; i++)
                {
                    if (L_toolList[i].ModuleParam.ModuleName == nodeText)
                    {
                        ToolBase tool = L_toolList[i];
                        // IndexOf gives the first occurrence, which is i since the loop stops at
                        // the first match; a selected tool at index 3 adds rows for tools 0, 1 and
                        // 2.
                        int index = L_toolList.IndexOf(tool);
                        // 反射连接模块
                        for (int j = 0; j < index; j++)
                        {
                            UI_Link.Instance.table.Rows.Add(new object[] { this.jobName, L_toolList[j].ModuleParam.ModuleName, L_toolList[j].ModuleParam.ModuleRemarks });
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// When this job's tree has no selected node, a message is written in the current language
        /// and the method returns.
        /// </summary>
        internal void SelectToolMotor()
        {
            TreeNode node = GetJobTree().SelectedNode;
            if (node == null)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("The process is running and is not editable. Please stop running first", Color.Black);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("流程正在运行，不可编辑,请先停止运行", Color.Black);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("The process is running and is not editable. Please stop running first", Color.Black);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("กระบวนการกำลังทำงานอยู่ แก้ไขไม่ได้ กรุณาหยุดการทำงานก่อน", Color.Black);
                        break;
                }
                return;
            }
            string nodeText = node.Text;
        }




    }
}
