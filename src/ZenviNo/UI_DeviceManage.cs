/*
 * Lists communication connections (TCP server and client, serial, UDP, MC and S7), shows the
 * settings editor for the selected one inside pnl_formPnl, and opens or closes connections from
 * the grid's switch column. Two stores are kept in step under one string key: the live connections
 * in EComManageer and the saved settings in DevicePriject.Instance.deviceManges, while each grid
 * row holds that key in cell 0 and a type string in its Tag. Selecting or clicking a row sets
 * deviceType and devicekey, and every send, read, hex and log helper then acts on that key, so a
 * row must have been selected before those helpers are called. Rows come from LoadDevices (saved
 * entries) or from the context-menu creation handlers, and closing the form saves the entries via
 * DevicePriject.SaveDevice.
 */
using EasyVision.Common.communacation;
using HslCommunication.Profinet.Siemens;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Garretor.VisionCore.Properties;


namespace ZenviNo
{
    public partial class UI_DeviceManage : UI_Base
    {
        /// <summary>
        /// Kind of editor last placed in pnl_formPnl; static, so it is shared by every instance of
        /// this form. It is set by the selection and creation handlers.
        /// </summary>
        static CurForm curForm;
        /// <summary>
        /// Tag string of the row last selected or clicked, one of "TCPClient", "TCPSever",
        /// "Serial", "UDP", "MCClient" or "S7Client". It picks the branch in SelectionChanged,
        /// CellClick and ECommunacation_ReceiveString.
        /// </summary>
        string deviceType;
        /// <summary>
        /// Key of the row last selected or clicked; it indexes both EComManageer and deviceManges.
        /// All send, read and hex helpers act on this key, so they address whichever connection was
        /// selected last, not the one that last received data.
        /// </summary>
        string devicekey;
        /// <summary>
        /// Backing field for Instance; null until the first read.
        /// </summary>
        static UI_DeviceManage _instance;
        /// <summary>
        /// Key returned by the latest CreateECom call in a creation handler; it fills the new row's
        /// cell 0 and the editor's key label.
        /// </summary>
        private string m_CurKey = "";
        /// <summary>
        /// Scratch list that KeyAt refills on every call.
        /// </summary>
        private List<string> keys = new List<string>();

        /// <summary>
        /// Only builds the designer layout; the grid stays empty until LoadDevices or a creation
        /// handler adds rows.
        /// </summary>
        public UI_DeviceManage()
        {
            InitializeComponent();
        }

        //单例对象只创建一次
        public static UI_DeviceManage Instance
        {
            get
            {
                // Created on first access; later reads return the same form, so its grid rows and
                // its selected key persist between showings.
                if (_instance == null)
                    _instance = new UI_DeviceManage();
                return _instance;
            }
        }



        /// <summary>
        /// Returns the key at position index among the stored device keys. The list is rebuilt from
        /// deviceManges on every call so it reflects adds and removals, and its order follows the
        /// dictionary's enumeration order. An index outside 0..Count-1, including any index when no
        /// devices exist, throws ArgumentOutOfRangeException.
        /// </summary>
        internal  string KeyAt(int index)
        {
            // The list is set at declaration; this only rebuilds it if it has been set to null.
            if (keys == null)
                keys = new List<string>();

            // Emptying first stops keys from earlier calls piling up; without it index 0 would
            // keep returning the first key ever collected.
            if (keys.Count > 0)
                keys.Clear();
            foreach (string key in DevicePriject.Instance.deviceManges.Keys)
            {
                keys.Add(key);
            }

            // Example: if enumeration yields "A", "B", "C", KeyAt(1) returns "B"; once "B" is
            // removed from deviceManges the next call yields "A", "C" and KeyAt(1) returns "C".
            return keys[index];
        }

        /// <summary>
        /// Writes the hex-send flag to both the saved entry and the live connection for devicekey,
        /// so it takes effect now and also survives SaveDevice.
        /// </summary>
        internal void SetSendByHex(bool isHex)
        {
            ECommunacation com = EComManageer.GetECommunacation(devicekey);
            // Hexsendstr is what LoadDevices copies back into IsSendByHex on the next load. A key
            // missing from deviceManges throws KeyNotFoundException here, after GetECommunacation
            // has already run.
            DevicePriject.Instance.deviceManges[devicekey].Hexsendstr = isHex;
            com.IsSendByHex = isHex;
        }

        /// <summary>
        /// Same pairing as SetSendByHex, for the receive flag; the live connection is updated before
        /// the stored entry here.
        /// </summary>
        internal void SetReceivedByHex(bool isHex)
        {
            ECommunacation com = EComManageer.GetECommunacation(devicekey);
            com.IsReceivedByHex = isHex;
            // Hexrecstr is what LoadDevices copies back into IsReceivedByHex on the next load.
            DevicePriject.Instance.deviceManges[devicekey].Hexrecstr = isHex;
        }

        internal void Clearstr()
        {
            // Nulling Restr empties the stored log; the next received line starts a fresh one
            // because C# string concatenation treats null as empty, so null + "x" gives "x". With
            // devicekey still null the indexer throws ArgumentNullException.
            DevicePriject.Instance.deviceManges[devicekey].Restr = null;
        }

        /// <summary>
        /// 发送指令
        /// </summary>
        /// <param name="text"></param>
        internal void Sendstr(string text)
        {
            // Every send and read helper in this class first calls Settimeoutsends with devicekey,
            // false and 0, then forwards to EComManageer.
            EComManageer.Settimeoutsends(devicekey,false,0);
           // The text goes unchanged to the connection of the selected key.
           EComManageer.SendStr(devicekey, text);

        }

        /// <summary>
        /// 发送信号到PLC
        /// </summary>
        /// <param name="address">PLC中间寄存器，D0,D1</param>
        /// <param name="value">写入的值</param>
        internal void SendstrPLC(string address, object value)
        {
            EComManageer.Settimeoutsends(devicekey,false, 0);
            // Address and value are passed through unchanged to EComManageer for the selected key.
            EComManageer.SendStrPLC(devicekey, address, value);
        }

        /// <summary>
        /// PLC读取指令
        /// </summary>
        /// <param name="address">PLC中间寄存器地址，D0,D1</param>
        /// <returns></returns>
        internal Int32 ReadInt16(string address)
        {
            EComManageer.Settimeoutsends(devicekey,false,0);
            // EComManageer.ReadInt16 hands back the value as an Int32, which is returned as is.
            return EComManageer.ReadInt16(devicekey, address);
        }

        internal bool ReadBool(string address)
        {
            EComManageer.Settimeoutsends(devicekey,false,0);
            // Same pattern as ReadInt16 for a bool address.
            return EComManageer.ReadBool(devicekey, address);
        }

        internal double ReadDouble(string address)
        {
            EComManageer.Settimeoutsends(devicekey, false, 0);
            // Same pattern as ReadInt16 for a double value.
            return EComManageer.ReadDouble(devicekey, address);
        }

