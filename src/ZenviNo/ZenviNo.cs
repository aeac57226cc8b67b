/*
 * Holds plain serializable data records and tracks counts of OK and NG products for each shift.
 * P_Void stores a start point, an end point, an angle, a radius and an enabled flag. OutputVarable
 * stores two strings, and sDictionary pairs an integer unit ID with a variable name.
 * ProductionStatistics keeps the two counts and derives the total and the yield from them.
 * ShiftStatisticsCalculator finds the entries in a list of ShiftStatistics whose shift type
 * matches, and increments their counts from a result string.
 */
using System;
using System.Collections.Generic;
namespace ZenviNo
        {
            [Serializable]
            public class P_Void
            {
                /// <summary>
                /// The defaults only apply to fields the constructor does not set; it assigns all
                /// seven of them, including _R, so their starting value of 1 is always overwritten.
                /// </summary>
                double _pointx = 0.0;
                double _pointy = 0.0;
                double _pointex = 0.0;
                double _pointey = 0.0;
                double _pointu = 0;
                double _R = 1;
                bool enble = false;
                public P_Void(double startPointx, double startPointy, double endPointx, double endPointy, double Angel,
                    double r, bool enble = false)
                {
                    Pointx = startPointx;
                    Pointy = startPointy;
                    Pointex = endPointx;
                    Pointey = endPointy;
                    // The Angel argument is stored in Pointu, and r is written straight to the _R
                    // field instead of going through the R property.
                    Pointu = Angel;
                    this.enble = enble;
                    _R = r;
                }


                public double Pointx { get { return _pointx; } set { _pointx = value; } }
                public double Pointy { get { return _pointy; } set { _pointy = value; } }
                public double Pointex { get { return _pointex; } set { _pointex = value; } }
                public double Pointey { get { return _pointey; } set { _pointey = value; } }
                public double Pointu { get { return _pointu; } set { _pointu = value; } }
                public bool Enble { get { return enble; } set { enble = value; } }
                public double R { get { return _R; } set { _R = value; } }
            }
            [Serializable]
            public class OutputVarable
            {

                internal string index = string.Empty;
                internal string vartype = string.Empty;
                internal string varname = string.Empty;
                /// <summary>
                /// The first argument, varvalue, becomes vartype and the second, texname, becomes
                /// varname; index keeps its empty-string initial value.
                /// </summary>
                public OutputVarable(string varvalue, string texname)
                {
                    vartype = varvalue;
                    varname = texname;
                }
            }
            #region 类
            [Serializable]//序列化
            public struct sDictionary
            {
                /// <summary>
                /// As a struct with no constructor, a default instance has _unitID 0 and a null
                /// _variableName.
                /// </summary>
                int _unitID;
                string _variableName;
                public int m_UnitID { get { return _unitID; } set { _unitID = value; } }
                public string m_VariableName { get { return _variableName; } set { _variableName = value; } }
            }
            #endregion

    /// <summary>
    /// 产量统计类，用于计算生产过程中的产品数量和良率
    /// </summary>
    public class ProductionStatistics
    {
        /// <summary>
        /// 获取或设置合格产品数量
        /// </summary>
        public int OKCount { get; set; }

        /// <summary>
        /// 获取或设置不合格产品数量
        /// </summary>
        public int NGCount { get; set; }

        /// <summary>
        /// 获取总产品数量
        /// </summary>
        public int TotalCount => OKCount + NGCount;

        /// <summary>
        /// 获取良率百分比（OKCount / TotalCount * 100）
        /// </summary>
        /// <remarks>
        /// 当TotalCount为0时，返回0。
        /// </remarks>
        public double Yield
        {
            get
            {
                // Guards the division below, so yield is 0 when both counts are 0 rather than NaN.
                if (TotalCount == 0)
                    return 0;
                // OKCount is cast to double before dividing; otherwise integer division would give
                // 0 for any mix containing an NG. For example, 3 OK and 1 NG gives 3.0 / 4 * 100 =
                // 75.
                return (double)OKCount / TotalCount * 100;
            }
        }

        /// <summary>
        /// 初始化 ProductionStatistics 类的新实例
        /// </summary>
        public ProductionStatistics()
        {
        }

        /// <summary>
        /// 表示单个班次的统计数据
        /// </summary>
        public class ShiftStatistics
        {
            /// <summary>
            /// 获取班次类型（白班或夜班）
            /// </summary>
            public ShiftType Type { get; }

            /// <summary>
            /// 获取该班次的统计数据
            /// </summary>
            public ProductionStatistics Statistics { get; }

            /// <summary>
            /// 初始化 ShiftStatistics 类的新实例
            /// </summary>
            /// <param name="type">班次类型</param>
            public ShiftStatistics(ShiftType type)
            {
                Type = type;
                // Each shift built this way gets its own fresh statistics object with both counts
                // at 0.
                Statistics = new ProductionStatistics();
            }

            /// <summary>
            /// 初始化 ShiftStatistics 类的新实例
            /// </summary>
            /// <param name="type">班次类型</param>
            /// <param name="statistics">统计数据</param>
            public ShiftStatistics(ShiftType type, ProductionStatistics statistics)
            {
                Type = type;
                // The given instance is stored by reference, so changes made through this shift
                // and through any other holder of that object affect the same counts.
                Statistics = statistics;
            }
        }

        /// <summary>
        /// 班次类型枚举
        /// </summary>
        public enum ShiftType
        {
            /// <summary>
            /// 白班
            /// </summary>
            Day,

            /// <summary>
            /// 夜班
            /// </summary>
            Night
        }
    }

    /// <summary>
    /// 班次统计工具类，用于更新班次统计数据
    /// </summary>
    public static class ShiftStatisticsCalculator
    {
        /// <summary>
        /// 更新指定班次的统计信息
        /// </summary>
        /// <param name="shiftStatistics">班次统计数据列表</param>
        /// <param name="result">产品检测结果（"OK"或"NG"）</param>
        /// <param name="shiftType">班次类型</param>
        /// <remarks>
        /// 根据result的值更新OKCount或NGCount，其他值将被忽略。
        /// </remarks>
        public static void UpdateShiftStatistics(List<ProductionStatistics.ShiftStatistics> shiftStatistics, string result, ProductionStatistics.ShiftType shiftType)
        {
            // Every entry whose Type matches is updated, not only the first one. A list holding
            // two Day entries therefore increments both, and an empty list changes nothing.
            foreach (var shift in shiftStatistics)
            {
                if (shift.Type == shiftType)
                {
                    // The comparison is an exact, case-sensitive string match, so "ok" or a null
                    // result falls through both branches and no count changes.
                    if (result == "OK")
                    {
                        shift.Statistics.OKCount++;
                    }
                    else if (result == "NG")
                    {
                        shift.Statistics.NGCount++;
                    }
                    // 其他result值将被忽略
                }
            }
        }
    }
}
