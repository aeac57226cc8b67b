// Stand-in for HslCommunication's PLC clients MelsecMcNet and SiemensS7Net (the PLC library
// cannot be had here), with only the calls the communication layer makes. ConnectServer opens a
// TCP connection to the PLC's address; reads and writes speak no PLC protocol and are answered
// from an in-memory register map while connected.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using HslCommunication.Core.Net;

namespace HslCommunication
{
    public class OperateResult
    {
        public bool IsSuccess { get; set; }
        public string Message { get; set; }
    }

    public class OperateResult<T> : OperateResult
    {
        public T Content { get; set; }
    }
}

namespace HslCommunication.Core.Net
{
    public class NetworkDeviceBase
    {
        private readonly Dictionary<string, object> registers = new Dictionary<string, object>();
        private TcpClient connection;

        public string IpAddress { get; set; }
        public int Port { get; set; }

        public OperateResult ConnectServer()
        {
            try
            {
                connection = new TcpClient(IpAddress, Port);
                return new OperateResult { IsSuccess = true };
            }
            catch (Exception ex)
            {
                return new OperateResult { Message = ex.Message };
            }
        }

        public OperateResult ConnectClose()
        {
            if (connection != null) connection.Close();
            connection = null;
            return new OperateResult { IsSuccess = true };
        }

        public OperateResult Write(string address, short value) { return Set(address, value); }
        public OperateResult Write(string address, int value) { return Set(address, value); }
        public OperateResult Write(string address, bool value) { return Set(address, value); }
        public OperateResult Write(string address, double value) { return Set(address, value); }
        public OperateResult Write(string address, string value) { return Set(address, value); }

        public OperateResult<short> ReadInt16(string address) { return Get(address, (short)0); }
        public OperateResult<bool> ReadBool(string address) { return Get(address, false); }
        public OperateResult<double> ReadDouble(string address) { return Get(address, 0.0); }

        public OperateResult<string> ReadString(string address, ushort length)
        {
            OperateResult<string> result = Get(address, string.Empty);
            if (result.Content != null && result.Content.Length > length) result.Content = result.Content.Substring(0, length);
            return result;
        }

        private OperateResult Set(string address, object value)
        {
            if (connection == null) return new OperateResult { Message = "not connected" };
            registers[address] = value;
            return new OperateResult { IsSuccess = true };
        }

        private OperateResult<T> Get<T>(string address, T empty)
        {
            if (connection == null) return new OperateResult<T> { Message = "not connected" };
            object value;
            // Unlike HslCommunication, which reads the PLC, reading an address that was never
            // written here succeeds and returns the default value: 0, false or an empty string.
            return new OperateResult<T> { IsSuccess = true, Content = registers.TryGetValue(address, out value) ? (T)Convert.ChangeType(value, typeof(T)) : empty };
        }
    }
}

namespace HslCommunication.Profinet.Melsec
{
    public class MelsecMcNet : NetworkDeviceBase
    {
        public MelsecMcNet(string ipAddress, int port)
        {
            IpAddress = ipAddress;
            Port = port;
        }
    }
}

namespace HslCommunication.Profinet.Siemens
{
    public class SiemensS7Net : NetworkDeviceBase
    {
        /// <summary>
        /// The PLC model argument is ignored here, whereas HslCommunication's SiemensS7Net uses it
        /// to choose the connection settings for that model.
        /// </summary>
        public SiemensS7Net(SiemensPLCS siemens, string ipAddress)
        {
            IpAddress = ipAddress;
            Port = 102;
        }
    }
}
