/*
 * Shows one relay in a tab. LoadChannel must run first, because it sets selChannel, which every
 * edit handler and CustomiseHTML use to find the relay. While LoadChannel fills the controls,
 * isLoading is set so that the handlers fired by that filling write nothing. Each edit goes to the
 * relay's copy in Statix.deviceAlt through GetAltRelay and is then reported by ValueChanged. The
 * checked list's rows line up with Statix.device.listSPdata, and row i stands for bit
 * (channelAsInt - 1) of the relay's setpoint mask.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WorkBench.DataClasses;

namespace WorkBench.UserControls.Configurator
{
    /// <summary>
    /// Relays tab: one relay's name and the setpoints that energise it. The setpoints are OR'ed in
    /// one of the device's eight setpoint masks (one bit per setpoint), which the relay takes as
    /// its data source. Edits go straight into Statix.deviceAlt, which Apply writes.
    /// </summary>
    public class RelaysUC : BaseChannelClassUC
    {
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblSetpoints;
        private System.Windows.Forms.CheckedListBox clbSetpoints;

        private const string id_name = "relay-name";
        private const string id_setpoints = "relay-setpoints";

        private System.ComponentModel.IContainer components = null;

        public RelaysUC()
        {
            InitializeComponent();
        }

        #region Methods

        /// <summary>
        /// Reads the relay from the device if it has not been read, then shows the pending
        /// (Statix.deviceAlt) copy when there is one, else the device's values.
        /// </summary>
        public bool LoadChannel(string channel)
        {
            int index = Statix.device.GetRelayDataIndexUsingChannelString(channel);
            // An unknown channel returns false and leaves the UI untouched.
            if (index == -1) return false;
            Relay relay = Statix.device.listRelayData[index];
            // The relay is read from the device only once; a failed read also returns false before
            // any control is changed.
            if (!relay.hasBeenRead && !relay.ReadAllProperties()) return false;

            isLoading = true;
            selChannel = channel;
            // From here on, relay is the copy to display, which may not be the one just read.
            relay = DataClassHelper.GetMostRecentRelayData(channel, Statix.device, Statix.deviceAlt);

            lblTitle.Text = "Relay " + channel;
            relay.name.SetupTextBoxValueAndMaxLength(txtName);

            // The mask is looked up in deviceAlt, so masks that are assigned but not yet applied
            // are shown.
            int maskIndex = Statix.deviceAlt.GetSetpointMaskIndexFromRegisterNumber(relay.dataSourceReg.value);
            // A relay whose data source is not a setpoint mask register shows every setpoint
            // unchecked.
            ushort mask = (maskIndex == -1) ? (ushort)0 : Statix.deviceAlt.arrusSetpointLogicalORs[maskIndex];

            clbSetpoints.Items.Clear();
            foreach (SPDataClass spData in Statix.device.listSPdata)
            {
                // For example, a mask of 0x0005 checks the setpoints whose channelAsInt is 1 and
                // 3.
                clbSetpoints.Items.Add("Setpoint " + spData.channel + "  (" + spData.name.value + ")", Define.Utilities.Helper.IsBitSet(spData.channelAsInt - 1, mask));
            }

            currentUIaltered = false;
            isLoading = false;
            return true;
        }

        /// <summary>
        /// The relay's copy in Statix.deviceAlt, added from the device on the first edit.
        /// </summary>
        private Relay GetAltRelay()
        {
            return Statix.deviceAlt.listRelayData[Statix.deviceAlt.GetIndexOfRelay_AddIfItDoesntExist(selChannel, Statix.device)];
        }

        public void CustomiseHTML()
        {
            Relay relay = DataClassHelper.GetMostRecentRelayData(selChannel, Statix.device, Statix.deviceAlt);
            // The setpoints section is shown only when the relay's data source is a setpoint mask
            // register.
            ToggleDivVis(id_setpoints, relay != null && Statix.deviceAlt.GetSetpointMaskIndexFromRegisterNumber(relay.dataSourceReg.value) != -1);

            selDiv = "";
        }

        #endregion Methods

        #region UI Events

        private void txtName_TextChanged(object sender, EventArgs e)
        {
            if (isLoading) return;

            GetAltRelay().name.value = txtName.Text;
            ValueChanged();
        }

        /// <summary>
        /// ItemCheck comes before the item changes, so the new state is taken from the event. A
        /// relay not yet on a setpoint mask takes the first mask no relay uses; with none free the
        /// check is refused.
        /// </summary>
        private void clbSetpoints_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (isLoading) return;

            ushort mask = 0;
            for (int i = 0; i < clbSetpoints.Items.Count; i++)
            {
                // GetItemChecked still returns the old state of the row being changed, so that
                // row's new state comes from the event. For example, unchecking row 1 while rows 0
                // and 1 are checked leaves only row 0's bit set.
                bool isChecked = (i == e.Index) ? (e.NewValue == CheckState.Checked) : clbSetpoints.GetItemChecked(i);
                // Row i maps to listSPdata[i] because LoadChannel added the rows in that order.
                if (isChecked) Define.Utilities.Helper.SetBit(Statix.device.listSPdata[i].channelAsInt - 1, ref mask);
            }

            Relay relay = GetAltRelay();
            int maskIndex = Statix.deviceAlt.GetSetpointMaskIndexFromRegisterNumber(relay.dataSourceReg.value);
            if (maskIndex == -1)
            {
                // Every relay must be in deviceAlt for the search to skip masks the others use.
                foreach (Relay other in Statix.device.listRelayData)
                {
                    Statix.deviceAlt.GetIndexOfRelay_AddIfItDoesntExist(other.channel, Statix.device);
                }

                // A result of -1 means no mask register is free.
                int maskReg = Statix.deviceAlt.GetTheFirstFreeSetpointMaskRegister();
                if (maskReg == -1)
                {
                    // Putting the current state back rejects the click, so the mask and the
                    // relay's data source stay as they were.
                    e.NewValue = e.CurrentValue;
                    return;
                }
                // The relay now takes its data source from the mask register it has just claimed.
                relay.dataSourceReg.value = (ushort)maskReg;
                maskIndex = Statix.deviceAlt.GetSetpointMaskIndexFromRegisterNumber(maskReg);
            }

            // The whole stored mask is replaced with the one rebuilt from every row, not just the
            // bit that changed.
            Statix.deviceAlt.arrusSetpointLogicalORs[maskIndex] = mask;
            ValueChanged();
        }

        private void Section_Click(object sender, EventArgs e)
        {
            // Each label's Tag holds the id of its section, which InitializeComponent sets.
            ScrollToDivAndSelect((string)((Control)sender).Tag);
        }

        #endregion UI Events

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblSetpoints = new System.Windows.Forms.Label();
            this.clbSetpoints = new System.Windows.Forms.CheckedListBox();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(34, 20);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(60, 20);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Relay";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(34, 63);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(35, 13);
            this.lblName.TabIndex = 1;
            this.lblName.Tag = id_name;
            this.lblName.Text = "Name";
            this.lblName.Click += new System.EventHandler(this.Section_Click);
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(190, 60);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(192, 20);
            this.txtName.TabIndex = 2;
            this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
            // 
            // lblSetpoints
            // 
            this.lblSetpoints.AutoSize = true;
            this.lblSetpoints.Location = new System.Drawing.Point(34, 93);
            this.lblSetpoints.Name = "lblSetpoints";
            this.lblSetpoints.Size = new System.Drawing.Size(117, 13);
            this.lblSetpoints.TabIndex = 3;
            this.lblSetpoints.Tag = id_setpoints;
            this.lblSetpoints.Text = "Energised by Setpoints";
            this.lblSetpoints.Click += new System.EventHandler(this.Section_Click);
            // 
            // clbSetpoints
            // 
            this.clbSetpoints.CheckOnClick = true;
            this.clbSetpoints.FormattingEnabled = true;
            this.clbSetpoints.Location = new System.Drawing.Point(190, 90);
            this.clbSetpoints.Name = "clbSetpoints";
            this.clbSetpoints.Size = new System.Drawing.Size(192, 244);
            this.clbSetpoints.TabIndex = 4;
            this.clbSetpoints.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbSetpoints_ItemCheck);
            // 
            // RelaysUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblSetpoints);
            this.Controls.Add(this.clbSetpoints);
            this.Name = "RelaysUC";
            this.Size = new System.Drawing.Size(476, 360);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
