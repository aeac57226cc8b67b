/*
 * Lets the user pick an earlier tool's output to link to, using a read-only grid bound to a job,
 * module and remarks table. On load it empties the table and asks the job selected in the tool
 * panel's job tree to fill it through SelectTool. An OK close with a current row stores the module
 * name plus the data type in ReturnValue, the type name in Returntype and the job's project ID in
 * ModuleID. Callers read these fields after the dialog closes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ZenviNo
{
    /// <summary>
    /// 连接数据类型
    /// </summary>
    public enum DataType
    {
        图像,
    }

    /// <summary>
    /// 连接对话框：选择本流程中前面工具的输出
    /// </summary>
    public class UI_Link : Form
    {
        private static UI_Link _instance;
        public static UI_Link Instance
        {
            get
            {
                if (_instance == null || _instance.IsDisposed) _instance = new UI_Link();
                return _instance;
            }
        }

        /// <summary>
        /// 可连接的工具：流程、工具、描述
        /// </summary>
        public DataTable table = new DataTable();
        public DataGridView dgv_link;
        public Button btn_confirm;
        public string ReturnValue = string.Empty;
        public string Returntype = string.Empty;
        public int ModuleID;
        private readonly DataType dataType;

        /// <summary>
        /// Instance uses this constructor, so the shared dialog always links images.
        /// </summary>
        public UI_Link() : this(DataType.图像)
        {
        }

        public UI_Link(DataType dataType)
        {
            this.dataType = dataType;
            table.Columns.Add("Job");
            table.Columns.Add("Module");
            table.Columns.Add("Remarks");
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(460, 320);
            // Because the grid is bound to table, rows that SelectTool adds appear without
            // touching the grid. Full-row selection makes CurrentRow the chosen tool.
            dgv_link = new DataGridView { Dock = DockStyle.Fill, DataSource = table, ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
            Text = UI_Main.L("Link", "连接", "リンク", "เชื่อมโยง");
            btn_confirm = new Button { Dock = DockStyle.Bottom, Height = 30, Text = UI_Main.L("Confirm", "确定", "確認", "ตกลง"), DialogResult = DialogResult.OK };
            Controls.Add(dgv_link);
            Controls.Add(btn_confirm);
            AcceptButton = btn_confirm;
        }

        /// <summary>
        /// 打开时列出选中流程中选中工具之前的工具（SelectTool填入Instance的表）；未选流程时为空
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Load points the shared instance at this form, so even a form built with new is the
            // one whose table SelectTool fills.
            _instance = this;
            // Rows from the last opening are cleared first so a reused form shows no stale tools.
            // With no job selected, or an unknown name, the grid stays empty.
            table.Rows.Clear();
            TreeNode jobNode = UI_Tool.M_instance.jobView.SelectedNode;
            Cthread job = jobNode == null ? null : Cthread.FindJobByName(jobNode.Text);
            if (job != null) job.SelectTool();
            base.OnLoad(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // On cancel, or with no current row, ReturnValue, Returntype and ModuleID keep
            // whatever values they had before.
            if (DialogResult == DialogResult.OK && dgv_link.CurrentRow != null)
            {
                DataRowView row = (DataRowView)dgv_link.CurrentRow.DataBoundItem;
                Cthread job = Cthread.FindJobByName(row[0].ToString());
                // Example: a row whose Module is Tool1 gives ReturnValue Tool1.图像 and Returntype
                // 图像.
                ReturnValue = row[1] + "." + dataType;
                Returntype = dataType.ToString();
                // If the row's job name matches no job, ModuleID becomes 0.
                ModuleID = job == null ? 0 : job.ProjectInfo.ProjectID;
            }
            base.OnFormClosing(e);
        }
    }
}
