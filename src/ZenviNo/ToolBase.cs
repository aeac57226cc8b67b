using System;

namespace ZenviNo
{
    /// <summary>
    /// 工具类型
    /// </summary>
    [Serializable]
    public enum ToolType
    {
        None,
    }

    /// <summary>
    /// 工具参数
    /// </summary>
    [Serializable]
    public class ModuleParam
    {
        /// <summary>
        /// 工具名，流程内唯一，即工具节点文本
        /// </summary>
        public string ModuleName = string.Empty;
        /// <summary>
        /// 插件名
        /// </summary>
        public string PluginName = string.Empty;
        /// <summary>
        /// 所属流程ID
        /// </summary>
        public int ProjectID;
        /// <summary>
        /// 同一插件的工具编号
        /// </summary>
        public int ModuleEncode;
        /// <summary>
        /// 工具描述
        /// </summary>
        public string ModuleRemarks = string.Empty;
        /// <summary>
        /// 启用
        /// </summary>
        public bool IsUse = true;
        /// <summary>
        /// 显示结果
        /// </summary>
        public bool IsShow = true;
        /// <summary>
        /// 所在循环开始工具的下标，没有为-1
        /// </summary>
        public int pIndex = -1;
        public ToolType tooltype = ToolType.None;
    }

    /// <summary>
    /// 工具基类，插件中的工具继承此类
    /// </summary>
    [Serializable]
    public abstract class ToolBase
    {
        public ModuleParam ModuleParam = new ModuleParam();
        /// <summary>
        /// 所属流程名
        /// </summary>
        public string jobName = string.Empty;

        /// <summary>
        /// 执行一次工具
        /// </summary>
        public abstract bool ExeModule();
    }

    /// <summary>
    /// 插件信息
    /// </summary>
    public class PluginsInfo
    {
        public string Name;
        public string Category;
        /// <summary>
        /// 工具类型
        /// </summary>
        public Type ModuleObjType;
        /// <summary>
        /// 设置窗口类型
        /// </summary>
        public Type ModuleFormType;
        /// <summary>
        /// 副窗口类型
        /// </summary>
        public Type ModuleSunFormType;
    }
}
