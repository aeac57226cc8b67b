/*
 * Implements the tool actions of a job tree: finding tools in L_toolList by ModuleName or
 * ModuleEncode, and the menu and mouse handlers that toggle, run, copy, paste, insert, reorder,
 * rename, annotate, delete, export and import tools, plus a static export of a whole job. Handlers
 * find their target through the selected TreeNode's Text and FindToolInfoByName, so a node's text
 * must equal its tool's ModuleName for an action to reach that tool. CopyTool fills the shared
 * toolInfoCopied field, and PasteTool has nothing to add until that has happened. Most methods
 * catch their own exceptions, print a message in Machine.language through UI_Out and pass the
 * exception to Log.SaveError.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace ZenviNo
{
    public partial class Cthread
    {
        /// <summary>
        /// Scans L_toolList in order and returns the first tool whose ModuleParam.ModuleName equals
        /// toolName by ordinal string equality, so a name shared by two tools resolves to the
        /// earlier one. It returns null when nothing matches. The handlers below use the result
        /// directly, so a node text that matches no tool throws inside their own try blocks, and
        /// their catch blocks report it.
        /// </summary>
        public ToolBase FindToolInfoByName(string toolName)//根据名称获取工具
        {
            try
            {
                for (int i = 0; i < L_toolList.Count; i++)
                {
                    if (L_toolList[i].ModuleParam.ModuleName == toolName)
                    {
                        return L_toolList[i];
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                // Reached only if the scan itself throws, for example on a null entry or a null
                // ModuleParam. A message appears only for the four languages listed, but for any
                // language the error is logged and null is returned.
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Gets the tool information exception", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("获取工具信息异常", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("ツール情報取得エラー", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("ข้อยกเว้นการรับข้อมูลเครื่องมือ", Color.Red);
                        break;
                }

                Log.SaveError(ex);
                return null;
            }

        }

        /// <summary>
        /// Uses the same first-match scan as FindToolInfoByName, keyed on ModuleParam.ModuleEncode.
        /// It returns null both when no tool has the ID and when the scan throws, so a caller
        /// cannot tell the two cases apart.
        /// </summary>
        public ToolBase FindToolInfoByID(int toolID)//根据ID获取工具
        {
            try
            {
                for (int i = 0; i < L_toolList.Count; i++)
                {
                    if (L_toolList[i].ModuleParam.ModuleEncode == toolID)
                    {
                        return L_toolList[i];
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Gets the tool information exception", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("获取工具信息异常", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("ツール情報取得エラー", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("ข้อยกเว้นการรับข้อมูลเครื่องมือ", Color.Red);
                        break;
                }

                Log.SaveError(ex);
                return null;
            }

        }

        /// <summary>
        /// Returns the largest ModuleEncode in L_toolList, starting from 0. For encodes 3, 7 and 5
        /// the running maximum goes 3, 7, 7, and 7 is returned. An empty list, a list of only
        /// negative encodes and a failed scan all give 0.
        /// </summary>
        public int GetMaxToolID()//获取工具ID最大值
        {
            try
            {
                int maxID = 0;
                for (int i = 0; i < L_toolList.Count; i++)
                {
                    // With >= rather than >, a tie only writes an equal value again, so ties do
                    // not change the result.
                    if (L_toolList[i].ModuleParam.ModuleEncode >= maxID)
                    {
                        maxID = L_toolList[i].ModuleParam.ModuleEncode;
                    }
                }
                return maxID;
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
                return 0;
            }
        }

        /// <summary>
        /// Flips ModuleParam.IsUse for the selected tool and shows the new state by colour: black
        /// when the tool is used, dark gray when it is ignored. The job comes from the node
        /// selected in UI_Tool's jobView, and the tool comes from the node selected in that job's
        /// tree.
        /// </summary>
        void EnableOrDisenableTool(object sender, EventArgs e)//启用或忽略工具
        {
            try
            {
                string selectedJobName = UI_Tool.M_instance.jobView.SelectedNode.Text;
                {
                    // The tool is looked up three times with the same node text. The text does not
                    // change between lookups, so the flip and the colour check all reach the same
                    // first-matching tool. If no tool matches, the null result throws here and the
                    // catch reports an enable or ignore error.
                    FindToolInfoByName(GetJobTree(selectedJobName).SelectedNode.Text).ModuleParam.IsUse = !FindToolInfoByName(GetJobTree(selectedJobName).SelectedNode.Text).ModuleParam.IsUse;
                    if (FindToolInfoByName(GetJobTree(selectedJobName).SelectedNode.Text).ModuleParam.IsUse)
                        GetJobTree(selectedJobName).SelectedNode.ForeColor = Color.Black;
                    else
                        GetJobTree(selectedJobName).SelectedNode.ForeColor = Color.DarkGray;
                }
                // The selection is cleared through the GetJobTree overload with no arguments, not
                // the one called with the job name above.
                GetJobTree().SelectedNode = null; //设置没有选中的
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Enable/Ignore Module Exceptions", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("启用/忽略模块异常", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("モジュール有効化/無視エラー", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("ข้อยกเว้นการเปิดใช้งาน/ละเว้นโมดูล", Color.Red);
                        break;
                }

                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// Runs every tool that has an output with the fixed name checked below, in L_toolList
        /// order, and then runs the tool selected in the chosen job's tree. If the selected tool
        /// itself has that output, it runs twice: once in the loop and once at the end.
        /// </summary>
        void ExeModuleTool(object sender, EventArgs e)//执行项目模块
        {
            try
            {
                string selectedJobName = UI_Tool.M_instance.jobView.SelectedNode.Text;
                for (int t = 0; t < L_toolList.Count; t++)
                {
                    List<string> outputTypes;
                    List<string> outputNames;
                    // GetOutDataType fills two parallel lists for the tool's name. Only
                    // outputNames is checked here.
                    GetOutDataType(L_toolList[t].ModuleParam.ModuleName, out outputTypes, out outputNames);
                    // The loop does not stop at the first match, so a tool that lists the matched
                    // output name twice is executed twice. The tool run is the first one with that
                    // ModuleName, which is L_toolList[t] unless an earlier tool has the same name.
                    for (int i = 0; i < outputNames.Count; i++)
                    {
                        if (outputNames[i] == "图像")
                        {
                            FindToolInfoByName(L_toolList[t].ModuleParam.ModuleName).ExeModule();
                        }
                    }
                }

                {
                    // This runs after the loop. A missing selection or an unmatched node text
                    // throws into the catch, after any tools in the loop have already run.
                    FindToolInfoByName(GetJobTree(selectedJobName).SelectedNode.Text).ExeModule();
                }
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Run Module Error", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("执行模块异常", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("モジュール実行エラー", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("ข้อยกเว้นการเรียกใช้โมดูล", Color.Red);
                        break;
                }

                Log.SaveError(ex);
            }
        }


        /// <summary>
        /// Flips ModuleParam.IsShow for the selected tool of the job chosen in jobView. Unlike
        /// EnableOrDisenableTool, it leaves the node colour unchanged. On failure it reports the
        /// same text as the enable or ignore action.
        /// </summary>
        void ShowOrDisenableTool(object sender, EventArgs e)//是否显示工具
        {
            try
            {
                string selectedJobName = UI_Tool.M_instance.jobView.SelectedNode.Text;
                FindToolInfoByName(GetJobTree(selectedJobName).SelectedNode.Text).ModuleParam.IsShow = !FindToolInfoByName(GetJobTree(selectedJobName).SelectedNode.Text).ModuleParam.IsShow;

                // As in EnableOrDisenableTool, the selection is cleared through the GetJobTree
                // overload with no arguments.
                this.GetJobTree().SelectedNode = null;//设置没有选中的
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Enable/Ignore Module Exceptions", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("启用/忽略模块异常", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("モジュール有効化/無視エラー", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("ข้อยกเว้นการเปิดใช้งาน/ละเว้นโมดูล", Color.Red);
                        break;
                }

                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// Stores a copy, made by ObjectCopierToolInfo.Clone, of the tool selected in the tree for
        /// the jobName field into toolInfoCopied. Each copy replaces the previous one, and the
        /// stored value stays available for any number of later pastes. If Clone throws, the
        /// assignment does not happen and toolInfoCopied keeps its previous value.
        /// </summary>
        void CopyTool(object sender, EventArgs e)//复制工具
        {
            try
            {
                toolInfoCopied = ObjectCopierToolInfo.Clone<ToolBase>(FindToolInfoByName(GetJobTree(jobName).SelectedNode.Text));
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Module Copy Error", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("模块复制异常", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("モジュール複製エラー", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("ข้อยกเว้นการคัดลอกโมดูล", Color.Red);
                        break;
                }

                Log.SaveError(ex);
            }
        }

        void PasteTool(object sender, EventArgs e)//粘贴工具
        {
            try
            {
                // Handles the case where nothing has been copied yet: a message is shown and no
                // tool is added.
                if (toolInfoCopied == null)
                {
                    switch (Machine.language)
                    {
                        case Language.En:
                            UI_Out.M_instance.OutputMsg("The module was not copied", Color.Red);
                            break;
                        case Language.Cn:
                            UI_Out.M_instance.OutputMsg("未复制模块", Color.Red);
                            break;
                        case Language.Jpn:
                            UI_Out.M_instance.OutputMsg("モジュールがコピーされていません", Color.Red);
                            break;
                        case Language.Thai:
                            UI_Out.M_instance.OutputMsg("ไม่ได้คัดลอกโมดูล", Color.Red);
                            break;
                    }
                    return;
                }
                // Passes toolInfoCopied with its PluginName to UI_Tool.AddTool, at the selected
                // node's Index. The field is not cleared afterwards, so repeated pastes pass the
                // same stored instance each time.
                UI_Tool.M_instance.AddTool(toolInfoCopied.ModuleParam.PluginName, toolInfoCopied, GetJobTree(jobName).SelectedNode.Index);
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Module paste exception", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("模块粘贴异常", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("モジュール貼り付けエラー", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("ข้อยกเว้นการวางโมดูล", Color.Red);
                        break;
                }

                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// Deletes the selected node in the jobName tree. A level 0 node needs a Yes in the confirm
        /// box and is also removed from L_toolList. A level 1 node is found under its parent by
        /// text and removed from the tree without confirmation. In both cases the entries keyed by
        /// the node text are removed from m_OutPutMap and ResultsDic.
        /// </summary>
        internal void DeleteItem(object sender, EventArgs e)//删除工具
        {
            try
            {
                // An empty selection does nothing. Everything after this reads SelectedNode, so
                // returning here keeps a missing selection out of the catch.
                if (GetJobTree(jobName).SelectedNode == null) return;
                string nodeText = GetJobTree(jobName).SelectedNode.Text;
                int level = GetJobTree(jobName).SelectedNode.Level;//文件夹层级
                string folderName = string.Empty;//存储文件夹名字
                if (level == 0)
                {
                    switch (Machine.language)
                    {
                        case Language.En:
                            // The confirm box is one shared Instance, so its label is overwritten
                            // each time. For a language outside the four cases, the label keeps
                            // whatever text it showed last.
                            UI_ConfirmBox.Instance.lbl_info.Text = string.Format("Are You Sure Delect Module [{0}] ?", nodeText);
                            break;
                        case Language.Cn:
                            UI_ConfirmBox.Instance.lbl_info.Text = string.Format("确定要删除工具 [{0}] 吗？", nodeText);
                            break;
                        case Language.Jpn:
                            UI_ConfirmBox.Instance.lbl_info.Text = string.Format("ツール[{0}]を削除しますか？", nodeText);
                            break;
                        case Language.Thai:
                            UI_ConfirmBox.Instance.lbl_info.Text = string.Format("ยืนยันที่จะลบเครื่องมือ [{0}] ใช่หรือไม่？", nodeText);
                            break;
                    }

                    UI_ConfirmBox.Instance.ShowDialog();
                    // Any result other than Yes returns before any change to the tree, the
                    // dictionaries or the tool list.
                    if (UI_ConfirmBox.Instance.Result != ConfirmBoxResult.Yes)
                        return;
                }
                if (level == 1)
                {
                    // For a child node, the parent's text is kept so the loop below can find the
                    // matching root by name.
                    folderName = GetJobTree(jobName).SelectedNode.Parent.Text;
                }

                // Nodes are matched by text, not by reference. For a root node, the first root
                // with the same text is removed and the loop stops. For a child node, the loop
                // keeps scanning every root whose text equals the parent's.
                foreach (TreeNode rootNode in GetJobTree(jobName).Nodes)
                {
                    if (level == 1)
                    {
                        if (rootNode.Text == folderName)
                        {
                            foreach (TreeNode node in rootNode.Nodes)
                            {
                                if (node != null)
                                {
                                    if (node.Text == nodeText) //如果集合里面存在文件夹并且文件夹的名字等于treeview中点击的文件夹名字， 
                                    {
                                        node.Remove(); //删除treeview中选中的文件夹            
                                        m_OutPutMap.Remove(nodeText);
                                        ResultsDic.Remove(nodeText);
                                        GetJobTree(jobName).SelectedNode = null;  //将treeview选中状态清除
                                        // A node whose text contains the fixed marker also has an
                                        // entry in Project.Instance.s_QueueDic. Its key is the job
                                        // name, a dot and the node text, so for jobName Flow1 the
                                        // key is Flow1. followed by the node text.
                                        if (nodeText.Contains("数据出队"))
                                        {
                                            Project.Instance.s_QueueDic.Remove(jobName + "." + nodeText);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (rootNode.Text == nodeText)
                        {
                            // The cleanup matches the child case: the m_OutPutMap and ResultsDic
                            // entries for the node text go first, and the queue entry goes only
                            // when the marker appears in the text.
                            m_OutPutMap.Remove(nodeText);
                            rootNode.Remove();
                            ResultsDic.Remove(nodeText);
                            if (nodeText.Contains("数据出队"))
                            {
                                Project.Instance.s_QueueDic.Remove(jobName + "." + nodeText);
                            }
                            break;
                        }
                    }

                }
                // Only root-level deletions change L_toolList. A level 1 deletion leaves the tool
                // list as it was.
                if (level == 0)
                {
                    for (int i = 0; i < L_toolList.Count; i++)
                    {
                        if (L_toolList[i].ModuleParam.ModuleName == nodeText)
                        {
                            L_toolList.RemoveAt(i);
                        }
                    }
                }
                // Gives focus back to the tree control after the change.
                GetJobTree(jobName).Select();
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Delect Error", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("删除异常", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("削除異常", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("ข้อยกเว้นการลบ", Color.Red);
                        break;
                }

                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// Turns on label editing for the jobName tree and opens an editor on the selected node.
        /// This method changes neither the node text nor ModuleName. A null selection throws and is
        /// reported as a rename error.
        /// </summary>
        void RenameTool(object sender, EventArgs e)//重命名工具
        {
            try
            {
                GetJobTree(jobName).LabelEdit = true;
                GetJobTree(jobName).SelectedNode.BeginEdit(); //文字开始编辑
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Module Rename Error", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("模块重命名异常", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("モジュール名変更異常", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("ข้อยกเว้นการเปลี่ยนชื่อโมดูล", Color.Red);
                        break;
                }

                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// Lets the user edit the selected tool's remarks in a modal, top-most UI_IntputMessage
        /// dialog, filled in advance with the current ModuleRemarks. The dialog texts follow
        /// Machine.language, and the tool is found through the GetJobTree overload with no
        /// arguments.
        /// </summary>
        void ModifyTipInfo(object sender, EventArgs e)//修改工具信息
        {
            try
            {
                UI_IntputMessage inputBox = new UI_IntputMessage();
                switch (Machine.language)
                {
                    case Language.En:
                        inputBox.lbl_title.Text = "Please Import Module Description Information";
                        inputBox.txt_input.DefaultText = "Please Import Module Description Information";
                        inputBox.btn_confirm.Text = "Comfirm";
                        break;
                    case Language.Cn:
                        inputBox.lbl_title.Text = "请输入工具说明信息";
                        inputBox.txt_input.DefaultText = "请输入文本";
                        inputBox.btn_confirm.Text = "确定";
                        break;
                    case Language.Jpn:
                        inputBox.lbl_title.Text = "ツール説明情報を入力してください";
                        inputBox.txt_input.DefaultText = "テキストを入力してください";
                        inputBox.btn_confirm.Text = "確認";
                        break;
                    case Language.Thai:
                        inputBox.lbl_title.Text = "กรุณากรอกข้อมูลคำอธิบายเครื่องมือ";
                        inputBox.txt_input.DefaultText = "กรุณากรอกข้อความ";
                        inputBox.btn_confirm.Text = "ตกลง";
                        break;
                }
                inputBox.txt_input.TextStr = FindToolInfoByName(GetJobTree().SelectedNode.Text).ModuleParam.ModuleRemarks;
                inputBox.TopMost = true;
                inputBox.ShowDialog();
                // The answer is read from the static UI_IntputMessage.input after the dialog
                // closes. An empty string leaves ModuleRemarks unchanged, so this dialog cannot
                // clear remarks to empty.
                if (UI_IntputMessage.input != string.Empty)
                {
                    FindToolInfoByName(GetJobTree().SelectedNode.Text).ModuleParam.ModuleRemarks = UI_IntputMessage.input;
                }

            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Module Modification Exception", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("模块修改异常", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("モジュール変更異常", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("ข้อยกเว้นการแก้ไขโมดูล", Color.Red);
                        break;
                }

                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// Moves the selected node one place up among its siblings, then swaps the tool with that
        /// name and its predecessor in L_toolList.
        /// </summary>
        void MoveUp(object sender, EventArgs e)//上移工具
        {
            try
            {
                // Index is the position among siblings, so the first root and the first child of
                // any parent stay where they are.
                if (GetJobTree().SelectedNode.Index == 0) return;
                TreeNode selectedNode = GetJobTree().SelectedNode; //获取选中的节点
                TreeNode prevNode = selectedNode.PrevNode;    //获取选中节点的上一个节点,若没有上一个节点则返回null
                if (prevNode != null)
                {
                    // The node is cloned, the clone is inserted at the previous sibling's index,
                    // and the original is removed. With siblings A, B, C and C selected, B has
                    // index 1. Inserting the clone there gives A, C', B, C, and removing C leaves
                    // A, C', B.
                    TreeNode newNode = (TreeNode)selectedNode.Clone();   //复制一个节点
                    if (selectedNode.Parent == null) //如果是根节点
                    {
                        GetJobTree().Nodes.Insert(prevNode.Index, newNode); //在指定的位置插入指定的 System.Windows.Forms.TreeNode。
                    }
                    else       //如果不是根节点
                    {
                        selectedNode.Parent.Nodes.Insert(prevNode.Index, newNode); //在指定的位置插入指定的 System.Windows.Forms.TreeNode。
                    }
                    selectedNode.Remove(); //移除节点

                    // Selecting the clone matters because the swap below finds the tool through
                    // the selected node's text.
                    GetJobTree().SelectedNode = newNode;   //设置新节点被选中
                }

                ToolBase tempToolInfo;
                // The first tool with that name is swapped with the entry at i - 1. Tree position
                // and list position are not compared, so the list must already follow the tree
                // order. A match at index 0 makes i - 1 out of range, and the catch reports a
                // move-up error.
                for (int i = 0; i < L_toolList.Count; i++)
                {
                    if (L_toolList[i].ModuleParam.ModuleName == GetJobTree().SelectedNode.Text)
                    {
                        tempToolInfo = L_toolList[i];
                        L_toolList[i] = L_toolList[i - 1];
                        L_toolList[i - 1] = tempToolInfo;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Module UP Error", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("模块上移异常", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("モジュール上移異常", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("ข้อยกเว้นการย้ายโมดูลขึ้น", Color.Red);
                        break;
                }

                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// Works the same way as MoveUp in the other direction: the selected node moves one place
        /// down, and its tool is swapped with the next entry in L_toolList.
        /// </summary>
        void MoveDown(object sender, EventArgs e)//下移工具
        {
            try
            {
                // This guard uses the number of root nodes. For child nodes, the null check on
                // NextNode below is what stops a move past the last sibling.
                if (GetJobTree().SelectedNode.Index == GetJobTree().Nodes.Count - 1) return;
                TreeNode selectedNode = GetJobTree().SelectedNode; //获取选中的节点
                TreeNode nextNode = selectedNode.NextNode;    //获取选中节点的下一个节点,若没有下一个节点则返回null
                if (nextNode != null)
                {
                    // The clone goes in after the next sibling, and then the original is removed.
                    // With A, B, C and A selected, B has index 1. The clone is inserted at 2,
                    // giving A, B, A', C, and removing A leaves B, A', C.
                    TreeNode newNode = (TreeNode)selectedNode.Clone();   //复制一个节点
                    if (selectedNode.Parent == null) //如果是根节点
                    {
                        GetJobTree().Nodes.Insert(nextNode.Index + 1, newNode); //在指定的位置插入指定的 System.Windows.Forms.TreeNode。
                    }
                    else       //如果不是根节点
                    {
                        selectedNode.Parent.Nodes.Insert(nextNode.Index + 1, newNode); //在指定的位置插入指定的 System.Windows.Forms.TreeNode。
                    }
                    selectedNode.Remove(); //移除节点

                    GetJobTree().SelectedNode = newNode;   //设置新节点被选中
                }


                ToolBase tempToolInfo;
                // Swaps the first tool with the selected text and the tool at i + 1. If that tool
                // is last in L_toolList, i + 1 is out of range and the catch reports a move-down
                // error.
                for (int i = 0; i < L_toolList.Count; i++)
                {
                    if (L_toolList[i].ModuleParam.ModuleName == GetJobTree().SelectedNode.Text)
                    {
                        tempToolInfo = L_toolList[i];
                        L_toolList[i] = L_toolList[i + 1];
                        L_toolList[i + 1] = tempToolInfo;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Module Down Error", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("模块下移异常", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("モジュール下移異常", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("ข้อยกเว้นการย้ายโมดูลลง", Color.Red);
                        break;
                }

                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// Adds a new tool at the selected node's index. The name comes from the clicked menu
        /// item's Text, and null is passed as the tool instance, while PasteTool and LoadTool pass
        /// an existing ToolBase. If sender is not a ToolStripItem, the as cast gives null and the
        /// Text access throws into the catch.
        /// </summary>
        void InsertTool(object sender, EventArgs e)//插入工具
        {
            try
            {
                UI_Tool.M_instance.AddTool((sender as ToolStripItem).Text, null, GetJobTree(jobName).SelectedNode.Index);
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Import Module Error", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("模块插入异常", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("モジュール挿入異常", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("ข้อยกเว้นการแทรกโมดูล", Color.Red);
                        break;
                }

                Log.SaveError(ex);
            }
        }


        /// <summary>
        /// Cancels collapsing while m_MouseClicks is above one: a count of 2 blocks the collapse,
        /// and a count of 1 allows it. This method only reads m_MouseClicks.
        /// </summary>
        private void tvw_job_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            if (m_MouseClicks > 1)
            {
                e.Cancel = true;
            }
            else
            {
                e.Cancel = false;
            }
        }

        /// <summary>
        /// Expanding follows the same rule, so for a given click count expand and collapse are
        /// either both blocked or both allowed.
        /// </summary>
        private void tvw_job_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (m_MouseClicks > 1)
            {
                e.Cancel = true;
            }
            else
            {
                e.Cancel = false;
            }
        }

        /// <summary>
        /// On mouse-down, selects the node under the pointer, so actions that read SelectedNode
        /// afterwards act on the clicked node. Clicking empty space makes GetNodeAt return null and
        /// keeps the previous selection.
        /// </summary>
        private void tvw_job_SelectOnMouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // While m_ThreadStatus is true, the tree's context menu is removed and the
                // selection is left alone. This method never restores the menu.
                if (m_ThreadStatus)
                {
                    GetJobTree(jobName).ContextMenuStrip = null;
                    return;
                }
                TreeNode node = GetJobTree(jobName).GetNodeAt(e.X, e.Y);
                if (node != null)
                {
                    GetJobTree(jobName).SelectedNode = node;
                }
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Operate Module Error", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("模块操作异常", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("モジュール操作異常", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("ข้อยกเว้นการดำเนินการโมดูล", Color.Red);
                        break;
                }
                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// Saves the selected tool to a .tool file chosen by the user, using BinaryFormatter. The
        /// dialog starts on the desktop with the node text as the file name. Cancelling writes
        /// nothing and reports nothing.
        /// </summary>
        void ExporTool(object sender, EventArgs e)//单个模块 导出
        {
            try
            {
                string desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                string toolName = GetJobTree(jobName).SelectedNode.Text;
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.FileName = toolName;

                switch (Machine.language)
                {
                    case Language.En:
                        sfd.Title = "Please Select The Module Path";
                        sfd.Filter = "Module|*.tool";
                        break;
                    case Language.Cn:
                        sfd.Title = "请选择模块路径";
                        sfd.Filter = "模块文件|*.tool";
                        break;
                    case Language.Jpn:
                        sfd.Title = "モジュールパスを選択してください";
                        sfd.Filter = "モジュールファイル|*.tool";
                        break;
                    case Language.Thai:
                        sfd.Title = "กรุณาเลือกพาธโมดูล";
                        sfd.Filter = "ไฟล์โมดูล|*.tool";
                        break;
                }
                sfd.InitialDirectory = desktopPath;
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    IFormatter formatter = new BinaryFormatter();
                    // FileMode.Create replaces an existing file with the same name. The file is
                    // opened before serialization starts, so a failure while serializing can leave
                    // an empty or partial file, and the catch reports an export error.
                    using (Stream stream = new FileStream(sfd.FileName, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        // The tool is found again by the selected node's text at write time, the
                        // same text that was read into toolName.
                        formatter.Serialize(stream, FindToolInfoByName(GetJobTree(jobName).SelectedNode.Text));
                    }
                    switch (Machine.language)
                    {
                        case Language.En:
                            UI_Out.M_instance.OutputMsg("Export Success", Color.Green);
                            break;
                        case Language.Cn:
                            UI_Out.M_instance.OutputMsg("模块导出成功", Color.Green);
                            break;
                        case Language.Jpn:
                            UI_Out.M_instance.OutputMsg("モジュールエクスポート成功", Color.Green);
                            break;
                        case Language.Thai:
                            UI_Out.M_instance.OutputMsg("การส่งออกโมดูลสำเร็จแล้ว", Color.Green);
                            break;
                    }

                }
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Export Error", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("模块导出异常", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("モジュールエクスポート異常", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("ข้อยกเว้นการส่งออกโมดูล", Color.Red);
                        break;
                }
                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// Reads a ToolBase from a .tool file and adds it at the selected node's index through
        /// UI_Tool.AddTool, using the loaded tool's PluginName.
        /// </summary>
        void LoadTool(object sender, EventArgs e)//加载模块
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.FileName = "";
                // Title, start folder and filter are set only in the four language cases. For any
                // other language the dialog opens with its defaults.
                switch (Machine.language)
                {
                    case Language.En:
                        openFileDialog.Title = "Please select the module path";
                        openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                        openFileDialog.Filter = "Module(*.tool)|*.tool";
                        break;
                    case Language.Cn:
                        openFileDialog.Title = "请选择模块文件";
                        openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                        openFileDialog.Filter = "模块文件(*.tool)|*.tool";
                        break;
                    case Language.Jpn:
                        openFileDialog.Title = "モジュールファイルを選択してください";
                        openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                        openFileDialog.Filter = "モジュールファイル(*.tool)|*.tool";
                        break;
                    case Language.Thai:
                        openFileDialog.Title = "กรุณาเลือกไฟล์โมดูล";
                        openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                        openFileDialog.Filter = "\u200Bไฟล์โมดูล(*.tool)|*.tool";
                        break;
                }
                // The dialog's return value is ignored. A cancel is detected by FileName still
                // holding the empty string set above.
                openFileDialog.ShowDialog();
                if (openFileDialog.FileName == string.Empty)
                {
                    return;
                }
                try
                {
                    // JobFileBinder is set as the formatter's SerializationBinder, so the type
                    // names read from the file are resolved through it during deserialization.
                    IFormatter formatter = new BinaryFormatter { Binder = new JobFileBinder() };
                    ToolBase loadedTool;
                    using (Stream stream = new FileStream(openFileDialog.FileName, FileMode.Open, FileAccess.Read, FileShare.None))
                    {
                        // The cast throws InvalidCastException when the file holds some other
                        // type. That error and any deserialization error reach the outer catch,
                        // which reports an import error.
                        loadedTool = (ToolBase)formatter.Deserialize(stream);
                    }
                    // A null result is reported, and no tool is added.
                    if (loadedTool == null)
                    {
                        switch (Machine.language)
                        {
                            case Language.En:
                                UI_Out.M_instance.OutputMsg("Have not Copy Module", Color.Red);
                                break;
                            case Language.Cn:
                                UI_Out.M_instance.OutputMsg("未复制模块", Color.Red);
                                break;
                            case Language.Jpn:
                                UI_Out.M_instance.OutputMsg("モジュール未コピー", Color.Red);
                                break;
                            case Language.Thai:
                                UI_Out.M_instance.OutputMsg("ไม่ได้คัดลอกโมดูล", Color.Red);
                                break;
                        }
                        return;
                    }
                    UI_Tool.M_instance.AddTool(loadedTool.ModuleParam.PluginName, loadedTool, GetJobTree(jobName).SelectedNode.Index);
                }
                catch
                {
                    // A bare throw keeps the original stack trace, and the outer catch chooses the
                    // message and logs the exception.
                    throw;
                }
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Import Module Error", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("模块导入异常", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("モジュールインポート異常", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("ข้อยกเว้นการนำเข้าโมดูล", Color.Red);
                        break;
                }
                Log.SaveError(ex);
            }       
        }

        /// <summary>
        /// 整个Job流程  导出
        /// </summary>
        public static void ExportJob()
        {
            // Serializes the job selected in UI_Tool's jobView to a .job file with
            // BinaryFormatter. Because the method is static, it reaches all state through
            // Project.Instance, UI_Tool.M_instance and the static Cthread.FindJobByName.
            try
            {
                // The guard only checks that the current engine has at least one job. The selected
                // jobView node is still read afterwards, and with no selection that access throws
                // into the catch.
                if (Project.Instance.curEngine.L_jobList.Count > 0)
                {
                    string desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                    string selectedJobName = UI_Tool.M_instance.jobView.SelectedNode.Text;
                    SaveFileDialog sfd = new SaveFileDialog();
                    sfd.FileName = selectedJobName;
                    switch (Machine.language)
                    {
                        case Language.En:
                            sfd.Title = "Please select the Job path";
                            sfd.Filter = "Job|*.job";
                            break;
                        case Language.Cn:
                            sfd.Title = "请选择流程路径";
                            sfd.Filter = "流程文件|*.job";
                            break;
                        case Language.Jpn:
                            sfd.Title = "プロセスのパスを選択してください";
                            sfd.Filter = "プロセスファイル|*.job";
                            break;
                        case Language.Thai:
                            sfd.Title = "กรุณาเลือกพาธกระบวนการ";
                            sfd.Filter = "ไฟล์กระบวนการ|*.job";
                            break;
                    }
                    sfd.InitialDirectory = desktopPath;
                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        IFormatter formatter = new BinaryFormatter();
                        using (Stream stream = new FileStream(sfd.FileName, FileMode.Create, FileAccess.Write, FileShare.None))
                        {
                            // The job is found by the selected node's text at write time. As in
                            // ExporTool, FileMode.Create overwrites an existing file, and the
                            // success message appears only after the stream has been closed.
                            formatter.Serialize(stream, Cthread.FindJobByName(selectedJobName));
                        }
                        switch (Machine.language)
                        {
                            case Language.En:
                                UI_Out.M_instance.OutputMsg("Export Job Success", Color.Green);
                                break;
                            case Language.Cn:
                                UI_Out.M_instance.OutputMsg("流程导出成功", Color.Green);
                                break;
                            case Language.Jpn:
                                UI_Out.M_instance.OutputMsg("プロセスエクスポート成功", Color.Green);
                                break;
                            case Language.Thai:
                                UI_Out.M_instance.OutputMsg("การส่งออกกระบวนการสำเร็จแล้ว", Color.Green);
                                break;
                        }
                    }
                }
                else
                {
                    switch (Machine.language)
                    {
                        case Language.En:
                            UI_Out.M_instance.OutputMsg("The current schema has not added a process and can not be exported", Color.Red);
                            break;
                        case Language.Cn:
                            UI_Out.M_instance.OutputMsg("当前方案尚未添加流程，不可导出", Color.Red);
                            break;
                        case Language.Jpn:
                            UI_Out.M_instance.OutputMsg("現在のプランにはプロセスが追加されていないため、エクスポートできません", Color.Red);
                            break;
                        case Language.Thai:
                            UI_Out.M_instance.OutputMsg("โครงการปัจจุบันยังไม่ได้เพิ่มกระบวนการ จึงไม่สามารถส่งออกได้", Color.Red);
                            break;
                    }

                }
                
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("The Job Export Error", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("流程导出异常", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("プロセスエクスポート異常", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("ข้อยกเว้นการส่งออกกระบวนการ", Color.Red);
                        break;
                }
                Log.SaveError(ex);
            }            
        }
    }
}
