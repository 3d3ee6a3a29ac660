/*
 * Shows and edits one analogue output's name and the input values that give 4 mA and 20 mA,
 * converting between those values and the stored scaling. LoadChannel reads the device's entry if
 * it has not been read, then fills the controls from the most recent copy with isLoading set, so
 * the controls' change events write nothing. After that, each edit goes through Gen_ValueChanged
 * into the Statix.deviceAlt entry for selChannel and then to ValueChanged. CustomiseDepOnURL
 * relies on the selChannel that LoadChannel sets to choose which section is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WorkBench.DataClasses;

namespace WorkBench.UserControls.Configurator
{
    /// <summary>
    /// Control Outputs tab: one analogue output's name and the values that give 4 mA and 20 mA.
    /// A module output holds them as scalar and offset, an onboard one as fixed zero and full, as
    /// in RetransmissionUC. Edits go straight into the output's copy in Statix.deviceAlt, which
    /// Apply writes.
    /// </summary>
    public class OutputUC : BaseChannelClassUC
    {
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblZero;
        private System.Windows.Forms.NumericUpDown numZero;
        private System.Windows.Forms.Label lblFull;
        private System.Windows.Forms.NumericUpDown numFull;

        /// <summary>
        /// Section ids. The first two are the labels' Tags and go to ScrollToDivAndSelect on click;
        /// the last two name the sections CustomiseDepOnURL shows or hides.
        /// </summary>
        private const string id_name = "output-name";
        private const string id_scaling = "output-scaling";
        private const string id_module = "output-module";
        private const string id_fixed = "output-fixed";

        private System.ComponentModel.IContainer components = null;

        public OutputUC()
        {
            InitializeComponent();
        }

        #region Methods

        /// <summary>
        /// Reads the output from the device if it has not been read, then shows the pending
        /// (Statix.deviceAlt) copy when there is one, else the device's values.
        /// </summary>
        public bool LoadChannel(string channel)
        {
            int index = Statix.device.GetAODataIndexUsingChannelString(channel);
            // An unknown channel returns false before isLoading or selChannel is touched, so a
            // failed load leaves the control as it was.
            if (index == -1) return false;
            AODataClass aoData = Statix.device.listAOData[index];
            // The && skips ReadAllProperties once hasBeenRead is set, so the device is read at
            // most once per output, and a failed read returns false.
            if (!aoData.hasBeenRead && !aoData.ReadAllProperties()) return false;

            // Setting the controls below raises Gen_ValueChanged, which returns early while this
            // is set, so loading neither writes into deviceAlt nor marks the tab altered.
            isLoading = true;
            selChannel = channel;
            aoData = DataClassHelper.GetMostRecentAOData(channel, Statix.device, Statix.deviceAlt);

            lblTitle.Text = "Control Output " + channel;
            aoData.name.SetupTextBoxValueAndMaxLength(txtName);
            if (aoData.isModule)
            {
                // Inverts value = input * scalar + offset at the 4000 and 20000 ends. For example,
                // with scalar 160 and offset 4000, zero is (4000 - 4000) / 160 = 0 and full is
                // (20000 - 4000) / 160 = 100.
                numZero.Value = (decimal)Math.Round((4000 - aoData.offset_Modular.value) / aoData.scalar_Modular.value);
                numFull.Value = (decimal)Math.Round((20000 - aoData.offset_Modular.value) / aoData.scalar_Modular.value);
            }
            else
            {
                numZero.Value = aoData.zeroFixed.value;
                numFull.Value = aoData.fullFixed.value;
            }

            currentUIaltered = false;
            isLoading = false;
            return true;
        }

        public void CustomiseDepOnURL()
        {
            AODataClass aoData = DataClassHelper.GetMostRecentAOData(selChannel, Statix.device, Statix.deviceAlt);
            // A channel with no data counts as onboard, so the fixed section is shown.
            bool isModule = aoData != null && aoData.isModule;

            ToggleDivVis(id_module, isModule);
            ToggleDivVis(id_fixed, !isModule);

            selDiv = "";
        }

        #endregion Methods

        #region UI Events

        private void Gen_ValueChanged(object sender, EventArgs e)
        {
            if (isLoading) return;

            // Every change, whichever control raised it, rewrites the name and both values from
            // the controls together.
            AODataClass aoData = Statix.deviceAlt.listAOData[Statix.deviceAlt.GetIndexOfAO_AddIfItDoesntExist(selChannel, Statix.device)];
            aoData.name.value = txtName.Text;
            if (aoData.isModule)
            {
                // Equal values have no span, so the scaling is left as it was.
                if (numFull.Value != numZero.Value)
                {
                    // 16000 is 20000 - 4000, so scalar is counts per input unit; the offset then
                    // pins the full input to 20000. Zero 0 and full 100 give scalar 160 and offset
                    // ceil(20000 - 16000) = 4000, which LoadChannel turns back into 0 and 100.
                    aoData.scalar_Modular.value = (float)(16000 / (numFull.Value - numZero.Value));
                    aoData.offset_Modular.value = (int)Math.Ceiling(20000 - numFull.Value * (decimal)aoData.scalar_Modular.value);
                }
            }
            else
            {
                // Both spinners are limited to the int range, so these casts cannot overflow.
                aoData.zeroFixed.value = (int)numZero.Value;
                aoData.fullFixed.value = (int)numFull.Value;
            }

            ValueChanged();
        }

        private void Section_Click(object sender, EventArgs e)
        {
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
            this.lblZero = new System.Windows.Forms.Label();
            this.numZero = new System.Windows.Forms.NumericUpDown();
            this.lblFull = new System.Windows.Forms.Label();
            this.numFull = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.numZero)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFull)).BeginInit();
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
            this.lblTitle.Text = "Control Output";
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
            this.txtName.TextChanged += new System.EventHandler(this.Gen_ValueChanged);
            // 
            // lblZero
            // 
            this.lblZero.AutoSize = true;
            this.lblZero.Location = new System.Drawing.Point(34, 93);
            this.lblZero.Name = "lblZero";
            this.lblZero.Size = new System.Drawing.Size(99, 13);
            this.lblZero.TabIndex = 3;
            this.lblZero.Tag = id_scaling;
            this.lblZero.Text = "Input for 4 mA Output";
            this.lblZero.Click += new System.EventHandler(this.Section_Click);
            // 
            // numZero
            // 
            this.numZero.Location = new System.Drawing.Point(190, 90);
            this.numZero.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.numZero.Minimum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
            this.numZero.Name = "numZero";
            this.numZero.Size = new System.Drawing.Size(100, 20);
            this.numZero.TabIndex = 4;
            this.numZero.ValueChanged += new System.EventHandler(this.Gen_ValueChanged);
            // 
            // lblFull
            // 
            this.lblFull.AutoSize = true;
            this.lblFull.Location = new System.Drawing.Point(34, 123);
            this.lblFull.Name = "lblFull";
            this.lblFull.Size = new System.Drawing.Size(105, 13);
            this.lblFull.TabIndex = 5;
            this.lblFull.Tag = id_scaling;
            this.lblFull.Text = "Input for 20 mA Output";
            this.lblFull.Click += new System.EventHandler(this.Section_Click);
            // 
            // numFull
            // 
            this.numFull.Location = new System.Drawing.Point(190, 120);
            this.numFull.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.numFull.Minimum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
            this.numFull.Name = "numFull";
            this.numFull.Size = new System.Drawing.Size(100, 20);
            this.numFull.TabIndex = 6;
            this.numFull.ValueChanged += new System.EventHandler(this.Gen_ValueChanged);
            // 
            // OutputUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblZero);
            this.Controls.Add(this.numZero);
            this.Controls.Add(this.lblFull);
            this.Controls.Add(this.numFull);
            this.Name = "OutputUC";
            this.Size = new System.Drawing.Size(476, 160);
            ((System.ComponentModel.ISupportInitialize)(this.numZero)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFull)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
