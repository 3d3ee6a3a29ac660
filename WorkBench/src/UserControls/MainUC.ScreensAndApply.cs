using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Net.NetworkInformation;
using System.Windows.Forms;

using Define.MacroWriter;
using Define.Utilities;
using Define.UICommon;

using WorkBench.ComClasses;
using WorkBench.DataClasses;
using WorkBench.HTML;
using WorkBench.UI.Configurator;
using WorkBench.UI.Configurator.ModemWiFi;
using WorkBench.UI.UserControls_Gen;
using WorkBench.UserControls.Configurator;
using WorkBench.UserControls.Configurator.DataViewer;

namespace WorkBench.UserControls
{
    public partial class MainUC : UserControl
    {
        #region Fields
        private System.ComponentModel.IContainer components;
        private bool drawingSuspended = false;
        private Tab _currTab = Tab.NULL;
        private Tab prevTab = Tab.NULL;

        /// <summary>
        /// One row per tab in the strip: { Tab, Image, drawY, clickMinY, clickMaxY }.
        /// </summary>
        private List<object[]> tabClickCoords = new List<object[]>();
        private bool showBrowser = false;
        /// <summary>
        /// The div to scroll to and select once the page being loaded is complete; "" for none.
        /// </summary>
        private string postRefreshDivScroll = "";
        private Uri loadedUrl = null;
        private List<ScriptExecution> pendingScripts = new List<ScriptExecution>();
        private Tab pendingTabClick = Tab.NULL;
        /// <summary>
        /// The tab shown while no device is connected: Connect, or Simulator after a simulation.
        /// </summary>
        private Tab preConnectTab = Tab.CONNECT;
        private RemoteIOTab currRemIOTab = RemoteIOTab.SETUP;
        private string pcID = "";
        private bool firstGraph = true;
        private bool signalIsIncrementing = true;
        private TimeSpan signalStrengthUpdateInterval = new TimeSpan(0, 0, 0, 0, 500);
        private DateTime dtLastSimSignalUpdate = DateTime.Now;
        /// <summary>
        /// The DNS status a simulated modem or WiFi plugin reports: 3, operational.
        /// </summary>
        private byte dnsState = 3;
        private ConfigPolling polling = new ConfigPolling();

        public WebKit.WebKitBrowser browser;
        private WebKit.WebKitBrowser browserTopDisplay;
        private CustomPictureBoxUC custPB_Tabs;

        private Connect_WorkBenchUC connectWorkBenchUC;
        private SimulatorUC simulatorUC;
        private Overview_Zen16UC overview_Zen16UC;
        private PortsUC portsUC;
        private InputsUC inputsUC;
        private OutputUC outputUC;
        private DigitalInputsUC digitalInputsUC;
        private TotalizersUC totalizersUC;
        private RetransmissionUC retransmissionUC;
        private SetpointsUC setpointsUC;
        private RelaysUC relaysUC;
        private LoggingUC loggingUC;
        private ManagePluginsUC managePlugins;
        private RemoteIO_SetupUC remoteIOSetup;
        private RemoteIO_StatusUC ioStatus;
        private RemoteIO_TopNavUC remoteIO_TopNavUC;
        private ModemWiFi_TopNavUC modemWiFi_TopNavUC;
        private Modem_SetupUC modemSetupUC;
        private WiFi_SetupUC wifiSetupUC;
        private XPortPro_SetupUC xportProSetupUC;
        private ModemWiFi_RemoteUC modemWifi_Remote_UC;
        private ModemWiFi_ContactsUC modemWifi_ContactsUC;
        private ModemWiFi_AlarmsUC modemWifi_AlarmsUC;
        private ModemWiFi_DataLogUC modemWifi_DataLogUC;
        private ModemWiFi_ServerUpdatesUC modemWifi_ServerUpdatesUC;
        public Xively xivelyUC;
        public SideNavCh_WorkBenchUC sideNavCh_WorkBenchUC;
        public SideNavChannels sideNavCh_ToolBoxUC;
        private SideNavChannels sideNavCh_P2PSetpointsUC;
        private LoadingUC loadingUC;
        private AutoConnectFailedUC autoConnectFailed;
        private Connect_ToolBoxUC connectToolBoxUC;
        private Overview_ZigbeeUC overview_ZigbeeUC;
        private Advanced_ToolBoxUC advancedToolBoxUC;
        #endregion Fields

