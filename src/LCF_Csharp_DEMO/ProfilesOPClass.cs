/*
 * Lets a user pick an INI profile through a WinForms file dialog, then writes typed values to it
 * and reads them back through the Win32 private-profile functions. SelectProfile returns a path or
 * null, and that path is then passed as fileName to saveConfigToFile, getAllSectionNames and
 * loadConfigFromFile. saveConfigToFile stores each value as its .NET type name, an underscore and
 * its ToString text. loadConfigFromFile splits that text apart again to convert the value back
 * into its type. The chosen path is also kept in a static field shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace LCF_Csharp_DEMO
{
    public class ProfilesOPClass
    {
        /// <summary>
        /// Static, so every instance shares it, and each SelectProfile call overwrites it.
        /// </summary>
        private static string ProfileName;
        [DllImport("kernel32.dll", EntryPoint = "GetModuleFileNameA")]
        private static extern int GetModuleFileName(int rlib, byte[] lptName, int lenName);
        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary")]//通过引入该函数句柄，销毁资源
        private static extern int FreeLibrary(int libHandle);
        /// <summary>
        /// Declared with the A entry point, so strings are marshalled as ANSI, and characters
        /// outside the system code page can't be written as they are.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileStringA")]
        //section:要在哪个节点写入 key:节点中写入的KEY value:key对应的值 path:路径
        private static extern int WritePrivateProfileString(string AppName, string KeyName, string Value, string FileName);
        [DllImport("kernel32")] // 返回0表示失败，非0为成功
        private static extern long GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
        /// <summary>
        /// No CharSet is given, so this binds to the ANSI variant and fills the buffer with
        /// single-byte, null-separated names followed by an extra null.
        /// </summary>
        [DllImport("kernel32.dll")] 
        private static extern int GetPrivateProfileSectionNames(IntPtr lpszReturnBuffer, int nSize, string filePath);

        /// <summary>
        /// open a file dialog to get a profile file
        /// 切换默认路径，编辑profile
        /// </summary>
        public string SelectProfile(bool save, string default_path = "", string filter = "ini files (*.ini)|*.ini|All files(*.*)|*.*", string default_suffix = "ini")
        {
            // CheckFileExists is false, so any typed name is accepted; this lets save mode name a
            // new file, while open mode checks existence itself below.
            OpenFileDialog fileDialog = new OpenFileDialog();
            //bingding dialog and its parameters
            fileDialog.CheckFileExists = false;
            fileDialog.DefaultExt = default_suffix;
            fileDialog.Filter = filter;
            // FilterIndex is one-based, so with the default filter, 2 preselects "All files(*.*)"
            // rather than the ini entry.
            fileDialog.FilterIndex = 2;
            if (default_path != "")
            {
                fileDialog.InitialDirectory = default_path;
            }
            // The dialog result is not checked; on cancel FileName stays empty, so both branches
            // below skip it and null is returned.
            fileDialog.ShowDialog();  /// show file choose dialog

            // Cleared first so that a cancelled or declined choice returns null rather than the
            // path from an earlier call still held in the static field.
            ProfileName = null;
            if (save)
            {
                if (fileDialog.FileName != "")
                {
                    /// if file name is not null and file exists
                    if (File.Exists(fileDialog.FileName))
                    {
                        //enable overwrite message
                        if (MessageBox.Show("是否覆盖文件?", "文件已存在"
                                                , MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                        {
                            // The existing file is deleted at selection time, before anything is
                            // written, so later saves start from an empty file; answering No
                            // returns null and leaves the file intact.
                            File.Delete(fileDialog.FileName); //delie the file and creat a file with the same name
                            ProfileName = fileDialog.FileName;
                        }
                        else
                        {
                            ProfileName = null;
                        }
                    }
                    else//if the file does not exist
                    {
                        ProfileName = fileDialog.FileName;
                    }
                }
            }
            else
            {

                // In open mode the file must already exist; otherwise the user is warned and null
                // is returned.
                if (fileDialog.FileName != "")
                {
                    /// if file name is not null and file exists
                    if (File.Exists(fileDialog.FileName))
                    {
                        ProfileName = fileDialog.FileName;
                    }
                    else//if the file does not exist
                    {

                        MessageBox.Show("The file does not exist", "File"
                                                         , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        ProfileName = null;
                    }
                }
            }
            return ProfileName;
        }

        /// <summary>
        /// Save configuration to profile 
        /// 写入ini文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="section">ini文件中的section</param>
        /// <param name="map">key值，value需要存入的变量</param>
        public void saveConfigToFile(string fileName, string section, Dictionary<string, object> map,bool rawData=false)
        {
            // A null fileName, which is what SelectProfile returns on cancel, makes this a silent
            // no-op.
            if (fileName != null)
            {
                foreach (KeyValuePair<string, object> item in map)
                {
                    {
                        // A null value in map throws a NullReferenceException here, before
                        // anything is written for that key.
                        System.Console.WriteLine(item.Key + ":" + item.Value.GetType().ToString() + "_" + item.Value.ToString());
                        // For example, an int 5 under key "count" is written as
                        // count=System.Int32_5; the Win32 call creates the file and section if
                        // they are missing.
                        WritePrivateProfileString(section, item.Key, item.Value.GetType().ToString() + "_" + item.Value.ToString(), fileName);
                    }
                }
            }
        }

        /// <summary>
        /// 获取所有节点名称,读取ini文件
        /// </summary>
        /// <param name="fileName">ini文件路径</param>
        /// <returns></returns>
        public string[] getAllSectionNames(string fileName)
        {
            List<string> result = new List<string>();
            List<string> keys = new List<string>();
            int MaxBuffer = 32767; //Buffer容量
            // 32767 bytes of unmanaged memory, freed below once the names have been copied out.
            IntPtr pReturnedString = Marshal.AllocCoTaskMem(MaxBuffer); //为申请Buffer
            // The result counts the characters copied, excluding the final null: for sections A
            // and B the buffer is "A\0B\0\0" and 4 is returned.
            int bytesReturned = GetPrivateProfileSectionNames(pReturnedString, MaxBuffer, fileName);
            byte[] buffer = new byte[bytesReturned];
            // Zero, for a missing file or one with no sections, gives an empty array.
            if (bytesReturned != 0)
            {

                Marshal.Copy(pReturnedString, buffer, 0, bytesReturned);
                // Continuing the example, the 4 bytes decode to "A\0B\0"; dropping the last
                // character and splitting on null gives ["A", "B"].
                string names = Encoding.Default.GetString(buffer); //Byte转换string
                //use '/ 0' split
                result.AddRange(names.Substring(0, names.Length - 1).Split('\0'));
            }
            Marshal.FreeCoTaskMem(pReturnedString); //释放申请的Buffer
            return result.ToArray();
        }

        /// <summary>
        /// Retrieve profile to configuration item
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="section"></param>
        /// <param name="map"></param>
        /// <returns></returns>
        public bool loadConfigFromFile(string fileName, string section, ref Dictionary<string, object> map)
        {
            // A null fileName returns true and leaves map untouched.
            if (fileName != null)
            {
                StringBuilder value;
                // Only keys already present in map are read; the keys are copied first because
                // assigning map[key] while enumerating map.Keys can invalidate the enumerator.
                foreach (string key in map.Keys.ToArray())
                {
                    value = new StringBuilder(32767);
                    // A missing key yields "0", which matches no case below, so that entry keeps
                    // its current value.
                    GetPrivateProfileString(section, key, "0", value, 32767, fileName);
                    try
                    {
                        // A limit of 2 keeps later underscores in the value: "System.String_a_b"
                        // gives ["System.String", "a_b"].
                        string[] typeAndValue = value.ToString().Split(new char[] { '_' }, 2);

                        // Type names not listed, such as System.Single or System.Decimal, fall
                        // through and leave the entry unchanged; a listed type name with no
                        // underscore throws when index 1 is read.
                        switch (typeAndValue[0])
                        {
                            case "System.Int16": map[key] = Convert.ToInt16(typeAndValue[1]); break;
                            case "System.Int32": map[key] = Convert.ToInt32(typeAndValue[1]); break;
                            case "System.Int64": map[key] = Convert.ToInt64(typeAndValue[1]); break;
                            case "System.UInt16": map[key] = Convert.ToUInt16(typeAndValue[1]); break;
                            case "System.UInt32": map[key] = Convert.ToUInt32(typeAndValue[1]); break;
                            case "System.UInt64": map[key] = Convert.ToUInt64(typeAndValue[1]); break;
                            case "System.Byte": map[key] = Convert.ToByte(typeAndValue[1]); break;
                            // ToString on save and Convert here both use the current culture, so a
                            // file saved under one decimal separator may fail to parse under
                            // another.
                            case "System.Double": map[key] = Convert.ToDouble(typeAndValue[1]); break;
                            case "System.Boolean": map[key] = Convert.ToBoolean(typeAndValue[1]); break;
                            case "System.String": map[key] = Convert.ToString(typeAndValue[1]); break;
                        }
                    }
                    catch (Exception e)
                    {
                        // The first failed conversion stops the load: entries read before it keep
                        // their new values, and later ones keep their old values.
                        System.Console.WriteLine(e.Message);
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
