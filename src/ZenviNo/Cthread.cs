/*
 * Creates new jobs for the current engine, either by copying the job selected in the tool view or
 * by building an empty job from a preset. Each path asks for a name in a modal input dialog,
 * rejects names that CheckJobExist reports as taken, and picks the lowest ProjectID that no job in
 * Project.Instance.curEngine.L_jobList already uses. The new Cthread is then added to that list,
 * Mainshow is raised and CreateThread is called. Copies are loaded with LoadJob, while fresh jobs
 * get their own TreeView, Panel and preset tools. All user-facing text is chosen by
 * Machine.language, and failures are printed to the output window and passed to Log.SaveError.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;


namespace ZenviNo
{
    public partial class Cthread
    {
        /// <summary>
        /// Copies the job selected in UI_Tool's jobView under a new name and gives the copy its own
        /// ProjectID. The name prompt repeats until the name is free or empty. The source is looked
        /// up only after a name has been accepted.
        /// </summary>
        public static void CloneJob()//流程克隆
        {
            try
            {
                string newJobName;
                // Exits only through the break once a free name is given, or through the return on
                // empty input. A taken name shows a message and the dialog opens again.
                while (true)
                {
                    // The dialog is a shared singleton, so its title, hint and button text are set
                    // again on every pass. A language value that no case matches keeps whatever
                    // text the dialog last had.
                    switch (Machine.language)
                    {
                        case Language.En:
                            UI_IntputMessage.Instance.lbl_title.Text = "Please Import New Job Name";
                            UI_IntputMessage.Instance.txt_input.DefaultText = "Please Input New Job Name";
                            UI_IntputMessage.Instance.btn_confirm.Text = "Comfirm";
                            break;
                        case Language.Cn:
                            UI_IntputMessage.Instance.lbl_title.Text = "请输入新流程名";
                            UI_IntputMessage.Instance.txt_input.DefaultText = "请输入新流程名";
                            UI_IntputMessage.Instance.btn_confirm.Text = "确定";
                            break;
                        case Language.Jpn:
                            UI_IntputMessage.Instance.lbl_title.Text = "新プロセス名を入力してください";
                            UI_IntputMessage.Instance.txt_input.DefaultText = "新プロセス名を入力してください";
                            UI_IntputMessage.Instance.btn_confirm.Text = "確認";
                            break;
                        case Language.Thai:
                            UI_IntputMessage.Instance.lbl_title.Text = "กรุณาใส่ชื่อกระบวนการใหม่";
                            UI_IntputMessage.Instance.txt_input.DefaultText = "กรุณาใส่ชื่อกระบวนการใหม่";
                            UI_IntputMessage.Instance.btn_confirm.Text = "ตกลง";
                            break;
                    }
                    // The input box is reset to plain text and emptied before each showing, so the
                    // text and masking from an earlier use of the shared dialog do not carry over.
                    UI_IntputMessage.Instance.passwordChar = false;//输入框框属性
                    UI_IntputMessage.Instance.txt_input.TextStr = string.Empty;
                    // ShowDialog blocks until the dialog closes, and the entered text is then read
                    // from the static UI_IntputMessage.input.
                    UI_IntputMessage.Instance.ShowDialog();
                    newJobName = UI_IntputMessage.input;

                    // An empty name ends the whole clone without a message or a log entry, and
                    // nothing is added.
                    if (newJobName == string.Empty) return;

                    // The loop breaks when CheckJobExist returns false. A true result falls to the
                    // message below and the prompt loops.
                    if (!CheckJobExist(newJobName)) break;
                    else
                    {
                        switch (Machine.language)
                        {
                            case Language.En:
                                UI_MessageBox.Instance.MessageBoxShow("\r\nA process with this name already exists. The process name can not be repeated. Please re-enter it", TipType.Tip);
                                break;
                            case Language.Cn:
                                UI_MessageBox.Instance.MessageBoxShow("\r\n已存在此名称的流程，流程名不可重复，请重新输入", TipType.Tip);
                                break;
                            case Language.Jpn:
                                UI_MessageBox.Instance.MessageBoxShow("\r\nこの名前のプロセスは既に存在します。重複しない名前を入力してください", TipType.Tip);
                                break;
                            case Language.Thai:
                                UI_MessageBox.Instance.MessageBoxShow("\r\nมีกระบวนการชื่อนี้อยู่แล้ว ชื่อกระบวนการซ้ำกันไม่ได้ กรุณากรอกใหม่", TipType.Tip);
                                break;
                        }
                    }
                }

                // String concatenation adds no separator, so the English line reads "...The Name
                // Is" followed directly by the name.
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Copy New Job,The Name Is" + newJobName, Color.Black);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("克隆了新流程，流程名为：" + newJobName, Color.Black);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("新しいプロセスをクローンしました。プロセス名：" + newJobName, Color.Black);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("คลอโอนกระบวนการใหม่แล้ว ชื่อกระบวนการ：" + newJobName, Color.Black);
                        break;
                }

                // The source is whatever node is selected when this line runs. If no node is
                // selected, SelectedNode is null, reading Text throws, and the catch below reports
                // the failure.
                string sourceJobName = UI_Tool.M_instance.jobView.SelectedNode.Text;
                Cthread newJob = Cthread.FindJobByName(sourceJobName);
                // Every later change is made on the object returned by ObjectCopier.Clone, not on
                // the one FindJobByName returned.
                newJob = ObjectCopier.Clone(newJob);

                // idIsFree is reset to true at the start of each scan, so it ends true only after
                // a full pass finds no job using the current candidate.
                bool idIsFree = false;
                int projectid = 0;

                // Finds the lowest unused ID counting up from 0. Each hit bumps the candidate and
                // restarts the scan from the first job. With existing IDs {0, 1, 3}: 0 hits,
                // giving 1; 1 hits, giving 2; 2 finds nothing, so the copy gets 2. Gaps are reused
                // this way, and a list of n jobs can take up to n+1 full scans.
                while (true)
                {
                    idIsFree = true;
                    foreach (var job in Project.Instance.curEngine.L_jobList)
                    {
                        if (job.ProjectInfo.ProjectID == projectid)
                        {
                            projectid++;
                            idIsFree = false;
                            break;
                        }
                    }
                    if (idIsFree) break;
                    else continue;
                }

                // The copy's own ProjectID is overwritten here, so whatever ID it carried over
                // from the source is dropped.
                newJob.ProjectInfo.ProjectID = projectid;

                // The new name is written to both jobName and ProjectInfo.ProjectName, and the
                // loop below also writes it into each tool. All of these must change together for
                // the copy to be named consistently.
                newJob.jobName = newJobName;//克隆流程名
                newJob.ProjectInfo.ProjectName = newJobName;

                // Each tool's jobName and ModuleParam.ProjectID are set to the new job's values,
                // so the tools point at the copy and not at the source job's name and ID.
                for (int i = 0; i < newJob.L_toolList.Count; i++)
                {
                    newJob.L_toolList[i].jobName = newJobName;
                    newJob.L_toolList[i].ModuleParam.ProjectID = projectid;
                }

                // From here on, any later ID search or name check that scans L_jobList sees this
                // job as existing.
                Project.Instance.curEngine.L_jobList.Add(newJob);

                // The null-conditional call skips the event when no handler is attached.
                Mainshow?.Invoke();

                // LoadJob runs on the copy before CreateThread. Both happen after the job is
                // already in the list and Mainshow has fired.
                LoadJob(newJob);
                newJob.CreateThread();

                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("New Job Copy Success", Color.Black);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("流程克隆成功", Color.Black);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("プロセスクローン成功", Color.Black);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("คลอโอนกระบวนการสำเร็จแล้ว", Color.Black);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Catches any exception from the prompt to the final message. If the throw happens
                // after the Add above, the copy stays in L_jobList even though "fail" is printed.
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("New Job Copy Fail", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("流程克隆失败", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("プロセスクローン失敗", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("คลอโอนกระบวนการล้มเหลว", Color.Red);
                        break;
                }
                // The exception is logged after the localized failure line is printed, in every
                // language.
                Log.SaveError(ex);
            }

        }
        /// <summary>
        /// Makes several copies of the selected job, named Q_0 upward, after the user confirms a
        /// warning and enters a count. Each copy goes through the same ID search, renaming and load
        /// steps as CloneJob.
        /// </summary>
        public static void CloneMuchJob()
        {
            try
            {

                // The warning text is shown in the shared confirm box before anything else
                // happens.
                switch (Machine.language)
                {
                    case Language.En:
                        UI_ConfirmBox.Instance.lbl_info.Text = "  The default clone name is from 0, ID number suggested that \r\n the current process is first modified to R N will \r\n not repeat the number, please confirm that \r\n the current clone ID number does not repeat, \r\n name does not repeat Oh!";
                        break;
                    case Language.Cn:
                        UI_ConfirmBox.Instance.lbl_info.Text = "  默认克隆名字是从0开始，ID号建议目前流程先修改为不会\r\n重复的数字,请确认目前克隆ID号不重复，名字不重复哦！";
                        break;
                    case Language.Jpn:
                        UI_ConfirmBox.Instance.lbl_info.Text = "  デフォルトのクローン名は0から始まります。現在のプロセス\r\nIDが重複しない数字に変更されていることを確認し、名\r\n前も重複しないようにしてください！";
                        break;
                    case Language.Thai:
                        UI_ConfirmBox.Instance.lbl_info.Text = "  ชื่อโคลนเริ่มต้นมาจาก 0 ขอแนะนำให้แก้ไขไอดีเป็นตัวเลขที่ไม่ซ้ำสำหรับก\r\nระบวนการปัจจุบัน โปรดตรวจสอบให้แน่ใจว่าไอดีที่โคลนและชื่อไม่ซ้ำกัน！";
                        break;
                }
                UI_ConfirmBox.Instance.ShowDialog();
                // Any result other than Yes ends the method with nothing created.
                if (UI_ConfirmBox.Instance.Result != ConfirmBoxResult.Yes)
                {
                    return;
                }

                string countInput;
                int copyCount;
                // Repeats until the text converts to an int or the user gives an empty string.
                while (true)
                {
                    switch (Machine.language)
                    {
                        case Language.En:
                            UI_IntputMessage.Instance.lbl_title.Text = "Please Import Job Number";
                            UI_IntputMessage.Instance.btn_confirm.Text = "Comfirm";
                            break;
                        case Language.Cn:
                            UI_IntputMessage.Instance.lbl_title.Text = "请输入克隆流程数量";
                            UI_IntputMessage.Instance.btn_confirm.Text = "确定";
                            break;
                        case Language.Jpn:
                            UI_IntputMessage.Instance.lbl_title.Text = "クローンプロセス数を入力してください";
                            UI_IntputMessage.Instance.btn_confirm.Text = "確認";
                            break;
                        case Language.Thai:
                            UI_IntputMessage.Instance.lbl_title.Text = "กรุณาใส่จำนวนกระบวนการที่จะโคลน";
                            UI_IntputMessage.Instance.btn_confirm.Text = "ตกลง";
                            break;
                    }

                    UI_IntputMessage.Instance.passwordChar = false;//输入框框属性
                    UI_IntputMessage.Instance.txt_input.TextStr = string.Empty;
                    UI_IntputMessage.Instance.ShowDialog();
                    countInput = UI_IntputMessage.input;

                    // Empty input cancels the batch before any copy is made.
                    if (countInput == string.Empty) return;
                    // copyCount is cleared before each conversion attempt, so a failed parse does
                    // not leave an earlier value behind.
                    copyCount = 0;
                    try
                    {
                        // Convert.ToInt32 throws for text that is not a whole number or is out of
                        // Int32 range. The empty catch swallows that, and the loop prompts again.
                        // On success, the break leaves the loop with the count, for example "3"
                        // gives 3.
                        copyCount = Convert.ToInt32(countInput);
                        break;
                    }
                    catch (Exception) { }
                }

                // Clone names are always Q_0, Q_1 and so on up to copyCount - 1, whatever the
                // source name is. A count of 0 or a negative count runs no passes, so nothing is
                // created.
                for (int i = 0; i < copyCount; i++)
                {
                    string cloneName = "Q_" + i.ToString();
                    // A clash on Q_i stops the whole batch after the message. Copies made in
                    // earlier passes stay. For example, with a count of 3 and an existing Q_1,
                    // only Q_0 is created.
                    if (CheckJobExist(cloneName))
                    {
                        switch (Machine.language)
                        {
                            case Language.En:
                                UI_MessageBox.Instance.MessageBoxShow("\r\nA process with this name already exists. The process name can not be repeated. Please re-enter it", TipType.Tip);
                                break;
                            case Language.Cn:
                                UI_MessageBox.Instance.MessageBoxShow("\r\n已存在此名称的流程，流程名不可重复，请重新输入", TipType.Tip);
                                break;
                            case Language.Jpn:
                                UI_MessageBox.Instance.MessageBoxShow("\r\nこの名前のプロセスは既に存在します。重複しない名前を入力してください", TipType.Tip);
                                break;
                            case Language.Thai:
                                UI_MessageBox.Instance.MessageBoxShow("\r\nมีกระบวนการชื่อนี้อยู่แล้ว ชื่อกระบวนการซ้ำกันไม่ได้ กรุณากรอกใหม่", TipType.Tip);
                                break;
                        }
                        return;
                    }

                    switch (Machine.language)
                    {
                        case Language.En:
                            UI_Out.M_instance.OutputMsg("Copy New Job Name:" + cloneName, Color.Black);
                            break;
                        case Language.Cn:
                            UI_Out.M_instance.OutputMsg("克隆了新流程，流程名为：" + cloneName, Color.Black);
                            break;
                        case Language.Jpn:
                            UI_Out.M_instance.OutputMsg("新しいプロセスをクローンしました。プロセス名：" + cloneName, Color.Black);
                            break;
                        case Language.Thai:
                            UI_Out.M_instance.OutputMsg("คลอโอนกระบวนการใหม่แล้ว ชื่อกระบวนการ:：" + cloneName, Color.Black);
                            break;
                    }

                    // The selected node is read again in every pass, so each copy is taken from
                    // whatever node is selected at that moment.
                    string sourceJobName = UI_Tool.M_instance.jobView.SelectedNode.Text;
                    Cthread newJob = Cthread.FindJobByName(sourceJobName);
                    newJob = ObjectCopier.Clone(newJob);

                    bool idIsFree = false;
                    int projectid = 0;

                    // Same lowest-free-ID search as in CloneJob. Each pass adds its copy to the
                    // list before the next search, so the IDs climb. With existing IDs {0, 1} and
                    // a count of 3, the copies get 2, 3 and 4.
                    while (true)
                    {
                        idIsFree = true;
                        foreach (var job in Project.Instance.curEngine.L_jobList)
                        {
                            if (job.ProjectInfo.ProjectID == projectid)
                            {
                                projectid++;
                                idIsFree = false;
                                break;
                            }
                        }
                        if (idIsFree) break;
                        else continue;
                    }
                    newJob.ProjectInfo.ProjectID = projectid;


                    // The Q_i name goes into jobName, ProjectName and each tool's jobName, and the
                    // new ID goes into each tool's ModuleParam, exactly as in a single clone.
                    newJob.jobName = cloneName;//克隆流程名
                    newJob.ProjectInfo.ProjectName = cloneName;

                    for (int m = 0; m < newJob.L_toolList.Count; m++)
                    {
                        newJob.L_toolList[m].jobName = cloneName;
                        newJob.L_toolList[m].ModuleParam.ProjectID = projectid;
                    }

                    // Adding the copy before the next pass is what makes the next ID search skip
                    // this copy's ID.
                    Project.Instance.curEngine.L_jobList.Add(newJob);

                    Mainshow?.Invoke();

                    LoadJob(newJob);
                    newJob.CreateThread();
                    switch (Machine.language)
                    {
                        case Language.En:
                            UI_Out.M_instance.OutputMsg("Copy Job Success", Color.Black);
                            break;
                        case Language.Cn:
                            UI_Out.M_instance.OutputMsg("流程克隆成功", Color.Black);
                            break;
                        case Language.Jpn:
                            UI_Out.M_instance.OutputMsg("プロセスクローン成功", Color.Black);
                            break;
                        case Language.Thai:
                            UI_Out.M_instance.OutputMsg("คลอโอนกระบวนการสำเร็จแล้ว", Color.Black);
                            break;
                    }
                    // Blocks the calling thread for 50 ms after each copy, so n copies add at
                    // least n × 50 ms.
                    Thread.Sleep(50);
                }
            }
            catch (Exception ex)
            {
                // A throw in any pass ends the batch. Copies already added by earlier passes are
                // kept.
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg("Copy Job Fail", Color.Black);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg("流程克隆失败", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg("プロセスクローン失敗", Color.Black);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg("คลอโอนกระบวนการล้มเหลว", Color.Red);
                        break;
                }
                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// Builds a new empty job and fills it with the tools of the chosen preset.
        /// Ctheadmodel.none gives only an image-capture tool. The method needs at least one scheme
        /// in Project.Instance.L_engineList and asks the user for a name that is unique and has no
        /// backslash.
        /// </summary>
        public static void CreateJob(Ctheadmodel ctheadmodel = Ctheadmodel.none)
        {
            try
            {
                // With no scheme loaded there is no curEngine list to add to, so scheme creation
                // is started instead.
                if (Project.Instance.L_engineList.Count == 0)
                {
                    switch (Machine.language)
                    {
                        case Language.En:
                            UI_MessageBox.Instance.MessageBoxShow("\r\nNo schema is created for the current project. Create the schema first", TipType.Tip);
                            break;
                        case Language.Cn:
                            UI_MessageBox.Instance.MessageBoxShow("\r\n当前项目未创建任何方案，请先创建方案", TipType.Tip);
                            break;
                        case Language.Jpn:
                            UI_MessageBox.Instance.MessageBoxShow("\r\n現在のプロジェクトにはプランがありません。まずプランを作成してください", TipType.Tip);
                            break;
                        case Language.Thai:
                            UI_MessageBox.Instance.MessageBoxShow("\r\nไม่มีโครงการใดถูกสร้างในโปรแกรมปัจจุบัน โปรดสร้างโครงการก่อน", TipType.Tip);
                            break;
                    }
                    // Returns right after Solution.CreateScheme, so no job is made in this call
                    // and the caller has to run CreateJob again.
                    Solution.CreateScheme();
                    return;
                }

                string newJobName;
                // Checks are made in this order: empty input returns, a taken name shows a
                // message, a name with a backslash shows another message, and anything else breaks
                // out with the name.
                while (true)
                {
                    switch (Machine.language)
                    {
                        case Language.En:
                            UI_IntputMessage.Instance.lbl_title.Text = "Please Input New Job Name";
                            UI_IntputMessage.Instance.btn_confirm.Text = "Comfire";
                            UI_IntputMessage.Instance.txt_input.DefaultText = "Please Input New Job Name";
                            break;
                        case Language.Cn:
                            UI_IntputMessage.Instance.lbl_title.Text = "请输入新流程名";
                            UI_IntputMessage.Instance.btn_confirm.Text = "确定";
                            UI_IntputMessage.Instance.txt_input.DefaultText = "请输入新流程名";

                            break;
                        case Language.Jpn:
                            UI_IntputMessage.Instance.lbl_title.Text = "新プロセス名を入力してください";
                            UI_IntputMessage.Instance.btn_confirm.Text = "確認";
                            UI_IntputMessage.Instance.txt_input.DefaultText = "新プロセス名を入力してください";

                            break;
                        case Language.Thai:
                            UI_IntputMessage.Instance.lbl_title.Text = "กรุณาใส่ชื่อกระบวนการใหม่";
                            UI_IntputMessage.Instance.btn_confirm.Text = "ตกลง";
                            UI_IntputMessage.Instance.txt_input.DefaultText = "กรุณาใส่ชื่อกระบวนการใหม่";
                            break;
                    }

                    UI_IntputMessage.Instance.txt_input.TextStr = string.Empty;
                    UI_IntputMessage.Instance.ShowDialog();
                    newJobName = UI_IntputMessage.input;
                    if (newJobName == string.Empty) return;
                    if (CheckJobExist(newJobName))
                    {
                        switch (Machine.language)
                        {
                            case Language.En:
                                UI_MessageBox.Instance.MessageBoxShow("\r\n A process with this name already exists. The process name can not be repeated. Please re-enter it", TipType.Tip);
                                break;
                            case Language.Cn:
                                UI_MessageBox.Instance.MessageBoxShow("\r\n已存在此名称的流程，流程名不可重复，请重新输入", TipType.Tip);
                                break;
                            case Language.Jpn:
                                UI_MessageBox.Instance.MessageBoxShow("\r\nこの名前のプロセスは既に存在します。重複しない名前を入力してください", TipType.Tip);
                                break;
                            case Language.Thai:
                                UI_MessageBox.Instance.MessageBoxShow("\r\nมีกระบวนการชื่อนี้อยู่แล้ว ชื่อกระบวนการซ้ำกันไม่ได้ กรุณากรอกใหม่", TipType.Tip);
                                break;
                        }
                    }
                    else if (newJobName.Contains("\\"))
                    {
                        switch (Machine.language)
                        {
                            case Language.En:
                                UI_MessageBox.Instance.MessageBoxShow("\r\n The process name can not contain such special characters, please re-enter", TipType.Tip);
                                break;
                            case Language.Cn:
                                UI_MessageBox.Instance.MessageBoxShow("\r\n流程名中不能含有 \\ 等特殊字符 ，请重新输入", TipType.Tip);
                                break;
                            case Language.Jpn:
                                UI_MessageBox.Instance.MessageBoxShow("\r\nプロセス名に「\\」などの特殊文字は使用できません。再入力してください", TipType.Tip);
                                break;
                            case Language.Thai:
                                UI_MessageBox.Instance.MessageBoxShow("\r\nชื่อกระบวนการไม่สามารถมีตัวอักษรพิเศษ เช่น「\\」ได้ กรุณากรอกใหม่", TipType.Tip);
                                break;
                        }
                    }
                    else break;
                }

                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.OutputMsg($"Create New Job：{ newJobName}", Color.Black);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.OutputMsg($"创建了新流程，流程名为：{newJobName}", Color.Black);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.OutputMsg($"新しいプロセスを作成しました。プロセス名：{newJobName}", Color.Black);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.OutputMsg($"สร้างกระบวนการใหม่แล้ว ชื่อกระบวนการ:{newJobName}", Color.Black);
                        break;
                }
                // Unlike the clone paths, the job is built from a new Cthread, so it starts with
                // no tools.
                Cthread newJob = new Cthread();

                newJob.jobName = newJobName;//流程名
                bool idIsFree = false;
                int projectid = 0;

                // The lineangle preset searches for IDs from 100 upward, so its jobs take IDs of
                // at least 100. For example, with 100 and 101 in use, it gets 102. The search
                // otherwise works like the one from 0.
                if (ctheadmodel == Ctheadmodel.lineangle)
                {
                    projectid = 100;
                    while (true)
                    {
                        idIsFree = true;
                        foreach (var job in Project.Instance.curEngine.L_jobList)
                        {
                            if (job.ProjectInfo.ProjectID == projectid)
                            {
                                projectid++;
                                idIsFree = false;
                                break;
                            }
                        }
                        if (idIsFree) break;
                        else continue;
                    }
                }
                else
                {
                    // Every other preset takes the lowest unused ID from 0, as in the clone paths.
                    while (true)
                    {
                        idIsFree = true;
                        foreach (var job in Project.Instance.curEngine.L_jobList)
                        {
                            if (job.ProjectInfo.ProjectID == projectid)
                            {
                                projectid++;
                                idIsFree = false;
                                break;
                            }
                        }
                        if (idIsFree) break;
                        else continue;
                    }
                }

                // ID, name and ShowNode are set before the job enters the list, so nothing
                // scanning L_jobList sees it half set up.
                newJob.ProjectInfo.ProjectID = projectid;
                newJob.ProjectInfo.ProjectName = newJobName;
                newJob.ShowNode = true;
                Project.Instance.curEngine.L_jobList.Add(newJob);
                // Here CreateThread runs before Mainshow, the reverse of the clone paths.
                newJob.CreateThread();

                Mainshow?.Invoke();

                // Each job gets its own TreeView for its tool steps. It is shown only through the
                // panel built below.
                TreeView jobTree = new TreeView();//TreeView配置
                jobTree.Scrollable = true;
                jobTree.ItemHeight = 26;
                jobTree.ShowLines = false;
                jobTree.AllowDrop = true;

                // Every handler is an instance method of newJob, so events from this tree act on
                // this job and no other.
                jobTree.AfterSelect += new TreeViewEventHandler(newJob.tvw_job_AfterSelect);
                jobTree.AfterLabelEdit += new NodeLabelEditEventHandler(newJob.EditNodeText);
                jobTree.MouseClick += new MouseEventHandler(newJob.TVW_MouseClick);
                jobTree.MouseDoubleClick += new MouseEventHandler(newJob.TVW_DoubleClick);
                jobTree.ItemDrag += new ItemDragEventHandler(newJob.tvw_job_ItemDrag);
                jobTree.DragEnter += new DragEventHandler(newJob.tvw_job_DragEnter);
                jobTree.DragDrop += new DragEventHandler(newJob.tvw_job_DragDrop);
                jobTree.MouseMove += new MouseEventHandler(newJob.tvw_job_MouseMove);
                jobTree.MouseDown += new MouseEventHandler(newJob.tvw_job_SelectOnMouseDown);

                jobTree.Dock = DockStyle.Fill;
                jobTree.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
                jobTree.BackColor = Color.FromArgb(242, 242, 242);

                // Adds the job's entry to the job list with an empty key, the job name as text,
                // and image index 36 for both normal and selected states.
                UI_Tool.M_instance.jobView.Nodes.Add("", newJobName, 36, 36);

                // Every existing job panel is hidden and undocked so that the new panel alone
                // fills UI_Job's jobpanel.
                for (int i = 0; i < Jobcontrolpanels.Count; i++)
                {
                    Jobcontrolpanels[i].Visible = false;
                    Jobcontrolpanels[i].Dock = DockStyle.None;
                }
                // The panel is named after the job and holds only its tree. Setting Parent places
                // it inside UI_Job's jobpanel.
                Panel jobPanel = new Panel();
                jobPanel.Name = newJobName;
                jobPanel.Controls.Add(jobTree);
                jobPanel.Dock = DockStyle.Fill;
                jobPanel.Parent = UI_Job.M_instance.jobpanel;
                // The panel is recorded in Jobcontrolpanels, so later job creation can hide it
                // again.
                Jobcontrolpanels.Add(jobPanel);
                // Selects the last node, which is the entry added above, and shows its text as the
                // current job name.
                UI_Tool.M_instance.jobView.SelectedNode = UI_Tool.M_instance.jobView.Nodes[UI_Tool.M_instance.jobView.Nodes.Count - 1];
                UI_Job.M_instance.lbl_jobName.Text = UI_Tool.M_instance.jobView.SelectedNode.Text;
                // Processes pending window messages so that the new panel and selection take
                // effect before tools are added.
                Application.DoEvents();

                // Picks the preset's starting tools. Each AddTool call passes the tool name in the
                // current language, then null and -1. The tools are added only after the new job's
                // node is selected and its panel is in place.
                switch (ctheadmodel)
                {
                    case Ctheadmodel.none:
                        switch (Machine.language)
                        {
                            case Language.En:
                                UI_Tool.M_instance.AddTool("Camer", null , -1);
                                break;
                            case Language.Cn:
                                UI_Tool.M_instance.AddTool("采集图像", null, -1);
                                break;
                            case Language.Jpn:
                                UI_Tool.M_instance.AddTool("画像を収集する", null, -1);
                                break;
                            case Language.Thai:
                                UI_Tool.M_instance.AddTool("จับภาพ", null, -1);
                                break;
                        }
                        break;
                    case Ctheadmodel.shapemodel:
                        
                        switch (Machine.language)
                        {
                            case Language.En:
                                UI_Tool.M_instance.AddTool("Camer", null, -1);
                                UI_Tool.M_instance.AddTool("Template Matching", null, -1);
                                UI_Tool.M_instance.AddTool("SelectResult", null, -1);
                                break;
                            case Language.Cn:
                                UI_Tool.M_instance.AddTool("采集图像", null, -1);
                                UI_Tool.M_instance.AddTool("模板匹配", null, -1);
                                UI_Tool.M_instance.AddTool("输出选择", null, -1);
                                break;
                            case Language.Jpn:
                                UI_Tool.M_instance.AddTool("画像を収集する", null, -1);
                                UI_Tool.M_instance.AddTool("テンプレートマッチング", null, -1);
                                UI_Tool.M_instance.AddTool("出力選択", null, -1);
                                break;
                            case Language.Thai:
                                UI_Tool.M_instance.AddTool("จับภาพ", null, -1);
                                UI_Tool.M_instance.AddTool("การจับคู่เทมเพลต", null, -1);
                                UI_Tool.M_instance.AddTool("การเลือกผลลัพธ์", null, -1);
                                break;
                        }
                        break;
                    // The cycle preset waits 300 ms on the calling thread after the capture tool,
                    // before adding the circle tool and the result selector.
                    case Ctheadmodel.cycle:
                       
                        switch (Machine.language)
                        {
                            case Language.En:
                                UI_Tool.M_instance.AddTool("Camer", null, -1);
                                Thread.Sleep(300);
                                UI_Tool.M_instance.AddTool("Circle Matching", null, -1);
                                UI_Tool.M_instance.AddTool("SelectResult", null, -1);
                                break;
                            case Language.Cn:
                                UI_Tool.M_instance.AddTool("采集图像", null, -1);
                                Thread.Sleep(300);
                                UI_Tool.M_instance.AddTool("圆形测量", null, -1);
                                UI_Tool.M_instance.AddTool("输出选择", null, -1);
                                break;
                            case Language.Jpn:
                                UI_Tool.M_instance.AddTool("画像を収集する", null, -1);
                                Thread.Sleep(300);
                                UI_Tool.M_instance.AddTool("円形測定", null, -1);
                                UI_Tool.M_instance.AddTool("出力選択", null, -1);
                                break;
                            case Language.Thai:
                                UI_Tool.M_instance.AddTool("จับภาพ", null, -1);
                                Thread.Sleep(300);
                                UI_Tool.M_instance.AddTool("การวัดแบบวงกลม", null, -1);
                                UI_Tool.M_instance.AddTool("การเลือกผลลัพธ์", null, -1);
                                break;
                        }
                        break;
                    // The shapemodels preset adds no tools, so the job starts empty.
                    case Ctheadmodel.shapemodels:
                        break;

                    // The lineangle preset gets only the capture tool, besides starting its IDs at
                    // 100 above.
                    case Ctheadmodel.lineangle:
                        switch (Machine.language)
                        {
                            case Language.En:
                                UI_Tool.M_instance.AddTool("Camer", null, -1);
                                break;
                            case Language.Cn:
                                UI_Tool.M_instance.AddTool("采集图像", null, -1);
                                break;
                            case Language.Jpn:
                                UI_Tool.M_instance.AddTool("画像を収集する", null, -1);
                                break;
                            case Language.Thai:
                                UI_Tool.M_instance.AddTool("จับภาพ", null, -1);
                                break;
                        }

                        break;
                }
                // Nodes[0] only exists if a preset added a tool to jobTree (shapemodels adds none).
                if (jobTree.Nodes.Count > 0) jobTree.SelectedNode = jobTree.Nodes[0];
                // Expands every node of the new tree, including when it is empty.
                jobTree.ExpandAll();
            }
            catch (Exception ex)
            {
                // Any throw in the checks, the setup or the preset tools lands here. A job that
                // was already added to L_jobList stays there.
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.Output("Fail to creat job！", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.Output("创建流程失败！", Color.Red);
                        break;
                    case Language.Jpn:
                        UI_Out.M_instance.Output("プロセス作成失敗！", Color.Red);
                        break;
                    case Language.Thai:
                        UI_Out.M_instance.Output("การสร้างกระบวนการล้มเหลว！", Color.Red);
                        break;
                }
                Log.SaveError(ex);
            }
        }
    }
}
