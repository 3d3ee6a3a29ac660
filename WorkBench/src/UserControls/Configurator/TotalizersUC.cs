/*
 * Edits one totaliser in a tab and shows its live value. LoadChannel reads the totaliser's
 * configuration from Statix.device if it has not been read, prefers the Statix.deviceAlt copy when
 * one exists, and fills the controls with isLoading set so Gen_ValueChanged does nothing. Each
 * later change copies the whole form into the Statix.deviceAlt copy, which GetAltTotData creates
 * on the first edit. UpdateValueText writes the live value; LoadChannel blanks it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WorkBench.DataClasses;

namespace WorkBench.UserControls.Configurator
{
    /// <summary>
    /// Totalisers tab: one totaliser's name, units, decimal places, low cut-off and time rollover,
    /// and its live value. Edits go straight into the channel's copy in Statix.deviceAlt, which
    /// Apply writes.
    /// </summary>
    public class TotalizersUC : BaseChannelClassUC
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
        private System.Windows.Forms.Label lblCutoff;
        private System.Windows.Forms.NumericUpDown numCutoff;
        private System.Windows.Forms.CheckBox chkRollover;

        /// <summary>
        /// Section ids carried in the labels' Tag and passed to ScrollToDivAndSelect by
        /// Section_Click.
        /// </summary>
        private const string id_name = "tot-name";
        private const string id_engUnits = "tot-units";
        private const string id_dp = "tot-dp";
        private const string id_cutoff = "tot-cutoff";

        private System.ComponentModel.IContainer components = null;

        public TotalizersUC()
        {
            InitializeComponent();
        }

        #region Methods

        /// <summary>
        /// Reads the totaliser from the device if it has not been read, then shows the pending
        /// (Statix.deviceAlt) copy when there is one, else the device's values.
        /// </summary>
        public bool LoadChannel(string channel)
        {
            TotDataClass totData = Statix.device.GetTotData(channel);
            // Returns false for an unknown totaliser or a failed first read, before isLoading or
            // selChannel change.
            if (totData == null) return false;
            if (!totData.hasBeenRead && !totData.ReadTotConfig_Zen16()) return false;

            isLoading = true;
            selChannel = channel;

            TotDataClass altData = Statix.deviceAlt.GetTotData(channel);
            // A pending edit in Statix.deviceAlt wins over the device's values.
            if (altData != null) totData = altData;

            lblTitle.Text = "Totaliser " + channel;
            totData.name.SetupTextBoxValueAndMaxLength(txtName);
            totData.engUnits.SetupTextBoxValueAndMaxLength(txtEngUnits);
            // numDP accepts 0 to 7 and numCutoff -32768 to 32767; NumericUpDown throws
            // ArgumentOutOfRangeException for a value outside its range.
            numDP.Value = totData.decimalPlaces;
            numCutoff.Value = totData.cutoff;
            chkRollover.Checked = totData.rolloverEnabled;
            // Blank until the next UpdateValueText call, so the previous totaliser's reading is
            // not shown.
            lblCurrentValue.Text = "";

            currentUIaltered = false;
            isLoading = false;
            return true;
        }

        /// <summary>
        /// The totaliser's copy in Statix.deviceAlt, added from the device on the first edit.
        /// </summary>
        private TotDataClass GetAltTotData()
        {
            int index = Statix.deviceAlt.GetTotDataIndexUsingTotNum(selChannel);
            if (index == -1)
            {
                // Clones the device's entry into Statix.deviceAlt and appends it, so it is the
                // last index.
                Statix.deviceAlt.listTotData.Add(new TotDataClass(Statix.device.GetTotData(selChannel), Statix.deviceAlt));
                index = Statix.deviceAlt.listTotData.Count - 1;
            }
            return Statix.deviceAlt.listTotData[index];
        }

        /// <summary>
        /// Live value, as polled by MainUC.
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

            // All fields are rewritten from the form on each change.
            TotDataClass totData = GetAltTotData();
            totData.name.value = txtName.Text;
            totData.engUnits.value = txtEngUnits.Text;
            totData.decimalPlaces = (int)numDP.Value;
            // numCutoff's range is that of a short, so this cast keeps the value; numDP holds
            // whole numbers from 0 to 7.
            totData.cutoff = (short)numCutoff.Value;
            totData.rolloverEnabled = chkRollover.Checked;

            ValueChanged();
        }

        private void Section_Click(object sender, EventArgs e)
        {
            // Tag holds the section id set in InitializeComponent.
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
        /// Builds the form: each input's change goes to Gen_ValueChanged, and the Name, Units,
        /// Decimal Places and Low Flow Cut-off labels to Section_Click; chkRollover has no section.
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
            this.lblCutoff = new System.Windows.Forms.Label();
            this.numCutoff = new System.Windows.Forms.NumericUpDown();
            this.chkRollover = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.numDP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCutoff)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(34, 20);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(90, 20);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Totaliser";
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
            // lblCutoff
            // 
            this.lblCutoff.AutoSize = true;
            this.lblCutoff.Location = new System.Drawing.Point(34, 193);
            this.lblCutoff.Name = "lblCutoff";
            this.lblCutoff.Size = new System.Drawing.Size(78, 13);
            this.lblCutoff.TabIndex = 9;
            this.lblCutoff.Tag = id_cutoff;
            this.lblCutoff.Text = "Low Flow Cut-off";
            this.lblCutoff.Click += new System.EventHandler(this.Section_Click);
            // 
            // numCutoff
            // 
            this.numCutoff.Location = new System.Drawing.Point(190, 190);
            this.numCutoff.Maximum = new decimal(new int[] {
            32767,
            0,
            0,
            0});
            this.numCutoff.Minimum = new decimal(new int[] {
            32768,
            0,
            0,
            -2147483648});
            this.numCutoff.Name = "numCutoff";
            this.numCutoff.Size = new System.Drawing.Size(80, 20);
            this.numCutoff.TabIndex = 10;
            this.numCutoff.ValueChanged += new System.EventHandler(this.Gen_ValueChanged);
            // 
            // chkRollover
            // 
            this.chkRollover.AutoSize = true;
            this.chkRollover.Location = new System.Drawing.Point(37, 222);
            this.chkRollover.Name = "chkRollover";
            this.chkRollover.Size = new System.Drawing.Size(132, 17);
            this.chkRollover.TabIndex = 11;
            this.chkRollover.Text = "Time Rollover Enabled";
            this.chkRollover.CheckedChanged += new System.EventHandler(this.Gen_ValueChanged);
            // 
            // TotalizersUC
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
            this.Controls.Add(this.lblCutoff);
            this.Controls.Add(this.numCutoff);
            this.Controls.Add(this.chkRollover);
            this.Name = "TotalizersUC";
            this.Size = new System.Drawing.Size(476, 260);
            ((System.ComponentModel.ISupportInitialize)(this.numDP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCutoff)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
