// Stand-in tool plugin (the product's own tool plugins cannot be had here): reads the image file
// chosen in its settings form and publishes it as its output "图像".
using System;
using System.Collections.Generic;
using System.ComponentModel;
using HalconDotNet;
using ZenviNo;

namespace Plugin.AcqImage
{
    [Serializable]
    [Category("模块列表")]
    [DisplayName("采集图像")]
    public class AcqImageTool : ToolBase
    {
        /// <summary>
        /// Image file to read.
        /// </summary>
        public string imagePath = string.Empty;
        /// <summary>
        /// The image read by the last run.
        /// </summary>
        public HImage image;

        public override bool ExeModule()
        {
            image = new HImage(imagePath);
            Cthread job = Cthread.FindJobByName(jobName);
            job.m_OutPutMap[ModuleParam.ModuleName] = new Dictionary<string, Dictionary<string, object>>
            {
                { "图像", new Dictionary<string, object> { { "类型", "HImage" }, { "值", image } } },
            };
            return true;
        }
    }
}
