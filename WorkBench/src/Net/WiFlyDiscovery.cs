using System;
using System.Net;
using System.Net.Sockets;
using System.Text;


using Define.Utilities;
using Define;


namespace WorkBench.Net
{
    /// <summary>
    /// Listens for UDP datagrams on a fixed port and raises WiFlyDiscovered once for each datagram
    /// that matches. The same module can be reported many times.
    /// </summary>
    public class WiFlyDiscovery
    {
        #region lp members

        ///<summary>Event fired when a WiFly has been discovered which provides the wifly's IP address, name and module type (EventArgs of string (ip), string (name), DeviceType)</summary>
        public event EventHandler<EventArgs<string, string, Define.ProductInfo.DeviceType>> WiFlyDiscovered;

        /// <summary>
        /// Multi-cast port (fixed)
        /// </summary>
        private const int port = 55555;

        private System.Net.Sockets.Socket udpSocket =
                new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, 
                System.Net.Sockets.SocketType.Dgram, System.Net.Sockets.ProtocolType.Udp);

        private bool running = false;

        private string[] matchStringsZen16 = { "A16", "Zen16", "Zen" };
        private string matchStringZenMini = "ZenMini";
        
        // State object for reading client data asynchronously
        private class StateObject
        {
            //Client socket
            public System.Net.Sockets.Socket workSocket = null;
            //Size of receive buffer
            public int BufferSize = 512;
            //Receive buffer
            public byte[] buffer;
            public StateObject()
            {
                buffer = new byte[BufferSize];
            }
        } 

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public WiFlyDiscovery()
        {
            try
            {
                //binds this socket to any local port
                System.Net.IPEndPoint lep = new IPEndPoint(IPAddress.Any, port);

                // Mono refuses this option; the socket is bound and listens without it.
                try { udpSocket.SetSocketOption(SocketOptionLevel.Udp, SocketOptionName.Debug, 1); }
                catch (SocketException) { }

                // ReuseAddress has to be set before Bind so that other sockets can share the port.
                udpSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
                udpSocket.Bind(lep);

                //so a copy of the datagram does not also arrive at the local unit
                udpSocket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, 0);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// start method
        /// </summary>
        public void Start()
        {
            try
            {
                // The flag is set before the first receive so the callback keeps the first
                // datagram.
                running = true;

                System.Net.IPEndPoint lep = new IPEndPoint(IPAddress.Any, port);
                System.Net.EndPoint senderRemote = lep;

                StateObject so = new StateObject();
                so.workSocket = udpSocket;
                udpSocket.BeginReceiveFrom(so.buffer, 0, so.BufferSize, 0,
                    ref senderRemote, new AsyncCallback(ReceiveCallback), so);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Stop method
        /// </summary>
        public void Stop()
        {
            // Only clears the flag. The pending receive still completes once, and after that no
            // new receive is started. The socket stays bound.
            running = false;
        }

        /// <summary>
        /// Received data callback method
        /// </summary>
        /// <param name="ar"></param>
        private void ReceiveCallback(IAsyncResult ar)
        {
            // A datagram that arrives after Stop is discarded.
            if (!running) return;
            
            System.Net.IPEndPoint lep = new IPEndPoint(IPAddress.Any, port);
            System.Net.EndPoint senderRemote = lep;

            // Retrieve the state object and the client socket 
            //from the asynchronous state object.
            StateObject so = (StateObject)ar.AsyncState;
            System.Net.Sockets.Socket s = so.workSocket;

            int read;
            try
            {
                read = s.EndReceiveFrom(ar, ref senderRemote);
            }
            catch (SocketException)
            {
                if (running)
                    s.BeginReceiveFrom(so.buffer, 0, so.BufferSize, 0,
                        ref senderRemote, new AsyncCallback(ReceiveCallback), so);
                return;
            }

            //Start listening again
            if(running)
            {
                StateObject next = new StateObject();
                next.workSocket = s;
                s.BeginReceiveFrom(next.buffer, 0, next.BufferSize, 0,
                    ref senderRemote, new AsyncCallback(ReceiveCallback), next);
            }

            
            // The whole buffer is decoded whatever the value of read, and the name below is cut at
            // the first NUL character.
            string str = ASCIIEncoding.ASCII.GetString(so.buffer);

            Define.ProductInfo.DeviceType deviceType = 0;

            string workStr = "";

            // ZenMini is tested first because it also contains "Zen", which would otherwise match
            // as ZEN16.
            if (str.Contains(matchStringZenMini))
            {
                workStr = matchStringZenMini;
                deviceType = Define.ProductInfo.DeviceType.ZEN_IOT;
            }

            foreach (string item in matchStringsZen16)
            {
                // The array order decides which token marks the start of the name: "A16", then
                // "Zen16", then "Zen".
                if (deviceType == 0)
                {
                    if (str.Contains(item))
                    {
                        workStr = item;
                        deviceType = Define.ProductInfo.DeviceType.ZEN_16;
                        break;
                    }
                }
            }

            if (workStr == "" || deviceType == 0) return;

            int ind = str.IndexOf(workStr);

            // The name starts one character after the matched token, which skips a single
            // separator. For example, "ZenMini,Lab1" followed by a NUL gives "Lab1".
            string name = str.Substring(ind + workStr.Length + 1);
            int ind2 = name.IndexOf('\0');
            if (ind2 != -1)
                name = name.Substring(0, ind2);

            // EndReceiveFrom filled senderRemote with the sender's address, and that address is
            // reported as the module IP.
            System.Net.IPEndPoint reSender = (System.Net.IPEndPoint)senderRemote;

            if (WiFlyDiscovered != null)
                WiFlyDiscovered(this, new Define.Utilities.EventArgs<string, string, Define.ProductInfo.DeviceType>(reSender.Address.ToString(), name, deviceType));
        }
    }
}
