/*
 * Modal yes/no dialog reused through a singleton: the caller sets lbl_info, shows the dialog and
 * reads Result after it closes. The buttons are relabeled for the current language each time it is
 * shown.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZenviNo
{
    /// <summary>
    /// 确认结果
    /// </summary>
    public enum ConfirmBoxResult
    {
        Yes,
        No,
    }

    /// <summary>
    /// 确认框
    /// </summary>
    public class UI_ConfirmBox : Form
    {
        private static UI_ConfirmBox _instance;
        public static UI_ConfirmBox Instance
        {
            get
            {
                // ShowDialog hides rather than disposes the form on close, so the same instance is
                // normally reused.
                if (_instance == null || _instance.IsDisposed) _instance = new UI_ConfirmBox();
                return _instance;
            }
        }

        public Label lbl_info;
        public Button btn_yes;
        public Button btn_no;
        /// <summary>
        /// Result starts as No and is overwritten on every close.
        /// </summary>
        public ConfirmBoxResult Result = ConfirmBoxResult.No;

        public UI_ConfirmBox()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 170);
            lbl_info = new Label { Location = new Point(12, 12), Size = new Size(396, 100) };
            btn_yes = new Button { Location = new Point(236, 128), Size = new Size(80, 28), DialogResult = DialogResult.Yes };
            btn_no = new Button { Location = new Point(328, 128), Size = new Size(80, 28), DialogResult = DialogResult.No };
            Controls.AddRange(new Control[] { lbl_info, btn_yes, btn_no });
            // Enter chooses Yes and Esc chooses No.
            AcceptButton = btn_yes;
            CancelButton = btn_no;
        }

        protected override void OnShown(System.EventArgs e)
        {
            btn_yes.Text = UI_Main.L("Yes", "是", "はい", "ใช่");
            btn_no.Text = UI_Main.L("No", "否", "いいえ", "ไม่");
            base.OnShown(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closing with the title bar button leaves DialogResult as Cancel, which maps to No,
            // the same as Esc.
            Result = DialogResult == DialogResult.Yes ? ConfirmBoxResult.Yes : ConfirmBoxResult.No;
            base.OnFormClosing(e);
        }
    }
}
