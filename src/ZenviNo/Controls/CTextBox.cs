/*
 * Text box that shows a grey hint while empty and unfocused; TextStr returns "" while the hint
 * shows, so callers never read the hint as content. Entering the box clears the hint, and leaving
 * it empty brings the hint back. ShowHint saves ForeColor and HideHint restores it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenviNo.Controls
{
    /// <summary>
    /// 文本框：TextStr为内容，DefaultText为内容为空时显示的灰色提示
    /// </summary>
    public class CTextBox : TextBox
    {
        private string defaultText = string.Empty;
        private bool showingHint;
        /// <summary>
        /// Holds the colour from before the hint turned the text grey; ShowHint saves it only when
        /// the hint isn't already showing, so calling it twice doesn't store Gray.
        /// </summary>
        private Color textColor = SystemColors.WindowText;

        public string DefaultText
        {
            get { return defaultText; }
            set
            {
                defaultText = value ?? string.Empty;
                if (showingHint || Text.Length == 0) ShowHint();
            }
        }

        public string TextStr
        {
            get { return showingHint ? string.Empty : Text; }
            set
            {
                // An empty value while focused clears the box instead of showing the hint, so the
                // user doesn't end up typing over hint text.
                if (string.IsNullOrEmpty(value) && !Focused)
                {
                    ShowHint();
                    return;
                }
                HideHint();
                Text = value ?? string.Empty;
            }
        }

        protected override void OnEnter(EventArgs e)
        {
            if (showingHint)
            {
                HideHint();
                Text = string.Empty;
            }
            base.OnEnter(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            if (Text.Length == 0) ShowHint();
        }

        private void ShowHint()
        {
            if (!showingHint) textColor = ForeColor;
            showingHint = true;
            // The hint text is shown unmasked even when the box masks its input.
            UseSystemPasswordChar = false;
            ForeColor = Color.Gray;
            Text = defaultText;
        }

        private void HideHint()
        {
            if (!showingHint) return;
            showingHint = false;
            ForeColor = textColor;
        }
    }
}
