#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using WorkBench.DataClasses;
using WorkBench.DataClasses.Configurator;

#endregion


namespace WorkBench.UI.Configurator.ModemWiFi {
	/// <summary>
	/// The Server Update sub-tab of custom and non-Xively clouds: the server, the device id, app
	/// token and app id under the cloud provider's names for them, how often updates are sent,
	/// and the MQTT status. Edits go into Statix.deviceAlt.pluginBase.
	/// </summary>
	public class ModemWiFi_ServerUpdatesUC: BaseTabClassUC {

		#region Data Members
		const string divID_AppToken     = "app-token";
		const string divID_AppId        = "app-id";

		Panel pnlContainer_Server;
		Panel pnlContainer_DeviceId;
		Panel pnlContainer_AppToken;
		Panel pnlContainer_AppId;
		Panel pnlContainer_Updates;
		MqttStatus mqttStatusUC = new MqttStatus();

		TextBox txtServerIP = new TextBox();
		NumericUpDown numServerPort = new NumericUpDown();
		TextBox txtDeviceId = new TextBox();
		TextBox txtAppToken = new TextBox();
		TextBox txtAppId = new TextBox();
		Label lblDeviceId;
		Label lblAppToken;
		Label lblAppId;
		NumericUpDown numUpdateInterval = new NumericUpDown();
		DateTimePicker dtpUpdateTime = ModemWiFiLayout.NewTimePicker();
		NumericUpDown numSampleLimit = new NumericUpDown();
		/// <summary>
		/// The device's cloud provider; a custom cloud has none and keeps the default names.
		/// </summary>
		CloudProvider cloudProvider = new CloudProvider(CustomMacro.CUSTOM_CLOUD, "", "Device Id", "App Token", "App Id");
		#endregion


		#region Constructors
		public ModemWiFi_ServerUpdatesUC() {
			this.BackColor = Color.White;
			this.Size = new Size(476, 500);

			this.pnlContainer_Server = ModemWiFiLayout.NewGroup(this, "Server Updates");
			ModemWiFiLayout.AddRow(pnlContainer_Server, "Server Address", txtServerIP, GenEvent);
			ModemWiFiLayout.AddRow(pnlContainer_Server, "Server Port", numServerPort, GenEvent);

			// One row each, so a field the provider does not use is hidden without a gap. The
			// row's label is its group's first control.
			this.pnlContainer_DeviceId = ModemWiFiLayout.NewGroup(this, "");
			ModemWiFiLayout.AddRow(pnlContainer_DeviceId, "", txtDeviceId, GenEvent);
			this.lblDeviceId = (Label)pnlContainer_DeviceId.Controls[0];
			this.pnlContainer_AppToken = ModemWiFiLayout.NewGroup(this, "");
			ModemWiFiLayout.AddRow(pnlContainer_AppToken, "", txtAppToken, GenEvent);
			this.lblAppToken = (Label)pnlContainer_AppToken.Controls[0];
			this.pnlContainer_AppId = ModemWiFiLayout.NewGroup(this, "");
			ModemWiFiLayout.AddRow(pnlContainer_AppId, "", txtAppId, GenEvent);
			this.lblAppId = (Label)pnlContainer_AppId.Controls[0];

			this.pnlContainer_Updates = ModemWiFiLayout.NewGroup(this, "");
			ModemWiFiLayout.AddRow(pnlContainer_Updates, "Update Interval (min)", numUpdateInterval, GenEvent);
			ModemWiFiLayout.AddRow(pnlContainer_Updates, "Daily Update Time", dtpUpdateTime, GenEvent);
			ModemWiFiLayout.AddRow(pnlContainer_Updates, "Sample Limit", numSampleLimit, GenEvent);

			this.mqttStatusUC.Parent = this;
			this.mqttStatusUC.HeightChanged += new EventHandler(mqttStatusUC_HeightChanged);
		}
		#endregion


