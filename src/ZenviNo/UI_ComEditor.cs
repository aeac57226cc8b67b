/*
 * Builds the parameter panels for each kind of communication device, embedded as child forms.
 * UI_ComEditor<T> is a self-referencing base, so each subclass gets its own lazily created
 * instance. The base constructor adds the Device row first, subclass constructors add their rows
 * below it, and AddLog must be called last to add remarks, the message log and, when requested,
 * send controls. Captions are stored with text factories so ChangeLg can relabel everything when
 * the language changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using HslCommunication.Profinet.Siemens;
using ZenviNo.Controls;

namespace ZenviNo
{
    /// <summary>
    /// 通讯参数窗口，嵌入设备管理的参数面板：每行一个参数，下面是收发记录
    /// </summary>
    public class UI_ComEditor<T> : Form where T : UI_ComEditor<T>, new()
    {
        private static T _instance;
        public static T Instance
        {
            get
            {
                // Because _instance is static in a generic class, UI_TCPServer and UI_Serial each
                // keep a separate instance; a disposed one is replaced.
                if (_instance == null || _instance.IsDisposed) _instance = new T();
                return _instance;
            }
        }

        internal Label keyLabel = new Label();
        internal CTextBox remarks = new CTextBox();
        internal TextBox log = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, BackColor = Color.White };
        /// <summary>
        /// 控件文字，按当前语言取
        /// </summary>
        private readonly Dictionary<Control, Func<string>> texts = new Dictionary<Control, Func<string>>();
        /// <summary>
        /// Y position of the next row; each Row call advances it by 30, starting at 10.
        /// </summary>
        private int top = 10;

        public UI_ComEditor()
        {
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            BackColor = Color.White;
            Size = new Size(535, 410);
            // The base constructor runs before the subclass body, so Device is always the first
            // row.
            Row(() => UI_Main.L("Device", "设备", "デバイス", "อุปกรณ์"), keyLabel);
        }

        /// <summary>
        /// 添加一行参数：标题和输入控件
        /// </summary>
        protected void Row(Func<string> text, Control input)
        {
            Label caption = new Label { Location = new Point(10, top + 3), AutoSize = true };
            // The label gets its text later from ChangeLg, so a caption is blank until AddLog or a
            // language change calls it.
            texts[caption] = text;
            input.SetBounds(150, top, 220, 23);
            Controls.Add(caption);
            Controls.Add(input);
            top += 30;
        }

        /// <summary>
        /// 最后添加：备注、收发记录，可收发文本时还有发送框、发送和清除按钮
        /// </summary>
        protected void AddLog(bool send)
        {
            Row(() => UI_Main.L("Remarks", "备注", "備考", "หมายเหตุ"), remarks);
            // The log fills from the next row down to 368 when a send line follows, else down to
            // 400. For UI_TCPServer the rows end at top 160, giving a log 208 high.
            log.SetBounds(10, top, 515, (send ? 368 : 400) - top);
            Controls.Add(log);
            if (send)
            {
                CTextBox message = new CTextBox();
                // The send box and buttons sit on a fixed line near y 375 below the log, whatever
                // the number of rows.
                message.SetBounds(10, 376, 335, 23);
                Controls.Add(message);
                // The text box is captured by the lambda, so Send reads whatever it holds at click
                // time.
                AddButton(() => UI_Main.L("Send", "发送", "送信", "ส่ง"), 355, () => UI_DeviceManage.Instance.Sendstr(message.TextStr));
                AddButton(() => UI_Main.L("Clear", "清除", "クリア", "ล้าง"), 440, () =>
                {
                    // Clear calls the device manager's Clearstr and also empties the visible log.
                    UI_DeviceManage.Instance.Clearstr();
                    log.Clear();
                });
            }
            // Called here so all captions and buttons get text as soon as the layout is complete.
            ChangeLg();
        }

        private void AddButton(Func<string> text, int x, Action click)
        {
            Button button = new Button { Location = new Point(x, 375), Size = new Size(80, 25) };
            // Wrapped so an exception in a click is logged instead of reaching the Windows Forms
            // message loop.
            button.Click += LoggingErrors(click);
            texts[button] = text;
            Controls.Add(button);
        }

        /// <summary>
        /// 事件处理，出错写入错误日志
        /// </summary>
        protected static EventHandler LoggingErrors(Action action)
        {
            return (s, e) =>
            {
                // Any exception from the action is written to the error log and not rethrown, so
                // the event source continues normally.
                try { action(); }
                catch (Exception ex) { Log.SaveError(ex); }
            };
        }

        /// <summary>
        /// 设置语言
        /// </summary>
        public void ChangeLg()
        {
            // Each stored factory reads the current language when called, so one pass relabels
            // every registered caption and button.
            foreach (KeyValuePair<Control, Func<string>> item in texts)
                item.Key.Text = item.Value();
        }
    }

    /// <summary>
    /// TCP服务端参数
    /// </summary>
    public class UI_TCPServer : UI_ComEditor<UI_TCPServer>
    {
        internal CNumericUpDown localPort = new CNumericUpDown();
        internal CCheckBox sendHex = new CCheckBox();
        internal CCheckBox receiveHex = new CCheckBox();

        public UI_TCPServer()
        {
            Row(() => UI_Main.L("Local port", "本地端口", "ローカルポート", "พอร์ตภายใน"), localPort);
            Row(() => UI_Main.L("Send as hex", "十六进制发送", "16進数で送信", "ส่งเป็นฐานสิบหก"), sendHex);
            Row(() => UI_Main.L("Receive as hex", "十六进制接收", "16進数で受信", "รับเป็นฐานสิบหก"), receiveHex);
            // Toggling a hex box immediately pushes the choice to the device manager; any error is
            // logged.
            sendHex.CheckedChanged += LoggingErrors(() => UI_DeviceManage.Instance.SetSendByHex(sendHex.Checked));
            receiveHex.CheckedChanged += LoggingErrors(() => UI_DeviceManage.Instance.SetReceivedByHex(receiveHex.Checked));
            AddLog(true);
        }
    }

    /// <summary>
    /// TCP客户端参数
    /// </summary>
    public class UI_TCPClinet : UI_ComEditor<UI_TCPClinet>
    {
        internal CTextBox serverIP = new CTextBox();
        internal CNumericUpDown serverPort = new CNumericUpDown();

        public UI_TCPClinet()
        {
            Row(() => UI_Main.L("Server IP", "服务端IP", "サーバーIP", "IP เซิร์ฟเวอร์"), serverIP);
            Row(() => UI_Main.L("Server port", "服务端端口", "サーバーポート", "พอร์ตเซิร์ฟเวอร์"), serverPort);
            AddLog(true);
        }
    }

    /// <summary>
    /// 串口参数
    /// </summary>
    public class UI_Serial : UI_ComEditor<UI_Serial>
    {
        internal CComboBox cbx_portName = new CComboBox();
        internal CComboBox cbx_baudRate = new CComboBox();
        internal CTextBox tbx_dataBit = new CTextBox();
        internal CComboBox cbx_stopBit = new CComboBox();
        internal CComboBox cbx_parityBit = new CComboBox();

        public UI_Serial()
        {
            // Port names are read once when the panel is built, so a port added later shows only
            // after the panel is recreated.
            cbx_portName.Items.AddRange(SerialPort.GetPortNames());
            cbx_baudRate.Items.AddRange(new object[] { "4800", "9600", "19200", "38400", "57600", "115200" });
            // These strings are StopBits member names other than None.
            cbx_stopBit.Items.AddRange(new object[] { "One", "OnePointFive", "Two" });
            // Parity names follow the enum's order by value.
            cbx_parityBit.Items.AddRange(Enum.GetNames(typeof(Parity)));
            Row(() => UI_Main.L("Port", "串口号", "ポート", "พอร์ต"), cbx_portName);
            Row(() => UI_Main.L("Baud rate", "波特率", "ボーレート", "อัตราบอด"), cbx_baudRate);
            Row(() => UI_Main.L("Data bits", "数据位", "データビット", "บิตข้อมูล"), tbx_dataBit);
            Row(() => UI_Main.L("Stop bits", "停止位", "ストップビット", "บิตหยุด"), cbx_stopBit);
            Row(() => UI_Main.L("Parity", "校验位", "パリティ", "พาริตี"), cbx_parityBit);
            AddLog(true);
        }
    }

    /// <summary>
    /// UDP参数
    /// </summary>
    public class UI_UDPServer : UI_ComEditor<UI_UDPServer>
    {
        internal CTextBox remoteIP = new CTextBox();
        internal CNumericUpDown remotePort = new CNumericUpDown();
        internal CNumericUpDown localPort = new CNumericUpDown();

        public UI_UDPServer()
        {
            Row(() => UI_Main.L("Remote IP", "远程IP", "リモートIP", "IP ปลายทาง"), remoteIP);
            Row(() => UI_Main.L("Remote port", "远程端口", "リモートポート", "พอร์ตปลายทาง"), remotePort);
            Row(() => UI_Main.L("Local port", "本地端口", "ローカルポート", "พอร์ตภายใน"), localPort);
            AddLog(true);
        }
    }

    /// <summary>
    /// 三菱MC客户端参数
    /// </summary>
    public class UI_MCClient : UI_ComEditor<UI_MCClient>
    {
        internal CTextBox plcIP = new CTextBox();
        internal CNumericUpDown plcPort = new CNumericUpDown();

        public UI_MCClient()
        {
            Row(() => UI_Main.L("PLC IP", "PLC IP", "PLC IP", "IP ของ PLC"), plcIP);
            Row(() => UI_Main.L("PLC port", "PLC端口", "PLCポート", "พอร์ต PLC"), plcPort);
            // The MC and S7 panels pass false, so no send box appears and the log extends to 400.
            AddLog(false);
        }
    }

    /// <summary>
    /// 西门子S7客户端参数；型号下拉项按SiemensPLCS的值排列，序号为值减1
    /// </summary>
    public class UI_S7Client : UI_ComEditor<UI_S7Client>
    {
        internal CTextBox plcIP = new CTextBox();
        internal CNumericUpDown plcPort = new CNumericUpDown();
        internal CComboBox plcModel = new CComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

        public UI_S7Client()
        {
            // Enum.GetNames orders names by value, which keeps the dropdown index tied to the
            // SiemensPLCS value.
            plcModel.Items.AddRange(Enum.GetNames(typeof(SiemensPLCS)));
            Row(() => UI_Main.L("PLC model", "PLC型号", "PLC型式", "รุ่น PLC"), plcModel);
            Row(() => UI_Main.L("PLC IP", "PLC IP", "PLC IP", "IP ของ PLC"), plcIP);
            Row(() => UI_Main.L("PLC port", "PLC端口", "PLCポート", "พอร์ต PLC"), plcPort);
            AddLog(false);
        }
    }
}
