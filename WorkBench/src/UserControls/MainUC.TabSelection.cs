/*
 * Switches the main configuration area between tabs and between channels within a tab, keeping the
 * device data, the side and top navigation, the help browser and the apply footer in step.
 * SelectTab is the entry point for tab changes. When leaving or entering the field inputs tab it
 * pauses polling and undoes or sets up the bridge, then it reads data through ReadChannelInfo,
 * retargets the help page, re-themes the footer, records currTab, shows the tab's user control and
 * lays out the navs. ChannelSelected handles a channel picked on the side nav by re-reading
 * through ReadChannelInfo for the tab in currTab. State shared between the methods includes
 * currTab, showBrowser and the Statix device objects, with fieldDevice and fieldDeviceAlt used for
 * the field inputs tab and device and deviceAlt for every other tab. Two timers run one-shot jobs:
 * auto-connecting in view mode and starting a product update check.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WorkBench.DataClasses;
using WorkBench.ComClasses;
using WorkBench.UserControls.Configurator;
using Define.UICommon;
using WorkBench.UI.Configurator.ModemWiFi;
using WorkBench.UI.UserControls_Gen;

namespace WorkBench.UserControls
{
   public partial class MainUC : UserControl
   {
      /// <summary>
      /// Returns false, leaving currTab as it was, when the tab is already current and
      /// overrideCurTabReturn is false, when bridging to or reading the field device fails, or when
      /// reading the tab's data fails; otherwise it returns true. Setting overrideCurTabReturn lets
      /// a caller reload the tab that is already shown.
      /// </summary>
      bool SelectTab(Tab tab, UserControl uc, bool overrideCurTabReturn)
      {
         // if trying to select the same tab stop
         if (!overrideCurTabReturn && tab == currTab) return false;

         // if leaving field inputs tab then undo bridging
         if (currTab == Tab.FIELD_INPUTS)
         {
            // Leaving the field inputs tab: polling is off while the serial number is read, the
            // bridge is undone and the serial number is read again. Each call runs only if the one
            // before it succeeded, because they are chained on ok, and polling is switched back on
            // whatever the outcome.
            bool ok = true;
            TogglePolling(false);
            string readSerial = "";
            if (ok) ok = Device.ReadSerialNumber(ref readSerial);    // needed to find out if the device is Zen32 or not & to get the firmware version
            // isTCPDevice is true when the remote I/O link type is RS485, and it is passed on to
            // UndoBridge as it stands.
            bool isTCPDevice = Statix.device.remIOData.linkType == RemIO_LinkType.RS485;     // need to for BitsPerSecond
            if (ok) ok = Statix.device.UndoBridge(isTCPDevice);
            readSerial = "";
            if (ok) ok = Device.ReadSerialNumber(ref readSerial);    // needed to find out if the device is Zen32 or not & to get the firmware version
            TogglePolling(true);
         }

         // if updating tab to field inputs tab then bridge
         if (tab == Tab.FIELD_INPUTS)
         {
            // Entering the field inputs tab runs the same sequence with SetBridge instead of
            // UndoBridge. These calls are not chained on ok; the product-info test below decides
            // whether bridging worked.
            bool ok = true;
            TogglePolling(false);
            string readSerial = "";
            Device.ReadSerialNumber(ref readSerial);    // needed to find out if the device is Zen32 or not & to get the firmware version
            bool isTCPDevice = Statix.device.remIOData.linkType == RemIO_LinkType.RS485;     // need to for BitsPerSecond
            Statix.device.SetBridge(isTCPDevice);
            readSerial = "";
            Device.ReadSerialNumber(ref readSerial);    // needed to find out if the device is Zen32 or not & to get the firmware version
            TogglePolling(true);

            // 110113 - Get product info
            Define.ProductInfo.StampProductInfo stampProdInfo = new Define.ProductInfo.StampProductInfo();
            // Bridging counts as failed if no product info can be read through the bridge or if
            // the field device is not a Zen. Either case shows an error and returns before currTab
            // or the shown control changes.
            if (!Config_ReadWrites.TestForWorkBenchDevices(ref stampProdInfo) || !Statix.fieldDevice.isZen)
            {
               MyMessageBox.Show("Error bridging to field device");
               return false;
            }
            // The product info just read is stored on the field device before InitialRead
            // populates that device.
            Statix.fieldDevice.stampProductInfo = stampProdInfo;

            // 110113 - Read field device
            string tempMessage = "";
            // InitialRead fills Statix.fieldDevice, and the message it reports into tempMessage is
            // not used. On success, a second Device is built from fieldDevice into fieldDeviceAlt;
            // that is the partner later passed by ref to ReadAllNames and ReadAllEngUnits for this
            // tab.
            ok = Statix.fieldDevice.InitialRead(ref tempMessage);
            if (!ok)
            {
               MyMessageBox.Show("Error reading from field device");
               return false;
            }

            // 190913 - Copy the field device to Statix.fieldDeviceAlt
            Statix.fieldDeviceAlt = new Device(Statix.fieldDevice, false);
         }

         // The channel to open on the new tab comes from that tab's own control through
         // selChannel, so going back to a tab reopens the channel last shown there. For example,
         // switching to TOT uses totalizersUC.selChannel. Tabs with no channel control leave it
         // empty.
         string selChannelOnNewTab = "";
         BaseChannelClassUC ucChannelClass = GetChannelClass(tab);
         if (ucChannelClass != null) selChannelOnNewTab = ucChannelClass.selChannel;

         // update ch nav if compressed
         sideNavCh_WorkBenchUC.isExpanded = true;
         // isExpanded is forced to true before the toggle so that ToggleSideNav always starts from
         // the same state, whatever state the nav was left in.
         sideNavCh_WorkBenchUC.ToggleSideNav();

         // The browser and all three side navs are hidden while data is read. Further down they
         // are shown again depending on the tab and on showBrowser.
         browser.Visible = sideNavCh_ToolBoxUC.Visible = sideNavCh_P2PSetpointsUC.Visible = sideNavCh_WorkBenchUC.Visible = false;
         // read data. if error exit function
         if (tab != Tab.CONNECT && tab != Tab.SIMULATOR)
         {
            // CONNECT and SIMULATOR read nothing from the device. If the read fails, the browser
            // is restored from showBrowser, which still holds the previous tab's value because
            // UpdateBrowserToTab has not run yet.
            if (!ReadChannelInfo(tab, selChannelOnNewTab, true))
            {
               MyMessageBox.Show("Error reading from device", MyMessageBox.Icons.CROSS);

               if (showBrowser) browser.Visible = true;
               return false;
            }
         }
         
         // 050913 - Change help tab
         UpdateBrowserToTab(tab);

         // update apply footer image to new tab
         ChangeApplyBarImages(tab);

         // set current tab
         currTab = tab;

         // switch UC depending on selected tab
         ShowUCinPanel(pnlContent, uc, true);

         // update side nav contents and top nav contents depending on new tab
         SuspendDrawing(this);

         // This runs after currTab has been assigned, because SetupSideAndTopNavForNewTab and
         // UpdateLiveValuesFromTab read currTab to choose the device and the top navs.
         if (tab != Tab.CONNECT && tab != Tab.SIMULATOR)
         {
            SetupSideAndTopNavForNewTab(tab, selChannelOnNewTab);
         }
         // 280913 - make sure that the top nav is at the front
         pnlContentSideBar.Visible = true;
         // The side bar panel is brought to the front after ShowUCinPanel so the newly shown
         // content control does not cover it.
         pnlContentSideBar.BringToFront();

         if (showBrowser) browser.Visible = true;

         return true;
      }

      /// <summary>
      /// Maps a tab to the control that tracks its selected channel. INPUTS and FIELD_INPUTS share
      /// inputsUC, and any tab not listed gets null.
      /// </summary>
      BaseChannelClassUC GetChannelClass(Tab tab)
      {
         if (tab == Tab.INPUTS || tab == Tab.FIELD_INPUTS) return inputsUC;
         else if (tab == Tab.CONTROL_OUTPUTS) return outputUC;
         else if (tab == Tab.DI) return digitalInputsUC;
         else if (tab == Tab.TOT) return totalizersUC;
         else if (tab == Tab.RETRANS) return retransmissionUC;
         else if (tab == Tab.SETPOINTS) return setpointsUC;
         else if (tab == Tab.RELAYS) return relaysUC;
         else return null;
      }

      /// <summary>
      /// Lays out the navigation for a channel tab. The field device pair is used for FIELD_INPUTS
      /// and the main device pair for every other tab. Names and engineering units are read only
      /// when the device's flags say they have not been read yet, and the return values are not
      /// checked here.
      /// </summary>
      void SetupSideAndTopNavForNewTab(Tab newTab, string selChannelOnNewTab)
      {
         // 190913
         bool isZenOutputTab = false;
         bool isLegacyOutputTab = false;
         bool isP2PSetpointTab = false;

         Device device = newTab == Tab.FIELD_INPUTS ? Statix.fieldDevice : Statix.device;
         Device deviceAlt = newTab == Tab.FIELD_INPUTS ? Statix.fieldDeviceAlt : Statix.deviceAlt;

         // gets all the names & units
         if (!device.allNamesHaveBeenRead)
         {
            device.ReadAllNames(ref deviceAlt);
         }

         if (!device.allEngUnitsHaveBeenRead)
         {
            device.ReadAllEngUnits(ref deviceAlt);
         }

         // isZenOutputTab becomes true when newTab is one of these eight channel tabs. For
         // example, RELAYS gives true and LOGGING gives false.
         Tab[] tabs = { Tab.INPUTS, Tab.FIELD_INPUTS, Tab.CONTROL_OUTPUTS, Tab.DI, Tab.TOT, Tab.RETRANS, Tab.SETPOINTS, Tab.RELAYS };
         foreach (Tab tab in tabs)
         {
            if (tab.Equals(newTab))
            {
               isZenOutputTab = true;
               break;
            }
         }

         // select channel depends on pervious selected channel
         if (isZenOutputTab && selChannelOnNewTab != "") FormatChImagesDependingOnTab(newTab, selChannelOnNewTab);

         // update ch nav with names from device and select channel
         UpdateLiveValuesFromTab(newTab);

         // When a side nav is shown, the apply footer is narrowed by the nav's width and moved
         // right so it sits beside the nav. For example, with content 900 wide and a nav 150 wide,
         // the footer becomes 750 wide at x = 150.
         if (isZenOutputTab)
         {
            sideNavCh_WorkBenchUC.Visible = true;
            sideNavCh_WorkBenchUC.BringToFront();
            pnlApplyFooter.Size = new Size(pnlContent.Width - sideNavCh_WorkBenchUC.Width, pnlApplyFooter.Height);
            pnlApplyFooter.Location = new Point(sideNavCh_WorkBenchUC.Width, pnlApplyFooter.Location.Y);
         }
         else sideNavCh_WorkBenchUC.Visible = false;

         if (isLegacyOutputTab)
         {
            sideNavCh_ToolBoxUC.Visible = true;
            sideNavCh_ToolBoxUC.BringToFront();
            pnlApplyFooter.Size = new Size(pnlContent.Width - sideNavCh_ToolBoxUC.Width, pnlApplyFooter.Height);
            pnlApplyFooter.Location = new Point(sideNavCh_ToolBoxUC.Width, pnlApplyFooter.Location.Y);
         }
         else sideNavCh_ToolBoxUC.Visible = false;

         if (isP2PSetpointTab)
         {
            sideNavCh_P2PSetpointsUC.Visible = true;
            sideNavCh_P2PSetpointsUC.BringToFront();
            pnlApplyFooter.Size = new Size(pnlContent.Width - sideNavCh_P2PSetpointsUC.Width, pnlApplyFooter.Height);
            pnlApplyFooter.Location = new Point(sideNavCh_P2PSetpointsUC.Width, pnlApplyFooter.Location.Y);
         }
         else sideNavCh_P2PSetpointsUC.Visible = false;

         // 190913 - If the all sidenav is hidden then set the width of the apply footer to the width of the content area
         if (!isZenOutputTab && !isLegacyOutputTab && !isP2PSetpointTab)
         {
            // With no side nav shown, the footer spans the full content width from x = 0.
            pnlApplyFooter.Size = new Size(pnlContent.Width, pnlApplyFooter.Height);
            pnlApplyFooter.Location = new Point(0, pnlApplyFooter.Location.Y);
         }

         // This tests currTab rather than newTab; SelectTab assigns currTab before calling this
         // method, so the two agree.
         if (currTab == Tab.REMOTEIO)
         {
            remoteIO_TopNavUC.Visible = true;
            remoteIO_TopNavUC.BringToFront();
         }
         else remoteIO_TopNavUC.Visible = false;

         // modem/wifi
         {
            // The MODEM, WIFI and XPORT_PRO tabs share a single top nav.
            if (currTab == Tab.MODEM || currTab == Tab.WIFI || currTab == Tab.XPORT_PRO)
            {
               modemWiFi_TopNavUC.Visible = true;
               modemWiFi_TopNavUC.BringToFront();
            }
            else modemWiFi_TopNavUC.Visible = false;
         }
      }

      /// <summary>
      /// The device is chosen from currTab while the channel list is chosen from the tab argument;
      /// the callers in this file set currTab first, so both refer to the same tab. If the device
      /// returns no array, the side nav is left unchanged.
      /// </summary>
      void UpdateLiveValuesFromTab(Tab tab)
      {
         // get the correct device
         Device device = currTab == Tab.FIELD_INPUTS ? Statix.fieldDevice : Statix.device;

         // gets the data stored in the class
         BaseChannelDataClass[] channelBaseArray = device.GetArrayOfChannelsBases(tab);

         if (channelBaseArray != null) sideNavCh_WorkBenchUC.UpdateInfo(channelBaseArray);
      }

      void UpdateBrowserToTab(Tab tab)
      {
         string htmlPage = "";
         // The help page depends both on the tab and on the connection type picked on the connect
         // control.
         htmlPage = WorkBench.HTML.HTMLHelper.GetHelpPage_WorkBench(tab, connectWorkBenchUC.selectedConType);

         // An empty page name means there is no help for this tab: showBrowser becomes false and
         // the browser's Url is left untouched. Otherwise the Url is urlDir with the page name
         // appended.
         if (htmlPage == "")
         {
            showBrowser = false;
            return;
         }
         browser.Url = new Uri(WorkBench.HTML.HTMLHelper.urlDir + htmlPage);
         showBrowser = true;
      }

      void UpdateBrowserToTab(ModemWiFiXPortTab modemWiFiXPortTab)
      {
         // This overload does the same for the modem, Wi-Fi and XPort sub-tabs, using their own
         // page lookup.
         string htmlPage = WorkBench.HTML.HTMLHelper.GetHelpPage_ModemWiFi(modemWiFiXPortTab);

         if (htmlPage == "")
         {
            showBrowser = false;
            return;
         }
         browser.Url = new Uri(WorkBench.HTML.HTMLHelper.urlDir + htmlPage);
         showBrowser = true;
      }

      void ChangeApplyBarImages(Tab tab)
      {
         // These defaults hold for any tab the theme switch does not set. Such tabs get a light
         // gray footer and black text, and because applyImg stays empty they keep whatever apply
         // image was loaded last.
         string applyImg = "";
         Color footerColor = Color.LightGray;
         Color applyTextColor = Color.Black;
         GetApplyThemeFromCurrentTab(tab, ref applyImg, ref footerColor, ref applyTextColor);

         // The PLUGINS tab swaps the apply panel for the switch panel and uses the plugin colours
         // and the "Switch Plugins?" prompt.
         if (tab == Tab.PLUGINS)
         {
            pnlApply.Visible = false;
            pnlSwitch.Visible = true;
            pnlApplyFooter.BackColor = UI.ColorTheme.ConfigColors.clrApplyFooter_ManagePlugins;
            lblUnappliedChanges.ForeColor = UI.ColorTheme.ConfigColors.clrApplyText_ManagePlugins;
            lblUnappliedChanges.Text = "Switch Plugins?";
         }
         else
         {
            pnlApply.Visible = true;
            pnlSwitch.Visible = false;
            lblUnappliedChanges.Text = "Your configuration has unapplied changes";

            // The apply image is loaded from the general file path only when the theme supplied a
            // file name.
            if (applyImg != "") pnlApply.BackgroundImage = Image.FromFile(Statix.filePath_Gen + applyImg);
            pnlApplyFooter.BackColor = footerColor;
            lblUnappliedChanges.ForeColor = applyTextColor;
         }
      }

      /// <summary>
      /// Sets the image name and the two colours for each themed tab. PLUGINS and any tab not
      /// listed leave the ref values as they were passed in. FIELD_INPUTS reuses the inputs theme,
      /// CONTROL_OUTPUTS reuses the analogue output theme, and REMOTEIO and the three network tabs
      /// share the installed plugin theme.
      /// </summary>
      void GetApplyThemeFromCurrentTab(Tab tab, ref string applyImg, ref Color footerColor, ref Color applyTextColor)
      {
         switch (tab)
         {
            case Tab.OVERVIEW:
               applyImg = "btn_Apply_Overview.png";
               footerColor = UI.ColorTheme.ConfigColors.clrApplyFooter_Overview;
               applyTextColor = UI.ColorTheme.ConfigColors.clrApplyText_Overview;
               break;
            case Tab.PORTS:
               applyImg = "btn_Apply_Ports.png";
               footerColor = UI.ColorTheme.ConfigColors.clrApplyFooter_Ports;
               applyTextColor = UI.ColorTheme.ConfigColors.clrApplyText_Ports;
               break;
            case Tab.INPUTS:
               applyImg = "btn_Apply_Channels.png";
               footerColor = UI.ColorTheme.ConfigColors.clrApplyFooter_Channels;
               applyTextColor = UI.ColorTheme.ConfigColors.clrApplyText_Channels;
               break;
            case Tab.DI:
               applyImg = "btn_Apply_DI.png";
               footerColor = UI.ColorTheme.ConfigColors.clrApplyFooter_DI;
               applyTextColor = UI.ColorTheme.ConfigColors.clrApplyText_DI;
               break;
            case Tab.TOT:
               applyImg = "btn_Apply_Tot.png";
               footerColor = UI.ColorTheme.ConfigColors.clrApplyFooter_Tot;
               applyTextColor = UI.ColorTheme.ConfigColors.clrApplyText_Tot;
               break;
            case Tab.RETRANS:
               applyImg = "btn_Apply_Output.png";
               footerColor = UI.ColorTheme.ConfigColors.clrApplyFooter_Retrans;
               applyTextColor = UI.ColorTheme.ConfigColors.clrApplyText_Retrans;
               break;
            case Tab.SETPOINTS:
               applyImg = "btn_Apply_SP.png";
               footerColor = UI.ColorTheme.ConfigColors.clrApplyFooter_Setpoints;
               applyTextColor = UI.ColorTheme.ConfigColors.clrApplyText_Setpoints;
               break;
            case Tab.RELAYS:
               applyImg = "btn_Apply_Relays.png";
               footerColor = UI.ColorTheme.ConfigColors.clrApplyFooter_Relays;
               applyTextColor = UI.ColorTheme.ConfigColors.clrApplyText_Relays;
               break;
            case Tab.LOGGING:
               applyImg = "btn_Apply_Logging.png";
               footerColor = UI.ColorTheme.ConfigColors.clrApplyFooter_Logging;
               applyTextColor = UI.ColorTheme.ConfigColors.clrApplyText_Logging;
               break;
            case Tab.PLUGINS:
               break;
            case Tab.REMOTEIO:
               applyImg = "btn_Apply_AllPlugins.png";
               footerColor = UI.ColorTheme.ConfigColors.clrApplyFooter_InstalledPlugin;
               applyTextColor = UI.ColorTheme.ConfigColors.clrApplyText_InstalledPlugin;
               break;
            case Tab.FIELD_INPUTS:
               applyImg = "btn_Apply_Channels.png";
               footerColor = UI.ColorTheme.ConfigColors.clrApplyFooter_Channels;
               applyTextColor = UI.ColorTheme.ConfigColors.clrApplyText_Channels;
               break;
            case Tab.CONTROL_OUTPUTS:
               applyImg = "btn_Apply_Output.png";
               footerColor = UI.ColorTheme.ConfigColors.clrApplyFooter_Retrans;
               applyTextColor = UI.ColorTheme.ConfigColors.clrApplyText_Retrans;
               break;
            case Tab.MODEM:
            case Tab.WIFI:
            case Tab.XPORT_PRO:
               applyImg = "btn_Apply_AllPlugins.png";
               footerColor = UI.ColorTheme.ConfigColors.clrApplyFooter_InstalledPlugin;
               applyTextColor = UI.ColorTheme.ConfigColors.clrApplyText_InstalledPlugin;
               break;
         }
      }

      /// <summary>
      /// Shows a loading banner, reads the shared name, unit and decimal data for Zen devices, and
      /// then has the tab's control load the given channel. isTabChange is true when called from
      /// SelectTab and false when called from ChannelSelected. Polling is off for the duration of
      /// the read.
      /// </summary>
      bool ReadChannelInfo(Tab tab, string channel, bool isTabChange)
      {
         // stop polling when applying from channels tab
         TogglePolling(false);

         // read data for that channel from the device
         bool ok = true;

         // update sidenav depending on the 'Ch' of the selected channel
         // if there is any sidenav on screen when we click a new tab then we need to overwrite it
         string loadingMessage = "";
         // The banner text names the tab and the channel; for example, TOT with channel "3" gives
         // "Reading Totaliser 3 ...".
         if (tab == Tab.PORTS) loadingMessage = "Reading Port Setup ...";
         else if (tab == Tab.INPUTS) loadingMessage = "Reading Input " + channel + " ...";
         else if (tab == Tab.FIELD_INPUTS) loadingMessage = "Reading Field Input " + channel + " ...";
         else if (tab == Tab.CONTROL_OUTPUTS) loadingMessage = "Reading Control Output " + channel + " ...";
         else if (tab == Tab.DI) loadingMessage = "Reading Digital Input " + channel + " ...";
         else if (tab == Tab.TOT) loadingMessage = "Reading Totaliser " + channel + " ...";
         else if (tab == Tab.RETRANS) loadingMessage = "Reading Analogue Output " + channel + " ...";
         else if (tab == Tab.SETPOINTS) loadingMessage = "Reading Setpoint " + channel + " ...";
         else if (tab == Tab.RELAYS) loadingMessage = "Reading Relay " + channel + " ...";
         else if (tab == Tab.MODEM) loadingMessage = "Reading Modem Configuration ...";
         else if (tab == Tab.WIFI) loadingMessage = "Reading WiFi Configuration ...";
         else if (tab == Tab.XPORT_PRO) loadingMessage = "Reading Ethernet Configuration ...";
         else if (tab == Tab.REMOTEIO) loadingMessage = "Reading Remote I/O Configuration ...";
         else loadingMessage = "Loading ...";

         // get current sidenav
         UserControl currSideNavUC = null;
         // Picks the side nav by device family: Zen uses the WorkBench nav, MerlinSentry uses the
         // ToolBox nav, and SensorMate or BatteryEdge use the P2P setpoints nav on SETPOINTS and
         // the ToolBox nav elsewhere. The banner is given that nav's visibility and width.
         if (Statix.device.isZen) currSideNavUC = sideNavCh_WorkBenchUC;
         else if (Statix.device.isMerlinSentry) currSideNavUC = sideNavCh_ToolBoxUC;
         else if (Statix.device.deviceType == Define.ProductInfo.DeviceType.SensorMate || Statix.device.deviceType == Define.ProductInfo.DeviceType.BatteryEdge)
         {
            if (tab == Tab.SETPOINTS) currSideNavUC = sideNavCh_P2PSetpointsUC;
            else currSideNavUC = sideNavCh_ToolBoxUC;
         }

         loadingUC.UpdateBanner(loadingMessage, currSideNavUC.Visible, currSideNavUC.Width);
         ShowUCinPanel(pnlContent, loadingUC, true);
         // Drawing is suspended here and resumed at the end of ChannelSelected.
         SuspendDrawing(this);

         if (Statix.device.isZen)
         {
            // On a Zen device, a channel tab shows the WorkBench side nav and REMOTEIO shows its
            // top nav while the read runs.
            if (tab == Tab.INPUTS || tab == Tab.FIELD_INPUTS || tab == Tab.DI || tab == Tab.TOT || tab == Tab.RETRANS || tab == Tab.SETPOINTS || tab == Tab.RELAYS)
            {
               sideNavCh_WorkBenchUC.Visible = true;
               sideNavCh_WorkBenchUC.BringToFront();
            }
            else if (tab == Tab.REMOTEIO)
            {
               remoteIO_TopNavUC.Visible = true;
               remoteIO_TopNavUC.BringToFront();
            }

            Device device = tab == Tab.FIELD_INPUTS ? Statix.fieldDevice : Statix.device;
            Device deviceAlt = tab == Tab.FIELD_INPUTS ? Statix.fieldDeviceAlt : Statix.deviceAlt;
            // 21-04-14 - gets all the names & units
            if (!device.allNamesHaveBeenRead)
            {
               // The reads are chained on ok: units are read only if the names succeeded. A
               // failure anywhere leaves ok false, so no tab control is loaded below.
               ok = device.ReadAllNames(ref deviceAlt);
            }

            if (ok && !device.allEngUnitsHaveBeenRead)
            {
               ok = device.ReadAllEngUnits(ref deviceAlt);
            }

            // gets all the decimals
            // when changing to the totalisers, analogue outputs or setpoints tab
            if (isTabChange && (tab == Tab.TOT || tab == Tab.RETRANS || tab == Tab.SETPOINTS))
            {
               // Decimal places are read only on a tab change to TOT, RETRANS or SETPOINTS, and
               // only once per device, as tracked by allChannelDecimalsHaveBeenRead.
               if (!device.allChannelDecimalsHaveBeenRead)
                  ok = device.ReadAllDecimalPlaces();
            }
         }

         if (ok)
         {
            // Update correct tab
            switch (tab)
            {
               // Each tab loads its own control. A loader that returns false makes this method
               // return false at once. FIELD_INPUTS uses the same inputsUC as INPUTS, with the
               // flag set to true.
               case Tab.OVERVIEW:
                  overview_Zen16UC.SetupUI(Statix.device);
                  break;
               case Tab.PORTS:
                  if (!portsUC.ReadAndLoadUI()) return false;
                  break;
               case Tab.INPUTS:
                  if (!inputsUC.LoadChannel(this, channel, false)) return false;
                  break;
               case Tab.FIELD_INPUTS:
                  if (!inputsUC.LoadChannel(this, channel, true)) return false;
                  break;
               case Tab.CONTROL_OUTPUTS:
                  if (!outputUC.LoadChannel(channel)) return false;
                  break;
               case Tab.LOGGING:
                  if (!loggingUC.LoadData(Statix.device)) return false;
                  break;
               case Tab.DI:
                  if (!digitalInputsUC.LoadChannel(channel)) return false;
                  break;
               case Tab.TOT:
                  if (!totalizersUC.LoadChannel(channel)) return false;
                  break;
               case Tab.RETRANS:
                  if (!retransmissionUC.LoadChannel(channel)) return false;
                  break;
               case Tab.SETPOINTS:
                  if (!setpointsUC.LoadChannel(channel)) return false;
                  break;
               case Tab.RELAYS:
                  if (!relaysUC.LoadChannel(channel)) return false;
                  break;
               case Tab.MODEM:
                  if (!modemSetupUC.LoadModemInfo(this)) return false;
                  break;
               case Tab.WIFI:
                  if (!wifiSetupUC.LoadUI(this)) return false;
                  break;
               case Tab.XPORT_PRO:
                  if (!xportProSetupUC.LoadUI(this)) return false;
                  break;
               case Tab.REMOTEIO:
                  if (!remoteIOSetup.LoadRemoteIOData()) return false;
                  // After the remote I/O data loads, the remote I/O top nav is switched to its
                  // SETUP sub-tab.
                  remoteIO_TopNavUC.SelectTab(RemoteIOTab.SETUP);
                  break;
            }
         }

         // For the network tabs, the top nav's tabs are set up for the device and then the
         // cloud-related controls are loaded according to the custom macro. This step runs whether
         // or not ok is true.
         if (tab == Tab.WIFI || tab == Tab.MODEM || tab == Tab.XPORT_PRO)
         {
            modemWiFi_TopNavUC.SetupTabsForApp(Statix.device);

            if (Statix.device.customMacroType == CustomMacro.CUSTOM_CLOUD || Statix.device.customMacroIsNonXivelyCloud)
            {
               modemWifi_ServerUpdatesUC.LoadUI();
            }
            else if (Statix.device.customMacroType == CustomMacro.XIVELY)
            {
               xivelyUC.LoadUI();
            }

            if (Statix.device.customMacroIsACloud)
            {
               modemWifi_AlarmsUC.LoadUI();

               // The contacts control is loaded only on the MODEM tab.
               if (tab == Tab.MODEM)
               {
                  modemWifi_ContactsUC.LoadUI(true, false);
               }
            }
         }

         // resume polling when applying from channels tab
         TogglePolling(true);

         return ok;
      }

      /// <summary>
      /// Handles a channel picked on the side nav, whose name arrives in e.value. It stops if the
      /// connection is lost or if the user declines the apply prompt; in either case the side nav's
      /// pending selection is never approved.
      /// </summary>
      void ChannelSelected(object sender, Define.Utilities.EventArgs<string> e)
      {
         string selChannel = e.value;

         // if connection is lost then alert user
         if (!Statix.appStateIsConnOrPausedConn)
         {
            MyMessageBox.Show("Connection has been lost", MyMessageBox.Icons.CROSS);
            return;
         }

         // exit if the user presses No on the apply alert
         if (!ForceApplyChangesBeforeTabChange()) return;

         // The pending selection is approved only after the apply prompt has passed.
         sideNavCh_WorkBenchUC.ApprovePendingSelection();

         // update ch nav if compressed
         if (sideNavCh_WorkBenchUC.isExpanded)
         {
            // Unlike SelectTab, the nav is toggled only when it is currently expanded.
            sideNavCh_WorkBenchUC.ToggleSideNav();
         }

         // hide the browser
         browser.Visible = false;

         // read data and update the UI to the new channel
         if (ReadChannelInfo(currTab, selChannel, false))
         {
            FormatChImagesDependingOnTab(currTab, selChannel);

            UpdateUIToNewChannel_Zen16();
         }

         // show the browser
         if (showBrowser) browser.Visible = true;

         // update side nav contents and top nav contents depending on new tab
         if (Statix.device.isZen)
         {
            // The matching side nav is shown again by device family, mirroring the choice made in
            // ReadChannelInfo.
            if (currTab == Tab.INPUTS || currTab == Tab.FIELD_INPUTS || currTab == Tab.CONTROL_OUTPUTS || currTab == Tab.DI || currTab == Tab.TOT || currTab == Tab.RETRANS || currTab == Tab.SETPOINTS || currTab == Tab.RELAYS)
            {
               sideNavCh_WorkBenchUC.Visible = true;
               sideNavCh_WorkBenchUC.BringToFront();
            }
         }
         else if (Statix.device.isMerlinSentry)
         {
            if (currTab == Tab.SETPOINTS)
            {
               sideNavCh_ToolBoxUC.Visible = true;
               sideNavCh_ToolBoxUC.BringToFront();
            }
         }
         else if (Statix.device.deviceType == Define.ProductInfo.DeviceType.SensorMate || Statix.device.deviceType == Define.ProductInfo.DeviceType.BatteryEdge)
         {
            if (currTab == Tab.INPUTS)
            {
               sideNavCh_ToolBoxUC.Visible = true;
               sideNavCh_ToolBoxUC.BringToFront();
            }
            else if (currTab == Tab.SETPOINTS)
            {
               sideNavCh_P2PSetpointsUC.Visible = true;
               sideNavCh_P2PSetpointsUC.BringToFront();
            }
         }

         // Resumes the drawing that ReadChannelInfo suspended.
         ResumeDrawing(this);
      }

      /// <summary>
      /// Shows the control for currTab and refreshes its content for the newly loaded channel. TOT
      /// has no refresh step, and tabs not listed change nothing.
      /// </summary>
      void UpdateUIToNewChannel_Zen16()
      {
         if (currTab == Tab.INPUTS || currTab == Tab.FIELD_INPUTS)
         {
            ShowUCinPanel(pnlContent, inputsUC, true);
            inputsUC.CustomiseHTML();
         }
         else if (currTab == Tab.CONTROL_OUTPUTS)
         {
            ShowUCinPanel(pnlContent, outputUC, true);
            outputUC.CustomiseDepOnURL();
         }
         else if (currTab == Tab.DI)
         {
            ShowUCinPanel(pnlContent, digitalInputsUC, true);
            digitalInputsUC.CustomiseHTML();
         }
         else if (currTab == Tab.TOT)
         {
            ShowUCinPanel(pnlContent, totalizersUC, true);
         }
         else if (currTab == Tab.RETRANS)
         {
            ShowUCinPanel(pnlContent, retransmissionUC, true);
            retransmissionUC.CustomiseHTML();
         }
         else if (currTab == Tab.SETPOINTS)
         {
            ShowUCinPanel(pnlContent, setpointsUC, true);
            setpointsUC.CustomiseHTML();
         }
         else if (currTab == Tab.RELAYS)
         {
            ShowUCinPanel(pnlContent, relaysUC, true);
            relaysUC.CustomiseHTML();
         }
      }

      /// <summary>
      /// Gathers the channel names of the current tab from the matching device list and passes
      /// them, together with the selected channel, to the WorkBench side nav. Any other tab gives
      /// an empty array.
      /// </summary>
      void FormatChImagesDependingOnTab(Tab tab, string channel)
      {
         // get the correct device
         Device device = tab == Tab.FIELD_INPUTS ? Statix.fieldDevice : Statix.device;
         Device deviceAlt = tab == Tab.FIELD_INPUTS ? Statix.fieldDeviceAlt : Statix.deviceAlt;

         List<string> channels = new List<string>();

         if (tab == Tab.INPUTS || tab == Tab.FIELD_INPUTS)
         {
            foreach (IMDataClass ch in device.listIMdata)
            {
               channels.Add(ch.channel);
            }
         }
         else if (tab == Tab.DI)
         {
            foreach (DIDataClass ch in device.listDIdata)
            {
               channels.Add(ch.channel);
            }
         }
         else if (tab == Tab.TOT)
         {
            foreach (TotDataClass ch in device.listTotData)
            {
               channels.Add(ch.channel);
            }
         }
         else if (tab == Tab.RETRANS)
         {
            foreach (AODataClass ch in device.listAOData)
            {
               channels.Add(ch.channel);
            }
         }
         else if (tab == Tab.SETPOINTS)
         {
            foreach (SPDataClass ch in device.listSPdata)
            {
               channels.Add(ch.channel);
            }
         }
         else if (tab == Tab.RELAYS)
         {
            foreach (Relay ch in device.listRelayData)
            {
               channels.Add(ch.channel);
            }
         }

         // This copy gives the same contents, in the same order, as the list.
         string[] arrChannels = new string[channels.Count];
         for (int i = 0; i < channels.Count; i++)
         {
            arrChannels[i] = channels[i];
         }

         sideNavCh_WorkBenchUC.SetupUI(tab, arrChannels, channel);
      }

      void UpdateChImages_Zen16(int numCh, string selChannel, string clrExt, bool canBeInactive, bool[] inactiveArray)
      {
      }

      /// <summary>
      /// On the inputs tab, two channel buttons are drawn before the inputs control is shown.
      /// </summary>
      void UpdateUIToNewChannel_Zigbee(string channel)
      {
         if (currTab == Tab.INPUTS)
         {
            UpdateChImages_Zigbee(2, channel, "_Channels");
            ShowUCinPanel(pnlContent, inputsUC, true);
            inputsUC.CustomiseHTML();
         }
         else if (currTab == Tab.SETPOINTS)
         {
            ShowUCinPanel(pnlContent, setpointsUC, true);
            setpointsUC.CustomiseHTML();
         }
      }

      /// <summary>
      /// Builds one image file name per button. For example, with numCh 2, channel "2" and clrExt
      /// "_Channels", this gives "btn_Ch1.png" and "btn_Ch2_Channels.png"; the channel is matched
      /// as the string form of i + 1.
      /// </summary>
      void UpdateChImages_Zigbee(int numCh, string channel, string clrExt)
      {
         for (int i = 0; i < numCh; i++)
         {
            string imgFN = "btn_Ch" + (i + 1);
            if ((i + 1).ToString() == channel) imgFN += clrExt;
            imgFN += ".png";

            sideNavCh_ToolBoxUC.AssignImage(i, Statix.filePath_Gen + imgFN);
         }
      }

      /// <summary>
      /// Each tab click first runs the apply prompt, and answering No keeps the current tab.
      /// Passing false means clicking the active tab does nothing.
      /// </summary>
      private void pnlInputTab_Click(object sender, EventArgs e)
      {
         if (!ForceApplyChangesBeforeTabChange()) return;
         SelectTab(Tab.INPUTS, inputsUC, false);
      }

      private void pnlSetpointsTab_Click(object sender, EventArgs e)
      {
         if (!ForceApplyChangesBeforeTabChange()) return;
         SelectTab(Tab.SETPOINTS, setpointsUC, false);
      }

      private void pnlAdvancedTab_Click(object sender, EventArgs e)
      {
         if (!ForceApplyChangesBeforeTabChange()) return;
         SelectTab(Tab.ADVANCED, advancedToolBoxUC, false);
      }

      /// <summary>
      /// Hides the control and moves it into the content panel, so it is parented there without
      /// appearing until ShowUCinPanel shows it.
      /// </summary>
      void AssignContentPanelAsParentAndHideUC(UserControl uc)
      {
         uc.Visible = false;
         uc.Parent = pnlContent;
      }

      /// <summary>
      /// Starts the auto-connect timer only in view mode; its tick handler connects once.
      /// </summary>
      public void Shown()
      {
         // for simple devices auto connect to the device
         if (Statix.isViewMode)
         {
            timerAutoConnect.Enabled = true;
            timerAutoConnect.Start();
         }
      }

      /// <summary>
      /// The timer is stopped on its first tick, so AutoConnectViewMode runs once per start.
      /// </summary>
      private void timerAutoConnect_Tick(object sender, EventArgs e)
      {
         // turn off timer (runs until connection has been made)
         timerAutoConnect.Stop();
         timerAutoConnect.Enabled = false;

         // after application has loaded Auto connect to device
         AutoConnectViewMode();
      }

      /// <summary>
      /// This is also a one-shot timer: it stops itself, then creates an update check and
      /// subscribes to its Completed event.
      /// </summary>
      private void timerUpdates_Tick(object sender, EventArgs e)
      {
         timerUpdates.Stop();
         timerUpdates.Enabled = false;

         // check for product updates
         upCheck = new UpdatesCheck();
         upCheck.Completed += UpdatesCheck_CheckCompleted;
      }
   }
}
