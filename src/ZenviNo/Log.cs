/*
 * Appends each exception, with a timestamp, to Error.log under the data path; the lock serializes
 * writers from different threads, and any failure while writing is swallowed so logging never
 * throws to the caller.
 */
using System;
using System.IO;

namespace ZenviNo
{
    /// <summary>
    /// 错误日志
    /// </summary>
    public static class Log
    {
        private static readonly object locker = new object();

        /// <summary>
        /// 把异常追加到数据目录下的错误日志
        /// </summary>
        public static void SaveError(Exception ex)
        {
            try
            {
                lock (locker)
                {
                    Directory.CreateDirectory(Configuration.dataPath);
                    File.AppendAllText(Configuration.dataPath + @"\Error.log", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + ex + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
