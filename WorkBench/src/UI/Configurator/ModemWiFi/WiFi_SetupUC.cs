/*
 * Lets the user view and edit a WiFi module's settings. LoadUI reads the device data, or fills it
 * with simulation values, into Statix.device and makes a second Device in Statix.deviceAlt. It
 * then fills the controls while isLoading is true, and SetupPanels stacks only the panels that fit
 * the macro type, the connection mode and the IP mode. CustomizeHTML shows or hides the matching
 * help sections. User events call ValueChanged and re-run SetupPanels and CustomizeHTML.
 * SaveUItoDataClass writes the edits into Statix.deviceAlt, comparing the static address with
 * Statix.device to decide whether the adapter mode must be set.
 */
#region

using System;
using System.Drawing;
using System.Windows.Forms;

using WorkBench.ComClasses;
using WorkBench.DataClasses;
using WorkBench.DataClasses.Configurator;
using WorkBench.UserControls;

using Define.Utilities;

#endregion


namespace WorkBench.UI.Configurator.ModemWiFi {
	/// <summary>
	/// The control keeps no device data of its own. Every load, save and refresh reads or writes
	/// the shared Statix.device and Statix.deviceAlt objects.
	/// </summary>
	public class WiFi_SetupUC: BaseTabClassUC {

		#region Data Members
		/// <summary>
		/// These ids are passed as plain strings to ToggleDivVis and ScrollToDivAndSelect;
		/// GetDivIDSelectedApplication returns three of the application ids.
		/// </summary>
		const string divID_AppsGroup = "wifi-app";
		const string divID_App_RemoteAccess                 = "app-remote-access";
		const string divID_App_EmailDataLog                 = "app-email-alerts-datalog";
		const string divID_App_ServerUpdates                = "app-server-updates";
		const string divID_App_Adhoc                        = "app-adhoc";
		const string divID_WifiConnection_Group             = "wifi-connection";
		const string divID_WifiSetup_Group                  = "wifi-setup";
		const string divID_SSID                             = "ssid";
		const string divID_Pass                             = "passphrase";
		const string divID_Channel                          = "channel";
		const string divID_DeviceIdentification             = "device-identification";
		const string divID_SiteName                         = "site-name";
		const string divID_MaintPh                          = "maintenance-ph";
		const string divID_DeviceID                         = "device-id";
		/// <summary>
		/// InitializeComponent never assigns this, so the null check in Dispose skips it.
		/// </summary>
		System.ComponentModel.IContainer components = null;
		/// <summary>
		/// The designer does not create this holder; the constructor parents and sizes it, and
		/// SetupPanels stacks it like the designer panels.
		/// </summary>
		Panel pnlApplicationBox = new Panel();
		/// <summary>
		/// The box is built for the WiFi macro and sits inside pnlApplicationBox at a 20 px left
		/// offset.
		/// </summary>
		ApplicationBox applicationBox = new ApplicationBox(BaseMacro.WIFI);
		/// <summary>
		/// The signal meter holder is shown by SetupPanels only in station mode on a non-cloud
		/// macro.
		/// </summary>
		Panel pnlSignalStrength = new Panel();
		SignalStrength signalStrength = new SignalStrength();
		/// <summary>
		/// Both icons are read from disk when the control is constructed. A missing file throws,
		/// and the control is not created.
		/// </summary>
		System.Drawing.Image imgViewPass = System.Drawing.Image.FromFile(Statix.filePath_WorkBench + "icon_Password_Visible.png");
		System.Drawing.Image imgHidePass = System.Drawing.Image.FromFile(Statix.filePath_WorkBench + "icon_Password_Masked.png");
		/// <summary>
		/// The tooltip is attached to the show/hide icon in the constructor.
		/// </summary>
		ToolTip ttShowPass = new ToolTip();
		/// <summary>
		/// Set by the password box handlers once the user types, and cleared only by a successful
		/// SaveUItoDataClass.
		/// </summary>
		bool passwordAltered = false;
		#endregion


		#region Constructors 
		/// <summary>
		/// InitializeComponent must run first, because the lines below use pnlShowHidePass and
		/// cmbApplication, which it creates.
		/// </summary>
		public WiFi_SetupUC() {
			InitializeComponent();
			this.ttShowPass.ShowAlways = true;
			this.ttShowPass.SetToolTip(this.pnlShowHidePass, "Show/Hide Password");

			this.applicationBox.Parent = this.pnlApplicationBox;
			// CustomAppAltered ignores events raised while isLoading is true.
			this.applicationBox.CustomAppAltered += this.CustomAppAltered;
			
			this.pnlApplicationBox.Parent = this;
			// The holder panel is 20 px wider and 10 px taller than the box, matching the box's 20
			// px left offset inside it.
			this.pnlApplicationBox.Size = new System.Drawing.Size(this.applicationBox.Width+20, this.applicationBox.Height + 10);
			this.applicationBox.Location = new System.Drawing.Point(20,0);

			this.signalStrength.Parent = this.pnlSignalStrength;
			this.pnlSignalStrength.Parent = this;
			this.pnlSignalStrength.Size = new System.Drawing.Size(this.signalStrength.Width + 20, this.signalStrength.Height + 10);
			this.signalStrength.Location = new System.Drawing.Point(20,0);

			// Only four applications are offered. NONE and SMS_ALERTS cannot be chosen from the
			// list, so LoadUI clears the selection for them.
			this.mapApplications = new ComboBoxMapper<ModemWiFiApp>(cmbApplication);
			this.mapApplications.ClearItems();
			this.mapApplications.AddItem("Remote Access",             ModemWiFiApp.REMOTE_ACCESS);
			this.mapApplications.AddItem("Email Alerts + Data Log",   ModemWiFiApp.SMS_EMAIL_ALERTS_DATALOG);
			this.mapApplications.AddItem("Cloud/Server Updates",      ModemWiFiApp.SERVER_UPDATES);
			this.mapApplications.AddItem("Custom",                    ModemWiFiApp.CUSTOM);
			this.mapApplications.AddItemsToCombobox();

		}
		#endregion


