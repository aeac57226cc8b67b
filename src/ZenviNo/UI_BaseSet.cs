/*
 * Borderless settings page with three label-and-input rows, reused through a singleton that is
 * rebuilt once disposed. Label texts stay empty until ChangeLanguage fills them for the current
 * language.
 */
using System.Drawing;
using System.Windows.Forms;
using ZenviNo.Controls;

namespace ZenviNo
{
    /// <summary>
    /// 基本设置页：数据路径、工位名称、数据保存天数
    /// </summary>
    public class UI_BaseSet : Form
    {
        private static UI_BaseSet _instance;
        public static UI_BaseSet Instance
        {
            get
            {
                // A disposed page cannot be shown again, so a fresh one replaces it.
                if (_instance == null || _instance.IsDisposed) _instance = new UI_BaseSet();
                return _instance;
            }
        }

        public CTextBox tbx_dataPath;
        public CTextBox tbx_programTitle;
        public CNumericUpDown nud_dataSaveDays;
        private Label lbl_dataPath;
        private Label lbl_programTitle;
        private Label lbl_dataSaveDays;

        public UI_BaseSet()
        {
            FormBorderStyle = FormBorderStyle.None;
            BackColor = Color.White;
            ClientSize = new Size(600, 380);
            lbl_dataPath = Row(10, tbx_dataPath = new CTextBox { Width = 400 });
            lbl_programTitle = Row(45, tbx_programTitle = new CTextBox { Width = 400 });
            // Rows are 35 pixels apart; the numeric box accepts up to short.MaxValue, which is
            // 32767 days.
            lbl_dataSaveDays = Row(80, nud_dataSaveDays = new CNumericUpDown { Width = 100, Maximum = short.MaxValue });
        }

        /// <summary>
        /// 一行：左侧标签，右侧输入框
        /// </summary>
        private Label Row(int y, Control box)
        {
            // The label sits 3 pixels lower than its input so their text lines up; at 170 wide
            // from x = 10 it ends exactly where the input starts at x = 180.
            Label label = new Label { Location = new Point(10, y + 3), Size = new Size(170, 23) };
            box.Location = new Point(180, y);
            Controls.Add(label);
            Controls.Add(box);
            return label;
        }

        public void ChangeLanguage()
        {
            lbl_dataPath.Text = UI_Main.L("Data path", "数据路径", "データパス", "ที่เก็บข้อมูล");
            lbl_programTitle.Text = UI_Main.L("Station title", "工位名称", "工程名", "ชื่อสถานี");
            lbl_dataSaveDays.Text = UI_Main.L("Days to keep data", "数据保存天数", "データ保存日数", "จำนวนวันที่เก็บข้อมูล");
        }
    }
}
