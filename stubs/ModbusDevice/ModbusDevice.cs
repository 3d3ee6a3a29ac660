// Stand-in for a field device (Zen logger / RTU) reached over Modbus TCP: not part of WorkBench.
// It serves a bank of 65536 holding registers on 127.0.0.1 at the given port, seeded from a text file, and answers
// FC03 (read), FC06 (write single), FC16 (write multiple) and FC23 (write then read); any other function, or an address
// range past the bank, gets an exception reply. The MBAP transaction id and unit are echoed. Writes are kept while it
// runs. Start: mono ModbusDevice.exe PORT [SEEDFILE]
// Seed file: one register a line, "address value" (decimal), or "address "text"" (two characters a register, the first
// in the high byte); "#" starts a comment.
// Text registers: at addresses 16384-20478 (register numbers 16385-20479) a Zen keeps one string at each address
// (WorkBench reads 15 registers at addresses two apart), so there a write stores the registers written as that
// address's string and a read returns it padded with 0.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs
{
    public class ModbusDevice
    {
        public readonly ushort[] registers = new ushort[65536];
        public const int TextStart = 16384, TextEnd = 20478;
        public readonly Dictionary<int, ushort[]> texts = new Dictionary<int, ushort[]>();
        TcpListener listener;

        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: ModbusDevice.exe PORT [SEEDFILE]");
                return 2;
            }
            ModbusDevice device = new ModbusDevice();
            if (args.Length > 1) device.Seed(args[1]);
            int port = device.Start(int.Parse(args[0]));
            Console.WriteLine("ModbusDevice listening on 127.0.0.1:" + port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        public void Seed(string file)
        {
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Split('#')[0].Trim();
                if (line == "") continue;
                int space = line.IndexOfAny(new[] { ' ', '\t' });
                int address = int.Parse(line.Substring(0, space));
                string value = line.Substring(space).Trim();
                if (!value.StartsWith("\""))
                {
                    registers[address] = ushort.Parse(value);
                    continue;
                }
                byte[] text = Encoding.ASCII.GetBytes(value.Trim('"'));
                ushort[] words = new ushort[(text.Length + 1) / 2];
                for (int i = 0; i < text.Length; i += 2)
                    words[i / 2] = (ushort)((text[i] << 8) | (i + 1 < text.Length ? text[i + 1] : 0));
                if (IsText(address)) texts[address] = words;
                else Array.Copy(words, 0, registers, address, words.Length);
            }
        }

        /// <summary>Listens on 127.0.0.1 (port 0 takes a free one) and returns the port.</summary>
        public int Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            listener.Stop();
        }

        void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { }   // the listener was stopped
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                byte[] header = new byte[7];
                while (ReadExactly(stream, header, 7))
                {
                    byte[] pdu = new byte[((header[4] << 8) | header[5]) - 1];
                    if (!ReadExactly(stream, pdu, pdu.Length)) return;
                    byte[] reply;
                    lock (registers) reply = Answer(pdu);
                    byte[] frame = new byte[7 + reply.Length];
                    Array.Copy(header, frame, 7);   // transaction id, protocol and unit echoed
                    frame[4] = (byte)((reply.Length + 1) >> 8);
                    frame[5] = (byte)(reply.Length + 1);
                    Array.Copy(reply, 0, frame, 7, reply.Length);
                    stream.Write(frame, 0, frame.Length);
                }
            }
        }

        static bool ReadExactly(Stream stream, byte[] buffer, int count)
        {
            for (int got = 0, n; got < count; got += n)
                if ((n = stream.Read(buffer, got, count - got)) <= 0) return false;
            return true;
        }

        static int Word(byte[] pdu, int at)
        {
            return (pdu[at] << 8) | pdu[at + 1];
        }

        /// <summary>The reply PDU: the data, the echo of a write, or function | 0x80 and an exception code.</summary>
        byte[] Answer(byte[] pdu)
        {
            byte function = pdu[0];
            try
            {
                switch (function)
                {
                    case 3:
                        return ReadReply(function, Word(pdu, 1), Word(pdu, 3));
                    case 6:
                        Write(Word(pdu, 1), 1, pdu, 3);
                        return (byte[])pdu.Clone();
                    case 16:
                        Write(Word(pdu, 1), Word(pdu, 3), pdu, 6);
                        return new byte[] { function, pdu[1], pdu[2], pdu[3], pdu[4] };
                    case 23:
                        int readAdd = Word(pdu, 1), readCount = Word(pdu, 3);
                        CheckRange(readAdd, readCount, 125);
                        Write(Word(pdu, 5), Word(pdu, 7), pdu, 10);
                        return ReadReply(function, readAdd, readCount);
                    default:
                        return new byte[] { (byte)(function | 0x80), 1 };   // illegal function
                }
            }
            catch (Exception)
            {
                return new byte[] { (byte)(function | 0x80), 2 };   // illegal data address
            }
        }

        static bool IsText(int address)
        {
            return address >= TextStart && address <= TextEnd;
        }

        static void CheckRange(int address, int count, int max)
        {
            if (count < 1 || count > max || address + count > 65536) throw new ArgumentOutOfRangeException();
        }

        byte[] ReadReply(byte function, int address, int count)
        {
            CheckRange(address, count, 125);
            byte[] reply = new byte[2 + count * 2];
            reply[0] = function;
            reply[1] = (byte)(count * 2);
            ushort[] text = null;
            if (IsText(address) && !texts.TryGetValue(address, out text)) text = new ushort[0];
            for (int i = 0; i < count; i++)
            {
                ushort value = text == null ? registers[address + i] : (i < text.Length ? text[i] : (ushort)0);
                reply[2 + i * 2] = (byte)(value >> 8);
                reply[3 + i * 2] = (byte)value;
            }
            return reply;
        }

        void Write(int address, int count, byte[] pdu, int at)
        {
            CheckRange(address, count, 123);
            if (pdu.Length < at + count * 2) throw new ArgumentException();
            ushort[] words = new ushort[count];
            for (int i = 0; i < count; i++)
                words[i] = (ushort)Word(pdu, at + i * 2);
            if (IsText(address)) texts[address] = words;
            else Array.Copy(words, 0, registers, address, count);
        }
    }
}
