/*
 * Shows a modem or Wi-Fi application diagram, or a panel of on/off switches for a custom app, plus
 * a status strip with signal strength and DNS state. LoadApp sets the app and image directory,
 * then LoadImages rebuilds the diagram by layering the app picture, a signal overlay and, for
 * remote access, a DNS overlay into pbApp. UpdateSignalStrengthAndDNS is the periodic refresh: it
 * updates the signal, maps the DNS register value to a state, adjusts the strip image and retry
 * button, and redraws only when signal or DNS state changed since the last LoadImages.
 * ShowCustomApp swaps to the switch panel, whose toggles raise CustomAppAltered. Device data comes
 * from the static Statix.device.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using WorkBench.UI.UserControls_Gen;
using WorkBench.DataClasses;
using WorkBench.DataClasses.Configurator;

namespace WorkBench.UI.Configurator.ModemWiFi
{
    public class ApplicationBox : UserControl
    {
        /// <summary>
        /// Raised with this control as sender and EventArgs.Empty whenever any switch in
        /// allSwitches toggles.
        /// </summary>
        public event EventHandler CustomAppAltered;

        //////////////////////////////////////////////////////////////////

        CustomPictureBoxUC pbApp = new CustomPictureBoxUC();

        /// <summary>
        /// NONE until LoadApp or ShowCustomApp sets it; while it is CUSTOM,
        /// UpdateSignalStrengthAndDNS does not rebuild the diagram.
        /// </summary>
        ModemWiFiApp app = ModemWiFiApp.NONE;
        /// <summary>
        /// Joined directly to file names such as "app_SMS.png", so it must end with a path
        /// separator.
        /// </summary>
        string appImgDir = "";

        /// <summary>
        /// Pixel offsets inside pbApp for the signal overlay; LoadImages picks the modem or Wi-Fi
        /// point from Statix.device.baseMacro.
        /// </summary>
        Point signalLoc_WiFi = new Point(73, 51);
        Point signalLoc_Modem = new Point(44, 45);

        Point dnsLoc_Wifi = new Point(215, 41);
        Point dnsLoc_Modem = new Point(181, 35);

        SignalStrength signalStrength = new SignalStrength();

        /// <summary>
        /// LoadImages copies currDnsState into lastDnsState, and any difference between the two
        /// later triggers a redraw.
        /// </summary>
        DNSState currDnsState = DNSState.HIDDEN;
        DNSState lastDnsState = DNSState.HIDDEN;
        /// <summary>
        /// Set to true by the retry button; nothing in this class clears it.
        /// </summary>
        public ComClasses.WritePendingFlag dynDNSResetPending = new ComClasses.WritePendingFlag();

        ////////////////////////////////////////////////////////////////// custom app switches
        LabelAndSwitch swRemote = new LabelAndSwitch("Remote Access", false);
        /// <summary>
        /// The SMS switch is shown only for MODEM, but SetupCustomAppSettings and
        /// GetCustomAppSettings still set and read it for other bases.
        /// </summary>
        LabelAndSwitch swSMS = new LabelAndSwitch("SMS Alerts", false);
        LabelAndSwitch swEmail = new LabelAndSwitch("Email Alerts", false);
        LabelAndSwitch swDataLog = new LabelAndSwitch("Data Log", false);
        LabelAndSwitch swServer = new LabelAndSwitch("Server Update", false);
        LabelAndSwitch[] allSwitches;

        //////////////////////////////////////////////////////////////////

        public ApplicationBox(BaseMacro baseMacro)
        {
            // Must run first, because the steps below size and parent controls onto the designer
            // panels.
            InitializeComponent();

            ////////////////////////// app pictures
            pnlCustomApp.Location = new Point(0, 0);
            // Stretches the switch panel to the diagram container's 435 by 188, replacing its
            // designer size of 430 by 182.
            pnlCustomApp.Size = pnlDiagramContainer.Size;

            pbApp.AutomaticRedraw = false;
            pbApp.Parent = pnlDiagramContainer;
            pbApp.Size = pnlDiagramContainer.Size;
            pbApp.Location = new Point(0, 0);

            ////////////////////////// status strip
            signalStrength.Parent = pnlStatusContainer;
            signalStrength.Location = new Point(9, 9);

            ////////////////////////// custom app switches
            if (baseMacro == BaseMacro.MODEM) {
                // Non-modem bases get four switches without SMS, which also changes how the grid
                // below lays them out.
                allSwitches = new LabelAndSwitch[] { swRemote, swSMS, swEmail, swDataLog, swServer };
            }
            else {
                allSwitches = new LabelAndSwitch[] { swRemote, swEmail, swDataLog, swServer };
            }

            foreach( LabelAndSwitch switchCurr in allSwitches ) {
                switchCurr.SwitchToggled += CustomAppSwitchToggled;
                switchCurr.Parent = pnlCustomApp;

                switchCurr.SetSwitchXPos(80);
            }

            Point startPt = new Point(20, 20);
            Define.Utilities.UIHelper.PositionTileUCsAsGrid(startPt, 2, 20, 45, allSwitches);
        }

        private void CustomAppSwitchToggled(object sender, EventArgs e)
        {
            // With no subscribers the toggle is not reported.
            if (CustomAppAltered != null) {
                CustomAppAltered(this, EventArgs.Empty);
            }
        }

        /////////////////////////////////////////

        public void LoadApp(ModemWiFiApp app, string appImgDirectory)
        {
            // NONE and CUSTOM return before anything changes, so the previous app and directory
            // stay; the custom view is reached through ShowCustomApp.
            if (app == ModemWiFiApp.NONE || app == ModemWiFiApp.CUSTOM) {
                return;
            }

            this.app = app;
            appImgDir = appImgDirectory;

            LoadImages();
        }

        public void SetStatusVis(PluginBase baseData)
        {
            signalStrength.Visible = true;

            // The DNS area shows for REMOTE_ACCESS, or for CUSTOM with its remoteAccess switch on;
            // the signal indicator is shown in every case.
            pnlContain_DNS.Visible = ( baseData.app.value == ModemWiFiApp.REMOTE_ACCESS ||
                                     ( baseData.app.value == ModemWiFiApp.CUSTOM && baseData.customApp.remoteAccess ) );
        }

        /// <summary>
        /// Rebuilds every overlay from scratch. For example, REMOTE_ACCESS with DNS TRYING on a
        /// modem draws "app_RemoteAccess.png" at (0,0), then "DNS_Contacting_App.gif" at (181,35).
        /// </summary>
        private void LoadImages()
        {
            string appImg = "";

            // Apps with no case here, such as NONE or CUSTOM, leave appImg empty, so no base
            // picture is drawn.
            switch (app)
            {
                case ModemWiFiApp.REMOTE_ACCESS:
                    appImg += "RemoteAccess";
                    break;

                case ModemWiFiApp.SMS_ALERTS:
                    appImg += "SMS";
                    break;

                case ModemWiFiApp.SMS_EMAIL_ALERTS_DATALOG:
                    appImg += "EmailDataLog";
                    break;

                case ModemWiFiApp.SERVER_UPDATES:
                    appImg += "Server";
                    break;
            }

            ///////////////////////////////////////// clear all images

            pbApp.ClearImages();

            //////////////////////////////////////// app

            if (appImg != "") {
                string appFileName = "app_" + appImg + ".png";

                Image img = Image.FromFile(appImgDir + appFileName);
                pbApp.AddImage(new Bitmap(img), 0, 0, img.Width, img.Height, 0);
            }


            //////////////////////////////////////// signal

            if (signalStrength.currAppSignal != AppSignal.HIDDEN) {
                Point signalLoc = ( Statix.device.baseMacro == BaseMacro.MODEM ) ? signalLoc_Modem : signalLoc_WiFi;

                // The file name embeds the enum member's name, so each AppSignal value other than
                // HIDDEN needs a matching "signalStrength<name>_App.png".
                string signalFileName = "signalStrength" + signalStrength.currAppSignal.ToString() + "_App.png";
                Image appImg_Signal = Image.FromFile(Statix.filePath_ModemWiFiGen + signalFileName);
                pbApp.AddImage(new Bitmap(appImg_Signal), signalLoc.X, signalLoc.Y, appImg_Signal.Width, appImg_Signal.Height, 0);
            }

            //////////////////////////////////////// dns
            if (app == ModemWiFiApp.REMOTE_ACCESS && currDnsState != DNSState.HIDDEN) {
                Point dnsLoc = ( Statix.device.baseMacro == BaseMacro.MODEM ) ? dnsLoc_Modem : dnsLoc_Wifi;

                string dnsFileName = "DNS_" + GetDNSImgKeyword(currDnsState) + "_App";
                // The TRYING overlay is the only one loaded as .gif; every other DNS state uses
                // .png.
                if (currDnsState == DNSState.TRYING) {
                    dnsFileName += ".gif";
                }
                else {
                    dnsFileName += ".png";
                }

                Image appImg_DNS = Image.FromFile(Statix.filePath_ModemWiFiGen + dnsFileName);
                pbApp.AddImage(new Bitmap(appImg_DNS), dnsLoc.X, dnsLoc.Y, appImg_DNS.Width, appImg_DNS.Height, 0);
            }

            //////////////////////////////////////// draw

            pbApp.Redraw();
            pbApp.BringToFront();

            //////////////////////////////////////// remember last states
            signalStrength.lastAppSignal = signalStrength.currAppSignal;
            lastDnsState = currDnsState;
        }

        /// <summary>
        /// HIDDEN and any other unlisted state map to an empty keyword; both callers check for
        /// HIDDEN before calling.
        /// </summary>
        private string GetDNSImgKeyword(DNSState dnsState)
        {
            switch (dnsState)
            { 
                case DNSState.GOOD:
                    return "Operational";

                case DNSState.BAD:
                    return "Failed";

                case DNSState.TRYING:
                    return "Contacting";

                default:
                    return "";
            }
        }

        //////////////////////////////////////////////////////////////////

        public void ShowCustomApp()
        {
            // Marks the app CUSTOM so later refreshes stop redrawing pbApp. A later LoadApp with a
            // real app brings pbApp back to the front over this panel.
            app = ModemWiFiApp.CUSTOM;

            pnlDiagramContainer.BackgroundImage = Image.FromFile(Statix.filePath_ModemWiFiGen + "app_Blank.png");

            pnlCustomApp.Visible = true;
            pnlCustomApp.BringToFront();
        }

        public void UpdateSignalStrengthAndDNS()
        {
            // The signal refresh comes first so its current and last values are up to date for the
            // redraw check at the end.
            signalStrength.UpdateSignalStrength();

            //////////////////////////////////////// dns
            PluginBase baseData = Statix.device.pluginBase;

            // The state is passed by ref and overwritten only for known register values; otherwise
            // it keeps its last state, including HIDDEN at start.
            GetAppDNSStateFromRegValue(baseData.dynDNSModeStatus.value, ref currDnsState);

            if (currDnsState != DNSState.HIDDEN) {
                string file = "DNS_" + GetDNSImgKeyword(currDnsState) + ".png";
                // The status strip uses the plain "DNS_<keyword>.png" images, not the "_App"
                // overlays drawn on the diagram.
                Define.Utilities.UIHelper.AssignBGImageIfDifferent(pnlDNSStatus, Statix.filePath_ModemWiFiGen + file, true);

                if (currDnsState == DNSState.BAD) {
                    pbDNSRetry.Visible = true;
                    // Right-aligns the status left of the retry button with a 10 pixel margin;
                    // the panel has the failed image's size by now, so the 100 px DNS_Failed.png
                    // lands at x = 14.
                    pnlDNSStatus.Location = new Point(pnlContain_DNS.Width - pbDNSRetry.Width - pnlDNSStatus.Width - 10,
                                                      pnlDNSStatus.Location.Y);
                }
                else if (currDnsState == DNSState.GOOD || currDnsState == DNSState.TRYING) {
                    pbDNSRetry.Visible = false;
                    // Without the retry button the status sits 10 pixels from the right edge; at
                    // the designer width of 139 that gives x = 180 - 139 - 10 = 31.
                    pnlDNSStatus.Location = new Point(pnlContain_DNS.Width - pnlDNSStatus.Width - 10,
                                                      pnlDNSStatus.Location.Y);
                }
            }

            //////////////////////////////////////// redraw app and signal
            if (app != ModemWiFiApp.CUSTOM && ( signalStrength.currAppSignal != signalStrength.lastAppSignal || currDnsState != lastDnsState)) {
                // Redraws only for a non-custom app whose signal or DNS state differs from what
                // LoadImages last drew.
                LoadImages();
            }
        }

        private void GetAppDNSStateFromRegValue(int regValue_DNSState, ref DNSState dnsState)
        {
            // Values 0 and 5 give BAD, 1 gives TRYING and 3 gives GOOD; any other value, such as
            // 2, leaves the state unchanged, so going from 3 to 2 still shows GOOD.
            if (regValue_DNSState == 0 || regValue_DNSState == 5) {
                dnsState = DNSState.BAD;
            }
            else if (regValue_DNSState == 1) {
                dnsState = DNSState.TRYING;
            }
            else if (regValue_DNSState == 3) {
                dnsState = DNSState.GOOD;
            }
        }

        private void pbDNSRetry_Click(object sender, EventArgs e)
        {
            // In sim mode the retry click does nothing.
            if (!Statix.isSimMode)
            {
                dynDNSResetPending.flag = true;
            }
        }

        #region custom app related
        public void SetupCustomAppSettings(CustomApp_ModemWiFi customAppSett)
        {
            // Sets every switch, including swSMS when it is not displayed.
            swRemote.SetSwitchState(customAppSett.remoteAccess);
            swSMS.SetSwitchState(customAppSett.sms);
            swEmail.SetSwitchState(customAppSett.email);
            swDataLog.SetSwitchState(customAppSett.dataLog);
            swServer.SetSwitchState(customAppSett.serverUpdates);
        }

        public void GetCustomAppSettings(ref CustomApp_ModemWiFi customAppSett)
        {
            // Copies each switch state onto the passed settings object, so a hidden swSMS reports
            // the value SetupCustomAppSettings last gave it.
            customAppSett.remoteAccess = swRemote.switchState;
            customAppSett.sms = swSMS.switchState;
            customAppSett.email = swEmail.switchState;
            customAppSett.dataLog = swDataLog.switchState;
            customAppSett.serverUpdates = swServer.switchState;
        }
        #endregion

        ////////////////////////////////////////////////////////////////// designer related

        private System.Windows.Forms.Panel pnlStatusContainer;
        public System.Windows.Forms.Panel pnlDiagramContainer;
        private System.Windows.Forms.Panel pnlCustomApp;
        private System.Windows.Forms.Panel pnlContain_DNS;
        private System.Windows.Forms.Panel pnlDNSStatus;
        private System.Windows.Forms.PictureBox pbDNSRetry;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && ( components != null )) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApplicationBox));
            this.pnlStatusContainer = new System.Windows.Forms.Panel();
            this.pnlContain_DNS = new System.Windows.Forms.Panel();
            this.pnlDNSStatus = new System.Windows.Forms.Panel();
            this.pbDNSRetry = new System.Windows.Forms.PictureBox();
            this.pnlDiagramContainer = new System.Windows.Forms.Panel();
            this.pnlCustomApp = new System.Windows.Forms.Panel();
            this.pnlStatusContainer.SuspendLayout();
            this.pnlContain_DNS.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDNSRetry)).BeginInit();
            this.pnlDiagramContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlStatusContainer
            // 
            this.pnlStatusContainer.BackColor = System.Drawing.Color.LightGray;
            this.pnlStatusContainer.Controls.Add(this.pnlContain_DNS);
            this.pnlStatusContainer.Location = new System.Drawing.Point(0, 188);
            this.pnlStatusContainer.Name = "pnlStatusContainer";
            this.pnlStatusContainer.Size = new System.Drawing.Size(435, 31);
            this.pnlStatusContainer.TabIndex = 57;
            // 
            // pnlContain_DNS
            // 
            this.pnlContain_DNS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlContain_DNS.Controls.Add(this.pnlDNSStatus);
            this.pnlContain_DNS.Controls.Add(this.pbDNSRetry);
            this.pnlContain_DNS.Location = new System.Drawing.Point(255, 0);
            this.pnlContain_DNS.Name = "pnlContain_DNS";
            this.pnlContain_DNS.Size = new System.Drawing.Size(180, 28);
            this.pnlContain_DNS.TabIndex = 0;
            // 
            // pnlDNSStatus
            // 
            this.pnlDNSStatus.BackColor = System.Drawing.Color.Transparent;
            this.pnlDNSStatus.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlDNSStatus.BackgroundImage")));
            this.pnlDNSStatus.Location = new System.Drawing.Point(22, 7);
            this.pnlDNSStatus.Name = "pnlDNSStatus";
            this.pnlDNSStatus.Size = new System.Drawing.Size(139, 15);
            this.pnlDNSStatus.TabIndex = 61;
            // 
            // pbDNSRetry
            // 
            this.pbDNSRetry.BackColor = System.Drawing.Color.Transparent;
            this.pbDNSRetry.Image = ((System.Drawing.Image)(resources.GetObject("pbDNSRetry.Image")));
            this.pbDNSRetry.Location = new System.Drawing.Point(117, 4);
            this.pbDNSRetry.Name = "pbDNSRetry";
            this.pbDNSRetry.Size = new System.Drawing.Size(56, 20);
            this.pbDNSRetry.TabIndex = 60;
            this.pbDNSRetry.TabStop = false;
            this.pbDNSRetry.Visible = false;
            this.pbDNSRetry.Click += new System.EventHandler(this.pbDNSRetry_Click);
            // 
            // pnlDiagramContainer
            // 
            this.pnlDiagramContainer.Controls.Add(this.pnlCustomApp);
            this.pnlDiagramContainer.Location = new System.Drawing.Point(0, 0);
            this.pnlDiagramContainer.Name = "pnlDiagramContainer";
            this.pnlDiagramContainer.Size = new System.Drawing.Size(435, 188);
            this.pnlDiagramContainer.TabIndex = 56;
            // 
            // pnlCustomApp
            // 
            this.pnlCustomApp.Location = new System.Drawing.Point(0, 0);
            this.pnlCustomApp.Name = "pnlCustomApp";
            this.pnlCustomApp.Size = new System.Drawing.Size(430, 182);
            this.pnlCustomApp.TabIndex = 0;
            // 
            // ApplicationBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlStatusContainer);
            this.Controls.Add(this.pnlDiagramContainer);
            this.Name = "ApplicationBox";
            this.Size = new System.Drawing.Size(435, 219);
            this.pnlStatusContainer.ResumeLayout(false);
            this.pnlContain_DNS.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbDNSRetry)).EndInit();
            this.pnlDiagramContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
