/*
 * Builds the job tree's context menu from scratch on each qualifying mouse click and shows it on a
 * single right click. Its entries run, enable or disable, insert, export or import, copy, paste,
 * delete, rename, edit and reorder the selected tool node. Captions are chosen by
 * Machine.language, and handlers are wired through fixed positions in rightClickMenu.Items, so the
 * order of the Add calls is what binds each caption to its handler. Tools are looked up by the
 * node's text, and errors go to UI_Out.M_instance and Log.SaveError. The Insert Tool submenu is
 * filled only after the menu is shown, by a delegate posted to the tree's UI thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Garretor.VisionCore.Properties;

//  编辑与作业相关的方法
namespace ZenviNo
{
	[Serializable]
	public partial class Cthread
	{
		/// <summary>
		/// Mouse click handler for the job tree. It stops early when Project.CheckLimit fails, when
		/// m_ThreadStatus is set, when nothing is selected, or on a left click. Any other button
		/// rebuilds rightClickMenu, and only a single right click shows it and fills the insert
		/// submenu. An exception anywhere outside the left-click block ends in the outer catch.
		/// </summary>
		internal void TVW_MouseClick(object sender, MouseEventArgs e)
		{
			try
			{
				// When Project.CheckLimit returns false the click is ignored before anything else
				// happens.
				if (!Project.CheckLimit()) return;
				TreeViewHitTestInfo info = GetJobTree().HitTest(e.X, e.Y);

				// While m_ThreadStatus is true, the tree returned by GetJobTree(jobName) loses its
				// context menu, so right-clicking shows nothing, and the rest of the handler is
				// skipped.
				if (m_ThreadStatus)
				{
					GetJobTree(jobName).ContextMenuStrip = null;
					return;
				}
				// Every later step reads SelectedNode.Text or Index, so a click with no selection
				// leaves the current menu as it is.
				if (GetJobTree().SelectedNode == null) return;
				// A left click with a selection is handled entirely inside this block and returns
				// at its end, so it never rebuilds or shows the context menu.
				if (e.Button == MouseButtons.Left && GetJobTree().SelectedNode != null)
				{
					TreeView treeView = (TreeView)sender;
					//如果是按下鼠标右键
					if (e.Button == MouseButtons.Right)
					{
						if (treeView.SelectedNode != null)
							treeView.SelectedNode.BeginEdit();
					}
					//如果是按下鼠标左键
					else if (e.Button == MouseButtons.Left)
					{
						try
						{
							TreeNode selectedNode = GetJobTree().SelectedNode;
							if (selectedNode == null)
							{
								// Caption and colour are chosen per language: English prints in
								// red, the other three in black, and a language outside the four
								// cases prints nothing.
								switch (Machine.language)
								{
									case Language.En:
										UI_Out.M_instance.OutputMsg(
											"The process is running and is not editable. Please stop running first",
											Color.Red);
										break;
									case Language.Cn:
										UI_Out.M_instance.OutputMsg("流程正在运行，不可编辑,请先停止运行", Color.Black);
										break;
									case Language.Jpn:
										UI_Out.M_instance.OutputMsg("プロセス実行中、編集不可。停止してください", Color.Black);
										break;
									case Language.Thai:
										UI_Out.M_instance.OutputMsg(
											"กระบวนการกำลังทำงานอยู่ แก้ไขไม่ได้ กรุณาหยุดการทำงานก่อน",
											Color.Black);
										break;
								}

								return;
							}

							string moduleName = selectedNode.Text;
							for (int i = 0; i < L_toolList.Count; i++)
							{
								if (L_toolList[i].ModuleParam.ModuleName == moduleName)
								{
								}
							}
						}
						catch (Exception exception)
						{
							// Failures while inspecting the left-clicked node are reported and
							// logged here, and the handler then returns through the line after
							// this block without reaching the outer catch.
							switch (Machine.language)
							{
								case Language.En:
									UI_Out.M_instance.OutputMsg("Right-click the exception", Color.Red);
									break;
								case Language.Cn:
									UI_Out.M_instance.OutputMsg("鼠标右击异常", Color.Red);
									break;
								case Language.Jpn:
									UI_Out.M_instance.OutputMsg("右クリック異常", Color.Red);
									break;
								case Language.Thai:
									UI_Out.M_instance.OutputMsg("ข้อยกเว้นการคลิกขวาของเมาส์", Color.Red);
									break;
							}

							// The exception is logged after the message, so its details are kept
							// even when the language matched none of the cases.
							Log.SaveError(exception);
						}
					}

					return;
				}

				// The menu is attached to the tree before any item is added. Clear drops every
				// item from the previous click together with the handlers attached to them, so
				// handlers do not pile up across clicks.
				GetJobTree().ContextMenuStrip = rightClickMenu;
				rightClickMenu.Items.Clear();
				// Item 0 runs the module. Its Click is wired by index after this switch, so if
				// Machine.language matched none of the four cases, Items[0] would not exist and
				// the outer catch would take over.
				switch (Machine.language)
				{
					case Language.En:
						rightClickMenu.Items.Add("Run Module");
						break;
					case Language.Cn:
						rightClickMenu.Items.Add("执行模块");
						break;
					case Language.Jpn:
						rightClickMenu.Items.Add("モジュール実行");
						break;
					case Language.Thai:
						rightClickMenu.Items.Add("โมดูลการดำเนินการ");
						break;
				}

				rightClickMenu.Items[0].Click += ExeModuleTool;
				// Item 1 toggles the tool found by the node's text. The caption offers disabling
				// only when the tool is found and ModuleParam.IsUse is true. For a missing tool
				// the null-conditional chain yields null, which is not equal to true, so the
				// enable caption is shown, just as for a tool with IsUse false.
				switch (Machine.language)
				{
					case Language.En:
						rightClickMenu.Items.Add(FindToolInfoByName(GetJobTree().SelectedNode.Text)?.ModuleParam.IsUse == true
							? "Disabled"
							: "Enabled");
						break;
					case Language.Cn:
						rightClickMenu.Items.Add(FindToolInfoByName(GetJobTree().SelectedNode.Text)?.ModuleParam.IsUse == true
							? "禁用"
							: "启用");
						break;
					case Language.Jpn:
						rightClickMenu.Items.Add(FindToolInfoByName(GetJobTree().SelectedNode.Text)?.ModuleParam.IsUse == true
							? "無効化"
							: "有効化");
						break;
					case Language.Thai:
						rightClickMenu.Items.Add(FindToolInfoByName(GetJobTree().SelectedNode.Text)?.ModuleParam.IsUse == true
							? "ปิดใช้งาน"
							: "เปิดใช้งาน");
						break;
				}

				// Index 1 is correct only because exactly one caption was added for item 0 above.
				rightClickMenu.Items[1].Click += EnableOrDisenableTool;


				// Items 2 and 3 are parents of submenus and get no Click handler of their own.
				// Item 2 receives the insert entries later, in the posted delegate, and item 3
				// receives Export and Import just below.
				switch (Machine.language)
				{
					case Language.En:
						rightClickMenu.Items.Add("Insert Tool");
						rightClickMenu.Items.Add("Module Parameters");
						break;
					case Language.Cn:
						rightClickMenu.Items.Add("插入工具");
						rightClickMenu.Items.Add("模块参数");
						break;
					case Language.Jpn:
						rightClickMenu.Items.Add("ツール挿入");
						rightClickMenu.Items.Add("モジュールパラメータ");
						break;
					case Language.Thai:
						rightClickMenu.Items.Add("แทรกเครื่องมือ");
						rightClickMenu.Items.Add("พารามิเตอร์โมดูล");
						break;
				}

				switch (Machine.language)
				{
					case Language.En:
						// The cast relies on Items.Add(string) on a ContextMenuStrip creating a
						// ToolStripMenuItem, which is what exposes DropDownItems. Items 4 to 10
						// must be added in exactly this order, because each Click is wired through
						// the index the item has just taken: Copy 4, Paste 5, Delete 6, Rename 7,
						// Edit 8, All Enabled 9, All Disabled 10.
						ToolStripItem export1 = ((ToolStripMenuItem)rightClickMenu.Items[3]).DropDownItems.Add("Export");
						export1.BackColor = Color.White;
						export1.Click += ExporTool;
						ToolStripItem inport1 = ((ToolStripMenuItem)rightClickMenu.Items[3]).DropDownItems.Add("Import");
						inport1.BackColor = Color.White;
						inport1.Click += LoadTool;
						rightClickMenu.Items.Add("Copy");
						rightClickMenu.Items[4].Click += CopyTool;
						rightClickMenu.Items.Add("Paste");
						rightClickMenu.Items[5].Click += PasteTool;
						rightClickMenu.Items.Add("Delete");
						rightClickMenu.Items[6].Click += DeleteItem;
						rightClickMenu.Items.Add("Rename");
						rightClickMenu.Items[7].Click += RenameTool;
						rightClickMenu.Items.Add("Edit");
						rightClickMenu.Items[8].Click += ModifyTipInfo;
						rightClickMenu.Items.Add("All Enabled");
						rightClickMenu.Items[9].Click += toolStripItem_启用全部_Click;
						rightClickMenu.Items.Add("All Disabled");
						rightClickMenu.Items[10].Click += toolStripItem_忽略全部_Click;
						break;
					// The Chinese, Japanese and Thai branches repeat the same layout and indexes
					// with translated captions, so any change to the order or handlers must be
					// made in all four branches.
					case Language.Cn:
						ToolStripItem export = ((ToolStripMenuItem)rightClickMenu.Items[3]).DropDownItems.Add("导出");
						export.BackColor = Color.White;
						export.Click += ExporTool;
						ToolStripItem inport = ((ToolStripMenuItem)rightClickMenu.Items[3]).DropDownItems.Add("导入");
						inport.BackColor = Color.White;
						inport.Click += LoadTool;
						rightClickMenu.Items.Add("复制");
						rightClickMenu.Items[4].Click += CopyTool;
						rightClickMenu.Items.Add("粘贴");
						rightClickMenu.Items[5].Click += PasteTool;
						rightClickMenu.Items.Add("删除");
						rightClickMenu.Items[6].Click += DeleteItem;
						rightClickMenu.Items.Add("重命名");
						rightClickMenu.Items[7].Click += RenameTool;
						rightClickMenu.Items.Add("编辑说明");
						rightClickMenu.Items[8].Click += ModifyTipInfo;
						rightClickMenu.Items.Add("启用全部");
						rightClickMenu.Items[9].Click += toolStripItem_启用全部_Click;
						rightClickMenu.Items.Add("禁用全部");
						rightClickMenu.Items[10].Click += toolStripItem_忽略全部_Click;
						break;
					case Language.Jpn:
						ToolStripItem export3 = ((ToolStripMenuItem)rightClickMenu.Items[3]).DropDownItems.Add("エクスポート");
						export3.BackColor = Color.White;
						export3.Click += ExporTool;
						ToolStripItem inport3 = ((ToolStripMenuItem)rightClickMenu.Items[3]).DropDownItems.Add("インポート");
						inport3.BackColor = Color.White;
						inport3.Click += LoadTool;
						rightClickMenu.Items.Add("コピー");
						rightClickMenu.Items[4].Click += CopyTool;
						rightClickMenu.Items.Add("ペースト");
						rightClickMenu.Items[5].Click += PasteTool;
						rightClickMenu.Items.Add("削除");
						rightClickMenu.Items[6].Click += DeleteItem;
						rightClickMenu.Items.Add("リネーム");
						rightClickMenu.Items[7].Click += RenameTool;
						rightClickMenu.Items.Add("編集説明");
						rightClickMenu.Items[8].Click += ModifyTipInfo;
						rightClickMenu.Items.Add("全てを有効にする");
						rightClickMenu.Items[9].Click += toolStripItem_启用全部_Click;
						rightClickMenu.Items.Add("全てを無効にする");
						rightClickMenu.Items[10].Click += toolStripItem_忽略全部_Click;
						break;
					case Language.Thai:
						ToolStripItem export2 = ((ToolStripMenuItem)rightClickMenu.Items[3]).DropDownItems.Add("ส่งออก");
						export2.BackColor = Color.White;
						export2.Click += ExporTool;
						ToolStripItem inport2 = ((ToolStripMenuItem)rightClickMenu.Items[3]).DropDownItems.Add("นำเข้า");
						inport2.BackColor = Color.White;
						inport2.Click += LoadTool;
						rightClickMenu.Items.Add("คัดลอก");
						rightClickMenu.Items[4].Click += CopyTool;
						rightClickMenu.Items.Add("วาง");
						rightClickMenu.Items[5].Click += PasteTool;
						rightClickMenu.Items.Add("ลบ");
						rightClickMenu.Items[6].Click += DeleteItem;
						rightClickMenu.Items.Add("เปลี่ยนชื่อ");
						rightClickMenu.Items[7].Click += RenameTool;
						rightClickMenu.Items.Add("แก้ไขคำอธิบาย");
						rightClickMenu.Items[8].Click += ModifyTipInfo;
						rightClickMenu.Items.Add("เปิดใช้งานทั้งหมด");
						rightClickMenu.Items[9].Click += toolStripItem_启用全部_Click;
						rightClickMenu.Items.Add("ปิดใช้งานทั้งหมด");
						rightClickMenu.Items[10].Click += toolStripItem_忽略全部_Click;
						break;
				}


				// The selection is checked again before Index is read for the move entries.
				if (GetJobTree().SelectedNode == null) return;
				// The move entries depend on the node's position. Index is its place among its
				// siblings, and it is compared with the number of root nodes in the tree. Example
				// with five root nodes: index 2 gives Up at 11, Down at 12 and hidden items at 13
				// and 14; index 4 gives Up at 11 and one hidden item at 12.
				if (GetJobTree().SelectedNode.Index != 0)
				{
					switch (Machine.language)
					{
						case Language.En:
							rightClickMenu.Items.Add("Up");
							// Up is always item 11 for a non-first node, because items 0 to 10
							// were added above in a fixed count.
							rightClickMenu.Items[11].Click += MoveUp;
							if (GetJobTree().SelectedNode.Index != GetJobTree().Nodes.Count - 1)
							{
								rightClickMenu.Items.Add("Down");
								rightClickMenu.Items[12].Click += MoveDown;
								// The item is created invisible with a 15-point font. It is not
								// shown, but it still counts in Items and is coloured by the loop
								// below.
								ToolStripItem break1 = rightClickMenu.Items.Add("T");
								break1.Font = new Font(break1.Font.FontFamily, 15, FontStyle.Regular);
								break1.Visible = false;
							}

							break;
						case Language.Cn:
							rightClickMenu.Items.Add("上移");
							rightClickMenu.Items[11].Click += MoveUp;
							if (GetJobTree().SelectedNode.Index != GetJobTree().Nodes.Count - 1)
							{
								rightClickMenu.Items.Add("下移");
								rightClickMenu.Items[12].Click += MoveDown;
								ToolStripItem break2 = rightClickMenu.Items.Add("T");
								break2.Font = new Font(break2.Font.FontFamily, 15, FontStyle.Regular);
								break2.Visible = false;
							}

							break;
						case Language.Jpn:
							rightClickMenu.Items.Add("上に移動");
							rightClickMenu.Items[11].Click += MoveUp;
							if (GetJobTree().SelectedNode.Index != GetJobTree().Nodes.Count - 1)
							{
								rightClickMenu.Items.Add("下に移動");
								rightClickMenu.Items[12].Click += MoveDown;
								ToolStripItem break3 = rightClickMenu.Items.Add("T");
								break3.Font = new Font(break3.Font.FontFamily, 15, FontStyle.Regular);
								break3.Visible = false;
							}

							break;
						case Language.Thai:
							rightClickMenu.Items.Add("ย้ายขึ้น");
							rightClickMenu.Items[11].Click += MoveUp;
							if (GetJobTree().SelectedNode.Index != GetJobTree().Nodes.Count - 1)
							{
								rightClickMenu.Items.Add("ย้ายลง");
								rightClickMenu.Items[12].Click += MoveDown;
								ToolStripItem break4 = rightClickMenu.Items.Add("T");
								break4.Font = new Font(break4.Font.FontFamily, 15, FontStyle.Regular);
								break4.Visible = false;
							}

							break;
					}

					// This hidden item is added for every non-first node after the language
					// switch, so a middle node ends with two hidden items and the last node with
					// one.
					ToolStripItem break5 = rightClickMenu.Items.Add("T");
					break5.Font = new Font(break5.Font.FontFamily, 15, FontStyle.Regular);
					break5.Visible = false;
				}
				else
				{
					// The first node gets Down at index 11 and no Up, even when it is the tree's
					// only root node.
					switch (Machine.language)
					{
						case Language.En:
							rightClickMenu.Items.Add("Down");
							break;
						case Language.Cn:
							rightClickMenu.Items.Add("下移");
							break;
						case Language.Jpn:
							rightClickMenu.Items.Add("下に移動");
							break;
						case Language.Thai:
							rightClickMenu.Items.Add("ย้ายลง");
							break;
					}

					rightClickMenu.Items[11].Click += MoveDown;
					ToolStripItem break6 = rightClickMenu.Items.Add("T");
					// break6 has just become Items[12], so this reads the font of the new item
					// itself.
					break6.Font = new Font(rightClickMenu.Items[12].Font.FontFamily, 15, FontStyle.Regular);
					break6.Visible = false;
				}

				// Every item, hidden ones included, gets a white background. Submenu entries get
				// theirs where they are created.
				for (int i = 0; i < rightClickMenu.Items.Count; i++)
				{
					rightClickMenu.Items[i].BackColor = Color.White;
				}

				// Only a single right click shows the menu. Other buttons and double clicks stop
				// here with the menu rebuilt and attached, but not shown by this code.
				if (e.Button == MouseButtons.Right && e.Clicks == 1)
				{
					// Application.DoEvents is called both before and after Show, so pending window
					// messages are processed around the moment the menu opens.
					Application.DoEvents();
					var canOpen = true;

					GetJobTree().ContextMenuStrip = rightClickMenu;
					rightClickMenu.Show();
					Application.DoEvents();
					if (canOpen)
					{
						// The insert entries are added after the menu is already open, posted to
						// the UI thread that owns the menu. All ten entries share InsertTool, so
						// that handler has to tell them apart by the clicked item.
						GetJobTree().BeginInvoke(new MethodInvoker(delegate()
						{
							// Runs later on the thread that owns the tree, and relies on
							// rightClickMenu still holding the items built above at that time.
							// Item 2 was recreated after Clear, so its dropdown starts empty and
							// receives exactly ten entries, each with the same icon.
							switch (Machine.language)
							{
								case Language.En:
									// The ten entries keep the same order in every language
									// branch, so a tool added or moved here must be added or moved
									// in all four.
									ToolStripItem sub0 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add("Camer");
									sub0.BackColor = Color.White;
									sub0.Image = Resources.下拉图标;
									sub0.Click += InsertTool;
									ToolStripItem sub1 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems
										.Add("Template Matching");
									sub1.BackColor = Color.White;
									sub1.Image = Resources.下拉图标;
									sub1.Click += InsertTool;
									ToolStripItem sub2 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										"Pre Processing");
									sub2.BackColor = Color.White;
									sub2.Image = Resources.下拉图标;
									sub2.Click += InsertTool;
									ToolStripItem sub3 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										"Save Image");
									sub3.BackColor = Color.White;
									sub3.Image = Resources.下拉图标;
									sub3.Click += InsertTool;
									ToolStripItem sub4 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										"Blob Analyse");
									sub4.BackColor = Color.White;
									sub4.Image = Resources.下拉图标;
									sub4.Click += InsertTool;
									ToolStripItem sub5 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										"Circle Matching");
									sub5.BackColor = Color.White;
									sub5.Image = Resources.下拉图标;
									sub5.Click += InsertTool;
									ToolStripItem sub6 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										"Line Matching");
									sub6.BackColor = Color.White;
									sub6.Image = Resources.下拉图标;
									sub6.Click += InsertTool;
									ToolStripItem sub7 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										"AGcheck");
									sub7.BackColor = Color.White;
									sub7.Image = Resources.下拉图标;
									sub7.Click += InsertTool;
									ToolStripItem sub8 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										"SelectImage");
									sub8.BackColor = Color.White;
									sub8.Image = Resources.下拉图标;
									sub8.Click += InsertTool;
									ToolStripItem sub9 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										"SelectResult");
									sub9.BackColor = Color.White;
									sub9.Image = Resources.下拉图标;
									sub9.Click += InsertTool;
									break;
								case Language.Cn:
									// The Chinese captions here also serve as the keys that the
									// Thai branch passes to Machine.TranslationStr, so changing
									// one of them affects both branches.
									ToolStripItem subC0 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add("采集图像");
									subC0.BackColor = Color.White;
									subC0.Image = Resources.下拉图标;
									subC0.Click += InsertTool;
									ToolStripItem subC1 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems
										.Add("模板匹配");
									subC1.BackColor = Color.White;
									subC1.Image = Resources.下拉图标;
									subC1.Click += InsertTool;
									ToolStripItem subC2 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										"预先处理");
									subC2.BackColor = Color.White;
									subC2.Image = Resources.下拉图标;
									subC2.Click += InsertTool;
									ToolStripItem subC3 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										"存储图像");
									subC3.BackColor = Color.White;
									subC3.Image = Resources.下拉图标;
									subC3.Click += InsertTool;
									ToolStripItem subC4 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										"斑点分析");
									subC4.BackColor = Color.White;
									subC4.Image = Resources.下拉图标;
									subC4.Click += InsertTool;
									ToolStripItem subC5 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										"圆形测量");
									subC5.BackColor = Color.White;
									subC5.Image = Resources.下拉图标;
									subC5.Click += InsertTool;
									ToolStripItem subC6 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										"直线工具");
									subC6.BackColor = Color.White;
									subC6.Image = Resources.下拉图标;
									subC6.Click += InsertTool;
									ToolStripItem subC7 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										"银胶检测");
									subC7.BackColor = Color.White;
									subC7.Image = Resources.下拉图标;
									subC7.Click += InsertTool;
									ToolStripItem subC8 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										"显示图像");
									subC8.BackColor = Color.White;
									subC8.Image = Resources.下拉图标;
									subC8.Click += InsertTool;
									ToolStripItem subC9 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										"输出选择");
									subC9.BackColor = Color.White;
									subC9.Image = Resources.下拉图标;
									subC9.Click += InsertTool;
									break;
								case Language.Jpn:
									ToolStripItem subJ0 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add("画像を収集する");
									subJ0.BackColor = Color.White;
									subJ0.Image = Resources.下拉图标;
									subJ0.Click += InsertTool;
									ToolStripItem subJ1 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems
										.Add("テンプレートマッチング");
									subJ1.BackColor = Color.White;
									subJ1.Image = Resources.下拉图标;
									subJ1.Click += InsertTool;
									ToolStripItem subJ2 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										"事前処理");
									subJ2.BackColor = Color.White;
									subJ2.Image = Resources.下拉图标;
									subJ2.Click += InsertTool;
									ToolStripItem subJ3 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										"画像を保存する");
									subJ3.BackColor = Color.White;
									subJ3.Image = Resources.下拉图标;
									subJ3.Click += InsertTool;
									ToolStripItem subJ4 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										"はんてんぶんせき");
									subJ4.BackColor = Color.White;
									subJ4.Image = Resources.下拉图标;
									subJ4.Click += InsertTool;
									ToolStripItem subJ5 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										"円形測定");
									subJ5.BackColor = Color.White;
									subJ5.Image = Resources.下拉图标;
									subJ5.Click += InsertTool;
									ToolStripItem subJ6 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										"直線ツール");
									subJ6.BackColor = Color.White;
									subJ6.Image = Resources.下拉图标;
									subJ6.Click += InsertTool;
									ToolStripItem subJ7 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										"点銀糊");
									subJ7.BackColor = Color.White;
									subJ7.Image = Resources.下拉图标;
									subJ7.Click += InsertTool;
									ToolStripItem subJ8 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										"画像を表示する");
									subJ8.BackColor = Color.White;
									subJ8.Image = Resources.下拉图标;
									subJ8.Click += InsertTool;
									ToolStripItem subJ9 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										"出力選択");
									subJ9.BackColor = Color.White;
									subJ9.Image = Resources.下拉图标;
									subJ9.Click += InsertTool;
									break;
								case Language.Thai:
									// The Thai branch gives the first caption directly and gets
									// the other nine from Machine.TranslationStr, passing the
									// Chinese captions as keys.
									ToolStripItem subT0 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add("จับภาพ");
									subT0.BackColor = Color.White;
									subT0.Image = Resources.下拉图标;
									subT0.Click += InsertTool;
									ToolStripItem subT1 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										Machine.TranslationStr("模板匹配"));
									subT1.BackColor = Color.White;
									subT1.Image = Resources.下拉图标;
									subT1.Click += InsertTool;
									ToolStripItem subT2 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										Machine.TranslationStr("预先处理"));
									subT2.BackColor = Color.White;
									subT2.Image = Resources.下拉图标;
									subT2.Click += InsertTool;
									ToolStripItem subT3 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										Machine.TranslationStr("存储图像"));
									subT3.BackColor = Color.White;
									subT3.Image = Resources.下拉图标;
									subT3.Click += InsertTool;
									ToolStripItem subT4 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										Machine.TranslationStr("斑点分析"));
									subT4.BackColor = Color.White;
									subT4.Image = Resources.下拉图标;
									subT4.Click += InsertTool;
									ToolStripItem subT5 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										Machine.TranslationStr("圆形测量"));
									subT5.BackColor = Color.White;
									subT5.Image = Resources.下拉图标;
									subT5.Click += InsertTool;
									ToolStripItem subT6 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										Machine.TranslationStr("直线工具"));
									subT6.BackColor = Color.White;
									subT6.Image = Resources.下拉图标;
									subT6.Click += InsertTool;
									ToolStripItem subT7 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										Machine.TranslationStr("银胶检测"));
									subT7.BackColor = Color.White;
									subT7.Image = Resources.下拉图标;
									subT7.Click += InsertTool;
									ToolStripItem subT8 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										Machine.TranslationStr("显示图像"));
									subT8.BackColor = Color.White;
									subT8.Image = Resources.下拉图标;
									subT8.Click += InsertTool;
									ToolStripItem subT9 = ((ToolStripMenuItem)rightClickMenu.Items[2]).DropDownItems.Add(
										Machine.TranslationStr("输出选择"));
									subT9.BackColor = Color.White;
									subT9.Image = Resources.下拉图标;
									subT9.Click += InsertTool;
									break;
							}
						}));
					}
				}
			}
			catch (Exception exception)
			{
				// Any exception from building, showing or posting the menu ends here. The message
				// names module insertion whatever the cause, and the exception is then logged.
				switch (Machine.language)
				{
					case Language.En:
						UI_Out.M_instance.OutputMsg("Module Insert Exception", Color.Red);
						break;
					case Language.Cn:
						UI_Out.M_instance.OutputMsg("模块插入异常", Color.Red);
						break;
					case Language.Jpn:
						UI_Out.M_instance.OutputMsg("モジュール挿入エラー", Color.Red);
						break;
					case Language.Thai:
						UI_Out.M_instance.OutputMsg("ข้อยกเว้นการแทรกโมดูล", Color.Red);
						break;
				}

				Log.SaveError(exception);
			}
		}
	}
}
