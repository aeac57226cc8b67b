/*
 * Saves one text payload to a fixed file and reads it back, logging any failure to the console
 * instead of throwing.
 */
using System;
using System.IO;


namespace ZenviNo
{
   public static class DataStorage
    {
        /// <summary>
        /// This relative name resolves against the process's current directory, so the file's
        /// location depends on where the program starts.
        /// </summary>
        private static readonly string filePath = "shiftStatistics.json"; // 定义文件路径

        public static void SaveData(string data)
        {
            try
            {
                File.WriteAllText(filePath, data); // 将数据保存到文件
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error saving data to file: {ex.Message}");
            }
        }

        public static string LoadData()
        {
            try
            {
                if (File.Exists(filePath))
                {
                    return File.ReadAllText(filePath); // 从文件读取数据
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error loading data from file: {ex.Message}");
            }
            // A missing file and a failed read both give the caller an empty string.
            return string.Empty; // 如果文件不存在或读取失败，返回空字符串
        }
    }
}
