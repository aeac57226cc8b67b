/*
 * Opens, uses and closes one communication link per ECommunacation, while EComManageer keeps all
 * links in a static dictionary by key. Connect picks the transport from Model: socket and serial
 * reads each run on their own background thread and pass bytes to Raise, which turns them into
 * text and raises ReceiveString, posted to the synchronization context captured in Connect when
 * there is one. MC and S7 links use HslCommunication device objects that the manager's PLC read
 * and write methods call. DisConnect closes every transport, which ends the reading threads with
 * exceptions that Run swallows.
 */
using HslCommunication.Core.Net;
using HslCommunication.Profinet.Melsec;
using HslCommunication.Profinet.Siemens;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ZenviNo;

namespace EasyVision.Common.communacation
{
    /// <summary>
    /// 通讯方式
    /// </summary>
    public enum CommunicationModel
    {
        TCPIPSever,
        TCPIPClient,
        SerialPort,
        UDP,
        MC,
        S7,
    }

    /// <summary>
    /// S7客户端选项
    /// </summary>
    public class S7Setting
    {
        public SiemensPLCS PLCType { get; set; } = SiemensPLCS.S1200;
    }

    /// <summary>
    /// 一个通讯连接：TCP服务端、TCP客户端、UDP、串口，MC和S7经PLC库
    /// </summary>
    public class ECommunacation
    {
        /// <summary>
        /// Lives as long as the link; S7Client hands it out so PLCType can be set before Connect,
        /// which reads it when it creates SiemensS7Net.
        /// </summary>
        private readonly S7Setting s7 = new S7Setting();
        /// <summary>
        /// Holds the clients accepted by a server or the single client socket; locked because
        /// accept and read threads add and remove entries while Send and DisConnect go through
        /// them.
        /// </summary>
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private TcpListener listener;
        private UdpClient udp;
        private SerialPort serial;
        internal NetworkDeviceBase plc;
        /// <summary>
        /// Set in Connect; null when the connecting thread has no context, and handlers then run on
        /// the reading thread.
        /// </summary>
        private SynchronizationContext context;

        public ECommunacation(CommunicationModel model)
        {
            Model = model;
        }

        public CommunicationModel Model { get; private set; }
        /// <summary>
        /// 连接在EComManageer中的键
        /// </summary>
        public string Key { get; internal set; }
        public string RemoteIP { get; set; } = "127.0.0.1";
        public int RemotePort { get; set; }
        public int LocalPort { get; set; }
        public string Remarks { get; set; }
        public string PortName { get; set; }
        public string BaudRate { get; set; } = "9600";
        public string DataBits { get; set; } = "8";
        public string StopBits { get; set; } = "One";
        public string Parity { get; set; } = "None";
        public bool IsSendByHex { get; set; }
        public bool IsReceivedByHex { get; set; }
        /// <summary>
        /// 发送超时（毫秒），0为不限
        /// </summary>
        public int SendTimeout { get; set; }

        /// <summary>
        /// 收到数据（连接的键，文本）；在打开连接的线程上触发
        /// </summary>
        public event Action<string, string> ReceiveString;

        /// <summary>
        /// 服务端在监听，或客户端、UDP、串口、PLC已打开
        /// </summary>
        public bool IsConnected
        {
            // && binds tighter than ||, so a serial port counts only while open; a server counts
            // as connected while listening, even with no clients.
            get { lock (clients) return listener != null || udp != null || plc != null || serial != null && serial.IsOpen || clients.Count > 0; }
        }

        public S7Setting S7Client()
        {
            return s7;
        }

        public string GetInfoStr()
        {
            // For example a server on LocalPort 5000 gives "TCPIPSever *:5000", and UDP shows
            // RemoteIP:RemotePort, the destination Send uses.
            string address = Model == CommunicationModel.SerialPort ? PortName + " " + BaudRate : Model == CommunicationModel.TCPIPSever ? "*:" + LocalPort : RemoteIP + ":" + RemotePort;
            return Model + " " + address + (IsConnected ? UI_Main.L(" connected", " 已连接", " 接続中", " เชื่อมต่อแล้ว") : UI_Main.L(" not connected", " 未连接", " 未接続", " ยังไม่เชื่อมต่อ"));
        }