		#region Public Methods
		/// <summary> Setup the UI to reflect the current device settings. Returns true on success. </summary>
		public bool LoadUI(MainUC mainUC) {
			// The page is filled from Statix.device, not from the edited copy in Statix.deviceAlt.
			WifiData wifiData = Statix.device.wifiData;
			Port port1 = Statix.device.GetPortUsingNum(1);
			// isLoading stays true until the controls are filled. This keeps the change handlers
			// from flagging the page as edited or reloading the application box. Every early
			// return must reset it.
			this.isLoading = true;

			//check if app does not have data
			if (!wifiData.hasBeenRead) {
				// The Xively session is logged out only on a first read, before any data is
				// fetched.
				mainUC.xivelyUC.Logout();
				// check if simulation
				if(Statix.isSimMode) {
					wifiData.AssignSimulationValues_WiFiXPortPro();
				}
				// Otherwise process UI from Macros
				else if (!wifiData.ReadAllProperties()) {
					// On a failed read the controls are left untouched and Statix.deviceAlt is not
					// replaced.
					this.isLoading = false;
					return false;
				}
				// Backup the data class read from the device.
				Statix.deviceAlt = new Device(Statix.device, false);
			}


			// Only load UI for the MSG_SERVER plugin
			if (Statix.device.customMacroType == CustomMacro.XIVELY) {
				// With the Xively macro the radio buttons are not set here, so they keep whatever
				// state they had before.
				mainUC.xivelyUC.LoadUI();
			} else { 
				if (wifiData.wifiMode == Wifi_Mode.ACCESS_POINT) {
					// Checking a radio button raises radWiFiMode_CheckedChanged, which reloads
					// txtSSID and runs SetupPanels while isLoading is still true.
					radAccessPointMode.Checked = true;
				} else {
					radStationMode.Checked = true;
				}
			}

			// The stored application is selected and drawn; one the list lacks leaves it empty.
			this.applicationBox.SetupCustomAppSettings(wifiData.customApp);
			if (!this.mapApplications.Select(wifiData.app.value)) {
				this.cmbApplication.SelectedIndex = -1;
			}
			if (wifiData.app.value == ModemWiFiApp.CUSTOM) {
				this.applicationBox.ShowCustomApp();
			} else {
				this.applicationBox.LoadApp(wifiData.app.value, Statix.filePath_WiFi);
			}

			// Each Setup call writes the stored value, and the box limits, from the data object
			// into its control.
			wifiData.siteName.SetupTextBoxValueAndMaxLength(txtSiteName);
			wifiData.devID.SetupNumericWithValueAndDefaultLimits(numDevID);
			wifiData.latitude.SetupTextBoxValueAndMaxLength(txtLatitude);
			wifiData.longitude.SetupTextBoxValueAndMaxLength(txtLongitude);

			// numChannel only accepts 1 to 11. A stored channel outside that range throws, and the
			// box keeps its previous value.
			try {
				numChannel.Value = wifiData.apChannel.value;
			} catch{}

			if (wifiData.wifiMode == Wifi_Mode.ACCESS_POINT) {
				wifiData.ssid_AccessPointMode.SetupTextBoxValueAndMaxLength(txtSSID);
			} else {
				wifiData.ssid_StationMode.SetupTextBoxValueAndMaxLength(txtSSID);
			}
			this.txtSSID.Text = this.txtSSID.Text;
			wifiData.wifiPass.SetupTextBoxValueAndMaxLength(txtPass);
			// This runs while isLoading is still true, so txtPass_TextChanged does not mark the
			// password as altered.
			this.txtPass.Text = "";

			// As with the mode buttons, this raises IPMode_CheckedChanged and another SetupPanels
			// during the load.
			if (wifiData.ipMode.value == IP_Mode.STATIC) {
				radStaticIP.Checked = true;
			} else {
				radDynamicIP.Checked = true;
			}
			// The dynamic address labels stay blank until UpdateDynamicIPSettings fills them.
			this.lblDynamicIP.Text = this.lblDynamicSubnet.Text = this.lblDynamicGateway.Text = "";

			// Port 1 of a WiFi unit gets its XPort data here when the read did not create it; the
			// poll then reads the dynamic address into it.
			if (port1.xportData == null) {
				port1.xportData = new XPortDataClass();
			}
			// Assign values to match property
			txtStaticIP.Text  = port1.xportData.ipAdd;
			txtStaticGateway.Text  = port1.xportData.defaultGateway;
			txtStaticSubnet.Text = port1.xportData.subnetmask;
			// An empty MAC value is shown as "-".
			lblMacAddress.Text = wifiData.mac.value == "" ? "-":wifiData.mac.value;
			// The firmware and command versions are trimmed and joined; for example, "1.2 " and "
			// 5" give "1.2  CMD:5".
			lblFirmware.Text = wifiData.adapterFirmware.value.Trim() + "  CMD:" + wifiData.commandVersion.value.Trim();

			// SetupPanels runs before isLoading is cleared, and CustomizeHTML runs after it,
			// because CustomizeHTML reads the DeviceID panel visibility that SetupPanels sets.
			SetupPanels();
			this.isLoading = false;
			CustomizeHTML();

			
			return true;
		}

		
		/// <summary> Modify the UI here after changed data from user control /// </summary>
		void SetupPanels() {
			// y1 starts at 55, and AddPanelToUI_Vertical moves it down past each panel it places.
			const int TOP_START = 55;
			int y1 = TOP_START;
			const int PAD_LEFT = 0;
			const int PAD_TOP = 0;
			// Every panel whose visibility this method controls must be listed here. A panel
			// missing from the list is never shown or hidden by the loop below.
			System.Windows.Forms.Panel[] panels = new Panel[]{ pnlSignalStrength, pnlContainer_AppSelect, pnlApplicationBox, pnlContainer_WiFiSetup_Title, pnlContain_ConnMode, pnlContainer_Channel, pnlContainer_ManualMode, pnlContainer_DyStatIP,pnlContainer_DynamicIPFields, pnlContainer_StaticIPFields, pnlContainer_Versions, pnlContainer_DeviceID };
			System.Collections.Generic.List<Panel> panelsToShow = new System.Collections.Generic.List<Panel>();

			// A cloud macro shows the application selector; otherwise station mode shows the
			// signal meter. A non-cloud access point shows neither.
			if(Statix.device.customMacroType == CustomMacro.CUSTOM_CLOUD) {
				// Applications to use or not to use
				panelsToShow.Add(pnlContainer_AppSelect);

				// The application box's holder is stacked below the selector once an application
				// is chosen.
				if(this.cmbApplication.SelectedItem != null) {
					panelsToShow.Add(pnlApplicationBox);
				}
			}
			// WiFi Station mode, show signal meter
			else if(Statix.device.wifiData.wifiMode == Wifi_Mode.STATION) {
				panelsToShow.Add(pnlSignalStrength);
			}

			// Standard WiFi Setup
			panelsToShow.Add(pnlContainer_WiFiSetup_Title );

			// Connection mode & channel are only visible in non-cloud macros
			if(!Statix.device.customMacroIsACloud) {
				panelsToShow.Add(pnlContain_ConnMode );
				// Channels show for AP mode
				if(this.radAccessPointMode.Checked) {
					panelsToShow.Add(pnlContainer_Channel );
				}
			}

			// SSID and PASS for all modes
			panelsToShow.Add( pnlContainer_ManualMode );

			// Only show these settings in client mode
			if(radAccessPointMode.Checked == false) {
				panelsToShow.Add(pnlContainer_DyStatIP);

				// DHCP Settings
				if((int)Statix.device.wifiData.ipMode.value == (int)IP_Mode.DYNAMIC && this.radDynamicIP.Checked) {
					panelsToShow.Add( pnlContainer_DynamicIPFields );
				}

				// Static Settings
				if(this.radStaticIP.Checked) {
					panelsToShow.Add( pnlContainer_StaticIPFields );
				}
			}

			// MAC & Versions
			panelsToShow.Add(pnlContainer_Versions);

			// Macro Settings section
			if(Statix.device.customMacroIsACloud) {
				panelsToShow.Add(pnlContainer_DeviceID);
			}


			// Panels are stacked in the order they were added, and each call advances y1 by ref.
			// Changing the order of the Add calls above changes the on-screen order.
			foreach(var current in panelsToShow) {
				Define.Utilities.UIHelper.AddPanelToUI_Vertical(current, PAD_LEFT, PAD_TOP, ref y1);
			}

			// The control's height follows the last stacked panel plus a 10 px margin, so the
			// parent's scroll range matches the visible content.
			this.Size = new System.Drawing.Size(this.Width, y1 + 10);

			// Visibility is set after stacking. A hidden panel keeps its last location and takes
			// no space in y1.
			foreach(var current in panels) {
				bool show = false;
				foreach(var shown in panelsToShow) {
					if(current == shown) {
						show = true;
						break;
					}
				}
				current.Visible = show;
			}

			// The final refresh redraws the control after the panels have moved.
			Helper.InvalidateAndRefreshControl(this);
		}



