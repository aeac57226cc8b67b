/*
 * A user control that pairs a text box with a link button and a clear button. ControlType decides
 * whether the buttons show and whether the box is editable. The link button opens a UI_Link dialog
 * for the chosen DataType, copies its result into the text, selectstr and ModuleID, and then
 * raises LinkChanged. The clear button empties the text and raises LinkClear. Every change of the
 * text, including those two, raises LinkText first.
 */
using ZenviNo;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace VisionCore.Component
{
    /// <summary>
    /// 输入控件
    /// EControlType 输入控件类型
    /// Input 为输入框
    /// Link  为输出框且支持连接
    /// Both  为输入框且支持连接
    /// ChooseDataType  连接数据类型
    /// DefaultText     默认显示值
    /// Text            显示内容
    /// </summary>
    public partial class LinkControls : UserControl
    {
        #region PublicEvent  公共事件
        public event EventHandler LinkChanged;
        public event EventHandler LinkClear;
        public event EventHandler LinkText;
        #endregion
        #region PublicVar 公共变量
        EControlType _ControlType = EControlType.Link;
        /// <summary>
        /// selectstr and ModuleID are written only from an accepted link dialog; clearing leaves
        /// them at their last values.
        /// </summary>
        public string selectstr = string.Empty;
        public int ModuleID = 0;
        #endregion

        public LinkControls()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 连接按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_Link_Click(object sender, EventArgs e)
        {
            UI_Link linkForm = new UI_Link(DataType);
            if (DialogResult.OK == linkForm.ShowDialog(this))
            {
                // Assigning Text here raises LinkText at once, while selectstr and ModuleID still
                // hold the previous link and LinkChanged has not yet fired.
                TextBox.Text = linkForm.ReturnValue;
                selectstr = linkForm.Returntype;
                ModuleID = linkForm.ModuleID;

                if (LinkChanged != null)
                {
                    LinkChanged(this, e);              //触发LinkChanged事件
                }
            }
            // A form shown with ShowDialog is hidden rather than disposed when closed, so it is
            // released here after both OK and cancel.
            linkForm.Dispose();
        }
        [Browsable(true)]
        public DataType DataType
        {
            get;
            set;
        }
        public override string Text
        {
            get
            {
                // Reads are trimmed but writes are stored as given: setting " A1 " reads back as
                // "A1".
                return TextBox.Text.Trim();
            }
            set
            {
                TextBox.Text = value;
            }
        }

        [Browsable(true)]
        public string DefaultText
        {
            get;
            set;
        }
        [Browsable(true)]
        public EControlType ControlType
        {
            get { return _ControlType; }
            set
            {
                // Any value other than these three only updates _ControlType and leaves the
                // buttons and ReadOnly as they were.
                if (value == EControlType.Input)
                {
                    bt_Link.Visible = false;
                    bt_Del.Visible = false;
                    TextBox.ReadOnly = false;
                }
                else if (value == EControlType.Link)
                {
                    bt_Link.Visible = true;
                    bt_Del.Visible = true;
                    TextBox.ReadOnly = true;
                }
                else if (value == EControlType.Both)
                {
                    bt_Link.Visible = true;
                    bt_Del.Visible = true;
                    TextBox.ReadOnly = false;
                }
                _ControlType = value;

            }
        }

        /// <summary>
        /// 取消连接
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void bt_Del_Click(object sender, EventArgs e)
        {
            // If the box was not already empty, this raises LinkText before LinkClear.
            TextBox.Text = "";

            if (LinkClear != null)
            {
                LinkClear(this, e);               //触发LinkClear事件
            }
        }

        /// <summary>
        /// 监听TextBox的输入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            if (LinkText != null)
            {
                LinkText(this, e);
            }
        }
    }
}