        internal string ReadString(string address,ushort length)
        {
            EComManageer.Settimeoutsends(devicekey,false,0);
            // Length is a ushort, so only 0 to 65535 can be asked for; it is passed through
            // unchanged.
            return EComManageer.ReadString(devicekey, address,length);
        }

     
        private void btn_addDevice_Click(object sender, EventArgs e)
        {
            try
            {
                Point point = new Point();
                // Screen point for the menu, summed from the form's location, panel3's offset and
                // the button's offset, plus 20 and 22 pixels. Example: with the form at (100, 50),
                // panel3 at (2, 25) and the button at (153, 421), the menu opens at (275, 518).
                point.X = Location.X + panel3.Location.X + btn_addDevice.Location.X + 20;
                point.Y = Location.Y + panel3.Location.Y + btn_addDevice.Location.Y + 22;
                // ContextMenuStrip.Show(Point) takes screen coordinates, which is why the form's
                // own Location is added in.
                contextMenuStrip1.Show(point);
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
           
        }

        /// <summary>
        /// Receive handler attached to connections when they are opened. Each line is appended to
        /// the log of the connection it came from (key), and the matching editor box is refreshed
        /// if that connection's row is the one selected and its editor is visible.
        /// </summary>
        internal void ECommunacation_ReceiveString(string key, string text)
        {
            // Text still queued when its connection was deleted has no log left to go to.
            DeviceMange device;
            if (!DevicePriject.Instance.deviceManges.TryGetValue(key, out device))
                return;
            // Each line is stamped with 24-hour time and a colon, e.g. "OK" received at 14:05:09
            // adds "14:05:09:OK" followed by a newline. A null Restr (after Clearstr) simply
            // starts over.
            device.Restr = device.Restr + DateTime.Now.ToString("HH:mm:ss") + ":" + text + Environment.NewLine;

            // With no row selected, the text is only logged and the editor panel is emptied.
            if (dgv_deviceList.SelectedRows.Count == 0)
            {
                pnl_formPnl.Controls.Clear();
                return;
            }
            // Lines for other connections are stored above but not shown, because the editor only
            // displays devicekey's connection.
            if (key != devicekey)
                return;
            // TCPClient and TCPSever editors are overwritten with the whole stored log, so their
            // box matches Restr. Serial and UDP editors get only the new line appended, so their
            // box can differ from Restr. MCClient and S7Client fall to default and are only
            // stored.
            switch (deviceType)
            {
                case "TCPClient":
                    // A hidden editor is not touched; for TCP client and server the log is
                    // reloaded from Restr the next time the row is selected.
                    if (UI_TCPClinet.Instance.Visible)
                        UI_TCPClinet.Instance.log.Text = DevicePriject.Instance.deviceManges[devicekey].Restr;
                    break;

                case "TCPSever":
                    if (UI_TCPServer.Instance.Visible)
                        UI_TCPServer.Instance.log.Text = DevicePriject.Instance.deviceManges[devicekey].Restr;
                    break;

                case "Serial":
                    if (UI_Serial.Instance.Visible)
                        UI_Serial.Instance.log.Text += DateTime.Now.ToString("HH:mm:ss") + ":" + text + Environment.NewLine;
                    break;

                case "UDP":
                    if (UI_UDPServer.Instance.Visible)
                        UI_UDPServer.Instance.log.Text += DateTime.Now.ToString("HH:mm:ss") + ":" + text + Environment.NewLine;
                    break;

                default:
                    return;
            }
        }

      



        /// <summary>
        /// 设置语言
        /// </summary>
        public  void ChangeLg()
        {
            // Sets this form's title, list label, close button and both menus for
            // Machine.language.
            switch (Machine.language)
            {
                case Language.En:
                    // English texts replace the designer defaults.
                    lbl_title.Text = "Communication";
                    label1.Text = "Devices";
                    btn_close.Text = "Close";
                    TCPIP服务端ToolStripMenuItem.Text = "TCP Server";//TCP/IP 服务端
                    TCPIP客户端ToolStripMenuItem.Text = "TCP Client";//TCP/IP 客户端
                    串口通讯ToolStripMenuItem.Text = "Com";
                    uDP通讯ToolStripMenuItem.Text = "UDP";
                    mC客户端ToolStripMenuItem.Text = "MC";
                    s7客户端ToolStripMenuItem.Text = "S7";
                    删除toolStripMenuItem.Text = "Delete single";
                    清除ToolStripMenuItem.Text = "Clear all";
                    break;

                case Language.Cn:
                     // Chinese texts; the list label here differs from the designer text, so it
                     // changes once this runs.
                     lbl_title.Text = "通讯模块";
                     label1.Text = "设备列表";
                     btn_close.Text = "关闭";
                     TCPIP服务端ToolStripMenuItem.Text = "TCP服务端";//TCP/IP 服务端
                     TCPIP客户端ToolStripMenuItem.Text = "TCP客户端";//TCP/IP 客户端
                     串口通讯ToolStripMenuItem.Text = "串口通讯";
                     uDP通讯ToolStripMenuItem.Text = "UDP通讯";
                     mC客户端ToolStripMenuItem.Text = "MC客户端";
                     s7客户端ToolStripMenuItem.Text = "S7客户端";
                     删除toolStripMenuItem.Text = "删除单个";
                     清除ToolStripMenuItem.Text = "清除所有";
                    break;

                case Language.Jpn:
                    // Japanese texts; the protocol menu entries keep the English names, and only
                    // the title, list label, close button and delete and clear entries are
                    // translated.
                    lbl_title.Text = "通信モジュール";
                    label1.Text = "デバイスリスト";
                    btn_close.Text = "閉じる";
                    TCPIP服务端ToolStripMenuItem.Text = "TCP Server";//TCP/IP 服务端
                    TCPIP客户端ToolStripMenuItem.Text = "TCP Client";//TCP/IP 客户端
                    串口通讯ToolStripMenuItem.Text = "Com";
                    uDP通讯ToolStripMenuItem.Text = "UDP";
                    mC客户端ToolStripMenuItem.Text = "MC";
                    s7客户端ToolStripMenuItem.Text = "S7";
                    删除toolStripMenuItem.Text = "単一削除";
                    清除ToolStripMenuItem.Text = "全クリア";
                    break;

                case Language.Thai:
                    // Thai texts follow the same rule as Japanese: English protocol names,
                    // translated title, list label, close button, delete and clear entries.
                    lbl_title.Text = "โมดูลการสื่อสาร";
                    label1.Text = "รายการอุปกรณ์";
                    btn_close.Text = "ปิด";
                    TCPIP服务端ToolStripMenuItem.Text = "TCP Server";//TCP/IP 服务端
                    TCPIP客户端ToolStripMenuItem.Text = "TCP Client";//TCP/IP 客户端
                    串口通讯ToolStripMenuItem.Text = "Com";
                    uDP通讯ToolStripMenuItem.Text = "UDP";
                    mC客户端ToolStripMenuItem.Text = "MC";
                    s7客户端ToolStripMenuItem.Text = "S7";
                    删除toolStripMenuItem.Text = "ลบรายการเดียว";
                    清除ToolStripMenuItem.Text = "ล้างทั้งหมด";
                    break;

                default:
                    // Any other language value leaves the current texts unchanged.
                    break;
            }
        }

        /// <summary>
        /// Replies to a message that starts with "Test" by sending "TestOK," plus CR LF to every
        /// registered connection, not only the one the message came from. Any other text is
        /// ignored; a null text throws, and the exception is logged.
        /// </summary>
        public void SendTest(string text)
        {
            try
            {
                char cr = (char)(0x0d);
                char lf = (char)(0x0a);
                string reply = string.Empty;
                // The comparison is case-sensitive: "Test1" gets a reply, "test1" does not.
                if (text.StartsWith("Test"))
                {
                    // The reply is nine characters: "TestOK," followed by carriage return and line
                    // feed.
                    reply = "TestOK," + cr + lf;
                    foreach (var item in EComManageer.s_ECommunacationDic.Keys)
                    {
                        // One send per key in the connection dictionary, in that dictionary's
                        // enumeration order.
                        EComManageer.SendStr(item, reply);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }


        /// <summary>
        /// 关闭窗口
        /// </summary>
        private void btn_close_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which saves the device entries.
            this.Close();
        }


        /// <summary>
        /// While true, SelectionChanged returns at once. Creation handlers set it around adding and
        /// selecting a new row so that the selection does not refill the editor they are filling
        /// themselves; that selection therefore also leaves deviceType and devicekey at their
        /// earlier values.
        /// </summary>
        internal static  bool cancel = false ;

        /// <summary>
        /// dgv_deviceList 选择项时弹出相对应的窗体
        /// </summary>
        private void dgv_deviceList_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (cancel)
                    return;
                // No selected row, for example after a delete or a clear, leaves the editor panel
                // empty.
                if (dgv_deviceList.SelectedRows.Count == 0)
                {
                    pnl_formPnl.Controls.Clear();
                    return;
                }

                // Tag carries the type and cell 0 the key. Every row added in this class sets
                // both; a row without a Tag throws NullReferenceException, which is logged below.
                deviceType = (sender as DataGridView).SelectedRows[0].Tag.ToString();
                devicekey= (sender as DataGridView).SelectedRows[0].Cells[0].Value.ToString();
                switch (deviceType)
                {
                    case "TCPClient":
                        curForm = CurForm.TCPClient;
                        // Only one editor is hosted at a time, so the panel is emptied before the
                        // singleton editor is attached.
                        pnl_formPnl.Controls.Clear();
                        // TopLevel must be false before Parent is set, because WinForms will not
                        // add a top-level form as a child control.
                        UI_TCPClinet.Instance.TopLevel = false;
                        UI_TCPClinet.Instance.Parent = pnl_formPnl;
                        // Docked Top here, whereas the creation handlers dock the same editor
                        // Fill.
                        UI_TCPClinet.Instance.Dock = DockStyle.Top;
                        UI_TCPClinet.Instance.keyLabel.Text = devicekey ;

                        // Fields are loaded from the live connection, which holds whatever
                        // CellClick copied in at the last open attempt, even a failed one.
                        ECommunacation client = EComManageer.GetECommunacation(devicekey);
                        UI_TCPClinet.Instance.serverIP.TextStr= client.RemoteIP;
                        UI_TCPClinet.Instance.serverPort.Value = client.RemotePort;
                        UI_TCPClinet.Instance.remarks.TextStr= client.Remarks;
                        UI_TCPClinet.Instance.log.Clear();
                        // The log box is rebuilt from the stored Restr rather than kept from an
                        // earlier showing.
                        UI_TCPClinet.Instance.log.Text = DevicePriject.Instance.deviceManges[devicekey].Restr;

                        lbl_tip.Text ="提示 ："+ client.GetInfoStr();
                        // Editing is locked while connected, since CellClick copies these fields
                        // into the connection only when opening it.
                        if (client.IsConnected)
                        {
                            UI_TCPClinet.Instance.serverPort.Enabled = false;
                            UI_TCPClinet.Instance.serverIP.Enabled = false;
                            UI_TCPClinet.Instance.remarks.Enabled = false;
                        }
                        else
                        {
                            UI_TCPClinet.Instance.serverPort.Enabled = true;
                            UI_TCPClinet.Instance.serverIP.Enabled = true;
                            UI_TCPClinet.Instance.remarks.Enabled = true;
                        }
                        UI_TCPClinet.Instance.Show();
                        break;

                    // Besides the common steps, this branch loads the hex checkboxes from the live
                    // connection and runs the editor's own ChangeLg; its tip has no "提示 ：" prefix.
                    case "TCPSever":
                        curForm = CurForm.TCPSever;
                        pnl_formPnl.Controls.Clear();
                        UI_TCPServer.Instance.TopLevel = false;
                        UI_TCPServer.Instance.Parent = pnl_formPnl;
                        UI_TCPServer.Instance.Dock = DockStyle.Top;
                        UI_TCPServer.Instance.keyLabel.Text = devicekey;
                        ECommunacation server = EComManageer.GetECommunacation(devicekey);
                        UI_TCPServer.Instance.localPort.Value = server.LocalPort;
                        UI_TCPServer.Instance.remarks.TextStr= server.Remarks;
                        UI_TCPServer.Instance.sendHex.Checked = server.IsSendByHex;
                        UI_TCPServer.Instance.receiveHex.Checked = server.IsReceivedByHex;
                        UI_TCPServer.Instance.log.Clear();
                        UI_TCPServer.Instance.log.Text = DevicePriject.Instance.deviceManges[devicekey].Restr;
                        lbl_tip.Text =server.GetInfoStr();
                        if (server.IsConnected)
                        {
                            UI_TCPServer.Instance.localPort.Enabled = false;
                            UI_TCPServer.Instance.remarks.Enabled = false;
                        }
                        else
                        {
                            UI_TCPServer.Instance.localPort.Enabled = true;
                            UI_TCPServer.Instance.remarks.Enabled = true;
                        }
                        UI_TCPServer.Instance.ChangeLg();
                        UI_TCPServer.Instance.Show();
                        break;

                    // The serial editor's log box is neither cleared nor reloaded here, so it only
                    // shows lines appended while it is visible.
                    case "Serial":
                        curForm = CurForm.Serial;
                        pnl_formPnl.Controls.Clear();
                        UI_Serial.Instance.TopLevel = false;
                        UI_Serial.Instance.Parent = pnl_formPnl;
                        UI_Serial.Instance.Dock = DockStyle.Top;
                        UI_Serial.Instance.keyLabel.Text = devicekey;
                        ECommunacation serial = EComManageer.GetECommunacation(devicekey);
                        UI_Serial.Instance.remarks.TextStr = serial.Remarks;
                        // Serial settings travel as strings (TextStr) in both directions between
                        // editor and connection.
                        UI_Serial.Instance.cbx_portName.TextStr = serial.PortName;
                        UI_Serial.Instance.cbx_baudRate.TextStr = serial.BaudRate;
                        UI_Serial.Instance.tbx_dataBit.TextStr = serial.DataBits;
                        UI_Serial.Instance.cbx_stopBit.TextStr = serial.StopBits;
                        UI_Serial.Instance.cbx_parityBit.TextStr = serial.Parity;
                        lbl_tip.Text = "提示 ：" + serial.GetInfoStr();
                        if (serial.IsConnected)
                        {
                            UI_Serial.Instance.cbx_portName.Enabled = false;
                            UI_Serial.Instance.cbx_baudRate.Enabled = false;
                            UI_Serial.Instance.tbx_dataBit.Enabled = false;
                            UI_Serial.Instance.cbx_stopBit.Enabled = false;
                            UI_Serial.Instance.cbx_parityBit.Enabled = false;
                            UI_Serial.Instance.remarks.Enabled = false;
                        }
                        else
                        {
                            UI_Serial.Instance.cbx_portName.Enabled = true;
                            UI_Serial.Instance.cbx_baudRate.Enabled = true;
                            UI_Serial.Instance.tbx_dataBit.Enabled = true;
                            UI_Serial.Instance.cbx_stopBit.Enabled = true;
                            UI_Serial.Instance.cbx_parityBit.Enabled = true;
                            UI_Serial.Instance.remarks.Enabled = true;
                        }
                           
                        
                        UI_Serial.Instance.Show();
                        break;

                    case "UDP":
                        if (curForm != CurForm.UDP)
                            curForm = CurForm.TCPSever;
                        pnl_formPnl.Controls.Clear();
                        UI_UDPServer.Instance.TopLevel = false;
                        UI_UDPServer.Instance.Parent = pnl_formPnl;
                        UI_UDPServer.Instance.Dock = DockStyle.Top;
                        UI_UDPServer.Instance.keyLabel.Text = devicekey;
                        // As with serial, the UDP editor's log box is not reloaded from Restr
                        // here.
                        ECommunacation udp = EComManageer.GetECommunacation(devicekey);
                        UI_UDPServer.Instance.remarks.TextStr = udp.Remarks;
                        UI_UDPServer.Instance.remotePort.Value = udp.RemotePort;
                        UI_UDPServer.Instance.localPort.Value = udp.LocalPort;
                        UI_UDPServer.Instance.remoteIP.TextStr = udp.RemoteIP;
                      
                        lbl_tip.Text = "提示 ：" + udp.GetInfoStr();

                        if (udp.IsConnected)
                        {
                            UI_UDPServer.Instance.remotePort.Enabled = false;
                            UI_UDPServer.Instance.localPort.Enabled = false;
                            UI_UDPServer.Instance.remoteIP.Enabled = false;
                        }
                        else
                        {
                            UI_UDPServer.Instance.remotePort.Enabled = true;
                            UI_UDPServer.Instance.localPort.Enabled = true;
                            UI_UDPServer.Instance.remoteIP.Enabled = true;
                        }

                        UI_UDPServer.Instance.Show();
                        break;

                    // The MC editor has no key label set; it is identified only by the selected
                    // row.
                    case "MCClient":
                        curForm = CurForm.MCClient;
                        pnl_formPnl.Controls.Clear();
                        UI_MCClient.Instance.TopLevel = false;
                        UI_MCClient.Instance.Parent = pnl_formPnl;
                        UI_MCClient.Instance.Dock = DockStyle.Top;
                        ECommunacation mc = EComManageer.GetECommunacation(devicekey);
                        UI_MCClient.Instance.plcIP.TextStr = mc.RemoteIP;
                        UI_MCClient.Instance.plcPort.Value = mc.RemotePort;
                        UI_MCClient.Instance.remarks.TextStr = mc.Remarks;
                        UI_MCClient.Instance.log.Clear();
                        UI_MCClient.Instance.log.Text = DevicePriject.Instance.deviceManges[devicekey].Restr;

                        lbl_tip.Text = "提示 ：" + mc.GetInfoStr();
                        if (mc.IsConnected)
                        {
                            UI_MCClient.Instance.plcPort.Enabled = false;
                            UI_MCClient.Instance.plcIP.Enabled = false;
                            UI_MCClient.Instance.remarks.Enabled = false;
                        }
                        else
                        {
                            UI_MCClient.Instance.plcPort.Enabled = true;
                            UI_MCClient.Instance.plcIP.Enabled = true;
                            UI_MCClient.Instance.remarks.Enabled = true;
                        }
                        UI_MCClient.Instance.Show();
                        break;

                    case "S7Client":
                        curForm = CurForm.S7Client;
                        pnl_formPnl.Controls.Clear();
                        UI_S7Client.Instance.TopLevel = false;
                        UI_S7Client.Instance.Parent = pnl_formPnl;
                        UI_S7Client.Instance.Dock = DockStyle.Top;
                        ECommunacation s7 = EComManageer.GetECommunacation(devicekey);
                        UI_S7Client.Instance.plcIP.TextStr = s7.RemoteIP;
                        UI_S7Client.Instance.plcPort.Value = s7.RemotePort;
                        UI_S7Client.Instance.remarks.TextStr = s7.Remarks;
                        UI_S7Client.Instance.log.Clear();
                        UI_S7Client.Instance.log.Text = DevicePriject.Instance.deviceManges[devicekey].Restr;
                        // List position is the enum value minus one, e.g. a PLCType with value 1
                        // selects index 0. CellClick applies the inverse, so the two must stay in
                        // step.
                        UI_S7Client.Instance.plcModel.SelectedIndex =(int)((s7.S7Client()).PLCType)-1;
                        lbl_tip.Text = "提示 ：" + s7.GetInfoStr();
                        if (s7.IsConnected)
                        {
                            UI_S7Client.Instance.plcPort.Enabled = false;
                            UI_S7Client.Instance.plcIP.Enabled = false;
                            UI_S7Client.Instance.remarks.Enabled = false;
                        }
                        else
                        {
                            UI_S7Client.Instance.plcPort.Enabled = true;
                            UI_S7Client.Instance.plcIP.Enabled = true;
                            UI_S7Client.Instance.remarks.Enabled = true;
                        }
                        UI_S7Client.Instance.Show();
                        break;

                    default:
                        // An unknown tag shows nothing new and leaves the previous editor in the
                        // panel.
                        return;
                }
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }



        /// <summary>
        /// dgv_deviceList 单机时弹出打开按钮
        /// </summary>
        private void dgv_deviceList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // With FullRowSelect, selecting cell 0 selects the clicked row, so SelectedRows[0]
                // below is that row and SelectionChanged has loaded its editor before the toggle
                // reads editor fields.
                dgv_deviceList.Rows[e.RowIndex].Cells[0].Selected = true;
                deviceType = (sender as DataGridView).SelectedRows[0].Tag.ToString();
                devicekey = (sender as DataGridView).SelectedRows[0].Cells[0].Value.ToString();
                // Column index 2 is the switch image column; clicks on the name or icon columns
                // only select the row.
                if (e.ColumnIndex == 2)
                {
                    switch (deviceType)
                    {
                        case "TCPClient":
                            ECommunacation client = EComManageer.GetECommunacation(devicekey);
                            // A connected entry is closed; otherwise it is opened with the values
                            // currently in the editor.
                            if (client.IsConnected)
                            {
                                // Open is what LoadDevices checks, together with
                                // autoConnectAfterStart, to reopen the connection at the next
                                // load.
                                DevicePriject.Instance.deviceManges[devicekey].Open = false;

                                EComManageer.DisConnect(devicekey);
                                // In this class the 开关_关 image marks an open connection and
                                // 开关_关__3_ a closed one.
                                dgv_deviceList.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = Resources.开关_关__3_;
                              
                                UI_TCPClinet.Instance.serverPort.Enabled = true;
                                UI_TCPClinet.Instance.remarks.Enabled = true;
                                UI_TCPClinet.Instance.serverIP.Enabled = true;
                            }
                            else
                            {
                                // Removing before adding leaves exactly one subscription of this
                                // handler, even if LoadDevices or an earlier open already attached
                                // it.
                                client.ReceiveString -= ECommunacation_ReceiveString;
                                client.ReceiveString += ECommunacation_ReceiveString;
                                // Editor values go into the connection before Connect and stay
                                // there if it fails; the saved entry only receives them on
                                // success.
                                client.RemoteIP = UI_TCPClinet.Instance.serverIP.TextStr;
                                client.RemotePort = (int)UI_TCPClinet.Instance.serverPort.Value;
                                if (EComManageer.Connect(devicekey))
                                {
                                    client.Remarks = UI_TCPClinet.Instance.remarks.TextStr;
                                    dgv_deviceList.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = Resources.开关_关;

                                    UI_TCPClinet.Instance.serverPort.Enabled = false;
                                    UI_TCPClinet.Instance.remarks.Enabled = false;
                                    UI_TCPClinet.Instance.serverIP.Enabled = false;
                                    // Saved only after a successful open, so the next load starts
                                    // from the values that last worked.
                                    DevicePriject.Instance.deviceManges[devicekey].RemotePort = client.RemotePort;
                                    DevicePriject.Instance.deviceManges[devicekey].RemoteIP = client.RemoteIP;
                                    DevicePriject.Instance.deviceManges[devicekey].Open = true;
                                    DevicePriject.Instance.deviceManges[devicekey].Remarks = UI_TCPClinet.Instance.remarks.TextStr;
                                }
                                else
                                {
                                    // On failure the switch stays off and the fields are unlocked
                                    // for another try.
                                    dgv_deviceList.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = Resources.开关_关__3_;
                                  
                                    UI_TCPClinet.Instance.serverPort.Enabled = true;
                                    UI_TCPClinet.Instance.remarks.Enabled = true;
                                    UI_TCPClinet.Instance.serverIP.Enabled = true;
                                    DevicePriject.Instance.deviceManges[devicekey].Open = false;
                                }
                            }
                            break;

                        case "TCPSever":
                            ECommunacation server = EComManageer.GetECommunacation(devicekey);
                            if (server.IsConnected)
                            {
                                // Here Open is cleared after DisConnect, the other branches clear
                                // it before.
                                EComManageer.DisConnect(devicekey);
                                dgv_deviceList.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = Resources.开关_关__3_;

                                UI_TCPServer.Instance.localPort.Enabled = true;
                                UI_TCPServer.Instance.remarks.Enabled = true;
                                DevicePriject.Instance.deviceManges[devicekey].Open = false;
                            }
                            else
                            {
                                server.LocalPort = (int)UI_TCPServer.Instance.localPort.Value;
                                if (EComManageer.Connect(devicekey))
                                {
                                    // The server branch attaches the receive handler only after a
                                    // successful Connect, unlike the client, serial and UDP
                                    // branches.
                                    server.ReceiveString -= ECommunacation_ReceiveString;
                                    server.ReceiveString += ECommunacation_ReceiveString;
                                    server.Remarks = UI_TCPServer.Instance.remarks.TextStr;
                                    dgv_deviceList.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = Resources.开关_关;

                                    UI_TCPServer.Instance.localPort.Enabled = false;
                                    UI_TCPServer.Instance.remarks.Enabled = false;
                                    DevicePriject.Instance.deviceManges[devicekey].LocalPort = server.LocalPort;
                                    DevicePriject.Instance.deviceManges[devicekey].Open = true;
                                    DevicePriject.Instance.deviceManges[devicekey].Remarks = UI_TCPServer.Instance.remarks.TextStr;
                                }
                                else
                                {
                                    dgv_deviceList.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = Resources.开关_关__3_;

                                    UI_TCPServer.Instance.localPort.Enabled = true;
                                    UI_TCPServer.Instance.remarks.Enabled = true;
                                    DevicePriject.Instance.deviceManges[devicekey].Open = false;
                                }
                            }
                            break;

                        case "Serial":
                            ECommunacation serial = EComManageer.GetECommunacation(devicekey);
                            if (serial.IsConnected)
                            {
                                DevicePriject.Instance.deviceManges[devicekey].Open = false;
                                EComManageer.DisConnect(devicekey);
                                dgv_deviceList.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = Resources.开关_关__3_;

                                UI_Serial.Instance.cbx_portName.Enabled = true;
                                UI_Serial.Instance.cbx_baudRate.Enabled = true;
                                UI_Serial.Instance.tbx_dataBit.Enabled = true;
                                UI_Serial.Instance.cbx_stopBit.Enabled = true;
                                UI_Serial.Instance.cbx_parityBit.Enabled = true;
                                UI_Serial.Instance.remarks.Enabled = true;
                            }
                            else
                            {
                                // Same single-subscription pattern as the TCP client branch.
                                serial.ReceiveString -= ECommunacation_ReceiveString;
                                serial.ReceiveString += ECommunacation_ReceiveString;
                                serial.PortName = UI_Serial.Instance.cbx_portName.TextStr;
                                serial.BaudRate = UI_Serial.Instance.cbx_baudRate.TextStr;
                                serial.DataBits = UI_Serial.Instance.tbx_dataBit.TextStr;
                                serial.StopBits = UI_Serial.Instance.cbx_stopBit.TextStr;
                                serial.Parity = UI_Serial.Instance.cbx_parityBit.TextStr;
                                // All five serial settings are copied in before Connect and saved
                                // to the entry only on success.
                                if (EComManageer.Connect(devicekey))
                                {
                                    serial.Remarks = UI_Serial.Instance.remarks.TextStr;
                                    dgv_deviceList.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = Resources.开关_关;

                                    UI_Serial.Instance.cbx_portName.Enabled = false;
                                    UI_Serial.Instance.cbx_baudRate.Enabled = false;
                                    UI_Serial.Instance.tbx_dataBit.Enabled = false;
                                    UI_Serial.Instance.cbx_stopBit.Enabled = false;
                                    UI_Serial.Instance.cbx_parityBit.Enabled = false;
                                    UI_Serial.Instance.remarks.Enabled = false;
                                    DevicePriject.Instance.deviceManges[devicekey].PortName = serial.PortName;
                                    DevicePriject.Instance.deviceManges[devicekey].BaudRate = serial.BaudRate;
                                    DevicePriject.Instance.deviceManges[devicekey].DataBits = serial.DataBits;
                                    DevicePriject.Instance.deviceManges[devicekey].StopBits = serial.StopBits;
                                    DevicePriject.Instance.deviceManges[devicekey].Parity = serial.Parity;
                                    DevicePriject.Instance.deviceManges[devicekey].Open = true;
                                    DevicePriject.Instance.deviceManges[devicekey].Remarks = serial.Remarks;
                                }
                                else
                                {
                                    DevicePriject.Instance.deviceManges[devicekey].Open = false;
                                    dgv_deviceList.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = Resources.开关_关__3_;
                                    UI_Serial.Instance.cbx_portName.Enabled = true;
                                    UI_Serial.Instance.cbx_baudRate.Enabled = true;
                                    UI_Serial.Instance.tbx_dataBit.Enabled = true;
                                    UI_Serial.Instance.cbx_stopBit.Enabled = true;
                                    UI_Serial.Instance.cbx_parityBit.Enabled = true;
                                    UI_Serial.Instance.remarks.Enabled = true;
                                }
                            }
                            break;

                        case "UDP":
                            ECommunacation udp = EComManageer.GetECommunacation(devicekey);
                            if (udp.IsConnected)
                            {
                                DevicePriject.Instance.deviceManges[devicekey].Open = false;
                                EComManageer.DisConnect(devicekey);
                                dgv_deviceList.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = Resources.开关_关__3_;
                               
                                UI_UDPServer.Instance.remotePort.Enabled = true;
                                UI_UDPServer.Instance.localPort.Enabled = true;
                                UI_UDPServer.Instance.remoteIP.Enabled = true;
                                UI_UDPServer.Instance.remarks.Enabled = true;
                            }
                            else
                            {
                                udp.ReceiveString -= ECommunacation_ReceiveString;
                                udp.ReceiveString += ECommunacation_ReceiveString;
                                // Both ports and the remote IP are taken from the editor before
                                // Connect.
                                udp.RemotePort = (int)UI_UDPServer.Instance.remotePort.Value;
                                udp.LocalPort = (int)UI_UDPServer.Instance.localPort.Value;

                                udp.RemoteIP = UI_UDPServer.Instance.remoteIP.TextStr;
                                if (EComManageer.Connect(devicekey))
                                {
                                    udp.Remarks = UI_UDPServer.Instance.remarks.TextStr;
                                    dgv_deviceList.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = Resources.开关_关;
                                    UI_UDPServer.Instance.remotePort.Enabled = false;
                                    UI_UDPServer.Instance.localPort.Enabled = false;
                                    UI_UDPServer.Instance.remoteIP.Enabled = false;
                                    UI_UDPServer.Instance.remarks.Enabled = false;
                                    DevicePriject.Instance.deviceManges[devicekey].RemotePort = udp.RemotePort;
                                    DevicePriject.Instance.deviceManges[devicekey].LocalPort = udp.LocalPort;
                                    DevicePriject.Instance.deviceManges[devicekey].RemoteIP = udp.RemoteIP;
                                    DevicePriject.Instance.deviceManges[devicekey].Open = true;
                                    DevicePriject.Instance.deviceManges[devicekey].Remarks = udp.Remarks;
                                }
                                else
                                {
                                    dgv_deviceList.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = Resources.开关_关__3_;
                                  
                                    UI_UDPServer.Instance.remotePort.Enabled = true;
                                    UI_UDPServer.Instance.localPort.Enabled = true;
                                    UI_UDPServer.Instance.remoteIP.Enabled = true;
                                    UI_UDPServer.Instance.remarks.Enabled = true;
                                    DevicePriject.Instance.deviceManges[devicekey].Open = false;
                                }
                            }
                            break;

                        case "MCClient":
                            ECommunacation mc = EComManageer.GetECommunacation(devicekey);
                            if (mc.IsConnected)
                            {
                                DevicePriject.Instance.deviceManges[devicekey].Open = false;

                                EComManageer.DisConnect(devicekey);
                                dgv_deviceList.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = Resources.开关_关__3_;

                                UI_MCClient.Instance.plcPort.Enabled = true;
                                UI_MCClient.Instance.remarks.Enabled = true;
                                UI_MCClient.Instance.plcIP.Enabled = true;
                            }
                            else
                            {
                                // No receive handler is attached for MC connections in this
                                // method.
                                mc.RemoteIP = UI_MCClient.Instance.plcIP.TextStr;
                                mc.RemotePort = (int)UI_MCClient.Instance.plcPort.Value;
                                if (EComManageer.Connect(devicekey))
                                {
                                    mc.Remarks = UI_MCClient.Instance.remarks.TextStr;
                                    dgv_deviceList.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = Resources.开关_关;

                                    UI_MCClient.Instance.plcIP.Enabled = false;
                                    UI_MCClient.Instance.plcPort.Enabled = false;
                                    UI_MCClient.Instance.remarks.Enabled = false;
                                    DevicePriject.Instance.deviceManges[devicekey].RemotePort = mc.RemotePort;
                                    DevicePriject.Instance.deviceManges[devicekey].RemoteIP = mc.RemoteIP;
                                    DevicePriject.Instance.deviceManges[devicekey].Open = true;
                                    DevicePriject.Instance.deviceManges[devicekey].Remarks = UI_MCClient.Instance.remarks.TextStr;
                                }
                                else
                                {
                                    dgv_deviceList.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = Resources.开关_关__3_;

                                    UI_MCClient.Instance.plcPort.Enabled = true;
                                    UI_MCClient.Instance.remarks.Enabled = true;
                                    UI_MCClient.Instance.plcIP.Enabled = true;
                                    DevicePriject.Instance.deviceManges[devicekey].Open = false;
                                }
                            }
                            break;
                        case "S7Client":
                            ECommunacation s7 = EComManageer.GetECommunacation(devicekey);
                            if (s7.IsConnected)
                            {
                                DevicePriject.Instance.deviceManges[devicekey].Open = false;

                                EComManageer.DisConnect(devicekey);
                                dgv_deviceList.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = Resources.开关_关__3_;

                                UI_S7Client.Instance.plcPort.Enabled = true;
                                UI_S7Client.Instance.remarks.Enabled = true;
                                UI_S7Client.Instance.plcIP.Enabled = true;
                            }
                            else
                            {
                                // Inverse of the mapping in SelectionChanged: index 0 becomes enum
                                // value 1.
                                s7.S7Client().PLCType = (SiemensPLCS)(UI_S7Client.Instance.plcModel.SelectedIndex + 1);
                                s7.RemoteIP = UI_S7Client.Instance.plcIP.TextStr;
                                s7.RemotePort = (int)UI_S7Client.Instance.plcPort.Value;
                                if (EComManageer.Connect(devicekey))
                                {
                                    s7.Remarks = UI_S7Client.Instance.remarks.TextStr;
                                    dgv_deviceList.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = Resources.开关_关;

                                    UI_S7Client.Instance.plcIP.Enabled = false;
                                    UI_S7Client.Instance.plcPort.Enabled = false;
                                    UI_S7Client.Instance.remarks.Enabled = false;
                                    DevicePriject.Instance.deviceManges[devicekey].RemotePort = s7.RemotePort;
                                    DevicePriject.Instance.deviceManges[devicekey].RemoteIP = s7.RemoteIP;
                                    DevicePriject.Instance.deviceManges[devicekey].Open = true;
                                    DevicePriject.Instance.deviceManges[devicekey].Remarks = UI_S7Client.Instance.remarks.TextStr;
                                }
                                else
                                {
                                    dgv_deviceList.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = Resources.开关_关__3_;

                                    UI_S7Client.Instance.plcPort.Enabled = true;
                                    UI_S7Client.Instance.remarks.Enabled = true;
                                    UI_S7Client.Instance.plcIP.Enabled = true;
                                    DevicePriject.Instance.deviceManges[devicekey].Open = false;
                                }
                            }
                            break;

                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }


        /// <summary>
        /// Adds a new TCP server entry to the connection manager, the saved entries and the grid,
        /// then shows an empty server editor for it.
        /// </summary>
        public void CreadEcom()
        {
            try
            {
                m_CurKey = EComManageer.CreateECom(CommunicationModel.TCPIPSever);

                // The saved-entry dictionary is created on first use.
                if (DevicePriject.Instance.deviceManges == null)
                    DevicePriject.Instance.deviceManges = new Dictionary<string, DeviceMange>();
                // Dictionary.Add throws ArgumentException if this key is already saved; the
                // exception is logged and no row is added.
                DevicePriject.Instance.deviceManges.Add(m_CurKey, new DeviceMange());

                cancel = true;

                // Rows.Add() returns the index of the new empty row, whose cells are filled below.
                int row = dgv_deviceList.Rows.Add();
                dgv_deviceList.Rows[row].Tag = "TCPSever";
                dgv_deviceList.Rows[row].Height = 30;
                // Cell 0 holds the key that selection, toggling and deletion read back.
                dgv_deviceList.Rows[row].Cells[0].Value = m_CurKey;
                dgv_deviceList.Rows[row].Cells[1].Value = Resources.服务器;
                // Every new entry starts with the closed switch image, since nothing is connected
                // yet.
                dgv_deviceList.Rows[row].Cells[2].Value = Resources.开关_关__3_;
                //设置参数面板显示tcpip   
                curForm = CurForm.TCPSever;
                pnl_formPnl.Controls.Clear();
                UI_TCPServer.Instance.TopLevel = false;
                UI_TCPServer.Instance.Parent = pnl_formPnl;
                UI_TCPServer.Instance.Dock = DockStyle.Fill;
                // The editor's fields are not loaded from the connection here; only the key label
                // and the enabled states are set.
                UI_TCPServer.Instance.Show();
                //添加完成后，罗列以下几个数据
                UI_TCPServer.Instance.keyLabel.Text = m_CurKey;
               
                UI_TCPServer.Instance.localPort.Enabled = true;
                UI_TCPServer.Instance.remarks.Enabled = true;
                // With AllowUserToAddRows false there is no placeholder row, so the last index is
                // the row just added.
                dgv_deviceList.Rows[dgv_deviceList.Rows.Count - 1].Selected = true;
                // Selection events are honoured again from here on.
                cancel = false;
             
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// TCPIP服务端 创建通讯连接
        /// </summary>
        private void TCPIP服务端ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same as choosing the TCP server entry from any other path.
            CreadEcom();
        }

        /// <summary>
        /// 按读入的设备重建连接和列表；开机自动连接时打开保存为打开的设备
        /// </summary>
        internal void LoadDevices()
        {
            // deviceManges must be non-null here; this method has no catch, so any exception
            // reaches the caller.
            foreach (KeyValuePair<string, DeviceMange> item in DevicePriject.Instance.deviceManges)
            {
                // The connection is recreated under the saved key, and the key returned by
                // CreateECom is used to fetch it.
                ECommunacation com = EComManageer.GetECommunacation(EComManageer.CreateECom(item.Key));
                // The ?? operator keeps the new connection's own value when the saved string is
                // null; ports, port name, remarks and hex flags are copied as they are.
                com.RemoteIP = item.Value.RemoteIP ?? com.RemoteIP;
                com.RemotePort = item.Value.RemotePort;
                com.LocalPort = item.Value.LocalPort;
                com.PortName = item.Value.PortName;
                com.BaudRate = item.Value.BaudRate ?? com.BaudRate;
                com.DataBits = item.Value.DataBits ?? com.DataBits;
                com.StopBits = item.Value.StopBits ?? com.StopBits;
                com.Parity = item.Value.Parity ?? com.Parity;
                com.Remarks = item.Value.Remarks;
                com.IsSendByHex = item.Value.Hexsendstr;
                com.IsReceivedByHex = item.Value.Hexrecstr;
                // Short-circuit: Connect runs only when automatic connecting is enabled and the
                // entry was saved as open. Example: flags true and true with a failed Connect give
                // open false and the closed switch image.
                bool open = Project.Instance.configuration.autoConnectAfterStart && item.Value.Open && EComManageer.Connect(item.Key);
                if (open)
                    com.ReceiveString += ECommunacation_ReceiveString;
                // (int)com.Model indexes this array, e.g. model value 2 gives "Serial". The
                // strings must match the ones the switch statements test, and a model value above
                // 5 throws IndexOutOfRangeException.
                string tag = new[] { "TCPSever", "TCPClient", "Serial", "UDP", "MCClient", "S7Client" }[(int)com.Model];
                // Cells are filled in column order: key, type icon, switch image. Tags ending in
                // "Client" get the 客户端 icon, and the others, serial and UDP included, get 服务器, as
                // the creation handlers do.
                int row = dgv_deviceList.Rows.Add(item.Key, tag.EndsWith("Client") ? Resources.客户端 : Resources.服务器, open ? Resources.开关_关 : Resources.开关_关__3_);
                dgv_deviceList.Rows[row].Tag = tag;
                dgv_deviceList.Rows[row].Height = 30;
            }
        }

        internal void ClearDeviceManges()
        {
            // Only saved entries are cleared; connections and grid rows remain, so later toggles
            // or hex changes on those rows throw KeyNotFoundException.
            DevicePriject.Instance.deviceManges.Clear();
        }

        /// <summary>
        /// TCPIP客户端 创建通讯连接
        /// </summary>
        private void TCPIP客户端ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Same sequence as CreadEcom for a TCP client: connection, saved entry, grid row,
                // editor.
                m_CurKey = EComManageer.CreateECom(CommunicationModel.TCPIPClient);

                if (DevicePriject.Instance.deviceManges == null)
                    DevicePriject.Instance.deviceManges = new Dictionary<string, DeviceMange>();
                DevicePriject.Instance.deviceManges.Add(m_CurKey, new DeviceMange());

                cancel = true;

                int row = dgv_deviceList.Rows.Add();
                // This tag selects the TCP client branches elsewhere in the class.
                dgv_deviceList.Rows[row].Tag = "TCPClient";
                dgv_deviceList.Rows[row].Height = 30;
                dgv_deviceList.Rows[row].Cells[0].Value = m_CurKey;
                dgv_deviceList.Rows[row].Cells[1].Value = Resources.客户端;
                dgv_deviceList.Rows[row].Cells[2].Value = Resources.开关_关__3_;

                //设置参数面板显示tcpip   
                curForm = CurForm.TCPClient;
                pnl_formPnl.Controls.Clear();
                UI_TCPClinet.Instance.TopLevel = false;
                UI_TCPClinet.Instance.Parent = pnl_formPnl;
                UI_TCPClinet.Instance.Dock = DockStyle.Fill;
                UI_TCPClinet.Instance.Show();
                //添加完成后，罗列以下几个数据
                UI_TCPClinet.Instance.keyLabel.Text =m_CurKey;
                // The connection fields start editable because the new connection is not open.
                UI_TCPClinet.Instance.serverIP.Enabled = true;
                UI_TCPClinet.Instance.serverPort.Enabled = true;
                UI_TCPClinet.Instance.remarks.Enabled = true;
                dgv_deviceList.Rows[dgv_deviceList.Rows.Count-1].Selected = true;
                cancel = false;
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// 串口通讯 创建通讯连接
        /// </summary>
        private void 串口通讯ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                m_CurKey = EComManageer.CreateECom(CommunicationModel.SerialPort);
                // Unlike the other creation handlers this one does not create deviceManges when
                // null; then the exception is logged after CreateECom has already run and no row
                // is added.
                DevicePriject.Instance.deviceManges.Add(m_CurKey, new DeviceMange());
                cancel = true;

                int row = dgv_deviceList.Rows.Add();
                // Serial rows show the 服务器 icon, matching what LoadDevices uses for a tag not
                // ending in "Client".
                dgv_deviceList.Rows[row].Tag = "Serial";
                dgv_deviceList.Rows[row].Height = 30;
                dgv_deviceList.Rows[row].Cells[0].Value = m_CurKey;
                dgv_deviceList.Rows[row].Cells[1].Value = Resources.服务器;
                dgv_deviceList.Rows[row].Cells[2].Value = Resources.开关_关__3_;

                curForm = CurForm.Serial;
                pnl_formPnl.Controls.Clear();
                UI_Serial.Instance.TopLevel = false;
                UI_Serial.Instance.Parent = pnl_formPnl;
                UI_Serial.Instance.Dock = DockStyle.Fill;
                UI_Serial.Instance.Show();
                UI_Serial.Instance.keyLabel.Text = m_CurKey;

                UI_Serial.Instance.cbx_portName.Enabled = true;
                UI_Serial.Instance.cbx_baudRate.Enabled = true;
                UI_Serial.Instance.tbx_dataBit.Enabled = true;
                UI_Serial.Instance.cbx_stopBit.Enabled = true;
                UI_Serial.Instance.cbx_parityBit.Enabled = true;
                UI_Serial.Instance.remarks.Enabled = true;
                dgv_deviceList.Rows[dgv_deviceList.Rows.Count-1].Selected = true;
                cancel = false;
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// UDP通讯 创建通讯连接
        /// </summary>
        private void uDP通讯ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                m_CurKey = EComManageer.CreateECom(CommunicationModel.UDP);
                // Here cancel is raised before the saved entry is added rather than after.
                cancel = true;

                if (DevicePriject.Instance.deviceManges == null)
                    DevicePriject.Instance.deviceManges = new Dictionary<string, DeviceMange>();
                DevicePriject.Instance.deviceManges.Add(m_CurKey, new DeviceMange());

                int row = dgv_deviceList.Rows.Add();
                // This tag selects the UDP branches elsewhere in the class.
                dgv_deviceList.Rows[row].Tag = "UDP";
                dgv_deviceList.Rows[row].Height = 30;
                dgv_deviceList.Rows[row].Cells[0].Value = m_CurKey;
                dgv_deviceList.Rows[row].Cells[1].Value = Resources.服务器;
                dgv_deviceList.Rows[row].Cells[2].Value = Resources.开关_关__3_;

                curForm = CurForm.TCPClient;
                pnl_formPnl.Controls.Clear();
                UI_UDPServer.Instance.TopLevel = false;
                UI_UDPServer.Instance.Parent = pnl_formPnl;
                UI_UDPServer.Instance.Dock = DockStyle.Fill;
                UI_UDPServer.Instance.Show();
                //添加完成后，罗列以下几个数据
                UI_UDPServer.Instance.keyLabel.Text = m_CurKey;

                UI_UDPServer.Instance.remoteIP.Enabled = true;
                UI_UDPServer.Instance.remotePort.Enabled = true;
                UI_UDPServer.Instance.localPort.Enabled = true;
                UI_UDPServer.Instance.remoteIP.Enabled = true;
                UI_UDPServer.Instance.remarks.Enabled = true;
                // The new row becomes selected while cancel is still true, so SelectionChanged
                // ignores it.
                dgv_deviceList.Rows[dgv_deviceList.Rows.Count - 1].Selected = true;
                cancel = false;
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// 删除某一个通讯管理者
        /// </summary>
        private void 删除toolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Key of the selected row. With nothing selected, SelectedRows[0] throws, and the
                // exception is logged.
                string key = dgv_deviceList.SelectedRows[0].Cells[0].Value.ToString();
                //删除该连接
              
                EComManageer.DeleteECom(key);

                // Removing the selected row changes the selection, so SelectionChanged reloads the
                // editor for the next selected row or empties the panel.
                dgv_deviceList.Rows.RemoveAt(dgv_deviceList.SelectedRows[0].Index);
                // Dictionary.Remove returns false instead of throwing when the key is not saved.
                DevicePriject.Instance.deviceManges.Remove(key);
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        private void btn_addDevice_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                Point point = new Point();
                // Same screen point as the add button's click handler, so hovering over the button
                // already opens the menu.
                point.X = Location.X + panel3.Location.X + btn_addDevice.Location.X + 20;
                point.Y = Location.Y + panel3.Location.Y + btn_addDevice.Location.Y + 22;
                contextMenuStrip1.Show(point);
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// 清除所有设备
        /// </summary>
        private void 清除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Connections are closed before the dictionaries are cleared, so none is dropped
                // while still open.
                EComManageer.DisConnectAll();
                // The manager's dictionary is emptied directly once all connections are closed.
                EComManageer.s_ECommunacationDic.Clear();
                // With no rows left, SelectionChanged empties the editor panel.
                dgv_deviceList.Rows.Clear();
                // Saved entries go last, so the next SaveDevice writes an empty list.
                DevicePriject.Instance.deviceManges.Clear();
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        private void UI_DeviceManage_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close whatever the reason, and never cancels it; the entries as they
            // stand are saved.
            DevicePriject.  SaveDevice();
        }
        private void mC客户端ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Same creation sequence for an MC client; its editor gets no key label.
                m_CurKey = EComManageer.CreateECom(CommunicationModel.MC);
                if (DevicePriject.Instance.deviceManges == null)
                    DevicePriject.Instance.deviceManges = new Dictionary<string, DeviceMange>();
                DevicePriject.Instance.deviceManges.Add(m_CurKey, new DeviceMange());

                cancel = true;

                int row = dgv_deviceList.Rows.Add();
                // This tag selects the MC branches elsewhere in the class.
                dgv_deviceList.Rows[row].Tag = "MCClient";
                dgv_deviceList.Rows[row].Height = 30;

                dgv_deviceList.Rows[row].Cells[0].Value = m_CurKey;
                dgv_deviceList.Rows[row].Cells[1].Value = Resources.客户端;
                dgv_deviceList.Rows[row].Cells[2].Value = Resources.开关_关__3_;
                curForm = CurForm.MCClient;
                pnl_formPnl.Controls.Clear();
                UI_MCClient.Instance.TopLevel = false;
                UI_MCClient.Instance.Parent = pnl_formPnl;
                UI_MCClient.Instance.Dock = DockStyle.Fill;
                UI_MCClient.Instance.Show();
                UI_MCClient.Instance.plcIP.Enabled = true;
                UI_MCClient.Instance.plcPort.Enabled = true;
                UI_MCClient.Instance.remarks.Enabled = true;
                // The last row is the one just added, as in the other creation handlers.
                dgv_deviceList.Rows[dgv_deviceList.Rows.Count - 1].Selected = true;
                cancel = false;
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        private void s7客户端ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Same creation sequence for an S7 client; its editor gets no key label.
                m_CurKey = EComManageer.CreateECom( CommunicationModel.S7);
              
                if (DevicePriject.Instance.deviceManges == null)
                    DevicePriject.Instance.deviceManges = new Dictionary<string, DeviceMange>();
                DevicePriject.Instance.deviceManges.Add(m_CurKey, new DeviceMange());

                cancel = true;

                int row = dgv_deviceList.Rows.Add();
                // This tag selects the S7 branches, including the PLC model mapping.
                dgv_deviceList.Rows[row].Tag = "S7Client";
                dgv_deviceList.Rows[row].Height = 30;

                dgv_deviceList.Rows[row].Cells[0].Value = m_CurKey;
                dgv_deviceList.Rows[row].Cells[1].Value = Resources.客户端;
                dgv_deviceList.Rows[row].Cells[2].Value = Resources.开关_关__3_;
                curForm = CurForm.S7Client;
                pnl_formPnl.Controls.Clear();
                UI_S7Client.Instance.TopLevel = false;
                UI_S7Client.Instance.Parent = pnl_formPnl;
                UI_S7Client.Instance.Dock = DockStyle.Fill;
                UI_S7Client.Instance.Show();
                UI_S7Client.Instance.plcIP.Enabled = true;
                UI_S7Client.Instance.plcPort.Enabled = true;
                UI_S7Client.Instance.remarks.Enabled = true;
                // Selected while cancel is still true, so the editor shown is the one set up
                // above.
                dgv_deviceList.Rows[dgv_deviceList.Rows.Count - 1].Selected = true;
                cancel = false;

            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        private void UI_DeviceManage_VisibleChanged(object sender, EventArgs e)
        {
            // Texts are reapplied each time the form becomes visible, so a language change made
            // while it was hidden shows on the next opening.
            if(this.Visible)
            ChangeLg();
        }
    }
}
