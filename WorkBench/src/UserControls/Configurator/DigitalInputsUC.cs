/*
 * Channel page for one digital input. LoadChannel reads the channel from the device when needed.
 * It then shows the Statix.deviceAlt copy if there is one, else the device's values, with
 * isLoading set so the field handlers ignore the fill. Each edit goes through Gen_ValueChanged,
 * which gets or creates the deviceAlt copy, writes all three editable fields to it and calls the
 * base class's ValueChanged. CustomiseHTML shows the status or the counter div according to the
 * sensor type.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WorkBench.DataClasses;

namespace WorkBench.UserControls.Configurator
{
    /// <summary>
    /// Digital Inputs tab: one DI channel's name, units and decimal places, its sensor type and its
    /// live state (status inputs) or value (counting inputs). Edits go straight into the channel's
    /// copy in Statix.deviceAlt, which Apply writes.
    /// </summary>
    public class DigitalInputsUC : BaseChannelClassUC
    {
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblCurrentValue_Title;
        private System.Windows.Forms.Label lblCurrentValue;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblEngUnits;
        private System.Windows.Forms.TextBox txtEngUnits;
        private System.Windows.Forms.Label lblDP;
        private System.Windows.Forms.NumericUpDown numDP;
        private System.Windows.Forms.Label lblSensorType_Title;
        private System.Windows.Forms.Label lblSensorType;

        /// <summary>
        /// The first four ids are Tags on the field labels; clicking such a label passes its id to
        /// ScrollToDivAndSelect. CustomiseHTML toggles id_status and id_counter.
        /// </summary>
        private const string id_name = "di-name";
        private const string id_engUnits = "di-units";
        private const string id_dp = "di-dp";
        private const string id_sensorType = "di-sensor-type";
        private const string id_status = "di-status";
        private const string id_counter = "di-counter";

        private System.ComponentModel.IContainer components = null;

        public DigitalInputsUC()
        {
            InitializeComponent();
        }

        #region Methods

        /// <summary>
        /// Reads the channel from the device if it has not been read, then shows the pending
        /// (Statix.deviceAlt) copy when there is one, else the device's values.
        /// </summary>
        public bool LoadChannel(string channel)
        {
            DIDataClass diData = Statix.device.GetDIData(channel);
            // Returns false when the device has no such channel or the read fails, and the fields
            // are then left as they were.
            if (diData == null) return false;
            if (!diData.hasBeenRead && !diData.ReadDI_Zen16()) return false;

            // isLoading stays true until the fill ends, so the TextChanged and ValueChanged events
            // it fires do not create a deviceAlt copy.
            isLoading = true;
            selChannel = channel;

            DIDataClass altData = Statix.deviceAlt.GetDIData(channel);
            if (altData != null) diData = altData;

            lblTitle.Text = "Digital Input " + channel;
            diData.name.SetupTextBoxValueAndMaxLength(txtName);
            diData.engUnits.SetupTextBoxValueAndMaxLength(txtEngUnits);
            // numDP takes 0 to 7, and a stored value outside that range would throw here.
            numDP.Value = diData.decimalPlaces;
            lblSensorType.Text = diData.sensorTypeDI.ToString();
            // Stays empty until the next ToggleCurrentState or UpdateValueText call.
            lblCurrentValue.Text = "";

            // Filling the fields is not an edit, so the page starts as unaltered.
            currentUIaltered = false;
            isLoading = false;
            return true;
        }

        /// <summary>
        /// The channel's copy in Statix.deviceAlt, added from the device on the first edit.
        /// </summary>
        private DIDataClass GetAltDIData()
        {
            int index = Statix.deviceAlt.GetDIdataIndexUsingDInum(selChannel);
            // On the first edit of a channel, an entry built from the device's data and linked to
            // deviceAlt is appended. Later edits find it.
            if (index == -1)
            {
                Statix.deviceAlt.listDIdata.Add(new DIDataClass(Statix.device.GetDIData(selChannel), Statix.deviceAlt));
                index = Statix.deviceAlt.listDIdata.Count - 1;
            }
            return Statix.deviceAlt.listDIdata[index];
        }

        public void CustomiseHTML()
        {
            // Falls back to the device's data when the channel has no pending copy. With neither,
            // the input is treated as a counter and the counter div is shown.
            DIDataClass diData = Statix.deviceAlt.GetDIData(selChannel) ?? Statix.device.GetDIData(selChannel);
            bool isStatus = diData != null && diData.sensorTypeDI == SensorTypeDI.STATUS;

            ToggleDivVis(id_status, isStatus);
            ToggleDivVis(id_counter, !isStatus);

            selDiv = "";
        }

        /// <summary>
        /// Live state of a status input, as polled by MainUC.
        /// </summary>
        public void ToggleCurrentState(bool state)
        {
            UpdateValueText(state ? "ON" : "OFF");
        }

        /// <summary>
        /// Live value of a counting input, as polled by MainUC.
        /// </summary>
        public void UpdateValueText(string text)
        {
            this.lblCurrentValue.Text = text;
            Define.Utilities.Helper.InvalidateAndRefreshControl(this.lblCurrentValue);
        }

        #endregion Methods

        #region UI Events

        private void Gen_ValueChanged(object sender, EventArgs e)
        {
            if (isLoading) return;

            DIDataClass diData = GetAltDIData();
            // All three fields are written on any change, so the copy matches the whole page and
            // not just the box that was edited.
            diData.name.value = txtName.Text;
            diData.engUnits.value = txtEngUnits.Text;
            diData.decimalPlaces = (int)numDP.Value;

            ValueChanged();
        }

        private void Section_Click(object sender, EventArgs e)
        {
            // The label's Tag holds one of the id constants, set in InitializeComponent.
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

        /// <summary>
        /// The layout puts labels at x 34 and inputs at x 190. The four field labels carry div ids
        /// in Tag and are wired to Section_Click, and the three inputs feed Gen_ValueChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblCurrentValue_Title = new System.Windows.Forms.Label();
            this.lblCurrentValue = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblEngUnits = new System.Windows.Forms.Label();
            this.txtEngUnits = new System.Windows.Forms.TextBox();
            this.lblDP = new System.Windows.Forms.Label();
            this.numDP = new System.Windows.Forms.NumericUpDown();
            this.lblSensorType_Title = new System.Windows.Forms.Label();
            this.lblSensorType = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numDP)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(34, 20);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(120, 20);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Digital Input";
            // 
            // lblCurrentValue_Title
            // 
            this.lblCurrentValue_Title.AutoSize = true;
            this.lblCurrentValue_Title.Location = new System.Drawing.Point(34, 66);
            this.lblCurrentValue_Title.Name = "lblCurrentValue_Title";
            this.lblCurrentValue_Title.Size = new System.Drawing.Size(71, 13);
            this.lblCurrentValue_Title.TabIndex = 1;
            this.lblCurrentValue_Title.Text = "Current Value";
            // 
            // lblCurrentValue
            // 
            this.lblCurrentValue.AutoSize = true;
            this.lblCurrentValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentValue.Location = new System.Drawing.Point(190, 60);
            this.lblCurrentValue.Name = "lblCurrentValue";
            this.lblCurrentValue.Size = new System.Drawing.Size(0, 24);
            this.lblCurrentValue.TabIndex = 2;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(34, 103);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(35, 13);
            this.lblName.TabIndex = 3;
            this.lblName.Tag = id_name;
            this.lblName.Text = "Name";
            this.lblName.Click += new System.EventHandler(this.Section_Click);
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(190, 100);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(192, 20);
            this.txtName.TabIndex = 4;
            this.txtName.TextChanged += new System.EventHandler(this.Gen_ValueChanged);
            // 
            // lblEngUnits
            // 
            this.lblEngUnits.AutoSize = true;
            this.lblEngUnits.Location = new System.Drawing.Point(34, 133);
            this.lblEngUnits.Name = "lblEngUnits";
            this.lblEngUnits.Size = new System.Drawing.Size(31, 13);
            this.lblEngUnits.TabIndex = 5;
            this.lblEngUnits.Tag = id_engUnits;
            this.lblEngUnits.Text = "Units";
            this.lblEngUnits.Click += new System.EventHandler(this.Section_Click);
            // 
            // txtEngUnits
            // 
            this.txtEngUnits.Location = new System.Drawing.Point(190, 130);
            this.txtEngUnits.Name = "txtEngUnits";
            this.txtEngUnits.Size = new System.Drawing.Size(80, 20);
            this.txtEngUnits.TabIndex = 6;
            this.txtEngUnits.TextChanged += new System.EventHandler(this.Gen_ValueChanged);
            // 
            // lblDP
            // 
            this.lblDP.AutoSize = true;
            this.lblDP.Location = new System.Drawing.Point(34, 163);
            this.lblDP.Name = "lblDP";
            this.lblDP.Size = new System.Drawing.Size(80, 13);
            this.lblDP.TabIndex = 7;
            this.lblDP.Tag = id_dp;
            this.lblDP.Text = "Decimal Places";
            this.lblDP.Click += new System.EventHandler(this.Section_Click);
            // 
            // numDP
            // 
            this.numDP.Location = new System.Drawing.Point(190, 160);
            this.numDP.Maximum = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.numDP.Name = "numDP";
            this.numDP.Size = new System.Drawing.Size(80, 20);
            this.numDP.TabIndex = 8;
            this.numDP.ValueChanged += new System.EventHandler(this.Gen_ValueChanged);
            // 
            // lblSensorType_Title
            // 
            this.lblSensorType_Title.AutoSize = true;
            this.lblSensorType_Title.Location = new System.Drawing.Point(34, 193);
            this.lblSensorType_Title.Name = "lblSensorType_Title";
            this.lblSensorType_Title.Size = new System.Drawing.Size(67, 13);
            this.lblSensorType_Title.TabIndex = 9;
            this.lblSensorType_Title.Tag = id_sensorType;
            this.lblSensorType_Title.Text = "Sensor Type";
            this.lblSensorType_Title.Click += new System.EventHandler(this.Section_Click);
            // 
            // lblSensorType
            // 
            this.lblSensorType.AutoSize = true;
            this.lblSensorType.Location = new System.Drawing.Point(190, 193);
            this.lblSensorType.Name = "lblSensorType";
            this.lblSensorType.Size = new System.Drawing.Size(0, 13);
            this.lblSensorType.TabIndex = 10;
            // 
            // DigitalInputsUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblCurrentValue_Title);
            this.Controls.Add(this.lblCurrentValue);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblEngUnits);
            this.Controls.Add(this.txtEngUnits);
            this.Controls.Add(this.lblDP);
            this.Controls.Add(this.numDP);
            this.Controls.Add(this.lblSensorType_Title);
            this.Controls.Add(this.lblSensorType);
            this.Name = "DigitalInputsUC";
            this.Size = new System.Drawing.Size(476, 240);
            ((System.ComponentModel.ISupportInitialize)(this.numDP)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
