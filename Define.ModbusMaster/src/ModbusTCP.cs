using System;
using System.Net.Sockets;
using System.Threading;

namespace Define.ModbusMaster
{
    /// <summary>
    /// Modbus TCP master on one socket. Each request carries transactionIndex as its MBAP transaction id; the reply
    /// comes back through OnResponseData (data bytes) or OnException (exception code) with that id. Exception 254
    /// means the connection was lost. With isSync the reply is read on the caller's thread before the request returns.
    /// </summary>
    public class ModbusTCP : IDisposable
    {
        public delegate void ResponseData(int ID, byte function, byte[] values);
        public event ResponseData OnResponseData;

        public delegate void ExceptionData(int ID, byte function, byte exception);
        public event ExceptionData OnException;

        public const byte excExceptionConnectionLost = 254;

        public ushort transactionIndex = 0;

        public Socket tcpAsyClient;

        /// <summary>The last reply frame as received, MBAP header included.</summary>
        public byte[] lastReceivedBuffer;

        /// <summary>The last reply's data: for FC03/FC23 the bytes after the byte count, for a write the address and value/count.</summary>
        public byte[] lastReceivedData;

        bool isSync;
        volatile bool disposed = false;

        public ModbusTCP(string ip, int port) : this(ip, port, false)
        {
        }

        /// <summary>
        /// Connects at once, waiting at most TcpRtuWrap.timeout; throws when the device cannot be reached.
        /// </summary>
        public ModbusTCP(string ip, int port, bool isSync)
        {
            this.isSync = isSync;
            tcpAsyClient = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            IAsyncResult ar = tcpAsyClient.BeginConnect(ip, port, null, null);
            if (!ar.AsyncWaitHandle.WaitOne(TcpRtuWrap.timeout))
            {
                tcpAsyClient.Close();
                throw new TimeoutException("No connection to " + ip + ":" + port);
            }
            tcpAsyClient.EndConnect(ar);
            tcpAsyClient.NoDelay = true;

            if (isSync)
            {
                tcpAsyClient.ReceiveTimeout = TcpRtuWrap.timeout;
            }
            else
            {
                Thread receiver = new Thread(ReceiveLoop);
                receiver.IsBackground = true;
                receiver.Start();
            }
        }

        #region Requests

        public void ReadHoldingRegister(byte unit, int startAdd, byte count)
        {
            Send(unit, new byte[] { 3, (byte)(startAdd >> 8), (byte)startAdd, 0, count });
        }

        public void WriteSingleRegister(byte unit, int startAdd, byte[] values)
        {
            Send(unit, new byte[] { 6, (byte)(startAdd >> 8), (byte)startAdd, values[0], values[1] });
        }

        public void WriteMultipleRegister(byte unit, int startAdd, int count, byte[] values)
        {
            byte[] pdu = new byte[6 + count * 2];
            pdu[0] = 16;
            pdu[1] = (byte)(startAdd >> 8); pdu[2] = (byte)startAdd;
            pdu[3] = (byte)(count >> 8); pdu[4] = (byte)count;
            pdu[5] = (byte)(count * 2);
            Array.Copy(values, 0, pdu, 6, Math.Min(values.Length, count * 2));
            Send(unit, pdu);
        }

        /// <summary>
        /// FC23: writes writeCount registers at writeAdd, then reads readCount registers at readAdd.
        /// </summary>
        public void ReadWriteCombo(byte unit, int readAdd, int readCount, int writeAdd, int writeCount, byte[] values)
        {
            byte[] pdu = new byte[10 + writeCount * 2];
            pdu[0] = 23;
            pdu[1] = (byte)(readAdd >> 8); pdu[2] = (byte)readAdd;
            pdu[3] = (byte)(readCount >> 8); pdu[4] = (byte)readCount;
            pdu[5] = (byte)(writeAdd >> 8); pdu[6] = (byte)writeAdd;
            pdu[7] = (byte)(writeCount >> 8); pdu[8] = (byte)writeCount;
            pdu[9] = (byte)(writeCount * 2);
            Array.Copy(values, 0, pdu, 10, Math.Min(values.Length, writeCount * 2));
            Send(unit, pdu);
        }

        #endregion

        /// <summary>
        /// Puts the MBAP header (transaction id, protocol 0, length, unit) before the PDU and sends it. A failed send is
        /// reported as exception 254.
        /// </summary>
        void Send(byte unit, byte[] pdu)
        {
            ushort id = transactionIndex;
            byte[] frame = new byte[7 + pdu.Length];
            frame[0] = (byte)(id >> 8); frame[1] = (byte)id;
            frame[4] = (byte)((pdu.Length + 1) >> 8); frame[5] = (byte)(pdu.Length + 1);
            frame[6] = unit;
            Array.Copy(pdu, 0, frame, 7, pdu.Length);
            try
            {
                tcpAsyClient.Send(frame);
                if (isSync) ReceiveFrame();
            }
            catch (Exception)
            {
                ConnectionLost(id, pdu[0]);
            }
        }

        void ReceiveLoop()
        {
            try
            {
                while (!disposed) ReceiveFrame();
            }
            catch (Exception)
            {
                ConnectionLost(transactionIndex, 0);
            }
        }

        /// <summary>
        /// Reads one reply (header, then the length it gives) and hands it on.
        /// </summary>
        void ReceiveFrame()
        {
            byte[] header = new byte[7];
            ReadExactly(header, 0, 7);
            int len = (header[4] << 8) | header[5];
            byte[] frame = new byte[6 + len];
            Array.Copy(header, frame, 7);
            ReadExactly(frame, 7, len - 1);

            int id = (frame[0] << 8) | frame[1];
            byte function = frame[7];
            lastReceivedBuffer = frame;

            if ((function & 0x80) != 0)
            {
                if (OnException != null) OnException(id, (byte)(function & 0x7F), frame.Length > 8 ? frame[8] : (byte)0);
                return;
            }

            // FC03 and FC23 give a byte count and the data; writes echo address and value/count.
            int start = (function == 3 || function == 23) ? 9 : 8;
            byte[] data = new byte[Math.Max(0, frame.Length - start)];
            Array.Copy(frame, start, data, 0, data.Length);
            lastReceivedData = data;
            if (OnResponseData != null) OnResponseData(id, function, data);
        }

        void ReadExactly(byte[] buffer, int offset, int count)
        {
            while (count > 0)
            {
                int n = tcpAsyClient.Receive(buffer, offset, count, SocketFlags.None);
                if (n == 0) throw new SocketException((int)SocketError.ConnectionReset);
                offset += n;
                count -= n;
            }
        }

        void ConnectionLost(int id, byte function)
        {
            if (!disposed && OnException != null) OnException(id, function, excExceptionConnectionLost);
        }

        public void Dispose()
        {
            disposed = true;
            if (tcpAsyClient != null)
            {
                try { tcpAsyClient.Shutdown(SocketShutdown.Both); }
                catch (Exception) { }
                tcpAsyClient.Close();
            }
        }
    }
}
