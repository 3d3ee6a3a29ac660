/*
 * Runs in one of two modes, chosen by constructor. The parameterless constructor starts a
 * BackgroundWorker. It pings hosts to see whether the PC is online, downloads updates.xml from
 * updateSite, and reads the latest version, file names and feature list for the product matching
 * Statix.oemComp and Statix.softwareType. The five-argument constructor downloads the update
 * utility and then, only if that file's size matches the reported total, the MSI into the temp
 * directory. A timer cancels a download that stops reporting progress. The outcome is reported
 * through DialogResult, and in check mode also through the Completed event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Net;
using Define.Utilities;
using System.Net.NetworkInformation;
using System.Xml;
using System.IO;
using System.Reflection;
using System.Configuration;

namespace WorkBench
{
    public partial class UpdatesCheck : Form
    {
        private EventHandler completedHandler;
        /// <summary>
        /// Add and remove update the delegate without a lock: each reads the current delegate,
        /// builds the combined or reduced one, and stores it only if no other thread changed the
        /// field meanwhile, retrying otherwise.
        /// </summary>
        public event EventHandler Completed
        {
            add
            {
                EventHandler i = completedHandler, handler;
                do
                    handler = i;
                while ((i = Interlocked.CompareExchange(ref completedHandler, handler + value, handler)) != handler);
            }
            remove
            {
                EventHandler i = completedHandler, handler;
                do
                    handler = i;
                while ((i = Interlocked.CompareExchange(ref completedHandler, handler - value, handler)) != handler);
            }
        }

        private WebClient wcMSI;
        private WebClient wcUpdater;
        private Uri g_uriMSI;

        private BackgroundWorker bwUpdatesCheck = new BackgroundWorker();
        /// <summary>
        /// Set only when a matching product node is found, so a successful check with no match
        /// leaves it false.
        /// </summary>
        public bool productFound = false;
        public Version gCurrentVersion = null;
        public Version gLatestVersion = null;
        public string fileName = "";
        public string updaterName = "";
        public List<string> stlistFeatures = new List<string>();
        public string errMessage = "";
        public bool success = true;
        private bool userCancelled = false;
        private string gTempDir = "";
        /// <summary>
        /// Starts true so the first timer tick only clears it instead of cancelling a download that
        /// has not reported yet; every progress event sets it back to true.
        /// </summary>
        private bool dataReceived = true;
        public bool timedOut = false;
        /// <summary>
        /// Holds -1 until the first progress event, which stores the total size the server reports;
        /// the completed handler compares the file on disk with it.
        /// </summary>
        public long msi_dlSize = -1;
        public long updater_dlSize = -1;

        /// <summary>
        /// The update site and the hosts pinged to tell whether the PC is online come from the
        /// appSettings "UpdateSite" and "UpdatePingHosts" (comma separated) when they are given.
        /// </summary>
        public static string updateSite = ConfigurationManager.AppSettings["UpdateSite"] ?? "https://updates.example/config-data/updates/";
        /// <summary>
        /// Split does not trim, so spaces around the commas become part of the host names.
        /// </summary>
        private static string[] pingHosts = (ConfigurationManager.AppSettings["UpdatePingHosts"] ?? "www.google.com,www.yahoo.com,www.msn.com").Split(',');

        public UpdatesCheck()
        {
            InitializeComponent();
            AssemblyName executingAssemblyName = Assembly.GetExecutingAssembly().GetName();
            // The running assembly's version is the current version that callers can compare with
            // gLatestVersion.
            gCurrentVersion = executingAssemblyName.Version;

            bwUpdatesCheck.DoWork += new DoWorkEventHandler(bwUpdatesCheck_DoWork);
            bwUpdatesCheck.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwUpdatesCheck_RunWorkerCompleted);

            //Specify some additional properties, to allow background worker to report progress and support cancellation
            bwUpdatesCheck.WorkerReportsProgress = true;
            bwUpdatesCheck.ProgressChanged += new ProgressChangedEventHandler(bwUpdatesCheck_ProgressChanged);
            bwUpdatesCheck.WorkerSupportsCancellation = true;

            // Starting here means the check begins as soon as the form is constructed, before it
            // is shown.
            bwUpdatesCheck.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the worker thread and passes its result through the public fields (success,
        /// errMessage, productFound, gLatestVersion and the rest) rather than e.Result, so readers
        /// must wait until Completed or the dialog result.
        /// </summary>
        private void bwUpdatesCheck_DoWork(object sender, DoWorkEventArgs e)
        {
            bwUpdatesCheck.ReportProgress(30);

            WebClient wcClient = new WebClient();
            bwUpdatesCheck.ReportProgress(50);

            string[] sites = pingHosts;
            bool isOnline = false;
            try
            {
                using (Ping ping = new Ping())
                {
                    foreach (String site in sites)
                    {
                        // Each host gets a 300 ms timeout, so with the default three hosts an
                        // offline PC waits about 0.9 s before giving up.
                        PingReply reply = ping.Send(site, 300);
                        if (reply.Status == IPStatus.Success)
                        {
                            isOnline = true; //if we get only one response, we're online
                            break;
                        }
                    }
                }
                bwUpdatesCheck.ReportProgress(90);
            }
            catch(Exception ex)
            {
                // Any ping exception is treated as no connection, and setting e.Cancel skips the
                // download below.
                errMessage = "Failed to establish internet connection";
                success = false;
                e.Cancel = true;
            }

            // An offline PC leaves success true and productFound false, so the dialog result is
            // then Yes with no product data.
            if (isOnline && !e.Cancel && !bwUpdatesCheck.CancellationPending)
            {
                string updatesXml = "";
                try
                {
                    byte[] updatesXmlBytes = wcClient.DownloadData(updateSite + "updates.xml");
                    bwUpdatesCheck.ReportProgress(100);

                    updatesXml = Encoding.ASCII.GetString(updatesXmlBytes);


                    XmlDocument xmlDocVersions = new XmlDocument();
                    xmlDocVersions.LoadXml(updatesXml);

                    //NOTE: it is assumed that there will always be [u][Updates] token in the current xml
                    XmlNodeList ReleaseSets = xmlDocVersions.SelectNodes("Updates");
                    
                    foreach (XmlNode xNodeReleaseSet in ReleaseSets)
                    {
                        XmlNodeList releaseNodes = xNodeReleaseSet.SelectNodes("Release");
                        if (releaseNodes.Count > 0)
                        {
                            // Only the first Release element is searched; later ones are ignored.
                            foreach (XmlNode xnOEM in releaseNodes[0].ChildNodes)
                            {
                                // Element names are matched case-insensitively against the enum
                                // text, so an element written in any letter case matches the same
                                // value.
                                if (xnOEM.Name.ToLower() == Statix.oemComp.ToString().ToLower())
                                {
                                    foreach (XmlNode xnNODEOEMType in xnOEM.ChildNodes)
                                    {
                                        if (xnNODEOEMType.Name.ToLower() == Statix.softwareType.ToString().ToLower())
                                        {
                                            // A missing Version, Name or Updater child gives null
                                            // here and throws, as does malformed version text; the
                                            // catch below then reports failure.
                                            gLatestVersion = new Version(xnNODEOEMType["Version"].InnerText);
                                            fileName = xnNODEOEMType["Name"].InnerText;
                                            updaterName = xnNODEOEMType["Updater"].InnerText;
                                            XmlNodeList xnFeatureSet = xnNODEOEMType.SelectNodes("Feature");
                                            // Cleared per match, so if several type elements
                                            // match, the features and fields of the last one win.
                                            stlistFeatures.Clear();
                                            foreach (XmlNode xNodeFeature in xnFeatureSet)
                                                stlistFeatures.Add(xNodeFeature.InnerText);

                                            productFound = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch(Exception ex)
                {
                    errMessage = "Failed to establish internet connection";
                    success = false;
                    e.Cancel = true;
                }

                bwUpdatesCheck.ReportProgress(100);
            }
        }
        private void bwUpdatesCheck_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage <= 10 || e.ProgressPercentage >= 0)
            {
                // The worker reports only fixed steps (30, 50, 90, 100), so the bar jumps rather
                // than moving smoothly.
                progressBar1.Value = e.ProgressPercentage;
                Helper.InvalidateAndRefreshControl(progressBar1);
            }
        }
        /// <summary>
        /// Runs back on the UI thread. User cancellation outranks the success flag, so a cancelled
        /// check reports Cancel even if it finished. When the form is shown with ShowDialog,
        /// setting DialogResult closes it; nothing here calls Close.
        /// </summary>
        private void bwUpdatesCheck_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (userCancelled)
            {
                DialogResult = DialogResult.Cancel;
            }
            else if (success)
            {
                DialogResult = DialogResult.Yes;
            }
            else
            {
                DialogResult = DialogResult.No;
            }
            
            // Completed fires after DialogResult is set, so handlers can read it together with the
            // result fields.
            if(completedHandler!=null)
                completedHandler(this, EventArgs.Empty);

        }

        //updates

        public UpdatesCheck(Uri uriUpdater, Uri uriMSI, Version latestVersion, string workingDir, string tempDir)
        {
            // Only the update utility download starts here; the MSI download is chained from its
            // completion handler so the two never run at once.
            InitializeComponent();
            g_uriMSI = uriMSI;
            gTempDir = tempDir;
            gLatestVersion = latestVersion;

            this.Text = "Downloading Update Utility";

            wcUpdater = new WebClient();
            wcUpdater.DownloadFileCompleted += new AsyncCompletedEventHandler(wcUpdater_DownloadFileCompleted);
            wcUpdater.DownloadProgressChanged += new DownloadProgressChangedEventHandler(wcUpdater_DownloadProgressChanged);
            // The utility is saved as "Update Utility.exe" directly under tempDir; the completion
            // handler checks that same path.
            wcUpdater.DownloadFileAsync(uriUpdater, tempDir + @"\Update Utility.exe");

            // Arms the stall watchdog; see timerTimeout_Tick.
            timerTimeout.Enabled = true;
            timerTimeout.Start();
        }

        void wcUpdater_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Marks activity for the watchdog before any other work, so every progress event
            // counts as progress.
            dataReceived = true;

            if (e.ProgressPercentage <= 10 || e.ProgressPercentage >= 0)
            {
                if (updater_dlSize == -1)
                {
                    updater_dlSize = e.TotalBytesToReceive;
                }

                long bytesReceived = e.BytesReceived;
                long totalbytes = e.TotalBytesToReceive;
                // Sizes use decimal megabytes: 2,500,000 bytes of 10,000,000 gives "2.50/10.00MB".
                decimal bytesMB = ((decimal)bytesReceived) / 1000000;
                decimal totalMB = ((decimal)totalbytes) / 1000000;
                string bytesMBString = bytesMB.ToString("0.00");
                string totalMBString = totalMB.ToString("0.00");
                this.Text = "Downloading Update Utility - " + bytesMBString + "/" + totalMBString + "MB (" + e.ProgressPercentage.ToString() + "%)";
                progressBar1.Value = e.ProgressPercentage;
                Helper.InvalidateAndRefreshControl(progressBar1);
            }
        }

        void wcUpdater_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The watchdog is stopped first so it cannot cancel the client while the outcome is
            // being handled.
            timerTimeout.Stop();
            timerTimeout.Enabled = false;

            // Results map as follows: user cancel gives Cancel, a cancel without the user flag
            // (the watchdog) gives Abort, a transfer error gives Retry, and a missing or wrongly
            // sized file gives No.
            if (userCancelled)
            {
                //updated cancelled our operation
                DialogResult = DialogResult.Cancel;
                this.Close();
            }
            else if (e.Cancelled)
            {
                //internal timeout
                DialogResult = DialogResult.Abort;
                this.Close();
            }
            else if (e.Error != null)
            {
                //some network error?
                DialogResult = DialogResult.Retry;
                this.Close();
            }
            else
            {
                if (File.Exists(gTempDir + @"\Update Utility.exe"))
                {
                    FileInfo fi = new FileInfo(gTempDir + @"\Update Utility.exe");
                    // The file must be exactly the size first reported by the server; a shorter
                    // file means a truncated transfer and ends with No without fetching the MSI.
                    if (fi.Length == updater_dlSize)
                    {
                        // Resets and repaints the bar and caption before the second download so
                        // the user sees the switch at once.
                        progressBar1.Value = 0;
                        this.Text = "Downloading version " + gLatestVersion;
                        progressBar1.Invalidate();
                        progressBar1.Refresh();
                        this.Invalidate();
                        this.Refresh();

                        wcMSI = new WebClient();
                        wcMSI.DownloadFileCompleted += new AsyncCompletedEventHandler(wcMSI_DownloadFileCompleted);
                        wcMSI.DownloadProgressChanged += new DownloadProgressChangedEventHandler(wcMSI_DownloadProgressChanged);
                        wcMSI.DownloadFileAsync(g_uriMSI, gTempDir + @"\update.msi");

                        // Rearms the watchdog for the MSI transfer.
                        timerTimeout.Enabled = true;
                        timerTimeout.Start();
                    }
                    else
                    {
                        DialogResult = DialogResult.No;
                        this.Close();
                    }
                }
                else
                {
                    DialogResult = DialogResult.No;
                    this.Close();
                }
            }
        }

        void wcMSI_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            dataReceived = true;

            // Same as the utility handler, but it tracks msi_dlSize and shows the target version
            // in the caption.
            if (e.ProgressPercentage <= 10 || e.ProgressPercentage >= 0)
            {
                if (msi_dlSize == -1)
                {
                    msi_dlSize = e.TotalBytesToReceive;
                }

                long bytesReceived = e.BytesReceived;
                long totalbytes = e.TotalBytesToReceive;
                decimal bytesMB = ((decimal)bytesReceived) / 1000000;
                decimal totalMB = ((decimal)totalbytes) / 1000000;
                string bytesMBString = bytesMB.ToString("0.00");
                string totalMBString = totalMB.ToString("0.00");
                this.Text = "Downloading Version " + gLatestVersion + " - " + bytesMBString + "/" + totalMBString + "MB (" + e.ProgressPercentage.ToString() + "%)";
                progressBar1.Value = e.ProgressPercentage;
                Helper.InvalidateAndRefreshControl(progressBar1);
            }
        }

        void wcMSI_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            timerTimeout.Stop();
            timerTimeout.Enabled = false;

            if (userCancelled)
            {
                //updated cancelled our operation
                DialogResult = DialogResult.Cancel;
                this.Close();
            }
            else if (e.Cancelled)
            {
                //internal timeout
                DialogResult = DialogResult.Abort;
                this.Close();
            }
            else if (e.Error != null)
            {
                //some network error?
                DialogResult = DialogResult.Retry;
                this.Close();
            }
            else
            {
                if (File.Exists(gTempDir + @"\update.msi"))
                {
                    FileInfo fi = new FileInfo(gTempDir + @"\update.msi");
                    // Yes is returned only when update.msi exists and matches the first reported
                    // total; unlike the utility step, nothing follows, and the form closes in
                    // every case.
                    if (fi.Length == msi_dlSize)
                        DialogResult = DialogResult.Yes;
                    else
                        DialogResult = DialogResult.No;
                }
                else
                    DialogResult = DialogResult.No;
                this.Close();
            }
        }

        /// <summary>
        /// The worker is checked first, then the utility client, then the MSI client. Setting
        /// userCancelled makes whichever completion handler runs next report Cancel. For the
        /// worker, CancelAsync only sets CancellationPending, which DoWork checks once before the
        /// XML download.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (bwUpdatesCheck.IsBusy)
            {
                bwUpdatesCheck.CancelAsync();
                userCancelled = true;
            }
            else if (wcUpdater.IsBusy)
            {
                wcUpdater.CancelAsync();
                userCancelled = true;
            }
            else if (wcMSI.IsBusy)
            {
                wcMSI.CancelAsync();
                userCancelled = true;
            }

        }

        private void UpdatesCheck_Shown(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Works as a stall detector: each tick clears dataReceived and progress events set it
        /// again. A download is cancelled only when a whole timer interval passes with no progress
        /// event, and its completion handler then reports Abort.
        /// </summary>
        private void timerTimeout_Tick(object sender, EventArgs e)
        {
            if (dataReceived == false)
            {
                timerTimeout.Stop();
                timerTimeout.Enabled = false;

                // The MSI client is tried first because it only exists once the utility download
                // has finished.
                if (wcMSI != null && wcMSI.IsBusy)
                    wcMSI.CancelAsync();
                else if (wcUpdater != null && wcUpdater.IsBusy)
                    wcUpdater.CancelAsync();
            }
            else
                dataReceived = false;
        }


    }
}
