/*
 * Keeps OK and NG counts for a day shift and a night shift in static state. Each UpdateStatistics
 * call first clears both shifts if a new production day has begun, then decides from the clock
 * which shift the result belongs to. It passes the shared list to ShiftStatisticsCalculator,
 * writes a JSON snapshot through DataStorage and raises StatisticsChanged. LoadStatisticsFromFile
 * restores the shift start times and counts from that same JSON and replaces the list object.
 * lastUpdateTime is not saved, so after a load the next update never resets.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;


namespace ZenviNo
{
    /// <summary>
    /// 生产统计管理类，负责管理生产统计数据的更新、跨天逻辑和持久化操作
    /// </summary>
    public static class ProductionStatisticsManager
    {

        // 记录上一次更新的时间
        private static DateTime lastUpdateTime = DateTime.MinValue;
        // shiftStatistics 由单独的方法初始化
        private static List<ProductionStatistics.ShiftStatistics> shiftStatistics = InitializeShiftStatistics();

        // 定义一个事件，用于统计数据变化时通知其他部分
        public static event EventHandler<StatisticsChangedEventArgs> StatisticsChanged;
        //白班开始时间
        static TimeSpan dayShiftStartTime = TimeSpan.FromHours(7); // 默认白班开始时间早上 7点
        //夜班开始时间
        static TimeSpan nightShiftStartTime = TimeSpan.FromHours(19); // 默认夜班开始时间晚上 7点
        /// <summary>
        /// A new value takes effect on the next call to GetShiftType or HasEnteredNewDayShift. If
        /// it is at or after NightShiftStartTime, the day range in GetShiftType is empty and every
        /// time counts as Night.
        /// </summary>
        public static TimeSpan DayShiftStartTime
        {
            get { return dayShiftStartTime; }
            set { dayShiftStartTime = value; }
        }
        public static TimeSpan NightShiftStartTime
        {
            get { return nightShiftStartTime; }
            set { nightShiftStartTime = value; }
        }

        /// <summary>
        /// Runs as a static field initializer, so the list exists before any member is used. It
        /// holds one entry per shift, Day first, then Night.
        /// </summary>
        private static List<ProductionStatistics.ShiftStatistics> InitializeShiftStatistics()
        {
            return new List<ProductionStatistics.ShiftStatistics>
            {
                new ProductionStatistics.ShiftStatistics(ProductionStatistics.ShiftType.Day),
                new ProductionStatistics.ShiftStatistics(ProductionStatistics.ShiftType.Night)
            };
        }

        /// <summary>
        /// 更新生产统计数据。根据新的生产结果，更新相应班次的统计信息，并保存到文件。
        /// </summary>
        /// <param name="result">生产结果，应为 "OK" 或 "NG"，表示产品是否合格。</param>
        /// <returns>无返回值，该方法直接修改静态的统计数据。</returns>
        public static void UpdateStatistics(string result)
        {
            // 获取当前时间
            DateTime currentTime = DateTime.Now;

            // 检查是否进入新的生产日
            if (HasEnteredNewDayShift(currentTime))
            {
                // 重置统计数据
                ResetStatistics();
                // lastUpdateTime moves only here and on the first call, so the check compares
                // against the last reset.
                lastUpdateTime = currentTime;
            }

            // 动态计算班次类型
            ProductionStatistics.ShiftType currentShift = GetShiftType(currentTime);

            // 调用单独的方法来更新统计数据
            ShiftStatisticsCalculator.UpdateShiftStatistics(shiftStatistics, result, currentShift);

            // 将更新后的统计数据保存到文件
            ProductionStatisticsManager.SaveStatisticsToFile();

            // 触发统计数据变化事件
            OnStatisticsChanged(new StatisticsChangedEventArgs(shiftStatistics));
        }

        /// <summary>
        /// 判断是否进入新的生产日。根据上次记录时间是否早于最近一次白班开始时间来决定，夜班跨过午夜不算进入新的生产日。
        /// </summary>
        /// <param name="currentTime">当前系统时间。</param>
        /// <returns>如果进入新的生产日，返回 true；否则返回 false。</returns>
        private static bool HasEnteredNewDayShift(DateTime currentTime)
        {
            // On the first call the time is only recorded and no new day is reported, so counts
            // loaded from the file survive the first update of a session.
            if (lastUpdateTime == DateTime.MinValue)
            {
                lastUpdateTime = currentTime;
                return false;
            }

            // 生产日从白班开始时间算起，夜班跨过午夜仍属同一生产日
            var dayStart = currentTime.Date + DayShiftStartTime;
            // With a 07:00 start, a call at 02:00 on the 10th moves dayStart back to 07:00 on the
            // 9th. A lastUpdateTime of 20:00 on the 9th is not earlier, so nothing resets. At
            // 07:30 on the 10th, dayStart is 07:00 on the 10th, and the same lastUpdateTime causes
            // a reset.
            if (currentTime < dayStart) dayStart = dayStart.AddDays(-1);
            // A gap of several days still gives a single reset, because only the most recent day
            // start is compared.
            return lastUpdateTime < dayStart;
        }
        /// <summary>
        /// 根据当前时间获取班次类型
        /// </summary>
        /// <param name="currentTime">当前时间</param>
        /// <returns>返回班次类型</returns>
        private static ProductionStatistics.ShiftType GetShiftType(DateTime currentTime)
        {
            // With the defaults, 18:59 is Day, while 19:00 and 06:59 are Night. The night shift
            // covers both the evening and the early morning.
            TimeSpan timeOfDay = currentTime.TimeOfDay;
            // 根据开始时间动态计算班次
            if (timeOfDay >= DayShiftStartTime && timeOfDay < NightShiftStartTime)
            {
                return ProductionStatistics.ShiftType.Day;
            }
            else
            {
                return ProductionStatistics.ShiftType.Night;
            }
        }

        /// <summary>
        /// 重置统计数据。将班次统计数据中的 OK 数量和 NG 数量都重置为 0。
        /// </summary>
        private static void ResetStatistics()
        {
            // The existing objects are changed in place, so any list reference handed out earlier
            // through event args also shows zeros.
            foreach (var shift in shiftStatistics)
            {
                shift.Statistics.OKCount = 0;
                shift.Statistics.NGCount = 0;
            }
        }
        /// <summary>
        /// 触发统计数据变化事件
        /// </summary>
        /// <param name="e">统计数据变化事件参数</param>
        private static void OnStatisticsChanged(StatisticsChangedEventArgs e)
        {
            // The sender is null because the class is static. Handlers receive the live list, so
            // they also see later changes to it.
            StatisticsChanged?.Invoke(null, e);
        }

        /// <summary>
        /// 将当前统计数据保存到文件中，以 JSON 格式存储，文件名为 shiftStatistics.json。
        /// </summary>
        public static void SaveStatisticsToFile()
        {
            try
            {
                // These property names are read back by name in LoadStatisticsFromFile, so
                // renaming one here stops loading from finding it.
                var statisticsToSave = new
                {
                    DayShiftStartTime = dayShiftStartTime,
                    NightShiftStartTime = nightShiftStartTime,
                    //白班和夜班所有形式的产量数量统计只需要ng和ok的
                    ShiftStatistics = shiftStatistics.Select(stat => new
                    {
                        Type = stat.Type,
                        OKCount = stat.Statistics.OKCount,
                        NGCount = stat.Statistics.NGCount
                    }).ToList()
                };

                // 使用 Newtonsoft.Json 序列化统计数据
                string json = JsonConvert.SerializeObject(statisticsToSave, Newtonsoft.Json.Formatting.Indented);
                // Write errors are caught and logged inside SaveData, so they do not reach the
                // catch below.
                DataStorage.SaveData(json);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error saving statistics to file: {ex.Message}");
            }
        }

        /// <summary>
        /// 从文件中加载统计数据。以 JSON 格式读取 shiftStatistics.json 文件，并将其中的数据解析到统计数据结构中。
        /// </summary>
        public static void LoadStatisticsFromFile()
        {
            try
            {
                // An empty result leaves the start times and the current counts unchanged.
                string json = DataStorage.LoadData();
                if (!string.IsNullOrEmpty(json))
                {
                    // The assignments below run one at a time. A failure part way through keeps
                    // any start times already set, and the list keeps its previous contents.
                    var loadedData = JsonConvert.DeserializeObject<dynamic>(json);

                    // 解析时间并赋值给属性
                    DayShiftStartTime = (TimeSpan)loadedData.DayShiftStartTime;
                    NightShiftStartTime = (TimeSpan)loadedData.NightShiftStartTime;

                    // 解析统计数据并赋值给属性，确保每次都是新对象
                    shiftStatistics = ((IEnumerable<dynamic>)loadedData.ShiftStatistics)
                        .Select(item => new ProductionStatistics.ShiftStatistics(
                            (ProductionStatistics.ShiftType)item.Type,
                            new ProductionStatistics
                            {
                                OKCount = (int)item.OKCount,
                                NGCount = (int)item.NGCount
                            })).ToList();
                }
            }
            catch (Exception ex)
            {
                // The error is only logged, so the caller cannot tell that the load failed.
                Console.WriteLine($"Error loading statistics from file: {ex.Message}");
            }
        }


    }

    /// <summary>
    /// 统计数据变化事件参数类，用于传递统计数据变化的信息
    /// </summary>
    public class StatisticsChangedEventArgs : EventArgs
    {
        /// <summary>
        /// 班次统计数据列表
        /// </summary>
        public List<ProductionStatistics.ShiftStatistics> ShiftStatistics { get; private set; }

        //声明构造函数用于传递参数
        public StatisticsChangedEventArgs(List<ProductionStatistics.ShiftStatistics> shiftStatistics)
        {
            // This stores the caller's list itself, not a copy.
            ShiftStatistics = shiftStatistics;
        }
    }
}
