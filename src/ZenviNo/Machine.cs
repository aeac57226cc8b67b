/*
 * Holds process-wide machine state as static fields and maps tool names between languages.
 * Translation scans the toolNames table for an entry in any language that starts the name and
 * leaves only digits and underscores. It then returns the same row's entry for the target language
 * with that remainder kept.
 */
namespace ZenviNo
{
    /// <summary>
    /// 设备运行状态
    /// </summary>
    public enum MachineRunStatu
    {
        Stop,
        Running,
    }

    /// <summary>
    /// 主界面视图
    /// </summary>
    public enum FormMode
    {
        VisionForm,
    }

    /// <summary>
    /// 机台全局状态
    /// </summary>
    public static class Machine
    {
        /// <summary>
        /// 界面语言
        /// </summary>
        public static Language language = Language.Cn;
        /// <summary>
        /// 工位，选择ProgramTitle0..5
        /// </summary>
        public static programnum programtitlenum = programnum.program0;
        /// <summary>
        /// 相机、通讯文件按工位保存（否则按CamerTitle/NetTitle）
        /// </summary>
        public static bool Camercheck = false;
        public static bool netcheck = false;
        /// <summary>
        /// 读取配置时是否加载保存的语言
        /// </summary>
        public static bool bLanFlow = false;
        /// <summary>
        /// 设备运行中，禁止编辑工具
        /// </summary>
        public static bool InstallStatic = false;
        public static string Version = "1.0.0";
        public static string Company = "示例视觉设备有限公司";
        public static double minScore = 0.6;
        public static MachineRunStatu machineRunStatu = MachineRunStatu.Stop;
        public static FormMode curFormMode = FormMode.VisionForm;
    
        /// <summary>
        /// 工具名表（与PluginSerice相同），每行按Language顺序：En、Cn、Jpn、Thai
        /// </summary>
        private static readonly string[][] toolNames =
        {
            new[] { "Camer", "采集图像", "画像を収集する", "จับภาพ" },
            new[] { "Template Matching", "模板匹配", "テンプレートマッチング", "การจับคู่เทมเพลต" },
            new[] { "Circle Matching", "圆形测量", "円形測定", "การวัดแบบวงกลม" },
            new[] { "Line Matching", "直线工具", "直線ツール", "เครื่องมือเส้นตรง" },
            new[] { "Save Image", "存储图像", "画像を保存する", "บันทึกภาพ" },
            new[] { "Pre Processing", "预先处理", "事前処理", "การประมวลผลล่วงหน้า" },
            new[] { "Blob Analyse", "斑点分析", "はんてんぶんせき", "การวิเคราะห์จุด" },
            new[] { "LineAgCheck", "拉线银胶", "線銀糊", "กาวเงินเส้น" },
            new[] { "SelectImage", "显示图像", "画像を表示する", "แสดงภาพ" },
            new[] { "SelectResult", "输出选择", "出力選択", "การเลือกผลลัพธ์" },
            new[] { "AGcheck", "银胶检测", "点銀糊", "ตรวจสอบกาวเงิน" },
            new[] { "Showstr", "显示数据", "データを表示する", "แสดงข้อมูล" },
            new[] { "SaveData", "保存数据", "データを保存する", "บันทึกข้อมูล" },
            new[] { "LLIntersect", "线线构建", "線と線の交点", "จุดตัดของเส้น" },
            new[] { "CircleAOI", "圆孔检测", "CircleAOI", "CircleAOI" },
            new[] { "AffineImage", "仿射图像", "AffineImage", "AffineImage" },
            new[] { "Calibration", "标定助手", "較正アシスタント", "ผู้ช่วยปรับเทียบ" },
            new[] { "Multi Templates", "形状匹配", "Multi Templates", "Multi Templates" },
            new[] { "RobotCalib", "畸变标定", "RobotCalib", "RobotCalib" },
            new[] { "CodeDtCheck", "识别二维码", "CodeDtCheck", "CodeDtCheck" },
            new[] { "OperateImage", "图像操作", "OperateImage", "OperateImage" },
            new[] { "OCR", "字符识别", "OCR", "OCR" },
        };

        /// <summary>
        /// 工具名或模块名（任一语言，可带编号）转为当前语言的名称，如En下"采集图像1"为"Camer1"；不是工具名则原样返回
        /// </summary>
        public static string TranslationStr(string name)
        {
            return Translation(name, language);
        }

        /// <summary>
        /// 工具节点的提示文字：工具的英文名（保留编号）
        /// </summary>
        public static string TranslationTool(string name)
        {
            return Translation(name, Language.En);
        }

        private static string Translation(string name, Language to)
        {
            // A null name is returned unchanged before any StartsWith call.
            if (name == null) return name;
            // Rows and columns are scanned in table order and the first qualifying prefix wins;
            // "Camera" is not matched by "Camer" because its remainder "a" is not a digit or
            // underscore.
            foreach (string[] row in toolNames)
            {
                foreach (string toolName in row)
                {
                    string suffix = name.StartsWith(toolName, System.StringComparison.Ordinal) ? name.Substring(toolName.Length) : null;
                    // Trim removes only digits and underscores at the ends, so the remainder must
                    // consist of them or be empty. For "采集图像1" in En the remainder is "1" and the
                    // result is "Camer1"; for an exact "OCR" the remainder is empty.
                    if (suffix != null && suffix.Trim('_', '0', '1', '2', '3', '4', '5', '6', '7', '8', '9') == "")
                        return row[(int)to] + suffix;
                }
            }
            // A name that fits no row, including an empty string, comes back as is.
            return name;
        }
    }
}
