/*
 * Runs the periodic device poll and pushes its results into whichever tab is shown, and switches
 * the content panel into and out of the data viewer and the view and configure modes. The poll
 * timer and the polling worker take turns. Each tick stops the timer and hands the worker a
 * snapshot of the UI state. polling_Completed then updates the status icon and the visible tab,
 * and restarts the timer unless the poll was canceled. In simulation mode for modem or WiFi
 * devices, ticks animate the signal strength locally instead of starting a poll. Data viewer
 * loading, view-mode locking and auto-connect retries all go through the same content panel and
 * the shared dataViewerUC and transfDataUC fields.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Data;
using System.Drawing.Text;
using System.Resources;
using System.IO.Ports;
using System.Net.NetworkInformation;
using System.Windows.Forms;

using Microsoft.Win32;

using Define;
using Define.Utilities;
using Define.ProductInfo;
using Define.UICommon;
using WorkBench.UI.UserControls_Gen;
using WorkBench.UserControls.Configurator;
using WorkBench.UserControls.Configurator.DataViewer;
using WorkBench.UserControls.DataViewer;
using WorkBench.UI.Configurator.ModemWiFi;
using WorkBench.UserControls.Configurator.LockUnlock;
using DbLockUnlock = WorkBench.UserControls.Configurator.LockUnlock;
using WorkBench.ComClasses;
using WorkBench.DataClasses;

namespace WorkBench.UserControls
{
    public partial class MainUC : UserControl
    {
        #region Initialize

        /// <summary>
        /// Only one poll is ever in flight, because the timer is stopped before a poll starts and
        /// restarted only by polling_Completed or by the busy branch below. In the simulation
        /// branch the timer is never stopped, so the signal keeps stepping on every tick.
        /// </summary>
        private void timerPoll_Tick(object sender, EventArgs e)
        {
            //Warning: Calling sPort methods (like Read/Write) from here will give you a janky com experience
            //         as the user switches tabs/edit fields during active polling. So consider this code read-only.
            //         Let the polling thread handle the serial port work.

            if (Statix.isSimMode && (Statix.device.baseMacro == BaseMacro.MODEM || Statix.device.baseMacro == BaseMacro.WIFI))
            {
                SimMode_SimulateSignalStrength();
            }
            else
            {
                timerPoll.Stop();			//Stop the timer until the worker is finished with this poll
                timerPoll.Enabled = false;

                // Returning here leaves the timer stopped, because it was disabled just above, so
                // this tick starts no poll and schedules no further tick.
                if (Statix.appState != APPSTATE.CONNECTED && Statix.appState != APPSTATE.SEARCHING) return;

                // If the worker is still busy, the tick only re-arms the timer so that the next
                // tick tries again.
                if (polling.isBusy)
                {
                    timerPoll.Enabled = true;
                    timerPoll.Start();
                }
                else
                {
                    // The control values are read here in the tick handler and passed as a
                    // snapshot, in line with the warning above that the worker, not this handler,
                    // does the serial port work.
                    polling.StartPolling(PackPollingInfo());
                }
            }
        }

        /// <summary>
        /// These values tell the worker which tab and channel are shown and whether the two-point
        /// scaling panel is open, so it only reads what the UI will display. The shown modem or WiFi
        /// setup screen's DNS retry flag is handed on as it is, so the poll that resets the DNS clears it.
        /// </summary>
        private ConfigPollingInfo PackPollingInfo()
        {
            // The nested conditional picks the modem screen's flag on Tab.MODEM and the WiFi
            // screen's flag on Tab.WIFI. Any other tab, for example Tab.INPUTS, gets a freshly
            // constructed WritePendingFlag, so the field is never left unset.
            return new ConfigPollingInfo()
            {
                pcID = pcID,
                currTab = currTab,
                pnlScalingOffsetsVisible = inputsUC.pnlScalingOffset_Content.Visible,
                inputsChannel = inputsUC.selChannel,
                modemWiFiDynDNSResetPending = (currTab == Tab.MODEM) ? modemSetupUC.dynDNSResetPending : (currTab == Tab.WIFI) ? wifiSetupUC.dynDNSResetPending : new WritePendingFlag()
            };
        }

        /// <summary>
        /// Returns without restarting the timer if the app is no longer connected or searching.
        /// Otherwise it reflects the connection state first and refreshes the visible tab only for
        /// a successful poll.
        /// </summary>
        private void polling_Completed(object sender, EventArgs<bool> e_CanceledFlag)
        {
            //Display polling updates to gui - in the context of the main thread

            if (Statix.appState != APPSTATE.CONNECTED && Statix.appState != APPSTATE.SEARCHING) return;

            // ProcessConnectionChange is evaluated first, so the status icon is updated after
            // every completed poll, including failed ones. The && skips only the tab refresh.
            if (ProcessConnectionChange() && polling.success)
            {
                PollingCompleted_WorkBench();
            }

            // A canceled poll leaves the timer stopped, so no further poll is started from here.
            if (!e_CanceledFlag.value)	// (only restart the timer if we aren't trying cancel or unplugged)
            {
                timerPoll.Enabled = true;
                timerPoll.Start();
            }

        }

        /// <summary>
        /// Returns true when the tabs may show this poll's values and false when the app is not
        /// connected. A newly discovered device or a forced reread triggers a full reconnect.
        /// Otherwise only the connection icon is kept in step with appState.
        /// </summary>
        private bool ProcessConnectionChange()
        {
            if (polling.newDeviceDiscovered || Statix.device.forceCompleteReread)
            {
                if (polling.newDeviceDiscovered) MyMessageBox.Show("New device detected!", MyMessageBox.Icons.INFORMATION);
                // Both flags are cleared before reconnecting, so the next completed poll takes the
                // normal path instead of repeating the reconnect.
                polling.newDeviceDiscovered = false;
                Statix.device.forceCompleteReread = false;

                DiscardChanges();
                HideSideNavPanels();
                // currTab is set to NULL before PerformConnection, so the previous tab is no
                // longer treated as the one on screen while the connection is redone.
                currTab = Tab.NULL;
                PerformConnection(false);

                //Enable Merlin Sentry specific tabs
                if (Statix.device.isMerlinSentry) SetupTabsDependentOnHardware_Merlin();

                return true;
            }
            else if (Statix.appState != APPSTATE.CONNECTED)
            {
                string statusFile = Statix.filePath_Gen + imgStatusError;
                // Tag records the path of the image now shown, so Image.FromFile runs only when
                // the wanted image changes. For example, ten connected polls in a row load the
                // connected image from disk once.
                if (pnlConnStatus.Tag == null || pnlConnStatus.Tag.ToString() != statusFile)
                {
                    pnlConnStatus.BackgroundImage = Image.FromFile(statusFile);
                    pnlConnStatus.Tag = statusFile;
                }
                // False makes polling_Completed skip PollingCompleted_WorkBench, so a poll made
                // while not connected never writes values into the tabs.
                return false;
            }
            else
            {
                string statusFile = Statix.filePath_Gen + imgStatusConnected;
                if (pnlConnStatus.Tag == null || pnlConnStatus.Tag.ToString() != statusFile)
                {
                    pnlConnStatus.BackgroundImage = Image.FromFile(statusFile);
                    pnlConnStatus.Tag = statusFile;
                }
            }

            return true;
        }

        /// <summary>
        /// Updates the inputs panel, the input/output graph and the two-point raw value from the
        /// latest poll. All work is inside a try block whose catch does nothing, so an exception
        /// ends the update quietly.
        /// </summary>
        private void PollingCompleted_Toolbox()
        {
            try
            {
                if (Statix.device.deviceType == DeviceType.MERLIN_SENTRY || Statix.device.deviceType == DeviceType.ZEN_MOD_D) return;	//(no toolbox for merlin sentry)

                // The no-loop label is shown only for a transmitter whose poll reported no loop
                // power.
                inputsUC.lblNoOutputLoop.Visible = Statix.device.isTransmitter && polling.noLoopPower;

                //Update current inputs with the latest values
                if (Statix.device.isMerlinSentry)
                {
                    UpdateSevenSeg_MerlinSentry();

                    lblRawVal.Text = "Raw Value: " + polling.stRawVal_IM;
                    lblResult.Text = "Processed: " + polling.stProcVal;
                }
                else if (Statix.device.deviceType == DeviceType.ZEN_16 || Statix.device.deviceType == DeviceType.LINEARIZER || Statix.device.isTransmitter)
                {
                    // GetIMdataIndexUsingChanNum gives -1 when no input entry has the selected
                    // channel number, and in that case the value text keeps its previous contents.
                    int IMarrayInd = Statix.device.GetIMdataIndexUsingChanNum(inputsUC.selChannel);
                    if (IMarrayInd != -1)
                    {
                        inputsUC.UpdateValueText(Statix.device.listIMdata[IMarrayInd].currentValue);
                    }
                }

                //Update Graphing
                List<decimal> listdecInputVals = new List<decimal>();
                List<decimal> listdecOutputVals = new List<decimal>();
                // Only channels 1 and 2 have buffered history. For any other selection both lists
                // stay empty, and the Count > 1 test below skips drawing.
                if (inputsUC.GetSelectedChannelAsInt() == 1)
                {
                    listdecInputVals = polling.listdecInputVals_Ch1;
                    listdecOutputVals = polling.listdecOutputVals_Ch1;
                }
                else if (inputsUC.GetSelectedChannelAsInt() == 2)
                {
                    listdecInputVals = polling.listdecInputVals_Ch2;
                    listdecOutputVals = polling.listdecOutputVals_Ch2;
                }
                // At least two points in either list are needed to draw. With a single point in
                // each, the graph and the AO labels are left as they were.
                if (listdecInputVals.Count > 1 || listdecOutputVals.Count > 1)
                {
                    inputsUC.DrawGraph(firstGraph, listdecInputVals, listdecOutputVals);
                    UpdateOutputValue();

                    // firstGraph is passed to DrawGraph before it is cleared. The graph container
                    // and the AO labels are made visible only on that first draw, and later draws
                    // just refresh the labels.
                    if (firstGraph)
                    {
                        firstGraph = false;
                        inputsUC.pnlGraphContainer.Visible = true;

                        //Toggle on the AO display only if the first graph was just loaded
                        inputsUC.lblAOVal.Visible = true;
                        inputsUC.lblAOValUnit.Visible = true;
                    }

                    Helper.InvalidateAndRefreshControl(inputsUC.lblAOValUnit);
                    Helper.InvalidateAndRefreshControl(inputsUC.lblAOVal);
                }

                if (inputsUC.pnlScalingOffset_Content.Visible && inputsUC.cmbScalingOffsetMode.SelectedIndex == inputsUC.twoPointInd)
                {
                    // When isMerlinSentry is true the processed value fills the raw-value box;
                    // otherwise the raw input string does.
                    string rawVal = Statix.device.isMerlinSentry ? polling.stProcVal : polling.stRawVal_IM;
                    // The text is formatted by Helper.FormatValStringWithDP using the scaling
                    // panel's g_DPinput setting.
                    inputsUC.scalingOffsetUC.txtRawVal.Text = Helper.FormatValStringWithDP(rawVal, inputsUC.scalingOffsetUC.g_DPinput); 
                    Helper.InvalidateAndRefreshControl(inputsUC.scalingOffsetUC.txtRawVal);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Refreshes only the controls of the tab in currTab. It then updates link, wireless and
        /// MQTT status from the device configuration, whatever tab is shown.
        /// </summary>
        private void PollingCompleted_WorkBench()
        {
            // This call is made before the try block, so unlike the updates below, an exception
            // from it is not silenced here.
            loggingUC.UpdateLogPosition(polling.logPosition);

            try
            {
                // Update Current Inputs on polling.UC
                if (currTab == Tab.INPUTS || currTab == Tab.FIELD_INPUTS)
                {
                    sideNavCh_WorkBenchUC.UpdateLiveVals();

                    // If no input entry matches the selected channel the index is -1, and the
                    // value text and input state keep their previous display.
                    int imArrayInd = Statix.device.GetIMdataIndexUsingChanNum(inputsUC.selChannel);
                    if (imArrayInd != -1)
                    {
                        IMDataClass imData = Statix.device.listIMdata[imArrayInd];

                        inputsUC.UpdateValueText(imData.currentValue);
                        inputsUC.UpdateInputState(imData.inputState);
                    }

                    //Scaling offset display
                    if (inputsUC.pnlScalingOffset_Content.Visible && inputsUC.cmbScalingOffsetMode.SelectedIndex == inputsUC.twoPointInd)
                    {
                        inputsUC.scalingOffsetUC.txtRawVal.Text = Helper.FormatValStringWithDP(polling.stRawVal_IM, inputsUC.scalingOffsetUC.g_DPinput);
                        Helper.InvalidateAndRefreshControl(inputsUC.scalingOffsetUC.txtRawVal);
                    }
                }
                else if (currTab == Tab.DI)
                {
                    // Each digital input is marked stateful exactly when its sensor type is
                    // STATUS. The flags are set before UpdateLiveVals is called.
                    for (int DIinPtr = 0; DIinPtr < Statix.device.listDIdata.Count; DIinPtr++)
                    {
                        Statix.device.listDIdata[DIinPtr].isStatefulValue = (Statix.device.listDIdata[DIinPtr].sensorTypeDI == SensorTypeDI.STATUS);
                    }

                    sideNavCh_WorkBenchUC.UpdateLiveVals();
                    // The selected channel number is reduced by one to index the list. For
                    // example, channel 3 reads listDIdata[2].
                    DIDataClass currPort = Statix.device.listDIdata[digitalInputsUC.GetSelectedChannelAsInt() - 1];

                    // STATUS ports show an on/off state. Every other sensor type shows its numeric
                    // value text.
                    if (currPort.sensorTypeDI == SensorTypeDI.STATUS)
                    {
                        digitalInputsUC.ToggleCurrentState(currPort.currentState);
                    }
                    else
                    {
                        digitalInputsUC.UpdateValueText(currPort.currentValue);
                    }

                }
                else if (currTab == Tab.TOT)
                {
                    sideNavCh_WorkBenchUC.UpdateLiveVals();

                    // As for digital inputs, the channel number minus one is the list index, so
                    // channel 2 reads listTotData[1].
                    TotDataClass currPort = Statix.device.listTotData[totalizersUC.GetSelectedChannelAsInt() - 1];

                    totalizersUC.UpdateValueText(currPort.currentValue);
                }

                else if (currTab == Tab.RETRANS)
                {
                    // Outputs are matched by their channel value, not by list position. If several
                    // entries share the selected channel, each one writes the text and the last
                    // match stays on screen.
                    foreach (AODataClass currPort in Statix.device.listAOData)
                    {
                        if (retransmissionUC.selChannel == currPort.channel)
                        {
                            retransmissionUC.UpdateValueText(currPort.currentValue);
                        }
                    }
                }
                else if (currTab == Tab.SETPOINTS)
                {
                    //Set status icon in side panel
                    for (int SPinPtr = 0; SPinPtr < Statix.device.listSPdata.Count; SPinPtr++)
                    {
                        // Every setpoint is marked stateful without any condition, before the side
                        // navigation refresh.
                        Statix.device.listSPdata[SPinPtr].isStatefulValue = true;
                    }

                    sideNavCh_WorkBenchUC.UpdateLiveVals();
                }
                else if (currTab == Tab.RELAYS)
                {
                    sideNavCh_WorkBenchUC.UpdateLiveVals();
                }
                else if (currTab == Tab.REMOTEIO)
                {
                    ioStatus.UpdateStatus(Statix.device.remIOData);
                    Helper.InvalidateAndRefreshControl(ioStatus);
                }

                // From here on the checks depend on the device configuration rather than on
                // currTab, so they run after every successful poll.
                if (Statix.device.customMacroType == CustomMacro.REMOTEIO_CONTROL)
                {
                    remoteIOSetup.UpdateLinkStatus();
                }

                // Update Wireless Tab
                if (Statix.device.baseMacro == BaseMacro.MODEM)
                {
                    modemSetupUC.UpdateSignalStrengthAndDNS();
                }
                else if (Statix.device.baseMacro == BaseMacro.WIFI)
                {
                    wifiSetupUC.UpdateSignalStrengthAndDNS();
                    // Dynamic IP settings are refreshed only after the WiFi data has been read and
                    // its IP mode is DYNAMIC.
                    if (Statix.device.wifiData.hasBeenRead && Statix.device.wifiData.ipMode.value == IP_Mode.DYNAMIC)
                        wifiSetupUC.UpdateDynamicIPSettings();
                }
                else if (Statix.device.baseMacro == BaseMacro.XPORT_PRO)
                {
                    xportProSetupUC.UpdateDynamicIPSettings();
                }

                // MQTT status goes to the cloud screen that matches the custom macro: the XIVELY
                // screen or the shared server-updates screen.
                if (Statix.device.customMacroType == CustomMacro.XIVELY)
                {
                    xivelyUC.SetMqttStatus();
                }
                else if (Statix.device.customMacroIsNonXivelyCloud)
                {
                    modemWifi_ServerUpdatesUC.SetMqttStatus();
                }
            }
            catch (Exception e)
            {
                //Silence...	: this can happen if user tries closing the port during a poll
            }
        }

        /// <summary>
        /// Steps the simulated signal strength up and down between 0 and 32, one unit per update.
        /// An update happens only when the current interval has passed since the previous one. Each
        /// update also copies dnsState into the DNS status and refreshes the modem or WiFi screen.
        /// </summary>
        private void SimMode_SimulateSignalStrength()
        {
            DateTime dtNow = DateTime.Now;
            if (dtNow > dtLastSimSignalUpdate + signalStrengthUpdateInterval)
            {
                Statix.device.pluginBase.dynDNSModeStatus.value = dnsState;
                
                int signalVal = Statix.device.pluginBase.signalStrength.value;
                // This flip catches a value already at a bound and still heading past it. For
                // example, 0 with signalIsIncrementing false flips to rising and steps to 1
                // instead of -1.
                if (signalVal == 0 && !signalIsIncrementing || signalVal == 32 && signalIsIncrementing)
                {
                    signalIsIncrementing = !signalIsIncrementing;
                }

                if (signalIsIncrementing)
                    Statix.device.pluginBase.signalStrength.value++;
                else
                    Statix.device.pluginBase.signalStrength.value--;

                signalVal = Statix.device.pluginBase.signalStrength.value;
                // After the step, a value at 0 or 32 turns the direction and holds for 2 seconds,
                // and any value in between moves on after 500 ms. Trace: 31 rising becomes 32 with
                // a 2 s interval and the direction set to falling. The next update, 2 s later,
                // gives 31 with a 500 ms interval.
                if (signalVal <= 0)
                {
                    signalIsIncrementing = true;
                    signalStrengthUpdateInterval = new TimeSpan(0, 0, 2);
                }
                else if (signalVal >= 32)
                {
                    signalIsIncrementing = false;
                    signalStrengthUpdateInterval = new TimeSpan(0, 0, 2);
                }
                else
                {
                    signalStrengthUpdateInterval = new TimeSpan(0, 0, 0, 0, 500);
                }

                // The timestamp is taken from the start of this update, so the next interval is
                // measured from the check above.
                dtLastSimSignalUpdate = dtNow;

                if (Statix.device.baseMacro == BaseMacro.MODEM)
                {
                    modemSetupUC.UpdateSignalStrengthAndDNS();
                }
                else if (Statix.device.baseMacro == BaseMacro.WIFI) 
                {
                    wifiSetupUC.UpdateSignalStrengthAndDNS();
                }
            }
        }

        /// <summary>
        /// Lists every current tab as faded but enabled with DATAVIEWER selected, lays out the
        /// panel, then picks a source. An open offline viewer is reused. A connected,
        /// non-simulation session loads online data. Every other case, including not being
        /// connected outside simulation, opens the offline source picker.
        /// </summary>
        private void DataViewerClick()
        {
            List<Tab> tabsToFadeButKeepEnabled = new List<Tab>();
            // Element 0 of each tabClickCoords entry is read as the Tab value.
            for (int i = 0; i < tabClickCoords.Count; i++)
                tabsToFadeButKeepEnabled.Add((Tab)tabClickCoords[i][0]);
            AddTabsAndGetClickCoords_WorkBench(tabsToFadeButKeepEnabled, Tab.DATAVIEWER);

            currTab = Tab.DATAVIEWER;
            SetupContentPanel_DataViewer(true);

            // Reusing the offline viewer keeps its loaded log. The header icon is set by calling
            // the status handler directly with the viewer's source type.
            if (dataViewerUC != null && dataViewerUC.sourceType == DVSourceType.OFFLINE)
            {
                ShowUCinPanel(pnlContent, dataViewerUC, true);
                dataViewerUC.Dock = DockStyle.Fill;
                UpdateStatusIconToMatchDVSource(this, new EventArgs<DVSourceType>(dataViewerUC.sourceType));
            }
            else if (!Statix.isSimMode && Statix.appState == APPSTATE.CONNECTED)
            {
                LoadDataviewerOnline();
                
            }
            else //SIM mode
            {
                LoadDataviewerOffline();
            }
        }

        private void DataViewerUC_ReloadDVOnline(object sender, EventArgs e)
        {
            LoadDataviewerOnline();
        }

        /// <summary>
        /// Normal polling is switched off before anything else. A viewer already polling in real
        /// time is resumed and shown. Otherwise a download panel is shown and a new online viewer
        /// is created but left hidden.
        /// </summary>
        private void LoadDataviewerOnline()
        {
            Logging.LogToFile("LoadDataviewerOnline() entry");

            TogglePolling(false);

            if (dataViewerUC != null && dataViewerUC.isRealTimePolling)
            {
                Logging.LogToFile("dataViewerUC.dataViewerHasLoaded so redisplaying");
                dataViewerUC.ResumePoll();
                ShowUCinPanel(pnlContent, dataViewerUC, true);
            }
            else
            {
                Logging.LogToFile("Displaying \"Downloading inital data\" panel");
                // In this file the hidden viewer is brought forward by DataViewerUC_StateChanged
                // once a state other than download or processing arrives, and that handler also
                // disposes this panel.
                transfDataUC = new TransferringDataUC(false);
                AssignContentPanelAsParentAndHideUC(transfDataUC);
                ShowUCinPanel(pnlContent, transfDataUC, false);
                UIHelper.HorizontallyCenterUC(transfDataUC, pnlContent);
                transfDataUC.CenterGraphics();

                dataViewerUC = new DataViewerUC(DVSourceType.ONLINE);
                AssignContentPanelAsParentAndHideUC(dataViewerUC);
                dataViewerUC.Dock = DockStyle.Fill;
            }
        }

        /// <summary>
        /// Always builds a new viewer with source type NULL, replacing any earlier dataViewerUC
        /// reference. Its source settings are then displayed so the user can pick a log.
        /// </summary>
        private void LoadDataviewerOffline()
        {
            // Create main UC for data viewer, which will handle showing all of the other UCs
            dataViewerUC = new DataViewerUC(DVSourceType.NULL);
            AssignContentPanelAsParentAndHideUC(dataViewerUC);
            dataViewerUC.Dock = DockStyle.Fill;
            ShowUCinPanel(pnlContent, dataViewerUC, false);

            // Show source choice UC enabling user to load a log from file or database
            dataViewerUC.DisplayDataSourceSettings(-1);
        }

        /// <summary>
        /// The anchor is cleared first and set again only after the new bounds are applied. For the
        /// data viewer, outside view mode with a width of 1200 and a navigation width of 200, the
        /// panel starts at x 200 with width 1000. In view mode it fills the full width. Leaving the
        /// data viewer also makes room for the browser container and anchors the panel on the left
        /// only, so its width stays fixed. That branch does not reset Location.
        /// </summary>
        private void SetupContentPanel_DataViewer(bool toDV)
        {
            pnlContent.Anchor = AnchorStyles.None;

            if (toDV)
            {
                browser.Visible = false;		//never show browser for D/V
                pnlZen16nav.Visible = !Statix.isViewMode;

                if (Statix.isViewMode)
                {
                    pnlContent.Location = new Point(0, pnlContent.Location.Y);
                    pnlContent.Size = new Size(this.Width, this.Height - pnlContent.Location.Y);
                }
                else
                {
                    pnlContent.Location = new Point(pnlZen16nav.Width, pnlContent.Location.Y);
                    pnlContent.Size = new Size(this.Width - pnlZen16nav.Width, this.Height - pnlContent.Location.Y);
                }

                pnlContent.BringToFront();

                pnlContent.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            }
            else
            {
                if (showBrowser) browser.Visible = true;
                pnlContent.Size = new Size(this.Width - pnlZen16nav.Width - pnlBrowserContainer.Width, this.Height - pnlContent.Location.Y);

                pnlContent.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            }

            Helper.InvalidateAndRefreshControl(pnlApply);
            Helper.InvalidateAndRefreshControl(pnlContent);
        }

        /// <summary>
        /// Puts the connect screen into repair mode. Only the connect, simulator, data viewer and
        /// about tabs are kept as faded-but-enabled, and the panel gets the standard layout beside
        /// the navigation and browser container.
        /// </summary>
        private void SetupContentPanel_RepairConnection()
        {
            connectWorkBenchUC.isRepair = true;
            currTab = Tab.CONNECT;
            UpdateBrowserToTab(currTab);
            ShowUCinPanel(pnlContent, connectWorkBenchUC, true);
            List<Tab> tabsToFadeButKeepEnabled = new List<Tab>();
            tabsToFadeButKeepEnabled.Add(Tab.CONNECT);
            tabsToFadeButKeepEnabled.Add(Tab.SIMULATOR);
            tabsToFadeButKeepEnabled.Add(Tab.DATAVIEWER);
            tabsToFadeButKeepEnabled.Add(Tab.ABOUT);
            AddTabsAndGetClickCoords_WorkBench(tabsToFadeButKeepEnabled, Tab.CONNECT);

            pnlZen16nav.Visible = true;
            if (showBrowser) browser.Visible = true;
            pnlContent.Anchor = AnchorStyles.None;
            pnlContent.Location = new Point(pnlZen16nav.Width, pnlContent.Location.Y);
            pnlContent.Size = new Size(this.Width - pnlZen16nav.Width - pnlBrowserContainer.Width, this.Height - pnlContent.Location.Y);
            pnlContent.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;

            Helper.InvalidateAndRefreshControl(pnlApply);
            Helper.InvalidateAndRefreshControl(pnlContent);
        }

        private void GraphRangeAndSettUC_LoadClick(object sender, EventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// During ONLINE_INIT_DL nothing changes, so the download panel from LoadDataviewerOnline
        /// stays. Processing states reuse that panel through ShowProcessing, or create one if none
        /// exists. Any other state shows the viewer, and disposing and nulling the panel makes the
        /// next processing state build a fresh one.
        /// </summary>
        private void DataViewerUC_StateChanged(object sender, EventArgs<DVState> e)
        {
            if (e.value == DVState.ONLINE_INIT_DL)
            {
            }
            else if (e.value == DVState.ONLINE_INIT_PROCESSING || e.value == DVState.OFFLINE_PROCESSING)
            {
                if (transfDataUC == null)
                {
                    transfDataUC = new TransferringDataUC(true);
                    AssignContentPanelAsParentAndHideUC(transfDataUC);
                    UIHelper.HorizontallyCenterUC(transfDataUC, pnlContent);
                    transfDataUC.CenterGraphics();
                }
                else
                {
                    transfDataUC.ShowProcessing();
                }

                ShowUCinPanel(pnlContent, transfDataUC, false);
                Helper.InvalidateAndRefreshControl(this);
            }
            else
            {
                // Show normal data viewer view
                ShowUCinPanel(pnlContent, dataViewerUC, false);

                // Get rid of the processing page UC
                if (transfDataUC != null)
                {
                    transfDataUC.Dispose();
                    transfDataUC = null;
                }
            }

        }

        /// <summary>
        /// The null check covers progress that arrives while no transfer panel exists. The cast to
        /// int drops any fraction, so 99.9 percent is shown as 99.
        /// </summary>
        private void DataViewerUC_ProgressChanged(object sender, EventArgs<DataLogReader.ReadProgress> e)
        {
            DataLogReader.ReadProgress progress = e.value;

            //Might not always be called after StateChanged since the background worker call happens first - so add a check
            if (transfDataUC != null) transfDataUC.UpdateProgress((int)progress.percentage, progress.timeRemaining);
        }

        /// <summary>
        /// ONLINE shows the connected image and the header controls. OFFLINE shows the database
        /// image (the simulation variant in sim mode), hides the header controls and sizes the
        /// source-name panel. Any other value only refreshes the three controls.
        /// </summary>
        private void UpdateStatusIconToMatchDVSource(object sender, EventArgs<DVSourceType> e)
        {
            if (e.value == DVSourceType.ONLINE)
            {
                pnlConnStatus.BackgroundImage = Image.FromFile(Statix.filePath_Gen + imgStatusConnected);
                pnlOfflineDataSource.Visible = false;
                pnlHeaderControls.Visible = true;
            }
            else if (e.value == DVSourceType.OFFLINE)
            {
                // Show connection status
                string offlineDataImage = Statix.filePath_Gen;
                offlineDataImage += Statix.isSimMode ? imgStatusConnectedDBSim : imgStatusConnectedDB;
                pnlConnStatus.BackgroundImage = Image.FromFile(offlineDataImage);

                // Show data source information so user knows which DB is being viewed
                pnlHeaderControls.Visible = false;
                pnlOfflineDataSource.Anchor = AnchorStyles.None;

                lblOfflineDataSource.Text = dataViewerUC.dataSource.dataSourceName;
                // The label is centered vertically. For example, a panel height of 30 and a label
                // height of 14 gives y = 15 - 7 = 8.
                int lblOfflineDataSrcY = pnlOfflineDataSource.Height / 2 - lblOfflineDataSource.Height / 2;
                lblOfflineDataSource.Location = new Point(2, lblOfflineDataSrcY);

                // Set the DB name label display width as per name
                pnlOfflineDataSource.Size = new Size(lblOfflineDataSource.Width + 5, pnlOfflineDataSource.Height);
                // The panel is 5 px wider than the label and sits 5 px left of the status icon.
                // For example, a 120 px label gives a width of 125 and an x of the icon's x minus
                // 130.
                pnlOfflineDataSource.Location = new Point(pnlConnStatus.Location.X - pnlOfflineDataSource.Width - 5, pnlOfflineDataSource.Location.Y);

                // The Top | Right anchor, set after positioning, keeps the panel beside the status
                // icon when the control is resized.
                pnlOfflineDataSource.Anchor = AnchorStyles.Top | AnchorStyles.Right;

                pnlOfflineDataSource.Visible = true;
                pnlOfflineDataSource.BringToFront();
            }

            Helper.InvalidateAndRefreshControl(pnlConnStatus);
            Helper.InvalidateAndRefreshControl(pnlHeaderControls);
            Helper.InvalidateAndRefreshControl(pnlOfflineDataSource);
        }

        /// <summary>
        /// Ignored if view mode is already on. Only an OK from the lock dialog toggles the mode,
        /// and the result always ends on the data viewer: it is re-laid out if already shown and
        /// opened through DataViewerClick otherwise.
        /// </summary>
        private void pnlViewMode_Click(object sender, EventArgs e)
        {
            if (Statix.isViewMode) return;

            LockConfiguration cfgLocker = new LockConfiguration(DbLockUnlock.LockType.VIEW_MODE);
            FormContainer fc_lock = new FormContainer(cfgLocker, false);
            cfgLocker.LockClicked += new EventHandler(fc_lock.btnOK_Click);
            cfgLocker.CancelClicked += new EventHandler(fc_lock.btnCancel_Click);

            if (fc_lock.ShowDialog() == DialogResult.OK)
            {
                ToggleViewConfigureMode();

                if (currTab == Tab.DATAVIEWER) SetupContentPanel_DataViewer(true);
                else DataViewerClick();
            }
           
        }

        /// <summary>
        /// Ignored unless view mode is on. After a correct unlock password on a locked device, the
        /// stored lock password is compared with the device's lockString. ValidateDeviceLockPass is
        /// asked only when the stored password cannot be fetched or differs, and a failed check
        /// returns with view mode still on.
        /// </summary>
        private void pnlConfigureMode_Click(object sender, EventArgs e)
        {
            if (!Statix.isViewMode) return;

            DbLockUnlock.UnlockConfiguration UC = new DbLockUnlock.UnlockConfiguration(
                Statix.device.serial,
                DbLockUnlock.LockType.VIEW_MODE
                , ""
                , false
                , false
                );
            FormContainer fc_unlock = new FormContainer(UC, false);
            UC.UnlockClicked += new EventHandler(fc_unlock.btnOK_Click);
            UC.CancelClicked += new EventHandler(fc_unlock.btnCancel_Click);
            fc_unlock.ShowDialog();

            if (UC.successfulPassword)
            {
                if (Statix.device.isLocked)
                {
                    string pass = "";
                    if (!DBMethods.GetDeviceLockPassword(Statix.device.serial, ref pass)
                        || pass != Statix.device.lockString)
                    {
                        if (!ValidateDeviceLockPass()) return;
                    }
                }

                ToggleViewConfigureMode();

                SetupContentPanel_DataViewer(true);
            }
        }

        /// <summary>
        /// On failure the autoConnectFailed panel is shown, and its retry, repair and
        /// alternate-source handlers below take over. On success currTab is set to DATAVIEWER
        /// before PerformConnection runs, and online data is loaded straight away.
        /// </summary>
        private void AutoConnectViewMode()
        {
            string message = "";
            Debug.WriteLine("Entered AutoConnectViewMode");
            if (!WorkBench_AttemptConnection(ref message))
            {
                ShowUCinPanel(pnlContent, autoConnectFailed, false);
            }
            else
            {
                currTab = Tab.DATAVIEWER;
                PerformConnection(true);
                SetupContentPanel_DataViewer(true);

                // Automatically show the online data to save time when auto-connecting
                LoadDataviewerOnline();
            }
        }

        private void autoConnectFailed_RetryClicked(object sender, EventArgs e)
        {
            // Each retry makes a full new attempt, and a further failure shows the same panel
            // again.
            AutoConnectViewMode();
        }

        private void autoConnectFailed_RepairClicked(object sender, EventArgs e)
        {
            // The unlock dialog is built as in pnlConfigureMode_Click except that the fourth
            // argument is true. Only a correct password leads to the repair layout; a cancel
            // leaves the failed panel showing.
            DbLockUnlock.UnlockConfiguration UC = new DbLockUnlock.UnlockConfiguration(
                Statix.device.serial,
                DbLockUnlock.LockType.VIEW_MODE
                , ""
                , true
                , false
                );
            FormContainer fc_unlock = new FormContainer(UC, false);
            UC.UnlockClicked += new EventHandler(fc_unlock.btnOK_Click);
            UC.CancelClicked += new EventHandler(fc_unlock.btnCancel_Click);
            fc_unlock.ShowDialog();

            if (UC.successfulPassword)
            {
                SetupContentPanel_RepairConnection();
            }
        }

        private void autoConnectFailed_AltSourceClicked(object sender, EventArgs e)
        {
            // Opens the offline source picker without any connection attempt.
            LoadDataviewerOffline();
        }

        private void timerProcessStats_Tick(object sender, EventArgs e)
        {
        }
    }
}
