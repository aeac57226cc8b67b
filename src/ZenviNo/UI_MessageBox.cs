using System.Drawing;
using System.Windows.Forms;

namespace ZenviNo
{
    /// <summary>
    /// 提示类型
    /// </summary>
    public enum TipType
    {
        Tip,
        Error,
    }

    /// <summary>
    /// 提示框
    /// </summary>
    public class UI_MessageBox : Form
    {
        private static UI_MessageBox _instance;
        public static UI_MessageBox Instance
        {
            get
            {
                if (_instance == null || _instance.IsDisposed) _instance = new UI_MessageBox();
                return _instance;
            }
        }

        public Label lbl_info;
        public Button btn_confirm;

        public UI_MessageBox()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(380, 150);
            lbl_info = new Label { Location = new Point(12, 12), Size = new Size(356, 90) };
            btn_confirm = new Button { Location = new Point(150, 110), Size = new Size(80, 28), DialogResult = DialogResult.OK };
            Controls.Add(lbl_info);
            Controls.Add(btn_confirm);
            AcceptButton = btn_confirm;
        }

        /// <summary>
        /// 显示提示
        /// </summary>
        public DialogResult MessageBoxShow(string msg, TipType tipType)
        {
            switch (Machine.language)
            {
                case Language.En:
                    Text = tipType == TipType.Error ? "Error" : "Tip";
                    btn_confirm.Text = "Confirm";
                    break;
                case Language.Cn:
                    Text = tipType == TipType.Error ? "错误" : "提示";
                    btn_confirm.Text = "确定";
                    break;
                case Language.Jpn:
                    Text = tipType == TipType.Error ? "エラー" : "ヒント";
                    btn_confirm.Text = "確認";
                    break;
                case Language.Thai:
                    Text = tipType == TipType.Error ? "ข้อผิดพลาด" : "คำแนะนำ";
                    btn_confirm.Text = "ตกลง";
                    break;
            }
            lbl_info.ForeColor = tipType == TipType.Error ? Color.Red : Color.Black;
            lbl_info.Text = msg.Trim();
            return ShowDialog();
        }
    }
}
