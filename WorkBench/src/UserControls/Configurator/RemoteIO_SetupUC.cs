/*
 * Keeps two copies of the Remote I/O settings: Statix.device.remIOData holds what was read from
 * the unit, and Statix.deviceAlt.remIOData holds the pending edits. LoadRemoteIOData reads the
 * device once, copies the result into the pending copy, and fills the controls with isLoading set.
 * Gen_ValueChanged then writes all three controls back into the pending copy, marks the plugin
 * altered and refreshes the help sections. The link status label always reflects the device copy.
 * ConfigureLink and the Remove Link button pause polling around their work with ConfigureLinkUC
 * and resume it afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Define.UICommon;
using WorkBench.DataClasses;
using WorkBench.UI.Configurator;
using WorkBench.UserControls.Configurator.RemoteIO.ConfigureLink;

namespace WorkBench.UserControls.Configurator
{
    /// <summary>
    /// Remote I/O setup sub-tab of a control unit: the link type to the field unit, the
    /// application and the field unit's station id (edits go into Statix.deviceAlt, which Apply
    /// writes), the live link status, and the ConfigureLinkUC wizard that sets up or removes the
    /// link on the units themselves.
    /// </summary>
    public class RemoteIO_SetupUC : BaseTabClassUC
    {
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblLinkType;
        private System.Windows.Forms.ComboBox cmbLinkType;
        private System.Windows.Forms.Label lblApplication;
        private System.Windows.Forms.NumericUpDown numApplication;
        private System.Windows.Forms.Label lblRemoteStationID;
        private System.Windows.Forms.NumericUpDown numRemoteStationID;
        private System.Windows.Forms.Label lblLinkStatus_Title;
        private System.Windows.Forms.Label lblLinkStatus;
        private System.Windows.Forms.Button btnConfigureLink;
        private System.Windows.Forms.Button btnRemoveLink;

        /// <summary>
        /// Help section ids; the labels carry the first three in Tag for Section_Click, and
        /// CustomiseHTML shows or hides the last two.
        /// </summary>
        private const string id_linkType = "link-type";
        private const string id_application = "application";
        private const string id_stationID = "remote-station-id";
        private const string id_wired = "link-wired";
        private const string id_lan = "link-lan";

        private ComboBoxMapper<RemIO_LinkType> mapLinkType;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Raised when the control unit could not be reached again after the link wizard.
        /// </summary>
        public event EventHandler Disconnect;

        public RemoteIO_SetupUC()
        {
            InitializeComponent();

            // The combo box index order follows these AddItem calls.
            mapLinkType = new ComboBoxMapper<RemIO_LinkType>(cmbLinkType);
            mapLinkType.AddItem("None", RemIO_LinkType.NULL);
            mapLinkType.AddItem("Wired (RS485)", RemIO_LinkType.RS485);
            mapLinkType.AddItem("Cloud LAN", RemIO_LinkType.CLOUD_LAN);
            mapLinkType.AddItem("Wireless LAN", RemIO_LinkType.WIRELESS_LAN);
            mapLinkType.AddItemsToCombobox();
        }

        #region Methods

        /// <summary>
        /// Reads the Remote I/O settings once per connection (the pending copy then takes them)
        /// and shows the pending copy.
        /// </summary>
        public bool LoadRemoteIOData()
        {
            RemIOData remIOData = Statix.device.remIOData;
            if (!remIOData.hasBeenRead)
            {
                // In simulation mode the flag is set without a read; a failed real read returns
                // false before the pending copy or the controls are touched.
                if (Statix.isSimMode) remIOData.hasBeenRead = true;
                else if (!remIOData.ReadAllData()) return false;

                // Copying only on the first read means pending edits survive later calls while
                // hasBeenRead stays true.
                DataClassHelper.CopyConfigData_RemIO(remIOData, ref Statix.deviceAlt.remIOData);
            }

            // Stops Gen_ValueChanged from writing the loaded values back and flagging the plugin
            // as altered.
            isLoading = true;
            RemIOData altData = Statix.deviceAlt.remIOData;
            mapLinkType.Select_NullIfNotFound(altData.linkType);
            // NumericUpDown throws if the value is outside its range; the designer allows 0 to
            // 65535 here and 0 to 255 for the station id.
            numApplication.Value = altData.application;
            numRemoteStationID.Value = altData.remoteStationID.value;
            UpdateLinkStatus();

            currentUIaltered = false;
            isLoading = false;
            return true;
        }

        public void UpdateLinkStatus()
        {
            // Any nonzero status counts as connected.
            lblLinkStatus.Text = (Statix.device.remIOData.linkStatus != 0) ? "Connected" : "Not connected";
            Define.Utilities.Helper.InvalidateAndRefreshControl(lblLinkStatus);
        }

        public void CustomiseHTML()
        {
            RemIO_LinkType linkType = Statix.deviceAlt.remIOData.linkType;
            // Example: RS485 shows only the wired section, either LAN type shows only the LAN
            // section, and None hides both.
            ToggleDivVis(id_wired, linkType == RemIO_LinkType.RS485);
            ToggleDivVis(id_lan, linkType == RemIO_LinkType.CLOUD_LAN || linkType == RemIO_LinkType.WIRELESS_LAN);

            selDiv = "";
        }

        /// <summary>
        /// Runs the link wizard for the chosen link type with polling paused. The wizard moves
        /// the cable between the units; if the control unit is not back at the end, Disconnect is
        /// raised.
        /// </summary>
        public void ConfigureLink()
        {
            RemIO_LinkType linkType = Statix.deviceAlt.remIOData.linkType;
            // Returns before PauseComms, so polling is left running when no link type is chosen.
            if (linkType == RemIO_LinkType.NULL)
            {
                MyMessageBox.Show("Please select a link type first", MyMessageBox.Icons.INFORMATION);
                return;
            }

            PauseComms();

            ConfigureLinkUC configureLinkUC = new ConfigureLinkUC();
            configureLinkUC.linkType = linkType;
            configureLinkUC.SetupTitleImages();
            if (linkType == RemIO_LinkType.RS485)
            {
                configureLinkUC.LoadWired(Statix.device);
            }
            else
            {
                configureLinkUC.LoadLAN();
            }
            FormContainer form = new FormContainer(configureLinkUC, false);
            form.ShowDialog();
            form.Dispose();

            ResumeComms();

            // Disconnect is raised only after polling has resumed.
            if (configureLinkUC.badControlReconnection)
            {
                // Copying the delegate to a local first keeps a handler removed between the check
                // and the call from causing a null invoke.
                EventHandler handle = Disconnect;
                if (handle != null)
                {
                    handle.Invoke(this, EventArgs.Empty);
                }
            }
        }

        #endregion Methods

        #region UI Events

        private void Gen_ValueChanged(object sender, EventArgs e)
        {
            if (isLoading) return;

            RemIOData altData = Statix.deviceAlt.remIOData;
            // When the mapper reports no selection, the pending link type keeps its previous
            // value.
            if (!mapLinkType.SelectedItemIsNull) altData.linkType = mapLinkType.selectedItem;
            altData.application = (int)numApplication.Value;
            // The byte cast holds because the control's maximum is 255.
            altData.remoteStationID.value = (byte)numRemoteStationID.Value;
            // Any edit, even one back to the original value, marks the plugin altered.
            Statix.deviceAlt.pluginAltered = true;

            CustomiseHTML();
            ValueChanged();
        }

        private void btnConfigureLink_Click(object sender, EventArgs e)
        {
            ConfigureLink();
        }

        /// <summary>
        /// Restores the units' ports from the link the device has now, and leaves the link type
        /// None to be applied.
        /// </summary>
        private void btnRemoveLink_Click(object sender, EventArgs e)
        {
            PauseComms();
            // The wizard control is never shown here; it is created only to run the undo and is
            // disposed straight after.
            using (ConfigureLinkUC configureLinkUC = new ConfigureLinkUC())
                configureLinkUC.UndoRemoteIOConfig();
            ResumeComms();

            // If the selection actually changes, SelectedIndexChanged runs Gen_ValueChanged with
            // isLoading false, which stores NULL in the pending copy and marks it altered.
            mapLinkType.Select(RemIO_LinkType.NULL);
        }

        private void Section_Click(object sender, EventArgs e)
        {
            // The sender's Tag must hold one of the section id strings set in InitializeComponent.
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
            this.lblLinkType = new System.Windows.Forms.Label();
            this.cmbLinkType = new System.Windows.Forms.ComboBox();
            this.lblApplication = new System.Windows.Forms.Label();
            this.numApplication = new System.Windows.Forms.NumericUpDown();
            this.lblRemoteStationID = new System.Windows.Forms.Label();
            this.numRemoteStationID = new System.Windows.Forms.NumericUpDown();
            this.lblLinkStatus_Title = new System.Windows.Forms.Label();
            this.lblLinkStatus = new System.Windows.Forms.Label();
            this.btnConfigureLink = new System.Windows.Forms.Button();
            this.btnRemoveLink = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numApplication)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRemoteStationID)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(34, 50);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(130, 20);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Remote I/O Setup";
            // 
            // lblLinkType
            // 
            this.lblLinkType.AutoSize = true;
            this.lblLinkType.Location = new System.Drawing.Point(34, 93);
            this.lblLinkType.Name = "lblLinkType";
            this.lblLinkType.Size = new System.Drawing.Size(54, 13);
            this.lblLinkType.TabIndex = 1;
            this.lblLinkType.Tag = id_linkType;
            this.lblLinkType.Text = "Link Type";
            this.lblLinkType.Click += new System.EventHandler(this.Section_Click);
            // 
            // cmbLinkType
            // 
            this.cmbLinkType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLinkType.FormattingEnabled = true;
            this.cmbLinkType.Location = new System.Drawing.Point(190, 90);
            this.cmbLinkType.Name = "cmbLinkType";
            this.cmbLinkType.Size = new System.Drawing.Size(192, 21);
            this.cmbLinkType.TabIndex = 2;
            this.cmbLinkType.SelectedIndexChanged += new System.EventHandler(this.Gen_ValueChanged);
            // 
            // lblApplication
            // 
            this.lblApplication.AutoSize = true;
            this.lblApplication.Location = new System.Drawing.Point(34, 123);
            this.lblApplication.Name = "lblApplication";
            this.lblApplication.Size = new System.Drawing.Size(59, 13);
            this.lblApplication.TabIndex = 3;
            this.lblApplication.Tag = id_application;
            this.lblApplication.Text = "Application";
            this.lblApplication.Click += new System.EventHandler(this.Section_Click);
            // 
            // numApplication
            // 
            this.numApplication.Location = new System.Drawing.Point(190, 120);
            this.numApplication.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numApplication.Name = "numApplication";
            this.numApplication.Size = new System.Drawing.Size(80, 20);
            this.numApplication.TabIndex = 4;
            this.numApplication.ValueChanged += new System.EventHandler(this.Gen_ValueChanged);
            // 
            // lblRemoteStationID
            // 
            this.lblRemoteStationID.AutoSize = true;
            this.lblRemoteStationID.Location = new System.Drawing.Point(34, 153);
            this.lblRemoteStationID.Name = "lblRemoteStationID";
            this.lblRemoteStationID.Size = new System.Drawing.Size(120, 13);
            this.lblRemoteStationID.TabIndex = 5;
            this.lblRemoteStationID.Tag = id_stationID;
            this.lblRemoteStationID.Text = "Field Unit Station ID";
            this.lblRemoteStationID.Click += new System.EventHandler(this.Section_Click);
            // 
            // numRemoteStationID
            // 
            this.numRemoteStationID.Location = new System.Drawing.Point(190, 150);
            this.numRemoteStationID.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numRemoteStationID.Name = "numRemoteStationID";
            this.numRemoteStationID.Size = new System.Drawing.Size(80, 20);
            this.numRemoteStationID.TabIndex = 6;
            this.numRemoteStationID.ValueChanged += new System.EventHandler(this.Gen_ValueChanged);
            // 
            // lblLinkStatus_Title
            // 
            this.lblLinkStatus_Title.AutoSize = true;
            this.lblLinkStatus_Title.Location = new System.Drawing.Point(34, 183);
            this.lblLinkStatus_Title.Name = "lblLinkStatus_Title";
            this.lblLinkStatus_Title.Size = new System.Drawing.Size(60, 13);
            this.lblLinkStatus_Title.TabIndex = 7;
            this.lblLinkStatus_Title.Text = "Link Status";
            // 
            // lblLinkStatus
            // 
            this.lblLinkStatus.AutoSize = true;
            this.lblLinkStatus.Location = new System.Drawing.Point(190, 183);
            this.lblLinkStatus.Name = "lblLinkStatus";
            this.lblLinkStatus.Size = new System.Drawing.Size(0, 13);
            this.lblLinkStatus.TabIndex = 8;
            // 
            // btnConfigureLink
            // 
            this.btnConfigureLink.Location = new System.Drawing.Point(37, 215);
            this.btnConfigureLink.Name = "btnConfigureLink";
            this.btnConfigureLink.Size = new System.Drawing.Size(110, 25);
            this.btnConfigureLink.TabIndex = 9;
            this.btnConfigureLink.Text = "Configure Link";
            this.btnConfigureLink.Click += new System.EventHandler(this.btnConfigureLink_Click);
            // 
            // btnRemoveLink
            // 
            this.btnRemoveLink.Location = new System.Drawing.Point(157, 215);
            this.btnRemoveLink.Name = "btnRemoveLink";
            this.btnRemoveLink.Size = new System.Drawing.Size(110, 25);
            this.btnRemoveLink.TabIndex = 10;
            this.btnRemoveLink.Text = "Remove Link";
            this.btnRemoveLink.Click += new System.EventHandler(this.btnRemoveLink_Click);
            // 
            // RemoteIO_SetupUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblLinkType);
            this.Controls.Add(this.cmbLinkType);
            this.Controls.Add(this.lblApplication);
            this.Controls.Add(this.numApplication);
            this.Controls.Add(this.lblRemoteStationID);
            this.Controls.Add(this.numRemoteStationID);
            this.Controls.Add(this.lblLinkStatus_Title);
            this.Controls.Add(this.lblLinkStatus);
            this.Controls.Add(this.btnConfigureLink);
            this.Controls.Add(this.btnRemoveLink);
            this.Name = "RemoteIO_SetupUC";
            this.Size = new System.Drawing.Size(476, 260);
            ((System.ComponentModel.ISupportInitialize)(this.numApplication)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRemoteStationID)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
