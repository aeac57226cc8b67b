using System.Drawing;
using System.Windows.Forms;

namespace ZenviNo
{
    /// <summary>
    /// 工具箱和流程列表
    /// </summary>
    public class UI_Tool : Form
    {
        private static UI_Tool _instance;
        public static UI_Tool M_instance
        {
            get
            {
                if (_instance == null || _instance.IsDisposed) _instance = new UI_Tool();
                return _instance;
            }
        }

        /// <summary>
        /// 工具箱，插件加在根节点0下
        /// </summary>
        public TreeView tvw_tools;
        /// <summary>
        /// 流程列表，每个流程一个节点
        /// </summary>
        public TreeView jobView;
        public ImageList imageList;

        public UI_Tool()
        {
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            imageList = new ImageList { ImageSize = new Size(16, 16) };
            // 空白占位图标：36流程，38工具
            for (int i = 0; i < 39; i++) imageList.Images.Add(new Bitmap(16, 16));
            tvw_tools = new TreeView { Dock = DockStyle.Fill, ImageList = imageList, Tag = 1, HideSelection = false };
            jobView = new TreeView { Dock = DockStyle.Fill, ImageList = imageList, HideSelection = false };
            tvw_tools.Nodes.Add("", Machine.language == Language.Cn ? "工具" : "Tools", 38, 38);
            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            split.Panel1.Controls.Add(tvw_tools);
            split.Panel2.Controls.Add(jobView);
            Controls.Add(split);
        }
    }
}