        internal bool Connect()
        {
            // Captured before the transport opens, so every later ReceiveString goes to the thread
            // that called Connect.
            context = SynchronizationContext.Current;
            switch (Model)
            {
                case CommunicationModel.TCPIPSever:
                    listener = new TcpListener(IPAddress.Any, LocalPort);
                    listener.Start();
                    // The accept thread keeps its own reference, so DisConnect can null the field;
                    // Stop makes AcceptTcpClient throw, which ends the thread inside Run.
                    TcpListener server = listener;
                    Run(() =>
                    {
                        while (true)
                        {
                            TcpClient client = server.AcceptTcpClient();
                            lock (clients) clients.Add(client);
                            // Each accepted client gets its own reading thread while the accept
                            // loop goes on to wait for the next client.
                            Receive(client.GetStream(), client);
                        }
                    });
                    return true;
                case CommunicationModel.TCPIPClient:
                    TcpClient tcp = new TcpClient();
                    // 连接失败时由DisConnect关闭
                    lock (clients) clients.Add(tcp);
                    // After 3000 ms Wait returns false and this throws; a refused connection makes
                    // Wait throw instead. EComManageer.Connect catches both.
                    if (!tcp.ConnectAsync(RemoteIP, RemotePort).Wait(3000)) throw new TimeoutException(RemoteIP + ":" + RemotePort);
                    Receive(tcp.GetStream(), tcp);
                    return true;
                case CommunicationModel.UDP:
                    // Each datagram is raised whole; the sender's address in from isn't used.
                    udp = new UdpClient(LocalPort);
                    UdpClient socket = udp;
                    Run(() =>
                    {
                        while (true)
                        {
                            IPEndPoint from = null;
                            byte[] data = socket.Receive(ref from);
                            Raise(data, data.Length);
                        }
                    });
                    return true;
                case CommunicationModel.SerialPort:
                    // BaudRate and DataBits must parse as numbers, and Parity and StopBits must be
                    // enum names such as "None" and "One"; bad text throws, and
                    // EComManageer.Connect catches it.
                    serial = new SerialPort(PortName, int.Parse(BaudRate), (Parity)Enum.Parse(typeof(Parity), Parity), int.Parse(DataBits), (StopBits)Enum.Parse(typeof(StopBits), StopBits));
                    serial.Open();
                    // A null client keeps Receive's finally from touching the clients list when
                    // the port stream ends.
                    Receive(serial.BaseStream, null);
                    return true;
                default:
                    // MC and S7 both arrive here; S7 takes PLCType from s7 and overrides the
                    // library's default port with RemotePort.
                    NetworkDeviceBase device = Model == CommunicationModel.MC ? new MelsecMcNet(RemoteIP, RemotePort) : (NetworkDeviceBase)new SiemensS7Net(s7.PLCType, RemoteIP) { Port = RemotePort };
                    // A failed ConnectServer returns false without throwing, and plc stays null.
                    if (!device.ConnectServer().IsSuccess) return false;
                    plc = device;
                    return true;
            }
        }

        internal void DisConnect()
        {
            // Closes every transport whatever Model is; a second call finds null fields and an
            // empty list and does nothing. Closing makes the blocking reads and accepts throw,
            // ending their threads.
            if (listener != null) listener.Stop();
            lock (clients)
            {
                foreach (TcpClient client in clients) client.Close();
                clients.Clear();
            }
            if (udp != null) udp.Close();
            if (serial != null) serial.Close();
            if (plc != null) plc.ConnectClose();
            listener = null;
            udp = null;
            serial = null;
            plc = null;
        }

        /// <summary>
        /// 发送文本（十六进制发送时为空格分隔的字节）；服务端发给所有已连接的客户端
        /// </summary>
        internal bool Send(string text)
        {
            // In hex mode "01 0A FF" becomes bytes 1, 10, 255; a token that isn't hex throws
            // FormatException to the caller. Text mode uses Encoding.Default.
            byte[] data = IsSendByHex ? text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(h => Convert.ToByte(h, 16)).ToArray() : Encoding.Default.GetBytes(text);
            // The transport is chosen by which field is set, not by Model: UDP first, then serial,
            // then TCP clients. A PLC link or a server with no clients falls through to an empty
            // client list and returns false.
            if (udp != null)
            {
                // For sockets 0 already means no timeout; the serial port needs InfiniteTimeout
                // instead, which is why the two branches convert differently.
                udp.Client.SendTimeout = SendTimeout;
                return udp.Send(data, data.Length, RemoteIP, RemotePort) == data.Length;
            }
            if (serial != null)
            {
                serial.WriteTimeout = SendTimeout > 0 ? SendTimeout : SerialPort.InfiniteTimeout;
                serial.Write(data, 0, data.Length);
                return true;
            }
            TcpClient[] all;
            // Writes go to a snapshot taken under the lock, so a reading thread removing a client
            // doesn't disturb the loop; a write to a client that has just closed throws to the
            // caller.
            lock (clients) all = clients.ToArray();
            foreach (TcpClient client in all)
            {
                client.SendTimeout = SendTimeout;
                client.GetStream().Write(data, 0, data.Length);
            }
            return all.Length > 0;
        }

        private void Receive(Stream stream, TcpClient client)
        {
            Run(() =>
            {
                try
                {
                    // Each Read result is raised on its own, with no framing: one message may
                    // arrive in parts or several may arrive together. Read returns 0 when the
                    // remote side closes, which ends the loop.
                    byte[] buffer = new byte[4096];
                    for (int count; (count = stream.Read(buffer, 0, buffer.Length)) > 0;)
                        Raise(buffer, count);
                }
                finally
                {
                    if (client != null)
                    {
                        lock (clients) clients.Remove(client);
                        client.Close();
                    }
                }
            });
        }

