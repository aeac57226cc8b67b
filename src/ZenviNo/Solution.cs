using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;

namespace ZenviNo
{
    /// <summary>
    /// 方案
    /// </summary>
    [Serializable]
    public class Engine
    {
        /// <summary>
        /// 方案名称
        /// </summary>
        public string schemeName { get; set; }
    }

    /// <summary>
    /// 项目，包含全部方案
    /// </summary>
    [Serializable]
    public class Project
    {
        private static Project _instance;
        public static Project Instance
        {
            get
            {
                if (_instance == null) _instance = new Project();
                return _instance;
            }
            set
            {
                _instance = value;
            }
        }

        /// <summary>
        /// 方案改名后刷新标题
        /// </summary>
        public static Action<string> Show;

        [NonSerialized]
        public Configuration configuration = new Configuration();
        public List<Engine> L_engineList = new List<Engine>();
        public Engine curEngine;
    }

    /// <summary>
    /// 解决方案
    /// </summary>
    public static class Solution
    {
        public static ILogger _logger = LoggerFactory.Create(builder => builder.AddConsole()).CreateLogger("ZenviNo");
    }
}
