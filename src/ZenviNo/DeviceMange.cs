using System;

namespace ZenviNo
{
    /// <summary>
    /// The BinaryFormatter serializer writes every instance field regardless of access level,
    /// so the internal fields here are saved and restored too.
    /// </summary>
    [Serializable]
    public class DeviceMange
    {
        /// <summary>
        /// Send hex data
        /// </summary>
        internal bool Hexsendstr;
        /// <summary>
        /// Receive hex data
        /// </summary>
        internal bool Hexrecstr;
        /// <summary>
        /// Log of the text received on this connection, one timestamped line per message
        /// </summary>
        internal string Restr = string.Empty;
        /// <summary>
        /// Remote Port
        /// </summary>
        internal int RemotePort = 0;
        /// <summary>
        /// Remote IP
        /// </summary>
        internal string RemoteIP = string.Empty;
        /// <summary>
        /// Local port---TCP server
        /// </summary>
        public int LocalPort = 0;
        /// <summary>
        /// Serial port name
        /// </summary>
        internal string PortName = string.Empty;
        /// <summary>
        /// Serial port baud rate
        /// </summary>
        internal string BaudRate = string.Empty;
        /// <summary>
        /// Data bits
        /// </summary>
        internal string DataBits = string.Empty;
        /// <summary>
        /// Stop bits
        /// </summary>
        internal string StopBits = string.Empty;
        /// <summary>
        /// Parity
        /// </summary>
        internal string Parity = string.Empty;
        /// <summary>
        /// Whether the connection was open; reopened at start when auto-connect is on
        /// </summary>
        public bool Open = false;
        /// <summary>
        /// Remarks
        /// </summary>
        internal string Remarks = string.Empty;
        public DeviceMange()
        {
            this.Hexsendstr = false;
            this.Hexrecstr = false;
            this.RemotePort = 0;
            // The initializers set the string fields to string.Empty, but this constructor runs
            // after them and overwrites each with null, so a new instance holds null in every
            // string field; callers must check for null, not only for empty.
            this.RemoteIP = null;
            this.LocalPort = 0;
            this.PortName = null;
            // Serial settings are stored as text, so they must be parsed before use on a port.
            this.BaudRate = null;
            this.DataBits = null;
            this.StopBits = null;
            this.Parity = null;
            this.Open = false;
            this.Remarks = null;
            this.Restr = null; ;

        }
    }
}
