/*
 * Builds the XPort Pro Ethernet tab from stacked groups. The groups are an IP mode combo, static
 * address boxes or read-only labels with the address in use, MAC and firmware labels, and device
 * identification for cloud macros. LoadUI reads the XPort Pro data once (or assigns simulation
 * values), snapshots Statix.deviceAlt, and fills the controls from the device and its port 1 XPort
 * data. SetupPanels shows the static or dynamic group by the combo selection. SaveUItoDataClass
 * writes the mode and static address into deviceAlt and sets xportDataAltered when either differs
 * from the device's copy. IPMode_Changed restacks, flags the edit and refreshes the help divs.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using WorkBench.DataClasses;
using WorkBench.UserControls;

#endregion


namespace WorkBench.UI.Configurator.ModemWiFi {
	/// <summary>
	/// The XPort Pro (Ethernet) tab: dynamic or static IP with the static address, the address in
	/// use, MAC and firmware, and the device identification of cloud macros. Edits go into
	/// Statix.deviceAlt.xppData and port 1's XPort data.
	/// </summary>
	public class XPortPro_SetupUC: BaseTabClassUC {

		#region Data Members
		const string divID_IPMode                   = "ip-mode";
		const string divID_StaticIP                 = "static-ip";
		const string divID_DeviceIdentification     = "device-identification";
		const string divID_SiteName                 = "site-name";
		const string divID_DeviceID                 = "device-id";

		Panel pnlContainer_IPMode;
		Panel pnlContainer_StaticIPFields;
		Panel pnlContainer_DynamicIPFields;
		Panel pnlContainer_Versions;
		Panel pnlContainer_DeviceID;

		ComboBox cmbIPMode = new ComboBox();
		/// <summary>
		/// Maps the two combo entries to IP_Mode values.
		/// </summary>
		ComboBoxMapper<IP_Mode> mapIPMode;
		TextBox txtStaticIP = new TextBox();
		TextBox txtStaticSubnet = new TextBox();
		TextBox txtStaticGateway = new TextBox();
		Label lblDynamicIP = new Label();
		Label lblDynamicSubnet = new Label();
		Label lblDynamicGateway = new Label();
		Label lblMacAddress = new Label();
		Label lblFirmware = new Label();
		TextBox txtSiteName = new TextBox();
		NumericUpDown numDevID = new NumericUpDown();
		TextBox txtLatitude = new TextBox();
		TextBox txtLongitude = new TextBox();
		#endregion


		#region Constructors
		public XPortPro_SetupUC() {
			this.BackColor = Color.White;
			this.Size = new Size(476, 500);

			this.pnlContainer_IPMode = ModemWiFiLayout.NewGroup(this, "Ethernet Setup");
			this.cmbIPMode.DropDownStyle = ComboBoxStyle.DropDownList;
			// The mode handler restacks the static and dynamic groups; clicking the combo scrolls
			// the help page.
			ModemWiFiLayout.AddRow(pnlContainer_IPMode, "IP Assignment", cmbIPMode, IPMode_Changed).Click += IPMode_Click;
			this.mapIPMode = new ComboBoxMapper<IP_Mode>(cmbIPMode);
			this.mapIPMode.AddItem("Dynamic IP Address", IP_Mode.DYNAMIC);
			this.mapIPMode.AddItem("Static IP Address",  IP_Mode.STATIC);
			this.mapIPMode.AddItemsToCombobox();

			this.pnlContainer_StaticIPFields = ModemWiFiLayout.NewGroup(this, "");
			ModemWiFiLayout.AddRow(pnlContainer_StaticIPFields, "IP Address",      txtStaticIP,      GenEvent).Click += StaticIP_Click;
			ModemWiFiLayout.AddRow(pnlContainer_StaticIPFields, "Subnet Mask",     txtStaticSubnet,  GenEvent).Click += StaticIP_Click;
			ModemWiFiLayout.AddRow(pnlContainer_StaticIPFields, "Default Gateway", txtStaticGateway, GenEvent).Click += StaticIP_Click;

			// The labels show the address in use, filled by UpdateDynamicIPSettings.
			this.pnlContainer_DynamicIPFields = ModemWiFiLayout.NewGroup(this, "");
			// A null handler leaves these labels without change events; they only display.
			ModemWiFiLayout.AddRow(pnlContainer_DynamicIPFields, "IP Address",      lblDynamicIP, null);
			ModemWiFiLayout.AddRow(pnlContainer_DynamicIPFields, "Subnet Mask",     lblDynamicSubnet, null);
			ModemWiFiLayout.AddRow(pnlContainer_DynamicIPFields, "Default Gateway", lblDynamicGateway, null);

			this.pnlContainer_Versions = ModemWiFiLayout.NewGroup(this, "");
			ModemWiFiLayout.AddRow(pnlContainer_Versions, "MAC Address",       lblMacAddress, null);
			ModemWiFiLayout.AddRow(pnlContainer_Versions, "XPort Pro Firmware", lblFirmware, null);

			this.pnlContainer_DeviceID = ModemWiFiLayout.NewGroup(this, "Device Identification");
			ModemWiFiLayout.AddRow(pnlContainer_DeviceID, "Site Name", txtSiteName, GenEvent).Click += SiteName_Click;
			ModemWiFiLayout.AddRow(pnlContainer_DeviceID, "Device ID", numDevID, GenEvent).Click += DevID_Click;
			ModemWiFiLayout.AddRow(pnlContainer_DeviceID, "Latitude", txtLatitude, GenEvent);
			ModemWiFiLayout.AddRow(pnlContainer_DeviceID, "Longitude", txtLongitude, GenEvent);
		}
		#endregion


		#region Public Methods
		/// <summary> Setup the UI to reflect the current device settings. Returns true on success. </summary>
		public bool LoadUI(MainUC mainUC) {
			XPortProData xppData = Statix.device.xppData;
			// May be null; the static boxes are then blanked below.
			Port port1 = Statix.device.GetPortUsingNum(1);
			// isLoading keeps the change handlers from flagging the page as edited while the
			// controls are filled. Every early return must reset it.
			this.isLoading = true;

			// The hardware is read only while hasBeenRead is false; otherwise the controls are
			// refilled from memory. The cloud session is logged out before reading.
			if (!xppData.hasBeenRead) {
				mainUC.xivelyUC.Logout();
				if (Statix.isSimMode) {
					xppData.AssignSimulationValues_WiFiXPortPro();
				}
				else if (!xppData.ReadAllProperties()) {
					// On a failed read the controls are left unfilled and deviceAlt is not
					// replaced.
					this.isLoading = false;
					return false;
				}
				// Backup the data class read from the device.
				Statix.deviceAlt = new Device(Statix.device, false);
			}

			this.mapIPMode.Select(xppData.ipMode.value);

			// Port 1 has no XPort data until its IP settings have been read; the boxes stay blank.
			XPortDataClass xportData = (port1 == null) ? null : port1.xportData;
			this.txtStaticIP.Text      = (xportData == null) ? "" : xportData.ipAdd;
			this.txtStaticSubnet.Text  = (xportData == null) ? "" : xportData.subnetmask;
			this.txtStaticGateway.Text = (xportData == null) ? "" : xportData.defaultGateway;
			// Cleared first so no earlier values remain when UpdateDynamicIPSettings returns
			// without data.
			this.lblDynamicIP.Text = this.lblDynamicSubnet.Text = this.lblDynamicGateway.Text = "";
			UpdateDynamicIPSettings();

			// An empty MAC or firmware value is shown as "-", and the firmware text is trimmed.
			this.lblMacAddress.Text = xppData.mac.value == "" ? "-" : xppData.mac.value;
			this.lblFirmware.Text = xppData.adapterFirmware.value == "" ? "-" : xppData.adapterFirmware.value.Trim();

			xppData.siteName.SetupTextBoxValueAndMaxLength(txtSiteName);
			xppData.devID.SetupNumericWithValueAndDefaultLimits(numDevID);
			xppData.latitude.SetupTextBoxValueAndMaxLength(txtLatitude);
			xppData.longitude.SetupTextBoxValueAndMaxLength(txtLongitude);

			SetupPanels();
			this.isLoading = false;
			this.currentUIaltered = false;
			CustomizeHTML();

			return true;
		}


		/// <summary> Stacks the groups for the chosen IP mode and the device's macros. </summary>
		void SetupPanels() {
			Control[] panels = new Control[] { pnlContainer_IPMode, pnlContainer_StaticIPFields, pnlContainer_DynamicIPFields, pnlContainer_Versions, pnlContainer_DeviceID };
			List<Control> panelsToShow = new List<Control>();

			panelsToShow.Add(pnlContainer_IPMode);
			// With no mode selected the dynamic labels are shown, the same as for DYNAMIC.
			if (this.cmbIPMode.SelectedItem != null && mapIPMode.selectedItem == IP_Mode.STATIC) {
				panelsToShow.Add(pnlContainer_StaticIPFields);
			} else {
				panelsToShow.Add(pnlContainer_DynamicIPFields);
			}
			panelsToShow.Add(pnlContainer_Versions);

			if (Statix.device.customMacroIsACloud) {
				panelsToShow.Add(pnlContainer_DeviceID);
			}

			ModemWiFiLayout.StackPanels(this, panels, panelsToShow, 10);
		}


		/// <summary> UI to DataClass. Returns false if save did not happen. </summary>
		public bool SaveUItoDataClass(ref string err) {
			Device ac = Statix.deviceAlt;
			XPortProData adata = ac.xppData;
			// Port 1 of the edited copy receives the new address. Port 1 of Statix.device supplies
			// the values it is compared against.
			Port aport1 = ac.GetPortUsingNum(1);
			XPortDataClass cxportData = Statix.device.GetPortUsingNum(1).xportData;

			if (this.cmbIPMode.SelectedItem != null) {
				adata.ipMode.value = mapIPMode.selectedItem;
			}

			// Gives the static values a place to go when port 1 of the copy has no XPort data yet.
			if (aport1.xportData == null) {
				aport1.xportData = new XPortDataClass();
			}
			// Only STATIC writes an address; in DYNAMIC mode port 1's address fields in deviceAlt
			// are left as they were.
			if (adata.ipMode.value == IP_Mode.STATIC) {
				aport1.xportData.ipAssignmentType = IPAssignmentType.STATIC;
				aport1.xportData.ipAdd          = this.txtStaticIP.Text;
				aport1.xportData.defaultGateway = this.txtStaticGateway.Text == "" ? "0.0.0.0" : this.txtStaticGateway.Text;
				aport1.xportData.subnetmask     = this.txtStaticSubnet.Text == "" ? "255.255.255.0" : this.txtStaticSubnet.Text;
			}

			// A new IP mode or static address is written to port 1 and the XPort Pro is then reset
			// so it takes it up.
			ac.xportDataAltered = (adata.ipMode.value != Statix.device.xppData.ipMode.value) ||
				(adata.ipMode.value == IP_Mode.STATIC && (cxportData == null ||
				cxportData.ipAdd != aport1.xportData.ipAdd || cxportData.subnetmask != aport1.xportData.subnetmask ||
				cxportData.defaultGateway != aport1.xportData.defaultGateway));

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
			// Both divs follow the panels' visibility, so SetupPanels must run first.
			this.ToggleDivVis(divID_StaticIP, pnlContainer_StaticIPFields.Visible);
			this.ToggleDivVis(divID_DeviceIdentification, pnlContainer_DeviceID.Visible);
		}


		/// <summary>
		/// Shows port 1's address from Statix.device. If the port or its XPort data is missing, the
		/// labels keep their current text.
		/// </summary>
		public void UpdateDynamicIPSettings() {
			Port port1 = Statix.device.GetPortUsingNum(1);
			if (port1 == null || port1.xportData == null) {
				return;
			}
			this.lblDynamicIP.Text = port1.xportData.ipAdd;
			this.lblDynamicSubnet.Text = port1.xportData.subnetmask;
			this.lblDynamicGateway.Text = port1.xportData.defaultGateway;
		}
		#endregion


		#region SubForm Event Handlers
		void GenEvent(object sender, EventArgs e) {
			this.ValueChanged();
		}

		void IPMode_Changed(object sender, EventArgs e) {
			// LoadUI selects the mode while isLoading is set and calls SetupPanels itself, so the
			// handler does nothing then.
			if (isLoading) {
				return;
			}
			SetupPanels();
			ValueChanged();
			CustomizeHTML();
		}

		/// <summary>
		/// Each click scrolls the help page to the div of the control clicked.
		/// </summary>
		void IPMode_Click(object sender, EventArgs e) { ScrollToDivAndSelect(divID_IPMode); }
		void StaticIP_Click(object sender, EventArgs e) { ScrollToDivAndSelect(divID_StaticIP); }
		void SiteName_Click(object sender, EventArgs e) { ScrollToDivAndSelect(divID_SiteName); }
		void DevID_Click(object sender, EventArgs e) { ScrollToDivAndSelect(divID_DeviceID); }
		#endregion
	}
}
