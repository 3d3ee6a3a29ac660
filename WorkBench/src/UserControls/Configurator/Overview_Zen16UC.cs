/*
 * Shows a Zen's identity and channel counts, and lets the user rename it. SetupUI fills the
 * identity labels and counts from the device it is given, but fills the name box from
 * Statix.deviceAlt, under isLoading so that filling it writes nothing back. Later typing goes
 * through txtDevName_TextChanged into deviceAlt.devName and then ValueChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WorkBench.DataClasses;

namespace WorkBench.UserControls.Configurator
{
    /// <summary>
    /// Overview tab of a Zen: the device's identity (model, product code, serial, firmware, name)
    /// and the channels its modules give. The name is editable; the edit goes into
    /// Statix.deviceAlt, which Apply writes. The certificate button opens SaveConfigCert for the
    /// device shown.
    /// </summary>
    public class Overview_Zen16UC : BaseTabClassUC
    {
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblModel_Title;
        private System.Windows.Forms.Label lblModel;
        private System.Windows.Forms.Label lblProductCode_Title;
        private System.Windows.Forms.Label lblProductCode;
        private System.Windows.Forms.Label lblSerial_Title;
        private System.Windows.Forms.Label lblSerial;
        private System.Windows.Forms.Label lblFirmware_Title;
        private System.Windows.Forms.Label lblFirmware;
        private System.Windows.Forms.Label lblDevName;
        private System.Windows.Forms.TextBox txtDevName;
        private System.Windows.Forms.Label lblModules_Title;
        private System.Windows.Forms.Label lblModules;
        private System.Windows.Forms.Button btnConfigCert;

        /// <summary>
        /// Tags of the clickable labels, passed to ScrollToDivAndSelect.
        /// </summary>
        private const string id_devName = "device-name";
        private const string id_modules = "modules";

        private System.ComponentModel.IContainer components = null;

        public Overview_Zen16UC()
        {
            InitializeComponent();
        }

        #region Methods

        /// <summary>
        /// Whichever device is passed, the name shown comes from Statix.deviceAlt, so it includes
        /// any pending rename.
        /// </summary>
        public void SetupUI(Device device)
        {
            isLoading = true;

            lblModel.Text = device.modelName;
            lblProductCode.Text = device.productCode;
            lblSerial.Text = device.serial;
            lblFirmware.Text = device.firmware;
            txtDevName.Text = Statix.deviceAlt.devName;
            // One count per line, each the length of that channel list on the given device, so a
            // device without a kind of channel shows 0 for it.
            lblModules.Text =
                device.listIMdata.Count + " Inputs\n" +
                device.listDIdata.Count + " Digital Inputs\n" +
                device.listTotData.Count + " Totalisers\n" +
                device.listAOData.Count + " Analogue Outputs\n" +
                device.listSPdata.Count + " Setpoints\n" +
                device.listRelayData.Count + " Relays";

            // Cleared after filling so the freshly shown values count as unaltered.
            currentUIaltered = false;
            isLoading = false;
        }

        #endregion Methods

        #region UI Events

        private void txtDevName_TextChanged(object sender, EventArgs e)
        {
            if (isLoading) return;

            // Each keystroke stores the whole text, which the designer caps at 29 characters.
            Statix.deviceAlt.devName = txtDevName.Text;
            ValueChanged();
        }

        private void btnConfigCert_Click(object sender, EventArgs e)
        {
            // The dialog is modal, so this tab waits until it closes.
            new SaveConfigCert().ShowDialog();
        }

        private void Section_Click(object sender, EventArgs e)
        {
            // The clicked label's Tag holds one of the section ids above.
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
            this.lblModel_Title = new System.Windows.Forms.Label();
            this.lblModel = new System.Windows.Forms.Label();
            this.lblProductCode_Title = new System.Windows.Forms.Label();
            this.lblProductCode = new System.Windows.Forms.Label();
            this.lblSerial_Title = new System.Windows.Forms.Label();
            this.lblSerial = new System.Windows.Forms.Label();
            this.lblFirmware_Title = new System.Windows.Forms.Label();
            this.lblFirmware = new System.Windows.Forms.Label();
            this.lblDevName = new System.Windows.Forms.Label();
            this.txtDevName = new System.Windows.Forms.TextBox();
            this.lblModules_Title = new System.Windows.Forms.Label();
            this.lblModules = new System.Windows.Forms.Label();
            this.btnConfigCert = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(34, 20);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(80, 20);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Overview";
            // 
            // lblModel_Title
            // 
            this.lblModel_Title.AutoSize = true;
            this.lblModel_Title.Location = new System.Drawing.Point(34, 63);
            this.lblModel_Title.Name = "lblModel_Title";
            this.lblModel_Title.Size = new System.Drawing.Size(36, 13);
            this.lblModel_Title.TabIndex = 1;
            this.lblModel_Title.Text = "Model";
            // 
            // lblModel
            // 
            this.lblModel.AutoSize = true;
            this.lblModel.Location = new System.Drawing.Point(190, 63);
            this.lblModel.Name = "lblModel";
            this.lblModel.Size = new System.Drawing.Size(0, 13);
            this.lblModel.TabIndex = 2;
            // 
            // lblProductCode_Title
            // 
            this.lblProductCode_Title.AutoSize = true;
            this.lblProductCode_Title.Location = new System.Drawing.Point(34, 88);
            this.lblProductCode_Title.Name = "lblProductCode_Title";
            this.lblProductCode_Title.Size = new System.Drawing.Size(72, 13);
            this.lblProductCode_Title.TabIndex = 3;
            this.lblProductCode_Title.Text = "Product Code";
            // 
            // lblProductCode
            // 
            this.lblProductCode.AutoSize = true;
            this.lblProductCode.Location = new System.Drawing.Point(190, 88);
            this.lblProductCode.Name = "lblProductCode";
            this.lblProductCode.Size = new System.Drawing.Size(0, 13);
            this.lblProductCode.TabIndex = 4;
            // 
            // lblSerial_Title
            // 
            this.lblSerial_Title.AutoSize = true;
            this.lblSerial_Title.Location = new System.Drawing.Point(34, 113);
            this.lblSerial_Title.Name = "lblSerial_Title";
            this.lblSerial_Title.Size = new System.Drawing.Size(73, 13);
            this.lblSerial_Title.TabIndex = 5;
            this.lblSerial_Title.Text = "Serial Number";
            // 
            // lblSerial
            // 
            this.lblSerial.AutoSize = true;
            this.lblSerial.Location = new System.Drawing.Point(190, 113);
            this.lblSerial.Name = "lblSerial";
            this.lblSerial.Size = new System.Drawing.Size(0, 13);
            this.lblSerial.TabIndex = 6;
            // 
            // lblFirmware_Title
            // 
            this.lblFirmware_Title.AutoSize = true;
            this.lblFirmware_Title.Location = new System.Drawing.Point(34, 138);
            this.lblFirmware_Title.Name = "lblFirmware_Title";
            this.lblFirmware_Title.Size = new System.Drawing.Size(49, 13);
            this.lblFirmware_Title.TabIndex = 7;
            this.lblFirmware_Title.Text = "Firmware";
            // 
            // lblFirmware
            // 
            this.lblFirmware.AutoSize = true;
            this.lblFirmware.Location = new System.Drawing.Point(190, 138);
            this.lblFirmware.Name = "lblFirmware";
            this.lblFirmware.Size = new System.Drawing.Size(0, 13);
            this.lblFirmware.TabIndex = 8;
            // 
            // lblDevName
            // 
            this.lblDevName.AutoSize = true;
            this.lblDevName.Location = new System.Drawing.Point(34, 166);
            this.lblDevName.Name = "lblDevName";
            this.lblDevName.Size = new System.Drawing.Size(72, 13);
            this.lblDevName.TabIndex = 9;
            this.lblDevName.Tag = id_devName;
            this.lblDevName.Text = "Device Name";
            this.lblDevName.Click += new System.EventHandler(this.Section_Click);
            // 
            // txtDevName
            // 
            this.txtDevName.Location = new System.Drawing.Point(190, 163);
            this.txtDevName.MaxLength = 29;
            this.txtDevName.Name = "txtDevName";
            this.txtDevName.Size = new System.Drawing.Size(192, 20);
            this.txtDevName.TabIndex = 10;
            this.txtDevName.TextChanged += new System.EventHandler(this.txtDevName_TextChanged);
            // 
            // lblModules_Title
            // 
            this.lblModules_Title.AutoSize = true;
            this.lblModules_Title.Location = new System.Drawing.Point(34, 198);
            this.lblModules_Title.Name = "lblModules_Title";
            this.lblModules_Title.Size = new System.Drawing.Size(47, 13);
            this.lblModules_Title.TabIndex = 11;
            this.lblModules_Title.Tag = id_modules;
            this.lblModules_Title.Text = "Modules";
            this.lblModules_Title.Click += new System.EventHandler(this.Section_Click);
            // 
            // lblModules
            // 
            this.lblModules.AutoSize = true;
            this.lblModules.Location = new System.Drawing.Point(190, 198);
            this.lblModules.Name = "lblModules";
            this.lblModules.Size = new System.Drawing.Size(0, 13);
            this.lblModules.TabIndex = 12;
            // 
            // btnConfigCert
            // 
            this.btnConfigCert.Location = new System.Drawing.Point(37, 290);
            this.btnConfigCert.Name = "btnConfigCert";
            this.btnConfigCert.Size = new System.Drawing.Size(160, 23);
            this.btnConfigCert.TabIndex = 13;
            this.btnConfigCert.Text = "Configuration Certificate";
            this.btnConfigCert.Click += new System.EventHandler(this.btnConfigCert_Click);
            // 
            // Overview_Zen16UC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblModel_Title);
            this.Controls.Add(this.lblModel);
            this.Controls.Add(this.lblProductCode_Title);
            this.Controls.Add(this.lblProductCode);
            this.Controls.Add(this.lblSerial_Title);
            this.Controls.Add(this.lblSerial);
            this.Controls.Add(this.lblFirmware_Title);
            this.Controls.Add(this.lblFirmware);
            this.Controls.Add(this.lblDevName);
            this.Controls.Add(this.txtDevName);
            this.Controls.Add(this.lblModules_Title);
            this.Controls.Add(this.lblModules);
            this.Controls.Add(this.btnConfigCert);
            this.Name = "Overview_Zen16UC";
            this.Size = new System.Drawing.Size(476, 330);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