        public MainUC()
        {
            // pnlContent's SizeChanged handler centres this panel, and InitializeComponent already
            // resizes pnlContent.
            autoConnectFailed = new AutoConnectFailedUC();

            InitializeComponent();

            // Help pane on the right; the header display only shows for Merlin/Sentry devices.
            browser = new WebKit.WebKitBrowser();
            browser.Dock = DockStyle.Fill;
            browser.Parent = pnlBrowserContainer;
            browser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(browser_DocumentCompleted);
            browserTopDisplay = new WebKit.WebKitBrowser();
            browserTopDisplay.Size = new Size(200, 56);
            browserTopDisplay.Location = new Point(pnlConnStatus.Location.X - browserTopDisplay.Width - 10, 6);
            browserTopDisplay.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            browserTopDisplay.Visible = false;
            browserTopDisplay.Parent = pnlHeader;
            browserTopDisplay.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(browserTopDisplay_DocumentCompleted);

            // The tab strip down the left side.
            custPB_Tabs = new CustomPictureBoxUC();
            custPB_Tabs.AutomaticRedraw = false;
            custPB_Tabs.Parent = pnlZen16nav;
            custPB_Tabs.Location = new Point(0, 0);
            custPB_Tabs.MouseClick += new MouseEventHandler(custPB_Tabs_WorkBench_MouseClick);

            polling.Completed += new EventHandler<EventArgs<bool>>(polling_Completed);

            #region screens
            connectWorkBenchUC = new Connect_WorkBenchUC();
            connectWorkBenchUC.ConnectClicked += new EventHandler(connectWorkBenchUC_ConnectClicked);
            connectWorkBenchUC.TabChanged += new EventHandler(connectWorkBenchUC_TabChanged);
            simulatorUC = new SimulatorUC();
            simulatorUC.SimulateClicked += new EventHandler<EventArgs<Define.ProductInfo.DeviceType>>(simulationUC_SimulateClicked);

            overview_Zen16UC = new Overview_Zen16UC();
            portsUC = new PortsUC();
            portsUC.ConfigureLinkClicked += new EventHandler(Ports_ConfigureLinkClicked);
            inputsUC = new InputsUC();
            outputUC = new OutputUC();
            digitalInputsUC = new DigitalInputsUC();
            totalizersUC = new TotalizersUC();
            retransmissionUC = new RetransmissionUC();
            setpointsUC = new SetpointsUC();
            relaysUC = new RelaysUC();
            loggingUC = new LoggingUC();
            managePlugins = new ManagePluginsUC();
            managePlugins.WriteCustom += new EventHandler(managePlugins_WriteCustom);
            remoteIOSetup = new RemoteIO_SetupUC();
            remoteIOSetup.Disconnect += new EventHandler(RemoteIO_Setup_Disconnect);
            ioStatus = new RemoteIO_StatusUC();
            modemSetupUC = new Modem_SetupUC();
            wifiSetupUC = new WiFi_SetupUC();
            xportProSetupUC = new XPortPro_SetupUC();
            modemWifi_Remote_UC = new ModemWiFi_RemoteUC();
            modemWifi_ContactsUC = new ModemWiFi_ContactsUC();
            modemWifi_AlarmsUC = new ModemWiFi_AlarmsUC();
            modemWifi_DataLogUC = new ModemWiFi_DataLogUC();
            modemWifi_ServerUpdatesUC = new ModemWiFi_ServerUpdatesUC();
            xivelyUC = new Xively();
            xivelyUC.WriteCustomFields += new EventHandler(xivelyUC_WriteCustomFields);

            remoteIO_TopNavUC = new RemoteIO_TopNavUC();
            remoteIO_TopNavUC.IOSetup_Click += new EventHandler(RemoteIO_TopNav_IOSetup_Click);
            remoteIO_TopNavUC.IOStatus_Click += new EventHandler(RemoteIO_TopNav_IOStatus_Click);
            modemWiFi_TopNavUC = new ModemWiFi_TopNavUC();
            modemWiFi_TopNavUC.Tab_Click += new EventHandler<EventArgs<ModemWiFiXPortTab>>(modemWiFi_TopNavUC_Tab_Click);
            sideNavCh_WorkBenchUC = new SideNavCh_WorkBenchUC();
            sideNavCh_WorkBenchUC.ChannelSelected += new EventHandler<EventArgs<string>>(ChannelSelected);
            sideNavCh_WorkBenchUC.UpdateLiveValsEvent += new EventHandler(SideNavCh_WorkBench_UpdateLiveVals);
            sideNavCh_ToolBoxUC = new SideNavChannels(SideNavChannels.NavType.TOOLBOX_GEN);
            sideNavCh_P2PSetpointsUC = new SideNavChannels(SideNavChannels.NavType.P2P_SETPOINTS);

            loadingUC = new LoadingUC();
            autoConnectFailed.RetryClicked += new EventHandler(autoConnectFailed_RetryClicked);
            autoConnectFailed.RepairClicked += new EventHandler(autoConnectFailed_RepairClicked);
            autoConnectFailed.AltSourceClicked += new EventHandler(autoConnectFailed_AltSourceClicked);

            connectToolBoxUC = new Connect_ToolBoxUC();
            overview_ZigbeeUC = new Overview_ZigbeeUC();
            advancedToolBoxUC = new Advanced_ToolBoxUC();

            UserControl[] allUCs = {
                connectWorkBenchUC, simulatorUC, overview_Zen16UC, portsUC, inputsUC, outputUC, digitalInputsUC,
                totalizersUC, retransmissionUC, setpointsUC, relaysUC, loggingUC, managePlugins, remoteIOSetup, ioStatus,
                modemSetupUC, wifiSetupUC, xportProSetupUC, modemWifi_Remote_UC, modemWifi_ContactsUC, modemWifi_AlarmsUC,
                modemWifi_DataLogUC, modemWifi_ServerUpdatesUC, xivelyUC, remoteIO_TopNavUC, modemWiFi_TopNavUC,
                sideNavCh_WorkBenchUC, sideNavCh_ToolBoxUC, sideNavCh_P2PSetpointsUC, loadingUC, autoConnectFailed,
                connectToolBoxUC, overview_ZigbeeUC, advancedToolBoxUC };

            // The screens sit in pnlContent, so each reaches this control as Parent.Parent. Every
            // panel that shows beside the help page drives it through these events.
            foreach (UserControl uc in allUCs)
            {
                AssignContentPanelAsParentAndHideUC(uc);

                ContentUC contentUC = uc as ContentUC;
                if (contentUC != null)
                {
                    contentUC.ToggleDivVisEvent += new EventHandler<EventArgs<string, bool>>(TabGen_ToggleDivVis);
                    contentUC.SelectDivEvent += new EventHandler<EventArgs<string, bool>>(TabGen_SelectDiv);
                    contentUC.ScrollToDivEvent += new EventHandler<EventArgs<string>>(TabGen_ScrollToDiv);
                }

                BaseTabClassUC tabUC = uc as BaseTabClassUC;
                if (tabUC != null)
                {
                    tabUC.EnableApply += new EventHandler(Gen_EnableApply);
                    tabUC.GoToPageScrollToDivAndSelectEvent += new EventHandler<EventArgs<string, string>>(TabGen_GoToPageScrollToDivAndSelect);
                    tabUC.BrowserUpdateWiringEvent += new EventHandler<EventArgs<string, string>>(TabGen_BrowserUpdateWiring);
                    tabUC.BrowserUpdateImageEvent += new EventHandler<EventArgs<string, string>>(TabGen_BrowserUpdateImage);
                    tabUC.BrowserSetIDsTextContentEvent += new EventHandler<EventArgs<string, string>>(TabGen_BrowserSetIDsTextContent);
                    tabUC.ToggleComms += new EventHandler<EventArgs<bool>>(ToggleComms);
                }
            }
            #endregion screens

            // The data viewer's events are static: they are taken back when this control goes.
            SubscribeDataViewerEvents(true);
            this.Disposed += (s, e) => SubscribeDataViewerEvents(false);

            #region initial state
            DBMethods.GetViewModeStateAndPass(ref Statix.isViewMode, ref Statix.lockPass);
            pcID = GetPCID();

            pnlConnStatus.BackgroundImage = Image.FromFile(Statix.filePath_Gen + imgStatusDisconnected);
            pnlConnStatus.Tag = Statix.filePath_Gen + imgStatusDisconnected;
            SetupHeaderTile(false);
            SetupTabs_NotConnected_WorkBench();
            browser.Visible = showBrowser;

            // The update check runs once, shortly after the start.
            timerUpdates.Enabled = true;
            timerUpdates.Start();
            #endregion initial state
        }

