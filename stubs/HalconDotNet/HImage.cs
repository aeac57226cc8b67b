// Stand-in for HALCON's HalconDotNet.HImage (the vision library cannot be had here).
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace HalconDotNet
{
    /// <summary>
    /// A grey image: width, height and one byte per pixel.
    /// </summary>
    [Serializable]
    public class HImage : IDisposable
    {
        private int width;
        private int height;
        private byte[] data;
        [NonSerialized]
        private GCHandle pinned;

        public HImage()
        {
        }

        public HImage(string fileName)
        {
            ReadImage(fileName);
        }

        /// <summary>
        /// Reads an image file and keeps its grey values (the mean of red, green and blue).
        /// </summary>
        public void ReadImage(string fileName)
        {
            Dispose();
            using (Bitmap bitmap = new Bitmap(fileName))
            {
                width = bitmap.Width;
                height = bitmap.Height;
                data = new byte[width * height];
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        Color c = bitmap.GetPixel(x, y);
                        data[y * width + x] = (byte)((c.R + c.G + c.B) / 3);
                    }
                }
            }
        }

        /// <summary>
        /// Pointer to the first grey byte, rows one after the other; type is "byte".
        /// </summary>
        public IntPtr GetImagePointer1(out string type, out int width, out int height)
        {
            if (data == null) throw new InvalidOperationException("image not initialized");
            if (!pinned.IsAllocated) pinned = GCHandle.Alloc(data, GCHandleType.Pinned);
            type = "byte";
            width = this.width;
            height = this.height;
            return pinned.AddrOfPinnedObject();
        }

        ~HImage()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (pinned.IsAllocated) pinned.Free();
        }
    }
}
