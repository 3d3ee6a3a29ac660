/*
 * Shows the alarm settings of the plug-in data, reading Statix.device.pluginBase in LoadUI and
 * writing to Statix.deviceAlt.pluginBase in SaveUItoDataClass, so values are shown from one device
 * object and edits go into the other. The constructor lays out three groups with ModemWiFiLayout,
 * and every field's change handler leads to GenEvent. LoadUI sets isLoading while it fills the
 * controls and clears currentUIaltered when it is done.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using WorkBench.DataClasses;

#endregion


namespace WorkBench.UI.Configurator.ModemWiFi {
	/// <summary>
	/// The Alerts sub-tab of a cloud plug-in: the four alarm messages with the mask of each, how
	/// often and how many times an alarm is sent, and the start and end of the day. Edits go into
	/// Statix.deviceAlt.pluginBase.
	/// </summary>
	public class ModemWiFi_AlarmsUC: BaseTabClassUC {

		#region Data Members
		Panel pnlContainer_Alarms;
		Panel pnlContainer_Messages;
		Panel pnlContainer_Day;

		NumericUpDown numAlarmInterval = new NumericUpDown();
		NumericUpDown numAlarmAttempts = new NumericUpDown();
		/// <summary>
		/// These are matched by index to alarmText1-4 and alarmMask1-4 through GetAlarmTexts and
		/// GetAlarmMasks. The loops run to texts.Length, so each array needs at least four entries.
		/// </summary>
		TextBox[] txtAlarmTexts = new TextBox[] { new TextBox(), new TextBox(), new TextBox(), new TextBox() };
		NumericUpDown[] numAlarmMasks = new NumericUpDown[] { new NumericUpDown(), new NumericUpDown(), new NumericUpDown(), new NumericUpDown() };
		DateTimePicker dtpStartOfDay = ModemWiFiLayout.NewTimePicker();
		DateTimePicker dtpEndOfDay = ModemWiFiLayout.NewTimePicker();
		#endregion


		#region Constructors
		public ModemWiFi_AlarmsUC() {
			this.BackColor = Color.White;
			this.Size = new Size(476, 500);

			// AddRow places each row at the group's current height and then grows the group, so
			// rows appear in the order they are added.
			this.pnlContainer_Alarms = ModemWiFiLayout.NewGroup(this, "Alerts");
			ModemWiFiLayout.AddRow(pnlContainer_Alarms, "Alarm Interval", numAlarmInterval, GenEvent);
			ModemWiFiLayout.AddRow(pnlContainer_Alarms, "Alarm Attempts", numAlarmAttempts, GenEvent);

			this.pnlContainer_Messages = ModemWiFiLayout.NewGroup(this, "Alarm Messages");
			for (int i = 0; i < txtAlarmTexts.Length; i++) {
				ModemWiFiLayout.AddRow(pnlContainer_Messages, "Alarm " + (i + 1) + " Message", txtAlarmTexts[i], GenEvent);
				ModemWiFiLayout.AddRow(pnlContainer_Messages, "Alarm " + (i + 1) + " Mask", numAlarmMasks[i], GenEvent);
			}

			this.pnlContainer_Day = ModemWiFiLayout.NewGroup(this, "Working Day");
			ModemWiFiLayout.AddRow(pnlContainer_Day, "Start of Day", dtpStartOfDay, GenEvent);
			ModemWiFiLayout.AddRow(pnlContainer_Day, "End of Day", dtpEndOfDay, GenEvent);

			// All three groups are shown, stacked from y 10, and the control's height then follows
			// their total.
			ModemWiFiLayout.StackPanels(this, new Control[] { pnlContainer_Alarms, pnlContainer_Messages, pnlContainer_Day },
				new List<Control> { pnlContainer_Alarms, pnlContainer_Messages, pnlContainer_Day }, 10);
		}
		#endregion


		#region Public Methods
		/// <summary> Fills the controls from the device's plug-in data, which its tab has read. </summary>
		public void LoadUI() {
			PluginBase pb = Statix.device.pluginBase;
			// With no plug-in data the controls keep what they last showed, and the flags are left
			// unchanged.
			if (pb == null) {
				return;
			}
			this.isLoading = true;

			pb.alarmInterval.SetupNumericWithValueAndDefaultLimits(numAlarmInterval);
			pb.alarmAttempts.SetupNumericWithValueAndDefaultLimits(numAlarmAttempts);
			DeviceProperty<string>[] texts = GetAlarmTexts(pb);
			DeviceProperty<ushort>[] masks = GetAlarmMasks(pb);
			for (int i = 0; i < texts.Length; i++) {
				texts[i].SetupTextBoxValueAndMaxLength(txtAlarmTexts[i]);
				masks[i].SetupNumericWithValueAndDefaultLimits(numAlarmMasks[i]);
			}
			// Both are kept as minutes after midnight.
			ModemWiFiLayout.SetMinutesOfDay(dtpStartOfDay, pb.startOfDay.value);
			// SetMinutesOfDay wraps at 1440. For example, a stored 1500 shows as 01:00 and is
			// saved back as 60.
			ModemWiFiLayout.SetMinutesOfDay(dtpEndOfDay, pb.endOfDay.value);

			this.isLoading = false;
			this.currentUIaltered = false;
		}


		/// <summary> UI to DataClass. Returns false if save did not happen. </summary>
		public bool SaveUItoDataClass(ref string err) {
			PluginBase pbAlt = Statix.deviceAlt.pluginBase;
			if (pbAlt == null) {
				// When there is no plug-in data, nothing is saved, pluginAltered is left unset,
				// and err is not assigned.
				return false;
			}

			pbAlt.alarmInterval.SaveValueFromNumBox(numAlarmInterval);
			pbAlt.alarmAttempts.SaveValueFromNumBox(numAlarmAttempts);
			DeviceProperty<string>[] texts = GetAlarmTexts(pbAlt);
			DeviceProperty<ushort>[] masks = GetAlarmMasks(pbAlt);
			for (int i = 0; i < texts.Length; i++) {
				// The texts are stored exactly as typed.
				texts[i].value = txtAlarmTexts[i].Text;
				masks[i].SaveValueFromNumBox(numAlarmMasks[i]);
			}
			// GetMinutesOfDay returns values from 0 to 1439, which fits a ushort. For example,
			// 17:30 gives 17*60+30 = 1050.
			pbAlt.startOfDay.value = (ushort)ModemWiFiLayout.GetMinutesOfDay(dtpStartOfDay);
			pbAlt.endOfDay.value = (ushort)ModemWiFiLayout.GetMinutesOfDay(dtpEndOfDay);

			// This is set on every save that reaches here, even when no value has changed.
			Statix.deviceAlt.pluginAltered = true;
			this.currentUIaltered = false;
			return true;
		}


		public void CustomizeHTML() {
		}
		#endregion


		#region Private Methods
		static DeviceProperty<string>[] GetAlarmTexts(PluginBase pb) {
			return new DeviceProperty<string>[] { pb.alarmText1, pb.alarmText2, pb.alarmText3, pb.alarmText4 };
		}

		static DeviceProperty<ushort>[] GetAlarmMasks(PluginBase pb) {
			return new DeviceProperty<ushort>[] { pb.alarmMask1, pb.alarmMask2, pb.alarmMask3, pb.alarmMask4 };
		}

		/// <summary>
		/// Every field's change event comes through here.
		/// </summary>
		void GenEvent(object sender, EventArgs e) {
			this.ValueChanged();
		}
		#endregion
	}
}
