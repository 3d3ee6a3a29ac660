/*
 * Handles navigation and top-level events for the main control. It draws the side tab strips,
 * works out which tab was clicked, swaps in that tab's content control and forwards tab requests
 * to the embedded browsers as script calls. The AddTabsAndGetClickCoords methods rebuild
 * tabClickCoords, with one row per tab holding the tab, its image, its draw offset and its
 * clickable start and end. The mouse-click handlers read these rows back, so each rebuild defines
 * what the next click can hit. Tab changes are checked against connection state, DataViewer
 * downloads and processing, and pending edits, and if SelectTab fails the previous tab is
 * restored. The file also fills the seven-segment top display and the simulator input and output
 * values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Define.ModbusMaster;
using Define.ProductInfo;
using Define.Utilities;
using Define.UICommon;

using WorkBench.ComClasses;
using WorkBench.DataClasses;
using WorkBench.HTML;
using WorkBench.RegMaps;
using WorkBench.UserControls;
using WorkBench.UserControls.Configurator;

namespace WorkBench.UserControls
{
	public partial class MainUC : UserControl
	{
		#region Connect_WorkBenchUC
		//Form level
		private void connectWorkBenchUC_TabChanged(object sender, EventArgs e)
		{
			// The browser is pointed at the connect tab's content before showBrowser decides
			// whether it is visible.
			UpdateBrowserToTab(Tab.CONNECT);
			browser.Visible = showBrowser;
		}
		#endregion

		#region Tab Events
        /// <summary>
        /// e.value1 is a div ID and e.value2 a page path appended to HTMLHelper.urlDir. A different
        /// page is loaded, and the scroll is deferred. The same page is reloaded when "top" is
        /// asked for but the page is not at Y 0. Otherwise the div is scrolled to and selected in
        /// place. An empty div ID on the already loaded page does nothing.
        /// </summary>
        void TabGen_GoToPageScrollToDivAndSelect(object sender, EventArgs<string, string> e)
        {
            //setup
            var tabUC = (BaseTabClassUC)sender;
            string divID = e.value1;
            string script = e.value2;

            //logic
            if (browser.Url != new Uri(HTMLHelper.urlDir + script))
            {
                //loading a new page

                SuspendDrawing(this);

                // "top" is not stored, because a freshly loaded page already starts at its top.
                // Any other ID is kept in postRefreshDivScroll so the scroll can happen once the
                // new page has loaded.
                if (divID != "top")
                {
                    //divID will be used to scroll
                    postRefreshDivScroll = divID;
                }

                //change to html url
                browser.Url = new Uri(HTMLHelper.urlDir + script);
            }
            else if (divID == "top" && GetBrowserScrollYpos() != 0)
            {
                //already loaded but browser needs to be scrolled to top of page
                //the reason for reloading is that scrolling to the top of a page (> ZEN_TAB_PIXELS)
                //doesn't actually scroll it to the top of the page only to the yposition.
                SuspendDrawing(this);

                // The same URL is assigned again so the page reloads and starts at its top. The
                // in-place branch below does not suspend drawing.
                browser.Url = new Uri(HTMLHelper.urlDir + script);
            }
            else if (divID != "")
            {
                //already loaded and no need to refresh the browser does
                //not need to scroll to the top
                tabUC.ScrollToDivAndSelect(divID);
            }
        }

        /// <summary>
        /// This only scrolls. Selection is a separate request handled by TabGen_SelectDiv.
        /// </summary>
        void TabGen_ScrollToDiv(object sender, EventArgs<string> arg)
        {
            ScrollToDiv(arg.value);
        }

        void TabGen_SelectDiv(object sender, EventArgs<string, bool> args)
        {
            // ToggleDivSel gets the div ID and the selected flag. The browser is then refreshed so
            // the change is repainted at once.
            ExecuteScript(browser, "ToggleDivSel", args.value1, args.value2);
            browser.Refresh();
        }

        void TabGen_ToggleDivVis(object sender, EventArgs<string, bool> args)
        {
            // The div ID and the visible flag go to the page script ToggleDivVis.
            ExecuteScript(browser, "ToggleDivVis", args.value1, args.value2);
        }

        void TabGen_BrowserUpdateWiring(object sender, EventArgs<string, string> args)
        {
            // The two strings are passed unchanged, in the same order, to the page script
            // UpdateWiring.
            ExecuteScript(browser, "UpdateWiring", args.value1, args.value2);
        }

		void TabGen_BrowserUpdateImage(object sender, EventArgs<string, string> args)
		{
			// The two strings are passed unchanged, in the same order, to the page script
			// UpdateImage.
			ExecuteScript(browser, "UpdateImage", args.value1, args.value2);
		}

        void TabGen_BrowserSetIDsTextContent(object sender, EventArgs<string,string> args)
        {
            // This writes the DOM directly rather than through a script. args.value1 is the
            // element ID and args.value2 is the new text.
            browser.Document.GetElementById(args.value1).TextContent = args.value2;
        }
		#endregion

		#region form events

		#region form level events
		
		#region MouseDown
		/// <summary>
		/// Only the left button counts. A double click raises ToggleMaximize when it has
		/// subscribers. A double click with no ToggleMaximize subscribers falls through to
		/// ClickDrag, like a single press.
		/// </summary>
		private void header_MouseDown(object sender, MouseEventArgs e)
		{
            if (e.Button == MouseButtons.Left)
            {
                //Toggle between maximize and restore
                if (e.Clicks >= 2 && ToggleMaximize != null)
                {
                   MainUC.ToggleMaximize(this, EventArgs.Empty);
                }
                else if (ClickDrag != null)
                {
                    MainUC.ClickDrag(this, EventArgs.Empty);
                }
            }
		}
		#endregion

		/// <summary>
		/// Keeps the transfer-data control and the auto-connect-failed control centred as the
		/// content panel resizes. transfDataUC can be null, so it is checked first.
		/// </summary>
		private void pnlContent_SizeChanged(object sender, EventArgs e)
        {
            if (transfDataUC != null)
            {
                UIHelper.HorizontallyCenterUC(transfDataUC, pnlContent);
            }

            UIHelper.HorizontallyCenterUC(autoConnectFailed, pnlContent);

        }
		#endregion

		#region Tabs

        #region Top bar clicks
		/// <summary>
		/// Resets all four digit positions to blank. The new and assigned arrays are both replaced
		/// with empty arrays, so UpdateSevenSeg_MerlinSentry sees no difference until new values
		/// are written. Every digit image, decimal point and setpoint image is then pushed to the
		/// page.
		/// </summary>
		private void BlankDisplayMerlinSentry()
		{
            //clear new digit position
			polling.newDP = new bool[4];
            // Each new bool array starts all false, so every decimal point is hidden by the loop
            // below.
            polling.curAssignedDP = new bool[4];

            //set new values equal to current
            //so this method is the only one that blanks the merlin sentry
            polling.arrstNewChars = new string[4];
            // Both string arrays hold four nulls, so they compare equal in
            // UpdateSevenSeg_MerlinSentry until a new character is written.
            polling.arrstAssignedChars = new string[4];
            
            //clear char display
            for (int cnt = 0; cnt < 4; cnt++)
            {
                // Page element IDs are 1-based: cnt 0 maps to "dec-1" and "char-1".
                ExecuteScript(browserTopDisplay, "ToggleDivVis", "dec-" + (cnt + 1), polling.newDP[cnt]);
                ExecuteScript(browserTopDisplay, "ToggleImage", "char-" + (cnt + 1), "disp_Blank.png");
            }

            //clear sp
            string imgSP = "disp_SPOff.png";
            // Both setpoint indicators are set to the off image, with no "sen_" prefix.
            ExecuteScript(browserTopDisplay, "ToggleImage", "sp-1", imgSP);
            ExecuteScript(browserTopDisplay, "ToggleImage", "sp-2", imgSP);
		}

        /// <summary>
        /// Only the decimal points and digits that changed are sent to the top display, position by
        /// position for 0 to 3. For example, new "5" against assigned "4" at index 2 sends
        /// ToggleImage for "char-3" with "disp_5.png". The setpoint images are always sent.
        /// </summary>
        private void UpdateSevenSeg_MerlinSentry()
        {
            for(int i = 0; i < 4; i++)
            {
                //dec. pt.
                if(polling.newDP[i] != polling.curAssignedDP[i])
                {
                    // newDP[i] is the visibility flag, so true shows the point and false hides it.
                    ExecuteScript(browserTopDisplay, "ToggleDivVis", "dec-" + (i + 1), polling.newDP[i]);
                }

                //digit
                try
                {
	                // A failure at one position is caught and written to the console, and the loop
	                // moves on to the next position.
	                if(polling.arrstAssignedChars[i] != polling.arrstNewChars[i])
	                {
			            // The image name is built from the character, for example "7" gives
			            // "disp_7.png".
			            ExecuteScript(browserTopDisplay, "ToggleImage", "char-" + (i + 1), "disp_" + polling.arrstNewChars[i] + ".png");
	                }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.StackTrace);
                }
            }

            //save current vals
            polling.curAssignedDP = polling.newDP;
            // Arrays are reference types, so after these two assignments each assigned field
            // refers to the same array object as its new field. Giving newDP or arrstNewChars a
            // new array keeps the two apart again.
            polling.arrstAssignedChars = polling.arrstNewChars;

            //setpoint
            string type = "disp_";
            // This checks deviceType, not isMerlinSentry. It adds "sen_", so an active setpoint 1
            // becomes "disp_sen_SPOn.png" instead of "disp_SPOn.png".
            if(Statix.device.deviceType == DeviceType.MERLIN_SENTRY )
            {
                type += "sen_";
            }
            // Index 0 drives "sp-1" and index 1 drives "sp-2".
            string sp1 = (polling.spActive_MerlinSentry[0]) ? type + "SPOn" : type + "SPOff";
            string sp2 = (polling.spActive_MerlinSentry[1]) ? type + "SPOn" : type + "SPOff";

            ExecuteScript(browserTopDisplay, "ToggleImage", "sp-1", sp1 + ".png");
            ExecuteScript(browserTopDisplay, "ToggleImage", "sp-2", sp2 + ".png");
        }
		
		//before runtime
		private void browserTopDisplay_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // This runs after the top display page has loaded, so its script targets exist when
            // the simulator values are pushed into it.
            SetupSimulatorInputOutputValues();
        }

        /// <summary>
        /// Runs only in simulator mode. The decimal places come from the first entry of listIMdata.
        /// The simulator values are assigned first, so the seven-segment update shows them. The
        /// input text is a fixed raw number scaled down by 10^decPts, and the output value is
        /// updated last.
        /// </summary>
        private void SetupSimulatorInputOutputValues()
        {
            if (!Statix.isSimMode)
            {
                return;
            }

            //Setup the diplay if the device is a merlin sentry
            //decimal places
            int decPts = Statix.device.listIMdata[0].decimalPlaces;

            //sim sp
            polling.AssignSimulatorValues(decPts);

            // AssignSimulatorValues has already filled the new values, so this update draws them.
            if (Statix.device.isMerlinSentry)
            {
                UpdateSevenSeg_MerlinSentry();
            }

            //input value
            decimal ten_powDecPts = (decimal)Math.Pow(10, (double)decPts);

            // This builds a format with decPts digits after the point: 0 gives "0", 1 gives "0.0"
            // and 3 gives "0.000".
            string intFormat = "0";
            for (int cnt = 0; cnt < decPts; cnt++)
            {
                if (cnt == 0)
                {
                    intFormat += ".";
                }
                intFormat += "0";
            }

            //input value
            decimal simValue = new decimal(0);

            // The raw value is 1234 for Merlin Sentry and for any other device except Zen. Zen
            // uses 1234567.
            if (Statix.device.isMerlinSentry)
            {
                simValue = 1234;
            }
            else if (Statix.device.isZen)
            {
                simValue = 1234567;
            }
            else
            {
                simValue = 1234;
            }

            // Worked example: Zen with 3 decimal places gives 1234567 / 1000 = 1234.567, shown as
            // "1234.567". 1234 with 2 places shows "12.34".
            simValue /= ten_powDecPts;

            //show input sim val
            inputsUC.UpdateValueText(simValue.ToString(intFormat));

            //output value
            UpdateOutputValue();
        }

        /// <summary>
        /// Shows the analog output with three decimals. Transmitters and MERLIN_SENTRY use "mA"
        /// when the first input's output mode is 0 to 20 mA or 4 to 20 mA, and "V" otherwise. Every
        /// other device uses "mA". The label's text-changed handler is then called directly so its
        /// colouring is applied.
        /// </summary>
        private void UpdateOutputValue()
        {
            inputsUC.lblAOVal.Text = polling.analogOutputVal.ToString("0.000");
            string unit = "";

            if (Statix.device.isTransmitter || Statix.device.deviceType == DeviceType.MERLIN_SENTRY)
            {
                // Any output mode other than the two current modes falls to "V".
                unit = (Statix.device.listIMdata[0].outputMode == AOMode.mA_0to20 || Statix.device.listIMdata[0].outputMode == AOMode.mA_4to20) ? "mA" : "V";
            }
            else
            {
                unit = "mA";
            }

            inputsUC.lblAOValUnit.Text = unit;

            //bring to front for renewed invalidate
            inputsUC.lblAOValUnit.BringToFront();

            //invalidate the label so it is colored
            inputsUC.lblAOVal_TextChanged(inputsUC.lblAOVal, EventArgs.Empty);
            inputsUC.lblAOVal.Visible = true;
            inputsUC.lblAOValUnit.Visible = true;
        }
		#endregion

		#region ConfigureLink stuff
		/// <summary>
		/// Lets inputsUC ask this control to suspend drawing.
		/// </summary>
		private void inputsUC_SuspendDrawing(object sender, EventArgs e)
		{
			SuspendDrawing(this);
		}

		private void Ports_ConfigureLinkClicked(object sender, EventArgs e)
		{
            // The Remote IO tab is switched to before ConfigureLink starts on remoteIOSetup.
            SwitchToRemoteIOTab();
            remoteIOSetup.ConfigureLink();
		}

        /// <summary>
        /// Event to disconnect while ConfigureLink is in progress
        /// </summary>
        void RemoteIO_Setup_Disconnect(object sender, EventArgs e)
        {
            Disconnect(false);
        }
		#endregion

        #region Data Viewer

        /// <summary>
        /// the tab clicked is acted upon once the file read is finished using click as a parameter
        /// </summary>
        /// <returns>true if the issue is solved else false</returns>
        private bool DataViewerIsDownloading(Tab clickedTab)
        {
            // Returns true whenever the caller must stop its tab change, and false when no
            // download is in the way. All three conditions must hold. The
            // tabChangeCanceledDownload check means a cancel already pending does not prompt
            // again.
            if (dataViewerUC != null && !dataViewerUC.tabChangeCanceledDownload && dataViewerUC.downloadInProgress)
            {
                //if the response is no (resume download)
                if (System.Windows.Forms.DialogResult.No == MyMessageBox.Show("Download is currently in progress, do you wish to cancel?", MyMessageBox.Icons.EXCLAMATION, MyMessageBox.Buttons.YES_NO))
                {
                    //return that in fact the issue is not yet resolved
                    return true;
                }

                //cancel the read
                this.Cursor = Cursors.WaitCursor;
                // The clicked tab is stored so that DataViewerUC_TabChangeHasCanceledDownload can
                // finish the change once the cancelled read ends.
                pendingTabClick = clickedTab;
                dataViewerUC.tabChangeCanceledDownload = true;
                dataViewerUC.dataLogHelper.CancelRead();

                //return that the issue is not yet solved (wait for finish)
                return true;
            }

            //the issue is solved
            return false;
        }

        /// <summary>
        /// Runs after a cancelled download ends. It clears the wait cursor and the flag before
        /// replaying the deferred action. Tab.DISCONNECT disconnects, and any other stored tab goes
        /// back through TabClicked_WorkBench with all of its checks.
        /// </summary>
        void DataViewerUC_TabChangeHasCanceledDownload(object sender, EventArgs e)
        {
            //reset the cursor
            this.Cursor = Cursors.Default;

            // The flag is cleared first, so the replayed click is not blocked by the check in
            // DataViewerIsDownloading.
            dataViewerUC.tabChangeCanceledDownload = false;
            if (pendingTabClick == Tab.DISCONNECT)
            {
                Disconnect(false);
            }
            else
            {
                TabClicked_WorkBench(pendingTabClick);
            }
        }

        private void DisconnectAndReturnToConnectTab(object sender, EventArgs e)
        {
            preConnectTab = Tab.CONNECT;
            Disconnect(false);
        }

        void DataViewerUC_ReturnToPreviousTab(object sender, EventArgs e)
        {
            // This uses the prevTab field. The local prevTab inside TabClicked_WorkBench is a
            // separate variable.
            TabClicked_WorkBench(prevTab);
        }
        #endregion

        #region WorkBench tabs
        /// <summary>
        /// Hit-tests the vertical strip on Y against each row's range from index 3 to index 4, with
        /// the end excluded. The first matching row wins. A click below every tab yields Tab.NULL.
        /// </summary>
        private void custPB_Tabs_WorkBench_MouseClick(object sender, MouseEventArgs e)
		{
			//retrieve image coords that get coords within y range
			int x = e.X, y = e.Y;
			Tab clickedTab = Tab.NULL;
			for (int cnt = 0; cnt < tabClickCoords.Count; cnt++)
			{
				int min = (int)tabClickCoords[cnt][3];
				int max = (int)tabClickCoords[cnt][4];
				if (e.Y >= min && e.Y < max)
				{
					clickedTab = (Tab)tabClickCoords[cnt][0];
					break;
				}
			}

            TabClicked_WorkBench(clickedTab);
		}

        /// <summary>
        /// Runs the tab-change checks in order: connection, same tab, About, DataViewer firmware,
        /// leaving Connect or DataViewer, per-tab rules for the target, then selection. Every early
        /// return skips ResumeDrawing at the end.
        /// </summary>
        private void TabClicked_WorkBench(Tab clickedTab)
        {
            // Every tab except these four needs a connected or paused-connection state. This
            // includes Tab.NULL.
            if ((clickedTab != Tab.CONNECT && clickedTab != Tab.SIMULATOR && clickedTab != Tab.ABOUT && clickedTab != Tab.DATAVIEWER) && !Statix.appStateIsConnOrPausedConn)
            {
                MyMessageBox.Show("Connection has been lost", MyMessageBox.Icons.CROSS);
                return;
            }

            // Re-clicking the current tab does nothing.
            if (clickedTab == currTab)
            {
                return;
            }
            else if (clickedTab == Tab.ABOUT)
            {
                // About opens as a modal dialog and never becomes currTab, so the strip is not
                // redrawn.
                var aboutUC = new WorkBench.UserControls.Configurator.About_WorkBenchUC();
                aboutUC.ToggleComms += new EventHandler<EventArgs<bool>>(ToggleComms);

                FormContainer frm = new FormContainer(aboutUC, false);
                frm.ShowDialog();
                return;
            }
            else if (Statix.appStateIsConnOrPausedConn && clickedTab == Tab.DATAVIEWER && !Statix.device.isZenVersionAtLeast806)
            {
                MyMessageBox.Show("The DataViewer is only compatible with firmware versions 0.08.06 and above", MyMessageBox.Icons.CROSS);
                return;
            }

            if (currTab == Tab.CONNECT)
            {
                // This runs before the target checks below, so the scan is cancelled even when a
                // later check refuses the tab.
                connectWorkBenchUC.CancelTCPScan();
            }
            else if (currTab == Tab.DATAVIEWER)
            {
                //if user tries to switch tabs when the data is still being processed
                if (dataViewerUC != null && (dataViewerUC.dvState == Configurator.DataViewer.DVState.OFFLINE_PROCESSING || dataViewerUC.dvState == Configurator.DataViewer.DVState.ONLINE_INIT_PROCESSING))
                {
                    // Leaving the DataViewer is refused while it is in either processing state.
                    MyMessageBox.Show("Please wait for processing to complete", MyMessageBox.Icons.EXCLAMATION);
                    return;
                }

                if (!Statix.isSimMode && Statix.appStateIsConnOrPausedConn)
                {
                    //will return if a file is being downloaded
                    if (DataViewerIsDownloading(clickedTab))
                    {
                        return;
                    }

                    // Polling is paused before the register reads below. It is resumed only on the
                    // refusal path, and only if real-time polling was on.
                    dataViewerUC.PausePoll();

                    //Returns out if the device has another instance of WorkBench looking at it
                    if (Statix.device.isZenVersionAtLeast806)
                    {
                        string strCompPCID = "";
                        // The 15 text registers at lastCalibratedPCID are compared with this pcID.
                        // Only when they differ is the one-register lock timer read. A non-zero
                        // timer means another instance holds the configuration. If the timer read
                        // fails, the tab change goes ahead.
                        TcpRtuWrap.ReadTextRegisters(RegMap_Zen16.lastCalibratedPCID, 15, ref strCompPCID);
                        if (strCompPCID != pcID)
                        {
                            ushort[] lockTimeSec = null;

                            if (TcpRtuWrap.ReadRegisterBlock(ref lockTimeSec, RegMap_Zen16.calibrationLockTimer, 1))
                            {
                                if (lockTimeSec[0] > 0)
                                {
                                    MyMessageBox.Show("Another instance of " + Statix.softwareName + " is currently accessing the configuration", MyMessageBox.Icons.CROSS);
                                    if (dataViewerUC.isRealTimePolling)
                                    {
                                        dataViewerUC.ResumePoll();
                                    }
                                    return;
                                }
                            }
                        }
                    }
                }

                // Runs on every exit from the DataViewer that passes the checks above.
                SetupContentPanel_DataViewer(false);
            }

            #region checking to see if current tab is connect or DataViewer to update app display

            // Going to Connect or Simulator from a DataViewer with an offline source resets the
            // status image to disconnected and hides the offline data-source panel.
            if (clickedTab == Tab.CONNECT || clickedTab == Tab.SIMULATOR)
            {
                //going to connect tab from dataviewer when the "Disconnect" and "Use Disconnect" buttons are active
                if (dataViewerUC != null && dataViewerUC.sourceType == Configurator.DataViewer.DVSourceType.OFFLINE)
                {

                    pnlConnStatus.BackgroundImage = Image.FromFile(Statix.filePath_Gen + imgStatusDisconnected);
                    Helper.InvalidateAndRefreshControl(pnlConnStatus);

                    //hide the port files stuff
                    pnlOfflineDataSource.Visible = false;
                }
            }
            else if (clickedTab == Tab.DI)
            {
                // When the third character of AOsetup is '3', the digital inputs tab is refused
                // with the message below.
                if (Statix.device.AOsetup[2] == '3')
                {
                    MyMessageBox.Show("Digital inputs are disabled when the global retransmission mode is set to multiplexer", MyMessageBox.Icons.CROSS);

                    return;
                }
            }
            else if (clickedTab == Tab.PLUGINS || clickedTab == Tab.REMOTEIO || clickedTab == Tab.CONTROL_OUTPUTS || clickedTab == Tab.FIELD_INPUTS)
            {
                // Outside simulator mode, these tabs are refused while the device is connected
                // through serial port 1.
                if (!Statix.isSimMode && Statix.device.serialPortNumInUse == 1)
                {
                    MyMessageBox.Show("This tab can not be accessed when connected via Port 1", MyMessageBox.Icons.EXCLAMATION);
                    return;
                }
            }
            else if (clickedTab == Tab.DATAVIEWER)
            {
                // The DataViewer tab always returns here. It opens through DataViewerClick, and
                // only when no state is set, when disconnected or connected, and when pending
                // edits were applied. SEARCHING shows a plain message box, and any other state
                // returns silently.
                if (Statix.appState == default(APPSTATE) || Statix.appState == APPSTATE.DISCONNECTED || Statix.appState == APPSTATE.CONNECTED)
                {
                    //if going to DataViewer without connecting (offline data file loading)
                    if (ForceApplyChangesBeforeTabChange())
                    {
                        DataViewerClick();
                    }
                }
                else if (Statix.appState == APPSTATE.SEARCHING)
                {
                    System.Windows.Forms.MessageBox.Show("Connection has been lost");
                }
                return;
            }
            #endregion

            //checking if leaving dataviewer tab
            #region checking to see if current is Connected or Dataviewer
            if (currTab == Tab.DATAVIEWER)
            {
                //setup the app to come directly from connect tab
                //when user clicks connect and downloads data
                pnlOfflineDataSource.Visible = false;
				
                //Entering online DataViewer
                if (Statix.isSimMode)
                {
                    //re-show the buttons
                    pnlHeaderControls.Visible = true;
                    // In simulator mode, the header controls are shown again and the status uses
                    // the simulator-connected image.
                    pnlConnStatus.BackgroundImage = Image.FromFile(Statix.filePath_Gen + imgStatusConnectedSim);

                }
                else if (Statix.appStateIsConnOrPausedConn)
                {
                    //re-show the buttons
                    pnlHeaderControls.Visible = true;
                    // When connected or paused, the header controls are shown again and the status
                    // uses the connected image.
                    pnlConnStatus.BackgroundImage = Image.FromFile(Statix.filePath_Gen + imgStatusConnected);

                }
                else
                {
                    // Otherwise the header controls are left as they are and the status shows
                    // disconnected.
                    pnlConnStatus.BackgroundImage = Image.FromFile(Statix.filePath_Gen + imgStatusDisconnected);
                }

                // Both panels are invalidated and refreshed so the new image and visibility are
                // painted at once.
                Helper.InvalidateAndRefreshControl(pnlConnStatus);
                Helper.InvalidateAndRefreshControl(pnlHeaderControls);
            }
			#endregion

            #region Tab Selection
            // GetUCFromClickedTab leaves selUC null for tabs it does not map, such as NULL and
            // FIELD_DEVICE, and then nothing is selected.
            UserControl selUC = null;
	        GetUCFromClickedTab(clickedTab, ref selUC);

            if (selUC != null)
            {
                // The old tab is captured before SelectTab runs, so it can be restored if
                // selection fails.
                Tab prevTab = currTab;
                if (ForceApplyChangesBeforeTabChange())
                {
                    if (clickedTab != Tab.NULL)
                    {
                        var listTabs = new List<Tab>();
                        // The tab order is copied out before the rebuild, because
                        // AddTabsAndGetClickCoords_WorkBench clears tabClickCoords first. The
                        // order stays the same and only the selected art moves.
                        for (int cnt = 0; cnt < tabClickCoords.Count; cnt++) listTabs.Add((Tab)tabClickCoords[cnt][0]);
                        AddTabsAndGetClickCoords_WorkBench(listTabs, clickedTab);
                    }

                    // If SelectTab fails, the strip is redrawn with prevTab selected and that tab
                    // is selected again, with true as the last argument.
                    if (!SelectTab(clickedTab, selUC, false))
                    {
                        if (prevTab != Tab.NULL)
                        {
                            var listTabs = new List<Tab>();
                            for (int cnt = 0; cnt < tabClickCoords.Count; cnt++) listTabs.Add((Tab)tabClickCoords[cnt][0]);
                            AddTabsAndGetClickCoords_WorkBench(listTabs, prevTab);

                            UserControl prevSelUC = null;
                            GetUCFromClickedTab(prevTab, ref prevSelUC);
                            if (prevSelUC != null)
                            {
                                SelectTab(prevTab, prevSelUC, true);
                            }
                        }
                    }
                }
            }
            #endregion

            // Reached only when no check above returned early.
            ResumeDrawing(this);
        }

        /// <summary>
        /// Sets uc only for mapped tabs and otherwise leaves it unchanged. Callers pass null.
        /// INPUTS and FIELD_INPUTS both map to inputsUC.
        /// </summary>
        private void GetUCFromClickedTab( Tab clickedTab, ref UserControl uc)
        {
            switch (clickedTab)
            {
                case Tab.CONNECT:
                    uc = connectWorkBenchUC;
                    break;
                case Tab.SIMULATOR:
                    uc = simulatorUC; break;
                case Tab.OVERVIEW:
                    uc = overview_Zen16UC; break;
                case Tab.PORTS:
                    uc = portsUC; break;
                case Tab.INPUTS:
                    uc = inputsUC; break;
                case Tab.DI:
                    uc = digitalInputsUC; break;
                case Tab.TOT:
                    uc = totalizersUC; break;
                case Tab.RETRANS:
                    uc = retransmissionUC; break;
                case Tab.SETPOINTS:
                    uc = setpointsUC; break;
                case Tab.RELAYS:
                    uc = relaysUC; break;
                case Tab.LOGGING:
                    uc = loggingUC; break;
                case Tab.PLUGINS:
                    uc = managePlugins; break;
                case Tab.REMOTEIO:
                    uc = remoteIOSetup; break;
                case Tab.CONTROL_OUTPUTS:
                    uc = outputUC; break;
                case Tab.FIELD_INPUTS:
                    uc = inputsUC; break;
                case Tab.MODEM:
                    uc = modemSetupUC; break;
                case Tab.WIFI:
                    uc = wifiSetupUC; break;
                case Tab.XPORT_PRO:
                    uc = xportProSetupUC; break;
            }
        }

        /// <summary>
        /// adds the art from each tab to the image list
        /// </summary>
        private void AddTabsAndGetClickCoords_WorkBench(List<Tab> listTabs, Tab selTab)
		{
			// The rows are rebuilt from scratch, so callers must read the current tab order out of
			// tabClickCoords before calling.
			tabClickCoords.Clear();

			int clickCoordY = 0;
			for (int cnt = 0; cnt < listTabs.Count; cnt++)
			{
				#region get relative png name given enum index

				string imgName = "";
				switch (listTabs[cnt])
				{
					case Tab.CONNECT: imgName = "tab_Connect"; break;
					case Tab.SIMULATOR: imgName = "tab_Simulator"; break;
					case Tab.OVERVIEW: imgName = "tab_Overview"; break;
					// On Zen devices, port 1 set to RS232 or RS485 swaps in the serial-port art.
					case Tab.PORTS: imgName = "tab_Ports";
						if (Statix.device.isZen)
						{
							var port = Statix.device.GetPortUsingNum(1);
                            if (port != null && (port.type == PortType.RS232 || port.type == PortType.RS485))
							{
								imgName = "tab_SerialPort";
							}
						}
						break;
					case Tab.INPUTS: imgName = "tab_Inputs"; break;
					case Tab.DI: imgName = "tab_DigInputs"; break;
					case Tab.TOT: imgName = "tab_Totalizers"; break;
					case Tab.RETRANS: imgName = "tab_Retransmission"; break;
					case Tab.SETPOINTS: imgName = "tab_Setpoints"; break;
					case Tab.RELAYS: imgName = "tab_Relays"; break;
					case Tab.LOGGING: imgName = "tab_Logging"; break;
					case Tab.DATAVIEWER: imgName = "tab_DataViewer"; break;
					case Tab.PLUGINS: imgName = "tab_Plugins"; break;
					case Tab.ABOUT: imgName = "tab_About"; break;
					case Tab.REMOTEIO: imgName = "tab_RemoteIO"; break;
					case Tab.FIELD_DEVICE: imgName = "tab_FieldDevice"; break;
					case Tab.CONTROL_OUTPUTS: imgName = "tab_CntrlOutputs"; break;
					case Tab.FIELD_INPUTS: imgName = "tab_FieldInputs"; break;
					case Tab.MODEM: imgName = "tab_Modem"; break;
					case Tab.WIFI: imgName = "tab_WiFi"; break;
					// The art depends on whether baseMacro is XPORT_PRO.
					case Tab.XPORT_PRO: imgName = Statix.device.baseMacro == BaseMacro.XPORT_PRO ? "tab_Ethernet" : "tab_EthernetNative"; break;
                    default:
                        break;
				}

				// About never gets selected art.
				if (selTab == listTabs[cnt] && selTab != Tab.ABOUT)
				{
					imgName += "_Selected";
				}
				imgName += ".png";
				#endregion

				//to save clickable coordinates
				Image img = Image.FromFile(Statix.filePath_WorkBench + imgName);
				// Tabs overlap by 11 px, and each later tab's clickable area starts where the
				// previous image ends. With 50 px images, tab 0 is drawn at 0 and clicks at 0 to
				// 50, and tab 1 is drawn at 39 and clicks at 50 to 89. The overlap therefore
				// belongs to the earlier tab.
				int minY = cnt == 0 ? clickCoordY : clickCoordY + 11;
				// Row layout: 0 is the Tab, 1 the Image, 2 the draw Y, 3 the click start and 4 the
				// click end, which is excluded.
				tabClickCoords.Add(new object[] { listTabs[cnt], img, clickCoordY, minY, clickCoordY + img.Height });

				//for next tab
				clickCoordY += (img.Height) - 11;
			}

			// Images are added from the last row to the first, each as a new Bitmap copy at its
			// draw Y.
			custPB_Tabs.ClearImages();

			for (int cnt = tabClickCoords.Count - 1; cnt > -1; cnt--)
			{
				Image img = (Image)tabClickCoords[cnt][1];
				int y = (int)tabClickCoords[cnt][2];

				custPB_Tabs.AddImage(new Bitmap(img), 0, y, img.Width, img.Height, 0);
			}

			//resize according to size of tabs
			Image imgAbout = (Image)tabClickCoords[tabClickCoords.Count - 1][1];
			// The strip height is the last row's draw Y plus its height, for example 78 + 50 =
			// 128. listTabs must not be empty, or the last-row index is -1.
			int yAbout = (int)tabClickCoords[tabClickCoords.Count - 1][2];

			custPB_Tabs.Size = new Size(pnlZen16nav.Width, yAbout + imgAbout.Height);

			custPB_Tabs.Redraw();
			pnlZenNavSidebar.BringToFront();
			custPB_Tabs.BringToFront();
		}
		#endregion

        #region ToolBox tabs
        /// <summary>
        /// The ToolBox strip is horizontal, so X is tested against each row's range. This includes
        /// the About row at 540 to 610. About opens a modal dialog and leaves selUC null. If
        /// SelectTab fails, only the strip is redrawn with prevTab selected, and SelectTab is not
        /// called again.
        /// </summary>
        private void custPB_Tabs_ToolBox_MouseClick(object sender, MouseEventArgs e)
		{
			//retrieve image coords that get coords within y range
			Tab clickedTab = Tab.NULL;
			for (int cnt = 0; cnt < tabClickCoords.Count; cnt++)
			{
				int min = (int)tabClickCoords[cnt][3];
				int max = (int)tabClickCoords[cnt][4];
				if (e.X >= min && e.X < max)
				{
					clickedTab = (Tab)tabClickCoords[cnt][0];
					break;
				}
			}

			switch (clickedTab)
			{
				case Tab.NULL:
				case Tab.CONNECT:
				case Tab.SIMULATOR:
				case Tab.ABOUT: break;
				default:
					// Any tab other than NULL, Connect, Simulator and About needs a connected or
					// paused state.
					if (!Statix.appStateIsConnOrPausedConn)
					{
						MyMessageBox.Show("Connection has been lost", MyMessageBox.Icons.CROSS);
						return;
					}
					break;
			}

			// This check comes after the connection check, so the current tab can still show the
			// lost-connection message.
			if (clickedTab == currTab) return;

            UserControl selUC = null;
			switch (clickedTab)
			{
				case Tab.CONNECT:
                    selUC = connectToolBoxUC;
					break;
				case Tab.SIMULATOR:
					selUC = simulatorUC;
					break;
				case Tab.OVERVIEW:
                    selUC = overview_ZigbeeUC;
					break;
				case Tab.INPUTS:
                    selUC = inputsUC;
					break;
				case Tab.SETPOINTS:
                    selUC = setpointsUC;
					break;
				case Tab.ADVANCED:
                    selUC = advancedToolBoxUC;
					break;
				case Tab.ABOUT:
					var aboutUC = new WorkBench.UserControls.Configurator.About_ToolBoxUC();
                    FormContainer frm = new FormContainer(aboutUC, false);
                    frm.ShowDialog();
					break;

                //not applicable in toolbox mode
				case Tab.PORTS: case Tab.DI: case Tab.TOT: case Tab.RETRANS: break;
			}

            if (selUC != null)
            {
                if (ForceApplyChangesBeforeTabChange())
                {
                    Tab prevTab = currTab;
                    if (clickedTab != Tab.NULL)
                    {
                        List<Tab> listTabs = new List<Tab>();
                        for (int cnt = 0; cnt < tabClickCoords.Count; cnt++)
                        {
                            listTabs.Add((Tab)tabClickCoords[cnt][0]);
                        }

                        // The rebuild clears tabClickCoords, so the tab order is copied out first.
                        AddTabsAndGetClickCoords_ToolBox(listTabs, clickedTab);
                    }

                    if (!SelectTab(clickedTab, selUC, false))
                    {
                        if (prevTab != Tab.NULL)
                        {
                            List<Tab> listTabs = new List<Tab>();
                            for (int cnt = 0; cnt < tabClickCoords.Count; cnt++)
                            {
                                listTabs.Add((Tab)tabClickCoords[cnt][0]);
                            }

                            AddTabsAndGetClickCoords_ToolBox(listTabs, prevTab);
                        }
                    }
                }
            }

            // Early returns above skip this call.
            ResumeDrawing(this);
		}

		/// <summary>
		/// adds the art from each tab to the image list
		/// </summary>
		private void AddTabsAndGetClickCoords_ToolBox(List<Tab> listTabs, Tab selTab)
		{
			// Mirrors the WorkBench builder along X, using image widths and a 16 px overlap. With
			// 100 px images, tab 0 clicks at 0 to 100 and tab 1 is drawn at 84 and clicks at 100
			// to 184. A tab with no art gets no row and takes no space.
			tabClickCoords.Clear();

			int clickCoordY = 0;
			for (int cnt = 0; cnt < listTabs.Count; cnt++)
			{
				#region get relative png name given enum index

				string imgName = "";
				switch (listTabs[cnt])
				{
					case Tab.CONNECT: imgName = "tab_Connect"; break;
					case Tab.SIMULATOR: imgName = "tab_Simulator"; break;
					case Tab.OVERVIEW: imgName = "tab_First_Overview"; break;
					case Tab.INPUTS:
						// The Input/Output tab uses "First" art only when it is at position 0.
						// Overview always uses its "First" art.
						if (cnt == 0)
						{
							imgName = "tab_First_InputOutput";
						}
						else
						{
							imgName = "tab_InputOutput";
						}

						break;
					case Tab.SETPOINTS: imgName = "tab_Setpoints"; break;
					case Tab.ADVANCED: imgName = "tab_Advanced"; break;

                    //not applicable in toolbox app
					case Tab.PORTS: case Tab.DI: case Tab.TOT: case Tab.RETRANS: break;
				}

				if (selTab == listTabs[cnt])
				{
					imgName += "_Selected";
				}
				#endregion

				if (imgName != "")
				{
					imgName += ".png";

					//to save clickable coordinates
					Image img = Image.FromFile(Statix.filePath_ToolBox + imgName);
					int offsetY = 16;
					int minY = cnt == 0 ? clickCoordY : clickCoordY + offsetY;
					tabClickCoords.Add(new object[] { listTabs[cnt], img, clickCoordY, minY, clickCoordY + img.Width });

					clickCoordY += (img.Width) - offsetY;
				}
			}

			custPB_Tabs.ClearImages();

			#region naviation background art

			var imgBackground = Image.FromFile(Statix.filePath_ToolBox + "tab_Background.png");
			// The background is added before the tab images, at the origin.
			custPB_Tabs.AddImage(new Bitmap(imgBackground), 0, 0, imgBackground.Width, imgBackground.Height, 0);
			#endregion

			for (int cnt = tabClickCoords.Count - 1; cnt > -1; cnt--)
			{
				Image img = (Image)tabClickCoords[cnt][1];
				int x = (int)tabClickCoords[cnt][2];

				custPB_Tabs.AddImage(new Bitmap(img), x, 0, img.Width, img.Height, 0);
			}

			#region display About button
			// About has no image and a fixed click range from 540 to 610. It is added after the
			// drawing loop, so the loop never meets its null image. On a later rebuild, the copied
			// list passes About back in, the switch finds no art and skips it, and this line adds
			// it again.
			tabClickCoords.Add(new object[] { Tab.ABOUT, null, 540, 540, 610 });
			#endregion
         
            // The strip takes the size of the ToolBox navigation panel rather than a size worked
            // out from the tabs.
            custPB_Tabs.Size = pnlToolBoxNav.Size;
			custPB_Tabs.Redraw();
		}
		#endregion
		#endregion
		#endregion
	}
}
