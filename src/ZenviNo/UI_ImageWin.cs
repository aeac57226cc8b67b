/*
 * Embeddable image panel that turns a single-channel Halcon image into a 32-bit ARGB bitmap and
 * swaps it into a zooming PictureBox. Once the window has a handle, the swap is marshalled to the
 * UI thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using HalconDotNet;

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

        /// <summary>
        /// 显示灰度图像；可在运行线程中调用
        /// </summary>
        public void ShowImage(HImage image)
        {
            string type;
            int width, height;
            IntPtr pointer = image.GetImagePointer1(out type, out width, out height);
            // One byte per pixel is read from the first channel, width times height in total.
            byte[] grey = new byte[width * height];
            Marshal.Copy(pointer, grey, 0, grey.Length);
            int[] argb = new int[grey.Length];
            // Each grey value g is copied into red, green and blue with full alpha; for example, g
            // = 0x80 gives 0xFF808080. unchecked lets the 0xFF000000 constant become a negative
            // int.
            for (int i = 0; i < grey.Length; i++) argb[i] = unchecked((int)0xFF000000) | grey[i] << 16 | grey[i] << 8 | grey[i];
            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            // 32-bit rows need no padding, so the pixel array is copied to Scan0 in one block.
            Marshal.Copy(argb, 0, data.Scan0, argb.Length);
            bitmap.UnlockBits(data);
            Action show = () =>
            {
                Image old = pictureBox.Image;
                pictureBox.Image = bitmap;
                // The previous bitmap is disposed only after the box points at the new one.
                if (old != null) old.Dispose();
            };
            if (IsHandleCreated) Invoke(show);
            else show();
        }
    }
}
