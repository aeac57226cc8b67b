/*
 * Drives a job's tool tree through the program's own handlers, building the events that clicks,
 * drags and label edits would raise. Each test first calls NewJob, which builds a scheme with one
 * job "A" and resets the shared static job and tree fields. The tests then work through
 * right-click menu items, drops, renames and dialogs. Modal dialogs are answered by Ui.Answer
 * while they run. Nodes checks that the tree's texts and the job's tool list stay in the same
 * order.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using HalconDotNet;
using Plugin.AcqImage;
using VisionCore.Component;
using Xunit;

namespace ZenviNo.Tests
{
    public class ToolTests
    {
        /// <summary>
        /// Shared by every test and reset by NewJob; the language test reassigns both after
        /// reloading the project, because the reload builds a new job and tree.
        /// </summary>
        private static Cthread job;
        private static TreeView tree;

        /// <summary>
        /// Creating the job already adds one tool, named 采集图像0, so the loop adds tools - 1 more at
        /// the end of the list.
        /// </summary>
        private static void NewJob(int tools = 1)
        {
            Ui.Scheme("A");
            job = Project.Instance.curEngine.L_jobList[0];
            tree = Cthread.GetJobTree("A");
            for (int i = 1; i < tools; i++) UI_Tool.M_instance.AddTool("采集图像");
        }

        private static string[] Nodes()
        {
            string[] nodes = tree.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
            // The tree alone could hide a mismatch, so every check on node order also checks the
            // tool list order.
            Assert.Equal(nodes, job.L_toolList.Select(t => t.ModuleParam.ModuleName));
            return nodes;
        }

        /// <summary>
        /// The tool menu item, built by a right click on the node as the tree does.
        /// </summary>
        private static ToolStripItem Item(int node, int item)
        {
            tree.SelectedNode = tree.Nodes[node];
            // A right button click with a click count of 2 at the tree's origin; the handler
            // builds the menu for the selected node. The tests use the indexes as follows: 0 runs
            // the tool, 1 toggles it, 3 holds export and import, 6 deletes, 7 renames, 8 sets a
            // remark, and 9 and 10 enable and disable all tools.
            job.TVW_MouseClick(tree, new MouseEventArgs(MouseButtons.Right, 2, 0, 0, 0));
            return Cthread.rightClickMenu.Items[item];
        }

        private static DragEventArgs Drop(object data, int y)
        {
            // DragEventArgs carries screen coordinates, so a point inside the tree (x = 30) is
            // converted; y picks the node the drop lands on.
            Point p = tree.PointToScreen(new Point(30, y));
            return new DragEventArgs(new DataObject(data), 0, p.X, p.Y, DragDropEffects.Move, DragDropEffects.Move);
        }

        /// <summary>
        /// Renames through the menu's "重命名" and the tree's label edit.
        /// </summary>
        private static void Rename(int node, string name)
        {
            // Item 7 opens the in-place label edit that Type then completes.
            Item(node, 7).PerformClick();
            Type(name);
        }

        private static void Type(string name)
        {
            // While a label is being edited, the tree holds the edit box as a child control;
            // EndEdit(false) commits the edit instead of cancelling it.
            tree.Controls.OfType<TextBox>().First().Text = name;
            tree.SelectedNode.EndEdit(false);
        }

        [Fact]
        public void DroppingAPaletteToolOnAJobAppendsOrInsertsItAndAnUnknownToolIsNotInstalled()
        {
            NewJob();
            // As the palette's ItemDrag sets them before the drag starts.
            UI_Tool.m_DragNode = UI_Tool.M_instance.tvw_tools.Nodes[0].Nodes[0];
            // The palette tree's Tag holds the MoveTreeView value that marks a drag as coming from
            // the palette.
            UI_Tool.m_MoveFrom = (MoveTreeView)Convert.ToInt32(UI_Tool.M_instance.tvw_tools.Tag);
            // y = 40 lies below the single node, so 采集图像1 is added at the end; y = 5 lands on the
            // first node, so 采集图像2 goes before it.
            job.tvw_job_DragDrop(tree, Drop(UI_Tool.m_DragNode, 40));
            job.tvw_job_DragDrop(tree, Drop(UI_Tool.m_DragNode, 5));
            // The drag node is cleared so that later drops count as moves within the job.
            UI_Tool.m_DragNode = null;
            Assert.Equal(new[] { "采集图像2", "采集图像0", "采集图像1" }, Nodes());

            UI_Tool.M_instance.AddTool("模板匹配");
            // The palette has no tool with this name, so only a log line results and the tool
            // count stays at 3.
            Assert.Contains("工具 [模板匹配] 未安装", Ui.Log());
            Assert.Equal(3, job.L_toolList.Count);
        }

        [Fact]
        public void ToolMenuItemsDoWhatTheirLabelsSay()
        {
            NewJob();
            Item(0, 0).PerformClick();
            // Running the new tool before any image path is set ends in the logged error.
            Assert.Contains("执行模块异常", Ui.Log());
            Item(0, 4).PerformClick();
            Item(0, 5).PerformClick();
            Item(0, 5).PerformClick();
            // One click on item 4 and two on item 5 add 采集图像1 and then 采集图像2, each placed first;
            // Distinct shows they are separate objects and not one instance listed twice.
            Assert.Equal(new[] { "采集图像2", "采集图像1", "采集图像0" }, Nodes());
            Assert.Equal(3, job.L_toolList.Distinct().Count());

            Item(2, 1).PerformClick();
            Assert.Equal(Color.DarkGray, tree.Nodes[2].ForeColor);
            // After disabling, the node turns gray and the same menu item now reads "启用".
            Assert.Equal("启用", Item(2, 1).Text);
            Item(0, 9).PerformClick();
            Assert.All(job.L_toolList, t => Assert.True(t.ModuleParam.IsUse));
            Assert.Equal(Color.Black, tree.Nodes[2].ForeColor);
            Item(0, 10).PerformClick();
            Assert.All(job.L_toolList, t => Assert.False(t.ModuleParam.IsUse));
            Assert.All(tree.Nodes.Cast<TreeNode>(), n => Assert.Equal(Color.DarkGray, n.ForeColor));

            Ui.Answer(() => Item(1, 8).PerformClick(), Ui.Input("front"));
            Assert.Equal("front", job.L_toolList[1].ModuleParam.ModuleRemarks);
            Item(0, 11).PerformClick();
            Item(2, 11).PerformClick();
            // Item 11 moves 采集图像2 from first to last; clicked again on the last node, it changes
            // nothing.
            Assert.Equal(new[] { "采集图像1", "采集图像0", "采集图像2" }, Nodes());

            // Answering No leaves the tools as they are; the Yes on the next line removes 采集图像2.
            Ui.Answer(() => Item(1, 6).PerformClick(), Ui.On<UI_ConfirmBox>(f => { }, DialogResult.No));
            Ui.Answer(() => Item(2, 6).PerformClick(), Ui.On<UI_ConfirmBox>(f => { }, DialogResult.Yes));
            Assert.Equal(new[] { "采集图像1", "采集图像0" }, Nodes());
        }

        [Fact]
        public void DoubleClickOpensTheSettingsFormRunReadsTheImageAndTheSecondWindowShowsIt()
        {
            NewJob();
            string png = Path.GetFullPath("tool.png");
            // A 4x3 PNG in the working directory gives the tool an image to read.
            using (Bitmap b = new Bitmap(4, 3)) b.Save(png, ImageFormat.Png);
            Rectangle r = tree.Nodes[0].Bounds;
            // A double-click inside node 0's bounds opens the settings form; the test fills in the
            // path and the form closes with OK.
            Ui.Answer(() => job.TVW_DoubleClick(tree, new MouseEventArgs(MouseButtons.Left, 2, r.X + 5, r.Y + 5, 0)), Ui.On<AcqImageForm>(f => f.tbx_path.Text = png));
            Item(0, 0).PerformClick();
            Assert.IsType<HImage>(job.m_OutPutMap["采集图像0"]["图像"]["值"]);
            // Exactly one dialog must open, the image window, bound to this job's first tool.
            Assert.Equal(1, Ui.Answer(() => job.Serialtoollist("采集图像0"), Ui.On<AcqImageWin>(f => Assert.Same(job.L_toolList[0], f.ModuleObjBase))));
            File.Delete(png);
        }

        [Fact]
        public void ExportedToolImportsAsANewToolAndARenameToATakenNameIsRefused()
        {
            NewJob();
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "采集图像0.tool");
            // The desktop folder may not exist where the tests run, and a leftover export from an
            // earlier run is removed.
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.Delete(file);
            // A plain answer accepts whatever modal dialog opens, here the export dialog as it
            // stands.
            Ui.Answer(() => ((ToolStripMenuItem)Item(0, 3)).DropDownItems[0].PerformClick(), f => { f.AcceptButton.PerformClick(); return true; });
            Action import = () => Ui.Answer(() => ((ToolStripMenuItem)Item(0, 3)).DropDownItems[1].PerformClick(), f => { f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file; f.AcceptButton.PerformClick(); return true; });
            import();
            // The imported copy gets the next name, 采集图像1, and is placed first.
            Assert.Equal(new[] { "采集图像1", "采集图像0" }, Nodes());
            // Once Foreign.Save has overwritten the file, the import must fail: nothing is made
            // and the import error is logged.
            Foreign.Save(file);
            import();
            Assert.False(Foreign.made);
            Assert.Contains("模块导入异常", Ui.Log());
            File.Delete(file);

            string tip = null;
            Ui.Answer(() => Rename(0, "采集图像0"), Ui.On<UI_MessageBox>(m => tip = m.lbl_info.Text));
            Assert.Contains("已存在此名称的工具", tip);
            Assert.Equal("采集图像1", tree.Nodes[0].Text);
            // Renaming a node to its own name raises no message box, so no dialog is answered.
            Assert.Equal(0, Ui.Answer(() => Type("采集图像1"), Ui.On<UI_MessageBox>(m => { })));
            Rename(0, "相机");
            Assert.Equal(new[] { "相机", "采集图像0" }, Nodes());

            // As under a debugger, touching the tree from another thread throws.
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                // Clearing the name is refused; the loop pumps messages for about 200 ms so that
                // any follow-up work runs while cross-thread checks are active.
                Rename(0, "");
                for (int i = 0; i < 20; i++) { Application.DoEvents(); Thread.Sleep(10); }
            }
            finally
            {
                Control.CheckForIllegalCrossThreadCalls = false;
            }
            Assert.Equal("相机", tree.Nodes[0].Text);
            Assert.DoesNotContain("取消重命名异常", Ui.Log());
        }

        [Fact]
        public void DraggingAToolReordersTheJobAndALoopStartTakesItsEndAlong()
        {
            NewJob(5);
            UI_Tool.m_DragNode = null;
            // With no palette drag node set, dropping node 4 on node 1 moves 采集图像4 in front of
            // 采集图像1.
            job.tvw_job_DragDrop(tree, Drop(tree.Nodes[4], tree.Nodes[1].Bounds.Y + 5));
            Assert.Equal(new[] { "采集图像0", "采集图像4", "采集图像1", "采集图像2", "采集图像3" }, Nodes());

            Rename(1, "循环开始1");
            Rename(3, "循环结束1");
            // The start sits two places before its end; dropped before 采集图像3, it keeps that
            // distance, so the end follows 采集图像3.
            job.tvw_job_DragDrop(tree, Drop(tree.Nodes[1], tree.Nodes[4].Bounds.Y + 5));
            Assert.Equal(new[] { "采集图像0", "采集图像1", "循环开始1", "采集图像3", "循环结束1" }, Nodes());

            // A point below the last node sends 采集图像0 to the end.
            job.tvw_job_DragDrop(tree, Drop(tree.Nodes[0], tree.Nodes[4].Bounds.Bottom + 20));
            Assert.Equal(new[] { "采集图像1", "循环开始1", "采集图像3", "循环结束1", "采集图像0" }, Nodes());

            // An end that cannot keep its distance goes last; a start dropped on its own end stays.
            job.tvw_job_DragDrop(tree, Drop(tree.Nodes[4], tree.Nodes[2].Bounds.Y + 5));
            // Moving 采集图像0 inside the loop widens it to three places. With the start placed before
            // 采集图像3, its end would land at index 5, past the list, so it goes last instead.
            job.tvw_job_DragDrop(tree, Drop(tree.Nodes[1], tree.Nodes[3].Bounds.Y + 5));
            string[] loop = { "采集图像1", "采集图像0", "循环开始1", "采集图像3", "循环结束1" };
            Assert.Equal(loop, Nodes());
            // Dropping the start onto its own end changes nothing.
            job.tvw_job_DragDrop(tree, Drop(tree.Nodes[2], tree.Nodes[4].Bounds.Y + 5));
            Assert.Equal(loop, Nodes());
        }

        [Fact]
        public void LinkDialogListsTheEarlierToolsAndReturnsThePickedImage()
        {
            NewJob(2);
            LinkControls link = new LinkControls { DataType = DataType.图像 };
            using (Form host = new Form())
            {
                host.Controls.Add(link);
                host.Show();
                // Row 0, column 1 of the link grid is the first tool's image output.
                Ui.Answer(((Button)link.Controls.Find("bt_Link", true)[0]).PerformClick, Ui.On<UI_Link>(f => f.dgv_link.CurrentCell = f.dgv_link[1, 0]));
            }
            Assert.Equal("采集图像0.图像", link.Text);
            Assert.Equal("图像", link.selectstr);
        }

        [Fact]
        public void NewToolsTakeTheLowestFreeNumberThenASuffixAndStopAfter100()
        {
            NewJob(3);
            // Deleting 采集图像1 frees that name, so the next AddTool takes 采集图像1 again; after
            // renaming 采集图像0 to 采集图像3, the next tool becomes 采集图像3_1.
            Ui.Answer(() => Item(1, 6).PerformClick(), Ui.On<UI_ConfirmBox>(f => { }, DialogResult.Yes));
            UI_Tool.M_instance.AddTool("采集图像");
            Rename(0, "采集图像3");
            UI_Tool.M_instance.AddTool("采集图像");
            Assert.Equal(new[] { "采集图像3", "采集图像2", "采集图像1", "采集图像3_1" }, Nodes());

            // These 101 plain nodes sit in the tree but not in the tool list, so every candidate
            // name is taken. AddTool then shows one message box and adds nothing.
            for (int i = 0; i <= 100; i++) tree.Nodes.Add(i == 0 ? "采集图像4" : "采集图像4_" + i);
            Assert.Equal(1, Ui.Answer(() => UI_Tool.M_instance.AddTool("采集图像"), Ui.On<UI_MessageBox>(m => { })));
            Assert.Equal(4, job.L_toolList.Count);
        }

        [Fact]
        public void ToolNamesTranslateKeepingTheirNumberAndJapaneseHoverTracksTheNode()
        {
            NewJob(2);
            // The saved project is what LoadProject reads back under Japanese.
            Project.SaveProject();
            try
            {
                Machine.language = Language.Jpn;
                // The translation keeps the _2 suffix of the name.
                Assert.Equal("画像を収集する_2", Machine.TranslationStr("จับภาพ_2"));
                Ui.Fresh();
                Solution.LoadProject();
                File.Delete(Project.ProjectFile);
                job = Project.Instance.curEngine.L_jobList[0];
                tree = Cthread.GetJobTree("A");
                // The nodes show the Japanese names, the tools keep the saved ones: no tool is found.
                Item(1, 1).PerformClick();
                Assert.True(job.L_toolList[0].ModuleParam.IsUse);
                Rectangle r = tree.Nodes[0].Bounds;
                job.tvw_job_MouseMove(tree, new MouseEventArgs(MouseButtons.None, 0, r.X + 5, r.Y + 5, 0));
                // Moving the mouse over node 0 records that node as the hovered one.
                Assert.Same(tree.Nodes[0], UI_Job.M_instance.lastHoveredNode);
                // A string with no translation comes back unchanged.
                Assert.Equal("Camera1", Machine.TranslationStr("Camera1"));
            }
            finally
            {
                // Chinese is restored so that later tests see the Chinese tool names.
                Machine.language = Language.Cn;
            }
        }
    }
}
