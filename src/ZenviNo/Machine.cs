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
        /// 工具名或模块名（任一语言，可带编号）转为当前语言的名称
        /// </summary>
        public static string TranslationStr(string name)
        {
            return name;
        }

        /// <summary>
        /// 工具节点的提示文字
        /// </summary>
        public static string TranslationTool(string name)
        {
            return name;
        }
    }
}
