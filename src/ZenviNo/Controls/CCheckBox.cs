/*
 * Check box that sizes itself to its text and exposes that text again through TextStr, which reads
 * and writes Text directly.
 */
using System.Windows.Forms;

namespace ZenviNo.Controls
{
    /// <summary>
    /// 复选框，TextStr为显示文字
    /// </summary>
    public class CCheckBox : CheckBox
    {
        public CCheckBox()
        {
            AutoSize = true;
        }

        public string TextStr
        {
            get { return Text; }
            set { Text = value; }
        }
    }
}
