/*
 * Saves and restores one shared DevicePriject, which holds a string-keyed dictionary of
 * DeviceMange entries, using BinaryFormatter. SaveDevice picks a file name under
 * Configuration.Systempath\Config\Project\Net from Machine.netcheck and Machine.programtitlenum.
 * It serializes the current Instance into that file, then copies the file into
 * Config\Backup\Project\Net, overwriting any earlier copy. LoadDevice deserializes a given path
 * and installs the result as Instance, so later saves write what was loaded. Most failures are
 * caught, passed to Log.SaveError and shown through UI_Out or UI_MessageBox in the language set by
 * Machine.language.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace ZenviNo
{
    /// <summary>
    /// [Serializable] lets BinaryFormatter write instances. Only instance fields are written, so
    /// the static _instance and locksave never reach the file, and the saved state is the
    /// deviceManges dictionary alone.
    /// </summary>
    [Serializable]
    public class DevicePriject
    {
        /// <summary>
        /// Backing field for the shared object. It stays null until Instance is first read or until
        /// LoadDevice assigns a deserialized object.
        /// </summary>
        private static DevicePriject _instance = null;
        /// <summary>
        /// Lazily created shared object with a public setter. LoadDevice replaces it as a whole, so
        /// code holding an earlier reference keeps the old object and its dictionary. SaveDevice
        /// serializes whatever this returns at the moment of the call.
        /// </summary>
        public static DevicePriject Instance
        {
            get
            {
                // The first read creates an empty object with an empty dictionary, so the getter
                // never returns null.
                if (_instance == null)
                    _instance = new DevicePriject();
                return _instance;
            }
            // Assigning null is accepted; the next read then creates a fresh empty object, not the
            // previously loaded one.
            set { _instance = value; }
        }
        /// <summary>
        /// Static lock shared by every SaveDevice call. It keeps the write and backup copy of one
        /// save from interleaving with another save in this process. The Net directory existence
        /// check runs before the lock is taken.
        /// </summary>
        private static object locksave = new object();

        /// <summary>
        /// Writes the current Instance to the active project's .net file, then mirrors it to the
        /// backup folder. The two top-level branches, for a missing or an existing Net directory,
        /// repeat the same file selection, write and copy steps, so any change to naming, paths or
        /// error reporting must be made in both. Nothing is returned; callers see the outcome only
        /// through UI_Out messages and the error log.
        /// </summary>
        public static void SaveDevice()
        {
            try
            {
                // When the Net folder is absent it is created and the save goes on.
                // CreateDirectory also builds any missing parent folders, so a first save on an
                // empty Systempath creates the whole Config tree.
                if (!Directory.Exists(Configuration.Systempath + "\\Config\\Project\\Net"))
                {
                    try
                    {
                        // If creating the directory throws, the catch at the end of this branch
                        // reports it and nothing is written. Errors from the write itself are
                        // handled by the inner try blocks instead.
                        Directory.CreateDirectory(Configuration.Systempath + "\\Config\\Project\\Net");
                        // 创建文件流
                        lock (locksave)
                        {
                            try
                            {
                                // Serialization and the backup copy both run inside the lock, so
                                // the copy reads the file this save just finished, not one being
                                // rewritten by another SaveDevice call.
                                IFormatter formatter = new BinaryFormatter();

                                Stream stream;
                                // When Machine.netcheck is true, the name comes from one of
                                // ProgramTitle0 to ProgramTitle5, chosen by
                                // Machine.programtitlenum; otherwise it comes from NetTitle. For
                                // example, program3 writes
                                // Systempath\Config\Project\Net\<ProgramTitle3>.net. The backup
                                // copy below repeats this choice and must stay in step with it.
                                if (Machine.netcheck)
                                {
                                    switch (Machine.programtitlenum)
                                    {
                                        case programnum.program0:
                                            // OpenOrCreate does not truncate an existing file, but
                                            // here the Net folder was just created, so no earlier
                                            // file is expected. FileShare.Delete lets other
                                            // handles delete or rename the file while it is open,
                                            // but not read or write it.
                                            stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle0), FileMode.OpenOrCreate, FileAccess.Write, FileShare.Delete);//引用using System.IO;
                                            break;
                                        case programnum.program1:
                                            stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle1), FileMode.OpenOrCreate, FileAccess.Write, FileShare.Delete);//引用using System.IO;
                                            break;
                                        case programnum.program2:
                                            stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle2), FileMode.OpenOrCreate, FileAccess.Write, FileShare.Delete);//引用using System.IO;
                                            break;
                                        case programnum.program3:
                                            stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle3), FileMode.OpenOrCreate, FileAccess.Write, FileShare.Delete);//引用using System.IO;
                                            break;
                                        case programnum.program4:
                                            stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle4), FileMode.OpenOrCreate, FileAccess.Write, FileShare.Delete);//引用using System.IO;
                                            break;
                                        case programnum.program5:
                                            stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle5), FileMode.OpenOrCreate, FileAccess.Write, FileShare.Delete);//引用using System.IO;
                                            break;
                                        // Any programtitlenum value other than program0 to
                                        // program5 falls back to ProgramTitle0.
                                        default:
                                            stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle0), FileMode.OpenOrCreate, FileAccess.Write, FileShare.Delete);//引用using System.IO;
                                            break;
                                    }
                                }
                                else
                                {
                                    // With netcheck false the file is named after NetTitle
                                    // whatever programtitlenum holds.
                                    stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net", Project.Instance.configuration.NetTitle), FileMode.OpenOrCreate, FileAccess.Write, FileShare.Delete);//引用using System.IO;
                                }
                                // The using block closes the stream after serialization, so the
                                // file is flushed before File.Copy reads it. The stream is also
                                // closed when Serialize throws.
                                using (stream)
                                {
                                    // Serializes the object returned by Instance, including the
                                    // deviceManges dictionary and every DeviceMange reachable from
                                    // it. A type in that graph that is not serializable makes this
                                    // throw, and the save-failure handler below takes over.
                                    formatter.Serialize(stream, Instance);
                                }
                                try
                                {
                                    // The backup step has its own try, so a failed copy is
                                    // reported separately and does not undo the save that already
                                    // succeeded. A failure to create the backup folder is only
                                    // reported; File.Copy then throws and is caught below.
                                    if (!Directory.Exists(Configuration.Systempath + "\\Config\\Backup\\Project\\Net"))
                                    {
                                        try
                                        {
                                            Directory.CreateDirectory(Configuration.Systempath + "\\Config\\Backup\\Project\\Net");

                                        }
                                        catch
                                        {
                                            UI_Out.M_instance.Output("创建文件无效", Color.Red);
                                        }
                                    }
                                    // Uses the same name choice as the write, so source and backup
                                    // share one file name, e.g. <ProgramTitle1>.net in both
                                    // folders.
                                    if (Machine.netcheck)
                                    {
                                        switch (Machine.programtitlenum)
                                        {
                                            case programnum.program0:
                                                // The overwrite flag true replaces any earlier
                                                // backup with the same name, so the backup folder
                                                // holds only the latest save for each project name.
                                                File.Copy(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle0), string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle0), true);
                                                break;
                                            case programnum.program1:
                                                File.Copy(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle1), string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle1), true);
                                                break;
                                            case programnum.program2:
                                                File.Copy(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle2), string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle2), true);
                                                break;
                                            case programnum.program3:
                                                File.Copy(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle3), string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle3), true);
                                                break;
                                            case programnum.program4:
                                                File.Copy(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle4), string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle4), true);
                                                break;
                                            case programnum.program5:
                                                File.Copy(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle5), string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle5), true);
                                                break;
                                            // Falls back to ProgramTitle0, matching the default
                                            // used for the write.
                                            default:
                                                File.Copy(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle0), string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle0), true);
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        File.Copy(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net",Project.Instance.configuration.NetTitle), string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Net\\{0}.net", Project.Instance.configuration.NetTitle), true);

                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Copy failures in this branch are logged with the exception,
                                    // and the message shown does not change with Machine.language.
                                    UI_Out.M_instance.Output("设备配置文件拷贝失败", Color.Red);
                                    Log.SaveError(ex);
                                }
                            }
                            catch (Exception ex)
                            {
                                // Save failure: the message follows Machine.language. Only En, Cn,
                                // Jpn and Thai have text, so any other language shows nothing, but
                                // the exception is still logged.
                                switch (Machine.language)
                                {
                                    case Language.En:
                                        UI_Out.M_instance.Output("Failed to save the device configuration", Color.Black);
                                        break;
                                    case Language.Cn:
                                        UI_Out.M_instance.OutputMsg("设备配置保存失败", Color.Black);
                                        break;
                                    case Language.Jpn:
                                        UI_Out.M_instance.Output("デバイス設定の保存に失敗しました", Color.Black);
                                        break;
                                    case Language.Thai:
                                        UI_Out.M_instance.OutputMsg("การบันทึกการตั้งค่าอุปกรณ์ล้มเหลว", Color.Black);
                                        break;
                                }

                                Log.SaveError(ex);
                            }
                        }
                    }
                    catch
                    {
                        // Reached when creating the Net directory fails. This path shows a message
                        // but does not call Log.SaveError, so the exception itself is not
                        // recorded.
                        UI_Out.M_instance.Output("创建文件无效", Color.Red);
                    }
                }
                else
                {
                    // 创建文件流
                    lock (locksave)
                    {

                        // Branch for an existing Net folder: the same steps as above, except that
                        // files are opened with FileMode.Create.
                        try
                        {
                            IFormatter formatter = new BinaryFormatter();
                            Stream stream;

                            if (Machine.netcheck)
                            {
                                switch (Machine.programtitlenum)
                                {
                                    case programnum.program0:
                                        // FileMode.Create truncates an existing file, so a shorter
                                        // new serialization leaves no trailing bytes from the
                                        // previous save.
                                        stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle0), FileMode.Create, FileAccess.Write, FileShare.Delete);//引用using System.IO;
                                        break;
                                    case programnum.program1:
                                        stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle1), FileMode.Create, FileAccess.Write, FileShare.Delete);//引用using System.IO;
                                        break;
                                    case programnum.program2:
                                        stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle2), FileMode.Create, FileAccess.Write, FileShare.Delete);//引用using System.IO;
                                        break;
                                    case programnum.program3:
                                        stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle3), FileMode.Create, FileAccess.Write, FileShare.Delete);//引用using System.IO;
                                        break;
                                    case programnum.program4:
                                        stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle4), FileMode.Create, FileAccess.Write, FileShare.Delete);//引用using System.IO;
                                        break;
                                    case programnum.program5:
                                        stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle5), FileMode.Create, FileAccess.Write, FileShare.Delete);//引用using System.IO;
                                        break;
                                    default:
                                        stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle0), FileMode.Create, FileAccess.Write, FileShare.Delete);//引用using System.IO;
                                        break;
                                }
                            }
                            else
                            {
                                stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net", Project.Instance.configuration.NetTitle), FileMode.Create, FileAccess.Write, FileShare.Delete);//引用using System.IO;
                            }
                            using (stream)
                            {
                                formatter.Serialize(stream, Instance);
                            }
                            try
                            {
                                // The backup folder is created on demand here as well. If that
                                // fails, the copy below throws and the language-specific
                                // copy-failure message is shown.
                                if (!Directory.Exists(Configuration.Systempath + "\\Config\\Backup\\Project\\Net"))
                                {
                                    try
                                    {
                                        Directory.CreateDirectory(Configuration.Systempath + "\\Config\\Backup\\Project\\Net");

                                    }
                                    catch
                                    {
                                        UI_Out.M_instance.Output("创建文件无效", Color.Red);
                                    }
                                }

                                if (Machine.netcheck)
                                {
                                    switch (Machine.programtitlenum)
                                    {
                                        case programnum.program0:
                                            File.Copy(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net",Project.Instance.configuration.ProgramTitle0), string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle0), true);
                                            break;
                                        case programnum.program1:
                                            File.Copy(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle1), string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle1), true);
                                            break;
                                        case programnum.program2:
                                            File.Copy(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle2), string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle2), true);
                                            break;
                                        case programnum.program3:
                                            File.Copy(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle3), string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle3), true);
                                            break;
                                        case programnum.program4:
                                            File.Copy(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle4), string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle4), true);
                                            break;
                                        case programnum.program5:
                                            File.Copy(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle5), string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle5), true);
                                            break;

                                        default:
                                            File.Copy(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle0), string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Net\\{0}.net", Project.Instance.configuration.ProgramTitle0), true);
                                            break;
                                    }
                                }
                                else
                                {
                                    File.Copy(string.Format(Configuration.Systempath + "\\Config\\Project\\Net\\{0}.net", Project.Instance.configuration.NetTitle), string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Net\\{0}.net", Project.Instance.configuration.NetTitle), true);
                                }
                            }
                            catch (Exception ex)
                            {
                                // In this branch the copy-failure text follows Machine.language.
                                // Only the four listed languages show a message; all cases log the
                                // exception.
                                switch (Machine.language)
                                {
                                    case Language.En:
                                        UI_Out.M_instance.Output("Device configuration file copy failed", Color.Red);
                                        break;
                                    case Language.Cn:
                                        UI_Out.M_instance.Output("设备配置文件拷贝失败", Color.Red);
                                        break;
                                    case Language.Jpn:
                                        UI_Out.M_instance.Output("デバイス設定ファイルのコピーに失敗しました", Color.Red);
                                        break;
                                    case Language.Thai:
                                        UI_Out.M_instance.Output("การคัดลอกไฟล์การตั้งค่าอุปกรณ์ล้มเหลว", Color.Red);
                                        break;
                                }

                                Log.SaveError(ex);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Same save-failure reporting as the other branch: black text, with
                            // Output for En and Jpn and OutputMsg for Cn and Thai, followed by
                            // logging.
                            switch (Machine.language)
                            {
                                case Language.En:
                                    UI_Out.M_instance.Output("Failed to save the device configuration", Color.Black);
                                    break;
                                case Language.Cn:
                                    UI_Out.M_instance.OutputMsg("设备配置保存失败", Color.Black);
                                    break;
                                case Language.Jpn:
                                    UI_Out.M_instance.Output("デバイス設定の保存に失敗しました", Color.Black);
                                    break;
                                case Language.Thai:
                                    UI_Out.M_instance.OutputMsg("การบันทึกการตั้งค่าอุปกรณ์ล้มเหลว", Color.Black);
                                    break;
                            }

                            Log.SaveError(ex);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Outermost handler. It catches whatever escapes the branches, such as an
                // exception thrown while an inner catch was reporting an earlier error, and shows
                // a project save message in red.
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Project save exception", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("项目保存异常", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("プロジェクト保存異常", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("การบันทึกโครงการผิดปกติ", Color.Red);
                        break;
                }
                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// Reads a DevicePriject from path, installs it as the shared Instance and returns it. On a
        /// read or format error the previous Instance is kept and returned; if none existed, a
        /// fresh empty one is created and returned. Callers therefore always get a non-null object.
        /// Only if the error reporting itself throws does the outer handler return a new object
        /// that is not stored in Instance.
        /// </summary>
        public static DevicePriject LoadDevice(string path)
        {
            try
            {
                try
                {
                    IFormatter formatter = new BinaryFormatter();
                    // FileShare.None blocks other opens of the file while it is read. A SaveDevice
                    // call on the same path during that time fails to open it and reports a save
                    // error.
                    using (Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.None))
                    {
                        // Instance is replaced only after Deserialize and the cast both succeed. A
                        // missing file, a damaged stream or a file holding another type throws
                        // before the assignment and leaves the old Instance in place.
                        Instance = (DevicePriject)formatter.Deserialize(stream);
                    }
                }
                catch (Exception ex)
                {
                    // The error is logged before the message is shown, so it is recorded even if
                    // the UI call then fails.
                    Log.SaveError(ex);
                    switch (Machine.language)
                    {
                        case Language.En:
                            UI_Out.M_instance.Output("Device serialization failed！", Color.Red);
                            break;
                        case Language.Cn:
                            UI_Out.M_instance.Output("设备序列化失败！", Color.Red);
                            break;
                        case Language.Jpn:
                            UI_Out.M_instance.Output("デバイスのシリアライズに失敗しました！", Color.Red);
                            break;
                        case Language.Thai:
                            UI_Out.M_instance.Output("การแปลงอุปกรณ์เป็นรูปแบบอนุกรมล้มเหลว！", Color.Red);
                            break;
                    }


                }
                // Reached after both a successful read and a handled failure. Because it goes
                // through the Instance getter, the value is never null: a stream holding null is
                // assigned and then replaced by a new object on this read.
                return Instance;
            }
            catch (Exception ex)
            {
                // Reached only when something inside the inner catch throws, because the inner
                // catch takes every exception from opening and reading the file.
                switch (Machine.language)
                {
                    case Language.En:
                        UI_MessageBox.Instance.MessageBoxShow("Device serialization failed", TipType.Error);
                        break;
                    case Language.Cn:
                        UI_MessageBox.Instance.MessageBoxShow("设备序列化失败", TipType.Error);
                        break;
                    case Language.Jpn:
                        UI_MessageBox.Instance.MessageBoxShow("デバイスのシリアライズに失敗しました", TipType.Error);
                        break;
                    case Language.Thai:
                        UI_MessageBox.Instance.MessageBoxShow("การแปลงอุปกรณ์เป็นรูปแบบอนุกรมล้มเหลว", TipType.Error);
                        break;
                }

                Log.SaveError(ex);
                // The new object is returned but not assigned to Instance, so on this path the
                // returned value and Instance differ.
                return new DevicePriject();
            }
        }


        /// <summary>
        /// Runs before BinaryFormatter fills in the fields. Deserialization runs no constructors or
        /// field initializers, so deviceManges would otherwise start out null. The hook sets an
        /// empty dictionary, which the stored dictionary replaces when that field is read from the
        /// stream.
        /// </summary>
        [OnDeserializing]

        internal void OnDeserializingMethod(StreamingContext context)

        {

            // For an object that BinaryFormatter creates, the field is null here. The check leaves
            // an existing dictionary untouched if the method runs on an instance that is already
            // filled.
            if (deviceManges == null)

            {

                deviceManges = new Dictionary<string, DeviceMange>();

            }

        }


        /// <summary>
        /// The only saved state: device entries keyed by string. The field is public and mutable,
        /// so callers change entries directly and must call SaveDevice to keep the changes. Keys
        /// are unique: Add with an existing key throws, while the indexer overwrites the entry.
        /// </summary>
        public Dictionary<string, DeviceMange> deviceManges = new Dictionary<string, DeviceMange>();
    }
}
