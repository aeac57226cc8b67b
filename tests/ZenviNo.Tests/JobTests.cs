/*
 * Exercises job management on the shared Project.Instance engine: creating jobs with and without a
 * number or from presets, cloning one or many, deleting, saving and reloading the project, and
 * exporting and importing a job file. The dialogs that Cthread opens are answered by the handlers
 * passed to Ui.Answer, in the order the code asks for them. Foreign serializes a type no job file
 * holds, so the import test can check that such a file is refused and logged without that object
 * being built.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Xunit;

namespace ZenviNo.Tests
{
    public class JobTests
    {
        /// <summary>
        /// Returns null when no job has that name, which the tests use to check that a job was not
        /// created.
        /// </summary>
        private static Cthread Job(string name)
        {
            return Project.Instance.curEngine.L_jobList.FirstOrDefault(j => j.jobName == name);
        }

        [Fact]
        public void FirstNewJobAsksForASchemeThenCreatesTheJobWithItsTool()
        {
            Ui.Fresh();
            // With no scheme yet, the first CreateJob shows a message box and then asks for a
            // scheme name. The job itself needs a second call.
            Assert.Equal(2, Ui.Answer(() => Cthread.CreateJob(), Ui.On<UI_MessageBox>(m => { }), Ui.Input("S1")));
            Assert.Equal("S1", Project.Instance.curEngine.schemeName);

            Ui.Answer(() => Cthread.CreateJob(), Ui.Input("A"));
            Assert.Equal("A", UI_Tool.M_instance.jobView.SelectedNode.Text);
            Assert.Equal("A", UI_Job.M_instance.lbl_jobName.Text);
            // A new default job starts with one tool, whose module name is the AcqImageTool
            // display name with 0 appended.
            Assert.Equal(new[] { "采集图像0" }, Job("A").L_toolList.Select(t => t.ModuleParam.ModuleName));
            Assert.Equal("采集图像0", Cthread.GetJobTree("A").Nodes[0].Text);
        }

        [Fact]
        public void NewJobTakesTheLowestFreeIdAndLineAngleStartsAt100()
        {
            Ui.Scheme("A", "B");
            // With A moved to id 5, id 0 is free, so C is expected to take 0 and not one past the
            // highest id. D is a lineangle job and is expected to start at 100.
            Job("A").ProjectInfo.ProjectID = 5;
            Ui.Answer(() => Cthread.CreateJob(), Ui.Input("C"));
            Ui.Answer(() => Cthread.CreateJob(Ctheadmodel.lineangle), Ui.Input("D"));
            Assert.Equal(0, Job("C").ProjectInfo.ProjectID);
            Assert.Equal(100, Job("D").ProjectInfo.ProjectID);
        }

        [Fact]
        public void PresetWithoutToolsStillCreatesTheJob()
        {
            Ui.Scheme();
            Ui.Answer(() => Cthread.CreateJob(Ctheadmodel.shapemodels), Ui.Input("A"));
            Assert.NotNull(Job("A"));
            // The shapemodels preset is expected to add no tools, and creation must still finish
            // without logging the failure message.
            Assert.DoesNotContain("创建流程失败", Ui.Log());
        }

        [Fact]
        public void NewJobWithNumberRefusesDuplicatesAndBackslashAndAsksAgainAfterANonNumber()
        {
            Ui.Scheme("A");
            string tip = null;
            // Three replies to the name-and-number form: a duplicate name, a name with a
            // backslash, then a valid one. Each refusal is followed by a message box, after which
            // the form is shown again.
            var select = Ui.On<UI_IntputSelect>(f => { f.txt_input.TextStr = "A"; f.txt_num.TextStr = "7"; });
            var rename = Ui.On<UI_IntputSelect>(f => { f.txt_input.TextStr = "x\\y"; f.txt_num.TextStr = "7"; });
            var good = Ui.On<UI_IntputSelect>(f => { f.txt_input.TextStr = "B"; f.txt_num.TextStr = "7"; });
            Ui.Answer(Cthread.CreateAOIJob, select, Ui.On<UI_MessageBox>(m => tip = m.lbl_info.Text), rename, Ui.On<UI_MessageBox>(m => { }), good);
            Assert.Contains("已存在此名称的流程", tip);
            Assert.Equal(7, Job("B").ProjectInfo.ProjectID);
            Assert.Null(Job("x\\y"));

            // A non-number in the number box brings the form back; cancelling it creates nothing,
            // and Ui.Answer reports 2.
            Assert.Equal(2, Ui.Answer(Cthread.CreateAOIJob, Ui.On<UI_IntputSelect>(f => { f.txt_input.TextStr = "C"; f.txt_num.TextStr = "seven"; }), Ui.On<UI_IntputSelect>(f => { }, DialogResult.Cancel)));
            Assert.Null(Job("C"));
            Assert.DoesNotContain("创建流程失败", Ui.Log());
        }

        [Fact]
        public void CloneCopiesTheSelectedJobUnderANewNameAndFreeId()
        {
            Ui.Scheme("A", "B");
            UI_Tool.M_instance.jobView.SelectedNode = UI_Tool.M_instance.jobView.Nodes[0];
            // Cloning under the existing name B is refused with a message box before A2 is
            // accepted. The clone is expected to get id 2, the lowest id not held by A or B.
            Ui.Answer(Cthread.CloneJob, Ui.Input("B"), Ui.On<UI_MessageBox>(m => { }), Ui.Input("A2"));
            Cthread clone = Job("A2");
            Assert.Equal(2, clone.ProjectInfo.ProjectID);
            // The clone's tools are separate objects, not shared references, and each names the
            // clone as its job.
            Assert.NotSame(Job("A").L_toolList[0], clone.L_toolList[0]);
            Assert.Equal("A2", clone.L_toolList[0].jobName);
            Assert.Equal(3, UI_Tool.M_instance.jobView.Nodes.Count);

            // Loading an existing job again through either LoadJob overload must not add another
            // tree node.
            Cthread.LoadJob(Job("A"));
            Cthread.LoadJob1(Job("A"));
            Assert.Equal(3, UI_Tool.M_instance.jobView.Nodes.Count);
        }

        [Fact]
        public void BatchCloneStopsAtTheFirstExistingName()
        {
            Ui.Scheme("A", "Q_2");
            UI_Tool.M_instance.jobView.SelectedNode = UI_Tool.M_instance.jobView.Nodes[0];
            // After the confirm and a count of 4, the clones Q_0 and Q_1 are made. The existing
            // Q_2 stops the batch with a message box, so Q_3 is never made.
            Ui.Answer(Cthread.CloneMuchJob, Ui.On<UI_ConfirmBox>(f => { }, DialogResult.Yes), Ui.Input("4"), Ui.On<UI_MessageBox>(m => { }));
            Assert.NotNull(Job("Q_0"));
            Assert.NotNull(Job("Q_1"));
            Assert.Null(Job("Q_3"));
        }

        [Fact]
        public void DeleteAsksAndDeleteAllRemovesEveryJob()
        {
            Ui.Scheme("A", "B", "C");
            UI_Tool.M_instance.jobView.SelectedNode = UI_Tool.M_instance.jobView.Nodes[1];
            // Answering No to the confirm leaves the selected job in place.
            Ui.Answer(Cthread.DeleteJob, Ui.On<UI_ConfirmBox>(f => { }, DialogResult.No));
            Assert.NotNull(Job("B"));
            Ui.Answer(Cthread.DeleteJob, Ui.On<UI_ConfirmBox>(f => { }, DialogResult.Yes));
            Assert.Null(Job("B"));
            Assert.Equal(new[] { "A", "C" }, UI_Tool.M_instance.jobView.Nodes.Cast<TreeNode>().Select(n => n.Text));

            // DelectALLjob asks nothing and clears the job list, the tree and
            // Cthread.Jobcontrolpanels together.
            Cthread.DelectALLjob();
            Assert.Empty(Project.Instance.curEngine.L_jobList);
            Assert.Empty(UI_Tool.M_instance.jobView.Nodes);
            Assert.Empty(Cthread.Jobcontrolpanels);
        }

        [Fact]
        public void SavedProjectIsListedAgainAfterARestart()
        {
            Ui.Scheme("A", "B");
            Project.SaveProject();
            // After Ui.Fresh, the job names and tools checked below are expected to come from the
            // project file that LoadProject reads.
            Ui.Fresh();
            Solution.LoadProject();
            Assert.Equal(new[] { "A", "B" }, UI_Tool.M_instance.jobView.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal("采集图像0", Cthread.GetJobTree("B").Nodes[0].Text);
            File.Delete(Project.ProjectFile);
        }
    
        [Fact]
        public void ExportedJobImportsBackWithTheSameTools()
        {
            Ui.Scheme("A");
            string file = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory), "A.job");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.Delete(file);
            // ExportJob is expected to write A.job to the desktop when its dialog is accepted with
            // the default button.
            Ui.Answer(Cthread.ExportJob, f => { f.AcceptButton.PerformClick(); return true; });
            Assert.True(File.Exists(file));

            Cthread.DelectALLjob();
            // Importing into an empty job list restores A with its tool and its tree node.
            Cthread.LoadJob(file);
            Assert.Equal(new[] { "采集图像0" }, Job("A").L_toolList.Select(t => t.ModuleParam.ModuleName));
            Assert.Equal("A", UI_Tool.M_instance.jobView.Nodes[0].Text);

            // Foreign.Save overwrites the export with a serialized type that no job file holds.
            // The import must log the error and never start building that object.
            Foreign.Save(file);
            Cthread.LoadJob(file);
            Assert.False(Foreign.made);
            Assert.Contains("流程导入异常", Ui.Log());
            File.Delete(file);
        }
    }

    /// <summary>
    /// A type no job or tool file holds; noted when an import makes one.
    /// </summary>
    [Serializable]
    public class Foreign
    {
        /// <summary>
        /// Set by the deserialization callback, so it shows whether a load began building a
        /// Foreign.
        /// </summary>
        public static bool made;

        /// <summary>
        /// OnDeserializing runs before the fields are filled in during binary deserialization.
        /// </summary>
        [OnDeserializing]
        private void Made(StreamingContext context)
        {
            made = true;
        }

        public static void Save(string file)
        {
            // Cleared before saving, so a true value can only come from a later load.
            made = false;
            using (Stream stream = File.Create(file)) new BinaryFormatter().Serialize(stream, new Foreign());
        }
    }
}
