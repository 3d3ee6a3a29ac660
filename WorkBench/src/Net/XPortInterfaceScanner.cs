using System;
using System.Net.Sockets;
using System.IO;
using System.Diagnostics;
using System.Configuration;

namespace WorkBench.Net
{
    /// <summary>
    /// Runs one background scan per Start call and raises DeviceDiscovered once for each IP line
    /// read from the helper's output, then ScanCompleted.
    /// </summary>
    public class XPortInterfaceScanner
    {
        public event EventHandler<Define.Utilities.EventArgs<string, string>> DeviceDiscovered;
        public event EventHandler ScanCompleted;
        public String ipArgument;

        private System.ComponentModel.BackgroundWorker bgw;
        private bool running = false;

        public XPortInterfaceScanner(String ipArgument)
        {
            bgw = new System.ComponentModel.BackgroundWorker();
            this.ipArgument = ipArgument;
            bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(bgw_DoWork);
            bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bgw_RunWorkerCompleted);
        }
        public void Start()
        {
            // A Start call while a scan is still running is ignored; running is only cleared in
            // the completion handler, so a new scan can begin only after ScanCompleted.
            if (running == false)
            {
                running = true;
                bgw.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Runs on the worker thread, so DeviceDiscovered handlers are invoked off the UI thread.
        /// </summary>
        private void bgw_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.CreateNoWindow = true;
            startInfo.UseShellExecute = false;
            // The setting ArfPath points at the tool; {AppDir} stands for the program's folder.
            startInfo.FileName = (ConfigurationManager.AppSettings["ArfPath"] ?? "arf.exe").Replace("{AppDir}", AppDomain.CurrentDomain.BaseDirectory);
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            // ipArgument is passed to the helper unchanged as its command line.
            startInfo.Arguments = ipArgument;
            startInfo.RedirectStandardOutput = true;

            try
            {
                // Try to start the ARF
                using (Process arfexeProcess = System.Diagnostics.Process.Start(startInfo))
                {
                    StreamReader reader = arfexeProcess.StandardOutput;
                    // mac persists across lines, so an IP line is paired with the most recent MAC
                    // line; an IP read before any MAC line is reported with an empty MAC.
                    string mac = "";
                    string line;

                    // Look and wait for the relevant text to appear from the ARF
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Reset on every line so that only a line containing "IP" raises an event.
                        string ip = "";
                        // The following relies on the MAC address being transmitted before the IP address. 
                        // Parsing on the return of both pieces of information should work. 
                        if (line.IndexOf("MAC") != -1)
                            mac = line.Substring(3, line.Length - 3).ToUpper();
                        // A line containing both "MAC" and "IP" also yields an ip value taken from
                        // its third character onward.
                        if (line.IndexOf("IP") != -1)
                            ip = line.Substring(2, line.Length - 2);

                        if ( ip != "" )
                        {
                            // If parsing is giving a valid IP address, then this is a valid XPort device
                            if (DeviceDiscovered != null)
                            {
                                DeviceDiscovered(this, new Define.Utilities.EventArgs<string, string>(ip, mac));
                            }
                        }
                    }
                    // Close the output after use
                    reader.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs after DoWork returns, including after a failed start, so ScanCompleted is raised
        /// even when nothing was found.
        /// </summary>
        private void bgw_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            running = false;
            if (ScanCompleted != null)
                ScanCompleted(this, EventArgs.Empty);
        }
    }

}