		/// <summary> UI to DataClass. Returns false if save did not happen. </summary>
		public bool SaveUItoDataClass(ref string err) {
			// The edits go into Statix.deviceAlt. Statix.device still holds the values last read,
			// and it is used below to detect static-address changes.
			Device ac      = Statix.deviceAlt;
			// The edits are written into the copy in Statix.deviceAlt, while the address
			// comparison below reads Statix.device.
			WifiData adata = Statix.deviceAlt.wifiData;
			Port aport1    = Statix.deviceAlt.GetPortUsingNum(1);
			XPortDataClass  cxportData  = Statix.device.GetPortUsingNum(1).xportData;
			// This flag is set before any check, so it stays true even when the method later
			// returns false.
			ac.xportDataAltered  = true;

			// On a cloud macro the application is taken from the combo box when one is chosen,
			// with the custom flags from the application box.
			if(Statix.device.customMacroType == CustomMacro.CUSTOM_CLOUD && this.cmbApplication.SelectedItem != null) {
				// The selected application and the custom flags are taken only on a cloud macro;
				// otherwise adata.app keeps its current value.
				adata.app.value = mapApplications.selectedItem;
				applicationBox.GetCustomAppSettings(ref adata.customApp);
			}

			// The cast to byte fits because numChannel is limited to 1 to 11.
			adata.apChannel.value = (byte)numChannel.Value;
			// Any macro type other than the default forces station mode, whatever the radio
			// buttons show. Only a default-macro device with Access Point checked is saved as an
			// access point.
			adata.wifiMode = ((Statix.device.customMacroType != default(CustomMacro))|| !radAccessPointMode.Checked) ? Wifi_Mode.STATION : Wifi_Mode.ACCESS_POINT;

			// Only the SSID for the saved mode is overwritten. The other mode's SSID keeps its
			// stored value.
			if(adata.wifiMode == Wifi_Mode.ACCESS_POINT) {
				adata.ssid_AccessPointMode.value = this.txtSSID.Text;
			} else {
				adata.ssid_StationMode.value = this.txtSSID.Text;
			}

			// The passphrase is written only after the user has typed in the box. The box is
			// cleared on load, so leaving it untouched keeps the stored passphrase. A typed value
			// shorter than 8 characters stops the save, and no later settings are copied.
			if(this.passwordAltered) {
				if(txtPass.Text.Length < 8) {
					err = "Wifi Password must be at least 8 characters long";
					return false;
				}
				adata.wifiPass.value = this.txtPass.Text;
			}

			// Any state where Static is unchecked, including neither button checked, is saved as
			// DYNAMIC.
			adata.ipMode.value = radStaticIP.Checked ? IP_Mode.STATIC : IP_Mode.DYNAMIC;

			if(aport1.xportData == null) {
				aport1.xportData = new XPortDataClass();
			}
			aport1.xportData.ipAdd          = this.txtStaticIP.Text;
			aport1.xportData.defaultGateway = this.txtStaticGateway.Text == "" ? "0.0.0.0" : this.txtStaticGateway.Text;
			aport1.xportData.subnetmask     = this.txtStaticSubnet.Text == "" ? "255.255.255.0" : this.txtStaticSubnet.Text;

			//Set network adapter settings
			bool staticOptionAltered = false;
			// A change to the static address counts only in static mode. In dynamic mode the
			// copied addresses are never compared.
			if (adata.ipMode.value == IP_Mode.STATIC) {
				if ((cxportData.ipAdd != aport1.xportData.ipAdd) || (cxportData.subnetmask != aport1.xportData.subnetmask) || (cxportData.defaultGateway != aport1.xportData.defaultGateway)) {
					staticOptionAltered = true;
				}
			}


			// The adapter mode is set only when at least one of the three static values differs
			// from the last read.
			if(staticOptionAltered) 
				adata.SetB7WifiMode();

			// Only save the device identification settings when they are shown.
			if(this.pnlContainer_DeviceID.Visible) {
				adata.siteName.value = this.txtSiteName.Text;
				adata.devID.SaveValueFromNumBox(this.numDevID);
				adata.latitude.value = this.txtLatitude.Text;
				adata.longitude.value = this.txtLongitude.Text;

				// The coordinates are copied before this check. A false return leaves the rejected
				// text in the edited copy.
				if(!PluginBase.ValidateCoordinate(txtLatitude.Text) || !PluginBase.ValidateCoordinate(txtLongitude.Text)) {
					err = "Latitude and longitude must be decimal numbers, e.g., 36.1234567";
					return false;
				}
			}

			if(Statix.device.customMacroType == CustomMacro.CUSTOM_CLOUD)
			{
				// For example, with SERVER_UPDATES the first three flags are true, so DDNS is
				// turned off and both email values become 0, while serverUpdateInt is kept.
				bool custom = adata.app.value == ModemWiFiApp.CUSTOM;
				// Each flag is true when neither the fixed application nor, for CUSTOM, the
				// matching custom option uses that feature.
				bool notUsingDDNSorServerUpdates = adata.app.value != ModemWiFiApp.REMOTE_ACCESS && (!custom || !adata.customApp.remoteAccess);
				bool notUsingSMSorEmail          = adata.app.value != ModemWiFiApp.SMS_ALERTS && adata.app.value != ModemWiFiApp.SMS_EMAIL_ALERTS_DATALOG && (!custom || (!adata.customApp.sms && !adata.customApp.email));
				bool notUsingDatalogEmail        = adata.app.value != ModemWiFiApp.SMS_EMAIL_ALERTS_DATALOG && (!custom || !adata.customApp.dataLog);
				bool notUsingUpdatesToServer     = adata.app.value != ModemWiFiApp.SERVER_UPDATES && (!custom || !adata.customApp.serverUpdates);

				// Set the settings of unused applications to zero
				if(notUsingDDNSorServerUpdates)
					adata.dynDNSEnabled = false;

				if(notUsingSMSorEmail)
					adata.emailEnabledFlags.value      = 0;

				if(notUsingDatalogEmail)
					adata.emailUpdateIntv.value        = 0;

				if(notUsingUpdatesToServer)
					adata.serverUpdateInt.value          = 0;
			}

			//set altered flags true so changes get set!
			ac.pluginAltered = true;
			// Both flags are cleared only on a successful save. Every failed path above returns
			// before this line, so the edits still count as pending.
			this.currentUIaltered = this.passwordAltered = false;

			return true;
		}


		/// <summary>
		/// Works from the current combo box selection and application box, not from saved data, so
		/// it reflects edits that have not been saved yet.
		/// </summary>
		public void CustomizeHTML() {
			ModemWiFiApp app = ModemWiFiApp.NONE;

			if(this.cmbApplication.SelectedItem != null) {
				app = mapApplications.selectedItem;
			}

			CustomApp_ModemWiFi cust = new CustomApp_ModemWiFi();
			if(app == ModemWiFiApp.CUSTOM) {
				this.applicationBox.GetCustomAppSettings(ref cust);
			}

			// With CUSTOM selected, the application help appears only if at least one custom
			// option is ticked. Any other selection except NONE shows it.
			bool showApps = (app == ModemWiFiApp.CUSTOM && !cust.noneSelected) || (app != ModemWiFiApp.CUSTOM && app != ModemWiFiApp.NONE);
			// cust stays at its default when the selection is not CUSTOM, so only the selected
			// app's own condition decides each section.
			this.ToggleDivVis(divID_AppsGroup,         showApps);
			this.ToggleDivVis(divID_App_RemoteAccess,  app == ModemWiFiApp.REMOTE_ACCESS || cust.remoteAccess);
			// The email/data log section follows cust.email only; custom SMS or data log alone
			// does not show it.
			this.ToggleDivVis(divID_App_EmailDataLog,  app == ModemWiFiApp.SMS_EMAIL_ALERTS_DATALOG || cust.email);
			this.ToggleDivVis(divID_App_ServerUpdates, app == ModemWiFiApp.SERVER_UPDATES || cust.serverUpdates);

			// ADHOC section only in access point mode
			this.ToggleDivVis(divID_App_Adhoc, this.radAccessPointMode.Checked);

			// User/Pass shown in all modes
			this.ToggleDivVis(divID_SSID, true);
			this.ToggleDivVis(divID_Pass, true);

			// Channel only matters when in ADHOC mode
			this.ToggleDivVis(divID_Channel, this.radAccessPointMode.Checked);

			// Device info settings follow the device identification panel
			this.ToggleDivVis(divID_DeviceIdentification, pnlContainer_DeviceID.Visible);


		} // End CustomizeHTML()


		/// <summary>
		/// Refreshes both child displays; this method reads no data itself.
		/// </summary>
		public void UpdateSignalStrengthAndDNS() {
			this.applicationBox.UpdateSignalStrengthAndDNS();
			this.signalStrength.UpdateSignalStrength();
		}


