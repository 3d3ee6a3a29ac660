/*
 * Shows a device's port 2 settings as list positions and packs the chosen positions back into one
 * settings byte. Each combo's index is the stored value itself: data bits 0 for eight and 1 for
 * seven, parity and transmit delay their list positions, baud the enum value. Both buttons raise
 * static events; a handler pulls the byte with GetSettFromUI.
 */
using System;
using System.Windows.Forms;

using WorkBench.DataClasses;

namespace WorkBench.UserControls.Configurator.RemoteIO.ConfigureLink
{
    /// <summary>
    /// The wired link's first page: the RS485 settings (baud, data bits, parity, transmit delay)
    /// that port 2 of both units gets, as the settings byte Port.WritePortSettings takes. The
    /// events are static: ConfigureLinkUC subscribes to the type.
    /// </summary>
    public class ModbusSetup : UserControl
    {
        public static event EventHandler NextClicked;
        public static event EventHandler CancelClicked;

        private Label lblTitle;
        private Label lblBaud;
        private ComboBox cmbBaud;
        private Label lblDataBits;
        private ComboBox cmbDataBits;
        private Label lblParity;
        private ComboBox cmbParity;
        private Label lblTxDelay;
        private ComboBox cmbTxDelay;
        private Button btnNext;
        private Button btnCancel;

        public ModbusSetup()
        {
            InitializeComponent();
            // The list keeps the enum's order with each name's first character dropped, so index
            // and enum value agree only while the members run 0, 1, 2 in order.
            foreach (Port.Baud baud in Enum.GetValues(typeof(Port.Baud)))
                cmbBaud.Items.Add(baud.ToString().Substring(1));
        }

        /// <summary>
        /// Shows the settings port 2 of the device has; a device whose ports have not been read
        /// shows the defaults of a new port.
        /// </summary>
        public void LoadUI(Device configData)
        {
            // A missing port 2 falls back to new Port(2), so the page still fills.
            Port port = configData.GetPortUsingNum(2) ?? new Port(2);
            cmbBaud.SelectedIndex = (int)port.baud;
            cmbDataBits.SelectedIndex = port.sevenDataBits ? 1 : 0;
            // Parity outside the three entries shows None; baud and txDelay must already lie
            // within their lists.
            cmbParity.SelectedIndex = port.parity < cmbParity.Items.Count ? port.parity : 0;
            cmbTxDelay.SelectedIndex = port.txDelay;
        }

        public void GetSettFromUI(ref byte portSett)
        {
            // Built fresh, so any field GetSettingsByte reads that the page doesn't set keeps its
            // Port(2) value.
            Port port = new Port(2);
            port.baud = (Port.Baud)cmbBaud.SelectedIndex;
            port.sevenDataBits = cmbDataBits.SelectedIndex == 1;
            port.parity = cmbParity.SelectedIndex;
            port.txDelay = cmbTxDelay.SelectedIndex;
            portSett = port.GetSettingsByte();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            if (NextClicked != null)
                NextClicked(this, EventArgs.Empty);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (CancelClicked != null)
                CancelClicked(this, EventArgs.Empty);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblBaud = new System.Windows.Forms.Label();
            this.cmbBaud = new System.Windows.Forms.ComboBox();
            this.lblDataBits = new System.Windows.Forms.Label();
            this.cmbDataBits = new System.Windows.Forms.ComboBox();
            this.lblParity = new System.Windows.Forms.Label();
            this.cmbParity = new System.Windows.Forms.ComboBox();
            this.lblTxDelay = new System.Windows.Forms.Label();
            this.cmbTxDelay = new System.Windows.Forms.ComboBox();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(20, 20);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(494, 26);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Wired Link: RS485 Settings of Port 2";
            // 
            // lblBaud
            // 
            this.lblBaud.Location = new System.Drawing.Point(40, 100);
            this.lblBaud.Name = "lblBaud";
            this.lblBaud.Size = new System.Drawing.Size(120, 16);
            this.lblBaud.TabIndex = 1;
            this.lblBaud.Text = "Baud rate:";
            // 
            // cmbBaud
            // 
            this.cmbBaud.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBaud.Location = new System.Drawing.Point(170, 97);
            this.cmbBaud.Name = "cmbBaud";
            this.cmbBaud.Size = new System.Drawing.Size(120, 21);
            this.cmbBaud.TabIndex = 2;
            // 
            // lblDataBits
            // 
            this.lblDataBits.Location = new System.Drawing.Point(40, 135);
            this.lblDataBits.Name = "lblDataBits";
            this.lblDataBits.Size = new System.Drawing.Size(120, 16);
            this.lblDataBits.TabIndex = 3;
            this.lblDataBits.Text = "Data bits:";
            // 
            // cmbDataBits
            // 
            this.cmbDataBits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDataBits.Items.AddRange(new object[] {
            "8",
            "7"});
            this.cmbDataBits.Location = new System.Drawing.Point(170, 132);
            this.cmbDataBits.Name = "cmbDataBits";
            this.cmbDataBits.Size = new System.Drawing.Size(120, 21);
            this.cmbDataBits.TabIndex = 4;
            // 
            // lblParity
            // 
            this.lblParity.Location = new System.Drawing.Point(40, 170);
            this.lblParity.Name = "lblParity";
            this.lblParity.Size = new System.Drawing.Size(120, 16);
            this.lblParity.TabIndex = 5;
            this.lblParity.Text = "Parity:";
            // 
            // cmbParity
            // 
            this.cmbParity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbParity.Items.AddRange(new object[] {
            "None",
            "Odd",
            "Even"});
            this.cmbParity.Location = new System.Drawing.Point(170, 167);
            this.cmbParity.Name = "cmbParity";
            this.cmbParity.Size = new System.Drawing.Size(120, 21);
            this.cmbParity.TabIndex = 6;
            // 
            // lblTxDelay
            // 
            this.lblTxDelay.Location = new System.Drawing.Point(40, 205);
            this.lblTxDelay.Name = "lblTxDelay";
            this.lblTxDelay.Size = new System.Drawing.Size(120, 16);
            this.lblTxDelay.TabIndex = 7;
            this.lblTxDelay.Text = "Transmit delay:";
            // 
            // cmbTxDelay
            // 
            this.cmbTxDelay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTxDelay.Items.AddRange(new object[] {
            "0 ms",
            "10 ms",
            "50 ms",
            "100 ms"});
            this.cmbTxDelay.Location = new System.Drawing.Point(170, 202);
            this.cmbTxDelay.Name = "cmbTxDelay";
            this.cmbTxDelay.Size = new System.Drawing.Size(120, 21);
            this.cmbTxDelay.TabIndex = 8;
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(358, 285);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 9;
            this.btnNext.Text = "Next >";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(439, 285);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ModbusSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblBaud);
            this.Controls.Add(this.cmbBaud);
            this.Controls.Add(this.lblDataBits);
            this.Controls.Add(this.cmbDataBits);
            this.Controls.Add(this.lblParity);
            this.Controls.Add(this.cmbParity);
            this.Controls.Add(this.lblTxDelay);
            this.Controls.Add(this.cmbTxDelay);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnCancel);
            this.Name = "ModbusSetup";
            this.Size = new System.Drawing.Size(534, 322);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