		#region Public Methods
		/// <summary> Fills the controls from the device's plug-in data, which its tab has read. </summary>
		public void LoadUI() {
			PluginBase pb = Statix.device.pluginBase;
			if (pb == null) {
				return;
			}
			this.isLoading = true;

			CloudProvider provider = Statix.GetCloudProviderFromCustomMacro(Statix.device.customMacroType);
			if (provider != null) {
				this.cloudProvider = provider;
			}
			this.lblDeviceId.Text = cloudProvider.deviceIdText;
			this.lblAppToken.Text = cloudProvider.appTokenText;
			this.lblAppId.Text = cloudProvider.appIdText;

			pb.serverIP.SetupTextBoxValueAndMaxLength(txtServerIP);
			pb.serverPort.SetupNumericWithValueAndDefaultLimits(numServerPort);
			pb.deviceId.SetupTextBoxValueAndMaxLength(txtDeviceId);
			pb.appToken.SetupTextBoxValueAndMaxLength(txtAppToken);
			pb.appId.SetupTextBoxValueAndMaxLength(txtAppId);
			// The interval is in minutes, 0 meaning no updates, up to once a day (1440).
			this.numUpdateInterval.Minimum = 0;
			this.numUpdateInterval.Maximum = 1440;
			this.numUpdateInterval.Value = Math.Max(0, Math.Min(1440, (int)pb.serverUpdateInt.value));
			ModemWiFiLayout.SetMinutesOfDay(dtpUpdateTime, Math.Max(0, (int)pb.serverUpdateTime.value));
			pb.serverUpdateSampleLimit.SetupNumericWithValueAndDefaultLimits(numSampleLimit);

			if (Statix.isSimMode) {
				this.mqttStatusUC.SetMqttStatus();
			}
			SetupPanels();
			this.isLoading = false;
			this.currentUIaltered = false;
		}


		void SetupPanels() {
			List<Control> panelsToShow = new List<Control> { pnlContainer_Server };
			if (cloudProvider.deviceIdText != "") {
				panelsToShow.Add(pnlContainer_DeviceId);
			}
			if (cloudProvider.showAppToken) {
				panelsToShow.Add(pnlContainer_AppToken);
			}
			if (cloudProvider.showAppId) {
				panelsToShow.Add(pnlContainer_AppId);
			}
			panelsToShow.Add(pnlContainer_Updates);
			panelsToShow.Add(mqttStatusUC);

			ModemWiFiLayout.StackPanels(this, new Control[] { pnlContainer_Server, pnlContainer_DeviceId, pnlContainer_AppToken, pnlContainer_AppId, pnlContainer_Updates, mqttStatusUC },
				panelsToShow, 10);
		}


		/// <summary> UI to DataClass. Returns false if save did not happen. </summary>
		public bool SaveUItoDataClass(ref string err) {
			PluginBase pbAlt = Statix.deviceAlt.pluginBase;
			if (pbAlt == null) {
				return false;
			}

			pbAlt.serverIP.value = this.txtServerIP.Text;
			pbAlt.serverPort.SaveValueFromNumBox(numServerPort);
			pbAlt.deviceId.value = this.txtDeviceId.Text;
			pbAlt.appToken.value = this.txtAppToken.Text;
			pbAlt.appId.value = this.txtAppId.Text;
			pbAlt.serverUpdateInt.SaveValueFromNumBox(numUpdateInterval);
			pbAlt.serverUpdateTime.value = ModemWiFiLayout.GetMinutesOfDay(dtpUpdateTime);
			pbAlt.serverUpdateSampleLimit.SaveValueFromNumBox(numSampleLimit);

			Statix.deviceAlt.pluginAltered = true;
			this.currentUIaltered = false;
			return true;
		}


		public void CustomizeHTML() {
			this.ToggleDivVis(divID_AppToken, cloudProvider.showAppToken);
			this.ToggleDivVis(divID_AppId, cloudProvider.showAppId);
		}


		public void SetMqttStatus() {
			this.mqttStatusUC.SetMqttStatus();
		}
		#endregion


		#region SubForm Event Handlers
		void mqttStatusUC_HeightChanged(object sender, EventArgs e) {
			SetupPanels();
		}

		void GenEvent(object sender, EventArgs e) {
			this.ValueChanged();
		}
		#endregion
	}
}
