/*
 * Builds and manages the tool tree views for each job, handles in-place renaming of tools, finds a
 * job's debug image window and stops the job's run loop. InportJob creates a TreeView wired to the
 * job's handlers. On the UI thread it then adds a job node, hides the other panels, shows a new
 * panel holding the tree and fills it with one node per tool. The static Jobcontrolpanels list is
 * shared state kept index for index with the job view's nodes, and ReleaseJobControls disposes and
 * empties it. Renames go through EditNodeText, which relies on nodeTextBeforeEdit holding the name
 * from before the edit, and hands empty labels to GiveupRename.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace ZenviNo
{
    public partial class Cthread
    {
        /// <summary>
        /// Compares each dictionary key with the job's debugImageWindow name, looking the job up by
        /// jobName on every pass. A matching window is returned in any case, but it is shown only
        /// when the machine is not running, the vision form is current and the job's RunMode is
        /// None. With no match the shared M_instance window is returned; null comes back only when
        /// an exception is caught.
        /// </summary>
        internal UI_ImageWin GetImageWindowControl()
        {
            try
            {
                foreach (KeyValuePair<string, UI_ImageWin> kvp in UI_ImageWin.D_imageWindow)
                {
                    if (kvp.Key == FindJobByName(jobName).debugImageWindow)
                    {
                        if (Machine.machineRunStatu != MachineRunStatu.Running)
                            if (Machine.curFormMode == FormMode.VisionForm && FindJobByName(jobName).RunMode == RunMode.None)
                                kvp.Value.Show();
                        return kvp.Value;
                    }
                }
                return UI_ImageWin.M_instance;
            }
            catch (Exception ex)
            {
                // Only English and Chinese have a message here; for other languages nothing is
                // printed, but the error is still logged.
                switch (Machine.language)
                {
                case Language.En: UI_Out.M_instance.OutputMsg("Get Window Error", Color.Red); break;
                case Language.Cn: UI_Out.M_instance.OutputMsg("窗体获取异常", Color.Red); break;
                }
                Log.SaveError(ex);
                return null;
            }
        }

        /// <summary>
        /// Clears m_ThreadStatus, resets the loop button's caption and marks the job as
        /// RanToCompletion.
        /// </summary>
        public void Stop()
        {
            m_ThreadStatus = false;
            UI_Job.M_instance.btn_runLoop.Text = "连续运行";
            jobRunStates = JobRunStates.RanToCompletion;
        }

        /// <summary>
        /// Each panel must hold its TreeView as its first control, or the cast throws. The tree is
        /// disposed before its panel, and the list is emptied only after every panel is disposed.
        /// </summary>
        private void ReleaseJobControls()
        {
            foreach (Panel panel in Jobcontrolpanels)
            {
                TreeView tree = (TreeView)panel.Controls[0];
                tree.Dispose();
                panel.Dispose();
            }
            Jobcontrolpanels.Clear();
        }

        internal static void InportJob(Cthread job)
        {
            try
            {
                // The tree is built and wired before the Invoke, and every handler is bound to the
                // job instance passed in, not to the caller.
                TreeView tvw_job = new TreeView();
                tvw_job.Scrollable = true;
                tvw_job.ItemHeight = 26;
                tvw_job.ShowLines = false;
                tvw_job.AllowDrop = true;
                tvw_job.AfterSelect += job.tvw_job_AfterSelect;
                tvw_job.AfterLabelEdit += job.EditNodeText;
                tvw_job.MouseClick += job.TVW_MouseClick;
                tvw_job.MouseDoubleClick += job.TVW_DoubleClick;
                tvw_job.MouseDown += job.tvw_job_MouseDown;
                tvw_job.BeforeCollapse += job.tvw_job_BeforeCollapse;
                tvw_job.BeforeExpand += job.tvw_job_BeforeExpand;
                tvw_job.ItemDrag += job.tvw_job_ItemDrag;
                tvw_job.DragEnter += job.tvw_job_DragEnter;
                tvw_job.DragDrop += job.tvw_job_DragDrop;
                // MouseDown gets two handlers, tvw_job_MouseDown and tvw_job_SelectOnMouseDown, and both
                // run on each press.
                tvw_job.MouseDown += job.tvw_job_SelectOnMouseDown;
                tvw_job.MouseMove += job.tvw_job_MouseMove;
                //直接写死
                tvw_job.Dock = DockStyle.Fill;
                tvw_job.BackColor = Color.FromArgb(242, 242, 242);
                tvw_job.ShowNodeToolTips = true;
                tvw_job.Font = new Font("微软雅黑", 9, FontStyle.Regular, GraphicsUnit.Point, 134);

                // Everything that touches forms runs inside Invoke on UI_Tool's thread, and the
                // caller waits until it finishes.
                UI_Tool.M_instance.Invoke(new MethodInvoker(() =>
                {
                    UI_Tool.M_instance.jobView.Nodes.Add("", job.jobName, 36, 36);
                    UI_Job.M_instance.lbl_jobName.Text = job.jobName;
                    // All existing panels are hidden and undocked, so that only the new job's
                    // panel fills jobpanel.
                    for (int i = 0; i < Jobcontrolpanels.Count; i++)
                    {
                        Jobcontrolpanels[i].Visible = false;
                        Jobcontrolpanels[i].Dock = DockStyle.None;
                    }
                    Panel jobPanel = new Panel();
                    jobPanel.Name = job.jobName;
                    jobPanel.Controls.Add(tvw_job);
                    jobPanel.Dock = DockStyle.Fill;
                    jobPanel.Parent = UI_Job.M_instance.jobpanel;
                    Jobcontrolpanels.Add(jobPanel);
                    // Selects the new node and shows the panel at index Nodes.Count - 1. This
                    // works only while Jobcontrolpanels and jobView's nodes keep the same order
                    // and count: with three jobs already loaded, the new node and the new panel
                    // are both at index 3.
                    UI_Tool.M_instance.jobView.SelectedNode = UI_Tool.M_instance.jobView.Nodes[UI_Tool.M_instance.jobView.Nodes.Count - 1];
                    Jobcontrolpanels[UI_Tool.M_instance.jobView.Nodes.Count - 1].Visible = true;
                    Jobcontrolpanels[UI_Tool.M_instance.jobView.Nodes.Count - 1].Dock = DockStyle.Fill;

                    // Pumps pending messages so that the newly shown panel is processed before the
                    // tool nodes are added.
                    Application.DoEvents();
                    // Adds one node per tool in L_toolList order, labelled with the translated
                    // module name. Tools with IsUse set are drawn black and the others dark gray.
                    for (int i = 0; i < job.L_toolList.Count; i++)
                    {
                        string nodeText = job.L_toolList[i].ModuleParam.ModuleName;
                        nodeText = Machine.TranslationStr(nodeText);
                        TreeNode node = GetJobTree(job.jobName).Nodes.Add(nodeText);
                        if (job.L_toolList[i].ModuleParam.IsUse)
                            node.ForeColor = Color.Black;
                        else
                            node.ForeColor = Color.DarkGray;
                    }
                }));
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                case Language.En: UI_Out.M_instance.OutputMsg("Import Job Error", Color.Red); break;
                case Language.Cn: UI_Out.M_instance.OutputMsg("流程导入异常", Color.Red); break;
                case Language.Jpn: UI_Out.M_instance.OutputMsg("プロセスインポートエラー", Color.Red); break;
                case Language.Thai: UI_Out.M_instance.OutputMsg("นำเข้ากระบวนการผิดพลาด", Color.Red); break;
                }
                Log.SaveError(ex);
            }
        }

        public void EditNodeText(object sender, NodeLabelEditEventArgs e)
        {
            try
            {
                string label = e.Label;
                // An empty or null label means the edit produced no name.
                if (label == "" || label == null)
                {
                    // Returning here leaves the label unchanged; the old text is written back
                    // through the pool thread 20 ms later so the assignment lands after the tree
                    // finishes its own label edit.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(GiveupRename));
                    return;
                }
                // For example, with tools "Blob" and "Match", renaming "Blob" to "Match" hits the
                // second tool. The edit is cancelled, the old text restored, a tip shown and
                // editing restarted on the same node. Renaming "Blob" to "Blob" finds only the
                // tool being renamed, so it passes.
                for (int i = 0; i < L_toolList.Count; i++)
                {
                    // The tool being renamed still carries its old name, so it is skipped here.
                    if (L_toolList[i].ModuleParam.ModuleName == label && L_toolList[i].ModuleParam.ModuleName != nodeTextBeforeEdit)
                    {
                        e.CancelEdit = true;
                        ((TreeView)sender).SelectedNode.Text = nodeTextBeforeEdit;
                        Application.DoEvents();
                        switch (Machine.language)
                        {
                        case Language.En: UI_MessageBox.Instance.MessageBoxShow("\r\nA tool with this name already exists, and the tool name can not be repeated", TipType.Tip); break;
                        case Language.Cn: UI_MessageBox.Instance.MessageBoxShow("\r\n已存在此名称的工具，工具名不可重复", TipType.Tip); break;
                        case Language.Jpn: UI_MessageBox.Instance.MessageBoxShow("\r\nこの名前のツールは既に存在します。ツール名を重複させることはできません", TipType.Tip); break;
                        case Language.Thai: UI_MessageBox.Instance.MessageBoxShow("\r\nมีเครื่องมือชื่อนี้อยู่แล้ว ชื่อเครื่องมือซ้ำกันไม่ได้", TipType.Tip); break;
                        }
                        ((TreeView)sender).SelectedNode.BeginEdit();
                        return;
                    }
                }

                // Renames the tool whose ModuleName equals nodeTextBeforeEdit, then moves
                // nodeTextBeforeEdit to the new label so that it matches the tool's current name
                // for later edits.
                for (int i = 0; i < L_toolList.Count; i++)
                {
                    if (L_toolList[i].ModuleParam.ModuleName == nodeTextBeforeEdit)
                    {
                        L_toolList[i].ModuleParam.ModuleName = label;
                        nodeTextBeforeEdit = label;
                    }
                }
                GetJobTree(jobName).Show();
                // Label editing is switched off again once the new name is stored in the tool.
                GetJobTree(jobName).LabelEdit = false;
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                case Language.En: UI_Out.M_instance.OutputMsg("The tool renames the exception", Color.Red); break;
                case Language.Cn: UI_Out.M_instance.OutputMsg("工具重命名异常", Color.Red); break;
                case Language.Jpn: UI_Out.M_instance.OutputMsg("ツール名変更異常", Color.Red); break;
                case Language.Thai: UI_Out.M_instance.OutputMsg("ข้อยกเว้นการเปลี่ยนชื่อเครื่องมือ", Color.Red); break;
                }
                Log.SaveError(ex);
            }
        }

        void GiveupRename(object state)
        {
            try
            {
                // If the tree has no selected node, the assignment inside Invoke throws, and the
                // exception reaches the catch below.
                Thread.Sleep(20);
                // Runs on a thread-pool thread and sets the node text on the UI thread through
                // Invoke; it depends on the 20 ms delay to come after the edit event has returned.
                UI_Tool.M_instance.Invoke(new MethodInvoker(() => GetJobTree(jobName).SelectedNode.Text = nodeTextBeforeEdit));
            }
            catch (Exception ex)
            {
                switch (Machine.language)
                {
                    case Language.En: UI_Out.M_instance.OutputMsg("Cancels the rename exception", Color.Red); break;
                    case Language.Cn: UI_Out.M_instance.OutputMsg("取消重命名异常", Color.Red); break;
                    case Language.Jpn: UI_Out.M_instance.OutputMsg("名前変更キャンセル異常", Color.Red); break;
                    case Language.Thai: UI_Out.M_instance.OutputMsg("ข้อยกเว้นยกเลิกการเปลี่ยนชื่อ", Color.Red); break;
                }
                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// e.Clicks is 1 for a single press and 2 for the second press of a double click. Each
        /// press overwrites m_MouseClicks with the latest count.
        /// </summary>
        private void tvw_job_MouseDown(object sender, MouseEventArgs e)
        {
            m_MouseClicks = e.Clicks;
        }
    }
}
