using System.Windows.Forms;

namespace ZenviNo
{
    /// <summary>
    /// 插件副窗口基类
    /// </summary>
    public class UI_Basewin : Form
    {
        /// <summary>
        /// 窗口绑定的工具
        /// </summary>
        public ToolBase ModuleObjBase { get; set; }
    }
}
