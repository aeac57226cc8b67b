/*
 * Base form for plugin settings windows: the constructor adds a 20-pixel icon at the top left with
 * a title label beside it, and ModuleObjBase carries the tool the window edits.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZenviNo
{
    /// <summary>
    /// 窗口基类：顶部标题栏（图标和标题），插件设置窗口继承此类
    /// </summary>
    public class UI_Base : Form
    {
        public Label lbl_title;
        public PictureBox pictureBox1;

        /// <summary>
        /// 窗口绑定的工具
        /// </summary>
        public ToolBase ModuleObjBase { get; set; }

        public UI_Base()
        {
            pictureBox1 = new PictureBox { Location = new Point(2, 2), Size = new Size(20, 20), SizeMode = PictureBoxSizeMode.StretchImage };
            lbl_title = new Label { Location = new Point(24, 0), Size = new Size(400, 24), TextAlign = ContentAlignment.MiddleLeft };
            Controls.Add(pictureBox1);
            Controls.Add(lbl_title);
        }
    }
}
