/*
 * Runs one device connect, read or write task behind a small status window, doing the device I/O
 * on background workers so the form stays responsive. Showing the form starts a one-shot timer
 * whose tick picks a path from the ConTask: writes, full reads and model-code stamping go straight
 * to the general worker, the toolbox read first scans CP210x serial ports, and other tasks first
 * open a connection, probing serial baud rates one worker run at a time. Each worker's completion
 * handler either chains to the next worker or closes the form. The outcome is left in the public
 * success and err fields, and the discovered device in Statix.device.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Define.ProductInfo;
using Define.ModbusMaster;
using Define.Utilities;
using WorkBench.DataClasses;
using WorkBench.RegMaps;


namespace WorkBench
{
    public class ReadWriteStatus : Form
    {
        #region Properties
        /// <summary>
        /// Base names of PNG files that InitGen loads from Statix.filePath_Gen for the title image;
        /// the reading image is used only for WORKBENCH_FULL_READ, the connecting image for every
        /// other non-write task.
        /// </summary>
        private const string imgConnecting = "title_Connecting";
        private const string imgReading = "title_Reading";

        /// <summary>
        /// One-shot 50 ms timer started when the form is shown; its tick launches the task after
        /// the form has appeared.
        /// </summary>
        private Timer timerConnect;
        private PictureBox pictureBox1;
        private Timer timerUIrefresh;
        private Panel pnlActionImage;
        public Panel pnlUnderline;
        private Panel pnlWritingTitle;
        private Label lblTitle;
        private Label lblConnecting;
        private IContainer components = null;
        
        /// <summary>
        /// Error text filled by the device read calls or by the toolbox scan; it stays empty when a
        /// connection or baud search simply fails.
        /// </summary>
        public string err = "";
        /// <summary>
        /// Result of the task, written by the workers on their own threads and read by the
        /// completion handlers on the UI thread; it also carries a baud-probe result from the
        /// serial branch into the connection step of the same worker run.
        /// </summary>
        public bool success = false;
        
        /// <summary>
        /// Workers for the three stages: bwGen performs the read or write itself,
        /// bwOpenConn_WorkBench opens the link and identifies the device, bwTestStatIDs_ToolBox
        /// scans serial ports; the last two chain into bwGen on success.
        /// </summary>
        BackgroundWorker bwGen = new BackgroundWorker();
        BackgroundWorker bwOpenConn_WorkBench = new BackgroundWorker();
        BackgroundWorker bwTestStatIDs_ToolBox = new BackgroundWorker();
        
        #region Read/Write
        ConTask conTask = ConTask.NULL;
        
        /// <summary>
        /// Position in TcpRtuWrap.arrBauds of the next baud to probe; -1 means the next probe uses
        /// lastUsedBaud instead, and a value at or past the array length ends the search.
        /// </summary>
        int testBaudIndex = -1;
        /// <summary>
        /// Baud copied from TcpRtuWrap.baud when the search starts; -1 means none was stored, so
        /// the search starts at arrBauds[0].
        /// </summary>
        int lastUsedBaud = -1;
        #endregion
        #endregion

        #region Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a fixed 443x164 window with the title image panel, a hidden text title
        /// used for writes, an underline and the status label; the Shown event starts the task
        /// through timerConnect.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReadWriteStatus));
            this.timerConnect = new System.Windows.Forms.Timer(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.timerUIrefresh = new System.Windows.Forms.Timer(this.components);
            this.pnlActionImage = new System.Windows.Forms.Panel();
            this.pnlUnderline = new System.Windows.Forms.Panel();
            this.pnlWritingTitle = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblConnecting = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnlWritingTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // timerConnect
            // 
            this.timerConnect.Interval = 50;
            this.timerConnect.Tick += new System.EventHandler(this.timerConnect_Tick);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(20, 92);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(36, 36);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // timerUIrefresh
            // 
            this.timerUIrefresh.Enabled = true;
            this.timerUIrefresh.Tick += new System.EventHandler(this.timerUIrefresh_Tick);
            // 
            // pnlActionImage
            // 
            this.pnlActionImage.BackColor = System.Drawing.Color.Transparent;
            this.pnlActionImage.Location = new System.Drawing.Point(20, 20);
            this.pnlActionImage.Name = "pnlActionImage";
            this.pnlActionImage.Size = new System.Drawing.Size(155, 21);
            this.pnlActionImage.TabIndex = 2;
            // 
            // pnlUnderline
            // 
            this.pnlUnderline.BackColor = System.Drawing.Color.Gainsboro;
            this.pnlUnderline.Location = new System.Drawing.Point(20, 47);
            this.pnlUnderline.Name = "pnlUnderline";
            this.pnlUnderline.Size = new System.Drawing.Size(274, 1);
            this.pnlUnderline.TabIndex = 3;
            // 
            // pnlWritingTitle
            // 
            this.pnlWritingTitle.BackColor = System.Drawing.Color.Transparent;
            this.pnlWritingTitle.Controls.Add(this.lblTitle);
            this.pnlWritingTitle.Location = new System.Drawing.Point(181, 5);
            this.pnlWritingTitle.Name = "pnlWritingTitle";
            this.pnlWritingTitle.Size = new System.Drawing.Size(102, 36);
            this.pnlWritingTitle.TabIndex = 4;
            this.pnlWritingTitle.Visible = false;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.Black;
            this.lblTitle.Location = new System.Drawing.Point(1, 10);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(83, 24);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Writing...";
            // 
            // lblConnecting
            // 
            this.lblConnecting.AutoSize = true;
            this.lblConnecting.BackColor = System.Drawing.Color.Transparent;
            this.lblConnecting.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblConnecting.ForeColor = System.Drawing.Color.Black;
            this.lblConnecting.Location = new System.Drawing.Point(18, 62);
            this.lblConnecting.Name = "lblConnecting";
            this.lblConnecting.Size = new System.Drawing.Size(147, 17);
            this.lblConnecting.TabIndex = 0;
            this.lblConnecting.Text = "Reading configuration";
            // 
            // ReadWriteStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(437, 135);
            this.ControlBox = false;
            this.Controls.Add(this.pnlWritingTitle);
            this.Controls.Add(this.pnlUnderline);
            this.Controls.Add(this.pnlActionImage);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblConnecting);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximumSize = new System.Drawing.Size(443, 164);
            this.MinimumSize = new System.Drawing.Size(443, 164);
            this.Name = "ReadWriteStatus";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = " ";
            this.Shown += new System.EventHandler(this.Connect_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnlWritingTitle.ResumeLayout(false);
            this.pnlWritingTitle.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region ReadWriteStatus
        /// <summary>
        /// Used for every task other than a configuration write; the task decides in InitGen which
        /// title is shown and in the timer tick which worker runs first.
        /// </summary>
        public ReadWriteStatus(ConTask conTask)
        {
            InitializeComponent();
            this.conTask = conTask;
            InitGen();
        }
        /// <summary>
        /// Sets up the configuration write: the status text changes to writing and the text title
        /// is moved left to the image panel's X position, since InitGen hides the image panel for
        /// writes.
        /// </summary>
        public ReadWriteStatus(Device configDataInit, Device configDataAlt)
        {
            InitializeComponent();
            this.conTask = ConTask.CONFIG_WRITE;
            lblConnecting.Text = "Writing configuration";
            pnlWritingTitle.Location = new Point(pnlActionImage.Location.X, pnlWritingTitle.Location.Y);
            lblTitle.ForeColor = Color.FromArgb(51, 51, 51);
            InitGen();
        }
        /// <summary>
        /// Starting the timer here rather than in the constructor means no worker runs until the
        /// form is on screen.
        /// </summary>
        private void Connect_Shown(object sender, EventArgs e)
        {
            timerConnect.Enabled = true;
            timerConnect.Start();
        }
        #endregion
        #region InitGen
        /// <summary>
        /// Must run after conTask is set, because it chooses between the text title for writes and
        /// the image title for reads and connects. Each worker gets its DoWork and completion
        /// handlers once here, so RunWorkerAsync can be called again on the same worker later, as
        /// the baud search does, without stacking handlers.
        /// </summary>
        private void InitGen()
        {
            bwGen.DoWork += new DoWorkEventHandler(bwGen_DoWork);
            bwGen.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bwGeneric_RunWorkerCompleted);
            bwGen.WorkerSupportsCancellation = true;

            bwOpenConn_WorkBench.DoWork += new DoWorkEventHandler(bwOpenConn_WorkBench_DoWork);
            bwOpenConn_WorkBench.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bwOpenConn_WorkBench_RunWorkerCompleted);
            bwOpenConn_WorkBench.WorkerSupportsCancellation = true;

            bwTestStatIDs_ToolBox.DoWork += new DoWorkEventHandler(bwTestStatIDs_ToolBox_DoWork);
            bwTestStatIDs_ToolBox.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bwTestStatIDs_ToolBox_RunWorkerCompleted);
            bwTestStatIDs_ToolBox.WorkerSupportsCancellation = true;

            //if write...
            bool isWrite = this.conTask == ConTask.CONFIG_WRITE;
            pnlWritingTitle.Visible = isWrite;
            pnlActionImage.Visible = !isWrite;

            if (!isWrite)
            {
                string actionImage = imgConnecting;
                if (conTask == ConTask.WORKBENCH_FULL_READ) { actionImage = imgReading; }
                //load action-image...
                Image img = Image.FromFile(Statix.filePath_Gen + actionImage + ".png");
                pnlActionImage.Size = img.Size;
                pnlActionImage.BackgroundImage = img;

                pnlUnderline.BackColor = WorkBench.UI.ColorTheme.ConfigColors.clrUnderlines;
            }
        }
        #endregion
        #region conTimer_Tick
        private void timerConnect_Tick(object sender, EventArgs e)
        {
            // Stops itself first so the task is launched only once.
            this.timerConnect.Stop();
            this.timerConnect.Enabled = false;

            //Read/Write...//ConTask.WORKBENCH_FULL_READ or ConTask.CONFIG_WRITE
            if ((this.conTask == ConTask.CONFIG_WRITE) || (this.conTask == ConTask.WORKBENCH_FULL_READ) || (this.conTask == ConTask.WRITE_MODEL_CODE))
            {
                // These tasks skip the connection and baud search and go straight to the general
                // worker.
                this.bwGen.RunWorkerAsync();
            }
            //launch Toolbox auto scan...
            else if (conTask == ConTask.CONFIG_READ_TOOLBOX)
            {
                lblConnecting.Text = "Searching for a compatible device";
                // The toolbox scan sets its own port and baud, so no baud search is set up here.
                bwTestStatIDs_ToolBox.RunWorkerAsync();
            }
            //PC defined comName...
            else
            {
                // Serial links get a baud search: first the stored baud, or arrBauds[0] when none
                // is stored.
                if ((TcpRtuWrap.conType == ConType.RTU) || (TcpRtuWrap.conType == ConType.PROG_PORT))
                {
                    lastUsedBaud = TcpRtuWrap.baud;
                    testBaudIndex = -1;

                    if (lastUsedBaud == -1)
                    {
                        // With no stored baud, start at index 0 so DoWork probes arrBauds[0]
                        // directly. Example: TcpRtuWrap.baud is -1, so testBaudIndex goes from -1
                        // to 0 and the label names arrBauds[0].
                        testBaudIndex++;
                        lblConnecting.Text = "Checking " + TcpRtuWrap.arrBauds[testBaudIndex] + " baud";
                    }
                    else
                    {
                        // testBaudIndex stays -1, so the first DoWork run probes lastUsedBaud.
                        lblConnecting.Text = "Checking last used baud (" + lastUsedBaud + ")";
                    }
                }
                else
                {
                    lblConnecting.Text = "Opening Connection";
                }
                Helper.InvalidateAndRefreshControl(lblConnecting);

                bwOpenConn_WorkBench.RunWorkerAsync();
            }
        }
        #endregion
        #region bwOpenConn_WorkBench
        /// <summary>
        /// Performs one connection step: on serial links it probes a single baud per run and
        /// advances testBaudIndex, then, if that probe succeeded or the link is TCP or modem, opens
        /// the connection and checks for a WorkBench device; the completion handler decides whether
        /// to run it again for the next baud.
        /// </summary>
        private void bwOpenConn_WorkBench_DoWork(object sender, DoWorkEventArgs e)
        {
            // Stays -1 unless a probe succeeds; written to the database only when success is true.
            int baudFound = -1;

            //Baud Test for TCP_RTU or COM...//only 1 test
            if ((TcpRtuWrap.conType == ConType.RTU) || (TcpRtuWrap.conType == ConType.PROG_PORT))
            {
                // Same station ID and quiet flag are passed to every probe.
                int statID = 222;
                bool isQuietMode = true;

                isQuietMode = true;

                // Index -1 is the first run when a baud was stored, so the stored baud is tried
                // before the list.
                if (testBaudIndex == -1)
                {
                    if (RTUfunctions.CheckBaud(lastUsedBaud, statID, isQuietMode))
                    {
                        success = true;
                        baudFound = lastUsedBaud;
                    }
                }
                else if (testBaudIndex < TcpRtuWrap.arrBauds.Length)
                {
                    int testBaud = TcpRtuWrap.arrBauds[testBaudIndex];

                    // Skips the list entry equal to TcpRtuWrap.baud, which at the start of the
                    // search is the stored baud already probed; such a run leaves success false
                    // and just advances the index.
                    if (testBaud != TcpRtuWrap.baud)
                    {
                        if (RTUfunctions.CheckBaud(testBaud, statID, isQuietMode))
                        {
                            success = true;
                            baudFound = testBaud;
                        }
                    }
                }

                // Advanced on every serial run, probed or skipped, so the completion handler reads
                // it as the next index to try.
                testBaudIndex++;
            }

            //ModbusRTU
            if ((TcpRtuWrap.conType == ConType.TCP) || (TcpRtuWrap.conType == ConType.MODEM) || success)
            {
                // TCP and modem links need no baud probe; serial links get here only after a probe
                // answered.
                StampProductInfo stampProductInfo = new StampProductInfo();
                // Cleared so each early return below reports failure, even though the baud probe
                // succeeded.
                success = false;
                //(1) communication check first...
                if (!TcpRtuWrap.OpenConnections(false))
                { return; }
                if (!ComClasses.Config_ReadWrites.TestForWorkBenchDevices(ref stampProductInfo))
                { return; }

                // Replaces the shared device with one built from the product info just read; bwGen
                // later works on this instance.
                Statix.device = new Device(stampProductInfo);
                if (!Statix.device.isWorkBenchDevice)
                { return; }

                success = true;
            }

            //(3) update LastBaud in DB
            if ((TcpRtuWrap.conType == ConType.RTU) || (TcpRtuWrap.conType == ConType.PROG_PORT))
            {
                if (success)
                {
                    // Saved only for serial links, and only after the device check also passed.
                    DBMethods.GenericUpdate("tbConSett", "LastBaud", baudFound.ToString());
                }
            }
        }
        /// <summary>
        /// Runs on the UI thread after each DoWork and chooses the next step from the task,
        /// success, the link type and testBaudIndex.
        /// </summary>
        private void bwOpenConn_WorkBench_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //ConTask.TEST_CON=>close... 
            if ((this.conTask == ConTask.NULL) || (this.conTask == ConTask.TEST_CON))
            {
                // Test and NULL tasks only check the link, so the connection is closed and the
                // form closes whatever the result, before success is looked at.
                TcpRtuWrap.CloseConnections();
                this.Close();
            }
            //success (launch next BW)...
            else if (success)
            {
                lblConnecting.Text = "Reading Configuration";
                Helper.InvalidateAndRefreshControl(lblConnecting);
                // The read continues in bwGen with the connection left open.
                bwGen.RunWorkerAsync();
            }
            //done TCP_RTU or COM search...
            else if ((TcpRtuWrap.conType == ConType.TCP) || (TcpRtuWrap.conType == ConType.MODEM) || (this.testBaudIndex >= TcpRtuWrap.arrBauds.Length))
            {
                // TCP and modem get a single attempt; serial links stop once testBaudIndex has
                // passed the last arrBauds entry, leaving success false and err empty.
                TcpRtuWrap.CloseConnections();
                this.Close();
            }
            //continue TCP_RTU or COM search...
            else
            {
                // The index is in range here, because the branch above catches the end of the
                // list. The label is updated only for bauds that DoWork will actually probe, then
                // the same worker runs again.
                int testBaud = TcpRtuWrap.arrBauds[testBaudIndex];
                if (testBaud != TcpRtuWrap.baud)
                {
                    lblConnecting.Text = "Checking " + testBaud + " baud";
                    Helper.InvalidateAndRefreshControl(lblConnecting);
                }

                bwOpenConn_WorkBench.RunWorkerAsync();
            }
        }
        #endregion

        #region bwTestStatIDs_ToolBox...
        /// <summary>
        /// Scans the serial ports at a fixed 9600 baud and 500 timeout, trying only ports reported
        /// as CP210x, and stops at the first port where any toolbox device answers. These settings
        /// are written to the shared TcpRtuWrap fields and not restored afterwards.
        /// </summary>
        private void bwTestStatIDs_ToolBox_DoWork(object sender, DoWorkEventArgs e)
        {
            TcpRtuWrap.conType = ConType.PROG_PORT;
            TcpRtuWrap.timeout = 500;
            TcpRtuWrap.baud = 9600;
            
            List<ComPort> comPorts = RTUfunctions.GetSerialPortsStrippedOfNonAlphanumerics();

            for (int index = 0; index < comPorts.Count; index++)
            {
                if (!comPorts[index].isCP210x)
                {
                    continue;
                }

                // The probe below uses whatever port is set here, so it is set before each test.
                TcpRtuWrap.comPort = comPorts[index].portName;

                DateTime dtStart = DateTime.Now;

                DeviceType foundDeviceType = DeviceType.NULL;

                // success follows the last port tried; when no port is CP210x the loop body never
                // reaches here and success keeps its earlier value.
                success = ComClasses.Config_ReadWrites.TestForAllToolBoxDevices(ref foundDeviceType);

                TimeSpan ts = DateTime.Now - dtStart;
                Console.WriteLine("Time taken to TestForToolBoxDevices for COM-Port(" + TcpRtuWrap.comPort + "): " + ts.TotalSeconds + " seconds");

                if (success)
                {
                    // Creates the shared device from the detected type; returning here leaves
                    // comPort set to the port that answered.
                    Statix.device = new Device(foundDeviceType);
                    return; //break
                }
            }
        }
        /// <summary>
        /// On success bwGen goes straight to InitialRead on the found device; otherwise the fixed
        /// message goes to err and the form closes.
        /// </summary>
        private void bwTestStatIDs_ToolBox_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //(1) success...
            if (success)
            {
                lblConnecting.Text = "Reading Configuration";
                Helper.InvalidateAndRefreshControl(lblConnecting);
                bwGen.RunWorkerAsync();
            }
            else
            {
                err = "No devices were discovered";

                TcpRtuWrap.CloseConnections();
                this.Close();
            }
        }

        #endregion

        #region bwGen
        /// <summary>
        /// An exception thrown here skips this assignment and surfaces as e.Error in
        /// bwGeneric_RunWorkerCompleted, which then forces success false.
        /// </summary>
        private void bwGen_DoWork(object sender, DoWorkEventArgs e)
        {
            success = ReadWriteGen();
        }
        /// <summary>
        /// Does the work for the ConTask and returns false at the first failing device call,
        /// skipping every later step, including the minimum-duration wait. A task with no branch
        /// here just waits out the minimum time and returns true.
        /// </summary>
        private bool ReadWriteGen()
        {
            DateTime dtStart = DateTime.Now;

            if (conTask == ConTask.WORKBENCH_FULL_READ)
            {
                if (!WorkBenchFullRead()) { return false; }
            }
            else if (conTask == ConTask.CONFIG_READ_WORKBENCH)
            {
                // Identifies the device on the already opened link, rebuilds Statix.device from it
                // and runs its initial read, which fills err on failure.
                StampProductInfo stampProductInfo = new StampProductInfo();

                //(1) search WorkBench devices...
                if (!ComClasses.Config_ReadWrites.TestForWorkBenchDevices(ref stampProductInfo)) 
                { return false; }

                //(2) Device init...
                Statix.device = new Device(stampProductInfo);
                if (!Statix.device.InitialRead(ref err))
                { return false; }
            }
            else if (conTask == ConTask.WRITE_MODEL_CODE)
            {
                // Uses the Statix.device already set up; this task never passes through the
                // connection worker.
                if (!Statix.device.StampProductCode()) 
                { return false; }
            }
            else if (conTask == ConTask.CONFIG_READ_TOOLBOX)
            {
                //Device init...
                if (!Statix.device.InitialRead(ref err))
                { return false; }
            }
            else if (conTask == ConTask.CONFIG_WRITE)
            {
                // For an imported configuration, Statix.device is re-read from hardware first, so
                // the comparisons below are against the device's current values.
                if (Statix.deviceAlt.isImportedConfig)
                {
                    if (!WorkBenchFullRead()) { return false; }
                }

                // stat holds the values on the device, statAlt the edited ones; most writes below
                // send a value only where the two differ.
                Device stat = Statix.device;
                Device statAlt = Statix.deviceAlt;

                #region 'StatixH_Base' device writes...
                // The Merlin Sentry display is switched off here and switched back on after the
                // flash save at the end.
                if (Statix.device.isMerlinSentry)
                {
                    if (!ComClasses.Config_ReadWrites.ChangeDisplayDuringProg(false)) { return false; }
                }

                #region P2P - mesh - power-region
                // Zigbee power region and mesh are written before the P2P output delay, which only
                // output devices get.
                if (Statix.device.isP2P)
                {
                    if (!ComClasses.Config_ReadWrites.WriteAlteredPowerRegion_Zigbee(stat, statAlt))
                    { return false; }
                    if (!ComClasses.Config_ReadWrites.WriteAlteredMesh_Zigbee(stat, statAlt))
                    { return false; }

                    if (statAlt.deviceType == DeviceType.P2P_OUTPUT)
                    {
                        if (!ComClasses.Config_ReadWrites.WriteAlteredP2PO_Delay(stat, statAlt))
                        { return false; }
                    }
                }
                #endregion

                // Zen devices get name, logging, time, digital, totalizer, port, AO setup and
                // plugin writes, each guarded by its own change check.
                if (Statix.device.isZen)
                {
                    //(1) Info...
                    if ((stat.devName != statAlt.devName) &&
                        (!statAlt.WriteDeviceName()))
                    { return false; }

                    #region Logging
                    if ((statAlt.loggingSettingsAltered) &&
                        (!ComClasses.Config_ReadWrites.WriteLoggingSetupToDevice(stat, statAlt)))
                    { return false; }
                    #endregion

                    #region Time Sync
                    // A change in the daylight-savings flag resyncs the device clock: enabling
                    // uses the rules for Statix.country, disabling passes Country.UNKNOWN.
                    if ((statAlt.daylightSavingsEnabled != stat.daylightSavingsEnabled))
                    {
                        #region time sync
                        DaylightSavingsInfo dsi;
                        if (statAlt.daylightSavingsEnabled)
                        {
                            dsi = new DaylightSavingsInfo(Statix.country);
                        }
                        else
                        {
                            dsi = new DaylightSavingsInfo(Country.UNKNOWN);
                        }

                        if (!ComClasses.Config_ReadWrites.SyncTime(true, dsi))
                        { return false; }
                        #endregion
                    }
                    #endregion

                    #region DIGITALS
                    if (statAlt.listDIdata.Count > 0)
                    {
                        if (!ComClasses.Config_ReadWrites.WriteAlteredDI(stat, statAlt))
                        { return false; }
                    }
                    #endregion

                    #region TOTALIZER
                    if (statAlt.listTotData.Count > 0)
                    {
                        if (!ComClasses.Config_ReadWrites.WriteAlteredTotalizers(stat, statAlt))
                        { return false; }
                    }
                    #endregion

                    #region Port Settings
                    // Port and XPort setups are skipped for imported configurations.
                    if (!statAlt.isImportedConfig)
                    {
                        if (statAlt.genPortDataAltered)
                        {
                            if (!statAlt.WritePortSetup(stat))
                            { return false; }
                        }

                        if (statAlt.xportDataAltered)
                        {
                            if (!statAlt.WriteAlteredXPortSetup())
                            { return false; }
                        }
                    }
                    #endregion

                    #region AO Setup...
                    if (stat.AOsetup != statAlt.AOsetup)
                    {
                        if (!ComClasses.Config_ReadWrites.SetAnalogSetup(statAlt.AOsetup))
                        { return false; }
                    }
                    #endregion

                    #region Plugins
                    //only write plugins if there was a Plugin change...
                    if (statAlt.pluginAltered)
                    {
                        // Writes only the properties of the active plugin type that differ from
                        // the device's; other base macros write nothing here.
                        switch (statAlt.baseMacro)
                        {
                            case BaseMacro.MODEM: { if (!statAlt.modemData.WritePropertiesIfDifferentOrForced(stat.modemData.allProperties)) { return false; } } break;
                            case BaseMacro.WIFI: { if (!statAlt.wifiData.WritePropertiesIfDifferentOrForced(stat.wifiData.allProperties)) { return false; } } break;
                            case BaseMacro.XPORT_PRO:
                                {
                                    //write xpp settings, then reset if the XPort data was altered...
                                    if (!statAlt.xppData.WritePropertiesIfDifferentOrForced(stat.xppData.allProperties))
                                    { return false; }

                                    // The reset follows the settings write and runs only when
                                    // XPort data changed.
                                    if (statAlt.xportDataAltered)
                                    {
                                        if (!statAlt.xppData.ResetXpp())
                                        { return false; }
                                    }
                                }
                                break;
                        }

                        //"If the device is cloud capable, force MQTT-status relevant properties write-out"...
                        if (statAlt.customMacroIsACloud)
                        {
                            // Cloud-capable plugins always get their MQTT status register written
                            // to 0 after a plugin change, even when nothing else differs.
                            switch (statAlt.baseMacro)
                            {
                                case BaseMacro.MODEM: { if (!statAlt.modemData.mqttStatus.WriteValue((Int16)0)) { return false; } } break;
                                case BaseMacro.WIFI: { if (!statAlt.wifiData.mqttStatus.WriteValue((Int16)0)) { return false; } } break;
                                case BaseMacro.XPORT_PRO: { if (!statAlt.xppData.mqttStatus.WriteValue((Int16)0)) { return false; } } break;
                            }
                        }

                        //"REMOTEIO"...
                        if (statAlt.customMacroType == CustomMacro.REMOTEIO_CONTROL)
                        {
                            if (!statAlt.remIOData.WriteDataIfAltered(stat.remIOData, stat))
                            { return false; }
                        }
                    }
                    #endregion
                }

                #region "ZenHW16 Digital Logic"...
                // Read-modify-write of one bit in the Zen16 digital-inputs global state register:
                // only digitalInputsGlobalStateBit is set for active-high or cleared for
                // active-low, so the other bits are kept. IoT bridges always get this write; Zen
                // Mini only when the polarity changed.
                if ((statAlt.deviceType == DeviceType.IOT_BRIDGE) || ((statAlt.isZenMini) && (stat.digitalInputsActiveHigh != statAlt.digitalInputsActiveHigh)))
                {
                    ushort[] vals = null;

                    if (!TcpRtuWrap.ReadRegisterBlock(ref vals, RegMap_Zen16.digitalInputsGlobalState, 1))
                    { return false; }

                    ushort regVal = vals[0];

                    if (statAlt.digitalInputsActiveHigh)
                    {
                        Helper.SetBit(RegMap_Zen16.digitalInputsGlobalStateBit, ref regVal);
                    }
                    else
                    {
                        Helper.ClearBit(RegMap_Zen16.digitalInputsGlobalStateBit, ref regVal);
                    }

                    if (!TcpRtuWrap.WriteRegisterBlock(RegMap_Zen16.digitalInputsGlobalState, 1, new ushort[1] { regVal }))
                    { return false; }
                }
                #endregion
                #endregion

                #region 'DataViewForms_Define mods' - Input Module writes...
                // Input modules are written for any device that has edited module data, not only
                // Zen.
                if (statAlt.listIMdata.Count > 0)
                {
                    if (!ComClasses.Config_ReadWrites.WriteAlteredInputModules(ref stat, ref statAlt))
                    { return false; }

                    // Zen devices other than the Nimbus IoT bridge then get two more register
                    // writes, the second setting RegMap_Zen16.modules_SaveFlash to 1.
                    if (Statix.device.isZen && !Statix.device.isNimbusIoTBridge) //Added for NimbusIoT...
                    {
                        if (!TcpRtuWrap.WriteSingleRegister(8223, 0))
                        { return false; }
                        if (!TcpRtuWrap.WriteRegisterBlock(RegMap_Zen16.modules_SaveFlash, 1, new ushort[1] { 1 }))
                        { return false; }
                    }
                }
                #endregion

                #region Setpoints...
                // Setpoints are written per device family; a device can match more than one of
                // these checks.
                if (statAlt.listSPdata.Count > 0)
                {
                    // V1.1 sentries...
                    if (Statix.device.isMerlinSentry)
                    {
                        if (!ComClasses.Config_ReadWrites.WriteAlteredSP_MerlinSentry(stat, statAlt))
                        { return false; }
                    }

                    if ((Statix.device.deviceType == DeviceType.P2P_INPUT) || (Statix.device.deviceType == DeviceType.P2P_OUTPUT))
                    {
                        if (!ComClasses.Config_ReadWrites.WriteAlteredSP_Zigbee(stat, statAlt))
                        { return false; }
                    }

                    if (Statix.device.isZen)
                    {
                        // Each edited setpoint is paired with the device's setpoint of the same
                        // channel; a channel missing on the device fails the whole write.
                        foreach (SPDataClass SPhw in statAlt.listSPdata)
                        {
                            int statHWSPindex = stat.GetSPdataIndexUsingSPnum(SPhw.channel);
                            if (statHWSPindex == -1)
                            { return false; }

                            SPDataClass statSPHW = stat.listSPdata[statHWSPindex];

                            if (!ComClasses.Config_ReadWrites.WriteSetpoint_Zen16(statSPHW, SPhw, stat))
                            { return false; }
                        }
                    }
                }
                #endregion

                #region Analog Outputs...                    
                if (statAlt.analogOutputAltered)
                {
                    if (Statix.device.isMerlinSentry)
                    {
                        if (!ComClasses.Config_ReadWrites.WriteAO_MerlinSentry(stat, statAlt))
                        { return false; }
                    }
                }

                // Runs for every device type and regardless of analogOutputAltered; each AO writes
                // only properties that differ from the matching channel, and an unmatched channel
                // fails the write.
                foreach (AODataClass statAltArr in statAlt.listAOData)
                {
                    int statArrIndex = stat.GetAODataIndexUsingChannelString(statAltArr.channel);
                    if (statArrIndex == -1)
                    { return false; }

                    //write AO if not already the same
                    if (!statAltArr.WritePropertiesIfDifferentOrForced(stat.listAOData[statArrIndex].allProperties))
                    { return false; }
                }
                #endregion

                #region Relays...
                // Relays follow the same channel matching and difference write as the AOs.
                foreach (Relay statAltArr in statAlt.listRelayData)
                {
                    int statArrIndex = stat.GetRelayDataIndexUsingChannelString(statAltArr.channel);
                    if (statArrIndex == -1)
                    { return false; }

                    if (!statAltArr.WritePropertiesIfDifferentOrForced(stat.listRelayData[statArrIndex].allProperties))
                    { return false; }

                    // When a relay's source register is a setpoint mask, its logical-OR register
                    // at relayModule_LogicalORs plus the mask index is written if the edited value
                    // differs. Example: mask index 2 with 0x0003 on the device and 0x0007 edited
                    // writes 0x0007 to relayModule_LogicalORs + 2; an index of -1 skips the write.
                    if (statAltArr.RelaySourceMappedToSetpointMask())
                    {
                        int logicalRegIndex = statAlt.GetSetpointMaskIndexFromRegisterNumber(statAltArr.dataSourceReg.value);

                        if (logicalRegIndex != -1)
                        {
                            ushort origVal = stat.arrusSetpointLogicalORs[logicalRegIndex];
                            ushort altVal = statAlt.arrusSetpointLogicalORs[logicalRegIndex];

                            if ((origVal != altVal) &&
                                (!TcpRtuWrap.WriteRegisterBlock(RegMap_Zen16.relayModule_LogicalORs + logicalRegIndex, 1, new ushort[1] { altVal })))
                            { return false; }
                        }
                    }
                }
                #endregion

                #region SAVE FLASH
                // The flash save comes after all register writes; any earlier failure returns
                // before it.
                if (!ComClasses.Config_ReadWrites.WriteFlashAndFinalize())
                { return false; }
                #endregion

                if ((Statix.device.isMerlinSentry))
                {
                    if (!ComClasses.Config_ReadWrites.ChangeDisplayDuringProg(true)) { return false; }
                }
            }
            else if (conTask == ConTask.DV_INIT)
            {
                // Reads the serial number straight into Statix.devSerial.
                if (!Device.ReadSerialNumber(ref Statix.devSerial))
                { return false; }
            }

            #region always 800ms mimimum between R/W tasks...
            // Pads every successful task to at least 800 ms, checking every 50 ms. Example: a read
            // done in 300 ms sleeps about ten more times before returning.
            while (DateTime.Now - dtStart < new TimeSpan(0, 0, 0, 0, 800))
            {
                System.Threading.Thread.Sleep(50);
            }

            TimeSpan ts = DateTime.Now - dtStart;
            Console.WriteLine("Time taken for Read/Write operation: " + ts.TotalSeconds + " seconds");
            #endregion

            return true;
        }
        #endregion

        #region Misc
        /// <summary>
        /// Rebuilds Statix.device from its own stampProductInfo, so Statix.device must already be
        /// set, then runs the initial read and the full Zen read; the second runs only if the first
        /// succeeds, and either fills err on failure.
        /// </summary>
        private bool WorkBenchFullRead()
        {
            //(1) device check/init - Active dev - devSim or current Dev...
            Statix.device = new Device(Statix.device.stampProductInfo);

            #region ** READ **
            if (!Statix.device.InitialRead(ref err) || !Statix.device.FullRead_Zen(ref err))
            { return false; }
            #endregion
            return true;
        }
        #endregion

        #region bwGeneric_RunWorkerCompleted
        /// <summary>
        /// Closes the form after bwGen whatever the result; a worker exception overrides the
        /// success value set in DoWork.
        /// </summary>
        private void bwGeneric_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //success is set in bwGen_DoWork...
            if (e.Error != null) { success = false; }
            this.Close();
        }
        #endregion

        #region Misc
        private void timerUIrefresh_Tick(object sender, EventArgs e)
        { }
        #endregion
    }
}
