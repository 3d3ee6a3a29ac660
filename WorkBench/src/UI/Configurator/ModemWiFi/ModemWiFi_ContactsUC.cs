/*
 * Lays out two groups of eight contact rows, each a text box beside an "Enabled" check box, and
 * moves their values between the controls and the device's data. The constructor builds both
 * groups. LoadUI fills the rows from Statix.device, decides which groups are shown and stacks
 * them. SaveUItoDataClass writes only the shown groups to Statix.deviceAlt, packing the check
 * boxes into a flags byte. CustomizeHTML toggles the help divs from the same shown flags, so it
 * reflects only what the last LoadUI decided.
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
	/// The Contacts sub-tab: the eight SMS numbers of a modem and the eight e-mail addresses of a
	/// plug-in, each with its enabled flag (bit n of the flags byte for contact n + 1). Edits go
	/// into Statix.deviceAlt.
	/// </summary>
	public class ModemWiFi_ContactsUC: BaseTabClassUC {

		#region Data Members
		const string divID_SMSContacts      = "sms-contacts";
		const string divID_EmailContacts    = "email-contacts";

		Panel pnlContainer_SMS;
		Panel pnlContainer_Email;
		/// <summary>
		/// Row i of each array pairs with entry i of the data class lists and with bit i of the
		/// flags byte, so the arrays and those lists are walked with one shared index.
		/// </summary>
		TextBox[] txtSMSNumbers = new TextBox[8];
		CheckBox[] chkSMSEnabled = new CheckBox[8];
		TextBox[] txtEmailAddresses = new TextBox[8];
		CheckBox[] chkEmailEnabled = new CheckBox[8];
		/// <summary>
		/// Set only by LoadUI, past its null check. SaveUItoDataClass and CustomizeHTML read them,
		/// so until LoadUI has run nothing is saved and both help divs are hidden.
		/// </summary>
		bool showSMS = false;
		bool showEmail = false;
		#endregion


		#region Constructors
		public ModemWiFi_ContactsUC() {
			this.BackColor = Color.White;
			this.Size = new Size(476, 500);

			this.pnlContainer_SMS = ModemWiFiLayout.NewGroup(this, "SMS Contacts");
			this.pnlContainer_Email = ModemWiFiLayout.NewGroup(this, "Email Contacts");
			// AddContactRows appends i + 1 to the label, giving rows such as "SMS Number 1" to
			// "SMS Number 8".
			AddContactRows(pnlContainer_SMS, "SMS Number ", txtSMSNumbers, chkSMSEnabled);
			AddContactRows(pnlContainer_Email, "Email Address ", txtEmailAddresses, chkEmailEnabled);
		}
		#endregion


		#region Public Methods
		/// <summary>
		/// Fills the controls from the device's plug-in data and shows the SMS numbers (modem
		/// only) and/or the e-mail addresses.
		/// </summary>
		public void LoadUI(bool showSMS, bool showEmail) {
			PluginBase pb = Statix.device.pluginBase;
			// With no plug-in data, the controls and the shown flags keep their previous state and
			// isLoading is left untouched.
			if (pb == null) {
				return;
			}
			this.isLoading = true;
			// SMS rows need both the caller's request and a MODEM base macro; otherwise the SMS
			// controls are not even filled.
			this.showSMS = showSMS && Statix.device.baseMacro == BaseMacro.MODEM;
			this.showEmail = showEmail;

			if (this.showSMS) {
				ModemData modemData = Statix.device.modemData;
				for (int i = 0; i < txtSMSNumbers.Length; i++) {
					modemData.smsContactNumbers[i].SetupTextBoxValueAndMaxLength(txtSMSNumbers[i]);
					// Flags value 5 (bits 0 and 2) checks rows 1 and 3.
					chkSMSEnabled[i].Checked = Define.Utilities.Helper.IsBitSet(i, modemData.smsEnabledFlags.value);
				}
			}
			// The e-mail rows are filled even when their group is not shown.
			for (int i = 0; i < txtEmailAddresses.Length; i++) {
				pb.emailContactAddresses[i].SetupTextBoxValueAndMaxLength(txtEmailAddresses[i]);
				chkEmailEnabled[i].Checked = Define.Utilities.Helper.IsBitSet(i, pb.emailEnabledFlags.value);
			}

			List<Control> panelsToShow = new List<Control>();
			if (this.showSMS) {
				panelsToShow.Add(pnlContainer_SMS);
			}
			if (this.showEmail) {
				panelsToShow.Add(pnlContainer_Email);
			}
			ModemWiFiLayout.StackPanels(this, new Control[] { pnlContainer_SMS, pnlContainer_Email }, panelsToShow, 10);

			this.isLoading = false;
			this.currentUIaltered = false;
		}


		/// <summary> UI to DataClass. Returns false if save did not happen. </summary>
		public bool SaveUItoDataClass(ref string err) {
			PluginBase pbAlt = Statix.deviceAlt.pluginBase;
			if (pbAlt == null) {
				return false;
			}

			// A hidden group is not written, so its values in deviceAlt stay as they were.
			if (this.showSMS) {
				ModemData mdAlt = Statix.deviceAlt.modemData;
				for (int i = 0; i < txtSMSNumbers.Length; i++) {
					mdAlt.smsContactNumbers[i].value = txtSMSNumbers[i].Text;
				}
				mdAlt.smsEnabledFlags.value = GetFlags(chkSMSEnabled);
			}
			if (this.showEmail) {
				for (int i = 0; i < txtEmailAddresses.Length; i++) {
					pbAlt.emailContactAddresses[i].value = txtEmailAddresses[i].Text;
				}
				pbAlt.emailEnabledFlags.value = GetFlags(chkEmailEnabled);
			}

			Statix.deviceAlt.pluginAltered = true;
			this.currentUIaltered = false;
			return true;
		}


		public void CustomizeHTML() {
			this.ToggleDivVis(divID_SMSContacts, showSMS);
			this.ToggleDivVis(divID_EmailContacts, showEmail);
		}
		#endregion


		#region Private Methods
		void AddContactRows(Panel group, string label, TextBox[] txts, CheckBox[] chks) {
			for (int i = 0; i < txts.Length; i++) {
				txts[i] = ModemWiFiLayout.AddRow(group, label + (i + 1), new TextBox(), GenEvent);
				chks[i] = new CheckBox();
				chks[i].Text = "Enabled";
				chks[i].AutoSize = true;
				// The check box sits 10 px right of its text box and 1 px lower, inside the same
				// group.
				chks[i].Location = new Point(txts[i].Right + 10, txts[i].Top + 1);
				chks[i].CheckedChanged += GenEvent;
				chks[i].Parent = group;
			}
		}

		/// <summary>
		/// Check box i sets bit i; with rows 1 and 3 checked the result is 1 + 4 = 5. Eight boxes
		/// fit in the byte the result is cast to.
		/// </summary>
		static byte GetFlags(CheckBox[] chks) {
			int flags = 0;
			for (int i = 0; i < chks.Length; i++) {
				if (chks[i].Checked) {
					Define.Utilities.Helper.SetBit(i, ref flags);
				}
			}
			return (byte)flags;
		}

		void GenEvent(object sender, EventArgs e) {
			this.ValueChanged();
		}
		#endregion
	}
}
