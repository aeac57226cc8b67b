/*
 * Draws 16×16 placeholder icons on first request and caches them by name, so every property call
 * for a name returns the same shared Bitmap. Each property passes its own name and fill colour to
 * Get, which fills the bitmap and outlines it in dim grey.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Garretor.VisionCore.Properties
{
    /// <summary>
    /// 界面图标：占位图（带边框的色块），按代码中使用的名称
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// Shared by all properties and guarded by the lock in Get, so two first requests for the
        /// same name still create one bitmap; callers get the cached instance, so disposing it
        /// would affect every later user.
        /// </summary>
        private static readonly Dictionary<string, Bitmap> images = new Dictionary<string, Bitmap>();

        /// <summary>
        /// The colour only takes effect on the first call for a name; later calls return the cached
        /// bitmap whatever colour they pass.
        /// </summary>
        private static Bitmap Get(string name, Color color)
        {
            lock (images)
            {
                if (!images.ContainsKey(name))
                {
                    Bitmap bitmap = new Bitmap(16, 16);
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        g.Clear(color);
                        // Width and height 15 make the outline cover pixels 0 through 15, the full
                        // edge of the 16×16 bitmap.
                        g.DrawRectangle(Pens.DimGray, 0, 0, 15, 15);
                    }
                    images[name] = bitmap;
                }
                return images[name];
            }
        }

        public static Bitmap _8创建ROI { get { return Get("_8创建ROI", Color.SteelBlue); } }
        /// <summary>
        /// 开关：开
        /// </summary>
        public static Bitmap 开关_关 { get { return Get("开关_关", Color.LimeGreen); } }
        /// <summary>
        /// 开关：关
        /// </summary>
        public static Bitmap 开关_关__3_ { get { return Get("开关_关__3_", Color.Gray); } }
        public static Bitmap 服务器 { get { return Get("服务器", Color.DarkOrange); } }
        public static Bitmap 客户端 { get { return Get("客户端", Color.MediumPurple); } }
        public static Bitmap 交叉连接_link { get { return Get("交叉连接_link", Color.IndianRed); } }
        public static Bitmap 链接_link_ { get { return Get("链接_link_", Color.SeaGreen); } }
        public static Bitmap 下拉图标 { get { return Get("下拉图标", Color.Silver); } }
    }
}
