/*
 * Edits the LAN side of an XPortDataClass. LoadUIFromDataClass fills the controls, and
 * SaveUIToDataClass writes them back and marks the unit as master. The static-address boxes are
 * enabled only when the static option is chosen, and each address box checks itself in Validating.
 * Next validates only the enabled boxes and raises NextClicked only when all of them pass; Cancel
 * raises CancelClicked without any checks. Because the events are static, every instance raises
 * them to the same subscribers.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using WorkBench.DataClasses;

namespace WorkBench.UserControls.Configurator.RemoteIO.ConfigureLink
{
    /// <summary>
    /// The LAN link's first page: the control room unit's network settings (DHCP or a static
    /// address, mask and gateway) and the address of the field unit it will reach as Modbus TCP
    /// master. Next is refused while an address box in use holds no dotted IPv4 address. The
    /// events are static: ConfigureLinkUC subscribes to the type.
    /// </summary>
    public class CloudLANSettings : UserControl
    {
        public static event EventHandler NextClicked;
        public static event EventHandler CancelClicked;

        public Panel pnlTitle;
        private RadioButton radDHCP;
        private RadioButton radStatic;
        private Label lblIP;
        private TextBox txtIP;
        private Label lblMask;
        private TextBox txtMask;
        private Label lblGateway;
        private TextBox txtGateway;
        private Label lblSlaveIP;
        private TextBox txtSlaveIP;
        private Button btnNext;
        private Button btnCancel;
        private ErrorProvider errorProvider;
        private IContainer components;

        public CloudLANSettings()
        {
            InitializeComponent();
        }

        public void LoadUIFromDataClass(XPortDataClass xportData)
        {
            radStatic.Checked = xportData.ipAssignmentType == IPAssignmentType.STATIC;
            radDHCP.Checked = !radStatic.Checked;
            txtIP.Text = xportData.ipAdd;
            txtMask.Text = xportData.subnetmask;
            txtGateway.Text = xportData.defaultGateway;
            txtSlaveIP.Text = xportData.slaveIP;
            // Error icons from an earlier visit are cleared; the new values are checked only on a
            // focus change or on Next.
            errorProvider.Clear();
        }

        /// <summary>
        /// The control room unit becomes the Modbus TCP master of the field unit at the address
        /// given.
        /// </summary>
        public void SaveUIToDataClass(ref XPortDataClass xportData)
        {
            xportData.ipAssignmentType = radStatic.Checked ? IPAssignmentType.STATIC : IPAssignmentType.DYNAMIC;
            if (radStatic.Checked)
            {
                xportData.ipAdd = txtIP.Text.Trim();
                xportData.subnetmask = txtMask.Text.Trim();
                xportData.defaultGateway = txtGateway.Text.Trim();
            }
            else
                xportData.ipAdd = "0.0.0.0";
            xportData.slaveIP = txtSlaveIP.Text.Trim();
            xportData.isMaster = true;
        }

        private static bool IsIPv4(string text)
        {
            string[] parts = text.Trim().Split('.');
            if (parts.Length != 4)
                return false;
            foreach (string part in parts)
            {
                byte b;
                if (!byte.TryParse(part, out b))
                    return false;
            }
            return true;
        }

        private void txtAddress_Validating(object sender, CancelEventArgs e)
        {
            TextBox txt = (TextBox)sender;
            // Because AutoValidate is EnableAllowFocusChange, a failed check flags the box but
            // still lets focus leave it.
            e.Cancel = !IsIPv4(txt.Text);
            errorProvider.SetError(txt, e.Cancel ? "Enter an address such as 192.168.0.10" : "");
        }

        private void radStatic_CheckedChanged(object sender, EventArgs e)
        {
            // ValidateChildren in btnNext_Click skips disabled boxes, so DHCP needs no valid
            // static addresses.
            txtIP.Enabled = txtMask.Enabled = txtGateway.Enabled = radStatic.Checked;
            if (!radStatic.Checked)
            {
                // Their errors are cleared as well, since no check runs on them while they are
                // disabled.
                errorProvider.SetError(txtIP, "");
                errorProvider.SetError(txtMask, "");
                errorProvider.SetError(txtGateway, "");
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // Clicking Next does not trigger validation by itself, so every enabled box is checked
            // here, including boxes never focused; any failure keeps the user on this page.
            if (!ValidateChildren(ValidationConstraints.Enabled))
                return;
            if (NextClicked != null)
                NextClicked(this, EventArgs.Empty);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (CancelClicked != null)
                CancelClicked(this, EventArgs.Empty);
        }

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
            this.components = new System.ComponentModel.Container();
            this.pnlTitle = new System.Windows.Forms.Panel();
            this.radDHCP = new System.Windows.Forms.RadioButton();
            this.radStatic = new System.Windows.Forms.RadioButton();
            this.lblIP = new System.Windows.Forms.Label();
            this.txtIP = new System.Windows.Forms.TextBox();
            this.lblMask = new System.Windows.Forms.Label();
            this.txtMask = new System.Windows.Forms.TextBox();
            this.lblGateway = new System.Windows.Forms.Label();
            this.txtGateway = new System.Windows.Forms.TextBox();
            this.lblSlaveIP = new System.Windows.Forms.Label();
            this.txtSlaveIP = new System.Windows.Forms.TextBox();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlTitle
            // 
            this.pnlTitle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pnlTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Size = new System.Drawing.Size(534, 66);
            this.pnlTitle.TabIndex = 0;
            // 
            // radDHCP
            // 
            this.radDHCP.Checked = true;
            this.radDHCP.Location = new System.Drawing.Point(40, 80);
            this.radDHCP.Name = "radDHCP";
            this.radDHCP.Size = new System.Drawing.Size(300, 20);
            this.radDHCP.TabIndex = 1;
            this.radDHCP.TabStop = true;
            this.radDHCP.Text = "Control Room unit: obtain an address by DHCP";
            this.radDHCP.UseVisualStyleBackColor = true;
            // 
            // radStatic
            // 
            this.radStatic.Location = new System.Drawing.Point(40, 102);
            this.radStatic.Name = "radStatic";
            this.radStatic.Size = new System.Drawing.Size(300, 20);
            this.radStatic.TabIndex = 2;
            this.radStatic.Text = "Control Room unit: use this static address";
            this.radStatic.UseVisualStyleBackColor = true;
            this.radStatic.CheckedChanged += new System.EventHandler(this.radStatic_CheckedChanged);
            // 
            // lblIP
            // 
            this.lblIP.Location = new System.Drawing.Point(60, 131);
            this.lblIP.Name = "lblIP";
            this.lblIP.Size = new System.Drawing.Size(120, 16);
            this.lblIP.TabIndex = 3;
            this.lblIP.Text = "IP address:";
            // 
            // txtIP
            // 
            this.txtIP.Enabled = false;
            this.txtIP.Location = new System.Drawing.Point(190, 128);
            this.txtIP.Name = "txtIP";
            this.txtIP.Size = new System.Drawing.Size(130, 20);
            this.txtIP.TabIndex = 4;
            this.txtIP.Validating += new System.ComponentModel.CancelEventHandler(this.txtAddress_Validating);
            // 
            // lblMask
            // 
            this.lblMask.Location = new System.Drawing.Point(60, 157);
            this.lblMask.Name = "lblMask";
            this.lblMask.Size = new System.Drawing.Size(120, 16);
            this.lblMask.TabIndex = 5;
            this.lblMask.Text = "Subnet mask:";
            // 
            // txtMask
            // 
            this.txtMask.Enabled = false;
            this.txtMask.Location = new System.Drawing.Point(190, 154);
            this.txtMask.Name = "txtMask";
            this.txtMask.Size = new System.Drawing.Size(130, 20);
            this.txtMask.TabIndex = 6;
            this.txtMask.Validating += new System.ComponentModel.CancelEventHandler(this.txtAddress_Validating);
            // 
            // lblGateway
            // 
            this.lblGateway.Location = new System.Drawing.Point(60, 183);
            this.lblGateway.Name = "lblGateway";
            this.lblGateway.Size = new System.Drawing.Size(120, 16);
            this.lblGateway.TabIndex = 7;
            this.lblGateway.Text = "Default gateway:";
            // 
            // txtGateway
            // 
            this.txtGateway.Enabled = false;
            this.txtGateway.Location = new System.Drawing.Point(190, 180);
            this.txtGateway.Name = "txtGateway";
            this.txtGateway.Size = new System.Drawing.Size(130, 20);
            this.txtGateway.TabIndex = 8;
            this.txtGateway.Validating += new System.ComponentModel.CancelEventHandler(this.txtAddress_Validating);
            // 
            // lblSlaveIP
            // 
            this.lblSlaveIP.Location = new System.Drawing.Point(40, 224);
            this.lblSlaveIP.Name = "lblSlaveIP";
            this.lblSlaveIP.Size = new System.Drawing.Size(140, 16);
            this.lblSlaveIP.TabIndex = 9;
            this.lblSlaveIP.Text = "Field unit IP address:";
            // 
            // txtSlaveIP
            // 
            this.txtSlaveIP.Location = new System.Drawing.Point(190, 221);
            this.txtSlaveIP.Name = "txtSlaveIP";
            this.txtSlaveIP.Size = new System.Drawing.Size(130, 20);
            this.txtSlaveIP.TabIndex = 10;
            this.txtSlaveIP.Validating += new System.ComponentModel.CancelEventHandler(this.txtAddress_Validating);
            // 
            // btnNext
            // 
            this.btnNext.CausesValidation = false;
            this.btnNext.Location = new System.Drawing.Point(358, 285);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 11;
            this.btnNext.Text = "Next >";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.CausesValidation = false;
            this.btnCancel.Location = new System.Drawing.Point(439, 285);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // CloudLANSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlTitle);
            this.Controls.Add(this.radDHCP);
            this.Controls.Add(this.radStatic);
            this.Controls.Add(this.lblIP);
            this.Controls.Add(this.txtIP);
            this.Controls.Add(this.lblMask);
            this.Controls.Add(this.txtMask);
            this.Controls.Add(this.lblGateway);
            this.Controls.Add(this.txtGateway);
            this.Controls.Add(this.lblSlaveIP);
            this.Controls.Add(this.txtSlaveIP);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnCancel);
            this.Name = "CloudLANSettings";
            this.Size = new System.Drawing.Size(534, 322);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
