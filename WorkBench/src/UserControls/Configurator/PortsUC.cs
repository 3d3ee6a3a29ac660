/*
 * Lists up to three serial ports with a one-line summary each and lets the user set each port's
 * station id. ReadAndLoadUI rereads the ports from a connected device and rebuilds the pending
 * port list unless it holds edits. It then fills the labels and spinners from the pending list
 * under isLoading. A spinner change writes that port's station id into Statix.deviceAlt and flags
 * the pending ports as altered. The link raises ConfigureLinkClicked for the owner to handle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WorkBench.DataClasses;

namespace WorkBench.UserControls.Configurator
{
    /// <summary>
    /// Ports tab: the device's three serial ports with their type, mode and settings, and the
    /// Modbus station id each answers to. Station id edits go into Statix.deviceAlt, which Apply
    /// writes. A Remote I/O control unit offers to configure its link from here.
    /// </summary>
    public class PortsUC : BaseTabClassUC
    {
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblStationID_Title;
        private System.Windows.Forms.Label lblPort1;
        private System.Windows.Forms.NumericUpDown numStationID1;
        private System.Windows.Forms.Label lblPort2;
        private System.Windows.Forms.NumericUpDown numStationID2;
        private System.Windows.Forms.Label lblPort3;
        private System.Windows.Forms.NumericUpDown numStationID3;
        private System.Windows.Forms.LinkLabel lnkConfigureLink;

        private const string id_ports = "ports";
        private const string id_stationID = "station-id";

        /// <summary>
        /// Parallel arrays in which index i is port number i + 1; both ReadAndLoadUI and
        /// numStationID_ValueChanged depend on that order.
        /// </summary>
        private Label[] lblPorts;
        private NumericUpDown[] numStationIDs;

        private System.ComponentModel.IContainer components = null;

        public event EventHandler ConfigureLinkClicked;

        public PortsUC()
        {
            InitializeComponent();

            lblPorts = new Label[] { lblPort1, lblPort2, lblPort3 };
            numStationIDs = new NumericUpDown[] { numStationID1, numStationID2, numStationID3 };
        }

        #region Methods

        /// <summary>
        /// Rereads the port setup of a connected device; unless ports were edited the pending copy
        /// then takes the values read. Shows the pending copy.
        /// </summary>
        public bool ReadAndLoadUI()
        {
            // In simulation mode nothing is read, and the pending ports are shown as they stand.
            if (!Statix.isSimMode)
            {
                // A failed read returns false before any control is touched.
                if (!Statix.device.ReadSerialPortConfig_Zen16()) return false;

                // Either flag means unsaved port edits, and replacing the list would discard them,
                // so only an unedited pending list is rebuilt from the device's ports.
                if (!Statix.deviceAlt.genPortDataAltered && !Statix.deviceAlt.xportDataAltered)
                {
                    Statix.deviceAlt.listPorts.Clear();
                    foreach (Port port in Statix.device.listPorts)
                    {
                        Statix.deviceAlt.listPorts.Add(new Port(port));
                    }
                }
            }

            isLoading = true;
            for (int i = 0; i < lblPorts.Length; i++)
            {
                // A port number missing from the pending copy hides its row, so a device with
                // fewer ports shows fewer rows.
                Port port = Statix.deviceAlt.GetPortUsingNum(i + 1);
                lblPorts[i].Visible = numStationIDs[i].Visible = (port != null);
                if (port == null) continue;

                lblPorts[i].Text = "Port " + port.portNum + ":  " + port.GetTypeAsString() + ",  " + port.GetModeAsString() + ",  " +
                    port.GetBaudAsString() + " " + port.GetDataBitsAsString() + " " + port.GetParityAsString();
                // Setting Value raises numStationID_ValueChanged, which isLoading suppresses.
                numStationIDs[i].Value = port.stationID;
            }
            // Visibility follows the device as read, not the pending copy.
            lnkConfigureLink.Visible = (Statix.device.customMacroType == CustomMacro.REMOTEIO_CONTROL);

            currentUIaltered = false;
            isLoading = false;
            return true;
        }

        #endregion Methods

        #region UI Events

        private void numStationID_ValueChanged(object sender, EventArgs e)
        {
            if (isLoading) return;

            // The spinner's position in numStationIDs gives the port number, so the second spinner
            // edits port 2.
            int portNum = Array.IndexOf(numStationIDs, sender) + 1;
            // The spinner range of 0 to 255 fits in a byte, so the cast keeps the value.
            Statix.deviceAlt.GetPortUsingNum(portNum).stationID = (byte)((NumericUpDown)sender).Value;
            // This flag keeps the next ReadAndLoadUI from overwriting the pending ports with a
            // fresh read.
            Statix.deviceAlt.genPortDataAltered = true;

            ValueChanged();
        }

        private void lnkConfigureLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Copying the delegate first means that a handler removed after the null check cannot
            // lead to a call on null.
            EventHandler handle = ConfigureLinkClicked;
            if (handle != null)
            {
                handle.Invoke(this, EventArgs.Empty);
            }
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
            this.lblStationID_Title = new System.Windows.Forms.Label();
            this.lblPort1 = new System.Windows.Forms.Label();
            this.numStationID1 = new System.Windows.Forms.NumericUpDown();
            this.lblPort2 = new System.Windows.Forms.Label();
            this.numStationID2 = new System.Windows.Forms.NumericUpDown();
            this.lblPort3 = new System.Windows.Forms.Label();
            this.numStationID3 = new System.Windows.Forms.NumericUpDown();
            this.lnkConfigureLink = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.numStationID1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numStationID2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numStationID3)).BeginInit();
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
            this.lblTitle.Tag = id_ports;
            this.lblTitle.Text = "Ports";
            this.lblTitle.Click += new System.EventHandler(this.Section_Click);
            // 
            // lblStationID_Title
            // 
            this.lblStationID_Title.AutoSize = true;
            this.lblStationID_Title.Location = new System.Drawing.Point(360, 63);
            this.lblStationID_Title.Name = "lblStationID_Title";
            this.lblStationID_Title.Size = new System.Drawing.Size(54, 13);
            this.lblStationID_Title.TabIndex = 1;
            this.lblStationID_Title.Tag = id_stationID;
            this.lblStationID_Title.Text = "Station ID";
            this.lblStationID_Title.Click += new System.EventHandler(this.Section_Click);
            // 
            // lblPort1
            // 
            this.lblPort1.AutoSize = true;
            this.lblPort1.Location = new System.Drawing.Point(34, 93);
            this.lblPort1.Name = "lblPort1";
            this.lblPort1.Size = new System.Drawing.Size(35, 13);
            this.lblPort1.TabIndex = 2;
            this.lblPort1.Text = "Port 1";
            // 
            // numStationID1
            // 
            this.numStationID1.Location = new System.Drawing.Point(360, 90);
            this.numStationID1.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numStationID1.Name = "numStationID1";
            this.numStationID1.Size = new System.Drawing.Size(60, 20);
            this.numStationID1.TabIndex = 3;
            this.numStationID1.ValueChanged += new System.EventHandler(this.numStationID_ValueChanged);
            // 
            // lblPort2
            // 
            this.lblPort2.AutoSize = true;
            this.lblPort2.Location = new System.Drawing.Point(34, 123);
            this.lblPort2.Name = "lblPort2";
            this.lblPort2.Size = new System.Drawing.Size(35, 13);
            this.lblPort2.TabIndex = 4;
            this.lblPort2.Text = "Port 2";
            // 
            // numStationID2
            // 
            this.numStationID2.Location = new System.Drawing.Point(360, 120);
            this.numStationID2.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numStationID2.Name = "numStationID2";
            this.numStationID2.Size = new System.Drawing.Size(60, 20);
            this.numStationID2.TabIndex = 5;
            this.numStationID2.ValueChanged += new System.EventHandler(this.numStationID_ValueChanged);
            // 
            // lblPort3
            // 
            this.lblPort3.AutoSize = true;
            this.lblPort3.Location = new System.Drawing.Point(34, 153);
            this.lblPort3.Name = "lblPort3";
            this.lblPort3.Size = new System.Drawing.Size(35, 13);
            this.lblPort3.TabIndex = 6;
            this.lblPort3.Text = "Port 3";
            // 
            // numStationID3
            // 
            this.numStationID3.Location = new System.Drawing.Point(360, 150);
            this.numStationID3.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numStationID3.Name = "numStationID3";
            this.numStationID3.Size = new System.Drawing.Size(60, 20);
            this.numStationID3.TabIndex = 7;
            this.numStationID3.ValueChanged += new System.EventHandler(this.numStationID_ValueChanged);
            // 
            // lnkConfigureLink
            // 
            this.lnkConfigureLink.AutoSize = true;
            this.lnkConfigureLink.Location = new System.Drawing.Point(34, 190);
            this.lnkConfigureLink.Name = "lnkConfigureLink";
            this.lnkConfigureLink.Size = new System.Drawing.Size(133, 13);
            this.lnkConfigureLink.TabIndex = 8;
            this.lnkConfigureLink.TabStop = true;
            this.lnkConfigureLink.Text = "Configure Remote I/O Link";
            this.lnkConfigureLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkConfigureLink_LinkClicked);
            // 
            // PortsUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblStationID_Title);
            this.Controls.Add(this.lblPort1);
            this.Controls.Add(this.numStationID1);
            this.Controls.Add(this.lblPort2);
            this.Controls.Add(this.numStationID2);
            this.Controls.Add(this.lblPort3);
            this.Controls.Add(this.numStationID3);
            this.Controls.Add(this.lnkConfigureLink);
            this.Name = "PortsUC";
            this.Size = new System.Drawing.Size(476, 220);
            ((System.ComponentModel.ISupportInitialize)(this.numStationID1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numStationID2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numStationID3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
