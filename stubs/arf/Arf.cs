// Stand-in for arf.exe, the outside tool WorkBench's XPortInterfaceScanner runs to find XPort devices: not part of
// WorkBench. Usage: arf.exe LOCAL_IPV4. It broadcasts the XPort discovery query (UDP port 30718, 00 00 00 F6) from
// that interface to the interface's broadcast address, collects the replies (00 00 00 F7, the device's MAC at bytes
// 24-29) for two seconds and prints each device found as two lines, "MAC" and the MAC in hex, then "IP" and the
// address the reply came from. The device stand-in (stubs/ModbusDevice) answers the query like an XPort.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Stubs
{
    public static class Arf
    {
        const int discoveryPort = 30718;

        public static int Main(string[] args)
        {
            IPAddress local;
            if (args.Length < 1 || !IPAddress.TryParse(args[0], out local))
            {
                Console.Error.WriteLine("usage: arf.exe LOCAL_IPV4");
                return 2;
            }

            using (UdpClient udp = new UdpClient(new IPEndPoint(local, 0)))
            {
                udp.EnableBroadcast = true;
                byte[] query = { 0, 0, 0, 0xF6 };
                udp.Send(query, query.Length, new IPEndPoint(Broadcast(local), discoveryPort));

                HashSet<string> found = new HashSet<string>();
                DateTime end = DateTime.Now.AddSeconds(2);
                while (DateTime.Now < end)
                {
                    udp.Client.ReceiveTimeout = Math.Max(1, (int)(end - DateTime.Now).TotalMilliseconds);
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] reply;
                    try { reply = udp.Receive(ref from); }
                    catch (SocketException) { break; }
                    if (reply.Length < 30 || reply[3] != 0xF7 || !found.Add(from.Address.ToString()))
                        continue;
                    Console.WriteLine("MAC" + BitConverter.ToString(reply, 24, 6).Replace("-", ""));
                    Console.WriteLine("IP" + from.Address);
                }
            }
            return 0;
        }

        /// <summary>
        /// The broadcast address of the interface holding the address (its own network's for
        /// loopback).
        /// </summary>
        static IPAddress Broadcast(IPAddress local)
        {
            UnicastIPAddressInformation info = NetworkInterface.GetAllNetworkInterfaces()
                .SelectMany(ni => ni.GetIPProperties().UnicastAddresses)
                .FirstOrDefault(ua => ua.Address.Equals(local));
            byte[] address = local.GetAddressBytes();
            byte[] mask = (info != null && info.IPv4Mask != null) ? info.IPv4Mask.GetAddressBytes() : new byte[] { 255, 0, 0, 0 };
            for (int i = 0; i < 4; i++)
                address[i] |= (byte)~mask[i];
            return new IPAddress(address);
        }
    }
}
