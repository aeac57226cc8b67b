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
            EventHandler idle = (s, e) =>
            {
                if (next >= answers.Length) return;
                Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (modal != null && answers[next](modal)) next++;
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

        /// <summary>
        /// Removes the files the program keeps in the working directory.
        /// </summary>
        public static void CleanFiles()
        {
            foreach (string file in Directory.GetFiles(".", "C:*")) File.Delete(file);
        }
    }
}
