/*
 * A shared modal message dialog. MessageBoxShow sets the title, button caption and text colour
 * from the tip type and the current language, then shows the form and returns its result. An Error
 * tip gets a red message and an error title; any other type gets black text and a tip title.
 * Because every call resets these texts, a reused form never keeps the previous message's style.
 */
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
            // The only button closes the modal dialog with OK, while the window's close box gives
            // Cancel.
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
            Text = tipType == TipType.Error ? UI_Main.L("Error", "错误", "エラー", "ข้อผิดพลาด") : UI_Main.L("Tip", "提示", "ヒント", "คำแนะนำ");
            btn_confirm.Text = UI_Main.L("Confirm", "确定", "確認", "ตกลง");
            lbl_info.ForeColor = tipType == TipType.Error ? Color.Red : Color.Black;
            // Trim removes leading and trailing blanks and line breaks, and a null msg throws
            // here.
            lbl_info.Text = msg.Trim();
            // ShowDialog blocks the caller until the user closes the box.
            return ShowDialog();
        }
    }
}
