// Stand-in for a field device (Zen logger / RTU) reached over Modbus TCP: not part of WorkBench.
// It serves a bank of 65536 holding registers on 127.0.0.1 at the given port, seeded from a text file, and answers
// FC03 (read), FC06 (write single), FC16 (write multiple) and FC23 (write then read); any other function, or an address
// range past the bank, gets an exception reply. The MBAP transaction id and unit are echoed. Writes are kept while it
// runs. Start: mono ModbusDevice.exe PORT [SEEDFILE]
// Seed file: one register a line, "address value" (decimal; more values fill the registers after it), or
// "address "text"" (two characters a register, the first in the high byte); "#" starts a comment.
// Data log: each line "log yyyy-MM-dd HH:mm:ss TRIGGER VALUE..." adds the next record (position 0 first) in the layout a
// Zen logs it: trigger, day, month, year - 2000, hundredths of a second since midnight (3 bytes), then each value as a
// signed 32-bit number, most significant byte first. A read at 16552 returns the record at the read pointer (registers
// 490-491, low word first), which a FC23 request writes before it reads.
// Text registers: at addresses 16384-20478 (register numbers 16385-20479) a Zen keeps one string at each address
// (WorkBench reads 15 registers at addresses two apart), so there a write stores the registers written as that
// address's string and a read returns it padded with 0.
// Like an XPort it answers the discovery query on UDP port 30718 (00 00 00 F6) with 00 00 00 F7 and its MAC at bytes
// 24-29: 00-20-4A and the low three bytes of its serial number (registers 540-541), so stubs/arf finds it.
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
        public const int LogRecordAddress = 16552, ReadPointer = 490;
        public readonly List<ushort[]> log = new List<ushort[]>();
        TcpListener listener;
        UdpClient discovery;

        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: ModbusDevice.exe PORT [SEEDFILE...]");
                return 2;
            }
            ModbusDevice device = new ModbusDevice();
            for (int i = 1; i < args.Length; i++) device.Seed(args[i]);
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
                string value = line.Substring(space).Trim();
                if (line.StartsWith("log"))
                {
                    log.Add(LogRecord(value.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)));
                    continue;
                }
                int address = int.Parse(line.Substring(0, space));
                byte[] text;
                if (!value.StartsWith("\""))
                {
                    string[] numbers = value.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    text = new byte[numbers.Length * 2];
                    for (int i = 0; i < numbers.Length; i++)
                    {
                        ushort number = ushort.Parse(numbers[i]);
                        text[i * 2] = (byte)(number >> 8);
                        text[i * 2 + 1] = (byte)number;
                    }
                }
                else text = Encoding.ASCII.GetBytes(value.Trim('"'));
                ushort[] words = new ushort[(text.Length + 1) / 2];
                for (int i = 0; i < text.Length; i += 2)
                    words[i / 2] = (ushort)((text[i] << 8) | (i + 1 < text.Length ? text[i + 1] : 0));
                if (IsText(address)) texts[address] = words;
                else Array.Copy(words, 0, registers, address, words.Length);
            }
        }

        /// <summary>date, time, trigger and values of a "log" seed line as the record's registers.</summary>
        static ushort[] LogRecord(string[] fields)
        {
            DateTime time = DateTime.ParseExact(fields[0] + " " + fields[1], "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            int hundredths = (int)time.TimeOfDay.TotalSeconds * 100;
            List<byte> bytes = new List<byte> { byte.Parse(fields[2]), (byte)time.Day, (byte)time.Month, (byte)(time.Year - 2000),
                (byte)(hundredths >> 16), (byte)(hundredths >> 8), (byte)hundredths };
            for (int i = 3; i < fields.Length; i++)
            {
                int value = int.Parse(fields[i]);
                bytes.AddRange(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value });
            }
            if (bytes.Count % 2 != 0) bytes.Add(0);
            ushort[] words = new ushort[bytes.Count / 2];
            for (int i = 0; i < words.Length; i++)
                words[i] = (ushort)((bytes[i * 2] << 8) | bytes[i * 2 + 1]);
            return words;
        }

        /// <summary>Listens on 127.0.0.1 (port 0 takes a free one) and returns the port.</summary>
        public int Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
            try
            {
                discovery = new UdpClient();
                discovery.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                discovery.Client.Bind(new IPEndPoint(IPAddress.Any, 30718));
                new Thread(AnswerDiscovery) { IsBackground = true }.Start();
            }
            catch (SocketException) { }   // another program holds the port: not discoverable
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            listener.Stop();
            if (discovery != null) discovery.Close();
        }

        void AnswerDiscovery()
        {
            try
            {
                while (true)
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] query = discovery.Receive(ref from);
                    if (query.Length < 4 || query[3] != 0xF6) continue;
                    byte[] reply = new byte[30];
                    reply[3] = 0xF7;
                    uint serial;
                    lock (registers) serial = registers[540] | ((uint)registers[541] << 16);
                    byte[] mac = { 0x00, 0x20, 0x4A, (byte)(serial >> 16), (byte)(serial >> 8), (byte)serial };
                    Array.Copy(mac, 0, reply, 24, 6);
                    discovery.Send(reply, reply.Length, from);
                }
            }
            catch (Exception) { }   // stopped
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
            int position = registers[ReadPointer] | (registers[ReadPointer + 1] << 16);
            if (address == LogRecordAddress) text = position < log.Count ? log[position] : new ushort[0];
            else if (IsText(address) && !texts.TryGetValue(address, out text)) text = new ushort[0];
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
