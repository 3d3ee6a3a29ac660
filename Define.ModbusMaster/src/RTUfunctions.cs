using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using Define.Utilities;

namespace Define.ModbusMaster
{
    /// <summary>
    /// Serial sibling of TCPfunctions: Modbus RTU requests (FC03, FC06, FC16, FC23) on one shared SerialPort, framed
    /// with TcpRtuWrap.stationID and a CRC-16, plus raw ASCII writes and reads on the same port for meters and XPort
    /// menus. The port settings come from TcpRtuWrap; only one request may run at a time.
    /// </summary>
    public static class RTUfunctions
    {
        /// <summary>
        /// Exists from the start, so TcpRtuWrap.timeout can set its timeouts before any port is opened.
        /// </summary>
        public static SerialPort sp = new SerialPort();

        /// <summary>
        /// While true a write counts as done even when the device gives no valid reply (e.g. while it resets).
        /// </summary>
        public static bool returnOnExc = false;

        #region Port

        /// <summary>
        /// Opens TcpRtuWrap.comPort with TcpRtuWrap's settings. A port that is already open on that name is kept as it is,
        /// so the baud CheckBaud found stays.
        /// </summary>
        public static bool OpenSP()
        {
            return OpenSP(TcpRtuWrap.baud, true);
        }

        static bool OpenSP(int baud, bool keepIfOpen)
        {
            try
            {
                if (sp.IsOpen)
                {
                    if (keepIfOpen && sp.PortName == TcpRtuWrap.comPort) return true;
                    sp.Close();
                }
                sp.PortName = TcpRtuWrap.comPort;
                sp.BaudRate = baud;
                sp.Parity = TcpRtuWrap.parity;
                sp.DataBits = TcpRtuWrap.dataBits;
                sp.StopBits = TcpRtuWrap.stopBits;
                sp.ReadTimeout = sp.WriteTimeout = TcpRtuWrap.timeout;
                sp.Open();
                return true;
            }
            catch (Exception ex)
            {
                Logging.LogToFile("OpenSP " + TcpRtuWrap.comPort + ": " + Logging.GetExceptionAsLogString(ex));
                return false;
            }
        }