        private void SubscribeDataViewerEvents(bool subscribe)
        {
            if (subscribe)
            {
                DataViewerUC.StateChanged += DataViewerUC_StateChanged;
                DataViewerUC.ProgressChanged += DataViewerUC_ProgressChanged;
                DataViewerUC.SourceChanged += UpdateStatusIconToMatchDVSource;
                DataViewerUC.TabChangeHasCanceledDownload += DataViewerUC_TabChangeHasCanceledDownload;
                DataViewerUC.ReturnToConnectTab += DisconnectAndReturnToConnectTab;
                DataViewerUC.ReturnToPreviousTab += DataViewerUC_ReturnToPreviousTab;
                DataViewerUC.ReloadDVOnline += DataViewerUC_ReloadDVOnline;
                DataViewerUC.Disconnect += ForceDisconnect;
            }
            else
            {
                DataViewerUC.StateChanged -= DataViewerUC_StateChanged;
                DataViewerUC.ProgressChanged -= DataViewerUC_ProgressChanged;
                DataViewerUC.SourceChanged -= UpdateStatusIconToMatchDVSource;
                DataViewerUC.TabChangeHasCanceledDownload -= DataViewerUC_TabChangeHasCanceledDownload;
                DataViewerUC.ReturnToConnectTab -= DisconnectAndReturnToConnectTab;
                DataViewerUC.ReturnToPreviousTab -= DataViewerUC_ReturnToPreviousTab;
                DataViewerUC.ReloadDVOnline -= DataViewerUC_ReloadDVOnline;
                DataViewerUC.Disconnect -= ForceDisconnect;
            }
        }