        private void Raise(byte[] data, int count)
        {
            // BitConverter gives "01-0A-FF", which becomes "01 0A FF"; text mode trims only
            // trailing CR and LF.
            string text = IsReceivedByHex ? BitConverter.ToString(data, 0, count).Replace('-', ' ') : Encoding.Default.GetString(data, 0, count).TrimEnd('\r', '\n');
            // Copied to a local so an unsubscribe between the null check and the call can't leave
            // a null delegate.
            Action<string, string> handler = ReceiveString;
            if (handler == null)
                return;
            if (context != null)
                context.Post(s => handler(Key, (string)s), text);
            else
                handler(Key, text);
        }

        /// <summary>
        /// 后台线程；连接关闭时读取和监听以异常结束，不再处理
        /// </summary>
        private static void Run(Action work)
        {
            // Any exception ends the work silently, including one thrown by a handler called
            // directly on the reading thread, which stops that link's reading.
            new Thread(() =>
            {
                try { work(); }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }
    }

    /// <summary>
    /// 全部通讯连接，按键管理
    /// </summary>
    public static class EComManageer
    {
        /// <summary>
        /// Not locked; keys come from CreateECom and encode the communication model.
        /// </summary>
        public static Dictionary<string, ECommunacation> s_ECommunacationDic = new Dictionary<string, ECommunacation>();

        /// <summary>
        /// 新建连接，键为通讯方式名加序号，如TCPIPSever0
        /// </summary>
        public static string CreateECom(CommunicationModel model)
        {
            // With TCPIPSever0 and TCPIPSever1 present, i reaches 2 and the key is "TCPIPSever2".
            int i = 0;
            while (s_ECommunacationDic.ContainsKey(model.ToString() + i)) i++;
            return CreateECom(model.ToString() + i);
        }

        /// <summary>
        /// 按保存的键重建连接，通讯方式取自键名
        /// </summary>
        public static string CreateECom(string key)
        {
            // The model is the first enum member whose name the key starts with, so "UDP3" gives
            // UDP; a key with no such prefix makes First throw. An existing entry under the same
            // key is replaced without being disconnected.
            s_ECommunacationDic[key] = new ECommunacation(Enum.GetValues(typeof(CommunicationModel)).Cast<CommunicationModel>().First(m => key.StartsWith(m.ToString()))) { Key = key };
            return key;
        }

        public static ECommunacation GetECommunacation(string key)
        {
            // An unknown key throws KeyNotFoundException, and so does every manager method that
            // goes through here.
            return s_ECommunacationDic[key];
        }

        public static bool Connect(string key)
        {
            ECommunacation com = GetECommunacation(key);
            try
            {
                if (com.Connect())
                    return true;
            }
            catch (Exception ex)
            {
                // Only the exception path closes and logs; a plain false result from a PLC connect
                // leaves nothing open to close. Both paths report the failure.
                com.DisConnect();
                Log.SaveError(ex);
            }
            UI_Out.M_instance.OutputMsg(key + UI_Main.L(" failed to connect", " 连接失败", " 接続に失敗しました", " เชื่อมต่อไม่สำเร็จ"), Color.Red);
            return false;
        }

        public static void DisConnect(string key)
        {
            GetECommunacation(key).DisConnect();
        }

        public static void DeleteECom(string key)
        {
            // Disconnecting first ends the reading threads before the link leaves the dictionary.
            DisConnect(key);
            s_ECommunacationDic.Remove(key);
        }

        public static void DisConnectAll()
        {
            // Links stay in the dictionary and can be connected again.
            foreach (ECommunacation com in s_ECommunacationDic.Values) com.DisConnect();
        }

        /// <summary>
        /// 发送超时：关闭时为不限
        /// </summary>
        public static void Settimeoutsends(string key, bool enable, int milliseconds)
        {
            // Disabling stores 0, which Send treats as no limit.
            GetECommunacation(key).SendTimeout = enable ? milliseconds : 0;
        }

        public static bool SendStr(string key, string text)
        {
            return GetECommunacation(key).Send(text);
        }

        /// <summary>
        /// 写PLC寄存器，按值的类型选写入方式
        /// </summary>
        public static bool SendStrPLC(string key, string address, object value)
        {
            // dynamic picks the Write overload from the runtime type of value, so a short goes to
            // the Int16 write and a bool to the bool write; a type with no overload throws at run
            // time. plc is null unless an MC or S7 link is connected.
            return GetECommunacation(key).plc.Write(address, (dynamic)value).IsSuccess;
        }

        public static Int32 ReadInt16(string key, string address)
        {
            // The Int16 read is widened to Int32.
            return GetECommunacation(key).plc.ReadInt16(address).Content;
        }

        public static bool ReadBool(string key, string address)
        {
            return GetECommunacation(key).plc.ReadBool(address).Content;
        }

        public static double ReadDouble(string key, string address)
        {
            return GetECommunacation(key).plc.ReadDouble(address).Content;
        }

        public static string ReadString(string key, string address, ushort length)
        {
            return GetECommunacation(key).plc.ReadString(address, length).Content;
        }
    }
}