        public static bool CloseSP()
        {
            try
            {
                if (sp.IsOpen) sp.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Opens the port at baud and tests it: after the optional Port 1 escape (stop bridging, 0x10 0x04) a Modbus read
        /// of testReg, or with isAscii the meter's ASCII read "SR&lt;testReg&gt;*". The port stays open when the device answers.
        /// </summary>
        public static bool CheckBaud(int baud, int testReg, bool sendPort1Escape, bool isAscii = false)
        {
            if (!OpenSP(baud, false)) return false;

            bool ok;
            if (sendPort1Escape)
            {
                WriteRawASCII(new byte[] { 0x10, 0x04 });
                Thread.Sleep(50);
                ClearSerialPortBuffers();
            }
            if (isAscii)
            {
                string reply = "";
                WriteRawASCII("SR" + testReg + "*");
                Thread.Sleep(200);
                ReadExistingRawASCII(ref reply);
                ok = reply.Trim().Length > 0;
            }
            else
            {
                ushort[] data = new ushort[1];
                ok = ReadRegisters(ref data, testReg, 1);
            }

            if (!ok) CloseSP();
            return ok;
        }

        /// <summary>
        /// The serial ports present. The names are stripped of the stray characters Windows can append (path characters
        /// stay, for Linux's /dev/ttyUSB0); isCP210x marks the Silicon Labs USB bridges.
        /// </summary>
        public static List<ComPort> GetSerialPortsStrippedOfNonAlphanumerics()
        {
            List<ComPort> ports = new List<ComPort>();
            foreach (string name in SerialPort.GetPortNames())
            {
                StringBuilder sb = new StringBuilder();
                foreach (char c in name)
                    if (char.IsLetterOrDigit(c) || c == '/') sb.Append(c);
                string portName = sb.ToString();
                ports.Add(new ComPort(portName, IsCP210x(portName)));
            }
            return ports;
        }

        /// <summary>
        /// Silicon Labs' USB vendor id is 10C4: on Linux read from sysfs, on Windows from the USB enum keys.
        /// </summary>
        static bool IsCP210x(string portName)
        {
            try
            {
                if (portName.StartsWith("/"))
                {
                    string vendor = "/sys/class/tty/" + Path.GetFileName(portName) + "/device/../../idVendor";
                    return File.Exists(vendor) && File.ReadAllText(vendor).Trim().ToLower() == "10c4";
                }
                using (RegistryKey usb = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum\USB"))
                {
                    if (usb == null) return false;
                    foreach (string dev in usb.GetSubKeyNames())
                    {
                        if (!dev.ToUpper().StartsWith("VID_10C4")) continue;
                        using (RegistryKey devKey = usb.OpenSubKey(dev))
                            foreach (string inst in devKey.GetSubKeyNames())
                                using (RegistryKey param = devKey.OpenSubKey(inst + @"\Device Parameters"))
                                    if (param != null && portName.Equals(param.GetValue("PortName") as string, StringComparison.OrdinalIgnoreCase))
                                        return true;
                    }
                }
            }
            catch (Exception) { }
            return false;
        }

        public static void ClearSerialPortBuffers()
        {
            if (!sp.IsOpen) return;
            sp.DiscardInBuffer();
            sp.DiscardOutBuffer();
        }

        #endregion

        #region Modbus RTU

        public static bool ReadRegisters(ref ushort[] data, int regAdd, int count)
        {
            byte[] frame = Transact(Request(3, regAdd, count), 5 + 2 * count);
            if (frame == null) return false;
            data = new ushort[count];
            for (int i = 0; i < count; i++)
                data[i] = (ushort)((frame[3 + i * 2] << 8) | frame[4 + i * 2]);
            return true;
        }

        /// <summary>
        /// Two characters per register, the first in the high byte; the text keeps its zero padding.
        /// </summary>
        public static bool ReadTextRegisters(int regAdd, int count, ref string text)
        {
            byte[] frame = Transact(Request(3, regAdd, count), 5 + 2 * count);
            if (frame == null) return false;
            text = Encoding.ASCII.GetString(frame, 3, frame[2]);
            return true;
        }

        /// <summary>
        /// The whole reply frame: address, function, byte count, data, CRC.
        /// </summary>
        public static bool ReadAndReturnRawBytesIncludingHeaders(ref byte[] frame, int regAdd, int count)
        {
            byte[] reply = Transact(Request(3, regAdd, count), 5 + 2 * count);
            if (reply == null) return false;
            frame = reply;
            return true;
        }

        /// <summary>
        /// FC23: writes writeVals at writeAdd, then reads readCount registers at readAdd; frame is the whole reply.
        /// </summary>
        public static bool ReadWriteDualCommand(ref byte[] frame, int readAdd, int readCount, int writeAdd, ushort[] writeVals)
        {
            byte[] body = new byte[9 + writeVals.Length * 2];
            body[0] = (byte)(readAdd >> 8); body[1] = (byte)readAdd;
            body[2] = (byte)(readCount >> 8); body[3] = (byte)readCount;
            body[4] = (byte)(writeAdd >> 8); body[5] = (byte)writeAdd;
            body[6] = (byte)(writeVals.Length >> 8); body[7] = (byte)writeVals.Length;
            body[8] = (byte)(writeVals.Length * 2);
            PutRegisters(writeVals, writeVals.Length, body, 9);
            byte[] reply = Transact(Frame(23, body), 5 + 2 * readCount);
            if (reply == null) return false;
            frame = reply;
            return true;
        }

        public static bool WriteSingleRegister(int regAdd, ushort val)
        {
            return Transact(Request(6, regAdd, val), 8) != null || returnOnExc;
        }

        public static bool WriteMultipleRegisters(int regAdd, int count, ushort[] vals)
        {
            byte[] body = new byte[5 + count * 2];
            body[0] = (byte)(regAdd >> 8); body[1] = (byte)regAdd;
            body[2] = (byte)(count >> 8); body[3] = (byte)count;
            body[4] = (byte)(count * 2);
            PutRegisters(vals, count, body, 5);
            return Transact(Frame(16, body), 8) != null || returnOnExc;
        }

        public static bool WriteTextRegisters(string text, int regAdd)
        {
            ushort[] regs = MyConvert.Text_to_Int(text).ToArray();
            return WriteMultipleRegisters(regAdd, regs.Length, regs);
        }

        static void PutRegisters(ushort[] vals, int count, byte[] body, int offset)
        {
            for (int i = 0; i < count && i < vals.Length; i++)
            {
                body[offset + i * 2] = (byte)(vals[i] >> 8);
                body[offset + i * 2 + 1] = (byte)vals[i];
            }
        }

        /// <summary>
        /// A request whose body is two 16-bit words (address and count, or address and value).
        /// </summary>
        internal static byte[] Request(byte function, int regAdd, int word)
        {
            return Frame(function, new byte[] { (byte)(regAdd >> 8), (byte)regAdd, (byte)(word >> 8), (byte)word });
        }

        /// <summary>
        /// Station id, function, body, then the CRC low byte first.
        /// </summary>
        internal static byte[] Frame(byte function, byte[] body)
        {
            byte[] frame = new byte[body.Length + 4];
            frame[0] = TcpRtuWrap.stationID;
            frame[1] = function;
            Array.Copy(body, 0, frame, 2, body.Length);
            ushort crc = CRC16(frame, frame.Length - 2);
            frame[frame.Length - 2] = (byte)crc;
            frame[frame.Length - 1] = (byte)(crc >> 8);
            return frame;
        }

        /// <summary>
        /// Modbus CRC-16 (polynomial 0xA001 reflected, start 0xFFFF) over the first count bytes.
        /// </summary>
        internal static ushort CRC16(byte[] data, int count)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < count; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
            }
            return crc;
        }

        /// <summary>
        /// Sends the request and returns the checked reply, or null on a timeout, a bad reply or an exception reply.
        /// </summary>
        static byte[] Transact(byte[] request, int replyLength)
        {
            try
            {
                if (!sp.IsOpen) return null;
                sp.DiscardInBuffer();
                sp.Write(request, 0, request.Length);
                return ReadReply(sp.BaseStream, request, replyLength);
            }
            catch (Exception ex)
            {
                Logging.LogToFile("RTU function " + request[1] + ": " + Logging.GetExceptionAsLogString(ex));
                return null;
            }
        }

        /// <summary>
        /// Reads a reply of replyLength bytes; an exception reply (function | 0x80, code, CRC) is 5 bytes and read as such.
        /// Returns null when the reply is short, fails its CRC, is from another station or function, or is an exception.
        /// </summary>
        internal static byte[] ReadReply(Stream stream, byte[] request, int replyLength)
        {
            byte[] frame = new byte[replyLength];
            if (!ReadBytes(stream, frame, 0, 5)) return null;
            if ((frame[1] & 0x80) != 0) replyLength = 5;
            else if (!ReadBytes(stream, frame, 5, replyLength - 5)) return null;

            ushort crc = CRC16(frame, replyLength - 2);
            if (frame[replyLength - 2] != (byte)crc || frame[replyLength - 1] != (byte)(crc >> 8) || frame[0] != request[0]) return null;
            if (frame[1] != request[1])
            {
                if (frame[1] == (request[1] | 0x80)) Logging.LogToFile("RTU function " + request[1] + " exception " + frame[2]);
                return null;
            }
            return frame;
        }

        static bool ReadBytes(Stream stream, byte[] buffer, int offset, int count)
        {
            while (count > 0)
            {
                int n = stream.Read(buffer, offset, count);
                if (n <= 0) return false;
                offset += n;
                count -= n;
            }
            return true;
        }

        #endregion

        #region Raw ASCII

        public static bool WriteRawASCII(string text)
        {
            return WriteRawASCII(Encoding.ASCII.GetBytes(text));
        }

        public static bool WriteRawASCII(byte[] bytes)
        {
            try
            {
                sp.Write(bytes, 0, bytes.Length);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool WriteRawASCIIWithInterCharDelay(string text, int delay_ms)
        {
            foreach (char c in text)
            {
                if (!WriteRawASCII(c.ToString())) return false;
                Thread.Sleep(delay_ms);
            }
            return true;
        }

        /// <summary>
        /// Whatever has arrived so far, without waiting.
        /// </summary>
        public static bool ReadExistingRawASCII(ref string text)
        {
            try
            {
                text = sp.ReadExisting();
                return true;
            }
            catch (Exception)
            {
                text = "";
                return false;
            }
        }

        /// <summary>
        /// Reads count characters, each within the read timeout; false when fewer arrive.
        /// </summary>
        public static bool ReadRawASCII(int count, ref string text)
        {
            return ReadRawAscii(count, false, ref text);
        }

        /// <summary>
        /// Reads up to maxChars characters, stopping at a carriage return or line feed (not kept).
        /// </summary>
        public static bool ReadRawAsciiUntilTerminator(int maxChars, ref string text)
        {
            return ReadRawAscii(maxChars, true, ref text);
        }

        static bool ReadRawAscii(int count, bool untilTerminator, ref string text)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                while (sb.Length < count)
                {
                    char c = (char)sp.ReadChar();
                    if (untilTerminator && (c == '\r' || c == '\n'))
                    {
                        if (sb.Length > 0) break;
                        continue;
                    }
                    sb.Append(c);
                }
                return true;
            }
            catch (Exception)
            {
                return untilTerminator && sb.Length > 0;
            }
            finally
            {
                text = sb.ToString();
            }
        }

        #endregion
    }
}
