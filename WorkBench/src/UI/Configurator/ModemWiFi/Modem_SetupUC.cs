/*
 * Builds the modem tab from stacked groups and moves their values between the controls and the
 * device's modem data. The groups are application selection with its ApplicationBox, a standalone
 * signal strength panel, modem setup (phone number plus a ModemApnAndTechPh), and device
 * identification. LoadModemInfo reads the modem once (or assigns simulation values), snapshots
 * Statix.deviceAlt, fills the controls, then calls SetupPanels and CustomizeHTML. SetupPanels
 * picks the groups from the custom macro type and the combo selection. SaveUItoDataClass copies
 * the controls into deviceAlt.modemData and reports missing provider or bad coordinates through
 * err. The change handlers restack, flag edits and refresh the help divs, while clicks on rows
 * scroll the help page.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using WorkBench.ComClasses;
using WorkBench.DataClasses;
using WorkBench.DataClasses.Configurator;
using WorkBench.UserControls;

#endregion


namespace WorkBench.UI.Configurator.ModemWiFi {
	/// <summary>
	/// The modem tab: the application (custom cloud macro only), the modem's phone number, its
	/// mobile service provider and technician's number, and the device identification of cloud
	/// macros. Edits go into Statix.deviceAlt.modemData.
	/// </summary>
	public class Modem_SetupUC: BaseTabClassUC {

		#region Data Members
		/// <summary>
		/// Ids of help page divs, either toggled by CustomizeHTML or scrolled to by the click
		/// handlers.
		/// </summary>
		const string divID_AppsGroup                = "modem-app";
		const string divID_App_RemoteAccess         = "app-remote-access";
		const string divID_App_SMS                  = "app-sms-alerts";
		const string divID_App_EmailDataLog         = "app-email-alerts-datalog";
		const string divID_App_ServerUpdates        = "app-server-updates";
		const string divID_ModemPh                  = "modem-ph";
		const string divID_ServiceProvider          = "service-provider";
		const string divID_MaintPh                  = "maintenance-ph";
		const string divID_DeviceIdentification     = "device-identification";
		const string divID_SiteName                 = "site-name";
		const string divID_DeviceID                 = "device-id";

		Panel pnlContainer_AppSelect;
		Panel pnlApplicationBox = new Panel();
		/// <summary>
		/// Created for the modem base macro. It lives inside pnlApplicationBox, and the holder
		/// panel is what SetupPanels stacks.
		/// </summary>
		ApplicationBox applicationBox = new ApplicationBox(BaseMacro.MODEM);
		Panel pnlSignalStrength = new Panel();
		SignalStrength signalStrength = new SignalStrength();
		Panel pnlContainer_ModemSetup;
		ModemApnAndTechPh apnAndTechPh = new ModemApnAndTechPh();
		Panel pnlContainer_DeviceID;

		ComboBox cmbApplication = new ComboBox();
		/// <summary>
		/// Maps combo entries to ModemWiFiApp values in the order added below; NONE has no entry.
		/// </summary>
		ComboBoxMapper<ModemWiFiApp> mapApplications;
		TextBox txtModemPh = new TextBox();
		TextBox txtSiteName = new TextBox();
		NumericUpDown numDevID = new NumericUpDown();
		TextBox txtLatitude = new TextBox();
		TextBox txtLongitude = new TextBox();
		#endregion


		#region Constructors
		public Modem_SetupUC() {
			this.BackColor = Color.White;
			this.Size = new Size(476, 500);

			this.pnlContainer_AppSelect = ModemWiFiLayout.NewGroup(this, "Modem Application");
			this.cmbApplication.DropDownStyle = ComboBoxStyle.DropDownList;
			// The selection handler also fires when LoadModemInfo selects the stored value; it
			// returns early while isLoading is set.
			ModemWiFiLayout.AddRow(pnlContainer_AppSelect, "Application", cmbApplication, cmbApplication_SelectedIndexChanged);
			this.mapApplications = new ComboBoxMapper<ModemWiFiApp>(cmbApplication);
			this.mapApplications.AddItem("Remote Access",                 ModemWiFiApp.REMOTE_ACCESS);
			this.mapApplications.AddItem("SMS Alerts",                    ModemWiFiApp.SMS_ALERTS);
			this.mapApplications.AddItem("SMS/Email Alerts + Data Log",   ModemWiFiApp.SMS_EMAIL_ALERTS_DATALOG);
			this.mapApplications.AddItem("Cloud/Server Updates",          ModemWiFiApp.SERVER_UPDATES);
			this.mapApplications.AddItem("Custom",                        ModemWiFiApp.CUSTOM);
			this.mapApplications.AddItemsToCombobox();

			// As in WiFi_SetupUC, each box sits 20 px in from the left of a holder panel 20 px
			// wider and 10 px taller than itself.
			this.applicationBox.Parent = this.pnlApplicationBox;
			this.applicationBox.Location = new Point(20, 0);
			this.applicationBox.CustomAppAltered += this.CustomAppAltered;
			this.pnlApplicationBox.Size = new Size(this.applicationBox.Width + 20, this.applicationBox.Height + 10);
			this.pnlApplicationBox.Parent = this;

			this.signalStrength.Parent = this.pnlSignalStrength;
			this.signalStrength.Location = new Point(20, 0);
			this.pnlSignalStrength.Size = new Size(this.signalStrength.Width + 20, this.signalStrength.Height + 10);
			this.pnlSignalStrength.Parent = this;

			this.pnlContainer_ModemSetup = ModemWiFiLayout.NewGroup(this, "Modem Setup");
			// Clicking the phone number box scrolls the help page to its div.
			ModemWiFiLayout.AddRow(pnlContainer_ModemSetup, "Modem Phone No", txtModemPh, GenEvent).Click += ModemPh_Click;
			// The APN and technician block is placed at the group's current bottom, below the
			// phone row, and the group then grows by the block's height to hold it.
			this.apnAndTechPh.Location = new Point(0, pnlContainer_ModemSetup.Height);
			this.apnAndTechPh.Parent = pnlContainer_ModemSetup;
			this.apnAndTechPh.EnableApply += GenEvent;
			this.apnAndTechPh.ServiceProviders_Click += ServiceProvider_Click;
			this.apnAndTechPh.MaintPhNum_Click += MaintenancePh_Click;
			this.pnlContainer_ModemSetup.Height += this.apnAndTechPh.Height;

			this.pnlContainer_DeviceID = ModemWiFiLayout.NewGroup(this, "Device Identification");
			ModemWiFiLayout.AddRow(pnlContainer_DeviceID, "Site Name", txtSiteName, GenEvent).Click += SiteName_Click;
			ModemWiFiLayout.AddRow(pnlContainer_DeviceID, "Device ID", numDevID, GenEvent).Click += DevID_Click;
			ModemWiFiLayout.AddRow(pnlContainer_DeviceID, "Latitude", txtLatitude, GenEvent);
			ModemWiFiLayout.AddRow(pnlContainer_DeviceID, "Longitude", txtLongitude, GenEvent);
		}
		#endregion


		#region Public Methods
		/// <summary> Setup the UI to reflect the current device settings. Returns true on success. </summary>
		public bool LoadModemInfo(MainUC mainUC) {
			// Values come from Statix.device, the copy read from the hardware, not from the edited
			// deviceAlt.
			ModemData modemData = Statix.device.modemData;
			// isLoading keeps the change handlers from flagging the page as edited while the
			// controls are filled. Every early return must reset it.
			this.isLoading = true;

			// The hardware is read only while hasBeenRead is false; otherwise the controls are
			// refilled from data already in memory. The cloud session is logged out before
			// reading.
			if (!modemData.hasBeenRead) {
				mainUC.xivelyUC.Logout();
				if (Statix.isSimMode) {
					modemData.AssignSimulationValues_PluginBase();
				}
				else if (!modemData.ReadAllProperties()) {
					this.isLoading = false;
					return false;
				}
				// Backup the data class read from the device.
				Statix.deviceAlt = new Device(Statix.device, false);
			}

			// The stored application is selected and drawn; NONE leaves the combo box empty.
			this.applicationBox.SetupCustomAppSettings(modemData.customApp);
			if (!this.mapApplications.Select(modemData.app.value)) {
				this.cmbApplication.SelectedIndex = -1;
			}
			// CUSTOM shows the custom selections passed to SetupCustomAppSettings above; any other
			// value, NONE included, goes to LoadApp with the modem file path.
			if (modemData.app.value == ModemWiFiApp.CUSTOM) {
				this.applicationBox.ShowCustomApp();
			} else {
				this.applicationBox.LoadApp(modemData.app.value, Statix.filePath_Modem);
			}
			this.applicationBox.SetStatusVis(modemData);

			modemData.modemPhNum.SetupTextBoxValueAndMaxLength(txtModemPh);
			// The provider block gets the stored domain and the technician's number field.
			this.apnAndTechPh.LoadInfo(modemData.domain.value, modemData.maintPhNum);

			modemData.siteName.SetupTextBoxValueAndMaxLength(txtSiteName);
			modemData.devID.SetupNumericWithValueAndDefaultLimits(numDevID);
			modemData.latitude.SetupTextBoxValueAndMaxLength(txtLatitude);
			modemData.longitude.SetupTextBoxValueAndMaxLength(txtLongitude);

			// CustomizeHTML runs after SetupPanels because it reads the device identification
			// panel's visibility, which stacking sets.
			SetupPanels();
			this.isLoading = false;
			this.currentUIaltered = false;
			CustomizeHTML();

			return true;
		}


		/// <summary> Stacks the groups the device's macros use. </summary>
		void SetupPanels() {
			Control[] panels = new Control[] { pnlContainer_AppSelect, pnlApplicationBox, pnlSignalStrength, pnlContainer_ModemSetup, pnlContainer_DeviceID };
			List<Control> panelsToShow = new List<Control>();

			// A custom cloud macro with no application chosen shows the application select and
			// modem setup, plus device identification when the macro is a cloud. Any other macro
			// shows the standalone signal strength panel instead of the application groups.
			if (Statix.device.customMacroType == CustomMacro.CUSTOM_CLOUD) {
				panelsToShow.Add(pnlContainer_AppSelect);
				// The application box shows the signal strength and DNS state itself.
				if (this.cmbApplication.SelectedItem != null) {
					panelsToShow.Add(pnlApplicationBox);
				}
			} else {
				panelsToShow.Add(pnlSignalStrength);
			}

			panelsToShow.Add(pnlContainer_ModemSetup);

			if (Statix.device.customMacroIsACloud) {
				panelsToShow.Add(pnlContainer_DeviceID);
			}

			ModemWiFiLayout.StackPanels(this, panels, panelsToShow, 10);
		}


		/// <summary> UI to DataClass. Returns false if save did not happen. </summary>
		public bool SaveUItoDataClass(ref string err) {
			Device ac = Statix.deviceAlt;
			ModemData adata = ac.modemData;

			// The application is written only for a custom cloud macro with a selection; otherwise
			// the stored application and custom settings keep their values.
			if (Statix.device.customMacroType == CustomMacro.CUSTOM_CLOUD && this.cmbApplication.SelectedItem != null) {
				adata.app.value = mapApplications.selectedItem;
				applicationBox.GetCustomAppSettings(ref adata.customApp);
			}

			// Fields written before a failing check below stay written in deviceAlt, even though
			// false is returned.
			adata.modemPhNum.value = this.txtModemPh.Text;

			// Sets the technician's number, then the provider's APN, domain, SMTP server and port
			// and maintenance APN.
			if (!this.apnAndTechPh.SaveInfo(ref adata)) {
				err = "Select the country and mobile service provider";
				return false;
			}

			// Only save the device identification settings when they are shown.
			if (this.pnlContainer_DeviceID.Visible) {
				// Both coordinates must pass before any identification field is written.
				if (!PluginBase.ValidateCoordinate(txtLatitude.Text) || !PluginBase.ValidateCoordinate(txtLongitude.Text)) {
					err = "Latitude and longitude must be decimal numbers, e.g., 36.1234567";
					return false;
				}
				adata.siteName.value = this.txtSiteName.Text;
				adata.devID.SaveValueFromNumBox(this.numDevID);
				adata.latitude.value = this.txtLatitude.Text;
				adata.longitude.value = this.txtLongitude.Text;
			}

			// Every successful save marks the plug-in as altered, even if no value changed.
			ac.pluginAltered = true;
			this.currentUIaltered = false;
			return true;
		}


		public void CustomizeHTML() {
			// An empty combo counts as NONE, which hides every application div.
			ModemWiFiApp app = ModemWiFiApp.NONE;
			if (this.cmbApplication.SelectedItem != null) {
				app = mapApplications.selectedItem;
			}

			CustomApp_ModemWiFi cust = new CustomApp_ModemWiFi();
			// cust is filled from the application box only for CUSTOM; for any other app it is a
			// fresh object.
			if (app == ModemWiFiApp.CUSTOM) {
				this.applicationBox.GetCustomAppSettings(ref cust);
			}

			// CUSTOM with nothing ticked hides the group. SMS_ALERTS shows it. NONE hides it.
			bool showApps = (app == ModemWiFiApp.CUSTOM && !cust.noneSelected) || (app != ModemWiFiApp.CUSTOM && app != ModemWiFiApp.NONE);
			this.ToggleDivVis(divID_AppsGroup,         showApps);
			// Each div shows for its own application or its custom flag. SMS_EMAIL_ALERTS_DATALOG
			// shows both the SMS div and the e-mail/data log div.
			this.ToggleDivVis(divID_App_RemoteAccess,  app == ModemWiFiApp.REMOTE_ACCESS || cust.remoteAccess);
			this.ToggleDivVis(divID_App_SMS,           app == ModemWiFiApp.SMS_ALERTS || app == ModemWiFiApp.SMS_EMAIL_ALERTS_DATALOG || cust.sms);
			this.ToggleDivVis(divID_App_EmailDataLog,  app == ModemWiFiApp.SMS_EMAIL_ALERTS_DATALOG || cust.email || cust.dataLog);
			this.ToggleDivVis(divID_App_ServerUpdates, app == ModemWiFiApp.SERVER_UPDATES || cust.serverUpdates);

			this.ToggleDivVis(divID_DeviceIdentification, pnlContainer_DeviceID.Visible);
		}


		/// <summary>
		/// Both displays are refreshed whichever of them is currently shown.
		/// </summary>
		public void UpdateSignalStrengthAndDNS() {
			this.applicationBox.UpdateSignalStrengthAndDNS();
			this.signalStrength.UpdateSignalStrength();
		}

		public WritePendingFlag dynDNSResetPending {
			get { return applicationBox.dynDNSResetPending; }
		}
		#endregion


		#region SubForm Event Handlers
		void GenEvent(object sender, EventArgs e) {
			this.ValueChanged();
		}

		/// <summary>
		/// Once the application is drawn, the handler restacks, flags the edit and refreshes the
		/// divs, then scrolls the help page to the chosen application's div (CUSTOM scrolls to
		/// "top").
		/// </summary>
		void cmbApplication_SelectedIndexChanged(object sender, EventArgs e) {
			// Also fires while LoadModemInfo selects the stored application, which draws it.
			if (isLoading || this.cmbApplication.SelectedItem == null) {
				return;
			}
			ModemWiFiApp app = mapApplications.selectedItem;

			if (app == ModemWiFiApp.CUSTOM) {
				this.applicationBox.ShowCustomApp();
			} else {
				this.applicationBox.LoadApp(app, Statix.filePath_Modem);
			}
			this.SetupPanels();
			this.ValueChanged();
			CustomizeHTML();

			switch (app) {
				case ModemWiFiApp.REMOTE_ACCESS:            ScrollToDivAndSelect(divID_App_RemoteAccess); break;
				case ModemWiFiApp.SMS_ALERTS:               ScrollToDivAndSelect(divID_App_SMS); break;
				case ModemWiFiApp.SMS_EMAIL_ALERTS_DATALOG: ScrollToDivAndSelect(divID_App_EmailDataLog); break;
				case ModemWiFiApp.SERVER_UPDATES:           ScrollToDivAndSelect(divID_App_ServerUpdates); break;
				case ModemWiFiApp.CUSTOM:                   ScrollToDivAndSelect("top"); break;
			}
		}

		/// <summary>
		/// Ticking custom application options flags the edit and refreshes the help divs, except
		/// while loading.
		/// </summary>
		void CustomAppAltered(object sender, EventArgs e) {
			if (isLoading) {
				return;
			}
			this.ValueChanged();
			CustomizeHTML();
		}

		void ModemPh_Click(object sender, EventArgs e) { ScrollToDivAndSelect(divID_ModemPh); }
		void ServiceProvider_Click(object sender, EventArgs e) { ScrollToDivAndSelect(divID_ServiceProvider); }
		void MaintenancePh_Click(object sender, EventArgs e) { ScrollToDivAndSelect(divID_MaintPh); }
		void SiteName_Click(object sender, EventArgs e) { ScrollToDivAndSelect(divID_SiteName); }
		void DevID_Click(object sender, EventArgs e) { ScrollToDivAndSelect(divID_DeviceID); }
		#endregion
	}
}
