// Stand-in tool plugin forms: the settings form (choose the image file) and the second window
// (shows the chosen image).
using System;
using System.Drawing;
using System.Windows.Forms;
using ZenviNo;

namespace Plugin.AcqImage
{
    public class AcqImageForm : UI_Base
    {
        public TextBox tbx_path;

        public AcqImageForm()
        {
            ClientSize = new Size(420, 110);
            StartPosition = FormStartPosition.CenterScreen;
            lbl_title.Text = Text = Machine.TranslationStr("采集图像");
            tbx_path = new TextBox { Location = new Point(8, 34), Size = new Size(320, 23) };
            Button browse = new Button { Location = new Point(334, 33), Size = new Size(78, 25), Text = "..." };
            Button ok = new Button { Location = new Point(334, 72), Size = new Size(78, 28), Text = "OK", DialogResult = DialogResult.OK };
            browse.Click += (s, e) =>
            {
                using (OpenFileDialog ofd = new OpenFileDialog { Filter = "Image|*.bmp;*.png;*.jpg;*.jpeg;*.tif;*.tiff|*.*|*.*" })
                {
                    if (ofd.ShowDialog() == DialogResult.OK) tbx_path.Text = ofd.FileName;
                }
            };
            Controls.AddRange(new Control[] { tbx_path, browse, ok });
            AcceptButton = ok;
        }

        protected override void OnShown(EventArgs e)
        {
            tbx_path.Text = ((AcqImageTool)ModuleObjBase).imagePath;
            base.OnShown(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK) ((AcqImageTool)ModuleObjBase).imagePath = tbx_path.Text.Trim();
            base.OnFormClosing(e);
        }
    }

    public class AcqImageWin : UI_Basewin
    {
        protected override void OnShown(EventArgs e)
        {
            string path = ((AcqImageTool)ModuleObjBase).imagePath;
            ClientSize = new Size(480, 360);
            if (System.IO.File.Exists(path))
                Controls.Add(new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, Image = Image.FromFile(path) });
            base.OnShown(e);
        }
    }
}
