/*
 * Modal single-line input dialog reused through a singleton. The caller sets the title, button
 * text and password mode, clears the text, calls ShowDialog, then reads the static input field.
 * That field holds the entry on Confirm and an empty string otherwise.
 */
using System.Drawing;
using System.Windows.Forms;
using ZenviNo.Controls;

namespace ZenviNo
{
    /// <summary>
    /// 单行输入框，取消时input为空
    /// </summary>
    public class UI_IntputMessage : Form
    {
        private static UI_IntputMessage _instance;
        public static UI_IntputMessage Instance
        {
            get
            {
                if (_instance == null || _instance.IsDisposed) _instance = new UI_IntputMessage();
                return _instance;
            }
        }

        /// <summary>
        /// 输入内容，取消时为空
        /// </summary>
        public static string input = string.Empty;
        /// <summary>
        /// 密码输入
        /// </summary>
        public bool passwordChar;
        public Label lbl_title;
        public Button btn_confirm;
        public Button btn_cancel;
        public CTextBox txt_input;

        public UI_IntputMessage()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 120);
            lbl_title = new Label { Location = new Point(12, 10), Size = new Size(336, 20) };
            txt_input = new CTextBox { Location = new Point(12, 40), Size = new Size(336, 23) };
            btn_confirm = new Button { Location = new Point(176, 80), Size = new Size(80, 28), Text = "确定", DialogResult = DialogResult.OK };
            // The Cancel caption is chosen once, when the form is built: Chinese for Language.Cn
            // and English otherwise. The Confirm caption defaults to Chinese, and CreateScheme
            // overwrites it.
            btn_cancel = new Button { Location = new Point(268, 80), Size = new Size(80, 28), Text = Machine.language == Language.Cn ? "取消" : "Cancel", DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { lbl_title, txt_input, btn_confirm, btn_cancel });
            AcceptButton = btn_confirm;
            CancelButton = btn_cancel;
        }

        protected override void OnShown(System.EventArgs e)
        {
            // This is applied on each show, so passwordChar must be set before ShowDialog; '\0'
            // turns masking off.
            txt_input.PasswordChar = passwordChar ? '*' : '\0';
            base.OnShown(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closing by Esc, Cancel or the title bar gives an empty input, so callers cannot tell
            // it from an empty Confirm.
            input = DialogResult == DialogResult.OK ? txt_input.TextStr : string.Empty;
            base.OnFormClosing(e);
        }
    }
}
