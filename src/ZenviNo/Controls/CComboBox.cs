/*
 * Combo box whose TextStr property reads and writes the control's Text unchanged.
 */
using System.Windows.Forms;

namespace ZenviNo.Controls
{
    /// <summary>
    /// 下拉框，TextStr为当前文字
    /// </summary>
    public class CComboBox : ComboBox
    {
        public string TextStr
        {
            get { return Text; }
            set { Text = value; }
        }
    }
}
