/*
 * Describes one step's tool in a serializable task flow by holding its name, type, instance and
 * tooltip text.
 */
using System;

namespace ZenviNo
{
    /// <summary>
    /// 任务流程中每个步骤的工具都用该类来描述
    /// </summary>
    [Serializable]
    public class ToolInfo
    {
        /// <summary>
        /// 任务流程中的工具名称
        /// </summary>
        public string toolName;
        /// <summary>
        /// 任务流程中的工具类型
        /// </summary>
        public ToolType toolType;
        /// <summary>
        /// 任务流程中的工具实例
        /// </summary>
        public ToolBase tool;
        public string toolTipInfo = "无";


        /// <summary>
        /// Leaves the tool null, with type None and an empty name.
        /// </summary>
        public ToolInfo()
        {
            this.toolType = ToolType.None;
            this.toolName = string.Empty;
        }

        public ToolInfo(ToolType toolType, ToolBase tool, string jobName, string toolName)
        {
            this.toolType = toolType;
            this.toolName = toolName;
            this.tool = tool;
            // The tool must be non-null here, because the constructor writes the given job name
            // straight into it.
            this.tool.jobName = jobName;
        }
    }
}
