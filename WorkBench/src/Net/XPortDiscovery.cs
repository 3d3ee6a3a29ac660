using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;

using Define.Utilities;

namespace WorkBench.Net
{
    /// <summary>
    /// Looks for XPort devices on every local IPv4 interface, one XPortInterfaceScanner each, and
    /// scans again each time a scan completes until Stop. DeviceDiscovered gives each answer's IP
    /// address and MAC, on the scanners' worker threads.
    /// </summary>
    public class XPortDiscovery
    {
        public event EventHandler<EventArgs<string, string>> DeviceDiscovered;

        private List<XPortInterfaceScanner> scanners = new List<XPortInterfaceScanner>();
        private bool running = false;

        public XPortDiscovery()
        {
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (ni.OperationalStatus == OperationalStatus.Down)
                    continue;

                foreach (UnicastIPAddressInformation address in ni.GetIPProperties().UnicastAddresses)
                {
                    if (address.Address.AddressFamily != AddressFamily.InterNetwork)
                        continue;

                    XPortInterfaceScanner scanner = new XPortInterfaceScanner(address.Address.ToString());
                    scanner.DeviceDiscovered += new EventHandler<EventArgs<string, string>>(scanner_DeviceDiscovered);
                    scanner.ScanCompleted += new EventHandler(scanner_ScanCompleted);
                    scanners.Add(scanner);
                }
            }
        }

        public void Start()
        {
            running = true;
            foreach (XPortInterfaceScanner scanner in scanners)
                scanner.Start();
        }

        /// <summary>
        /// Scans under way finish, and what they find is no longer reported.
        /// </summary>
        public void Stop()
        {
            running = false;
        }

        private void scanner_DeviceDiscovered(object sender, EventArgs<string, string> e)
        {
            if (running && DeviceDiscovered != null)
                DeviceDiscovered(this, e);
        }

        private void scanner_ScanCompleted(object sender, EventArgs e)
        {
            if (running)
                ((XPortInterfaceScanner)sender).Start();
        }
    }
}
