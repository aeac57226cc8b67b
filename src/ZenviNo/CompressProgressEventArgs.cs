
namespace ZenviNo
{
    /// <summary>
    /// Same shape as UnZipProgressEventArgs but used for packing; they are separate types, so one
    /// cannot be passed where the other is expected.
    /// </summary>
    public class CompressProgressEventArgs
    {
        /// <summary>
        /// 文件大小
        /// </summary>
        public long Size { get; set; }

        /// <summary>
        /// 当前文件的字节数，与Size值相等
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 压缩包内文件总数
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// 当前文件在压缩包里的path
        /// </summary>
        public string Path { get; set; }
        /// <summary>
        /// 当前文件名
        /// </summary>
        public string Name { get; set; }
    }
}