		/// <summary>
		/// Reads the same port 1 XPort object that LoadUI may have created on Statix.device.
		/// </summary>
		public void UpdateDynamicIPSettings() {
			Port port1 = Statix.device.GetPortUsingNum(1);
			// The port or its data may be absent before a read, and then the labels keep their
			// current text.
			if(port1 == null || port1.xportData == null) {
				return;
			}
			XPortDataClass xportData = port1.xportData;

			this.lblDynamicIP.Text = xportData.ipAdd;
			this.lblDynamicSubnet.Text = xportData.subnetmask;
			this.lblDynamicGateway.Text = xportData.defaultGateway;
		}

		/// <summary>
		/// Exposes the application box's flag as it is, with no copy.
		/// </summary>
		public WritePendingFlag dynDNSResetPending {
			get { return applicationBox.dynDNSResetPending; }
		}

		#endregion


		#region SubForm Event Handlers
		/// <summary>
		/// Both mode buttons share this handler. One click unchecks one button and checks the
		/// other, so it runs twice, each time acting on the current Checked state.
		/// </summary>
		void radWiFiMode_CheckedChanged(object sender, EventArgs e) {
			// Update the Active SSID Value & Rechecks wifi network
			if(this.radStationMode.Checked) {
				// The SSID box is reloaded from the last-read device data for the chosen mode. An
				// SSID typed but not saved is replaced when the mode changes.
				this.txtSSID.Text = Statix.device.wifiData.ssid_StationMode.value;
			} else {
				this.txtSSID.Text = Statix.device.wifiData.ssid_AccessPointMode.value;
			}

			// Panels are rearranged before CustomizeHTML, because CustomizeHTML reads
			// pnlContainer_DeviceID.Visible.
			SetupPanels();
			ValueChanged();
			CustomizeHTML();
		}

		/// <summary>
		/// Shared by both IP radio buttons, so it also runs twice for one switch.
		/// </summary>
		void IPMode_CheckedChanged(object sender, EventArgs e) {
			SetupPanels();
			ValueChanged();
		}

		/// <summary>
		/// Any key down, including arrow or Tab keys, marks the page as changed.
		/// </summary>
		void Gen_KeyDown(object sender, KeyEventArgs e) {
			this.ValueChanged();
		}

		void GenEvent(object sender, EventArgs e) {
			this.ValueChanged();
		}


		void cmbApplication_SelectedIndexChanged(object sender, EventArgs e) {
			// SelectedIndexChanged also fires while LoadUI fills the combo box, and the
			// application box must not be reloaded then.
			if(isLoading) {
				return;
			}
			ModemWiFiApp modemWiFiApp = mapApplications.selectedItem;

			if(modemWiFiApp == ModemWiFiApp.CUSTOM) {
				this.applicationBox.ShowCustomApp();
			} else {
				this.applicationBox.LoadApp(modemWiFiApp, Statix.filePath_WiFi);
			}
			// The box is made visible again after a new application is loaded.
			this.applicationBox.Visible = true;
			this.SetupPanels();
			this.ValueChanged();
			CustomizeHTML();


			// An empty ID means there is no help section to scroll to. CUSTOM scrolls to "top".
			string divID_Selected = GetDivIDSelectedApplication();
			if(divID_Selected != "") {
				this.ScrollToDivAndSelect(divID_Selected);
			}
		}


		/// <summary>
		/// Raised by the application box when a custom option changes; the help sections are
		/// refreshed to match.
		/// </summary>
		void CustomAppAltered(object sender, EventArgs e) {
			if(isLoading) {
				return;
			}
			this.ValueChanged();
			CustomizeHTML();
		}


		// Get the div that contains the trigger to several js actions
		string GetDivIDSelectedApplication() {
			ModemWiFiApp modemWiFiApp = ModemWiFiApp.NONE;

			if(this.cmbApplication.SelectedItem != null) {
				modemWiFiApp = mapApplications.selectedItem;
			}

			// For example, REMOTE_ACCESS gives "app-remote-access", and no selection gives "".
			switch(modemWiFiApp) {
				case ModemWiFiApp.REMOTE_ACCESS:		    return divID_App_RemoteAccess;
				case ModemWiFiApp.SMS_EMAIL_ALERTS_DATALOG:	return divID_App_EmailDataLog;
				case ModemWiFiApp.SERVER_UPDATES:		    return divID_App_ServerUpdates;
				case ModemWiFiApp.CUSTOM:				    return "top";

				// Values without their own help section, including SMS_ALERTS, fall through to an
				// empty ID.
				default:
				case ModemWiFiApp.NONE:
				case ModemWiFiApp.SMS_ALERTS:
					return "";
			}
		}



		//-------------------------------
		// WiFi Password Textfield
		void txtPass_KeyPress(object sender, KeyPressEventArgs e) {
			// KeyPress and TextChanged both mark the password as altered. TextChanged also catches
			// pasted text.
			if (this.isLoading) {
				return;
			}
			this.ValueChanged();
			this.passwordAltered = true;
		}

		/// <summary>
		/// The show/hide icon is updated before the isLoading check, so the empty box set by LoadUI
		/// hides it.
		/// </summary>
		void txtPass_TextChanged( object sender, EventArgs e) {
			//Visible if password contains input
			pnlShowHidePass.Visible = (this.txtPass.Text.Trim() != "");

			if (this.isLoading) {
				return;
			}
			this.ValueChanged();
			this.passwordAltered = true;
		}

		void pnlViewPass_Click(object sender, EventArgs e) {
			// The icon is chosen from the masking state before the toggle, then masking is
			// inverted.
			pnlShowHidePass.BackgroundImage = txtPass.UseSystemPasswordChar ? imgViewPass : imgHidePass;
			// For example, a masked box shows imgViewPass and becomes unmasked, and a second click
			// shows imgHidePass and masks the box again.
			txtPass.UseSystemPasswordChar = !txtPass.UseSystemPasswordChar;
		}

		/// <summary>
		/// Clicking a field or its label scrolls the help page to the section of the same id.
		/// </summary>
		void SSID_Click(object sender, EventArgs e) { ScrollToDivAndSelect(divID_SSID); }
		void Pass_Click(object sender, EventArgs e) { ScrollToDivAndSelect(divID_Pass); }
		void SiteName_Click(object sender, EventArgs e) { ScrollToDivAndSelect(divID_SiteName); }
		void MaintenancePh_Click(object sender, EventArgs e){ ScrollToDivAndSelect(divID_MaintPh); }
		void DevID_Click(object sender, EventArgs e){ ScrollToDivAndSelect(divID_DeviceID); }
		void Channel_Click(object sender, EventArgs e){ ScrollToDivAndSelect(divID_Channel); }



		#endregion


		#region Dispose
		/// <summary>
		/// Disposes the designer container when present, then lets the base class release the rest.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (this.components != null)) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
		

