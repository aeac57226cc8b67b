/*
 * Rebuilds a job's flat list of tool names into a tree of nested blocks, then uses that tree to
 * pick the next tool when a branch, loop or stop-loop tool finishes. The same partial class keeps
 * its state across binary serialization, deep-copies objects by a serialize and deserialize round
 * trip, and imports jobs into the shared job list and the WinForms views.
 * Convert2ModuleNameTreeNode fills m_ModuleTreeNodeMap and m_BaseTreeNode from m_ModulenameList,
 * and LogicMethod reads parents and child lists only from that map, so the tree must match the
 * current name list before LogicMethod runs. The LoadJob overloads share the static
 * Jobcontrolpanels list, whose panel names serve as the registry of loaded job names.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using HalconDotNet;
using System.Windows.Forms;
using System.Linq;
using System.Text.RegularExpressions;

namespace ZenviNo
{
    /*###############流程#####################*/
    public partial class Cthread
    {
        //添加流程时，显示流程界面
        public static bool loadForm = true;

        //流程开始运行
        public static bool ToolRun = false;

        /// <summary>
        /// One panel per loaded job, each named after its job. Every LoadJob overload scans these
        /// names to refuse a duplicate job, and hides all of them before showing the newly added
        /// one.
        /// </summary>
        public static List<Panel> Jobcontrolpanels = new List<Panel>();

        /// <summary>
        /// Turns m_ModulenameList into a block tree. A stack holds the open blocks, and each name
        /// becomes a child of the block on top of the stack, or of m_BaseTreeNode when no block is
        /// open. Example [如果1, A, 否则, B, 结束]: 如果1 goes under the base and is pushed; A goes under
        /// 如果1; 否则 pops 如果1, goes under the base and is pushed; B goes under 否则; 结束 pops 否则 and
        /// goes under the base. The base children are then 如果1, 否则, 结束. The result is always true.
        /// </summary>
        public bool Convert2ModuleNameTreeNode()
        {
            //清除原有的结点记忆信息
            m_ModuleTreeNodeMap.Clear();
            // Both the map and the root's child list are cleared first, so nodes from an earlier
            // build cannot remain as parents or siblings of the new ones.
            m_BaseTreeNode.ChildList.Clear();

            // Holds the currently open blocks: branch parts, 坐标补正, 点云补正, 文件夹, 执行片段 and loop
            // starts.
            Stack<ModuleNameTreeNode> blockStack = new Stack<ModuleNameTreeNode>();
            // Holds the pIndex of each enclosing 循环开始, innermost on top. It is used to stamp that
            // index onto every tool inside the loop.
            Stack<int> loopIndexStack = new Stack<int>();
            int removetag = 0;
            foreach (string name in m_ModulenameList) //工具的名字列表
            {
                ModuleNameTreeNode treeNode = new ModuleNameTreeNode(name); //创建一个树结点

                //"结束执行片段"结束符应该弹出与之匹配的堆栈结点
                if (name.StartsWith("结束") || name.StartsWith("否则") || name.StartsWith("坐标补正结束") ||
                    name.StartsWith("点云补正结束") || name.StartsWith("循环结束"))
                {
                    // A closing name pops its opener before it is attached, so it becomes a
                    // sibling of that opener under the same parent. LogicMethod depends on this
                    // when it searches the parent's child list for the matching 结束 or 循环结束. A
                    // closer with no opener on the stack makes Pop throw
                    // InvalidOperationException, which is not caught here. A 否则 or 否则如果 pops the
                    // previous branch part and is pushed again below, so each alternative holds
                    // its own children.
                    blockStack.Pop();
                }

                if (blockStack.Count() > 0) //堆栈是否为空，blockStack应该存入和"结束执行片段"相关的工具
                {
                    ModuleNameTreeNode peekNode = blockStack.Peek(); //获取栈顶结点
                    treeNode.Parent = peekNode; //将栈顶结点设为当前结点的父节点
                    peekNode.ChildList.Add(name); //此结点作为子结点添加到队列中
                } else
                {
                    treeNode.Parent = m_BaseTreeNode; //基础结点作为当前结点的父节点
                    m_BaseTreeNode.ChildList.Add(name); //当前结点作为子结点添加到基础结点队列中
                }

                // Every tool name gets exactly one tree node, keyed by its name, and LogicMethod
                // looks nodes up by m_ExeModuleName through this key.
                m_ModuleTreeNodeMap.Add(name, treeNode); //添加列表中的工具

                //判断"结束执行片段"匹配的子结点
                if (name.StartsWith("如果") || name.StartsWith("否则") || Regex.IsMatch(name, @"坐标补正[0-9]*$") ||
                    Regex.IsMatch(name, @"点云补正[0-9]*$") || Regex.IsMatch(name, @"文件夹[0-9]*$") ||
                    Regex.IsMatch(name, @"执行片段[0-9]*$") || Regex.IsMatch(name, @"循环开始[0-9]*$"))
                {
                    // The regular expressions require the keyword to be followed only by digits up
                    // to the end of the name. For that reason 文件夹结束 and 执行片段结束 never match and are
                    // not pushed.
                    blockStack.Push(treeNode); //压入堆栈
                } else if (name.StartsWith("文件夹结束"))
                {
                    // Unlike the closers handled at the top of the loop, 文件夹结束 and 执行片段结束 are
                    // attached first and popped afterwards. They therefore become the last child
                    // inside their own block, not a sibling of the opener.
                    blockStack.Pop();
                } else if (name.StartsWith("执行片段结束"))
                {
                    blockStack.Pop();
                }

                ModuleParam moduleParam = m_ModuleMap[name];
                if (!moduleParam.ModuleName.Contains("执行片段结束"))
                {
                    removetag++;
                }

                if (name.StartsWith("循环结束"))
                {
                    // The end of a loop leaves the loop's scope. Its own pIndex is not changed
                    // here.
                    loopIndexStack.Pop();
                }
                else if (name.StartsWith("循环开始"))
                {
                    // The loop start keeps its own pIndex and pushes it, so every later tool up to
                    // the matching 循环结束 receives that value.
                    loopIndexStack.Push(moduleParam.pIndex); //将要跳转结点的下标压入
                }
                else
                {
                    //检查堆栈是否空
                    if (loopIndexStack.Count() > 0)
                    {
                        //对循环中工具的索引设值
                        moduleParam.pIndex = loopIndexStack.Peek();
                    }
                    else
                    {
                        // Tools outside every loop get -1, so an old loop index cannot remain from
                        // an earlier build. Example: with [X, 循环开始1 (pIndex 3), Y, 循环结束1, Z], X
                        // gets -1, Y gets 3, and Z gets -1 again after the pop.
                        moduleParam.pIndex = -1;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 处理工具逻辑问题
        /// </summary>
        /// <param name="moduleParam"></param>
        /// <param name="moduleResult"></param>
        /// <param name="isNextModuleUpdate"></param>
        private void LogicMethod(ref ModuleParam moduleParam, bool moduleResult, ref bool isNextModuleUpdate)
        {
            //如果正在执行的工具是条件制御功能的第一个工具
            if (moduleParam.PluginName == "条件分支")
            {
                // Alternatives and the closing 结束 are siblings under one parent, so the next
                // branch part is looked up in the parent's child list and not in the flat list.
                List<String> nameList = m_ModuleTreeNodeMap[m_ExeModuleName].Parent.ChildList;
                    // A false result on 如果 or 否则如果 skips that branch's body. It jumps to the next
                    // sibling that is 否则如果, 否则 or 结束, and whichever comes first wins. Example:
                    // after 如果1 fails in [如果1, 否则, 结束], the target is 否则 and isNextModuleUpdate
                    // becomes true.
                    if (!moduleResult && (m_ExeModuleName.StartsWith("如果") || m_ExeModuleName.StartsWith("否则如果")))
                    {
                        int index = nameList.IndexOf(m_ExeModuleName);
                        for (int i = index + 1; i < nameList.Count(); i++)
                        {
                            if (nameList[i].StartsWith("否则如果") || nameList[i].StartsWith("否则") ||
                                nameList[i].StartsWith("结束"))
                            {
                                m_ExeModuleName = nameList[i];
                                isNextModuleUpdate = true;
                                break;
                            }
                        }
                    }
                    else if (m_ExeModuleName.StartsWith("结束"))
                    {
                        //这个工具是条件功能的最后一个工具无需操作直接执行下一个工具
                    }
            }
            //如果是循环工具
            else if (moduleParam.PluginName == "循环工具")
            {
                // Loop start and loop end are siblings, so the matching end is searched among the
                // children of the start's parent.
                List<String> nameList = m_ModuleTreeNodeMap[m_ExeModuleName].Parent.ChildList;
                // This condition is true when a 循环开始 returns false, or when the loop tool is
                // disabled. In both cases control goes forward to the first later sibling named
                // 循环结束, and isNextModuleUpdate is set to false.
                if (!(moduleResult || !m_ExeModuleName.StartsWith("循环开始")) || !moduleParam.IsUse)
                {
                    int index = nameList.IndexOf(m_ExeModuleName);
                    for (int i = index + 1; i < nameList.Count(); i++)
                    {
                        if (nameList[i].StartsWith("循环结束"))
                        {
                            m_ExeModuleName = nameList[i];
                            moduleResult = true;
                            isNextModuleUpdate = false;
                            break;
                        }
                    }
                }
                else if (m_ExeModuleName.StartsWith("循环结束"))
                {
                    // Reaching 循环结束 jumps back to the nearest earlier 循环开始 sibling. Nested loops
                    // sit one level down in the tree, so the nearest sibling start is this loop's
                    // own start. Example: siblings [S1, E1, S2, E2] give S2 for E2.
                    int index = nameList.IndexOf(m_ExeModuleName);
                    for (int i = index - 1; i >= 0; i--)
                    {
                        if (nameList[i].StartsWith("循环开始"))
                        {
                            m_ExeModuleName = nameList[i];
                            break;
                        }
                    }
                    // This is set even when no 循环开始 sibling is found, in which case
                    // m_ExeModuleName stays on the loop end.
                    isNextModuleUpdate = true;
                }
            }
            else if (moduleParam.PluginName == "停止循环" && moduleParam.IsUse)
            {
                //判断停止循环是否在循环工具内部
                if (m_ModuleTreeNodeMap[m_ExeModuleName].Parent != null &&
                    m_ModuleTreeNodeMap[m_ExeModuleName].Parent.Parent != null)
                {
                    // The search here uses the flat list and not the tree. It starts from the
                    // position of the stop tool's parent, which is taken to be the enclosing 循环开始.
                    List<String> nameList = m_ModulenameList;
                    int index = nameList.IndexOf(m_ModuleTreeNodeMap[m_ExeModuleName].Parent.Name);
                    //循环开始之后的工具中查找循环结束工具
                    for (int i = index + 1; i < nameList.Count(); i++)
                    {
                        //遇到下一个循环开始则停止查找
                        if (nameList[i].StartsWith("循环开始"))
                        {
                            // Meeting another 循环开始 before any 循环结束 ends the search, and the
                            // current tool then stays in place.
                            break;
                        }

                        if (nameList[i].StartsWith("循环结束"))
                        {
                            ModuleParam moduleParamCur =
                                m_ModuleMap[m_ModuleTreeNodeMap[m_ExeModuleName].Parent.Name];
                            // Control moves to the loop end, and isNextModuleUpdate false matches
                            // what the loop-exit case above sets.
                            m_ExeModuleName = nameList[i];
                            moduleResult = true;
                            isNextModuleUpdate = false;
                            break;
                        }
                    }

                    //循环开始之前的工具中查找循环开始工具
                    for (int i = index - 1; i >= 0; i--)
                    {
                        if (nameList[i].StartsWith("循环开始"))
                        {
                            ModuleParam moduleParamCur = m_ModuleMap[nameList[i]];
                            break;
                        }
                    }
                }
            }

            // This runs after every tool except a 条件分支 tool whose result was false. That case has
            // already chosen its jump target above.
            if (moduleParam.PluginName != "条件分支" || moduleResult)
            {
                int curIndex = m_ModulenameList.IndexOf(m_ExeModuleName); //获取当前工具序号，序号为全工具流程的下标
                //如果当前工具不是最后一个工具，且下一个工具是条件分支功能之一
                if (curIndex < m_ModulenameList.Count() - 1)
                {
                    // If the flat list continues with 否则如果 or 否则, the branch that just ran has
                    // finished its body, so every remaining alternative must be skipped up to 结束.
                    String nextModuleName = m_ModulenameList[curIndex + 1]; //条件分支中，否则如果或否则,为条件分支中除结束符之外的工具
                    //检查下一个工具是否为"否则如果"或者"否则"
                    if (nextModuleName.StartsWith("否则如果") || nextModuleName.StartsWith("否则"))
                    {
                        int index;
                        List<String> nameList;
                        //判断当前工具是否为结束符，且"否则如果","否则"是不是条件分支中的最后一个工具
                        if (moduleParam.PluginName != "条件分支" || m_ExeModuleName.StartsWith("结束"))
                        {
                            // For a body tool, or a 结束, the enclosing branch part is the parent.
                            // The search therefore runs in the grandparent's children starting at
                            // that branch part. Example: after A in [如果1, A, 否则, B, 结束], the
                            // parent is 如果1 at index 0 of the root children, and the scan finds 结束
                            // at index 2.
                            nameList = m_ModuleTreeNodeMap[m_ExeModuleName].Parent.Parent.ChildList;
                            index = nameList.IndexOf(m_ModuleTreeNodeMap[m_ExeModuleName].Parent.Name); //获取当前工具所在条件分支中的位置
                        }
                        else
                        {
                            // A 如果 or 否则如果 that succeeded with an empty body is directly followed
                            // by the next alternative, so it searches its own siblings starting
                            // from itself.
                            nameList = m_ModuleTreeNodeMap[m_ExeModuleName].Parent.ChildList;
                            index = nameList.IndexOf(m_ExeModuleName); //获取当前工具所在条件分支中的位置

                        }

                        //迭代"否则如果"或者"否则"之前的工具
                        for (int i = index + 1; i < nameList.Count(); i++)
                        {
                            if (nameList[i].StartsWith("结束"))
                            {
                                // This jumps to the closing 结束 of the whole branch construct.
                                // isNextModuleUpdate becomes true, just as on a false condition.
                                m_ExeModuleName = nameList[i];
                                isNextModuleUpdate = true;
                                break;
                            }
                        }
                    }
                } //if end...
            }
        }

        /// <summary>
        /// This runs after each binary deserialization of a Cthread, both in LoadJob(path) and when
        /// an ObjectCopier clone is made. It gives the result containers fresh empty instances and
        /// a new HImage and HRegion. m_OutPutMap is created only when it comes back null, so
        /// restored outputs are kept.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            if (m_OutPutMap == null) m_OutPutMap = new Dictionary<string, Dictionary<string, Dictionary<string, object>>>();
            ResultsDic = new Dictionary<string, List<CommonResult>>();
            Resultlist = new Dictionary<int, double>();
            ResultImage = new HImage();
            ResultRegion = new HRegion();
        }

        /// <summary>
        /// This runs before a Cthread is written. Outputs keyed by the default camera and
        /// paste-check tool names, in each language, are removed from the live m_OutPutMap, so they
        /// are also gone from the object still in use. OutPutMa is replaced by an empty dictionary
        /// before the write.
        /// </summary>
        [OnSerializing]
        internal void OnSerializingMethod(StreamingContext context)
        {
            m_OutPutMap.Remove("采集图像");//默认相机
            m_OutPutMap.Remove("Camer");//默认相机
            m_OutPutMap.Remove("画像を収集する");//默认相机


            m_OutPutMap.Remove("LineAgCheck");//默认涂色检查
            m_OutPutMap.Remove("線銀糊");//默认涂色检查
            m_OutPutMap.Remove("拉线银胶");//默认涂色检查


            m_OutPutMap.Remove("จับภาพ");//默认相机
            m_OutPutMap.Remove("กาวเงินเส้น");//默认涂色检查
            
            OutPutMa = new Dictionary<string, Dictionary<string, object>>();
        }

        #region 右键菜单
        internal static ContextMenuStrip rightClickMenu = new ContextMenuStrip();

        #endregion

        #region Job_panel
        public static bool h_kvisionrun = false;
        public static bool h_krun = false;

        /// <summary>
        /// 拷贝一个类对象
        /// </summary>
        public static class ObjectCopier
        {
            /// <summary>
            /// Makes a deep copy by writing source to an in-memory stream with BinaryFormatter and
            /// reading it back. The type check uses the static type T and runs before the null
            /// check, so a null of a type not marked serializable still throws ArgumentException.
            /// OnSerializing and OnDeserialized hooks on the copied types run during the round
            /// trip.
            /// </summary>
            public static T Clone<T>(T source)
            {
                if (!typeof(T).IsSerializable)
                {
                    throw new ArgumentException("The type must be serializable.", "source");
                }

                //Don't serialize a null object, simply return the default for that object
                if (source == null)
                {
                    return default(T);
                }

                IFormatter formatter = new BinaryFormatter();
                Stream stream = new MemoryStream();
                using (stream)
                {
                    formatter.Serialize(stream, source);
                    // The stream must be rewound after writing, or Deserialize would read from the
                    // end.
                    stream.Seek(0, SeekOrigin.Begin);
                    return (T)formatter.Deserialize(stream);
                }
            }
        }

        /// <summary>
        /// Same round-trip copy as ObjectCopier.Clone, but only reachable inside the assembly.
        /// </summary>
        public static class ObjectCopierToolInfo
        {
            internal static T Clone<T>(T source)
            {
                if (!typeof(T).IsSerializable)
                {
                    throw new ArgumentException("The type must be serializable.", "source");
                }

                //Don't serialize a null object, simply return the default for that object
                if (source == null)
                {
                    return default(T);
                }

                IFormatter formatter = new BinaryFormatter();
                Stream stream = new MemoryStream();
                using (stream)
                {
                    formatter.Serialize(stream, source);
                    stream.Seek(0, SeekOrigin.Begin);
                    return (T)formatter.Deserialize(stream);
                }
            }
        }


        #endregion

        /// <summary>
        /// 流程导入
        /// </summary>
        public static Cthread LoadJob(string path)
        {
            try
            {
                if (!File.Exists(path))
                {
					switch (Machine.language)
                    {
                        case (Language.En):
                            UI_Out.M_instance.OutputMsg("\r\n Have Not Job Documents", Color.Red);
                            break;

                        case (Language.Cn):
                            UI_Out.M_instance.OutputMsg("\r\n流程文件不存在", Color.Red);
                            break;
						
						case (Language.Jpn):
                            UI_Out.M_instance.OutputMsg("\r\nプロセスファイルが存在しません", Color.Red);
                            break;
							
						case (Language.Thai):
                            UI_Out.M_instance.OutputMsg("\r\nไม่มีไฟล์กระบวนการ", Color.Red);
							break;
                    }

                    return null;
                }

                // JobFileBinder controls how the serialized type names are resolved while the job
                // file is read.
                IFormatter formatter = new BinaryFormatter { Binder = new JobFileBinder() };
                Cthread job;
                // FileShare.None keeps other writers out while the file is read, and the using
                // block closes the file before any UI work starts.
                using (Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.None)) //读完关闭二进制文件
                {
                    job = (Cthread) formatter.Deserialize(stream);
                }

                for (int i = 0; i < Jobcontrolpanels.Count; i++)
                {
                    if (Jobcontrolpanels[i].Name == job.jobName)
                    {
						switch (Machine.language)
						{
						    case (Language.En):
                            UI_Out.M_instance.OutputMsg("\r\nA process with the same name already exists.", Color.Red);
                             break;

						    case (Language.Cn):
                                UI_Out.M_instance.OutputMsg("\r\n已经存在与此流程名相同的流程，请勿重复添加", Color.Red);
							    break;
						
						    case (Language.Jpn):
                                UI_Out.M_instance.OutputMsg("\r\n同じ名前のプロセスが既に存在します。重複して追加しないでください", Color.Red);
							    break;
						
						    case (Language.Thai):
                                UI_Out.M_instance.OutputMsg("\r\nมีกระบวนการชื่อเดียวกันอยู่แล้ว โปรดอย่าเพิ่มซ้ำ", Color.Red);
							    break;
						}
						
                        // A duplicate name returns an empty Cthread and not null, so callers can
                        // tell a refused duplicate apart from a read failure.
                        return new Cthread();
                    }
                }

                // A job with a different name but the same ProjectID is also refused, and again an
                // empty Cthread is returned.
                foreach (Cthread other in Project.Instance.curEngine.L_jobList)
                {
                    if (other.ProjectInfo.ProjectID == job.ProjectInfo.ProjectID)
                    {
						switch (Machine.language)
						{
						case (Language.En):
                            UI_Out.M_instance.OutputMsg("\r\nA process with the same id already exists. Do not add it again",
                                Color.Red);
							break;
						
						case (Language.Cn):
                            UI_Out.M_instance.Output("\r\n已经存在与此流程ID相同的流程，请勿重复添加", Color.Red);
							break;
						
						case (Language.Jpn):
                            UI_Out.M_instance.OutputMsg("\r\n同じID前のプロセスが既に存在します。重複して追加しないでください",
                                Color.Red);
							break;
						
						case (Language.Thai):
                            UI_Out.M_instance.Output("\r\nมีกระบวนการไอดีเดียวกันอยู่แล้ว โปรดอย่าเพิ่มซ้ำ", Color.Red);
							break;

						}
                        return new Cthread();
                    }
                }

                // The job is marked not running before CreateThread, and it joins the engine's
                // list only after both duplicate checks have passed.
                job.m_ThreadStatus = false;
                Project.Instance.curEngine.L_jobList.Add(job);
                job.CreateThread();
                //创建treeview控件
                TreeView tvw_job = new TreeView();
                tvw_job.Scrollable = true;
                tvw_job.ItemHeight = 26;
                tvw_job.ShowLines = false; //是否显示节点连接线

                tvw_job.AllowDrop = true;
                tvw_job.AfterSelect += new TreeViewEventHandler(job.tvw_job_AfterSelect);
                tvw_job.AfterLabelEdit += new NodeLabelEditEventHandler(job.EditNodeText);
                tvw_job.MouseClick += new MouseEventHandler(job.TVW_MouseClick);
                tvw_job.MouseDoubleClick += new MouseEventHandler(job.TVW_DoubleClick);
                tvw_job.ItemDrag += new ItemDragEventHandler(job.tvw_job_ItemDrag);
                tvw_job.DragEnter += new DragEventHandler(job.tvw_job_DragEnter);
                tvw_job.DragDrop += new DragEventHandler(job.tvw_job_DragDrop);
                tvw_job.MouseDown += new MouseEventHandler(job.tvw_job_SelectOnMouseDown);
                tvw_job.MouseMove += new MouseEventHandler(job.tvw_job_MouseMove);

                //在运行界面添加串行节点
                try
                {
                    // If adding the node directly throws, for example when this runs off the UI
                    // thread, the same add is retried through Invoke on jobView.
                    UI_Tool.M_instance.jobView.Nodes.Add("", job.jobName, 36, 36);
                }
                catch (Exception)
                {
                    UI_Tool.M_instance.jobView.Invoke(new Action(() =>
                    {
                        UI_Tool.M_instance.jobView.Nodes.Add("", job.jobName, 36, 36);
                    }));
                }

                // The node just added is the last one, so selecting index Count - 1 selects the
                // imported job.
                UI_Tool.M_instance.jobView.SelectedNode =
                    UI_Tool.M_instance.jobView.Nodes[UI_Tool.M_instance.jobView.Nodes.Count - 1];

                // Every existing job panel is hidden and undocked, so only the new panel fills the
                // host area.
                for (int i = 0; i < Jobcontrolpanels.Count; i++)
                {
                    Jobcontrolpanels[i].Visible = false;
                    Jobcontrolpanels[i].Dock = DockStyle.None;
                }

                Panel jobPanel = new Panel();
                jobPanel.Name = job.jobName;
                jobPanel.Controls.Add(tvw_job);
                jobPanel.Dock = DockStyle.Fill;
                // The parent is assigned on the UI thread when the host panel needs it.
                if (UI_Job.M_instance.jobpanel.InvokeRequired)
                {
                    UI_Job.M_instance.jobpanel.Invoke(new MethodInvoker(() => { jobPanel.Parent = UI_Job.M_instance.jobpanel; }));
                }
                else
                {
                    jobPanel.Parent = UI_Job.M_instance.jobpanel;
                }

                Jobcontrolpanels.Add(jobPanel);
                UI_Job.M_instance.lbl_jobName.Text = job.jobName;
                tvw_job.Dock = DockStyle.Fill;
                tvw_job.BackColor = Color.FromArgb(242, 242, 242);
                tvw_job.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
                for (int i = 0; i < job.L_toolList.Count; i++)
                {
                    string name = job.L_toolList[i].ModuleParam.ModuleName;
                    // Only the displayed text is translated. ModuleName in the job itself is left
                    // unchanged.
                    name = Machine.TranslationStr(name);
                    TreeNode node = GetJobTree(job.jobName).Nodes.Add(name);

                    // Disabled tools are shown greyed out.
                    if (job.L_toolList[i].ModuleParam.IsUse)
                        node.ForeColor = Color.Black;
                    else
                        node.ForeColor = Color.DarkGray;
                }

                if (tvw_job.Nodes.Count > 0)
                    tvw_job.SelectedNode = tvw_job.Nodes[0];

                switch (Machine.language)
                {
	                case (Language.En):
                    UI_Out.M_instance.Output("Import Job Success！", Color.Green);
					break;
					
	                case (Language.Cn):
                    UI_Out.M_instance.Output("导入流程成功！", Color.Green);
					break;
					
	                case (Language.Jpn):
                    UI_Out.M_instance.Output("プロセスインポート成功！", Color.Green);
					break;

	                case (Language.Thai):
                    UI_Out.M_instance.Output("การนำเข้ากระบวนการสำเร็จแล้ว！", Color.Green);
					break;
				}

                return job;

            }
            catch (Exception e)
            {
				switch (Machine.language)
				{
	                case (Language.En):
                    UI_Out.M_instance.OutputMsg("\r\nImport Job Error", Color.Red);
					break;
					
	                case (Language.Cn):
                    UI_Out.M_instance.OutputMsg("流程导入异常", Color.Red);
					break;
					
	                case (Language.Jpn):
                    UI_Out.M_instance.OutputMsg("プロセスインポート異常", Color.Red);
					break;

	                case (Language.Thai):
                    UI_Out.M_instance.OutputMsg("ข้อยกเว้นการนำเข้ากระบวนการ", Color.Red);
					break;
				}

                Log.SaveError(e);
                return null;
            }
        }

        /// <summary>
        /// 流程导入
        /// </summary>
        public static Cthread LoadJob1(Cthread job)
        {
            try
            {
                for (int i = 0; i < Jobcontrolpanels.Count; i++)
                {
                    if (Jobcontrolpanels[i].Name == job.jobName)
                    {
						switch (Machine.language)
						{
						    case (Language.En):
                            UI_Out.M_instance.OutputMsg("\r\nA process with the same name already exists. Do not add it again", Color.Red);
                             break;

						    case (Language.Cn):
                                UI_Out.M_instance.OutputMsg("\r\n已经存在与此流程名相同的流程，请勿重复添加", Color.Red);
							    break;
						
						    case (Language.Jpn):
                                UI_Out.M_instance.OutputMsg("\r\n同じ名前のプロセスが既に存在します。重複して追加しないでください", Color.Red);
							    break;
						
						    case (Language.Thai):
                                UI_Out.M_instance.OutputMsg("\r\nมีกระบวนการชื่อเดียวกันอยู่แล้ว โปรดอย่าเพิ่มซ้ำ", Color.Red);
							    break;
						}
                        return new Cthread();
                    }
                }

                TreeView tvw_job = new TreeView()
                {
                    Scrollable = true,
                    ItemHeight = 26,
                    ShowLines = false, //是否显示节点连接线
                    AllowDrop = true,
                    TabStop = false,
                    ShowNodeToolTips = true,
                    Dock = DockStyle.Fill,
                    BackColor = Color.FromArgb(242, 242, 242),
                    Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 134),
                };

                tvw_job.AfterSelect += new TreeViewEventHandler(job.tvw_job_AfterSelect);
                tvw_job.AfterLabelEdit += new NodeLabelEditEventHandler(job.EditNodeText);
                tvw_job.MouseClick += new MouseEventHandler(job.TVW_MouseClick);
                tvw_job.MouseDoubleClick += new MouseEventHandler(job.TVW_DoubleClick);
                // Two MouseDown handlers are attached, and both run on each mouse press in the
                // order they were added.
                tvw_job.MouseDown += new MouseEventHandler(job.tvw_job_MouseDown);
                tvw_job.BeforeCollapse += new TreeViewCancelEventHandler(job.tvw_job_BeforeCollapse);
                tvw_job.BeforeExpand += new TreeViewCancelEventHandler(job.tvw_job_BeforeExpand);
                tvw_job.ItemDrag += new ItemDragEventHandler(job.tvw_job_ItemDrag);
                tvw_job.DragEnter += new DragEventHandler(job.tvw_job_DragEnter);
                tvw_job.DragDrop += new DragEventHandler(job.tvw_job_DragDrop);
                tvw_job.MouseDown += new MouseEventHandler(job.tvw_job_SelectOnMouseDown);
                tvw_job.MouseMove += new MouseEventHandler(job.tvw_job_MouseMove);

                //在运行界面添加串行节点
                try
                {
                    UI_Tool.M_instance.jobView.Nodes.Add("", job.jobName, 36, 36);
                }
                catch (Exception)
                {
                    UI_Tool.M_instance.jobView.Invoke(new Action(() =>
                    {
                        UI_Tool.M_instance.jobView.Nodes.Add("", job.jobName, 36, 36);
                    }));

                }

                UI_Tool.M_instance.jobView.SelectedNode =
                    UI_Tool.M_instance.jobView.Nodes[UI_Tool.M_instance.jobView.Nodes.Count - 1];

                foreach (Panel panel in Jobcontrolpanels)
                {
                    panel.Visible = false;
                    panel.Dock = DockStyle.None;
                }

                // Parent is set directly, with no InvokeRequired check as in the other overloads,
                // so this overload expects to run on the UI thread.
                Panel jobPanel = new Panel()
                {
                    Name = job.jobName,
                    Dock = DockStyle.Fill,
                    Parent = UI_Job.M_instance.jobpanel,
                };

                jobPanel.Controls.Add(tvw_job);
                Jobcontrolpanels.Add(jobPanel);

                UI_Job.M_instance.lbl_jobName.Text = job.jobName; //切换流程标题
                foreach (ToolBase tool in job.L_toolList) //工具信息放入入流程工具树中
                {

                    // Tool names are shown exactly as stored, with image index 0.
                    TreeNode node = GetJobTree(job.jobName).Nodes.Add("", tool.ModuleParam.ModuleName, 0, 0);
                    node.ForeColor = tool.ModuleParam.IsUse ? Color.Black : Color.DarkGray;
                }

                if (tvw_job.Nodes.Count > 0)
                    tvw_job.SelectedNode = tvw_job.Nodes[0];


                return job;

            }
            catch (Exception e)
            {
				switch (Machine.language)
				{
	                case (Language.En):
                    UI_Out.M_instance.OutputMsg("\r\nImport Job Error", Color.Red);
					break;
					
	                case (Language.Cn):
                    UI_Out.M_instance.OutputMsg("流程导入异常", Color.Red);
					break;
					
	                case (Language.Jpn):
                    UI_Out.M_instance.OutputMsg("プロセスインポート異常", Color.Red);
					break;

	                case (Language.Thai):
                    UI_Out.M_instance.OutputMsg("ข้อยกเว้นการนำเข้ากระบวนการ", Color.Red);
					break;
				}
                Log.SaveError(e);
                // The failure result is an empty Cthread, as for a duplicate name.
                return new Cthread();
            }
        }

        /// <summary>
        /// 流程导入
        /// </summary>
        public static Cthread LoadJob(Cthread job)
        {
            try
            {
                for (int i = 0; i < Jobcontrolpanels.Count; i++)
                {
                    if (Jobcontrolpanels[i].Name == job.jobName)
                    {
						switch (Machine.language)
						{
						    case (Language.En):
                            UI_Out.M_instance.OutputMsg("\r\nA process with the same name already exists. Do not add it again", Color.Red);
                             break;
						
						    case (Language.Cn):
                                UI_Out.M_instance.OutputMsg("\r\n已经存在与此流程名相同的流程，请勿重复添加", Color.Red);
							    break;
						
						    case (Language.Jpn):
                                UI_Out.M_instance.OutputMsg("\r\n同じ名前のプロセスが既に存在します。重複して追加しないでください", Color.Red);
							    break;
						    
                            case (Language.Thai):
                                UI_Out.M_instance.OutputMsg("\r\nมีกระบวนการชื่อเดียวกันอยู่แล้ว โปรดอย่าเพิ่มซ้ำ", Color.Red);
							    break;
						}
                        return new Cthread();
                    }
                }

                TreeView tvw_job = new TreeView();
                tvw_job.Scrollable = true;
                tvw_job.ItemHeight = 26;
                tvw_job.ShowLines = false; //是否显示节点连接线
                tvw_job.AllowDrop = true;
                tvw_job.AfterSelect += new TreeViewEventHandler(job.tvw_job_AfterSelect);
                tvw_job.AfterLabelEdit += new NodeLabelEditEventHandler(job.EditNodeText);
                tvw_job.MouseClick += new MouseEventHandler(job.TVW_MouseClick);
                tvw_job.MouseDoubleClick += new MouseEventHandler(job.TVW_DoubleClick);
                tvw_job.MouseDown += new MouseEventHandler(job.tvw_job_MouseDown);
                tvw_job.BeforeCollapse += new TreeViewCancelEventHandler(job.tvw_job_BeforeCollapse);
                tvw_job.BeforeExpand += new TreeViewCancelEventHandler(job.tvw_job_BeforeExpand);
                tvw_job.ItemDrag += new ItemDragEventHandler(job.tvw_job_ItemDrag);
                tvw_job.DragEnter += new DragEventHandler(job.tvw_job_DragEnter);
                tvw_job.DragDrop += new DragEventHandler(job.tvw_job_DragDrop);
                tvw_job.MouseDown += new MouseEventHandler(job.tvw_job_SelectOnMouseDown);
                tvw_job.MouseMove += new MouseEventHandler(job.tvw_job_MouseMove);

                //在运行界面添加串行节点
                try
                {
                    UI_Tool.M_instance.jobView.Nodes.Add("", job.jobName, 36, 36);
                }
                catch (Exception)
                {
                    UI_Tool.M_instance.jobView.Invoke(new Action(() =>
                    {
                        UI_Tool.M_instance.jobView.Nodes.Add("", job.jobName, 36, 36);
                    }));
                }

                UI_Tool.M_instance.jobView.SelectedNode =
                    UI_Tool.M_instance.jobView.Nodes[UI_Tool.M_instance.jobView.Nodes.Count - 1];

                for (int i = 0; i < Jobcontrolpanels.Count; i++)
                {
                    Jobcontrolpanels[i].Visible = false;
                    Jobcontrolpanels[i].Dock = DockStyle.None;
                }

                Panel jobPanel = new Panel();
                jobPanel.Name = job.jobName;
                jobPanel.Controls.Add(tvw_job);
                jobPanel.Dock = DockStyle.Fill;

                if (UI_Job.M_instance.jobpanel.InvokeRequired)
                {
                    UI_Job.M_instance.jobpanel.Invoke(new MethodInvoker(() => { jobPanel.Parent = UI_Job.M_instance.jobpanel; }));
                }
                else
                {
                    jobPanel.Parent = UI_Job.M_instance.jobpanel;
                }

                Jobcontrolpanels.Add(jobPanel);

                UI_Job.M_instance.lbl_jobName.Text = job.jobName; //切换流程标题
                tvw_job.BackColor = Color.FromArgb(242, 242, 242);
                tvw_job.Dock = DockStyle.Fill;
                tvw_job.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
                for (int i = 0; i < job.L_toolList.Count; i++)
                {
                    string name = job.L_toolList[i].ModuleParam.ModuleName;
                    name = Machine.TranslationStr(name);
                    // The translated name is stored back, so the job keeps the displayed name from
                    // here on.
                    job.L_toolList[i].ModuleParam.ModuleName = name;
                    TreeNode node = GetJobTree(job.jobName).Nodes.Add("", name, 0, 0);
                    // The variable is reused: from here on it holds the plugin name, which is
                    // translated and stored back in the same way.
                    name = job.L_toolList[i].ModuleParam.PluginName;
                    name = Machine.TranslationStr(name);
                    job.L_toolList[i].ModuleParam.PluginName = name;
                    if (job.L_toolList[i].ModuleParam.IsUse)
                        node.ForeColor = Color.Black;
                    else
                        node.ForeColor = Color.DarkGray;
                }

                if (tvw_job.Nodes.Count > 0)
                    tvw_job.SelectedNode = tvw_job.Nodes[0];

                return job;

            }
            catch (Exception e)
            {
				switch (Machine.language)
				{
	                case (Language.En):
                    UI_Out.M_instance.OutputMsg("Import Job Error", Color.Red);
					break;
					
	                case (Language.Cn):
                    UI_Out.M_instance.OutputMsg("流程导入异常", Color.Red);
					break;
					
	                case (Language.Jpn):
                    UI_Out.M_instance.OutputMsg("プロセスインポート異常", Color.Red);
					break;
	                
                    case (Language.Thai):
                    UI_Out.M_instance.OutputMsg("ข้อยกเว้นการนำเข้ากระบวนการ", Color.Red);
					break;
				}
                Log.SaveError(e);
                return null;
            }
        }

        /// <summary>
        /// 标签视图中节点鼠标悬浮显示路径
        /// </summary>
        internal void tvw_job_MouseMove(object sender, MouseEventArgs e)
        {
            if (Machine.language != Language.Thai && Machine.language != Language.Jpn)
                return;

            try
            {
                // GetNodeAt uses the mouse coordinates of the event, which are relative to the
                // tree view, so no conversion is needed.
                TreeNode node = ((TreeView) sender).GetNodeAt(e.X, e.Y);

                if (node != null)
                {
                    // 设置悬浮文本
                    if (node.Tag != null)
                    {
                        UI_Job.M_instance.Tooltip().SetToolTip((TreeView) sender,
                            $"{node.Text}\n附加信息: {node.Tag}");
                    }
                    else
                    {
                        UI_Job.M_instance.Tooltip().Show(Machine.TranslationTool(node.Text), (TreeView) sender,
                            new Point(e.X, e.Y + 20),
                            2000);
                    }

                    // 避免重复更新相同节点
                    if (UI_Job.M_instance.lastHoveredNode != node)
                    {
                        // lastHoveredNode is written only when the hovered node changes.
                        UI_Job.M_instance.lastHoveredNode = node;
                    }

                }
                else
                {
                    // 清除提示
                    UI_Job.M_instance.Tooltip().Hide((TreeView) sender);
                    // Resetting to null makes the next node entered count as a change.
                    UI_Job.M_instance.lastHoveredNode = null;
                }
            }
            catch (Exception exception)
            {
				switch (Machine.language)
				{
				    case (Language.En):
                    UI_Out.M_instance.OutputMsg("Mouse release exception", Color.Red);
					break;
					
				    case (Language.Cn):
                    UI_Out.M_instance.OutputMsg("鼠标释放异常", Color.Red);
					break;
				}
                // Every exception is logged, while the on-screen message appears only for the
                // languages listed in the switch.
                Log.SaveError(exception);
            }

        }
    }
}
