using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Define.ModbusMaster;
using Stubs;
using Xunit;

namespace WorkBench.Tests
{
    [Collection("TcpRtuWrap")]
    public class ModbusTests
    {
        /// <summary>
        /// Sets the static fields that TcpRtuWrap reads when it opens a link, then opens it. These
        /// fields are shared by every caller, which is why the class sits in the TcpRtuWrap
        /// collection.
        /// </summary>
        static bool ConnectTcp(int port, int timeout)
        {
            TcpRtuWrap.conType = ConType.TCP;
            TcpRtuWrap.ipAdd = "127.0.0.1";
            TcpRtuWrap.TCPport = port;
            TcpRtuWrap.stationID = 1;
            TcpRtuWrap.timeout = timeout;
            return TcpRtuWrap.OpenConnections(true);
        }

        [Fact]
        public void RegistersAndTextWrittenOverTcpReadBack()
        {
            ModbusDevice device = new ModbusDevice();
            try
            {
                Assert.True(ConnectTcp(device.Start(0), 1000));
                ushort[] regs = null;
                string text = "";
                Assert.True(TcpRtuWrap.WriteSingleRegister(100, 0x1234));
                Assert.True(TcpRtuWrap.WriteRegisterBlock(101, 2, new ushort[] { 5, 0xABCD }));
                Assert.True(TcpRtuWrap.ReadRegisterBlock(ref regs, 100, 3));
                Assert.Equal(new ushort[] { 0x1234, 5, 0xABCD }, regs);

                Assert.True(TcpRtuWrap.WriteTextRegisters("ZEN-16", 200));
                // Five registers hold up to ten characters; the six characters of the text fill
                // three of them, and the read still gives the text alone.
                Assert.True(TcpRtuWrap.ReadTextRegisters(200, 5, ref text));
                Assert.Equal("ZEN-16", text);

                // FC23 writes 9 at 102 before it reads 101..102.
                Assert.True(TcpRtuWrap.ReadWriteCombo(101, 2, 102, new ushort[] { 9 }));
                // The reply holds each register big-endian: 5 from register 101 as bytes 0, 5, and
                // the 9 at register 102 as bytes 0, 9.
                Assert.Equal(new byte[] { 0, 5, 0, 9 }, TCPfunctions.GetLastReceivedData());
                Assert.True(TcpRtuWrap.CloseConnections());
            }
            finally { device.Stop(); }
        }

        [Fact]
        public void ExceptionReplyTakesTheErrorPath()
        {
            ModbusDevice device = new ModbusDevice();
            try
            {
                Assert.True(ConnectTcp(device.Start(0), 1000));
                ushort[] regs = null;
                Assert.False(TcpRtuWrap.ReadRegisterBlock(ref regs, 65535, 2));   // past the register bank
                // The exception reply leaves the wrapper disconnected, not just the one call
                // failed.
                Assert.False(TcpRtuWrap.isConnected);
            }
            finally { device.Stop(); }
        }

        [Fact]
        public void NoDeviceAnsweringFailsWithinTheTimeout()
        {
            TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();   // takes connections but never answers
            int port = ((IPEndPoint)silent.LocalEndpoint).Port;
            Stopwatch watch = Stopwatch.StartNew();
            try
            {
                Assert.False(ConnectTcp(port, 200));
                Assert.InRange(watch.ElapsedMilliseconds, 10 * 200, 10 * 200 + 3000);   // 10 attempts of 200 ms
            }
            finally { silent.Stop(); }

            watch.Restart();
            Assert.False(ConnectTcp(port, 200));   // no device listening
            // With the listener stopped, the connection is refused at once, so no attempt waits
            // out its timeout.
            Assert.InRange(watch.ElapsedMilliseconds, 0, 200);
        }

        [Fact]
        public void RtuFramesCarryTheCrcAndExceptionRepliesAreFiveBytes()
        {
            TcpRtuWrap.stationID = 1;
            // Station 1, function 3, start 0, count 1, followed by the CRC low byte first, as
            // Modbus RTU sends it.
            byte[] request = RTUfunctions.Request(3, 0, 1);
            Assert.Equal(new byte[] { 1, 3, 0, 0, 0, 1, 0x84, 0x0A }, request);

            byte[] reply = RTUfunctions.Frame(3, new byte[] { 2, 0x12, 0x34 });
            // 7 is the expected reply length: station, function, byte count, two data bytes and
            // two CRC bytes.
            Assert.Equal(reply, RTUfunctions.ReadReply(new MemoryStream(reply), request, 7));
            Assert.Null(RTUfunctions.ReadReply(new MemoryStream(reply, 0, 6), request, 7));   // short
            // Flipping one bit of the data byte 0x34 makes the CRC check fail.
            reply[4] ^= 1;
            Assert.Null(RTUfunctions.ReadReply(new MemoryStream(reply), request, 7));   // CRC fails

            // The exception frame carries 0x80 added to function 3. The request bytes appended
            // after it stand for whatever follows it on the line.
            MemoryStream exception = new MemoryStream(RTUfunctions.Frame(0x83, new byte[] { 2 }).Concat(request).ToArray());
            Assert.Null(RTUfunctions.ReadReply(exception, request, 7));
            // ReadReply stops after the five bytes of the exception frame (station, function, code
            // and two CRC bytes) and leaves the rest unread.
            Assert.Equal(5, exception.Position);
        }
    }
}
