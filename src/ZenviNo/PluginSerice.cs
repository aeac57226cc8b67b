/*
 * Discovers tool plugins at startup and registers them for lookup by display name. InitPlugin
 * walks the files in the application's startup folder and loads each one named like Plugin.*.dll.
 * It hands the first ToolBase-compatible type it finds to GetPluginInfo, which reads the type's
 * Category and DisplayName attributes, renames Chinese display names into the language set in
 * Machine.language, adds a tool-tree node for the "模块列表" category, and records view types from the
 * same assembly. InitPlugin then stores the PluginsInfo in the shared static dictionary under that
 * name and, for some names, under an extra alias key. Errors go to the output panel and the error
 * log instead of being rethrown, so one bad file does not end the scan.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace ZenviNo
{
    /// <summary>
    /// Static-only registry whose whole state is s_PluginDic, so InitPlugin has to run before
    /// anything reads the dictionary. The tool window behind UI_Tool.M_instance should already
    /// exist at that point, because the tree step in GetPluginInfo only logs its own failure and
    /// goes on.
    /// </summary>
    public class PluginSerice
    {
        /// <summary>
        /// Maps a display name to its plugin description. One PluginsInfo can sit under several
        /// keys: its name as returned by GetPluginInfo, plus any alias InitPlugin adds, e.g.
        /// "Camer" next to a Japanese display name under English. Keys use the default
        /// case-sensitive comparer. A later file whose name maps to an existing key replaces the
        /// earlier entry, and nothing here clears the dictionary, so a second InitPlugin call
        /// overwrites matching keys and keeps the rest.
        /// </summary>
        public static Dictionary<string, PluginsInfo> s_PluginDic = new Dictionary<string, PluginsInfo>();

        //检查插件，寻找插件
        public static void InitPlugin()
        {
            //~~~~~-----用.EXE启动文本路径-----~~~~~
            string path = Application.StartupPath;

            // A missing startup folder ends the scan with the dictionary unchanged and nothing
            // reported.
            if (!Directory.Exists(path)) return;
            // Only files directly in the startup folder are listed, not subfolders. The order is
            // whatever the file system returns, and that order decides which plugin wins when two
            // of them map to the same key.
            string[] files = Directory.GetFiles(path);
            foreach (var file in files)
            {
                // The try covers one file at a time. A load failure, a GetTypes call that throws
                // because some types cannot be loaded, or an error while storing keys skips just
                // that file, and the loop moves on to the next.
                try
                {
                    FileInfo fileInfo = new FileInfo(file);
                    // The name must start with "Plugin." and end with ".dll" under the default
                    // case-sensitive comparison. So "Plugin.Blob.dll" passes, while
                    // "plugin.Blob.dll" or "Plugin.Blob.DLL" are skipped, as is every other file
                    // in the folder.
                    if (!(fileInfo.Name.StartsWith("Plugin.") && fileInfo.Name.EndsWith(".dll")))
                    {
                        continue;
                    }
                    // The file is loaded from its path only to read its assembly name. The
                    // assembly whose types are registered is the one the current domain returns
                    // when asked to load that name.
                    Assembly assemPlugIn = AppDomain.CurrentDomain.Load(Assembly.LoadFile(fileInfo.FullName).GetName());
                    // Types are checked in the order GetTypes returns them; the break further down
                    // decides how many of them are registered.
                    foreach (Type type in assemPlugIn.GetTypes())
                    {
                        // IsAssignableFrom is also true for abstract subclasses of ToolBase, so
                        // such a type is the one passed on if it comes first in this assembly.
                        if (typeof(ToolBase).IsAssignableFrom(type))
                        {
                            // A fresh PluginsInfo is made for each candidate type. Any field
                            // GetPluginInfo does not set, such as a view type when the assembly
                            // has none, keeps its default value.
                            PluginsInfo info = new PluginsInfo();
                            // GetPluginInfo fills info and returns false when reading the type
                            // fails, for example on a missing Category or DisplayName attribute.
                            // In that case nothing is stored for this file.
                            if (GetPluginInfo(assemPlugIn, type, ref info))
                            {
                                // info.Name is already in the current language here, and it
                                // matches the text of any tree node GetPluginInfo added. The
                                // switch below only adds more keys pointing at the same object.
                                s_PluginDic[info.Name] = info;
                                // Alias step: in each language, a display name written in another
                                // language also gets the key used for that tool in the current
                                // language. GetPluginInfo has already renamed Chinese names under
                                // the same language setting, so the Chinese labels below do not
                                // match while Machine.language is unchanged. The keys actually
                                // added come from display names written in the other languages.
                                switch (Machine.language)
                                {
                                    // English: a Japanese or Thai display name gains an English
                                    // key. Trace for "画像を収集する": GetPluginInfo has no case for it,
                                    // so it stays as written and is stored under that key above;
                                    // here it is also stored under "Camer".
                                    case Language.En:
                                        // A name with no case here leaves the dictionary as it was
                                        // after the plain entry above, because the inner switch
                                        // has no default.
                                        switch (info.Name)
                                        {
                                            case "采集图像":
                                            case "画像を収集する":
                                            case "จับภาพ":
                                                s_PluginDic["Camer"] = info;
                                                break;
                                            case "模板匹配":
                                            case "テンプレートマッチング":
                                            case "การจับคู่เทมเพลต":
                                                s_PluginDic["Template Matching"] = info;
                                                break;
                                            case "圆形测量":
                                            case "円形測定":
                                            case "การวัดแบบวงกลม":
                                                s_PluginDic["Circle Matching"] = info;
                                                break;
                                            case "直线工具":
                                            case "直線ツール":
                                            case "เครื่องมือเส้นตรง":
                                                s_PluginDic["Line Matching"] = info;
                                                break;
                                            case "存储图像":
                                            case "画像を保存する":
                                            case "บันทึกภาพ":
                                                s_PluginDic["Save Image"] = info;
                                                break;
                                            case "预先处理":
                                            case "事前処理":
                                            case "การประมวลผลล่วงหน้า":
                                                s_PluginDic["Pre Processing"] = info;
                                                break;
                                            case "斑点分析":
                                            case "はんてんぶんせき":
                                            case "การวิเคราะห์จุด":
                                                s_PluginDic["Blob Analyse"] = info;
                                                break;
                                            case "拉线银胶":
                                            case "線銀糊":
                                            case "กาวเงินเส้น":
                                                s_PluginDic["LineAgCheck"] = info;
                                                break;
                                            case "显示图像":
                                            case "画像を表示する":
                                            case "แสดงภาพ":
                                                s_PluginDic["SelectImage"] = info;
                                                break;
                                            case "输出选择":
                                            case "出力選択":
                                            case "การเลือกผลลัพธ์":
                                                s_PluginDic["SelectResult"] = info;
                                                break;
                                            case "银胶检测":
                                            case "点銀糊":
                                            case "ตรวจสอบกาวเงิน":
                                                s_PluginDic["AGcheck"] = info;
                                                break;
                                            case "显示数据":
                                            case "データを表示する":
                                            case "แสดงข้อมูล":
                                                s_PluginDic["Showstr"] = info;
                                                break;
                                            case "保存数据":
                                            case "データを保存する":
                                            case "บันทึกข้อมูล":
                                                s_PluginDic["SaveData"] = info;
                                                break;
                                            case "线线构建":
                                            case "線と線の交点":
                                            case "จุดตัดของเส้น":
                                                s_PluginDic["LLIntersect"] = info;
                                                break;
                                            // This tool and the other single-label cases list only
                                            // the Chinese name. Their target equals the name
                                            // GetPluginInfo gives them in every language, so
                                            // reaching such a case would only rewrite the entry
                                            // already stored under that key.
                                            case "圆孔检测":
                                                s_PluginDic["CircleAOI"] = info;
                                                break;
                                            case "仿射图像":
                                                s_PluginDic["AffineImage"] = info;
                                                break;
                                            case "标定助手":
                                            case "較正アシスタント":
                                            case "ผู้ช่วยปรับเทียบ":
                                                s_PluginDic["Calibration"] = info;
                                                break;
                                            case "形状匹配":
                                                s_PluginDic["Multi Templates"] = info; 
                                                break;
                                            case "畸变标定":
                                                s_PluginDic["RobotCalib"] = info;
                                                break;
                                            case "识别二维码":
                                                s_PluginDic["CodeDtCheck"] = info;
                                                break;
                                            case"图像操作":
                                                s_PluginDic["OperateImage"] = info;
                                                break;
                                            case "字符识别":
                                                s_PluginDic["OCR"] = info;
                                                break;
                                        }
                                        break;
                                    // Chinese has no alias step: this writes the same key and
                                    // value as the plain entry above, so the dictionary does not
                                    // change.
                                    case Language.Cn:
                                        s_PluginDic[info.Name] = info;
                                        break;
                                    // Japanese: Chinese, English and Thai spellings all lead to
                                    // the Japanese key. An English display name such as "Camer"
                                    // passes GetPluginInfo unchanged, so it ends up under both
                                    // "Camer" and "画像を収集する".
                                    case Language.Jpn:
                                        switch (info.Name)
                                        {
                                            case "采集图像":
                                            case "Camer":
                                            case "จับภาพ":
                                                s_PluginDic["画像を収集する"] = info;
                                                break;
                                            case "模板匹配":
                                            case "Template Matching":
                                            case "การจับคู่เทมเพลต":
                                                s_PluginDic["テンプレートマッチング"] = info;
                                                break;
                                            case "圆形测量":
                                            case "Circle Matching":
                                            case "การวัดแบบวงกลม":
                                                s_PluginDic["円形測定"] = info;
                                                break;
                                            case "直线工具":
                                            case "Line Matching":
                                            case "เครื่องมือเส้นตรง":
                                                s_PluginDic["直線ツール"] = info;
                                                break;
                                            case "存储图像":
                                            case "Save Image":
                                            case "บันทึกภาพ":
                                                s_PluginDic["画像を保存する"] = info;
                                                break;
                                            case "预先处理":
                                            case "Pre Processing":
                                            case "การประมวลผลล่วงหน้า":
                                                s_PluginDic["事前処理"] = info;
                                                break;
                                            case "斑点分析":
                                            case "Blob Analyse":
                                            case "การวิเคราะห์จุด":
                                                s_PluginDic["はんてんぶんせき"] = info;
                                                break;
                                            case "拉线银胶":
                                            case "LineAgCheck":
                                            case "กาวเงินเส้น":
                                                s_PluginDic["線銀糊"] = info;
                                                break;
                                            case "显示图像":
                                            case "SelectImage":
                                            case "แสดงภาพ":
                                                s_PluginDic["画像を表示する"] = info;
                                                break;
                                            case "输出选择":
                                            case "SelectResult":
                                            case "การเลือกผลลัพธ์":
                                                s_PluginDic["出力選択"] = info;
                                                break;
                                            case "银胶检测":
                                            case "AGcheck":
                                            case "ตรวจสอบกาวเงิน":
                                                s_PluginDic["点銀糊"] = info;
                                                break;
                                            case "显示数据":
                                            case "Showstr":
                                            case "แสดงข้อมูล":
                                                s_PluginDic["データを表示する"] = info;
                                                break;
                                            case "保存数据":
                                            case "SaveData":
                                            case "บันทึกข้อมูล":
                                                s_PluginDic["データを保存する"] = info;
                                                break;
                                            case "线线构建":
                                            case "LLIntersect":
                                            case "จุดตัดของเส้น":
                                                s_PluginDic["線と線の交点"] = info;
                                                break;
                                            case "圆孔检测":
                                                s_PluginDic["CircleAOI"] = info;
                                                break;
                                            case "仿射图像":
                                                s_PluginDic["AffineImage"] = info;
                                                break;
                                            case "标定助手":
                                            case "Calibration":
                                            case "ผู้ช่วยปรับเทียบ":
                                                s_PluginDic["較正アシスタント"] = info;
                                                break;
                                            case "形状匹配":
                                                s_PluginDic["Multi Templates"] = info;
                                                break;
                                            case "畸变标定":
                                                s_PluginDic["RobotCalib"] = info;
                                                break;
                                            case "识别二维码":
                                                s_PluginDic["CodeDtCheck"] = info;
                                                break;
                                            case "图像操作":
                                                s_PluginDic["OperateImage"] = info;
                                                break;
                                            case "字符识别":
                                                s_PluginDic["OCR"] = info;
                                                break;
                                        }
                                        break;
                                    // Thai follows the Japanese branch with Thai names as targets.
                                    // For example, a Japanese display name "画像を収集する" is also
                                    // stored under "จับภาพ".
                                    case Language.Thai:
                                        switch (info.Name)
                                        {
                                            case "采集图像":
                                            case "Camer":
                                            case "画像を収集する":
                                                s_PluginDic["จับภาพ"] = info;
                                                break;
                                            case "模板匹配":
                                            case "Template Matching":
                                            case "テンプレートマッチング":
                                                s_PluginDic["การจับคู่เทมเพลต"] = info;
                                                break;
                                            case "圆形测量":
                                            case "Circle Matching":
                                            case "円形測定":
                                                s_PluginDic["การวัดแบบวงกลม"] = info;
                                                break;
                                            case "直线工具":
                                            case "Line Matching":
                                            case "直線ツール":
                                                s_PluginDic["เครื่องมือเส้นตรง"] = info;
                                                break;
                                            case "存储图像":
                                            case "Save Image":
                                            case "画像を保存する":
                                                s_PluginDic["บันทึกภาพ"] = info;
                                                break;
                                            case "预先处理":
                                            case "Pre Processing":
                                            case "事前処理":
                                                s_PluginDic["การประมวลผลล่วงหน้า"] = info;
                                                break;
                                            case "斑点分析":
                                            case "Blob Analyse":
                                            case "はんてんぶんせき":
                                                s_PluginDic["การวิเคราะห์จุด"] = info;
                                                break;
                                            case "拉线银胶":
                                            case "LineAgCheck":
                                            case "線銀糊":
                                                s_PluginDic["กาวเงินเส้น"] = info;
                                                break;
                                            case "显示图像":
                                            case "SelectImage":
                                            case "画像を表示する":
                                                s_PluginDic["แสดงภาพ"] = info;
                                                break;
                                            case "输出选择":
                                            case "SelectResult":
                                            case "出力選択":
                                                s_PluginDic["การเลือกผลลัพธ์"] = info;
                                                break;
                                            case "银胶检测":
                                            case "AGcheck":
                                            case "点銀糊":
                                                s_PluginDic["ตรวจสอบกาวเงิน"] = info;
                                                break;
                                            case "显示数据":
                                            case "Showstr":
                                            case "データを表示する":
                                                s_PluginDic["แสดงข้อมูล"] = info;
                                                break;
                                            case "保存数据":
                                            case "SaveData":
                                            case "データを保存する":
                                                s_PluginDic["บันทึกข้อมูล"] = info;
                                                break;
                                            case "线线构建":
                                            case "LLIntersect":
                                            case "線と線の交点":
                                                s_PluginDic["จุดตัดของเส้น"] = info;
                                                break;
                                            case "圆孔检测":
                                                s_PluginDic["CircleAOI"] = info;
                                                break;
                                            case "仿射图像":
                                                s_PluginDic["AffineImage"] = info;
                                                break;
                                            case "标定助手":
                                            case "Calibration":
                                            case "較正アシスタント":
                                                s_PluginDic["ผู้ช่วยปรับเทียบ"] = info;
                                                break;
                                            case "形状匹配":
                                                s_PluginDic["Multi Templates"] = info;
                                                break;
                                            case "畸变标定":
                                                s_PluginDic["RobotCalib"] = info;
                                                break;
                                            case "识别二维码":
                                                s_PluginDic["CodeDtCheck"] = info;
                                                break;
                                            case "图像操作":
                                                s_PluginDic["OperateImage"] = info;
                                                break;
                                            case "字符识别":
                                                s_PluginDic["OCR"] = info;
                                                break;
                                        }
                                        break;
                                }
                            }
                            // Leaves the type loop after the first ToolBase-compatible type,
                            // whether GetPluginInfo succeeded or not. Each file therefore
                            // contributes at most one tool, and later tool types in the same
                            // assembly are never checked.
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The panel shows fixed red text only; the exception details go to the log on
                    // the next call. Any keys already stored in this iteration stay in the
                    // dictionary.
                    UI_Out.M_instance.OutputMsg("反射键异常", System.Drawing.Color.Red);

                    Log.SaveError(ex);
                }
            }
        }
        //插件输出信息
        public static bool GetPluginInfo(Assembly assemPlugIn, Type type, ref PluginsInfo info)
        {
            // Returns true once the attributes are read, renaming is done and the view scan
            // finishes, even when the tree step failed, because that step has its own try. It
            // returns false when the attribute reads or the type scan throw, and info may already
            // be partly filled by then.
            try
            {
                // With inherit set to true, attributes declared on a base class are found as well,
                // so a tool can take its category or display name from an ancestor.
                object[] category = type.GetCustomAttributes(typeof(CategoryAttribute), true);
                object[] displayName = type.GetCustomAttributes(typeof(DisplayNameAttribute), true);

                // A type lacking either attribute gives an empty array, so index 0 throws
                // IndexOutOfRangeException. The outer catch turns this into a false return, and
                // the tool is not registered.
                info.Category = ((CategoryAttribute)category[0]).Category;
                // This is the raw display name. The switch below may replace it, and whatever
                // value remains becomes both the dictionary key and the tree label.
                info.Name = ((DisplayNameAttribute)displayName[0]).DisplayName;
                // ModuleObjType keeps the ToolBase-compatible type itself, separate from the view
                // types found later in the assembly.
                info.ModuleObjType = type;
                // Only names listed in Chinese are renamed. Language.Cn has no branch, so under
                // Chinese, and for any name not listed, the display name stays as written.
                // Example: under Language.En "采集图像" becomes "Camer", while a display name already
                // in Japanese passes unchanged.
                switch (Machine.language)
                {
                    case Language.En:
                        switch (info.Name)
                        {
                            case "采集图像":
                                info.Name = "Camer";
                                break;
                            case "模板匹配":
                                info.Name = "Template Matching";
                                break;
                            case "圆形测量":
                                info.Name = "Circle Matching";
                                break;
                            case "直线工具":
                                info.Name = "Line Matching";
                                break;
                            case "存储图像":
                                info.Name = "Save Image";
                                break;
                            case "预先处理":
                                info.Name = "Pre Processing";
                                break;
                            case "斑点分析":
                                info.Name = "Blob Analyse";
                                break;
                            case "拉线银胶":
                                info.Name = "LineAgCheck";
                                break;
                            case "显示图像":
                                info.Name = "SelectImage";
                                break;
                            case "输出选择":
                                info.Name = "SelectResult";
                                break;
                            case "银胶检测":
                                info.Name = "AGcheck";
                                break;
                            case "显示数据":
                                info.Name = "Showstr";
                                break;
                            case "保存数据":
                                info.Name = "SaveData";
                                break;
                            case "线线构建":
                                info.Name = "LLIntersect";
                                break;
                            // From here on, every case except "标定助手" maps to the same name under
                            // English, Japanese and Thai, so those keys do not depend on the
                            // language.
                            case "圆孔检测":
                                info.Name = "CircleAOI";
                                break;
                            case "仿射图像":
                                info.Name = "AffineImage";
                                break;
                            case "标定助手":
                                info.Name = "Calibration";
                                break;
                            case "形状匹配":
                                info.Name = "Multi Templates";
                                break;
                            case "畸变标定":
                                info.Name = "RobotCalib";
                                break;
                            case "识别二维码":
                                info.Name = "CodeDtCheck";
                                break;
                            case "图像操作":
                                info.Name = "OperateImage";
                                break;
                            case "字符识别":
                                info.Name = "OCR";
                                break;
                        }
                        break;
                    // Japanese uses the same source names as English but Japanese targets where a
                    // tool has one. These targets are also the keys InitPlugin's Japanese alias
                    // branch writes.
                    case Language.Jpn:
                        switch (info.Name)
                        {
                            case "采集图像":
                                info.Name = "画像を収集する";
                                break;
                            case "模板匹配":
                                info.Name = "テンプレートマッチング";
                                break;
                            case "圆形测量":
                                info.Name = "円形測定";
                                break;
                            case "直线工具":
                                info.Name = "直線ツール";
                                break;
                            case "存储图像":
                                info.Name = "画像を保存する";
                                break;
                            case "预先处理":
                                info.Name = "事前処理";
                                break;
                            case "斑点分析":
                                info.Name = "はんてんぶんせき";
                                break;
                            case "拉线银胶":
                                info.Name = "線銀糊";
                                break;
                            case "显示图像":
                                info.Name = "画像を表示する";
                                break;
                            case "输出选择":
                                info.Name = "出力選択";
                                break;
                            case "银胶检测":
                                info.Name = "点銀糊";
                                break;
                            case "显示数据":
                                info.Name = "データを表示する";
                                break;
                            case "保存数据":
                                info.Name = "データを保存する";
                                break;
                            case "线线构建":
                                info.Name = "線と線の交点";
                                break;
                            case "圆孔检测":
                                info.Name = "CircleAOI";
                                break;
                            case "仿射图像":
                                info.Name = "AffineImage";
                                break;
                            case "标定助手":
                                info.Name = "較正アシスタント";
                                break;
                            case "形状匹配":
                                info.Name = "Multi Templates";
                                break;
                            case "畸变标定":
                                info.Name = "RobotCalib";
                                break;
                            case "识别二维码":
                                info.Name = "CodeDtCheck";
                                break;
                            case "图像操作":
                                info.Name = "OperateImage";
                                break;
                            case "字符识别":
                                info.Name = "OCR";
                                break;
                        }
                        break;
                    // A tool needs a case in each of these branches and in InitPlugin's alias
                    // branches. Without one, it keeps its Chinese name under that language and
                    // gets no alias key.
                    case Language.Thai:
                        switch (info.Name)
                        {
                            case "采集图像":
                                info.Name = "จับภาพ";
                                break;
                            case "模板匹配":
                                info.Name = "การจับคู่เทมเพลต";
                                break;
                            case "圆形测量":
                                info.Name = "การวัดแบบวงกลม";
                                break;
                            case "直线工具":
                                info.Name = "เครื่องมือเส้นตรง";
                                break;
                            case "存储图像":
                                info.Name = "บันทึกภาพ";
                                break;
                            case "预先处理":
                                info.Name = "การประมวลผลล่วงหน้า";
                                break;
                            case "斑点分析":
                                info.Name = "การวิเคราะห์จุด";
                                break;
                            case "拉线银胶":
                                info.Name = "กาวเงินเส้น";
                                break;
                            case "显示图像":
                                info.Name = "แสดงภาพ";
                                break;
                            case "输出选择":
                                info.Name = "การเลือกผลลัพธ์";
                                break;
                            case "银胶检测":
                                info.Name = "ตรวจสอบกาวเงิน";
                                break;
                            case "显示数据":
                                info.Name = "แสดงข้อมูล";
                                break;
                            case "保存数据":
                                info.Name = "บันทึกข้อมูล";
                                break;
                            case "线线构建":
                                info.Name = "จุดตัดของเส้น";
                                break;
                            case "圆孔检测":
                                info.Name = "CircleAOI";
                                break;
                            case "仿射图像":
                                info.Name = "AffineImage";
                                break;
                            case "标定助手":
                                info.Name = "ผู้ช่วยปรับเทียบ";
                                break;
                            case "形状匹配":
                                info.Name = "Multi Templates";
                                break;
                            case "畸变标定":
                                info.Name = "RobotCalib";
                                break;
                            case "识别二维码":
                                info.Name = "CodeDtCheck";
                                break;
                            case "图像操作":
                                info.Name = "OperateImage";
                                break;
                            case "字符识别":
                                info.Name = "OCR";
                                break;
                        }
                        break;
                }
                // This separate try means a tree failure, such as the tool window not being
                // created yet or its tree having no root node, is only logged. The plugin is still
                // filled in and returned.
                try
                {
                    // Only the "模块列表" category adds a node. Any other category gets no tree entry
                    // but is still returned and stored.
                    switch (info.Category)
                    {
                        case "模块列表":
                            // Adds a child under the first root node with an empty key, the
                            // renamed display name as text, and image index 38 for both the normal
                            // and selected image. The text equals info.Name, so it matches the
                            // plugin's dictionary key. Each call adds a new node, so a second
                            // InitPlugin run lists the tool twice.
                            UI_Tool.M_instance.tvw_tools.Nodes[0].Nodes.Add("", info.Name, 38, 38);
                            break;
                    }


                }
                catch (Exception ex)
                {
                    // After logging, execution carries on with the view scan below, so the tree
                    // failure does not affect the return value.
                    UI_Out.M_instance.OutputMsg("获取键类别异常", System.Drawing.Color.Red);

                    Log.SaveError(ex);
                }
                // The whole assembly is scanned again, not just the tool type, so view classes can
                // sit anywhere in the same plugin.
                foreach (Type viewType in assemPlugIn.GetTypes())  //view层
                {
                    // Both checks run for every type and neither stops the loop. When several
                    // types match, the last one in GetTypes order is kept, and a type that derives
                    // from both bases sets both fields.
                    if (typeof(UI_Basewin).IsAssignableFrom(viewType))
                    {
                        info.ModuleSunFormType = viewType;
                    }
                    // If no type derives from UI_Base, ModuleFormType keeps its value from entry,
                    // which is the default for the fresh object InitPlugin passes in.
                    if (typeof(UI_Base).IsAssignableFrom(viewType))
                    {
                        info.ModuleFormType = viewType;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Failures from the attribute reads or the view scan land here. The exception goes
                // to the log and the method falls through to return false.
                UI_Out.M_instance.OutputMsg("导入键异常", System.Drawing.Color.Red);

                Log.SaveError(ex);
            }
            // On false, InitPlugin stores nothing for this type. It still leaves its type loop
            // afterwards, so no other tool type in the same file is tried.
            return false;
        }
    }
}
