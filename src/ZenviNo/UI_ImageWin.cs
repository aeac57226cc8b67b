using System.Collections.Generic;
using System.Windows.Forms;

namespace ZenviNo
{
    /// <summary>
    /// 图像窗口
    /// </summary>
    public class UI_ImageWin : Form
    {
        private static UI_ImageWin _instance;
        public static UI_ImageWin M_instance
        {
            get
            {
                if (_instance == null || _instance.IsDisposed) _instance = new UI_ImageWin();
                return _instance;
            }
        }

        /// <summary>
        /// 调试图像窗口，按名称
        /// </summary>
        public static Dictionary<string, UI_ImageWin> D_imageWindow = new Dictionary<string, UI_ImageWin>();

        public PictureBox pictureBox;

        public UI_ImageWin()
        {
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            pictureBox = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, BackColor = System.Drawing.Color.Black };
            Controls.Add(pictureBox);
        }
    }
}
