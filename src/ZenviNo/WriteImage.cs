/*
 * Dumps a HALCON image's raw pixel bytes to a file with no header, by copying the native pixel
 * buffer into a managed array and then writing that array on a thread-pool task. The HImage
 * overload accepts one- or three-channel images and disposes the caller's image once the write
 * finishes. The HObject overload wraps its input in a new HImage, reads only its first channel,
 * and disposes that wrapper before writing.
 */
using HalconDotNet;
using System;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZenviNo
{
    public class WriteImage
    {
        public async Task WriteImageAsync(HImage image, string filePath)
        {
            byte[] imageData;
            HTuple width, height, typestr;
            IntPtr pointer;
            // Determine the type and size of the image
            int channels = image.CountChannels();
            if (channels == 1)
            {
                pointer = image.GetImagePointer1(out typestr, out width, out height);
                // Create a byte array to hold the image data
                imageData = new byte[width * height];
                System.Runtime.InteropServices.Marshal.Copy(pointer, imageData, 0, imageData.Length);
            }
            else if (channels == 3)
            {
                HTuple[] pointers = new HTuple[3];
                image.GetImagePointer3(out pointers[0], out pointers[1], out pointers[2], out typestr, out width, out height);
                int dataSize = width * height * 3;
                // 创建存储图像数据的数组
                imageData = new byte[dataSize];
                // 将每个通道的数据依次存储到 imageData 数组中
                for (int i = 0; i < 3; i++)
                {
                    pointer = pointers[i].IP;
                    // Channels are stored as whole planes, not interleaved: for 640×480 they start
                    // at offsets 0, 307200 and 614400.
                    System.Runtime.InteropServices.Marshal.Copy(pointer, imageData, i * width * height, width * height);
                }
            }
            else
            {
                // Any other channel count, such as 2 or 4, throws here before a file is created.
                throw new ArgumentException("Unsupported number of image channels.");
            }
            // 使用 Task 进行文件写入操作
            await Task.Run(() =>
            {
                // 将图像数据异步写入文件
                using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None, 4096, true))
                {
                    // FileMode.Create truncates an existing file, and this synchronous write runs
                    // on the pool thread rather than the caller's.
                    fs.Write(imageData, 0, imageData.Length);
                }
            });
            image.Dispose();
        }

        public async Task WriteImageAsync(HObject image, string filePath)
        {
            HImage img = new HImage(image);
            HTuple hv_Width, hv_Height, hv_Pointer, hv_Type;
            // 获取图像的宽度、高度和数据指针
            hv_Pointer = img.GetImagePointer1(out hv_Type, out hv_Width, out hv_Height);
            // Only the first channel is copied, even if the image has more.
            byte[] imageData = new byte[hv_Width * hv_Height];
            System.Runtime.InteropServices.Marshal.Copy((IntPtr)hv_Pointer, imageData, 0, imageData.Length);
            // The pixels are copied, so the image is released before the write, which may throw.
            img.Dispose();

            // 使用 Task 进行文件写入操作
            await Task.Run(() =>
            {
                // 将图像数据异步写入文件
                using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None, 4096, true))
                {
                    fs.Write(imageData, 0, imageData.Length);
                }
            });
        }
    }
}