		#region Windows Designer UI
		/// <summary>
		/// Builds the designer panels and their child controls at fixed positions, which
		/// SetupPanels later overrides by stacking. The designer limits apply before LoadUI:
		/// numChannel holds 1 to 11 starting at 1, numDevID goes up to 32767, and txtSiteName
		/// allows 30 characters until LoadUI sets its length. pnlShowHidePass starts hidden.
		/// pnlApplicationBox and pnlSignalStrength are not added here, because the constructor adds
		/// them.
		/// </summary>
		void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WiFi_SetupUC));
			this.pnlContainer_ManualMode        = new System.Windows.Forms.Panel();
			this.pnlShowHidePass                = new System.Windows.Forms.Panel();
			this.txtPass                        = new System.Windows.Forms.TextBox();
			this.txtSSID                        = new System.Windows.Forms.TextBox();
			this.lblPass                        = new System.Windows.Forms.Label();
			this.lblSSID                        = new System.Windows.Forms.Label();
			this.pnlContainer_WiFiSetup_Title   = new System.Windows.Forms.Panel();
			this.panel5                         = new System.Windows.Forms.Panel();
			this.pnlWifiSetupUnderbar           = new System.Windows.Forms.Panel();
			this.label2                         = new System.Windows.Forms.Label();
			this.cmbApplication                 = new System.Windows.Forms.ComboBox();
			this.label1                         = new System.Windows.Forms.Label();
			this.pnlWifiAppUnderbar             = new System.Windows.Forms.Panel();
			this.panel3                         = new System.Windows.Forms.Panel();
			this.pnlContainer_DeviceID          = new System.Windows.Forms.Panel();
			this.label10                        = new System.Windows.Forms.Label();
			this.txtLongitude                   = new System.Windows.Forms.TextBox();
			this.txtLatitude                    = new System.Windows.Forms.TextBox();
			this.label12                        = new System.Windows.Forms.Label();
			this.txtSiteName                    = new System.Windows.Forms.TextBox();
			this.lblSiteName                    = new System.Windows.Forms.Label();
			this.lblDevID                       = new System.Windows.Forms.Label();
			this.numDevID                       = new System.Windows.Forms.NumericUpDown();
			this.panel2                         = new System.Windows.Forms.Panel();
			this.pnlDeviceID_Underbar           = new System.Windows.Forms.Panel();
			this.pnlContain_ConnMode            = new System.Windows.Forms.Panel();
			this.radAccessPointMode             = new System.Windows.Forms.RadioButton();
			this.radStationMode                 = new System.Windows.Forms.RadioButton();
			this.pnlContainer_Channel           = new System.Windows.Forms.Panel();
			this.numChannel                     = new System.Windows.Forms.NumericUpDown();
			this.lblChannel                     = new System.Windows.Forms.Label();
			this.pnlContainer_AppSelect         = new System.Windows.Forms.Panel();
			this.txtStaticSubnet                = new System.Windows.Forms.TextBox();
			this.label4                         = new System.Windows.Forms.Label();
			this.txtStaticGateway               = new System.Windows.Forms.TextBox();
			this.label3                         = new System.Windows.Forms.Label();
			this.radDynamicIP                   = new System.Windows.Forms.RadioButton();
			this.pnlContainer_DyStatIP          = new System.Windows.Forms.Panel();
			this.radStaticIP                    = new System.Windows.Forms.RadioButton();
			this.pnlContainer_StaticIPFields    = new System.Windows.Forms.Panel();
			this.label6                         = new System.Windows.Forms.Label();
			this.txtStaticIP                    = new System.Windows.Forms.TextBox();
			this.pnlContainer_Versions          = new System.Windows.Forms.Panel();
			this.lblFirmware                    = new System.Windows.Forms.Label();
			this.label11                        = new System.Windows.Forms.Label();
			this.lblMacAddress                  = new System.Windows.Forms.Label();
			this.label5                         = new System.Windows.Forms.Label();
			this.pnlContainer_DynamicIPFields   = new System.Windows.Forms.Panel();
			this.lblDynamicIP                   = new System.Windows.Forms.Label();
			this.lblDynamicSubnet               = new System.Windows.Forms.Label();
			this.lblDynamicGateway              = new System.Windows.Forms.Label();
			this.label7                         = new System.Windows.Forms.Label();
			this.label8                         = new System.Windows.Forms.Label();
			this.label9                         = new System.Windows.Forms.Label();
			this.pnlContainer_ManualMode.SuspendLayout();
			this.pnlContainer_WiFiSetup_Title.SuspendLayout();
			this.pnlContainer_DeviceID.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numDevID)).BeginInit();
			this.pnlContain_ConnMode.SuspendLayout();
			this.pnlContainer_Channel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numChannel)).BeginInit();
			this.pnlContainer_AppSelect.SuspendLayout();
			this.pnlContainer_DyStatIP.SuspendLayout();
			this.pnlContainer_StaticIPFields.SuspendLayout();
			this.pnlContainer_Versions.SuspendLayout();
			this.pnlContainer_DynamicIPFields.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlContainer_ManualMode
			// 
			this.pnlContainer_ManualMode.Controls.Add(this.pnlShowHidePass);
			this.pnlContainer_ManualMode.Controls.Add(this.txtPass);
			this.pnlContainer_ManualMode.Controls.Add(this.txtSSID);
			this.pnlContainer_ManualMode.Controls.Add(this.lblPass);
			this.pnlContainer_ManualMode.Controls.Add(this.lblSSID);
			this.pnlContainer_ManualMode.Location = new System.Drawing.Point(0, 222);
			this.pnlContainer_ManualMode.Name = "pnlContainer_ManualMode";
			this.pnlContainer_ManualMode.Size = new System.Drawing.Size(473, 54);
			this.pnlContainer_ManualMode.TabIndex = 67;
			// 
			// pnlShowHidePass
			// 
			this.pnlShowHidePass.BackColor = System.Drawing.Color.Transparent;
			this.pnlShowHidePass.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlShowHidePass.BackgroundImage")));
			this.pnlShowHidePass.Location = new System.Drawing.Point(312, 28);
			this.pnlShowHidePass.Name = "pnlShowHidePass";
			this.pnlShowHidePass.Size = new System.Drawing.Size(23, 20);
			this.pnlShowHidePass.TabIndex = 10;
			this.pnlShowHidePass.Visible = false;
			this.pnlShowHidePass.Click += new System.EventHandler(this.pnlViewPass_Click);
			// 
			// txtPass
			// 
			this.txtPass.Location = new System.Drawing.Point(145, 28);
			this.txtPass.Name = "txtPass";
			this.txtPass.Size = new System.Drawing.Size(161, 20);
			this.txtPass.TabIndex = 3;
			this.txtPass.UseSystemPasswordChar = true;
			this.txtPass.Click += new System.EventHandler(this.Pass_Click);
			this.txtPass.TextChanged += new System.EventHandler(this.txtPass_TextChanged);
			this.txtPass.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPass_KeyPress);
			// 
			// txtSSID
			// 
			this.txtSSID.Location = new System.Drawing.Point(145, 2);
			this.txtSSID.Name = "txtSSID";
			this.txtSSID.Size = new System.Drawing.Size(161, 20);
			this.txtSSID.TabIndex = 2;
			this.txtSSID.Click += new System.EventHandler(this.SSID_Click);
			this.txtSSID.TextChanged += new System.EventHandler(this.GenEvent);
			this.txtSSID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Gen_KeyDown);
			// 
			// lblPass
			// 
			this.lblPass.AutoSize = true;
			this.lblPass.Location = new System.Drawing.Point(17, 31);
			this.lblPass.Name = "lblPass";
			this.lblPass.Size = new System.Drawing.Size(62, 13);
			this.lblPass.TabIndex = 1;
			this.lblPass.Text = "Passphrase";
			this.lblPass.Click += new System.EventHandler(this.Pass_Click);
			// 
			// lblSSID
			// 
			this.lblSSID.AutoSize = true;
			this.lblSSID.Location = new System.Drawing.Point(17, 5);
			this.lblSSID.Name = "lblSSID";
			this.lblSSID.Size = new System.Drawing.Size(32, 13);
			this.lblSSID.TabIndex = 0;
			this.lblSSID.Text = "SSID";
			this.lblSSID.Click += new System.EventHandler(this.SSID_Click);
			// 
			// pnlContainer_WiFiSetup_Title
			// 
			this.pnlContainer_WiFiSetup_Title.Controls.Add(this.panel5);
			this.pnlContainer_WiFiSetup_Title.Controls.Add(this.pnlWifiSetupUnderbar);
			this.pnlContainer_WiFiSetup_Title.Location = new System.Drawing.Point(0, 116);
			this.pnlContainer_WiFiSetup_Title.Name = "pnlContainer_WiFiSetup_Title";
			this.pnlContainer_WiFiSetup_Title.Size = new System.Drawing.Size(473, 31);
			this.pnlContainer_WiFiSetup_Title.TabIndex = 66;
			// 
			// panel5
			// 
			this.panel5.BackColor = System.Drawing.Color.Transparent;
			this.panel5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel5.BackgroundImage")));
			this.panel5.Location = new System.Drawing.Point(20, 3);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(74, 16);
			this.panel5.TabIndex = 63;
			// 
			// pnlWifiSetupUnderbar
			// 
			this.pnlWifiSetupUnderbar.BackColor = System.Drawing.Color.LightGray;
			this.pnlWifiSetupUnderbar.Location = new System.Drawing.Point(20, 25);
			this.pnlWifiSetupUnderbar.Name = "pnlWifiSetupUnderbar";
			this.pnlWifiSetupUnderbar.Size = new System.Drawing.Size(435, 1);
			this.pnlWifiSetupUnderbar.TabIndex = 64;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(17, 4);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(91, 13);
			this.label2.TabIndex = 20;
			this.label2.Text = "Connection Mode";
			// 
			// cmbApplication
			// 
			this.cmbApplication.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbApplication.FormattingEnabled = true;
			this.cmbApplication.Location = new System.Drawing.Point(145, 34);
			this.cmbApplication.Name = "cmbApplication";
			this.cmbApplication.Size = new System.Drawing.Size(161, 21);
			this.cmbApplication.TabIndex = 62;
			this.cmbApplication.SelectedIndexChanged += new System.EventHandler(this.cmbApplication_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(17, 37);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(59, 13);
			this.label1.TabIndex = 61;
			this.label1.Text = "Application";
			// 
			// pnlWifiAppUnderbar
			// 
			this.pnlWifiAppUnderbar.BackColor = System.Drawing.Color.LightGray;
			this.pnlWifiAppUnderbar.Location = new System.Drawing.Point(20, 26);
			this.pnlWifiAppUnderbar.Name = "pnlWifiAppUnderbar";
			this.pnlWifiAppUnderbar.Size = new System.Drawing.Size(435, 1);
			this.pnlWifiAppUnderbar.TabIndex = 59;
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.Color.Transparent;
			this.panel3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel3.BackgroundImage")));
			this.panel3.Location = new System.Drawing.Point(20, 3);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(114, 16);
			this.panel3.TabIndex = 58;
			// 
			// pnlContainer_DeviceID
			// 
			this.pnlContainer_DeviceID.Controls.Add(this.label10);
			this.pnlContainer_DeviceID.Controls.Add(this.txtLongitude);
			this.pnlContainer_DeviceID.Controls.Add(this.txtLatitude);
			this.pnlContainer_DeviceID.Controls.Add(this.label12);
			this.pnlContainer_DeviceID.Controls.Add(this.txtSiteName);
			this.pnlContainer_DeviceID.Controls.Add(this.lblSiteName);
			this.pnlContainer_DeviceID.Controls.Add(this.lblDevID);
			this.pnlContainer_DeviceID.Controls.Add(this.numDevID);
			this.pnlContainer_DeviceID.Controls.Add(this.panel2);
			this.pnlContainer_DeviceID.Controls.Add(this.pnlDeviceID_Underbar);
			this.pnlContainer_DeviceID.Location = new System.Drawing.Point(0, 550);
			this.pnlContainer_DeviceID.Name = "pnlContainer_DeviceID";
			this.pnlContainer_DeviceID.Size = new System.Drawing.Size(473, 144);
			this.pnlContainer_DeviceID.TabIndex = 68;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(17, 124);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(54, 13);
			this.label10.TabIndex = 71;
			this.label10.Text = "Longitude";
			// 
			// txtLongitude
			// 
			this.txtLongitude.Location = new System.Drawing.Point(145, 121);
			this.txtLongitude.Name = "txtLongitude";
			this.txtLongitude.Size = new System.Drawing.Size(161, 20);
			this.txtLongitude.TabIndex = 72;
			this.txtLongitude.TextChanged += new System.EventHandler(this.GenEvent);
			// 
			// txtLatitude
			// 
			this.txtLatitude.Location = new System.Drawing.Point(145, 95);
			this.txtLatitude.Name = "txtLatitude";
			this.txtLatitude.Size = new System.Drawing.Size(161, 20);
			this.txtLatitude.TabIndex = 74;
			this.txtLatitude.TextChanged += new System.EventHandler(this.GenEvent);
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(17, 98);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(45, 13);
			this.label12.TabIndex = 73;
			this.label12.Text = "Latitude";
			// 
			// txtSiteName
			// 
			this.txtSiteName.Location = new System.Drawing.Point(145, 43);
			this.txtSiteName.MaxLength = 30;
			this.txtSiteName.Name = "txtSiteName";
			this.txtSiteName.Size = new System.Drawing.Size(161, 20);
			this.txtSiteName.TabIndex = 70;
			this.txtSiteName.Click += new System.EventHandler(this.SiteName_Click);
			this.txtSiteName.TextChanged += new System.EventHandler(this.GenEvent);
			// 
			// lblSiteName
			// 
			this.lblSiteName.AutoSize = true;
			this.lblSiteName.Location = new System.Drawing.Point(17, 46);
			this.lblSiteName.Name = "lblSiteName";
			this.lblSiteName.Size = new System.Drawing.Size(56, 13);
			this.lblSiteName.TabIndex = 69;
			this.lblSiteName.Text = "Site Name";
			this.lblSiteName.Click += new System.EventHandler(this.SiteName_Click);
			// 
			// lblDevID
			// 
			this.lblDevID.AutoSize = true;
			this.lblDevID.Location = new System.Drawing.Point(17, 71);
			this.lblDevID.Name = "lblDevID";
			this.lblDevID.Size = new System.Drawing.Size(55, 13);
			this.lblDevID.TabIndex = 67;
			this.lblDevID.Text = "Device ID";
			this.lblDevID.Click += new System.EventHandler(this.DevID_Click);
			// 
			// numDevID
			// 
			this.numDevID.Location = new System.Drawing.Point(145, 69);
			this.numDevID.Maximum = new decimal(new int[] {
            32767,
            0,
            0,
            0});
			this.numDevID.Name = "numDevID";
			this.numDevID.Size = new System.Drawing.Size(161, 20);
			this.numDevID.TabIndex = 68;
			this.numDevID.ValueChanged += new System.EventHandler(this.GenEvent);
			this.numDevID.Click += new System.EventHandler(this.DevID_Click);
			this.numDevID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Gen_KeyDown);
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.Transparent;
			this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
			this.panel2.Location = new System.Drawing.Point(20, 9);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(141, 16);
			this.panel2.TabIndex = 65;
			// 
			// pnlDeviceID_Underbar
			// 
			this.pnlDeviceID_Underbar.BackColor = System.Drawing.Color.LightGray;
			this.pnlDeviceID_Underbar.Location = new System.Drawing.Point(20, 31);
			this.pnlDeviceID_Underbar.Name = "pnlDeviceID_Underbar";
			this.pnlDeviceID_Underbar.Size = new System.Drawing.Size(435, 1);
			this.pnlDeviceID_Underbar.TabIndex = 66;
			// 
			// pnlContain_ConnMode
			// 
			this.pnlContain_ConnMode.Controls.Add(this.radAccessPointMode);
			this.pnlContain_ConnMode.Controls.Add(this.radStationMode);
			this.pnlContain_ConnMode.Controls.Add(this.label2);
			this.pnlContain_ConnMode.Location = new System.Drawing.Point(0, 159);
			this.pnlContain_ConnMode.Name = "pnlContain_ConnMode";
			this.pnlContain_ConnMode.Size = new System.Drawing.Size(473, 26);
			this.pnlContain_ConnMode.TabIndex = 69;
			// 
			// radAccessPointMode
			// 
			this.radAccessPointMode.AutoSize = true;
			this.radAccessPointMode.Location = new System.Drawing.Point(253, 2);
			this.radAccessPointMode.Name = "radAccessPointMode";
			this.radAccessPointMode.Size = new System.Drawing.Size(87, 17);
			this.radAccessPointMode.TabIndex = 23;
			this.radAccessPointMode.TabStop = true;
			this.radAccessPointMode.Text = "Access Point";
			this.radAccessPointMode.UseVisualStyleBackColor = true;
			this.radAccessPointMode.CheckedChanged += new System.EventHandler(this.radWiFiMode_CheckedChanged);
			// 
			// radStationMode
			// 
			this.radStationMode.AutoSize = true;
			this.radStationMode.Location = new System.Drawing.Point(145, 2);
			this.radStationMode.Name = "radStationMode";
			this.radStationMode.Size = new System.Drawing.Size(93, 17);
			this.radStationMode.TabIndex = 22;
			this.radStationMode.TabStop = true;
			this.radStationMode.Text = "Station (Client)";
			this.radStationMode.UseVisualStyleBackColor = true;
			this.radStationMode.CheckedChanged += new System.EventHandler(this.radWiFiMode_CheckedChanged);
			// 
			// pnlContainer_Channel
			// 
			this.pnlContainer_Channel.Controls.Add(this.numChannel);
			this.pnlContainer_Channel.Controls.Add(this.lblChannel);
			this.pnlContainer_Channel.Location = new System.Drawing.Point(0, 191);
			this.pnlContainer_Channel.Name = "pnlContainer_Channel";
			this.pnlContainer_Channel.Size = new System.Drawing.Size(473, 26);
			this.pnlContainer_Channel.TabIndex = 70;
			// 
			// numChannel
			// 
			this.numChannel.Location = new System.Drawing.Point(145, 2);
			this.numChannel.Maximum = new decimal(new int[] {
            11,
            0,
            0,
            0});
			this.numChannel.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numChannel.Name = "numChannel";
			this.numChannel.Size = new System.Drawing.Size(161, 20);
			this.numChannel.TabIndex = 69;
			this.numChannel.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numChannel.ValueChanged += new System.EventHandler(this.GenEvent);
			this.numChannel.Click += new System.EventHandler(this.Channel_Click);
			this.numChannel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Gen_KeyDown);
			// 
			// lblChannel
			// 
			this.lblChannel.AutoSize = true;
			this.lblChannel.Location = new System.Drawing.Point(17, 4);
			this.lblChannel.Name = "lblChannel";
			this.lblChannel.Size = new System.Drawing.Size(46, 13);
			this.lblChannel.TabIndex = 20;
			this.lblChannel.Text = "Channel";
			this.lblChannel.Click += new System.EventHandler(this.Channel_Click);
			// 
			// pnlContainer_AppSelect
			// 
			this.pnlContainer_AppSelect.Controls.Add(this.panel3);
			this.pnlContainer_AppSelect.Controls.Add(this.pnlWifiAppUnderbar);
			this.pnlContainer_AppSelect.Controls.Add(this.label1);
			this.pnlContainer_AppSelect.Controls.Add(this.cmbApplication);
			this.pnlContainer_AppSelect.Location = new System.Drawing.Point(0, 52);
			this.pnlContainer_AppSelect.Name = "pnlContainer_AppSelect";
			this.pnlContainer_AppSelect.Size = new System.Drawing.Size(473, 60);
			this.pnlContainer_AppSelect.TabIndex = 71;
			// 
			// txtStaticSubnet
			// 
			this.txtStaticSubnet.Location = new System.Drawing.Point(145, 28);
			this.txtStaticSubnet.Name = "txtStaticSubnet";
			this.txtStaticSubnet.Size = new System.Drawing.Size(161, 20);
			this.txtStaticSubnet.TabIndex = 17;
			this.txtStaticSubnet.TextChanged += new System.EventHandler(this.GenEvent);
			this.txtStaticSubnet.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Gen_KeyDown);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(17, 31);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(70, 13);
			this.label4.TabIndex = 15;
			this.label4.Text = "Subnet Mask";
			// 
			// txtStaticGateway
			// 
			this.txtStaticGateway.Location = new System.Drawing.Point(145, 54);
			this.txtStaticGateway.Name = "txtStaticGateway";
			this.txtStaticGateway.Size = new System.Drawing.Size(161, 20);
			this.txtStaticGateway.TabIndex = 13;
			this.txtStaticGateway.TextChanged += new System.EventHandler(this.GenEvent);
			this.txtStaticGateway.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Gen_KeyDown);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(17, 57);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(86, 13);
			this.label3.TabIndex = 11;
			this.label3.Text = "Default Gateway";
			// 
			// radDynamicIP
			// 
			this.radDynamicIP.AutoSize = true;
			this.radDynamicIP.Location = new System.Drawing.Point(20, 1);
			this.radDynamicIP.Name = "radDynamicIP";
			this.radDynamicIP.Size = new System.Drawing.Size(120, 17);
			this.radDynamicIP.TabIndex = 19;
			this.radDynamicIP.TabStop = true;
			this.radDynamicIP.Text = "Dynamic IP Address";
			this.radDynamicIP.UseVisualStyleBackColor = true;
			this.radDynamicIP.CheckedChanged += new System.EventHandler(this.IPMode_CheckedChanged);
			// 
			// pnlContainer_DyStatIP
			// 
			this.pnlContainer_DyStatIP.Controls.Add(this.radStaticIP);
			this.pnlContainer_DyStatIP.Controls.Add(this.radDynamicIP);
			this.pnlContainer_DyStatIP.Location = new System.Drawing.Point(0, 287);
			this.pnlContainer_DyStatIP.Name = "pnlContainer_DyStatIP";
			this.pnlContainer_DyStatIP.Size = new System.Drawing.Size(473, 22);
			this.pnlContainer_DyStatIP.TabIndex = 73;
			// 
			// radStaticIP
			// 
			this.radStaticIP.AutoSize = true;
			this.radStaticIP.Location = new System.Drawing.Point(145, 1);
			this.radStaticIP.Name = "radStaticIP";
			this.radStaticIP.Size = new System.Drawing.Size(106, 17);
			this.radStaticIP.TabIndex = 20;
			this.radStaticIP.TabStop = true;
			this.radStaticIP.Text = "Static IP Address";
			this.radStaticIP.UseVisualStyleBackColor = true;
			this.radStaticIP.CheckedChanged += new System.EventHandler(this.IPMode_CheckedChanged);
			// 
			// pnlContainer_StaticIPFields
			// 
			this.pnlContainer_StaticIPFields.Controls.Add(this.label6);
			this.pnlContainer_StaticIPFields.Controls.Add(this.txtStaticSubnet);
			this.pnlContainer_StaticIPFields.Controls.Add(this.txtStaticIP);
			this.pnlContainer_StaticIPFields.Controls.Add(this.label4);
			this.pnlContainer_StaticIPFields.Controls.Add(this.txtStaticGateway);
			this.pnlContainer_StaticIPFields.Controls.Add(this.label3);
			this.pnlContainer_StaticIPFields.Location = new System.Drawing.Point(0, 314);
			this.pnlContainer_StaticIPFields.Name = "pnlContainer_StaticIPFields";
			this.pnlContainer_StaticIPFields.Size = new System.Drawing.Size(473, 80);
			this.pnlContainer_StaticIPFields.TabIndex = 74;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(17, 5);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(58, 13);
			this.label6.TabIndex = 18;
			this.label6.Text = "IP Address";
			// 
			// txtStaticIP
			// 
			this.txtStaticIP.Location = new System.Drawing.Point(145, 2);
			this.txtStaticIP.Name = "txtStaticIP";
			this.txtStaticIP.Size = new System.Drawing.Size(161, 20);
			this.txtStaticIP.TabIndex = 10;
			this.txtStaticIP.TextChanged += new System.EventHandler(this.GenEvent);
			this.txtStaticIP.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Gen_KeyDown);
			// 
			// pnlContainer_Versions
			// 
			this.pnlContainer_Versions.Controls.Add(this.lblFirmware);
			this.pnlContainer_Versions.Controls.Add(this.label11);
			this.pnlContainer_Versions.Controls.Add(this.lblMacAddress);
			this.pnlContainer_Versions.Controls.Add(this.label5);
			this.pnlContainer_Versions.Location = new System.Drawing.Point(0, 486);
			this.pnlContainer_Versions.Name = "pnlContainer_Versions";
			this.pnlContainer_Versions.Size = new System.Drawing.Size(473, 58);
			this.pnlContainer_Versions.TabIndex = 75;
			// 
			// lblFirmware
			// 
			this.lblFirmware.AutoSize = true;
			this.lblFirmware.Location = new System.Drawing.Point(142, 26);
			this.lblFirmware.Name = "lblFirmware";
			this.lblFirmware.Size = new System.Drawing.Size(10, 13);
			this.lblFirmware.TabIndex = 19;
			this.lblFirmware.Text = "-";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(17, 26);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(73, 13);
			this.label11.TabIndex = 18;
			this.label11.Text = "WiFi Firmware";
			// 
			// lblMacAddress
			// 
			this.lblMacAddress.AutoSize = true;
			this.lblMacAddress.Location = new System.Drawing.Point(142, 4);
			this.lblMacAddress.Name = "lblMacAddress";
			this.lblMacAddress.Size = new System.Drawing.Size(10, 13);
			this.lblMacAddress.TabIndex = 17;
			this.lblMacAddress.Text = "-";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(17, 4);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(71, 13);
			this.label5.TabIndex = 16;
			this.label5.Text = "MAC Address";
			// 
			// pnlContainer_DynamicIPFields
			// 
			this.pnlContainer_DynamicIPFields.Controls.Add(this.lblDynamicIP);
			this.pnlContainer_DynamicIPFields.Controls.Add(this.lblDynamicSubnet);
			this.pnlContainer_DynamicIPFields.Controls.Add(this.lblDynamicGateway);
			this.pnlContainer_DynamicIPFields.Controls.Add(this.label7);
			this.pnlContainer_DynamicIPFields.Controls.Add(this.label8);
			this.pnlContainer_DynamicIPFields.Controls.Add(this.label9);
			this.pnlContainer_DynamicIPFields.Location = new System.Drawing.Point(0, 400);
			this.pnlContainer_DynamicIPFields.Name = "pnlContainer_DynamicIPFields";
			this.pnlContainer_DynamicIPFields.Size = new System.Drawing.Size(473, 80);
			this.pnlContainer_DynamicIPFields.TabIndex = 76;
			// 
			// lblDynamicIP
			// 
			this.lblDynamicIP.AutoSize = true;
			this.lblDynamicIP.Location = new System.Drawing.Point(142, 5);
			this.lblDynamicIP.Name = "lblDynamicIP";
			this.lblDynamicIP.Size = new System.Drawing.Size(10, 13);
			this.lblDynamicIP.TabIndex = 21;
			this.lblDynamicIP.Text = "-";
			// 
			// lblDynamicSubnet
			// 
			this.lblDynamicSubnet.AutoSize = true;
			this.lblDynamicSubnet.Location = new System.Drawing.Point(142, 31);
			this.lblDynamicSubnet.Name = "lblDynamicSubnet";
			this.lblDynamicSubnet.Size = new System.Drawing.Size(10, 13);
			this.lblDynamicSubnet.TabIndex = 20;
			this.lblDynamicSubnet.Text = "-";
			// 
			// lblDynamicGateway
			// 
			this.lblDynamicGateway.AutoSize = true;
			this.lblDynamicGateway.Location = new System.Drawing.Point(142, 57);
			this.lblDynamicGateway.Name = "lblDynamicGateway";
			this.lblDynamicGateway.Size = new System.Drawing.Size(10, 13);
			this.lblDynamicGateway.TabIndex = 19;
			this.lblDynamicGateway.Text = "-";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(17, 5);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(58, 13);
			this.label7.TabIndex = 18;
			this.label7.Text = "IP Address";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(17, 31);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(70, 13);
			this.label8.TabIndex = 15;
			this.label8.Text = "Subnet Mask";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(17, 57);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(86, 13);
			this.label9.TabIndex = 11;
			this.label9.Text = "Default Gateway";
			// 
			// WiFi_SetupUC
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.pnlContainer_DynamicIPFields);
			this.Controls.Add(this.pnlContainer_Versions);
			this.Controls.Add(this.pnlContainer_StaticIPFields);
			this.Controls.Add(this.pnlContainer_DyStatIP);
			this.Controls.Add(this.pnlContainer_AppSelect);
			this.Controls.Add(this.pnlContainer_Channel);
			this.Controls.Add(this.pnlContain_ConnMode);
			this.Controls.Add(this.pnlContainer_DeviceID);
			this.Controls.Add(this.pnlContainer_ManualMode);
			this.Controls.Add(this.pnlContainer_WiFiSetup_Title);
			this.Name = "WiFi_SetupUC";
			this.Size = new System.Drawing.Size(476, 706);
			this.pnlContainer_ManualMode.ResumeLayout(false);
			this.pnlContainer_ManualMode.PerformLayout();
			this.pnlContainer_WiFiSetup_Title.ResumeLayout(false);
			this.pnlContainer_DeviceID.ResumeLayout(false);
			this.pnlContainer_DeviceID.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numDevID)).EndInit();
			this.pnlContain_ConnMode.ResumeLayout(false);
			this.pnlContain_ConnMode.PerformLayout();
			this.pnlContainer_Channel.ResumeLayout(false);
			this.pnlContainer_Channel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numChannel)).EndInit();
			this.pnlContainer_AppSelect.ResumeLayout(false);
			this.pnlContainer_AppSelect.PerformLayout();
			this.pnlContainer_DyStatIP.ResumeLayout(false);
			this.pnlContainer_DyStatIP.PerformLayout();
			this.pnlContainer_StaticIPFields.ResumeLayout(false);
			this.pnlContainer_StaticIPFields.PerformLayout();
			this.pnlContainer_Versions.ResumeLayout(false);
			this.pnlContainer_Versions.PerformLayout();
			this.pnlContainer_DynamicIPFields.ResumeLayout(false);
			this.pnlContainer_DynamicIPFields.PerformLayout();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Designer controls. The underbar panels are public and the rest are private.
		/// </summary>
		public System.Windows.Forms.Panel pnlWifiAppUnderbar;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.ComboBox cmbApplication;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel5;
		public System.Windows.Forms.Panel pnlWifiSetupUnderbar;
		private System.Windows.Forms.Panel pnlContainer_WiFiSetup_Title;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel pnlContainer_ManualMode;
		private System.Windows.Forms.TextBox txtPass;
		private System.Windows.Forms.TextBox txtSSID;
		private System.Windows.Forms.Label lblPass;
		private System.Windows.Forms.Label lblSSID;
		private System.Windows.Forms.Panel pnlContainer_DeviceID;
		private System.Windows.Forms.TextBox txtSiteName;
		private System.Windows.Forms.Label lblSiteName;
		private System.Windows.Forms.Label lblDevID;
		private System.Windows.Forms.NumericUpDown numDevID;
		private System.Windows.Forms.Panel panel2;
		public System.Windows.Forms.Panel pnlDeviceID_Underbar;
		private System.Windows.Forms.Panel pnlContain_ConnMode;
		private System.Windows.Forms.Panel pnlContainer_Channel;
		private System.Windows.Forms.Label lblChannel;
		private System.Windows.Forms.NumericUpDown numChannel;
		private System.Windows.Forms.Panel pnlContainer_AppSelect;
		private System.Windows.Forms.RadioButton radAccessPointMode;
		private System.Windows.Forms.RadioButton radStationMode;
		private System.Windows.Forms.TextBox txtStaticSubnet;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtStaticGateway;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.RadioButton radDynamicIP;
		private System.Windows.Forms.Panel pnlContainer_DyStatIP;
		private System.Windows.Forms.Panel pnlContainer_StaticIPFields;
		private System.Windows.Forms.RadioButton radStaticIP;
		private System.Windows.Forms.TextBox txtStaticIP;
		private System.Windows.Forms.Panel pnlContainer_Versions;
		private System.Windows.Forms.Label lblMacAddress;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Panel pnlContainer_DynamicIPFields;
		private System.Windows.Forms.Label lblFirmware;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox txtLongitude;
		private System.Windows.Forms.TextBox txtLatitude;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Panel pnlShowHidePass;
		private System.Windows.Forms.Label lblDynamicIP;
		private System.Windows.Forms.Label lblDynamicSubnet;
		private System.Windows.Forms.Label lblDynamicGateway;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;

		/// <summary>
		/// Assigned in the constructor after InitializeComponent. Its selectedItem is read only
		/// after a null check on cmbApplication.SelectedItem, except in
		/// cmbApplication_SelectedIndexChanged.
		/// </summary>
		ComboBoxMapper<ModemWiFiApp> mapApplications;
		#endregion

	} // End class
} // End namepspace
