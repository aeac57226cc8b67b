/*
 * Creates, deletes and looks up jobs in the current engine, and keeps three collections in step:
 * the engine's L_jobList, the node list of the shared jobView tree, and the static
 * Jobcontrolpanels list. In jobView and Jobcontrolpanels, one job's node and panel sit at the same
 * index, and each panel is named after its job. CreateAOIJob appends to all three. DeleteJob and
 * DelectALLjob remove a job from the engine list through RemoveJobByName, then remove the node and
 * panel at the matching index and move the selection to a neighbour. GetJobTree finds a job's own
 * TreeView through its panel name, and the instance handlers wired to that tree react to selection
 * and dragging.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Extensions.Logging;

namespace ZenviNo
{
    public partial class Cthread
    {
        /// <summary>
        /// 创建新流程
        /// </summary>
        public static void CreateAOIJob()
        {
            // Asks for a unique job name and numeric ID, adds a Cthread for it to the current
            // engine, and builds its TreeView inside a new panel. It then makes that job the
            // selected one in jobView and adds a first tool to it.
            try
            {
                // With no scheme in the project, a tip is shown and scheme creation runs instead.
                // This call then returns without creating a job, so job creation has to be started
                // again afterwards.
                if (Project.Instance.L_engineList.Count==0)
                {

                    // Every message switch in this file covers these four languages only and has
                    // no default, so any other language value shows no text.
                    switch (Machine.language)
                    {
                        case Language.En:
                            UI_MessageBox.Instance.MessageBoxShow(("\r\nNo schema is created for the current project. Create the schema first"), TipType.Tip);
                            break;
                        case Language.Cn:
                            UI_MessageBox.Instance.MessageBoxShow(("\r\n当前项目未创建任何方案，请先创建方案"), TipType.Tip);
                            break;
                        case Language.Jpn:
                            UI_MessageBox.Instance.MessageBoxShow(("\r\n現在のプロジェクトにはまだプランが作成されていません。まずプランを作成してください"), TipType.Tip);
                            break;
                        case Language.Thai:
                            UI_MessageBox.Instance.MessageBoxShow(("\r\nไม่มีโครงการใดถูกสร้างในโปรแกรมปัจจุบัน โปรดสร้างโครงการก่อน"), TipType.Tip);
                            break;
                    }
                    Solution.CreateScheme();
                    return;
                }

                String jobName;                
                String jobNum;
                int jobID;
                // Repeats the input dialog until name and number pass every check. Each failed
                // check shows a tip and leads to the next pass, while an empty answer leaves the
                // method.
                while (true)
                {
                    switch (Machine.language)
                    {
                        case Language.En:
                            UI_IntputSelect.Instance.lbl_title.Text = "Please Input New Job Name";
                            UI_IntputSelect.Instance.btn_confirm.Text = "Confirm";
                            UI_IntputSelect.Instance.txt_input.DefaultText = "Please Input New Job Name";
                            UI_IntputSelect.Instance.lbl_name.Text = "Job Name";
                            UI_IntputSelect.Instance.lbl_num.Text = "Job ID";
                            break;
                        case Language.Cn:
                            UI_IntputSelect.Instance.lbl_title.Text = "请输入新流程名";
                            UI_IntputSelect.Instance.btn_confirm.Text = "确定";
                            UI_IntputSelect.Instance.txt_input.DefaultText = "请输入新流程名";
                            UI_IntputSelect.Instance.lbl_name.Text = "流程名称";
                            UI_IntputSelect.Instance.lbl_num.Text = "流程编号";
                            break;
                        case Language.Jpn:
                            UI_IntputSelect.Instance.lbl_title.Text = "新しいプロセス名を入力してください";
                            UI_IntputSelect.Instance.btn_confirm.Text = "確認";
                            UI_IntputSelect.Instance.txt_input.DefaultText = "新しいプロセス名を入力してください";
                            UI_IntputSelect.Instance.lbl_name.Text = "プロセス名";
                            UI_IntputSelect.Instance.lbl_num.Text = "プロセスID";
                            break;
                        case Language.Thai:
                            UI_IntputSelect.Instance.lbl_title.Text = "กรุณาใส่ชื่อกระบวนการใหม่";
                            UI_IntputSelect.Instance.btn_confirm.Text = "ตกลง";
                            UI_IntputSelect.Instance.txt_input.DefaultText = "กรุณาใส่ชื่อกระบวนการใหม่";
                            UI_IntputSelect.Instance.lbl_name.Text = "ชื่อกระบวนการ";
                            UI_IntputSelect.Instance.lbl_num.Text = "หมายเลขกระบวนการ";
                            break;
                    }
                    // Clears the name field so each pass opens the dialog without the previous
                    // attempt's text.
                    UI_IntputSelect.Instance.txt_input.TextStr = "";
                    UI_IntputSelect.Instance.ShowDialog();
                    // The dialog hands back its results through the static fields input and
                    // inputnum, which are read right after ShowDialog returns.
                    jobName = UI_IntputSelect.input;
                    jobNum = UI_IntputSelect.inputnum;
                    // An empty name or empty number ends the method with nothing created and no
                    // message.
                    if (jobName == string.Empty || jobNum == string.Empty) return;
                    // A number that is not an integer, or is outside the Int32 range, shows the
                    // dialog again.
                    if (!int.TryParse(jobNum, out jobID)) continue;//ID
                    // Checks run in a fixed order: duplicate name, then duplicate ID, then a
                    // backslash in the name. Only the first failing check is reported on each
                    // pass.
                    if (CheckJobExist(jobName))
                    {
                        switch (Machine.language)
                        {
                            case Language.En:
                                UI_MessageBox.Instance.MessageBoxShow(("\r\n A process with this name already exists. The process name can not be repeated. Please re-enter it"), TipType.Tip);
                                break;
                            case Language.Cn:
                                UI_MessageBox.Instance.MessageBoxShow(("\r\n已存在此名称的流程，流程名不可重复，请重新输入"), TipType.Tip);
                                break;
                            case Language.Jpn:
                                UI_MessageBox.Instance.MessageBoxShow(("\r\nこの名前のプロセスは既に存在します。重複しない名前を入力してください"), TipType.Tip);
                                break;
                            case Language.Thai:
                                UI_MessageBox.Instance.MessageBoxShow(("\r\nมีกระบวนการชื่อนี้อยู่แล้ว ชื่อกระบวนการซ้ำกันไม่ได้ กรุณากรอกใหม่"), TipType.Tip);
                                break;
                        }
                    }
                    else if (CheckJobid(jobID))
                    {
                        switch (Machine.language)
                        {
                            case Language.En:
                                UI_MessageBox.Instance.MessageBoxShow(("\r\n A process with this ID already exists, ID is not repeatable, please re - enter"), TipType.Tip);
                                break;
                            case Language.Cn:
                                UI_MessageBox.Instance.MessageBoxShow(("\r\n已存在此ID的流程，ID不可重复，请重新输入"), TipType.Tip);
                                break;
                            case Language.Jpn:
                                UI_MessageBox.Instance.MessageBoxShow(("\r\nこのIDのプロセスは既に存在します。重複しないIDを入力してください"), TipType.Tip);
                                break;
                            case Language.Thai:
                                UI_MessageBox.Instance.MessageBoxShow(("\r\nมีกระบวนการไอดีนี้อยู่แล้ว ไอดีซ้ำกันไม่ได้ กรุณากรอกใหม่"), TipType.Tip);
                                break;
                        }
                    }
                    else
                    {
                        // Only the backslash character is refused here; every other character in
                        // the name passes this check.
                        if (jobName.Contains("\\"))
                        {
                            switch (Machine.language)
                            {
                                case Language.En:
                                    UI_MessageBox.Instance.MessageBoxShow(("\r\n The process name can not contain such special characters, please re-enter"), TipType.Tip);
                                    break;
                                case Language.Cn:
                                    UI_MessageBox.Instance.MessageBoxShow(("\r\n流程名中不能含有 \\ 等特殊字符 ，请重新输入"), TipType.Tip);
                                    break;
                                case Language.Jpn:
                                    UI_MessageBox.Instance.MessageBoxShow(("\r\nプロセス名に \\ などの特殊文字は使用できません。再入力してください"), TipType.Tip);
                                    break;
                                case Language.Thai:
                                    UI_MessageBox.Instance.MessageBoxShow(("\r\nชื่อกระบวนการไม่สามารถมีตัวอักษรพิเศษ เช่น「\\」ได้ กรุณากรอกใหม่"), TipType.Tip);
                                    break;
                            }
                        }
                        else break;
                    }
                }
                // The accepted name and ID are written to the output area before the job object is
                // built.
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg(string.Format("Create New Job：{0}，Job ID:{1}", jobName, jobID), Color.Black);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg(string.Format("创建了新流程，流程名为：{0}，流程ID为:{1}", jobName, jobID), Color.Black);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg(string.Format("新しいプロセスを作成しました。プロセス名：{0}、プロセスID：{1}", jobName, jobID), Color.Black);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg(string.Format("สร้างกระบวนการใหม่แล้ว ชื่อกระบวนการ: {0}, ไอดีกระบวนการ: {1}", jobName, jobID), Color.Black);
                        break;
                }


                // The name goes both into jobName, which RemoveJobByName, CheckJobExist and
                // GetJobTree lookups compare, and into ProjectInfo.ProjectName, which DelectALLjob
                // reads. Setting both to the same text lets every path find the same job.
                Cthread myJob = new Cthread();
                myJob.jobName = jobName;
                myJob.ProjectInfo.ProjectID = jobID;
                myJob.ProjectInfo.ProjectName = jobName;
                myJob.ShowNode = true;
                // The job is appended to the current engine's list, so it sits at the end of
                // L_jobList, and CreateThread is called only once it is in the list.
                Project.Instance.curEngine.L_jobList.Add(myJob);
                myJob.CreateThread();
                // Mainshow is invoked only when a handler is attached to it.
                Mainshow?.Invoke();
                // Each job gets its own TreeView. Its handlers are bound to this myJob instance,
                // so events from this tree act on that job's fields and tool list.
                TreeView tree = new TreeView();

                tree.Scrollable = true;
                tree.ItemHeight = 26;
                tree.ShowLines = false;
                // AllowDrop lets the tree receive drops, which the DragEnter and DragDrop handlers
                // bound below depend on.
                tree.AllowDrop = true;

                tree.AfterSelect += new TreeViewEventHandler(myJob.tvw_job_AfterSelect);
                tree.AfterLabelEdit += new NodeLabelEditEventHandler(myJob.EditNodeText);
                tree.MouseClick += new MouseEventHandler(myJob.TVW_MouseClick);
                tree.MouseDoubleClick += new MouseEventHandler(myJob.TVW_DoubleClick);
                tree.ItemDrag += new ItemDragEventHandler(myJob.tvw_job_ItemDrag);
                tree.DragEnter += new DragEventHandler(myJob.tvw_job_DragEnter);
                tree.DragDrop += new DragEventHandler(myJob.tvw_job_DragDrop);
                tree.MouseMove += new MouseEventHandler(myJob.tvw_job_MouseMove);
                tree.MouseDown += new MouseEventHandler(myJob.tvw_job_SelectOnMouseDown);
                tree.Dock = DockStyle.Fill;
                tree.Font = new Font("微软雅黑", 9, FontStyle.Regular, GraphicsUnit.Point, 134);
                tree.BackColor = Color.FromArgb(242, 242, 242);
                // Appends this job's node to the shared jobView. Because the panel is appended to
                // Jobcontrolpanels a few lines later, both lists grow by one and keep the job at
                // the same index, which the delete methods rely on.
                UI_Tool.M_instance.jobView.Nodes.Add("",jobName,36,36);
                
                // All existing job panels are hidden and undocked so that only the new panel fills
                // the job area.
                for (int x=0;x< Jobcontrolpanels.Count; x++)
                {
                    Jobcontrolpanels[x].Visible = false;
                    Jobcontrolpanels[x].Dock = DockStyle.None;
                }
                Panel jobcontrolpanel = new Panel();//UI-Job上展示不同流程的
                // The panel's Name is the key by which GetJobTree, DeleteJob and DelectALLjob find
                // this job's panel. The tree is the panel's first control, which GetJobTree reads
                // back as Controls[0].
                jobcontrolpanel.Name = jobName;
                jobcontrolpanel.Controls.Add(tree);
                jobcontrolpanel.Dock = DockStyle.Fill;
                jobcontrolpanel.Parent =UI_Job.M_instance.jobpanel;
                Jobcontrolpanels.Add(jobcontrolpanel);

                // The last node of jobView is the one just added, so selecting it makes the new
                // job current, and the job label copies its text.
                UI_Tool.M_instance.jobView.SelectedNode = UI_Tool.M_instance.jobView.Nodes[UI_Tool.M_instance.jobView.Nodes.Count -1];
                UI_Job.M_instance.lbl_jobName.Text = UI_Tool.M_instance.jobView.SelectedNode.Text;
                // DoEvents lets pending window messages, such as those raised by the selection
                // change, be handled before the first tool is added.
                Application.DoEvents();
                // A first tool, whose name depends on the language, is added through UI_Tool.
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Tool.M_instance.AddTool("Camer");
                        break;
                    case Language.Cn:
                        UI_Tool.M_instance.AddTool("采集图像");
                        break;
                    case Language.Jpn:
                        UI_Tool.M_instance.AddTool("画像を収集する");
                        break;
                    case Language.Thai:
                        UI_Tool.M_instance.AddTool("จับภาพ");
                        break;
                }
                // Selecting the first node needs this tree to hold at least one node at this
                // point. With none, the indexing throws and the catch below reports the failure.
                tree.SelectedNode = tree.Nodes[0];
                tree.ExpandAll();

            }
            catch (Exception ex)
            {
                // Any exception in the steps above is shown in red and passed to Log.SaveError,
                // and the method then returns normally to its caller.
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.Output(("Create Job Fail"), Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.Output(("创建流程失败！"), Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.Output(("プロセス作成に失敗しました！"), Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.Output(("การสร้างกระบวนการล้มเหลว！"), Color.Red);
                        break;
                }
                
                Log.SaveError( ex);
            }
        }
        /// <summary>
        /// 删除所有流程
        /// </summary>
        public static void DelectALLjob()
        {
            // Removes every job of the current engine, one after another, without asking for
            // confirmation. It uses the same node, panel and selection handling as DeleteJob and
            // writes one success message per job.
            try
            {
                // With no job panels the method does nothing, even if the engine's list still
                // holds jobs.
                if (Jobcontrolpanels.Count < 1) return;
                // Walking from the last index down means each removal from L_jobList leaves the
                // indices of the jobs not yet visited unchanged.
                for (int i = Project.Instance.curEngine.L_jobList.Count - 1; i >= 0; i--)
                {
                    // ProjectName is read here while RemoveJobByName compares jobName;
                    // CreateAOIJob sets both to the same text.
                    string myJobName = Project.Instance.curEngine.L_jobList[i].ProjectInfo.ProjectName;
                    RemoveJobByName(myJobName);
                    // Node and panel are removed at the same index x, which relies on jobView
                    // nodes and Jobcontrolpanels being kept in the same order.
                    for (int x = 0; x < Cthread.Jobcontrolpanels.Count; x++)
                    {
                        if (Cthread.Jobcontrolpanels[x].Name == myJobName)
                        {
                            UI_Tool.M_instance.jobView.Nodes.RemoveAt(x);
                            Cthread.Jobcontrolpanels[x].Visible = false;
                            Cthread.Jobcontrolpanels[x].Dispose();
                            Cthread.Jobcontrolpanels.RemoveAt(x);
                            // After the removal, x equal to the new node count means the removed
                            // job was the last one, so the one before it is selected; otherwise
                            // the job that moved up into x is selected. With three jobs, removing
                            // x=2 leaves two and selects index 1, while removing x=0 selects the
                            // new index 0.
                            if (x == UI_Tool.M_instance.jobView.Nodes.Count)
                            {
                                // Once the last node is gone nothing gets selected, and the label
                                // below falls back to the placeholder text.
                                if (UI_Tool.M_instance.jobView.Nodes.Count != 0)
                                {
                                    UI_Tool.M_instance.jobView.SelectedNode = UI_Tool.M_instance.jobView.Nodes[x- 1];
                                    Cthread.Jobcontrolpanels[x -1].Visible = true;
                                }
                            }
                            else
                            {
                                UI_Tool.M_instance.jobView.SelectedNode = UI_Tool.M_instance.jobView.Nodes[x];
                                Cthread.Jobcontrolpanels[x].Visible = true;
                            }
                            if (UI_Tool.M_instance.jobView.SelectedNode != null)
                                UI_Job.M_instance.lbl_jobName.Text = UI_Tool.M_instance.jobView.SelectedNode.Text;
                            else
                                UI_Job.M_instance.lbl_jobName.Text = "- - -";
                            // Only the first panel whose name matches is handled for each job.
                            break;
                        }
                    }

                    // Mainshow runs after every single removal, not once at the end of the loop.
                    Mainshow?.Invoke();
                    switch (Machine.language)
                    {
                        case Language.En:
                            UI_Out.M_instance.OutputMsg(string.Format("Job [{0}] Delect Succeed", myJobName), Color.Black);
                            break;
                        case Language.Cn:
                            UI_Out.M_instance.OutputMsg(string.Format("流程 [{0}] 删除成功", myJobName), Color.Black);
                            break;
                        case Language.Jpn:
                            UI_Out.M_instance.OutputMsg(string.Format("プロセス [{0}] 削除成功", myJobName), Color.Black);
                            break;
                        case Language.Thai:
                            UI_Out.M_instance.OutputMsg(string.Format("ลบกระบวนการ[{0}]สำเร็จแล้ว", myJobName), Color.Black);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the remaining removals, and jobs already removed stay
                // removed.
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Delect Job Fail", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("删除流程失败", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("削除プロセス失敗", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("การลบกระบวนการล้มเหลว", Color.Red);
                        break;
                }
                Log.SaveError( ex);
            }
            
        }
        public static void DeleteJob()
        {
            // Deletes the job selected in jobView only after a Yes in the confirmation box; any
            // other result leaves all three collections unchanged.
            try
            {
                // The text of SelectedNode is read below, so a selected node is required; without
                // one, the exception is caught and reported as a failed deletion.
                if (Jobcontrolpanels.Count < 1) return;
                switch (Machine.language)
                {
                    case Language.En:
                        UI_ConfirmBox.Instance.lbl_info.Text = string.Format("Are You Sure Delect [{0}] ?", UI_Tool.M_instance.jobView.SelectedNode.Text);
                        break;
                    case Language.Cn:
                        UI_ConfirmBox.Instance.lbl_info.Text = string.Format("确定要删除流程 [{0}] 吗？", UI_Tool.M_instance.jobView.SelectedNode.Text);
                        break;
                    case Language.Jpn:
                        UI_ConfirmBox.Instance.lbl_info.Text = string.Format("プロセス[{0}]を削除しますか？", UI_Tool.M_instance.jobView.SelectedNode.Text);
                        break;
                    case Language.Thai:
                        UI_ConfirmBox.Instance.lbl_info.Text = string.Format("ยืนยันที่จะลบกระบวนการ [{0}] ใช่หรือไม่？", UI_Tool.M_instance.jobView.SelectedNode.Text);
                        break;
                 }
                UI_ConfirmBox.Instance.ShowDialog();
                if (UI_ConfirmBox.Instance.Result == ConfirmBoxResult.Yes)
                {
                    // The selected node's text serves as the job name for both the engine list and
                    // the panel lookup.
                    string myJobName = UI_Tool.M_instance.jobView.SelectedNode.Text;
                    RemoveJobByName(myJobName);
                    for (int i = 0; i < Cthread.Jobcontrolpanels.Count; i++)
                    {
                        if (Cthread.Jobcontrolpanels[i].Name == myJobName)
                        {
                            // These log lines record the node count before and after the removal
                            // and the index used, which traces the index-based removal.
                            Solution._logger.LogInformation("节点数量:" + UI_Tool.M_instance.jobView.Nodes.Count);
                            UI_Tool.M_instance.jobView.Nodes.RemoveAt(i);
                            UI_Tool.M_instance.jobView.Refresh();
                            Solution._logger.LogInformation("i:" + i);
                            Solution._logger.LogInformation("节点数量:" + UI_Tool.M_instance.jobView.Nodes.Count);
                            Cthread.Jobcontrolpanels[i].Visible = false;
                            Cthread.Jobcontrolpanels[i].Dispose();
                            Cthread.Jobcontrolpanels.RemoveAt(i);
                            // Same neighbour selection as in DelectALLjob: removing the last of
                            // four jobs (i=3) selects index 2, while removing i=1 selects the job
                            // that moved up to index 1.
                            if (i == UI_Tool.M_instance.jobView.Nodes.Count)
                            {
                                Solution._logger.LogInformation("1i:" + i);
                                if (UI_Tool.M_instance.jobView.Nodes.Count != 0)
                                {
                                    UI_Tool.M_instance.jobView.SelectedNode = UI_Tool.M_instance.jobView.Nodes[i- 1];
                                    Cthread.Jobcontrolpanels[i -1].Visible = true;
                                }
                            }
                            else
                            {
                                Solution._logger.LogInformation("2i:" + i);
                                UI_Tool.M_instance.jobView.SelectedNode = UI_Tool.M_instance.jobView.Nodes[i];
                                Cthread.Jobcontrolpanels[i].Visible = true;
                            }
                            if (UI_Tool.M_instance.jobView.SelectedNode != null)
                                UI_Job.M_instance.lbl_jobName.Text = UI_Tool.M_instance.jobView.SelectedNode.Text;
                            else
                                UI_Job.M_instance.lbl_jobName.Text = "- - -";
                            break;
                        }
                    }

                    // Mainshow and the success message follow any confirmed deletion, even when no
                    // panel matched the name.
                    Mainshow?.Invoke();
                    switch (Machine.language)
                    {
                        case Language.En:
                            UI_Out.M_instance.OutputMsg(string.Format("Delect [{0}] Success", myJobName), Color.Black);
                            break;
                        case Language.Cn:
                            UI_Out.M_instance.OutputMsg(string.Format("流程 [{0}] 删除成功", myJobName), Color.Black);
                            break;
                        case Language.Jpn:
                            UI_Out.M_instance.OutputMsg(string.Format("プロセス [{0}] 削除成功", myJobName), Color.Black);
                            break;
                        case Language.Thai:
                            UI_Out.M_instance.OutputMsg(string.Format("ลบกระบวนการ [{0}] สำเร็จแล้ว", myJobName), Color.Black);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Delect Job Fail", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("删除流程失败", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("削除プロセス失敗", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("การลบกระบวนการล้มเหลว", Color.Red);
                        break;
                }
                Log.SaveError( ex);
            }
        }

        /// <summary>
        /// 按名称移除流程
        /// </summary>
        /// <param name="jobName">要移除的流程名称</param>
        public static void RemoveJobByName(String jobName)
        {
            // Removes the first job whose jobName equals the given name, after dropping the queue
            // entries of its tools; when no job matches, nothing changes.
            try
            {
                for (int i = 0; i < Project.Instance.curEngine.L_jobList.Count; i++)
                {
                    if (Project.Instance.curEngine.L_jobList[i].jobName == jobName)
                    {
                        for (int j = 0; j < Project.Instance.curEngine.L_jobList[i].L_toolList.Count; j++)
                        {
                            // Only tools whose ModuleName contains the fixed marker text have an
                            // entry in s_QueueDic, keyed by job name, a dot and module name; job A
                            // with module X gives the key "A.X".
                            if (Project.Instance.curEngine.L_jobList[i].L_toolList[j].ModuleParam.ModuleName.Contains("数据出队"))
                            {
                                Project.Instance.s_QueueDic.Remove(jobName + "." + Project.Instance.curEngine.L_jobList[i].L_toolList[j].ModuleParam.ModuleName);
                            }
                        }
                        // The queue entries are cleared first, while the job's tool list can still
                        // be reached through index i.
                        Project.Instance.curEngine.L_jobList.RemoveAt(i);
                        // The break stops after the first match, so any later job with the same
                        // name stays in the list.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Remove Job Fail", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("移除流程失败", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("削除プロセス失敗", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("การเอาออกกระบวนการล้มเหลว", Color.Red);
                        break;
                }
                Log.SaveError( ex);
            } 
        }

        public static void RemoveJobByID(int jobID)
        {
            try
            {
                // Matches on ProjectInfo.ProjectID, and the queue key is built from the ID's text
                // instead of the name, so ID 5 with module X gives "5.X".
                for (int i = 0; i < Project.Instance.curEngine.L_jobList.Count; i++)
                {
                    if (Project.Instance.curEngine.L_jobList[i].ProjectInfo.ProjectID == jobID)
                    {
                        {
                            for (int j = 0; j < Project.Instance.curEngine.L_jobList[i].L_toolList.Count; j++)
                            {
                                if (Project.Instance.curEngine.L_jobList[i].L_toolList[j].ModuleParam.ModuleName.Contains("数据出队"))
                                {
                                    Project.Instance.s_QueueDic.Remove(jobID.ToString() + "." + Project.Instance.curEngine.L_jobList[i].L_toolList[j].ModuleParam.ModuleName);
                                }
                            }
                            // There is no break after this removal, so the scan goes on with the
                            // next index.
                            Project.Instance.curEngine.L_jobList.RemoveAt(i);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Delect Job Fail", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("删除流程失败", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("削除プロセス失敗", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("การเอาออกกระบวนการล้มเหลว", Color.Red);
                        break;
                }
                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// 选中流程不同节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void tvw_job_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The selected node's text is stored as nodeTextBeforeEdit and compared with each
            // tool's ModuleName. Tools with that name get IsShow true and set Nodetype, and all
            // others get IsShow false, so only the selected tool's data is shown.
            nodeTextBeforeEdit = GetJobTree(this.jobName).SelectedNode.Text;
            GetJobTree(this.jobName).Update();
            for (int i = 0; i < L_toolList.Count; i++)
            {
                if (L_toolList[i].ModuleParam.ModuleName == nodeTextBeforeEdit)
                {
                    Nodetype = L_toolList[i].ModuleParam.tooltype;
                    L_toolList[i].ModuleParam.IsShow = true;
                    // OutPutMa changes only when m_OutPutMap holds an entry for the name;
                    // otherwise it keeps its previous value.
                    if (m_OutPutMap.ContainsKey(nodeTextBeforeEdit))
                    {
                        OutPutMa = m_OutPutMap[nodeTextBeforeEdit];
                    }
                }
                else
                {
                    L_toolList[i].ModuleParam.IsShow = false;//不显示其他节点的数据
                }
            }

        }
        /// <summary>
        /// 获取流程树
        /// </summary>
        /// <param name="jobName"></param>
        /// <returns></returns>
        public static TreeView GetJobTree(String jobName)
        {
            try
            {
                // Finds the panel named after the job and returns its first control as the tree,
                // which is where CreateAOIJob puts it.
                for (int i = 0; i < Cthread.Jobcontrolpanels.Count; i++)
                {
                    if (Cthread.Jobcontrolpanels[i].Name == jobName)
                    {
                        return (TreeView)Cthread.Jobcontrolpanels[i].Controls[0];
                    }
                }
                // No match returns a new empty TreeView rather than null. That tree belongs to no
                // panel, so changes made to it never appear on screen.
                return new TreeView();
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Failed to get the process tree", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("获取流程树失败", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("プロセスツリーの取得に失敗しました", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("การดึงทรีกระบวนการล้มเหลว", Color.Red);
                        break;
                }
                Log.SaveError( ex);
                // After an exception the same kind of detached, empty tree is returned once the
                // error is logged.
                return new TreeView();
            }
        }
        /// <summary>
        /// 检查是否存在流程
        /// </summary>
        /// <param name="jobName">流程名</param>
        /// <returns></returns>
        internal static Boolean CheckJobExist(String jobName)
        {
            try
            {
                // Compares jobName with each job of the current engine using exact, case-sensitive
                // string equality.
                for (int i = 0; i < Project.Instance.curEngine.L_jobList.Count; i++)
                {
                    if (Project.Instance.curEngine.L_jobList[i].jobName == jobName)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Check Job Name Fail", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("判断流程名失败", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("プロセス名の確認に失敗しました", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("การกำหนดชื่อกระบวนการล้มเหลว", Color.Red);
                        break;
                }
                Log.SaveError(ex);
                // On failure the name counts as taken, so CreateAOIJob shows the duplicate tip and
                // asks again rather than creating the job.
                return true;
            }
        }
        /// <summary>
        /// 检查是否存在此ID的流程
        /// </summary>
        /// <param name="jobid">流程ID</param>
        /// <returns></returns>
        internal static Boolean CheckJobid(int jobid)
        {
            try
            {
                // Compares the ID with ProjectInfo.ProjectID of each job in the current engine.
                for (int i = 0; i < Project.Instance.curEngine.L_jobList.Count; i++)
                {
                    if (Project.Instance.curEngine.L_jobList[i].ProjectInfo.ProjectID == jobid)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Check Job Name Fail", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("判断流程名失败", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("プロセス名の確認に失敗しました", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("การกำหนดชื่อกระบวนการล้มเหลว", Color.Red);
                        break;
                }
                Log.SaveError( ex);
                // As with names, a failed check reports the ID as taken, and the message shown is
                // the one used for the name check.
                return true;
            }
        }

        internal void tvw_job_ItemDrag(object sender, ItemDragEventArgs e)
        {
            try
            {
                // No drag starts when Project.CheckLimit returns false.
                if (!Project.CheckLimit()) return;
                // A drag is refused while the job selected in jobView is in RunCycle mode. Only
                // English and Chinese show a message here; other languages return without one.
                if (FindJobByName(UI_Tool.M_instance.jobView.SelectedNode.Text).RunMode == RunMode.RunCycle)
                {
                    switch (Machine.language)
                    {
                        case Language.En:
                            UI_Out.M_instance.OutputMsg("The program is running and can not operate", Color.Red);
                            break;
                        case Language.Cn:
                            UI_Out.M_instance.OutputMsg("程序在运行，不能操作", Color.Red);
                            break;
                    }
                    return;
                }
                // UI_Tool.m_DragNode is cleared before a drag from this tree starts.
                UI_Tool.m_DragNode = null;
                TreeNode curDragNode = ((TreeView)sender).SelectedNode;        //  得到什么节点被拖放

                if (curDragNode != null)
                {
                    // Nodes at level 1 start a move drag with any mouse button, nodes at other
                    // levels only with the left button; both branches drag e.Item on this job's
                    // tree.
                    if (curDragNode.Level == 1)
                    {
                        GetJobTree(this.jobName).DoDragDrop(e.Item, DragDropEffects.Move);//开始拖拉节点，在拖放过程中，只能作Move拖动操作
                    }
                    else if (e.Button == MouseButtons.Left)
                    {
                        GetJobTree(this.jobName).DoDragDrop(e.Item, DragDropEffects.Move);//开始拖拉节点，在拖放过程中，只能作Move拖动操作
                    }
                }
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Drag The Mouse Error", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("鼠标拖拽异常", Color.Red);
                        break;
                }
                Log.SaveError( ex);
            }
        }

        internal void tvw_job_DragEnter(object sender, DragEventArgs e)
        {
            // Same CheckLimit and RunCycle guards as tvw_job_ItemDrag, followed by the check of
            // what is being dragged in.
            try
            {
                if (!Project.CheckLimit()) return;
                if (FindJobByName(UI_Tool.M_instance.jobView.SelectedNode.Text).RunMode == RunMode.RunCycle)
                {
                    switch (Machine.language)
                    {
                        case Language.En:
                            UI_Out.M_instance.OutputMsg("The program is running and can not operate", Color.Red);
                            break;
                        case Language.Cn:
                            UI_Out.M_instance.OutputMsg("程序在运行，不能操作", Color.Red);
                            break;
                    }
                    return;
                }
                // Only data carrying a TreeNode is accepted, as a move; anything else gets
                // DragDropEffects.None and cannot be dropped on the tree.
                if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode"))
                {	//验证即将拖入控件的数据是“TreeNode”类型数据          
                    e.Effect = DragDropEffects.Move;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Drag the exception with the mouse node error", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("鼠标节点拖拽异常", Color.Red);
                        break;
                }
                // Drag errors are shown only in English or Chinese, but they are always passed to
                // Log.SaveError.
                Log.SaveError( ex);
            }
        }

    }
}
