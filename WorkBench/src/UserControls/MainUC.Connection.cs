/*
 * Runs the connection lifecycle of the main control: acting on a finished update check, connecting
 * to a real device or starting a simulation, and disconnecting. When an update check reports a
 * newer version, the control finds the installed product's uninstall GUID, downloads the update,
 * writes an XML hand-off file, starts the external updater and raises ThisClose. The connect and
 * simulate handlers set Statix.device and Statix.isSimMode and then call PerformConnection, which
 * lays out the header, builds the tabs, shows the overview and starts polling unless a Data Viewer
 * connection asked it not to. Disconnect reverses this: it stops polling, closes the connections
 * and restores the tab that was active before connecting. State is shared through the static
 * Statix fields and the currTab and preConnectTab fields.
 */
using Define;
using System;
using System.Collections.Generic;
using System.Drawing.Text;
using System.IO;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Define.ModbusMaster;
using Define.ProductInfo;
using Define.UICommon;
using WorkBench.DataClasses;
using WorkBench.Forms;
using WorkBench.HTML;
using WorkBench.UserControls.Configurator.DataViewer;
using WorkBench.UserControls.Configurator;
using WorkBench.UI.Configurator.ModemWiFi;
using Define.Utilities;


namespace WorkBench.UserControls
{
    public partial class MainUC :UserControl
    {
        /// <summary>
        /// Runs when the update check dialog closes. If a strictly newer version exists and the
        /// user agrees, it prepares a download folder, finds the install GUID in the registry and
        /// repeats the download dialog until it succeeds or the user declines. On success it writes
        /// updateRef.xml next to the downloaded updater, starts the updater and raises ThisClose.
        /// </summary>
        void UpdatesCheck_CheckCompleted(object sender, EventArgs e)
        {
            // Nothing happens unless the check dialog returned Yes and also flagged that the
            // product was found.
            if (upCheck.DialogResult == DialogResult.Yes && upCheck.productFound)
            {
                // CompareTo is greater than zero only when the latest version is strictly newer,
                // so equal versions produce no prompt.
                if (upCheck.gLatestVersion.CompareTo(upCheck.gCurrentVersion) > 0)
                {
                    DialogResult result = MyMessageBox.Show("New version " + upCheck.gLatestVersion + " is available. " +
                                                            "Would you like to download and install it?" +
                                                            "\n\nNote: All data and settings will be retained", MyMessageBox.Icons.EXCLAMATION,
                                                            MyMessageBox.Buttons.YES_NO);
                    if (result == DialogResult.Yes)
                    {
                        // The download folder sits under the roaming application data folder and
                        // is shared by every run.
                        string tempDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                        tempDir += @"\Sample Vendor\";
                        string dwnDir = tempDir + @"tempUpdateDir";

                        string exeLoc = System.Windows.Forms.Application.ExecutablePath;
                        // The executable path is split on the separator so the folder and the file
                        // name can be taken apart.
                        string[] exePath = exeLoc.Split(Path.DirectorySeparatorChar);
                        string currEXE = exePath[exePath.Length - 1];
                        string workDir = "";

                        for (int i = 0; i < exePath.Length - 2; i++)
                        {
                            workDir += exePath[i] + Path.DirectorySeparatorChar;
                        }

                        workDir += exePath[exePath.Length - 2];

                        string guid   = "";
                        string regCU  = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
                        bool   guidOK = false;

                        try
                        {
                            // Deletes any earlier download folder recursively before recreating
                            // it, so files from an older attempt are not left behind. Any
                            // exception here is ignored and the method carries on.
                            if (Directory.Exists(dwnDir))
                            {
                                Directory.Delete(dwnDir, true);
                            }

                            DirectoryInfo downloadDir = Directory.CreateDirectory(dwnDir);
                        }
                        catch (Exception ex)
                        {
                        }

                        // Scans the machine-wide uninstall entries for one whose DisplayName
                        // equals Statix.softwareName. The loop does not stop at a match, so the
                        // last matching entry sets the GUID.
                        using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(regCU))
                        {
                            foreach (string subKeyName in key.GetSubKeyNames())
                            {
                                using (Microsoft.Win32.RegistryKey subkey = key.OpenSubKey(subKeyName))
                                {
                                    Object displayName     = subkey.GetValue("DisplayName");
                                    Object uninstallString = subkey.GetValue("UninstallString");

                                    if (Statix.softwareName == (string)displayName)
                                    {
                                        // The GUID is taken from the uninstall command. For a
                                        // value like MsiExec.exe /X{AB-12}, splitting on '{' gives
                                        // two parts and the GUID becomes {AB-12}. If the text has
                                        // further braces, only the second part is used. An entry
                                        // with no brace leaves guidOK unchanged.
                                        string[] splStrArr = ((string)uninstallString).Split('{');

                                        if (splStrArr.Length > 1)
                                        {
                                            guid = "{" + splStrArr[1];
                                            guidOK = true;
                                        }
                                    }
                                }
                            }
                        }

                        // Without a GUID, no download is attempted. The updater is given this GUID
                        // in the XML below.
                        if (!guidOK)
                        {
                            MyMessageBox.Show("Error finding software details in local registry", MyMessageBox.Icons.CROSS);
                        }
                        else
                        {
                            bool retryDownload = true;

                            // Each pass opens a new download dialog. The loop ends after a
                            // successful download or after any answer other than Yes to a retry
                            // prompt.
                            while (retryDownload)
                            {
                                // Both URLs are plain concatenations of the update site and the
                                // file names reported by the finished check.
                                Uri    updateURL  = new Uri(UpdatesCheck.updateSite + upCheck.fileName);
                                Uri    toolURL    = new Uri(UpdatesCheck.updateSite + upCheck.updaterName);
                                Version oldVersion = upCheck.gLatestVersion;

                                // The download dialog's result drives what follows: Yes means the
                                // download is complete, Abort is a timeout, Cancel is the user
                                // stopping it, Retry is a download error, and any other result is
                                // treated as a file that did not validate.
                                UpdatesCheck checkUpdates = new UpdatesCheck(toolURL, updateURL, oldVersion, workDir, dwnDir);
                                DialogResult result2 = checkUpdates.ShowDialog();

                                if (result2 == DialogResult.Yes)     //DOWNLOAD all ok.
                                {
                                    // now launch the updater part of Update Utility
                                    ConnectionStringSettings connectionSetting = ConfigurationManager.ConnectionStrings["SqliteConnection"];
                                    // The database location is the text after the first '=' in the
                                    // SqliteConnection string. For Data Source=C:\db\app.db this
                                    // gives C:\db\app.db. If the path itself contains '=', only
                                    // the part up to that character is kept.
                                    string connectionString  = connectionSetting.ConnectionString;
                                    string[] conStrSegments  = connectionString.Split('=');
                                    string dbLoc             = conStrSegments[1];

                                    List<string> updateInfo = new List<string>();
                                    updateInfo.Add("<UpdateInfo>");
                                    // Loc holds the centre of this control in its parent's
                                    // coordinates. With Location (100,50) and a size of 800x600 it
                                    // is written as 500,350.
                                    updateInfo.Add("<Loc>" +
                                                    (this.Location.X + this.Width / 2).ToString() + "," + (this.Location.Y + this.Height / 2).ToString() +
                                                    "</Loc>");
                                    updateInfo.Add("<Name>" + Statix.softwareName + "</Name>");
                                    updateInfo.Add("<Type>" + (Statix.softwareType).ToString() + "</Type>");
                                    updateInfo.Add("<GUID>" + guid + "</GUID>");
                                    updateInfo.Add("<ExeName>" + currEXE + "</ExeName>");
                                    updateInfo.Add("<WorkingDir>" + workDir + Path.DirectorySeparatorChar + "</WorkingDir>");
                                    updateInfo.Add("<DBLoc>" + dbLoc + "</DBLoc>");
                                    updateInfo.Add("<InstallTime>" + Define.Utilities.Helper.GetInstallTimeFromAppConfig() + "</InstallTime>");
                                    updateInfo.Add("</UpdateInfo>");

                                    string[] updateInfoSTR = new string[updateInfo.Count];

                                    for (int i = 0; i < updateInfo.Count; i++)
                                    {
                                        updateInfoSTR[i] = updateInfo[i];
                                    }

                                    // The hand-off file is written before the updater starts, so
                                    // it is already in the download folder when the updater
                                    // begins.
                                    System.IO.File.WriteAllLines(dwnDir + "\\updateRef.xml", updateInfoSTR);

                                    Process p = Process.Start(new ProcessStartInfo(dwnDir + "\\Update Utility.exe")
                                                              {
                                                                  Arguments = "-d36",
                                                                  WindowStyle = ProcessWindowStyle.Normal
                                                              });

                                    retryDownload = false;

                                    // Raising ThisClose after the updater starts lets the host
                                    // react, for example by closing, while the updater runs.
                                    if (ThisClose != null)
                                    {
                                        ThisClose(this, new EventArgs());
                                    }
                                }
                                else
                                {
                                    DialogResult resRetry = DialogResult.None;

                                    if (result2 == DialogResult.Abort)
                                    {
                                        resRetry = MyMessageBox.Show("Download timed out. Retry?", MyMessageBox.Icons.EXCLAMATION,
                                                                      MyMessageBox.Buttons.YES_NO);
                                    }
                                    else if (result2 == DialogResult.Cancel)
                                    {
                                        // Cancel ends the loop without asking the user again.
                                        resRetry = DialogResult.No;
                                    }
                                    else if (result2 == DialogResult.Retry)
                                    {
                                        resRetry = MyMessageBox.Show("An error occurred during the download. Retry?", MyMessageBox.Icons.EXCLAMATION,
                                                                      MyMessageBox.Buttons.YES_NO);
                                    }
                                    else
                                    {
                                        resRetry = MyMessageBox.Show("Error downloading the new version\nFile did not validate\nRetry?",
                                                                      MyMessageBox.Icons.EXCLAMATION, MyMessageBox.Buttons.YES_NO);
                                    }

                                    // Only a Yes answer starts another download pass.
                                    retryDownload = resRetry == DialogResult.Yes;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles a connection that was already made elsewhere. It clears simulation mode, records
        /// Connect as the tab to return to after a disconnect, and passes false so that
        /// PerformConnection starts polling.
        /// </summary>
        private void Connect_ToolBox_SuccConnection(object sender, EventArgs e)
        {
            Statix.isSimMode     = false;
            this.preConnectTab = Tab.CONNECT;
            PerformConnection(false);
        }

        /// <summary>
        /// Reads the device through the connect dialog. On failure it shows the error, or a default
        /// message if the error is empty, and closes the connections. On success it may ask for the
        /// device lock password and check whether the Data Viewer must be used before it finishes
        /// the connection.
        /// </summary>
        private void connectWorkBenchUC_ConnectClicked(object sender, EventArgs e)
        {
            Statix.isSimMode         = false;
            this.preConnectTab     = Tab.CONNECT;
            string errMsg            = "";

            if (!WorkBench_AttemptConnection(ref errMsg))
            {
                if (errMsg == "")
                {
                    errMsg = "Error connecting to device";
                }

                MyMessageBox.Show(errMsg, MyMessageBox.Icons.CROSS);
                TcpRtuWrap.CloseConnections();
            }
            else
            {
                loggingUC.UpdateTimeLabel();

                //if the loading Bin mode is selected
                if (connectWorkBenchUC.isRepair)
                {
                    connectWorkBenchUC.isRepair = false;
                    this.currTab              = Tab.DATAVIEWER;
                    PerformConnection(true);
                    SetupContentPanel_DataViewer(true);

                    LoadDataviewerOnline();
                }
                else
                {
                    if (Statix.device.isLocked)
                    {
                        //first check database to see if device has lockstring
                        string pwd = "";

                        // The user is asked for the password only when no password is stored for
                        // this serial or the stored one differs from the device's lock string.
                        // Cancelling or failing the prompt closes the connection and abandons the
                        // connect.
                        if (!DBMethods.GetDeviceLockPassword(Statix.device.serial, ref pwd) || pwd != Statix.device.lockString)
                        {
                            if (!ValidateDeviceLockPass())
                            {
                                TcpRtuWrap.CloseConnections();
                                return;
                            }
                        }
                    }

                    bool performedLogin = false;

                    //latest firmware requires that simulator connects before viewing in Data Viewer
                    if (Statix.device.isZenVersionAtLeast806)
                    {
                        //first compare the PC ID stored in the device
                        string pcIDDevice = "";
                        // Reads 15 text registers holding the PC ID last stored on the device and
                        // compares them with this PC's pcID. The choice dialog is considered only
                        // when they differ.
                        TcpRtuWrap.ReadTextRegisters(RegMaps.RegMap_Zen16.lastCalibratedPCID, 15, ref pcIDDevice);

                        if (pcIDDevice != pcID)
                        {
                            ushort[] regVal = null;

                            // If the timer register cannot be read, or reads zero, the connection
                            // continues as normal.
                            if (TcpRtuWrap.ReadRegisterBlock(ref regVal, RegMaps.RegMap_Zen16.calibrationLockTimer, 1))
                            {
                                if (regVal[0] > 0)
                                {
                                    DataViewerOrCancel_Dialog dvOrCancel = new DataViewerOrCancel_Dialog();
                                    DialogResult result = dvOrCancel.ShowDialog();

                                    if (result == DialogResult.Cancel)
                                    {
                                        TcpRtuWrap.CloseConnections();
                                        return;
                                    }
                                    else
                                    {
                                        // Choosing the Data Viewer sets currTab before
                                        // PerformConnection, so SetupZen16Tabs keeps the Data
                                        // Viewer tab instead of switching to Overview.
                                        performedLogin   = true;
                                        this.currTab = Tab.DATAVIEWER;
                                    }
                                }
                            }
                        }
                    }

                    // performedLogin also decides whether polling starts: when it is true,
                    // PerformConnection leaves polling off and the Data Viewer is loaded instead.
                    PerformConnection(performedLogin);

                    if (performedLogin)
                    {
                        SetupContentPanel_DataViewer(true);

                        LoadDataviewerOnline();
                    }
                }
            }
        }

        /// <summary>
        /// Starts simulation mode with a new Device of the chosen type and its simulation
        /// configuration. This must happen before PerformConnection, which reads Statix.device
        /// throughout.
        /// </summary>
        private void simulationUC_SimulateClicked(object sender, EventArgs<DeviceType> eDevice)
        {
            Statix.isSimMode = true;
            preConnectTab    = Tab.SIMULATOR;

            Statix.device = new Device(eDevice.value);
            Statix.device.AssignSimulationConfig();

            PerformConnection(false);     //Swap out the UserControls
        }
        
        /// <summary>
        /// Returns false without touching err if the connection settings cannot be saved. Otherwise
        /// a modal read dialog reads the device configuration, and its error text and success flag
        /// are read after the dialog closes.
        /// </summary>
        bool WorkBench_AttemptConnection(ref string err)
        {
            if (!connectWorkBenchUC.SaveConSett()) return false;

            ReadWriteStatus readDevice = new ReadWriteStatus(ConTask.CONFIG_READ_WORKBENCH);
                                         

            readDevice.ShowDialog();

            err = readDevice.err;

            return readDevice.success;
        }

        /// <summary>
        /// Switches the UI into the connected state for whatever device is in Statix.device.
        /// Drawing is suspended around the layout changes. isDVConnection set to true leaves
        /// polling stopped so the caller can load the Data Viewer first.
        /// </summary>
        void PerformConnection(bool isDVConnection)
        {
            SuspendDrawing(this);

            // A second Device is built from the current one and the serial is recorded before the
            // state becomes CONNECTED.
            Statix.deviceAlt = new Device(Statix.device, false);
            Statix.devSerial = Statix.device.serial;
            Statix.appState  = APPSTATE.CONNECTED;

            polling.ResetValues();

            //In order for all pages to start initialized to something, use the first channel for all
            string firstChannel = "1";

            // The first four pages get channel "1". The chained assignment sets relays to "A" and
            // also changes firstChannel to "A", so retransmission and digital inputs get "A". Each
            // default is then replaced by the first entry of the matching device list when that
            // list is not empty.
            totalizersUC.selChannel  = firstChannel;
            setpointsUC.selChannel   = firstChannel;
            outputUC.selChannel      = firstChannel;
            inputsUC.selChannel      = firstChannel;
            relaysUC.selChannel      = firstChannel = "A";
            retransmissionUC.selChannel = firstChannel;
            digitalInputsUC.selChannel  = firstChannel;

            if (Statix.device.listIMdata.Count > 0)
            {
                inputsUC.selChannel = Statix.device.listIMdata[0].channel;
            }

            if (Statix.device.listSPdata.Count > 0)
            {
                setpointsUC.selChannel = Statix.device.listSPdata[0].channel;
            }

            if (Statix.device.listTotData.Count > 0)
            {
                totalizersUC.selChannel = Statix.device.listTotData[0].channel;
            }

            if (Statix.device.listDIdata.Count > 0)
            {
                digitalInputsUC.selChannel = Statix.device.listDIdata[0].channel;
            }

            if (Statix.device.listAOData.Count > 0)
            {
                retransmissionUC.selChannel = Statix.device.listAOData[0].channel;
            }

            if (Statix.device.listRelayData.Count > 0)
            {
                relaysUC.selChannel = Statix.device.listRelayData[0].channel;
            }

            // The label text depends on the mode and connection type. A connection type not listed
            // here leaves the previous text in place.
            if (Statix.isSimMode)
            {
                lblConnectionInfo.Text = "Simulating " + Statix.device.modelName;
            }
            else if (TcpRtuWrap.conType == ConType.RTU || TcpRtuWrap.conType == ConType.PROG_PORT)
            {
                lblConnectionInfo.Text = "Connected: " + TcpRtuWrap.comPort;
            }
            else if (TcpRtuWrap.conType == ConType.TCP || TcpRtuWrap.conType == ConType.MODEM)
            {
                lblConnectionInfo.Text = "Connected:  " + TcpRtuWrap.ipAdd;
            }

            // Right-aligns the label inside the header controls panel with a 10-pixel margin. This
            // uses the label width after its text has changed.
            lblConnectionInfo.Location = new Point(pnlHeaderControls.Width - lblConnectionInfo.Width - 10, lblConnectionInfo.Location.Y);
            lblConnectionInfo.Visible  = true;

            pnlDisconnect.Location = new Point(pnlHeaderControls.Width - pnlDisconnect.Width - 10, pnlDisconnect.Location.Y);

            //set connected LED
            string connStatusImg  = Statix.filePath_Gen;
            // Picks the simulated or the real connection image. The path is also stored in Tag
            // alongside the background image.
            connStatusImg         += (Statix.isSimMode) ? imgStatusConnectedSim : imgStatusConnected;
            this.pnlConnStatus.BackgroundImage = Image.FromFile(connStatusImg);
            this.pnlConnStatus.Tag             = connStatusImg;

            // With the browser display shown, the status image sits 10 pixels to its left.
            // Otherwise it is 15 pixels from the control's right edge.
            if (Statix.device.isMerlinSentry)
            {
                browserTopDisplay.Visible = true;
                pnlConnStatus.Location    = new Point(browserTopDisplay.Location.X - pnlConnStatus.Width - 10, pnlConnStatus.Location.Y);
            }
            else
            {
                browserTopDisplay.Visible = false;
                pnlConnStatus.Location    = new Point(this.Width - pnlConnStatus.Width - 15, pnlConnStatus.Location.Y);
            }

            SetupHeaderTile(Statix.isSimMode);

            //Disconnect/Exit Simulation
            string dcImgLoc = Statix.filePath_Gen;
            dcImgLoc += (Statix.isSimMode) ? "btn23_ExitSimulation.png" : "btn23_Disconnect.png";

            Image dcImg            = Image.FromFile(dcImgLoc);
            pnlDisconnect.Size       = dcImg.Size;
            pnlDisconnect.BackgroundImage = dcImg;
            pnlDisconnect.Location       = new Point(pnlHeaderControls.Width - pnlDisconnect.Width - 10, pnlDisconnect.Location.Y);


            // The header controls panel is placed directly to the left of the status image, so
            // this line must follow the status image positioning above.
            pnlHeaderControls.Location = new Point(pnlConnStatus.Location.X - pnlHeaderControls.Width, pnlHeaderControls.Location.Y);

            pnlConnStatus.Visible    = true;
            pnlHeaderControls.Visible = true;
            pnlOfflineDataSource.Visible = false;


            // This runs after the disconnect panel is positioned, because in configure mode the
            // mode toggles are anchored to that panel.
            ToggleViewConfigureMode();

            SetupZen16Tabs();

            //refresh data for overview page and go to the overview page
            overview_Zen16UC.SetupUI(Statix.device);

            // The Overview page and its browser help are shown only in configure mode. The apply
            // bar uses the Overview theme even when Overview is not the first tab.
            if (!Statix.isViewMode)
            {
                //home button has to match currently selected tab even if we're going to go to the Overview tab because there are cases where the 
                //Overview tab is not top left (like Theta)
                ChangeApplyBarImages(Tab.OVERVIEW);

                browser.Url        = new Uri(HTMLHelper.urlDir + HTMLHelper.urlOverview_Zen);
                showBrowser        = browser.Visible = true;
                ShowUCinPanel(pnlContent, overview_Zen16UC, true);
            }

            Define.Utilities.Helper.InvalidateAndRefreshControl(this);
            ResumeDrawing(this);

            //start polling. if dataviewer connection, controller will leave LiveValues stopped until performconnection is done executing
            if (!isDVConnection)
            {
                TogglePolling(true);
            }
        }

        /// <summary>
        /// Builds the header image name. For example, a simulation gives bg_tileHeader_Sim.png and
        /// a real device gives bg_tileHeader.png.
        /// </summary>
        private void SetupHeaderTile(bool simBanner)
        {
            string imgStr = Statix.filePath_Gen + "bg_tileHeader";

            if (simBanner)
            {
                imgStr += "_Sim";
            }

            imgStr += ".png";

            this.pnlHeader.BackgroundImage = Image.FromFile(imgStr);
        }

        /// <summary>
        /// In simulation mode both mode toggles are hidden, because the assignment evaluates to
        /// false. Otherwise the active mode's image gets the _Selected suffix. The configure toggle
        /// is right-anchored 10 pixels from the disconnect panel, or from the header edge in view
        /// mode, and the view toggle sits directly to its left. For example, in view mode with a
        /// header 400 wide and a toggle 80 wide, configure is placed at x 310.
        /// </summary>
        private void ToggleViewConfigureMode()
        {
            if (Statix.isSimMode)
            {
                this.pnlViewMode.Visible = this.pnlConfigureMode.Visible = !Statix.isSimMode;
            }
            else
            {
                string viewMode         = "toggle_ViewMode";
                string configMode       = "toggle_Configure";

                if (Statix.isViewMode)
                {
                    viewMode += "_Selected";
                }
                else
                {
                    configMode += "_Selected";
                }

                viewMode   += ".png";
                configMode += ".png";

                this.pnlViewMode.BackgroundImage      = Image.FromFile(Statix.filePath_WorkBench + viewMode);
                this.pnlConfigureMode.BackgroundImage = Image.FromFile(Statix.filePath_WorkBench + configMode);

                int x = 0;

                //Showing configure mode? add the disconnect button as another anchor
                if (Statix.isViewMode)
                {
                    this.pnlDisconnect.Visible = false;
                    x = this.pnlHeaderControls.Width - 10;
                }
                else
                {
                    this.pnlDisconnect.Visible = true;
                    x = this.pnlDisconnect.Location.X - 10;
                }

                this.pnlConfigureMode.Location = new Point(x - this.pnlConfigureMode.Width, this.pnlConfigureMode.Location.Y);
                this.pnlViewMode.Location      = new Point(this.pnlConfigureMode.Location.X - this.pnlViewMode.Width, this.pnlViewMode.Location.Y);
            }
        }

        /// <summary>
        /// Loads the plugin UI for the device's macros and then builds its tab list. currTab is
        /// reset to Overview only when it is unset or still a pre-connection tab, so a tab such as
        /// the Data Viewer chosen earlier is kept.
        /// </summary>
        public void SetupZen16Tabs()
        {
            managePlugins.LoadUI(Statix.device.baseMacro, Statix.device.customMacroType);

            List<Tab> listTabs = Statix.device.GetZenTabs();

            if (this.currTab == default(Tab) || this.currTab == Tab.CONNECT || this.currTab == Tab.SIMULATOR)
            {
                this.currTab = Tab.OVERVIEW;
            }

            AddTabsAndGetClickCoords_WorkBench(listTabs, this.currTab);
        }

        /// <summary>
        /// Restores the tab that was active before connecting and shows the matching pre-connection
        /// page. It then rebuilds the fixed list of four offline tabs.
        /// </summary>
        private void SetupTabs_NotConnected_WorkBench()
        {
            this.currTab = this.preConnectTab;

            UpdateBrowserToTab(this.preConnectTab);

            UserControl activeWPUC;

            if (this.preConnectTab == Tab.SIMULATOR)
            {
                activeWPUC = this.simulatorUC;
            }
            else
            {
                activeWPUC = this.connectWorkBenchUC;
            }

            ShowUCinPanel(this.pnlContent, activeWPUC, true);

            List<Tab> listTabs = new List<Tab>();
            listTabs.Add(Tab.CONNECT);
            listTabs.Add(Tab.SIMULATOR);
            listTabs.Add(Tab.DATAVIEWER);
            listTabs.Add(Tab.ABOUT);

            AddTabsAndGetClickCoords_WorkBench(listTabs, this.currTab);
        }

        /// <summary>
        /// Shows the unlock form modally inside a container whose OK and Cancel handlers are wired
        /// to the form's events. The result is read only after the dialog closes.
        /// </summary>
        bool ValidateDeviceLockPass()
        {
            Configurator.LockUnlock.UnlockConfiguration unlockConfig = new Configurator.LockUnlock.UnlockConfiguration(Statix.device.serial, Configurator.LockUnlock.LockType.DEVICE_LOCK, Statix.device.lockString, false, true);
            FormContainer fcPass = new FormContainer(unlockConfig, false);
            unlockConfig.UnlockClicked += fcPass.btnOK_Click;
            unlockConfig.CancelClicked += fcPass.btnCancel_Click;
            fcPass.ShowDialog();

            if (unlockConfig.successfulPassword)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Inputs and Advanced are always listed. Setpoints is added only when the hardware reports
        /// at least one relay. currTab falls back to Inputs when it is unset or a pre-connection
        /// tab.
        /// </summary>
        private void SetupTabsDependentOnHardware_Merlin()
        {
            List<Tab> listTabs = new List<Tab>();
            listTabs.Add(Tab.INPUTS);

            if (Statix.device.merlinSentryHardware.relays > 0)
            {
                listTabs.Add(Tab.SETPOINTS);
            }

            listTabs.Add(Tab.ADVANCED);

            if (this.currTab == default(Tab) || this.currTab == Tab.CONNECT || this.currTab == Tab.SIMULATOR)
            {
                this.currTab = Tab.INPUTS;
            }

            AddTabsAndGetClickCoords_ToolBox(listTabs, currTab);
        }

        /// <summary>
        /// Overview is always present. The other three tabs appear only for a P2P device.
        /// </summary>
        private void SetupTabs_P2P()
        {
            List<Tab> listTabs = new List<Tab>();

            listTabs.Add(Tab.OVERVIEW);

            if (Statix.device.isP2P)
            {
                listTabs.Add(Tab.INPUTS);
                listTabs.Add(Tab.SETPOINTS);
                listTabs.Add(Tab.ADVANCED);
            }

            if (this.currTab == default(Tab) || this.currTab == Tab.CONNECT || this.currTab == Tab.SIMULATOR)
            {
                this.currTab = Tab.OVERVIEW;
            }

            AddTabsAndGetClickCoords_ToolBox(listTabs, currTab);
        }

        /// <summary>
        /// When currTab must be reset, it takes the first tab in the list, so the list must not be
        /// empty in that case.
        /// </summary>
        private void SetupTabs_Gen(List<Tab> listTabs)
        {
            if (this.currTab == default(Tab) || this.currTab == Tab.CONNECT || this.currTab == Tab.SIMULATOR)
            {
                this.currTab = listTabs[0];
            }

            AddTabsAndGetClickCoords_ToolBox(listTabs, currTab);
        }

        private void pnlDisconnect_Click(object sender, EventArgs e)
        {
            Disconnect(false);
        }

        /// <summary>
        /// A forced disconnect skips the check for an active Data Viewer download.
        /// </summary>
        private void ForceDisconnect(object sender, EventArgs e)
        {
            Disconnect(true);
        }

        void HideSideNavPanels()
        {
            this.sideNavCh_ToolBoxUC.Visible      = this.sideNavCh_P2PSetpointsUC.Visible = 
            this.sideNavCh_WorkBenchUC.Visible = false;
        }

        /// <summary>
        /// Tears down the connected state in order. Altered values are checked while still
        /// connected, then polling stops before the connections close. Finally the offline tabs,
        /// the reset Data Viewer and the offline header are restored. appState stays DISCONNECTING
        /// until the end.
        /// </summary>
        public void Disconnect(bool forceDisconnect)
        {
            // A normal disconnect may be refused when the Data Viewer reports a download in
            // progress.
            if (!forceDisconnect && DataViewerIsDownloading(Tab.DISCONNECT))
            { return; }

            Statix.appState  = APPSTATE.DISCONNECTING;

            string devSer = "";

            CheckForAndSaveAltered(ref devSer); 

            TogglePolling(false);

            TcpRtuWrap.CloseConnections();

            HideSideNavPanels();

            this.pnlConnStatus.BackgroundImage     = Image.FromFile(Statix.filePath_Gen + imgStatusDisconnected);

            // Uses preConnectTab, so the user returns to either the Connect or the Simulator page.
            SetupTabs_NotConnected_WorkBench();

            if (this.dataViewerUC != null)
            {
                this.dataViewerUC.PausePoll();

                this.dataViewerUC.ResetDVState();
            }

            SetupContentPanel_DataViewer(false);

            DisableApply();

            this.pnlHeaderControls.Visible = this.pnlOfflineDataSource.Visible = false;
            SetupHeaderTile(false);

            Define.Utilities.Helper.InvalidateAndRefreshControl(this.pnlConnStatus);
            Define.Utilities.Helper.InvalidateAndRefreshControl(this.pnlHeaderControls);

            Statix.appState = APPSTATE.DISCONNECTED;
            // Simulation mode is cleared last, after the header has already been set to the
            // non-simulation image.
            Statix.isSimMode   = false;
        }

        void SideNavCh_WorkBench_UpdateLiveVals(object sender, EventArgs e)
        {
            //force a live values update since tab hasn't changed
            UpdateLiveValuesFromTab(currTab);
        }

        /// <summary>
        /// Returns true when the tab change may go ahead. A visible apply footer means there are
        /// pending changes. The dialog then applies them, discards them, or cancels, which returns
        /// false and keeps the current tab.
        /// </summary>
        bool ForceApplyChangesBeforeTabChange()
        {
            if (pnlApplyFooter.Visible)
            {
                string selImg        = "";
                Color  tabColor      = Color.LightGray;
                Color  bgColor       = Color.Black;
                GetApplyThemeFromCurrentTab(currTab, ref selImg, ref tabColor, ref bgColor);

                WorkBench.Forms.ApplyChanges ac = new WorkBench.Forms.ApplyChanges();

                // An empty image name leaves the dialog's default apply image in place.
                if (selImg != "")
                {
                    ac.pbApply.Image = Image.FromFile(Statix.filePath_Gen + selImg);
                }

                ac.ShowDialog();

                if (ac.result == WorkBench.Forms.ApplyChanges.Result.APPLY)
                {
                    ApplyChanges(true);

                    return true;
                }
                else if (ac.result == WorkBench.Forms.ApplyChanges.Result.DISCARD)
                {
                    DiscardChanges();

                    return true;
                }
                else
                {
                    return false;  //cancel
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Ignores clicks on the tab that is already selected, and clicks the user cancels in the
        /// apply dialog. Otherwise it swaps in the page for the clicked tab while drawing is
        /// suspended, and updates the browser help and the top navigation.
        /// </summary>
        void modemWiFi_TopNavUC_Tab_Click(object sender, EventArgs<ModemWiFiXPortTab> clickedTab)
        {
            if (clickedTab.value == modemWiFi_TopNavUC.currTab)
            { return; }

            if (!ForceApplyChangesBeforeTabChange())
            { return; }

            SuspendDrawing(this);

            UpdateBrowserToTab(clickedTab.value);

            switch (clickedTab.value)
            {
                case ModemWiFiXPortTab.MODEM:

                    ShowUCinPanel(this.pnlContent, this.modemSetupUC, true);
                    this.modemSetupUC.CustomizeHTML();
                    break;

                case ModemWiFiXPortTab.WIFI:

                    ShowUCinPanel(this.pnlContent, this.wifiSetupUC, true);
                    this.wifiSetupUC.CustomizeHTML();
                    break;

                case ModemWiFiXPortTab.XPORT_PRO:

                    ShowUCinPanel(this.pnlContent, this.xportProSetupUC, true);
                    this.xportProSetupUC.CustomizeHTML();
                    break;

                case ModemWiFiXPortTab.REMOTE_ACCESS:

                    ShowUCinPanel(this.pnlContent, this.modemWifi_Remote_UC, true);
                    this.modemWifi_Remote_UC.CustomizeHTML();
                    break;

                case ModemWiFiXPortTab.CONTACTS:

                    ShowUCinPanel(this.pnlContent, this.modemWifi_ContactsUC, true);
                    this.modemWifi_ContactsUC.CustomizeHTML();
                    break;

                case ModemWiFiXPortTab.ALARMS:

                    ShowUCinPanel(this.pnlContent, this.modemWifi_AlarmsUC, true);
                    this.modemWifi_AlarmsUC.CustomizeHTML();
                    break;

                case ModemWiFiXPortTab.DATALOG:

                    ShowUCinPanel(this.pnlContent, this.modemWifi_DataLogUC, true);
                    this.modemWifi_DataLogUC.CustomizeHTML();
                    break;

                case ModemWiFiXPortTab.SERVER_UPDATE:

                    ShowUCinPanel(this.pnlContent, this.modemWifi_ServerUpdatesUC, true);
                    this.modemWifi_ServerUpdatesUC.CustomizeHTML();
                    break;

                case ModemWiFiXPortTab.XIVELY:

                    ShowUCinPanel(this.pnlContent, this.xivelyUC, true);

                    break;
            }

            this.modemWiFi_TopNavUC.SelectTab(clickedTab.value);
            this.modemWiFi_TopNavUC.Visible = true;
            this.modemWiFi_TopNavUC.BringToFront();
            this.browser.Visible              = showBrowser;
            this.pnlContentSideBar.BringToFront();

            Define.Utilities.Helper.InvalidateAndRefreshControl(this);
            // Pending messages are processed before drawing resumes, so the refreshed controls
            // paint as one update.
            Application.DoEvents();
            ResumeDrawing(this);
        }

        void RemoteIO_TopNav_IOSetup_Click(object sender, EventArgs e)
        {
            // Shows the remote IO setup page and records it as the current remote IO tab, keeping
            // the top navigation and sidebar in front.
            ShowUCinPanel(this.pnlContent, this.remoteIOSetup, true);
            this.remoteIOSetup.CustomiseHTML();

            this.currRemIOTab = RemoteIOTab.SETUP;
            this.remoteIO_TopNavUC.Visible = true;
            this.remoteIO_TopNavUC.BringToFront();
            this.pnlContentSideBar.Visible = true;
            this.pnlContentSideBar.BringToFront();

            Define.Utilities.Helper.InvalidateAndRefreshControl(this);
        }

        void RemoteIO_TopNav_IOStatus_Click(object sender, EventArgs e)
        {
            ShowUCinPanel(pnlContent, ioStatus, true);
            ioStatus.CustomiseHTML();

            this.currRemIOTab = RemoteIOTab.STATUS;
            this.remoteIO_TopNavUC.Visible = true;
            this.remoteIO_TopNavUC.BringToFront();
            this.pnlContentSideBar.Visible = true;
            this.pnlContentSideBar.BringToFront();

            Define.Utilities.Helper.InvalidateAndRefreshControl(this);
        }

        void AdvancedUC_ToolBox_ToggleComms(object sender, EventArgs<bool> e)
        {
            TogglePolling(e.value);
        }

        void Gen_EnableApply(object sender, EventArgs e)
        {
            EnableApply();
        }

        /// <summary>
        /// Hides the safety warning as soon as an edit enables Apply.
        /// </summary>
        void Overview_Zigbee_EnableApply(object sender, EventArgs e)
        {
            this.overview_ZigbeeUC.pnlSafetyWarning.Visible = false;

            Gen_EnableApply(sender, e);
        }

        /// <summary>
        /// Copies the font bytes into unmanaged memory and registers them twice: once with GDI
        /// through AddFontMemResourceEx and once in a PrivateFontCollection. The memory block and
        /// the collection are released only when this control is disposed, so the returned family
        /// stays usable until then. The data must contain at least one font family for index 0.
        /// </summary>
        private FontFamily AssignFont(byte[] resourceFont)
        {
            //now copy the bytes to a pointer
            byte[] arrFont = resourceFont;

            int arrLength = resourceFont.Length;

            IntPtr fntPtr = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(arrLength);

            System.Runtime.InteropServices.Marshal.Copy(arrFont, 0, fntPtr, arrLength);

            uint count = 0;

            AddFontMemResourceEx(fntPtr, (uint)arrFont.Length, IntPtr.Zero, ref count);

            PrivateFontCollection ctdFont = new PrivateFontCollection();

            ctdFont.AddMemoryFont(fntPtr, arrLength);

            this.Disposed += (s, e) =>
            {
                ctdFont.Dispose();
                System.Runtime.InteropServices.Marshal.FreeCoTaskMem(fntPtr);
            };

            return ctdFont.Families[0];
        }

        /// <summary>
        /// Hides every control in the panel and shows only the requested one, optionally moving it
        /// to the top left. The sidebar is placed one pixel inside the panel's right edge and
        /// brought to the front.
        /// </summary>
        void ShowUCinPanel(Panel pnl, UserControl uc, bool alignTopLeft)
        {
            for (int i = 0; i < pnl.Controls.Count; i++)
            {
                pnl.Controls[i].Visible = false;
            }

            uc.Visible = true;

            if (alignTopLeft)
            {
            	uc.Location = new Point(0, 0);
            }

            uc.BringToFront();

            this.pnlContentSideBar.Visible = true;
            this.pnlContentSideBar.Location = new Point(pnl.Width - 1, 0);
            this.pnlContentSideBar.BringToFront();

            Define.Utilities.Helper.InvalidateAndRefreshControl(pnl);
        }

        /// <summary>
        /// Requires the browser document to be loaded and to contain an element with that id.
        /// </summary>
        void EditHtmlTag(string tagId, string attrib, string value)
        {
            browser.Document.GetElementById(tagId).SetAttribute(attrib, value);
        }

        /// <summary>
        /// Only an online Data Viewer source is reset. Offline sources keep their state.
        /// </summary>
        void ResetOnlineDataviewing(object sender, EventArgs e)
        {
            if (this.dataViewerUC != null && dataViewerUC.sourceType == DVSourceType.ONLINE)
            {
                this.dataViewerUC.ResetDVState();
            }
        }
    }
}
