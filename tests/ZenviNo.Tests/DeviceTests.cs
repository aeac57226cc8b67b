/*
 * Drives the device manager form through its context menus and its private cell click handler to
 * add TCP and UDP servers and toggle them. It sends real socket traffic over loopback and checks
 * the per-device receive log kept in DevicePriject.Instance. The constructor puts a Windows Forms
 * synchronization context on the test thread and empties the static communication registry and
 * device project before each test. Send pumps Application.DoEvents while it waits, so data
 * received on other threads can be posted back to the form before the assertions read the logs.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using EasyVision.Common.communacation;
using Garretor.VisionCore.Properties;
using Xunit;

namespace ZenviNo.Tests
{
    public class DeviceTests
    {
        public DeviceTests()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            EComManageer.DisConnectAll();
            EComManageer.s_ECommunacationDic.Clear();
            DevicePriject.Instance = new DevicePriject();
        }

        private static int FreePort()
        {
            // Port 0 makes the OS pick a free port; the listener is stopped at once so the server
            // under test can bind that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Adds a TCP server on the port and clicks its switch the given number of times.
        /// </summary>
        private static void AddServer(UI_DeviceManage form, int port, int clicks)
        {
            // The first item of contextMenuStrip1 adds a TCP server row, and UI_TCPServer.Instance
            // then holds its settings. The port is set before the switch is clicked, so the server
            // opens on it.
            form.contextMenuStrip1.Items[0].PerformClick();
            UI_TCPServer.Instance.localPort.Value = port;
            ClickSwitch(form, clicks);
        }

        /// <summary>
        /// Clicks the switch of the last row the given number of times.
        /// </summary>
        private static void ClickSwitch(UI_DeviceManage form, int clicks)
        {
            // The cell click handler is private, so it is reached by reflection. Column 2 of the
            // last row is the switch cell, whose image the tests compare with the switch
            // resources.
            MethodInfo cellClick = typeof(UI_DeviceManage).GetMethod("dgv_deviceList_CellClick", BindingFlags.NonPublic | BindingFlags.Instance);
            for (int i = 0; i < clicks; i++)
                cellClick.Invoke(form, new object[] { form.dgv_deviceList, new DataGridViewCellEventArgs(2, form.dgv_deviceList.RowCount - 1) });
        }

        /// <summary>
        /// Sends a line to the TCP server, or a datagram to the UDP port, and waits until a device's log holds it.
        /// </summary>
        private static void Send(int port, string text, bool udp = false)
        {
            // Each message ends in CRLF; the log is expected to hold it as a time stamp, a colon,
            // the text and a line end.
            byte[] line = Encoding.ASCII.GetBytes(text + "\r\n");
            if (udp)
                using (UdpClient client = new UdpClient()) client.Send(line, line.Length, "127.0.0.1", port);
            else
                using (TcpClient client = new TcpClient("127.0.0.1", port)) client.GetStream().Write(line, 0, line.Length);
            // Polls up to 300 times at 10 ms, about three seconds, until any device's Restr
            // contains the text. It does not fail on timeout, so a missed message shows up in the
            // caller's assertions.
            for (int i = 0; i < 300 && !DevicePriject.Instance.deviceManges.Values.Any(d => (d.Restr ?? "").Contains(text)); i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        [Fact]
        public void ServerLogsEachLineOnceAfterReconnectAndDeleteAndClearCloseIt()
        {
            using (UI_DeviceManage form = new UI_DeviceManage())
            {
                form.Show();
                int port = FreePort();
                // Three clicks toggle on, off, on. The row then shows Resources.开关_关, which the
                // restore test below also expects for a connected server.
                AddServer(form, port, 3);
                string key = (string)form.dgv_deviceList.Rows[0].Cells[0].Value;
                Assert.Same(Resources.开关_关, form.dgv_deviceList.Rows[0].Cells[2].Value);

                Send(port, "hello");
                // The regex is anchored at both ends, so hello logged more than once after the
                // reconnect would not match.
                Assert.Matches(@"^\d\d:\d\d:\d\d:hello\r?\n$", DevicePriject.Instance.deviceManges[key].Restr);
                // While this row is selected, the TCP server panel shows the same text as the
                // device log.
                Assert.Equal(DevicePriject.Instance.deviceManges[key].Restr, UI_TCPServer.Instance.log.Text);

                // A line to the first server while the second, also open, is selected goes to the first's log.
                AddServer(form, FreePort(), 1);
                Send(port, "again");
                Assert.Matches(@"^\d\d:\d\d:\d\d:hello\r?\n\d\d:\d\d:\d\d:again\r?\n$", DevicePriject.Instance.deviceManges[key].Restr);
                // The second server has received nothing, so its Restr is still null, not an empty
                // string.
                Assert.Null(DevicePriject.Instance.deviceManges[(string)form.dgv_deviceList.Rows[1].Cells[0].Value].Restr);
                // Item 0 of contextMenuStrip2 deletes the selected row, here the second server,
                // and removes it from both the device project and the communication registry.
                form.contextMenuStrip2.Items[0].PerformClick();
                Assert.Equal(new[] { key }, DevicePriject.Instance.deviceManges.Keys);
                Assert.Equal(new[] { key }, EComManageer.s_ECommunacationDic.Keys);

                // Item 1 clears every row. Afterwards the first server's port refuses connections,
                // which shows its listener was closed and not just unlisted.
                form.contextMenuStrip2.Items[1].PerformClick();
                Assert.Equal(0, form.dgv_deviceList.RowCount);
                Assert.Empty(DevicePriject.Instance.deviceManges);
                Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", port));
            }
        }

        [Fact]
        public void DevicesSavedOnCloseAreListedAndConnectedAtStart()
        {
            Ui.CleanFiles();
            int port = FreePort(), udpPort = FreePort(), rows = 0;
            UI_Main main = Ui.Fresh();
            ToolStripItem open = main.menuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == "通讯");
            // The form is opened twice from the 通讯 menu. The first time, add puts in a TCP server,
            // a UDP server and a third device from menu item 5, then closes the form. The second
            // time, close only counts the rows, so a count of 3 shows the three devices came back.
            Func<Form, bool> close = f =>
            {
                rows = ((UI_DeviceManage)f).dgv_deviceList.RowCount;
                ((UI_DeviceManage)f).btn_close.PerformClick();
                return true;
            };
            Func<Form, bool> add = f =>
            {
                AddServer((UI_DeviceManage)f, port, 1);
                ((UI_DeviceManage)f).contextMenuStrip1.Items[3].PerformClick();
                UI_UDPServer.Instance.remoteIP.TextStr = "127.0.0.1";
                UI_UDPServer.Instance.remotePort.Value = 6000;
                UI_UDPServer.Instance.localPort.Value = udpPort;
                ClickSwitch((UI_DeviceManage)f, 1);
                ((UI_DeviceManage)f).contextMenuStrip1.Items[5].PerformClick();
                return close(f);
            };
            // Ui.Answer is expected to report 2, one for each opening of the form.
            Assert.Equal(2, Ui.Answer(() => { open.PerformClick(); open.PerformClick(); }, add, close));
            Assert.Equal(3, rows);
            // All in-memory device state is torn down, including the form's rows, so the rows and
            // connections checked below can only come from RestoreDevices.
            EComManageer.DisConnectAll();
            EComManageer.s_ECommunacationDic.Clear();
            DevicePriject.Instance = new DevicePriject();
            UI_DeviceManage.Instance.dgv_deviceList.Rows.Clear();
            // With autoConnectAfterStart set, the restored connections are expected to be open.
            // The finally block turns it back off because the configuration object is shared.
            Project.Instance.configuration.autoConnectAfterStart = true;
            try
            {
                UI_Main.RestoreDevices();
                DataGridViewRow[] rows2 = UI_DeviceManage.Instance.dgv_deviceList.Rows.Cast<DataGridViewRow>().ToArray();
                // Row tags name each device kind, in the order the devices were added.
                Assert.Equal(new[] { "TCPSever", "UDP", "S7Client" }, rows2.Select(r => r.Tag));
                DataGridViewRow row = rows2[0];
                ECommunacation com = EComManageer.GetECommunacation((string)row.Cells[0].Value);
                Assert.Equal(port, com.LocalPort);
                Assert.True(com.IsConnected);
                Assert.Same(Resources.开关_关, row.Cells[2].Value);
                ECommunacation udp = EComManageer.GetECommunacation((string)rows2[1].Cells[0].Value);
                Assert.Equal(new[] { udpPort, 6000 }, new[] { udp.LocalPort, udp.RemotePort });
                Assert.True(udp.IsConnected);
                // With no row selected yet, a datagram is still logged under its connection.
                Send(udpPort, "ping", true);
                Assert.Matches(@"^\d\d:\d\d:\d\d:ping\r?\n$", DevicePriject.Instance.deviceManges[(string)rows2[1].Cells[0].Value].Restr);
            }
            finally
            {
                Project.Instance.configuration.autoConnectAfterStart = false;
                EComManageer.DisConnectAll();
                Ui.CleanFiles();
            }
        }
    }
}
