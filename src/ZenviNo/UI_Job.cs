/*
 * A borderless child panel that shows the current job's name, with run-once and continuous-run
 * buttons above a fill panel for job content. Run once passes straight to Cthread.RunCurJob.
 * Continuous run looks up the job named by the node selected in the tool panel's job tree,
 * switches it to cycle mode and starts it. The continuous-run button also acts as the stop button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenviNo
{
    /// <summary>
    /// 流程面板：当前流程名、运行按钮、流程工具树
    /// </summary>
    public class UI_Job : Form
    {
        private static UI_Job _instance;
        public static UI_Job M_instance
        {
            get
            {
                if (_instance == null || _instance.IsDisposed) _instance = new UI_Job();
                return _instance;
            }
        }

        public Label lbl_jobName;
        public Button btn_runOnce;
        public Button btn_runLoop;
        /// <summary>
        /// 承载各流程的面板
        /// </summary>
        public Panel jobpanel;
        /// <summary>
        /// 鼠标悬停的工具节点
        /// </summary>
        public TreeNode lastHoveredNode;
        private readonly ToolTip toolTip = new ToolTip();

        public UI_Job()
        {
            // TopLevel false lets the main window embed this form as an ordinary child control.
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            Panel top = new Panel { Dock = DockStyle.Top, Height = 30 };
            lbl_jobName = new Label { Location = new Point(4, 6), Size = new Size(160, 20) };
            btn_runOnce = new Button { Location = new Point(170, 2), Size = new Size(80, 26), Text = UI_Main.L("Run Once", "单次运行", "単発実行", "รันครั้งเดียว") };
            btn_runLoop = new Button { Location = new Point(255, 2), Size = new Size(80, 26), Text = "连续运行" };
            top.Controls.AddRange(new Control[] { lbl_jobName, btn_runOnce, btn_runLoop });
            jobpanel = new Panel { Dock = DockStyle.Fill };
            // The fill panel is added before the top strip. WinForms docks controls in reverse
            // collection order, so the 30-pixel top strip is placed first and the panel fills what
            // remains.
            Controls.Add(jobpanel);
            Controls.Add(top);
            btn_runOnce.Click += (s, e) => Cthread.RunCurJob();
            btn_runLoop.Click += btn_runLoop_Click;
        }

        /// <summary>
        /// 连续运行选中的流程；运行中按钮为"停止"，停止运行中的流程
        /// </summary>
        internal void btn_runLoop_Click(object sender, EventArgs e)
        {
            // The caption is the running flag. While it reads 停止, a click stops every job of the
            // current engine whose thread status is set and starts nothing.
            if (btn_runLoop.Text == "停止")
            {
                foreach (Cthread running in Project.Instance.curEngine.L_jobList)
                    if (running.m_ThreadStatus) running.Stop();
                return;
            }
            // If no job is selected, or the selected name matches no job, the click does nothing
            // and the caption stays as it is.
            if (UI_Tool.M_instance.jobView.SelectedNode == null) return;
            Cthread job = Cthread.FindJobByName(UI_Tool.M_instance.jobView.SelectedNode.Text);
            if (job == null) return;
            // RunCycle is set before Start, so the job is already in cycle mode when it begins.
            job.RunMode = RunMode.RunCycle;
            btn_runLoop.Text = "停止";
            job.Start();
        }
    
        /// <summary>
        /// 工具节点的悬停提示
        /// </summary>
        public ToolTip Tooltip()
        {
            return toolTip;
        }
    }
}
