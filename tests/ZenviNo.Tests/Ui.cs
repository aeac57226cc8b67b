using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ZenviNo.Tests
{
    /// <summary>
    /// Answers the program's modal dialogs from inside their own message loop.
    /// </summary>
    public static class Ui
    {
        /// <summary>
        /// Runs each answer, in order, on the next modal dialog of its type; returns the number
        /// of dialogs answered.
        /// </summary>
        public static int Answer(Action act, params Func<Form, bool>[] answers)
        {
            int next = 0;
            Form closing = null;
            EventHandler idle = (s, e) =>
            {
                if (next >= answers.Length) return;
                Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && f != closing);
                if (modal == null || !answers[next](modal)) return;
                next++;
                closing = modal;
                EventHandler hidden = null;
                hidden = (s2, e2) => { closing = null; modal.VisibleChanged -= hidden; };
                modal.VisibleChanged += hidden;
            };
            Application.Idle += idle;
            try { act(); }
            finally { Application.Idle -= idle; }
            return next;
        }

        /// <summary>
        /// Closes a dialog of type T after letting the test fill it.
        /// </summary>
        public static Func<Form, bool> On<T>(Action<T> fill, DialogResult result = DialogResult.OK) where T : Form
        {
            return f =>
            {
                if (!(f is T)) return false;
                fill((T)f);
                f.DialogResult = result;
                return true;
            };
        }

        private static UI_Main main;

        /// <summary>
        /// The main window (made once, as the program makes it) with no scheme and no job.
        /// </summary>
        public static UI_Main Fresh()
        {
            if (main == null)
            {
                File.Delete(Project.ProjectFile);
                main = new UI_Main();
                main.Show();
            }
            Project.Instance = new Project();
            Project.locked = false;
            Cthread.Jobcontrolpanels.Clear();
            UI_Tool.M_instance.jobView.Nodes.Clear();
            UI_Job.M_instance.jobpanel.Controls.Clear();
            UI_Out.M_instance.rtb_out.Clear();
            return main;
        }

        /// <summary>
        /// A scheme named "S" with the given jobs made through the menu's "new job".
        /// </summary>
        public static UI_Main Scheme(params string[] jobs)
        {
            UI_Main main = Fresh();
            Engine engine = new Engine { schemeName = "S" };
            Project.Instance.L_engineList.Add(engine);
            Project.Instance.curEngine = engine;
            foreach (string job in jobs) Answer(() => Cthread.CreateJob(), Input(job));
            return main;
        }

        /// <summary>
        /// Types text into the one-line input dialog and confirms.
        /// </summary>
        public static Func<Form, bool> Input(string text)
        {
            return On<UI_IntputMessage>(f => f.txt_input.TextStr = text);
        }

        public static string Log()
        {
            return UI_Out.M_instance.rtb_out.Text;
        }

        /// <summary>
        /// Removes the files the program keeps in the working directory.
        /// </summary>
        public static void CleanFiles()
        {
            foreach (string file in Directory.GetFiles(".", "C:*")) File.Delete(file);
        }
    }
}
