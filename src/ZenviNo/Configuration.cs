/*
 * Holds the application's settings and moves them to and from an INI file in a folder per entry
 * assembly under C:\GarreTor. Read loads each key into fields only when the file exists, and Save
 * writes them back. Both methods catch any exception and report it to UI_Out and Log instead of
 * throwing. Save takes several values from Machine rather than from this object: version, company,
 * minimum score, the two connection checks and language. So what Save stores can differ from what
 * Read last loaded. The ProgramTitle, FormulaTitle and Company properties route to the instance
 * held by Project.Instance.configuration, not to the object they are called on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using Tool;
using System.Reflection;
using System.IO;

namespace ZenviNo
{
    /// <summary>
    /// Marked serializable, so its instance fields can be serialized; the static fields Systempath,
    /// ini and dataPath belong to the type and are not part of an instance's serialized state.
    /// </summary>
    [Serializable]
    public class Configuration
    {
        /// <summary>
        /// This sits one folder above Systempath, e.g. C:\GarreTor\&lt;entry assembly
        /// name&gt;\常规布局.config. Read overwrites it from "CurrentLayout".
        /// </summary>
        public string layoutFilePath = Path.GetDirectoryName(Systempath) + @"\常规布局.config";

        /// <summary>
        /// Read always refills this with exactly five entries, from keys RecentlyOpendFile1 to
        /// RecentlyOpendFile5. Save writes one key per entry, numbered from 1, so any entry past
        /// the fifth is saved but never read back.
        /// </summary>
        public List<string> L_recentlyOpendFile = new List<string>();//电脑中记录的最近打开的程序

        public bool saveWhenExit = true;
        public int mainFormWidth = 100;
        public int mainFormHeight = 80;
        public bool onlyUseHalconInterface = true;
        /// <summary>
        /// 通信配置列表
        /// </summary>
        internal List<CommConfigItem> L_communicationItemList=new List<CommConfigItem>();

        public CommunicationType communicationType = CommunicationType.None;

        // 系统文件根路径
        public static string Systempath = @"C:\GarreTor\"+Assembly.GetEntryAssembly().GetName().Name + @"\Vision";

        /// <summary>
        /// ini and dataPath are built from Systempath. Static initializers run in textual order, so
        /// Systempath must stay declared above them, or they would be built from null. For an entry
        /// assembly named App, this path is C:\GarreTor\App\Vision\Config\Configuration.ini, the
        /// same path Read checks before loading.
        /// </summary>
        public static Ini ini = new Ini(Systempath + @"\Config\Configuration.ini");

        /// <summary>
        /// Static, yet the instance method Read overwrites it from the DataPath key, so every
        /// instance sees the value loaded last.
        /// </summary>
        public static string dataPath = Systempath + @"\VisionLog";

        private string _version= string.Empty;

        /// <summary>
        /// Defaults to the parent folder of Systempath; Read replaces it with the App_path key.
        /// </summary>
        private string _Appath =@"C:\GarreTor\"+ Assembly.GetEntryAssembly().GetName().Name;
        private string _company = "示例视觉设备有限公司";

        // 工位名称0-5
        private string programTitle0 = "0^kt";
        private string programTitle1 = "1^kt";
        private string programTitle2 = "2^kt";
        private string programTitle3 = "3^kt";
        private string programTitle4 = "4^kt";
        private string programTitle5 = "5^kt";

        /// <summary>
        /// Each ProgramTitle property reads and writes the field on Project.Instance.configuration,
        /// not on this object. On any other Configuration instance, the property and that
        /// instance's own field can differ. Read and Save only touch the slot chosen by
        /// Machine.programtitlenum.
        /// </summary>
        public string ProgramTitle0 { get { return Project.Instance.configuration.programTitle0; } set { Project.Instance.configuration.programTitle0 = value; } }
        public string ProgramTitle1 { get { return Project.Instance.configuration.programTitle1; } set { Project.Instance.configuration.programTitle1 = value; } }
        public string ProgramTitle2 { get { return Project.Instance.configuration.programTitle2; } set { Project.Instance.configuration.programTitle2 = value; } }
        public string ProgramTitle3 { get { return Project.Instance.configuration.programTitle3; } set { Project.Instance.configuration.programTitle3 = value; } }
        public string ProgramTitle4 { get { return Project.Instance.configuration.programTitle4; } set { Project.Instance.configuration.programTitle4 = value;} }
        public string ProgramTitle5 { get { return Project.Instance.configuration.programTitle5; } set { Project.Instance.configuration.programTitle5 = value; } }
        
        // 相机型号
        private string _CamerTitle = "Camer^qt";

        // 网口通信型号
        private string _NetTitle = "Net^nt";

        //方案名称
        private string formulaTitle = "未命名";

        /// <summary>
        /// Routed to Project.Instance.configuration like the ProgramTitle properties. Read and Save
        /// neither load nor store formulaTitle, so it keeps its default unless set at runtime.
        /// </summary>
        public string FormulaTitle { get { return Project.Instance.configuration.formulaTitle; } set { Project.Instance.configuration.formulaTitle = value; } }

        public string CamerTitle
        {
            get
            {
                return _CamerTitle;
            }

            set
            {
                _CamerTitle = value;
            }
        }

        public string NetTitle
        {
            get
            {
                return _NetTitle;
            }

            set
            {
                _NetTitle = value;
            }
        }

        public string Version
        {
            get
            {
                return _version;
            }

            set
            {
                _version = value;
            }
        }

        public string Appath
        {
            get
            {
                return _Appath;
            }

            set
            {
                _Appath = value;
            }
        }

        /// <summary>
        /// Routed to Project.Instance.configuration. Save writes Machine.Company instead of this
        /// value, so setting Company alone does not reach the INI file.
        /// </summary>
        public string Company
        {
            get
            {
                return Project.Instance.configuration._company;
            }

            set
            {
                Project.Instance.configuration._company = value;
            }
        }

        private double minScore = 0.6;

        /// <summary>
        /// Read fills this from the MinScore key, but Save writes Machine.minScore, so a value
        /// changed only here is not persisted.
        /// </summary>
        public double MinScore
        {
            get 
            {
                return minScore;
            }
            set 
            { 
                minScore = value; 
            }
        }

        //连接相机开关
        public bool Checkcamer = false;

        //连接网口开关
        public bool Checknet = false;

        public bool autoRunAfterStart = false;
        public bool failStop = false;
        public bool endStop = false;
        public bool maxSizeAfterStart = false;

        public bool autoBackupProgram = false;
        public bool autoLockAfterStart = false;

        /// <summary>
        /// Read parses this key with Convert.ToInt16, so a stored value outside -32768 to 32767
        /// throws OverflowException and ends the rest of Read.
        /// </summary>
        public int dataSaveDays = 7;

        public bool autoConnectAfterStart = false;
        public bool switchedToAutoMode = true;
        public bool autoStartAfterStartup = false;
        public bool Startup = false;

        /// <summary>
        /// 窗口名列表
        /// </summary>
        public List<string> imageWindowName = new List<string>();
        /// <summary>
        /// 工具列表
        /// </summary>
        public List<string> toolname = new List<string>();

        /// <summary>
        /// 读取配置
        /// </summary>
        public void Read(bool tip=true)
        {            
            // When the file is missing, every field keeps its initializer default. A failure
            // partway through jumps to the catch and ends Read. Examples are bool text other than
            // True/False and non-numeric width text. Keys read before the failure are already
            // applied; keys after it keep their previous values.
            try
            {
                if (File.Exists(Systempath + @"\Config\Configuration.ini"))
                {
                    saveWhenExit = Convert.ToBoolean(ini.IniReadConfig("SaveWhenExit"));
                    autoBackupProgram = Convert.ToBoolean(ini.IniReadConfig("autoBackup"));
                    autoConnectAfterStart = Convert.ToBoolean(ini.IniReadConfig("AutoConnectAfterStart"));
                    CamerTitle = ini.IniReadConfig("CamerTitle");
                    NetTitle = ini.IniReadConfig("NetTitle");
                    Version = ini.IniReadConfig("Version");
                    Appath= ini.IniReadConfig("App_path");
                    dataPath = ini.IniReadConfig("DataPath");
                    _company = ini.IniReadConfig("Company");
                    // Only the title of the station selected by Machine.programtitlenum is loaded;
                    // any value outside program0 to program5 falls back to slot 0.
                    switch (Machine.programtitlenum)
                    {
                        case programnum.program0:
                            programTitle0 = ini.IniReadConfig("ProgramTitle0");
                            break;
                        case programnum.program1:
                            programTitle1 = ini.IniReadConfig("ProgramTitle1");
                            break;
                        case programnum.program2:
                            programTitle2 = ini.IniReadConfig("ProgramTitle2");
                            break;
                        case programnum.program3:
                            programTitle3 = ini.IniReadConfig("ProgramTitle3");
                            break;
                        case programnum.program4:
                            programTitle4 = ini.IniReadConfig("ProgramTitle4");
                            break;
                        case programnum.program5:
                            programTitle5 = ini.IniReadConfig("ProgramTitle5");
                            break;
                        default:
                            programTitle0 = ini.IniReadConfig("ProgramTitle0");
                            break;
                    }
                   
                    Checknet = Convert.ToBoolean(ini.IniReadConfig("BChecknet"));
                    Checkcamer= Convert.ToBoolean(ini.IniReadConfig("BCheckcamer"));
                    switchedToAutoMode = Convert.ToBoolean(ini.IniReadConfig("SwitchedToAuto"));
                    autoStartAfterStartup = Convert.ToBoolean(ini.IniReadConfig("AutoStartAfterStartup"));
                    autoLockAfterStart = Convert.ToBoolean(ini.IniReadConfig("AutoLock"));
                    mainFormWidth = Convert.ToInt32(ini.IniReadConfig("FormWidth"));
                    mainFormHeight = Convert.ToInt32(ini.IniReadConfig("FormHeight"));
                    maxSizeAfterStart = Convert.ToBoolean(ini.IniReadConfig("MaxSizeAfterStart"));
                    // Replaces the initializer path, so the default layout path under the parent
                    // of Systempath applies only when no INI file exists.
                    layoutFilePath = ini.IniReadConfig("CurrentLayout");
                    saveWhenExit = Convert.ToBoolean(ini.IniReadConfig("SaveWhenExit"));
                    dataSaveDays = Convert.ToInt16(ini.IniReadConfig("DataSaveDays"));
                    failStop = Convert.ToBoolean(ini.IniReadConfig("FailStop"));
                    endStop = Convert.ToBoolean(ini.IniReadConfig("EndStop"));
                    autoRunAfterStart = Convert.ToBoolean(ini.IniReadConfig("AutoRunAfterStart"));
                    onlyUseHalconInterface= Convert.ToBoolean(ini.IniReadConfig("OnlyUseHalconInterface"));
                    minScore = Convert.ToDouble(ini.IniReadConfig("MinScore"));

                    // Cleared first so that calling Read again does not pile up recent-file
                    // entries.
                    L_recentlyOpendFile.Clear();

                    // Language is loaded only when bLanFlow is true.
                    Machine.bLanFlow = Convert.ToBoolean(ini.IniReadConfig("bLanFlow"));
                    if (Machine.bLanFlow)
                    {
                        // The language is stored as its integer value and cast back here. Save
                        // always writes it, but Read applies it only when bLanFlow is true.
                        Machine.language = (Language)Convert.ToInt16(ini.IniReadConfig("Language"));
                    }

                    // Runs for i = 1 to 5, matching Save's 1-based key numbering.
                    for (int i= 1; i < 6; i++)
                    {
                        L_recentlyOpendFile.Add( ini.IniReadConfig("RecentlyOpendFile"+i));
                    }
                    string read =ini.IniReadConfig("CommConfigList");
                    read =ini.IniReadConfig("ImageWindowName");
                    // Empty text is skipped, so an empty list saved by Save reads back as empty
                    // instead of one blank name. Regex.Split on ";" splits on the literal
                    // semicolon: "Main;Sub" gives Main and Sub. The list is not cleared first, so
                    // a second Read appends to the names already present.
                    if (read != string.Empty)
                    {
                        string[] names = Regex.Split(read, ";");
                        imageWindowName.AddRange(names);
                    }
                    read =ini.IniReadConfig("CommConfigList");
                    read =ini.IniReadConfig("ToolName");
                    // Same split and empty-text rule as imageWindowName, and likewise appends to
                    // the existing tool names.
                    if (read != string.Empty)
                    {
                        string[] names = Regex.Split(read, ";");
                        toolname.AddRange(names);
                    }
                }
                else
                {
                    // Passing tip = false suppresses this notice, for callers that want a silent
                    // start with defaults.
                    if(tip)UI_MessageBox.Instance.MessageBoxShow(@"
配置文件不存在，将以初始默认参数启动", TipType.Tip);
                }

            }
            catch (Exception e)
            {
                // Every exception from any key ends up here, so callers of Read never see a throw
                // and must rely on this message and the log.
                UI_Out.M_instance.OutputMsg("读取配置失败", Color.Red);
                Log.SaveError(e);
            }
        }

        /// <summary>
        /// 保存配置
        /// </summary>
        public void Save()
        {
            // Keys are written one at a time, so an exception partway leaves earlier keys updated
            // in the INI file and later ones unchanged.
            try 
	        {
                ini.IniWriteConfig("autoBackup", autoBackupProgram.ToString()); 
                ini.IniWriteConfig("AutoConnectAfterStart", autoConnectAfterStart.ToString());
                ini.IniWriteConfig("CamerTitle", CamerTitle);
                ini.IniWriteConfig("NetTitle", NetTitle);
                // Version, Company and MinScore come from Machine, not from this object's fields,
                // so Machine's values are what persist.
                ini.IniWriteConfig("Version", Machine.Version);
                ini.IniWriteConfig("App_path", Appath);
                ini.IniWriteConfig("DataPath", dataPath);
                ini.IniWriteConfig("Company", Machine.Company);
                // Written alongside the other keys, but Read never loads SystemFile; Systempath
                // always comes from the entry assembly name.
                ini.IniWriteConfig("SystemFile", Configuration.Systempath);
                ini.IniWriteConfig("MinScore", Machine.minScore.ToString()); 

                // Same slot rule as Read: only the active station's title is written, and any
                // value outside program0 to program5 writes slot 0.
                switch (Machine.programtitlenum)
                {
                    case programnum.program0:
                        ini.IniWriteConfig("ProgramTitle0", programTitle0);
                        break;
                    case programnum.program1:
                        ini.IniWriteConfig("ProgramTitle1", programTitle1);
                        break;
                    case programnum.program2:
                        ini.IniWriteConfig("ProgramTitle2", programTitle2);
                        break;
                    case programnum.program3:
                        ini.IniWriteConfig("ProgramTitle3", programTitle3);
                        break;
                    case programnum.program4:
                        ini.IniWriteConfig("ProgramTitle4", programTitle4);
                        break;
                    case programnum.program5:
                        ini.IniWriteConfig("ProgramTitle5", programTitle5);
                        break;
                    default:
                        ini.IniWriteConfig("ProgramTitle0", programTitle0);
                        break;
                }

                // Taken from Machine.netcheck and Machine.Camercheck, not from the Checknet and
                // Checkcamer fields that Read fills.
                ini.IniWriteConfig("BChecknet", Machine.netcheck.ToString());
                ini.IniWriteConfig("BCheckcamer", Machine.Camercheck.ToString());
                ini.IniWriteConfig("SwitchedToAuto", switchedToAutoMode.ToString());
                ini.IniWriteConfig("AutoStartAfterStartup", autoStartAfterStartup.ToString());
                ini.IniWriteConfig("AutoLock", autoLockAfterStart.ToString());
                ini.IniWriteConfig("FormWidth", mainFormWidth.ToString());
                ini.IniWriteConfig("FormHeight", mainFormHeight.ToString());
                ini.IniWriteConfig("MaxSizeAfterStart", maxSizeAfterStart.ToString());
                ini.IniWriteConfig("CurrentLayout", layoutFilePath);
                ini.IniWriteConfig("SaveWhenExit", saveWhenExit.ToString());
                ini.IniWriteConfig("DataSaveDays", dataSaveDays.ToString());
                ini.IniWriteConfig("SaveWhenExit", saveWhenExit.ToString());
                ini.IniWriteConfig("FailStop", failStop.ToString());
                ini.IniWriteConfig("EndStop", endStop.ToString());
                ini.IniWriteConfig("AutoRunAfterStart", autoRunAfterStart.ToString());
                ini.IniWriteConfig("OnlyUseHalconInterface", onlyUseHalconInterface.ToString());
                // Written even when bLanFlow is false. The stored value then has no effect on the
                // next Read, which skips Language in that case.
                ini.IniWriteConfig("Language", ((int)Machine.language).ToString());
                ini.IniWriteConfig("bLanFlow", Machine.bLanFlow.ToString());

                for (int i = 0; i < L_recentlyOpendFile.Count; i++)
                {
                    ini.IniWriteConfig("RecentlyOpendFile" + (i + 1).ToString(), L_recentlyOpendFile[i]);
                }

                // Joins names with ";" and no trailing separator, so Main and Sub become
                // "Main;Sub", which Read splits back into the same two names. An empty list writes
                // an empty string, which Read skips.
                string write = "";
                for (int i = 0; i < imageWindowName.Count; i++)
                {
                    write += imageWindowName[i];
                    if (i != imageWindowName.Count - 1) write += ";";
                }

                ini.IniWriteConfig("ImageWindowName", write);

                // Same join as imageWindowName; a tool name containing ";" would be read back as
                // two names.
                write = "";
                for (int i = 0; i <toolname.Count; i++)
                {
                    write += toolname[i];
                    if (i != toolname.Count - 1) write += ";";

                }
                ini.IniWriteConfig("ToolName", write);

            }
            catch (Exception e)
	        {
                // Any exception is swallowed here after reporting, so callers of Save cannot tell
                // from the call alone whether every key was written.
                UI_Out.M_instance.OutputMsg("保存配置失败", Color.Red);
                Log.SaveError(e);
            }
        }
    }
}
