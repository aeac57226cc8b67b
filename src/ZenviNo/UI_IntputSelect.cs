/*
 * Collects a name and a number in a dialog and hands them to callers through the two static
 * strings when it closes. OK copies both text boxes into input and inputnum in OnFormClosing. Any
 * other close result empties both, so a caller that finds empty strings after showing the dialog
 * treats it as cancelled. Instance builds a new form only when none exists or the last one was
 * disposed; otherwise the same form comes back with the text it last held.
 */
using System.Drawing;
using System.Windows.Forms;
using ZenviNo.Controls;

namespace ZenviNo
{
    /// <summary>
    /// 名称和编号输入框，取消时input和inputnum为空
    /// </summary>
    public class UI_IntputSelect : Form
    {
        private static UI_IntputSelect _instance;
        public static UI_IntputSelect Instance
        {
            get
            {
                // A disposed form cannot be shown again, so a fresh one replaces it; a form that
                // was only hidden or closed modally is reused as is.
                if (_instance == null || _instance.IsDisposed) _instance = new UI_IntputSelect();
                return _instance;
            }
        }

        /// <summary>
        /// 名称，取消时为空
        /// </summary>
        public static string input = string.Empty;
        /// <summary>
        /// 编号，取消时为空
        /// </summary>
        public static string inputnum = string.Empty;
        public Label lbl_title;
        public Label lbl_name;
        public Label lbl_num;
        public Button btn_confirm;
        public Button btn_cancel;
        public CTextBox txt_input;
        public CTextBox txt_num;

        public UI_IntputSelect()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 150);
            lbl_title = new Label { Location = new Point(12, 10), Size = new Size(336, 20) };
            lbl_name = new Label { Location = new Point(12, 42), Size = new Size(90, 20) };
            txt_input = new CTextBox { Location = new Point(108, 40), Size = new Size(240, 23) };
            lbl_num = new Label { Location = new Point(12, 76), Size = new Size(90, 20) };
            txt_num = new CTextBox { Location = new Point(108, 74), Size = new Size(240, 23) };
            // Each button sets the form's DialogResult when clicked, which closes a modal dialog,
            // and that value picks the branch in OnFormClosing.
            btn_confirm = new Button { Location = new Point(176, 112), Size = new Size(80, 28), Text = "确定", DialogResult = DialogResult.OK };
            btn_cancel = new Button { Location = new Point(268, 112), Size = new Size(80, 28), Text = Machine.language == Language.Cn ? "取消" : "Cancel", DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { lbl_title, lbl_name, txt_input, lbl_num, txt_num, btn_confirm, btn_cancel });
            // Enter triggers confirm and Escape triggers cancel.
            AcceptButton = btn_confirm;
            CancelButton = btn_cancel;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The button has already set DialogResult before closing starts, so reading it here
            // decides whether the typed values are kept.
            bool ok = DialogResult == DialogResult.OK;
            // These are static, so every instance shares them, and they keep their value until the
            // next close overwrites them.
            input = ok ? txt_input.TextStr : string.Empty;
            inputnum = ok ? txt_num.TextStr : string.Empty;
            base.OnFormClosing(e);
        }
    }
}
