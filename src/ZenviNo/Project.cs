/*
 * Holds a serializable set of measurement result fields, a collector of communication output
 * values and a camera configuration that is saved to and loaded from disk.
 * OutputVarclass.controlio walks Project.Instance.configuration.L_communicationItemList in order.
 * For each item it finds the job by name and appends that job's output value, so position i of the
 * returned list matches item i. CamerProject keeps one shared static Instance. SaveCamer writes
 * the whole Instance with BinaryFormatter to a .cam file named from the configuration, then copies
 * that file into a backup folder. LoadCamer reads a .cam file back and replaces Instance with it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using System.Drawing;
using System.IO;

namespace ZenviNo
{
    /// <summary>
    /// Public fields only, with no logic, so any code that fills or reads a Result sets these
    /// values directly. The [Serializable] attribute lets BinaryFormatter write the whole object,
    /// including its lists.
    /// </summary>
    [Serializable]
    public class Result
    {
        /// <summary>
        /// 圆心距
        /// </summary>
        public double circleCenterDist = 0;
        /// <summary>
        /// 镭雕内圆圆心x坐标
        /// </summary>
        public double innerCircleX = 0;

        /// <summary>
        /// 镭雕内圆圆心y坐标
        /// </summary>
        public double innerCircleY = 0;

        /// <summary>
        /// 镭雕内圆半径
        /// </summary>
        public double innerCircleRadius = 0;

        /// <summary>
        /// 镭雕内圆圆度
        /// </summary>
        public double innerCircular = 0;

        /// <summary>
        /// 镭雕外圆圆心x坐标
        /// </summary>
        public double outterCircleX = 0;

        /// <summary>
        /// 镭雕外圆圆心y坐标
        /// </summary>
        public double outterCircleY = 0;

        /// <summary>
        /// 镭雕外圆半径
        /// </summary>
        public double outterCircleRadius = 0;

        /// <summary>
        /// 镭雕外圆圆度
        /// </summary>
        public double outterCircular = 0;
        /// <summary>
        /// 平均map厚度
        /// </summary>
        public double _meanRingWidth = 0;

        /// <summary>
        /// Smallest value of the same ring-width measurement that _meanRingWidth averages. It stays
        /// 0 until some caller assigns it.
        /// </summary>
        public double _minRingWidth = 0;

        /// <summary>
        /// Largest value of that ring-width measurement. It also stays 0 until assigned.
        /// </summary>
        public double _maxRingWidth = 0;

        /// <summary>
        /// Starts empty, not null, so callers can Add or read Count without a null check.
        /// </summary>
        public List<double> _lstRingWidth = new List<double>();

        /// <summary>
        /// The start and end coordinate lists are four separate lists. Nothing in this class ties
        /// their lengths together, so code that pairs them by index must check the counts itself.
        /// </summary>
        public List<double> _lstStartX = new List<double>();
        public List<double> _lstStartY = new List<double>();
        public List<double> _lstEndX = new List<double>();
        public List<double> _lstEndY = new List<double>();
    }

    /// <summary>
    /// 通信-输出项取值类
    /// </summary>
    public class OutputVarclass
    {
        /// <summary>
        /// This list is reused by every controlio call rather than rebuilt. The list a caller got
        /// from an earlier call is the same object, and it is cleared and refilled by the next
        /// call.
        /// </summary>
        private List<object> result = new List<object>();
        /// <summary>
        /// Builds one output value per communication item, in item order. It returns null if any
        /// named job is missing or any exception occurs, so callers must check for null before
        /// indexing. Example: with items for jobs A and B, the result is [A's value, B's value].
        /// </summary>
        public List<object> controlio()
        {

            // The field has an initializer and is private, so this mostly guards against a later
            // assignment to null. It keeps the Clear below from throwing.
            if (result == null) result = new List<object>();

            // Clearing first keeps values from the previous call out of this result, so index i
            // always belongs to item i of this pass.
            result.Clear();
            try
            {
                // Count is read from the live configuration on each pass, so the loop follows
                // whatever list the configuration holds at that moment.
                for (int i = 0; i < Project.Instance.configuration.L_communicationItemList.Count; i++)
                {
                    // Each item gives three strings: the job name to look up, the output type and
                    // the output item id passed on to the job.
                    string jobname = Project.Instance.configuration.L_communicationItemList[i].JobName;  //流程名

                    string outputtype = Project.Instance.configuration.L_communicationItemList[i].Outputtype;  //输出类型


                    string id = Project.Instance.configuration.L_communicationItemList[i].OutputItem;

                    // Looks the job up by its name string. A null result means no job with that
                    // exact name was found.
                    Cthread job = Cthread.FindJobByName(jobname);
                    if (job == null)
                    {

                        // The operator gets a tip naming the missing job, and the whole call
                        // returns null. Values already appended stay in the field until the next
                        // call clears them, but the caller never receives them.
                        UI_MessageBox.Instance.MessageBoxShow($"未找到名为\"{ jobname}\"的流程，请检查", TipType.Tip);
                        return null;
                    }

                    // The job turns the item id and output type into the value. Whatever it
                    // returns, null included, is appended as is, so the list length equals the
                    // item count when the loop finishes.
                    result.Add(job.GeOutPutParamByNamestring(id, outputtype));
                }

                // Returns the field itself, not a copy, so a later controlio call changes what
                // this caller holds.
                return result;


            }

            catch (Exception ex)
            {
                // Any exception, such as one thrown inside the job lookup or the output read, is
                // logged, and null is returned just as for a missing job.
                Log.SaveError(ex);
                return null;
            }



        }
    }





    /// <summary>
    /// A shared camera configuration holding the camera name list and the device list. The whole
    /// object graph is written as binary, so every CamerBase in AcqDeviceList must itself be
    /// serializable for a save to succeed.
    /// </summary>
    [Serializable]
    public class CamerProject 
    {
        /// <summary>
        /// Backing field for the shared instance. It is static, so BinaryFormatter does not write
        /// it, and it is not part of any saved file.
        /// </summary>
        private static CamerProject _instance;
        /// <summary>
        /// Every caller goes through this property. LoadCamer replaces the object through the
        /// setter, so a reference taken before a load still points to the old configuration.
        /// </summary>
        public static CamerProject Instance
        {
            get
            {
                // On the first read, or after Instance was set to null, an empty configuration is
                // created and kept.
                if (_instance == null) _instance = new CamerProject();
                return _instance;
            }
            set
            {
                // Any object can be stored here, null included. After null, the next read creates
                // a fresh empty configuration.
                _instance = value;
            }
        }

        /// <summary>
        /// 保存相机
        /// </summary>
        public static void SaveCamer()
        {
            // Serializes Instance to Systempath\Config\Project\Camer\<title>.cam and then copies
            // it to Systempath\Config\Backup\Project\Camer\<title>.cam. The two branches differ
            // only in whether the camera folder has to be created first and in the FileMode used.
            // Errors are reported in the current Machine.language and logged, never thrown to the
            // caller.
            try
            {
                // This branch runs only when the camera folder does not exist yet, so no .cam file
                // can be in it.
                if (Directory.Exists(Configuration.Systempath + "\\Config\\Project\\Camer") == false)
                {
                    try
                    {
                        // If creating the folder fails, control goes to the catch that reports
                        // "Invalid file creation", and nothing is written or backed up.
                        Directory.CreateDirectory(Configuration.Systempath + "\\Config\\Project\\Camer");
                        // locksave is static, so saves from different threads run one after
                        // another. A second save cannot open the same file while the first is
                        // still writing it.
                        lock (locksave)
                        {
                            try
                            {
                                // BinaryFormatter writes the full object graph of Instance, both
                                // lists and their elements included.
                                IFormatter formatter = new BinaryFormatter();
                                Stream stream;
                                // When Machine.Camercheck is true, the file name comes from the
                                // program title chosen by Machine.programtitlenum; otherwise it
                                // comes from CamerTitle. For example, Camercheck true with
                                // program3 gives
                                // Systempath\Config\Project\Camer\<ProgramTitle3>.cam.
                                if(Machine.Camercheck)
                                {
                                    switch(Machine.programtitlenum)
                                    {
                                        case programnum.program0:
                                            // OpenOrCreate does not truncate an existing file.
                                            // Here the folder was just created, so the file is new
                                            // and the mode acts like Create.
                                            stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle0), FileMode.OpenOrCreate, FileAccess.Write, FileShare.Delete);
                                            break;
                                        case programnum.program1:
                                            stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle1), FileMode.OpenOrCreate, FileAccess.Write, FileShare.Delete);
                                            break;
                                        case programnum.program2:
                                            stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle2), FileMode.OpenOrCreate, FileAccess.Write, FileShare.Delete);
                                            break;
                                        case programnum.program3:
                                            stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle3), FileMode.OpenOrCreate, FileAccess.Write, FileShare.Delete);
                                            break;
                                        case programnum.program4:
                                            stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle4), FileMode.OpenOrCreate, FileAccess.Write, FileShare.Delete);
                                            break;
                                        case programnum.program5:
                                            stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle5), FileMode.OpenOrCreate, FileAccess.Write, FileShare.Delete);
                                            break;
                                        default:
                                            // Any programtitlenum value outside program0 to
                                            // program5 falls back to ProgramTitle0, so such a
                                            // program shares program0's file.
                                            stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle0), FileMode.OpenOrCreate, FileAccess.Write, FileShare.Delete);
                                            break;


                                    }
                                        
                                }
                                else
                                {
                                    // With Camercheck off, every program saves to the single file
                                    // named by CamerTitle.
                                    stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.CamerTitle), FileMode.OpenOrCreate, FileAccess.Write, FileShare.Delete);
                                }
                                


                                // The using block closes the file right after serializing. This
                                // has to happen before the File.Copy below reads the same file.
                                using (stream) formatter.Serialize(stream, Instance);
                                // The backup has its own try, so a failed backup is reported as a
                                // copy failure. The main .cam file just written stays in place.
                                try
                                {
                                    // The backup folder is checked and created separately from the
                                    // camera folder, because either may exist without the other.
                                    if (Directory.Exists(Configuration.Systempath + "\\Config\\Backup\\Project\\Camer") == false)
                                    {
                                        try
                                        {
                                            Directory.CreateDirectory(Configuration.Systempath + "\\Config\\Backup\\Project\\Camer");
                                        }
                                        catch
                                        {
                                            // A failure to create the backup folder is only
                                            // reported here. Execution then goes on to File.Copy,
                                            // which fails on the missing folder, and that error is
                                            // logged by the copy catch below.
                                            switch (Machine.language)
                                            {
                                                case Language.En:
                                                    UI_Out.M_instance.Output("Invalid file creation", System.Drawing.Color.Red);
                                                    break;
                                                case Language.Cn:
                                                    UI_Out.M_instance.Output("创建文件无效", System.Drawing.Color.Red);
                                                    break;
                                                case Language.Jpn:
                                                    UI_Out.M_instance.Output(" 無効なファイル作成", System.Drawing.Color.Red);
                                                    break;
                                                case Language.Thai:
                                                    UI_Out.M_instance.Output("การสร้างไฟล์ไม่ถูกต้อง", System.Drawing.Color.Red);
                                                    break;
                                            }
                                        }
                                    }
                                    // This name choice must match the one used for writing above.
                                    // If the two switches fall out of step, the backup copies a
                                    // different file or fails to find one.
                                    if (Machine.Camercheck)
                                    {
                                        switch(Machine.programtitlenum)
                                        {
                                            case programnum.program0:
                                                // The overwrite flag is true, so each save replaces
                                                // the previous backup of the same title instead of
                                                // throwing because the file already exists.
                                                File.Copy((string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle0)), (string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle0)), true);
                                                break;
                                            case programnum.program1:
                                                File.Copy((string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle1)), (string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle1)), true);
                                                break;
                                            case programnum.program2:
                                                File.Copy((string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle2)), (string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle2)), true);
                                                break;
                                            case programnum.program3:
                                                File.Copy((string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle3)), (string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle3)), true);
                                                break;
                                            case programnum.program4:
                                                File.Copy((string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle4)), (string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle4)), true);
                                                break;
                                            case programnum.program5:
                                                File.Copy((string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle5)), (string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle5)), true);
                                                break;
                                            default:
                                                File.Copy((string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle0)), (string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle0)), true);
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        File.Copy((string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.CamerTitle)), (string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Camer\\{0}.cam", Project.Instance.configuration.CamerTitle)), true);
                                    }
                                    
                                }
                                catch (Exception ex)
                                {
                                    // Reports the copy failure in the current language, then logs
                                    // the exception. The saved file itself is kept.
                                    switch (Machine.language)
                                    {
                                        case Language.En:
                                            UI_Out.M_instance.Output("Camera configuration file copy failed", System.Drawing.Color.Red);

                                            break;
                                        case Language.Cn:
                                            UI_Out.M_instance.Output("相机配置文件拷贝失败", System.Drawing.Color.Red);

                                            break;
                                        case Language.Jpn:
                                            UI_Out.M_instance.Output("カメラ設定ファイルのコピーに失敗しました", System.Drawing.Color.Red);

                                            break;
                                        case Language.Thai:
                                            UI_Out.M_instance.Output("การคัดลอกไฟล์การตั้งค่ากล้องล้มเหลว", System.Drawing.Color.Red);

                                            break;

                                    }
                                    Log.SaveError(ex);
                                }
                            }
                            catch (Exception ex)
                            {
                                // Reached when opening the file or serializing fails, for example
                                // on a CamerBase that cannot be serialized. The message is shown
                                // in the current language, the exception is logged, and no backup
                                // is attempted.
                                switch (Machine.language)
                                {
                                    case Language.En:
                                        UI_Out.M_instance.Output("Failed to save the camera configuration", Color.Black);


                                        break;
                                    case Language.Cn:
                                        UI_Out.M_instance.OutputMsg("相机配置保存失败", Color.Black);


                                        break;
                                    case Language.Jpn:
                                        UI_Out.M_instance.Output("カメラ設定の保存に失敗しました", Color.Black);


                                        break;
                                    case Language.Thai:
                                        UI_Out.M_instance.OutputMsg("การบันทึกการตั้งค่ากล้องล้มเหลว", Color.Black);
                                        break;

                                }
                                // The error is logged after the message, so the log keeps the full
                                // exception even though the user only sees the short text.
                                Log.SaveError(ex);

                            }
                        }
                    }
                    catch
                    {
                        // Catches only what escapes from the folder creation, because the locked
                        // block has its own catch. Unlike the other handlers, it does not log the
                        // exception.
                        switch (Machine.language)
                        {
                            case Language.En:
                                UI_Out.M_instance.Output("Invalid file creation", System.Drawing.Color.Red);
                                break;
                            case Language.Cn:
                                UI_Out.M_instance.Output("创建文件无效", System.Drawing.Color.Red);
                                break;
                            case Language.Jpn:
                                UI_Out.M_instance.Output(" 無効なファイル作成", System.Drawing.Color.Red);
                                break;
                            case Language.Thai:
                                UI_Out.M_instance.Output("การสร้างไฟล์ไม่ถูกต้อง", System.Drawing.Color.Red);
                                break;
                        }
                    }
                }
                else
                {
                    // The camera folder already exists here, so an older .cam file with the same
                    // name may be present.
                    lock (locksave)
                    {
                        try
                        {


                            // Same formatter and file-name rules as the first branch. Only the
                            // FileMode is different.
                            IFormatter formatter = new BinaryFormatter();
                            Stream stream;
                            if(Machine.Camercheck)
                            {
                                switch (Machine.programtitlenum)
                                {
                                    case programnum.program0:
                                        // FileMode.Create truncates an existing file. Without it,
                                        // a save shorter than the previous one would leave old
                                        // trailing bytes after the new data.
                                        stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle0), FileMode.Create, FileAccess.Write, FileShare.Delete);
                                        break;
                                    case programnum.program1:
                                        stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle1), FileMode.Create, FileAccess.Write, FileShare.Delete);
                                        break;
                                    case programnum.program2:
                                        stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle2), FileMode.Create, FileAccess.Write, FileShare.Delete);
                                        break;
                                    case programnum.program3:
                                        stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle3), FileMode.Create, FileAccess.Write, FileShare.Delete);
                                        break;
                                    case programnum.program4:
                                        stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle4), FileMode.Create, FileAccess.Write, FileShare.Delete);
                                        break;
                                    case programnum.program5:
                                        stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle5), FileMode.Create, FileAccess.Write, FileShare.Delete);
                                        break;
                                    default:
                                        // The same fallback to ProgramTitle0 for any other
                                        // programtitlenum value as in the first branch.
                                        stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle0), FileMode.Create, FileAccess.Write, FileShare.Delete);
                                        break;


                                }
                            }
                            else
                            {
                                // Camercheck off: the single CamerTitle file is overwritten.
                                stream = new FileStream(string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.CamerTitle), FileMode.Create, FileAccess.Write, FileShare.Delete);
                            }
                            
                           

                            // The stream is closed before the backup copy, so File.Copy can read a
                            // complete file.
                            using (stream) formatter.Serialize(stream, Instance);
                            // As in the first branch, a backup failure does not undo or report a
                            // failure of the main save.
                            try
                            {
                                // The backup folder can be missing even when the camera folder
                                // exists, so it is checked on every save.
                                if (Directory.Exists(Configuration.Systempath + "\\Config\\Backup\\Project\\Camer") == false)
                                {
                                    try
                                    {
                                        Directory.CreateDirectory(Configuration.Systempath + "\\Config\\Backup\\Project\\Camer");
                                    }
                                    catch
                                    {
                                        // Creation failure is only reported. The copy below then
                                        // fails and is caught by the copy handler.
                                        switch (Machine.language)
                                        {
                                            case Language.En:
                                                UI_Out.M_instance.Output("Invalid file creation", System.Drawing.Color.Red);
                                                break;
                                            case Language.Cn:
                                                UI_Out.M_instance.Output("创建文件无效", System.Drawing.Color.Red);
                                                break;
                                            case Language.Jpn:
                                                UI_Out.M_instance.Output(" 無効なファイル作成", System.Drawing.Color.Red);
                                                break;
                                            case Language.Thai:
                                                UI_Out.M_instance.Output("การสร้างไฟล์ไม่ถูกต้อง", System.Drawing.Color.Red);
                                                break;
                                        }
                                    }
                                }
                                // This name choice must match the one used for writing in this
                                // branch, so that the backup has the same name as the saved file.
                                if(Machine.Camercheck)
                                {
                                    switch (Machine.programtitlenum)
                                    {
                                        case programnum.program0:
                                            // The copy overwrites an existing backup, so the
                                            // backup always mirrors the most recent successful
                                            // save for that title.
                                            File.Copy((string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle0)), (string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle0)), true);
                                            break;
                                        case programnum.program1:
                                            File.Copy((string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle1)), (string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle1)), true);
                                            break;
                                        case programnum.program2:
                                            File.Copy((string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle2)), (string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle2)), true);
                                            break;
                                        case programnum.program3:
                                            File.Copy((string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle3)), (string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle3)), true);
                                            break;
                                        case programnum.program4:
                                            File.Copy((string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle4)), (string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle4)), true);
                                            break;
                                        case programnum.program5:
                                            File.Copy((string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle5)), (string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle5)), true);
                                            break;
                                        default:
                                            File.Copy((string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle0)), (string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Camer\\{0}.cam", Project.Instance.configuration.ProgramTitle0)), true);
                                            break;
                                    }
                                }
                                else
                                {
                                    // Copies the CamerTitle file when Camercheck is off.
                                    File.Copy((string.Format(Configuration.Systempath + "\\Config\\Project\\Camer\\{0}.cam", Project.Instance.configuration.CamerTitle)), (string.Format(Configuration.Systempath + "\\Config\\Backup\\Project\\Camer\\{0}.cam", Project.Instance.configuration.CamerTitle)), true);
                                }
                                
                            }
                            catch (Exception ex)
                            {
                                // Copy failure: the message is shown and the exception is logged,
                                // while the main save stays on disk.
                                switch (Machine.language)
                                {
                                    case Language.En:
                                        UI_Out.M_instance.Output("Camera configuration file copy failed", System.Drawing.Color.Red);

                                        break;
                                    case Language.Cn:
                                        UI_Out.M_instance.Output("相机配置文件拷贝失败", System.Drawing.Color.Red);

                                        break;
                                    case Language.Jpn:
                                        UI_Out.M_instance.Output("カメラ設定ファイルのコピーに失敗しました", System.Drawing.Color.Red);

                                        break;
                                    case Language.Thai:
                                        UI_Out.M_instance.Output("การคัดลอกไฟล์การตั้งค่ากล้องล้มเหลว", System.Drawing.Color.Red);

                                        break;

                                }
                                Log.SaveError(ex);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Write or serialize failure in the existing-folder branch. It is
                            // handled the same way as in the first branch.
                            switch (Machine.language)
                            {
                                case Language.En:
                                    UI_Out.M_instance.Output("Failed to save the camera configuration", Color.Black);


                                    break;
                                case Language.Cn:
                                    UI_Out.M_instance.OutputMsg("相机配置保存失败", Color.Black);


                                    break;
                                case Language.Jpn:
                                    UI_Out.M_instance.Output("カメラ設定の保存に失敗しました", Color.Black);


                                    break;
                                case Language.Thai:
                                    UI_Out.M_instance.OutputMsg("การบันทึกการตั้งค่ากล้องล้มเหลว", Color.Black);
                                    break;

                            }
                            Log.SaveError(ex);

                        }
                    }
                }


            }
            catch (Exception ex)
            {
                // Catches whatever escapes the inner handlers, for example an exception thrown
                // while one of them is showing its message. It reports a general project save
                // error.
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Project save error", Color.Red);


                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("项目保存异常", Color.Red);


                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("プロジェクトの保存エラー", Color.Red);


                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("การบันทึกโครงการผิดปกติ", Color.Red);
                        break;

                }
                // Logged so the cause is kept even though the message is generic.
                Log.SaveError(ex);

            }
        }

        /// <summary>
        /// 读取相机
        /// </summary>
        /// <param name="path"></param>
        public static CamerProject LoadCamer(string path)
        {
            // Opens path for reading with FileShare.None, deserializes a CamerProject, stores it
            // in Instance and returns Instance. If reading fails, the previous Instance is
            // returned unchanged, or a new empty one if none existed. An exception escaping that
            // handling returns a fresh configuration that is not stored in Instance.
            try
            {
                
                
                    try
                    {
                        IFormatter formatter = new BinaryFormatter();
                        // FileMode.Open throws if the file is missing, and that lands in the catch
                        // below. FileShare.None keeps other opens out while the file is being
                        // read.
                        using (Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.None))
                            Instance = (CamerProject)formatter.Deserialize(stream);

                    }
                    catch
                    {
                        // On any read or deserialize failure, Instance is not replaced. The caller
                        // then gets whatever configuration was loaded before, with only a message
                        // in the current language and no log entry.
                        switch (Machine.language)
                        {
                            case Language.En:
                                UI_Out.M_instance.Output("Camera serialization failed！", System.Drawing.Color.Red);
                                break;
                            case Language.Cn:
                                UI_Out.M_instance.Output("相机序列化失败！", System.Drawing.Color.Red);
                                break;
                            case Language.Jpn:
                                UI_Out.M_instance.Output("カメラのシリアライズに失敗しました！", System.Drawing.Color.Red);
                                break;
                            case Language.Thai:
                                UI_Out.M_instance.Output("การแปลงกล้องเป็นรูปแบบอนุกรมล้มเหลว！", System.Drawing.Color.Red);

                                break;
                        }

                    }
                    // Reading Instance here creates an empty configuration if none exists, so this
                    // path never returns null.
                    return Instance;
                
                  

                
            }
            catch (Exception ex)
            {
                // Reached only if something outside the inner handling throws, for example while a
                // message is being shown. A message box is used here instead of the output panel.
                switch (Machine.language)
                {
                    case Language.En:
                        UI_MessageBox.Instance.MessageBoxShow("Camera serialization failed", TipType.Error);
                        break;
                    case Language.Cn:
                        UI_MessageBox.Instance.MessageBoxShow("相机序列化失败", TipType.Error);
                        break;
                    case Language.Jpn:
                        UI_MessageBox.Instance.MessageBoxShow("カメラのシリアライズに失敗しました", TipType.Error);
                        break;
                    case Language.Thai:
                        UI_MessageBox.Instance.MessageBoxShow("การแปลงกล้องเป็นรูปแบบอนุกรมล้มเหลว", TipType.Error);
                        break;
                }
                Log.SaveError(ex);
                // The new configuration is returned but not assigned to Instance, so the shared
                // instance keeps its previous value.
                return new CamerProject();
            }

            

        }


        /// <summary>
        /// 不能序列化的数据类在BinaryFormatter反序列化开始时的中初始化
        /// </summary>
        /// <param name="context"></param>
        [OnDeserializing]
        internal void OnDeserializingMethod(StreamingContext context)
        {
            // BinaryFormatter does not run field initializers or constructors, so the list is null
            // when this runs before the fields are filled. If the stream holds a saved
            // AcqDeviceList, it replaces this empty list afterwards. If the stream has no such
            // field, the list stays empty rather than null. Only AcqDeviceList gets this default
            // here.
            if (AcqDeviceList == null)
            {
                AcqDeviceList = new List<CamerBase>();
            }
        }



        /// <summary>
        /// Camera names kept as part of the saved configuration. This field has no default on
        /// deserialization, so it is only non-null after a load if the file contained it.
        /// </summary>
        public List<string> Camername = new List<string>();

        /// <summary>
        /// The camera devices saved with the configuration. Each element is serialized with it, so
        /// every CamerBase subtype placed here must be serializable.
        /// </summary>
        public List<CamerBase> AcqDeviceList = new List<CamerBase>();

        
        /// <summary>
        /// Static, so it is shared by every SaveCamer call and is not written into the .cam file.
        /// Its initializer runs once per process, regardless of deserialization.
        /// </summary>
        private static object locksave = new object();
    }
}
