/*
 * Runs jobs through the job panel buttons and the static Cthread entry points. Step is a ToolBase
 * that records its module name in the shared ran list and returns scripted results, so the order
 * of names shows which tools ran, were skipped or repeated. Job resets the scheme to one job A and
 * swaps in the given steps. Until pumps Windows messages while it waits, for runs that finish on
 * another thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using HalconDotNet;
using Plugin.AcqImage;
using Xunit;

namespace ZenviNo.Tests
{
    public class RunTests
    {
        /// <summary>
        /// A tool that notes each run and answers the given results in turn (the last repeats).
        /// </summary>
        private class Step : ToolBase
        {
            /// <summary>
            /// Static and shared by every Step; Job clears it before each scenario.
            /// </summary>
            public static List<string> ran = new List<string>();
            private readonly bool[] results;
            private int calls;

            public Step(string name, string plugin = "", params bool[] results)
            {
                ModuleParam.ModuleName = name;
                ModuleParam.PluginName = plugin;
                // With no results given, a step always succeeds.
                this.results = results.Length == 0 ? new[] { true } : results;
            }

            public override bool ExeModule()
            {
                ran.Add(ModuleParam.ModuleName);
                // Math.Min holds the index at the last entry, so the results true, true, false
                // answer true twice and then false on every later call. calls is kept per
                // instance.
                return results[Math.Min(calls++, results.Length - 1)];
            }
        }

        private static Cthread Job(params Step[] steps)
        {
            Ui.Scheme("A");
            Step.ran.Clear();
            Cthread job = Project.Instance.curEngine.L_jobList[0];
            // With no steps given, the job keeps the tools the scheme created, which the run-once
            // test expects to begin with an AcqImageTool.
            if (steps.Length > 0) job.L_toolList = steps.ToList<ToolBase>();
            return job;
        }

        private static void Until(Func<bool> done)
        {
            // Waits up to 500 times at 10 ms, about five seconds, then asserts the condition once
            // more so that a timeout fails the test.
            for (int i = 0; i < 500 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(done());
        }

        [Fact]
        public void RunOnceShowsTheImageAndKeepsItsOutputThroughASave()
        {
            Cthread job = Job();
            string file = Path.GetFullPath("run.png");
            // A 4 by 3 image with one red pixel. Comparing two pixels of the shown bitmap checks
            // that the content was drawn, not just the size.
            using (Bitmap bitmap = new Bitmap(4, 3))
            {
                bitmap.SetPixel(0, 0, Color.Red);
                bitmap.Save(file);
            }
            ((AcqImageTool)job.L_toolList[0]).imagePath = file;
            UI_Job.M_instance.btn_runOnce.PerformClick();

            Bitmap shown = (Bitmap)UI_ImageWin.M_instance.pictureBox.Image;
            Assert.Equal(new Size(4, 3), shown.Size);
            Assert.NotEqual(shown.GetPixel(1, 0), shown.GetPixel(0, 0));
            Assert.True(UI_Job.M_instance.btn_runOnce.Enabled);
            TreeView tree = Cthread.GetJobTree("A");
            // Clearing the selection and then setting it makes the tree raise a selection change
            // even if this node was already selected.
            tree.SelectedNode = null;
            tree.SelectedNode = tree.Nodes[0];
            Project.SaveProject();
            List<string> types, names;
            // Outputs are looked up by module name, and a single value by module name, a dot and
            // the output name. These match what AcqImageTool.ExeModule puts in m_OutPutMap.
            job.GetOutDataType("采集图像0", out types, out names);
            Assert.Equal(new[] { "HImage" }, types);
            Assert.Equal(new[] { "图像" }, names);
            Assert.IsType<HImage>(job.GeOutPutParamByNamestring("采集图像0.图像", "HImage"));
            File.Delete(file);
            File.Delete(Project.ProjectFile);

            // The scheme's job to run names no job: only the not-found message shows.
            Cthread.h_kvisionrun = true;
            Project.Instance.curEngine.Selectjobname = "B";
            Ui.Answer(UI_Job.M_instance.btn_runOnce.PerformClick, Ui.On<UI_MessageBox>(m => { }));
            // h_kvisionrun is static, so it is reset straight after the click.
            Cthread.h_kvisionrun = false;
            Assert.DoesNotContain("流程运行异常", Ui.Log());
        }

        [Fact]
        public void LoopButtonRunsTheJobUntilStopped()
        {
            Cthread job = Job(new Step("B"));
            Button loop = UI_Job.M_instance.btn_runLoop;
            loop.PerformClick();
            // The button caption changes to 停止 while looping, and the job stays in RunCycle while
            // at least three runs are seen.
            Assert.Equal("停止", loop.Text);
            Until(() => Step.ran.Count >= 3);
            Assert.Equal(RunMode.RunCycle, job.RunMode);

            loop.PerformClick();
            Assert.Equal("连续运行", loop.Text);
            Until(() => job.RunMode == RunMode.None);
            // Once RunMode is None, the run count must not grow over the next 50 ms, which shows
            // the loop has ended.
            int count = Step.ran.Count;
            Thread.Sleep(50);
            Assert.Equal(count, Step.ran.Count);
        }

        [Fact]
        public void WorkerPicksUpRunCurTaskJob()
        {
            Cthread job = Job(new Step("B"));
            // RunCurTaskJob hands the job to a worker and returns; exactly one run is expected.
            Cthread.RunCurTaskJob();
            Until(() => job.RunMode == RunMode.None && Step.ran.Count == 1);
        }

        [Fact]
        public void BranchesAndLoopsJumpAndDisabledToolsAreSkipped()
        {
            // The first 条件分支 step returns false, so B is skipped and the run continues at 否则0 and
            // C, then 结束0. D has IsUse false and never runs.
            Job(new Step("如果0", "条件分支", false), new Step("B"), new Step("否则0", "条件分支"), new Step("C"),
                new Step("结束0", "条件分支"), new Step("D") { ModuleParam = { IsUse = false } });
            Cthread.RunCurJob();
            Assert.Equal("如果0 否则0 C 结束0", string.Join(" ", Step.ran));

            // When the branch answers true, B runs and the run jumps to 结束0 without running 否则0 or
            // C.
            Job(new Step("如果0", "条件分支", true), new Step("B"), new Step("否则0", "条件分支"), new Step("C"), new Step("结束0", "条件分支"));
            Cthread.RunCurJob();
            Assert.Equal("如果0 B 结束0", string.Join(" ", Step.ran));

            // The loop start answers true, true, false. Each true runs B and 循环结束0 and jumps back;
            // the false leaves the loop and goes straight to C.
            Job(new Step("循环开始0", "循环工具", true, true, false), new Step("B"), new Step("循环结束0", "循环工具"), new Step("C"));
            Cthread.RunCurJob();
            Assert.Equal("循环开始0 B 循环结束0 循环开始0 B 循环结束0 循环开始0 C", string.Join(" ", Step.ran));
        }
    }
}
