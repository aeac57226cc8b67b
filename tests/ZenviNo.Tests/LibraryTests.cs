/*
 * Tests the production statistics manager and the ini profile helper. The manager's private static
 * methods are reached by reflection: Call passes one DateTime to a named method, and
 * NewProductionDay first sets the private lastUpdateTime field so HasEnteredNewDayShift compares
 * it with the given time. The statistics test listens to StatisticsChanged to get the shift list.
 * The profile test round-trips typed values through sections of an ini file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using LCF_Csharp_DEMO;
using Xunit;

namespace ZenviNo.Tests
{
    public class LibraryTests
    {
        private static readonly Type manager = typeof(ProductionStatisticsManager);

        private static object Call(string method, DateTime time)
        {
            return manager.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { time });
        }

        private static bool NewProductionDay(DateTime last, DateTime now)
        {
            // lastUpdateTime is static, so the value set here stays in place for every later call
            // in the process.
            manager.GetField("lastUpdateTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, last);
            return (bool)Call("HasEnteredNewDayShift", now);
        }

        [Fact]
        public void DayShiftRunsFromSevenToNineteenAndTheRestIsNight()
        {
            DateTime day = new DateTime(2026, 3, 2);
            // One second before 7:00 is still night; 7:00 itself starts the day shift.
            Assert.Equal(ProductionStatistics.ShiftType.Night, Call("GetShiftType", day.AddHours(7).AddSeconds(-1)));
            Assert.Equal(ProductionStatistics.ShiftType.Day, Call("GetShiftType", day.AddHours(7)));
        }

        [Fact]
        public void CountsResetOnlyWhenADayShiftHasStartedSinceTheLastReset()
        {
            DateTime day = new DateTime(2026, 3, 2);
            // Hours are relative to the test day. MinValue never counts as a new day. From -4 to 2
            // crosses midnight but no 7:00, so there is no reset. From 2 to 7 reaches the day
            // start. From 7 to 18 stays within one day shift. From -4 to 2 on the next day passes
            // a 7:00 in between.
            Assert.False(NewProductionDay(DateTime.MinValue, day.AddHours(8)));
            Assert.False(NewProductionDay(day.AddHours(-4), day.AddHours(2)));
            Assert.True(NewProductionDay(day.AddHours(2), day.AddHours(7)));
            Assert.False(NewProductionDay(day.AddHours(7), day.AddHours(18)));
            Assert.True(NewProductionDay(day.AddHours(-4), day.AddDays(1).AddHours(2)));
        }

        [Fact]
        public void OkAndNgAreCountedInTheCurrentShiftAndSurviveTheFile()
        {
            List<ProductionStatistics.ShiftStatistics> shifts = null;
            EventHandler<StatisticsChangedEventArgs> changed = (s, e) => shifts = e.ShiftStatistics;
            ProductionStatisticsManager.StatisticsChanged += changed;
            try
            {
                // An empty result is not counted but still raises the event, which captures the
                // shift list before any counts change.
                ProductionStatisticsManager.UpdateStatistics("");
                ProductionStatistics.ShiftType now = (ProductionStatistics.ShiftType)Call("GetShiftType", DateTime.Now);
                ProductionStatistics current = shifts.Single(x => x.Type == now).Statistics;
                ProductionStatistics other = shifts.Single(x => x.Type != now).Statistics;
                int ok = current.OKCount, ng = current.NGCount, otherTotal = other.TotalCount;
                // Only the exact strings OK and NG are counted: ok and pass change neither count,
                // so OK rises by 2 and NG by 1, and the other shift is unchanged.
                foreach (string result in new[] { "OK", "NG", "OK", "ok", "pass" })
                    ProductionStatisticsManager.UpdateStatistics(result);
                Assert.Equal(ok + 2, current.OKCount);
                Assert.Equal(ng + 1, current.NGCount);
                Assert.Equal(otherTotal, other.TotalCount);
                // Yield is 0 when no parts are counted; otherwise it is the OK share as a
                // percentage, so 3 OK of 4 gives 75.0.
                Assert.Equal(0, new ProductionStatistics().Yield);
                Assert.Equal(75.0, new ProductionStatistics { OKCount = 3, NGCount = 1 }.Yield);

                // The file is kept, one more OK is counted, then the old file is written back and
                // reloaded. The count returning to ok + 2 shows that LoadStatisticsFromFile
                // replaces the in-memory counts with the file's.
                string saved = File.ReadAllText("shiftStatistics.json");
                ProductionStatisticsManager.UpdateStatistics("OK");
                File.WriteAllText("shiftStatistics.json", saved);
                ProductionStatisticsManager.LoadStatisticsFromFile();
                ProductionStatisticsManager.UpdateStatistics("");
                Assert.Equal(ok + 2, shifts.Single(x => x.Type == now).Statistics.OKCount);
            }
            finally { ProductionStatisticsManager.StatisticsChanged -= changed; }
        }

        [Fact]
        public void ProfileValuesComeBackWithTheirTypesFromTheirSections()
        {
            const string file = "library.ini";
            // Repeating a segment 20 times gives a long value, which must still come back whole.
            string path = @"C:\GarreTor\ZenviNo\Vision\Images\" + string.Join("\\", Enumerable.Repeat("Line_2", 20)) + ".bmp";
            File.Delete(file);
            ProfilesOPClass profiles = new ProfilesOPClass();
            // Sensor is written twice: the second call changes name and adds keys, exposure from
            // the first call survives, and sections keep the order in which they were first
            // written.
            profiles.saveConfigToFile(file, "Sensor", new Dictionary<string, object> { { "exposure", 1 }, { "name", "old" } });
            profiles.saveConfigToFile(file, "Axis", new Dictionary<string, object> { { "on", true } });
            profiles.saveConfigToFile(file, "Sensor", new Dictionary<string, object> { { "name", "a_b" }, { "gain", 2.5 }, { "path", path } });

            Assert.Equal(new[] { "Sensor", "Axis" }, profiles.getAllSectionNames(file));
            // map supplies both the keys to read and the type each value comes back as. on is not
            // in Sensor, so it keeps its false default.
            Dictionary<string, object> map = new Dictionary<string, object> { { "exposure", 0 }, { "name", "" }, { "gain", 0.0 }, { "on", false }, { "path", "" } };
            Assert.True(profiles.loadConfigFromFile(file, "Sensor", ref map));
            Assert.Equal(1, map["exposure"]);
            Assert.Equal("a_b", map["name"]);
            Assert.Equal(2.5, map["gain"]);
            Assert.Equal(false, map["on"]);
            Assert.Equal(path, map["path"]);
            // A file that does not exist gives an empty section list and no error.
            Assert.Empty(profiles.getAllSectionNames("missing.ini"));
            File.Delete(file);
        }
    }
}
