/*
 * A borderless, read-only log panel that the main window embeds. Each message is added as one
 * coloured line that starts with the local time, and it can be called from any thread. Output only
 * passes its arguments to OutputMsg.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenviNo
{
    /// <summary>
    /// 输出日志窗口
    /// </summary>
    public class UI_Out : Form
    {
        private static UI_Out _instance;
        public static UI_Out M_instance
        {
            get
            {
                if (_instance == null || _instance.IsDisposed) _instance = new UI_Out();
                return _instance;
            }
        }

        public RichTextBox rtb_out;

        public UI_Out()
        {
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            Text = "Output";
            rtb_out = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true, BackColor = Color.White };
            Controls.Add(rtb_out);
        }

        /// <summary>
        /// 输出一行带时间的信息
        /// </summary>
        public void Output(string msg, Color color)
        {
            OutputMsg(msg, color);
        }

        /// <summary>
        /// 输出一行带时间的信息，可在任意线程调用
        /// </summary>
        public void OutputMsg(string msg, Color color)
        {
            if (rtb_out.InvokeRequired)
            {
                // A call from a worker thread is queued on the UI thread without waiting, and the
                // line is written when the UI thread runs it.
                rtb_out.BeginInvoke(new Action<string, Color>(OutputMsg), msg, color);
                return;
            }
            rtb_out.SelectionStart = rtb_out.TextLength;
            rtb_out.SelectionColor = color;
            rtb_out.AppendText(DateTime.Now.ToString("HH:mm:ss ") + msg.Trim() + Environment.NewLine);
            rtb_out.ScrollToCaret();
        }
    }
}
