/*
 * Reads and writes key=value lines in a single [Config] section, reading the whole file on every
 * call and rewriting it whole on every write. The lock serializes calls on one instance only; two
 * instances for the same path don't coordinate. Lines in other sections are ignored when reading
 * and kept as they are when writing.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Tool
{
    /// <summary>
    /// 配置文件读写，键都在[Config]节下
    /// </summary>
    public class Ini
    {
        private const string Section = "Config";
        private readonly string path;
        private readonly object locker = new object();

        public Ini(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// 读取键值，键不存在时返回""
        /// </summary>
        public string IniReadConfig(string key)
        {
            lock (locker)
            {
                List<string> lines = ReadLines();
                int index = FindKey(lines, key);
                // The value is everything after the first '=', trimmed: "Port = 5000" gives
                // "5000". A missing file or key also gives "".
                return index < 0 ? "" : lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
            }
        }

        /// <summary>
        /// 写入键值，文件或目录不存在时创建
        /// </summary>
        public void IniWriteConfig(string key, string value)
        {
            lock (locker)
            {
                List<string> lines = ReadLines();
                int index = FindKey(lines, key);
                if (index >= 0)
                {
                    // The whole line is replaced, so "  Port = 1" becomes "Port=2" with its
                    // spacing removed.
                    lines[index] = key + "=" + value;
                }
                else
                {
                    int start = lines.IndexOf("[" + Section + "]");
                    // Without a [Config] header, one is appended at the end of the file and the
                    // key goes right after it.
                    if (start < 0)
                    {
                        lines.Add("[" + Section + "]");
                        start = lines.Count - 1;
                    }
                    int end = start + 1;
                    while (end < lines.Count && !lines[end].TrimStart().StartsWith("[")) end++;
                    lines.Insert(end, key + "=" + value);
                }
                string dir = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                // Encoding.UTF8 writes a byte-order mark, which ReadAllLines with the same
                // encoding recognizes when reading.
                File.WriteAllLines(path, lines, Encoding.UTF8);
            }
        }

        private List<string> ReadLines()
        {
            return File.Exists(path) ? new List<string>(File.ReadAllLines(path, Encoding.UTF8)) : new List<string>();
        }

        private static int FindKey(List<string> lines, string key)
        {
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("["))
                {
                    // Every header switches the state, so keys from any later [Config] section are
                    // found too; the first match wins.
                    inSection = line == "[" + Section + "]";
                }
                else if (inSection && line.IndexOf('=') > 0 && line.Substring(0, line.IndexOf('=')).Trim() == key)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
