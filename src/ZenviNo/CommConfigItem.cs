using System;

namespace ZenviNo
{
    /// <summary>
    /// 通信类型
    /// </summary>
    [Serializable]
    public enum CommunicationType
    {
        None,
    }

    /// <summary>
    /// 通信配置项：流程的一个输出
    /// </summary>
    [Serializable]
    public class CommConfigItem
    {
        /// <summary>
        /// 流程名
        /// </summary>
        public string JobName = string.Empty;
        /// <summary>
        /// 输出类型
        /// </summary>
        public string Outputtype = string.Empty;
        /// <summary>
        /// 输出项
        /// </summary>
        public string OutputItem = string.Empty;
    }
}