        /// <summary>
        /// The ID this PC writes into a Zen's configuration lock (15 text registers, 30
        /// characters at most): the hardware address of its first working network interface, or
        /// the machine name when it has none.
        /// </summary>
        private static string GetPCID()
        {
            string id = Environment.MachineName;
            try
            {
                foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    string mac = nic.GetPhysicalAddress().ToString();
                    if (nic.NetworkInterfaceType != NetworkInterfaceType.Loopback && nic.OperationalStatus == OperationalStatus.Up && mac != "")
                    {
                        id = mac;
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }
            return id.Length > 30 ? id.Substring(0, 30) : id;
        }

        #region Polling
        /// <summary>
        /// Off stops the poll timer, waits for a running poll and pauses the connected state; on
        /// restores the state held before the pause and restarts the timer while a device is
        /// connected.
        /// </summary>
        public void TogglePolling(bool on)
        {
            if (on)
            {
                if (Statix.appState == APPSTATE.PAUSED)
                {
                    Statix.appState = Statix.prePauseState;
                }
                if (Statix.appState == APPSTATE.CONNECTED || Statix.appState == APPSTATE.SEARCHING)
                {
                    timerPoll.Enabled = true;
                    timerPoll.Start();
                }
            }
            else
            {
                timerPoll.Stop();
                timerPoll.Enabled = false;
                polling.CancelPolling();

                if (Statix.appState == APPSTATE.CONNECTED || Statix.appState == APPSTATE.SEARCHING)
                {
                    Statix.prePauseState = Statix.appState;
                    Statix.appState = APPSTATE.PAUSED;
                }
            }
        }

        void ToggleComms(object sender, EventArgs<bool> e)
        {
            TogglePolling(e.value);
        }
        #endregion Polling

        #region Apply
        void EnableApply()
        {
            pnlApplyFooter.Visible = true;
            pnlApplyFooter.BringToFront();
        }

        /// <summary>
        /// Hides the footer and lets every screen raise EnableApply again on its next edit.
        /// </summary>
        void DisableApply()
        {
            pnlApplyFooter.Visible = false;
            foreach (Control c in pnlContent.Controls)
            {
                BaseTabClassUC tabUC = c as BaseTabClassUC;
                if (tabUC != null) tabUC.currentUIaltered = false;
            }
        }

        /// <summary>
        /// Writes what was edited (Statix.deviceAlt) to the device; a simulated device just takes
        /// the edits. Unless the tab is being left, the tab's screen is loaded again from the
        /// device as it now is. Returns whether the edits were taken.
        /// </summary>
        bool ApplyChanges(bool isTabChange)
        {
            TogglePolling(false);

            // The screens that keep their edits in their controls hand them to Statix.deviceAlt
            // first; one that refuses them (err) stops the apply.
            string err = "";
            bool ok = (!inputsUC.currentUIaltered || inputsUC.SaveUItoDataClass(ref err))
                && (!retransmissionUC.currentUIaltered || retransmissionUC.SaveAO_UItoDataClass(ref err))
                && (!modemSetupUC.currentUIaltered || modemSetupUC.SaveUItoDataClass(ref err))
                && (!wifiSetupUC.currentUIaltered || wifiSetupUC.SaveUItoDataClass(ref err))
                && (!xportProSetupUC.currentUIaltered || xportProSetupUC.SaveUItoDataClass(ref err))
                && (!modemWifi_AlarmsUC.currentUIaltered || modemWifi_AlarmsUC.SaveUItoDataClass(ref err))
                && (!modemWifi_ContactsUC.currentUIaltered || modemWifi_ContactsUC.SaveUItoDataClass(ref err))
                && (!modemWifi_ServerUpdatesUC.currentUIaltered || modemWifi_ServerUpdatesUC.SaveUItoDataClass(ref err))
                && (!xivelyUC.currentUIaltered || xivelyUC.SaveUI(ref err));
            if (!ok)
            {
                MyMessageBox.Show(err, MyMessageBox.Icons.CROSS);
            }
            // New logged channels are written by the data log download wizard, which first offers
            // to save the log they make void; cancelling it leaves all edits pending.
            else if (!Statix.isSimMode && Statix.deviceAlt.loggingChannelsAltered)
            {
                FormContainer fcDataLog = new FormContainer(new Configurator.DataLogDownload.DataLogDownload_ContainerUC(Statix.device.serial, Statix.deviceAlt.listLogging), false);
                ok = (fcDataLog.ShowDialog() == DialogResult.OK);
            }
            if (!Statix.isSimMode && ok)
            {
                ReadWriteStatus writeDevice = new ReadWriteStatus(Statix.device, Statix.deviceAlt);
                writeDevice.ShowDialog();
                ok = writeDevice.success;
                if (!ok)
                {
                    MyMessageBox.Show(writeDevice.err != "" ? writeDevice.err : "Error writing to device", MyMessageBox.Icons.CROSS);
                }
            }

            if (ok)
            {
                // deviceAlt holds only the channels that were edited: those replace the device's
                // own, and its ports and logged channels are taken whole.
                Statix.device.UpdateConfig(Statix.deviceAlt);
                Statix.device.listPorts = Statix.deviceAlt.listPorts;
                Statix.device.listLogging = Statix.deviceAlt.listLogging;
                Statix.deviceAlt = new Device(Statix.device, false);
                DisableApply();

                if (!isTabChange && currTab != Tab.NULL)
                {
                    UserControl uc = null;
                    GetUCFromClickedTab(currTab, ref uc);
                    if (uc != null) SelectTab(currTab, uc, true);
                }
            }

            TogglePolling(true);
            return ok;
        }

        /// <summary>
        /// Drops the edits: the edited copy is made from the device again and the tab reloaded.
        /// </summary>
        void DiscardChanges()
        {
            Statix.deviceAlt = new Device(Statix.device, false);
            if (currTab == Tab.FIELD_INPUTS) Statix.fieldDeviceAlt = new Device(Statix.fieldDevice, false);
            DisableApply();
        }

        /// <summary>
        /// Before the link closes, unapplied edits are offered for writing; devSer is the serial
        /// of the device being left.
        /// </summary>
        void CheckForAndSaveAltered(ref string devSer)
        {
            devSer = Statix.device.serial;
            if (pnlApplyFooter.Visible)
            {
                ForceApplyChangesBeforeTabChange();
            }
        }

        private void pnlApply_Click(object sender, EventArgs e)
        {
            ApplyChanges(false);
        }

        /// <summary>
        /// Programs the plug-in picked on the plug-ins tab: the newest macro file of the plug-in
        /// is written to the device (no plug-in erases the macro), which is then read again. A
        /// simulated device takes the plug-in's macro names.
        /// </summary>
        private void pnlSwitch_MouseClick(object sender, MouseEventArgs e)
        {
            BaseMacro baseMacro = managePlugins.selectedBaseMacro;
            CustomMacro customMacro = managePlugins.selectedCustomMacro;
            string macroString = "";
            string macroPath = "";

            if (baseMacro != BaseMacro.NONE && !PluginComms.GetLatestVersionOfBaseMacroFromDir(baseMacro, customMacro, ref macroString, ref macroPath))
            {
                MyMessageBox.Show("No macro file was found for the selected plugin", MyMessageBox.Icons.CROSS);
                return;
            }

            if (Statix.isSimMode)
            {
                Statix.device.AssignMacroStringsFromPlugin(baseMacro, customMacro);
                Statix.deviceAlt = new Device(Statix.device, false);
                DisableApply();
                SetupZen16Tabs();
            }
            else
            {
                WriteMacro(macroPath);
            }
        }

        void managePlugins_WriteCustom(object sender, EventArgs e)
        {
            WriteMacro(managePlugins.customMacro);
        }

        /// <summary>
        /// The device details edited in Xively's dialog (in Statix.deviceAlt) are written to the
        /// device, staying on the Xively screen; once they are, the device is added to the cloud.
        /// </summary>
        void xivelyUC_WriteCustomFields(object sender, EventArgs e)
        {
            if (ApplyChanges(true))
                xivelyUC.PostValidate_AddDevice();
        }

        /// <summary>
        /// Writes a macro file over the open connection ("" erases the macro) while polling is
        /// off, then has the next poll read the device again.
        /// </summary>
        void WriteMacro(string macroPath)
        {
            TogglePolling(false);
            this.Cursor = Cursors.WaitCursor;

            MacroWriter writer = new MacroWriter();
            bool done = false;
            bool ok = false;
            ERRORS error = ERRORS.NULL;
            writer.Completed += (s, args) => { ok = args.value; done = true; };
            writer.ErrorEvent += (s, args) => { error = args.value; done = true; };

            if (macroPath == "")
            {
                writer.EraseMacro();
            }
            else if (writer.ValidateCodegen(macroPath, ref error))
            {
                writer.WriteMacro(macroPath, true);
            }
            else
            {
                done = true;
            }

            while (!done)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            this.Cursor = Cursors.Default;

            if (!ok)
            {
                MyMessageBox.Show(MacroWriter.GetErrorMessage(error), MyMessageBox.Icons.CROSS);
            }

            DisableApply();
            Statix.device.forceCompleteReread = true;
            TogglePolling(true);
        }

        void SwitchToRemoteIOTab()
        {
            TabClicked_WorkBench(Tab.REMOTEIO);
        }
        #endregion Apply

        #region Browser
        /// <summary>
        /// Calls a script function of the page in b with the arguments as script literals. A call
        /// made while the help page is still loading runs once it is complete.
        /// </summary>
        public void ExecuteScript(WebKit.WebKitBrowser b, string functionName, params object[] args)
        {
            if (b == browser && browser.Url != loadedUrl)
            {
                pendingScripts.Add(new ScriptExecution(functionName, args));
                return;
            }

            string[] jsArgs = new string[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] is string)
                    jsArgs[i] = "'" + ((string)args[i]).Replace("\\", "\\\\").Replace("'", "\\'") + "'";
                else if (args[i] is bool)
                    jsArgs[i] = (bool)args[i] ? "true" : "false";
                else
                    jsArgs[i] = Convert.ToString(args[i], CultureInfo.InvariantCulture);
            }
            b.StringByEvaluatingJavaScriptFromString(functionName + "(" + string.Join(", ", jsArgs) + ")");
        }

        int GetBrowserScrollYpos()
        {
            return browser.ScrollOffset.Y;
        }

        void ScrollToDiv(string divID)
        {
            var element = browser.Document.GetElementById(divID);
            if (element != null) element.ScrollIntoView();
        }

        /// <summary>
        /// Runs what waited for the page, scrolls to and selects the div asked for before the
        /// page was loaded, and ends the drawing freeze begun before navigating.
        /// </summary>
        private void browser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            loadedUrl = browser.Url;

            List<ScriptExecution> scripts = pendingScripts;
            pendingScripts = new List<ScriptExecution>();
            foreach (ScriptExecution script in scripts)
            {
                ExecuteScript(browser, script.functionName, script.parameters);
            }

            if (postRefreshDivScroll != "")
            {
                ScrollToDiv(postRefreshDivScroll);
                ExecuteScript(browser, "ToggleDivSel", postRefreshDivScroll, true);
                postRefreshDivScroll = "";
            }

            if (drawingSuspended)
            {
                ResumeDrawing(this);
            }
        }
        #endregion Browser
    }
}
