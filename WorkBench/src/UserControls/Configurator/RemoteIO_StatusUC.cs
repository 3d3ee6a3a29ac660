/*
 * Two methods drive this tab: CustomiseHTML shows or hides the module block by the device's
 * rioType, and UpdateStatus fills four columns from one RemIOData, taking the _RIO arrays or the
 * _16 arrays by the same test. Each array becomes a numbered ON/OFF list through GetStatesText.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WorkBench.DataClasses;

namespace WorkBench.UserControls.Configurator
{
    /// <summary>
    /// Remote I/O status sub-tab: the live states of the digital inputs and relays of the control
    /// unit and of the field unit, as polled by MainUC. A unit with a Remote I/O module shows its
    /// 16 inputs and relays, otherwise the onboard ones.
    /// </summary>
    public class RemoteIO_StatusUC : BaseTabClassUC
    {
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblLocalDI_Title;
        private System.Windows.Forms.Label lblLocalDI;
        private System.Windows.Forms.Label lblLocalRelays_Title;
        private System.Windows.Forms.Label lblLocalRelays;
        private System.Windows.Forms.Label lblRemoteDI_Title;
        private System.Windows.Forms.Label lblRemoteDI;
        private System.Windows.Forms.Label lblRemoteRelays_Title;
        private System.Windows.Forms.Label lblRemoteRelays;

        /// <summary>
        /// The block id CustomiseHTML hands to the base class's ToggleDivVis.
        /// </summary>
        private const string id_rio = "remote-io-module";

        private System.ComponentModel.IContainer components = null;

        public RemoteIO_StatusUC()
        {
            InitializeComponent();
        }

        #region Methods

        public void CustomiseHTML()
        {
            ToggleDivVis(id_rio, Statix.device.rioType != RIOtype.NONE);

            selDiv = "";
        }

        public void UpdateStatus(RemIOData remIOData)
        {
            // Read on each update, so a change of device type switches arrays at the next poll;
            // all four columns follow this one choice.
            bool isRIO = Statix.device.rioType != RIOtype.NONE;

            lblLocalDI.Text = GetStatesText(isRIO ? remIOData.arrbool_LocalDI_RIO : remIOData.arrbool_LocalDI_16);
            lblLocalRelays.Text = GetStatesText(isRIO ? remIOData.arrbool_LocalRelay_RIO : remIOData.arrbool_LocalRelay_16);
            lblRemoteDI.Text = GetStatesText(isRIO ? remIOData.arrbool_RemoteDI_RIO : remIOData.arrbool_RemoteDI_16);
            lblRemoteRelays.Text = GetStatesText(isRIO ? remIOData.arrbool_RemoteRelay_RIO : remIOData.arrbool_RemoteRelay_16);
        }

        /// <summary>
        /// One line per channel, e.g. "1: ON".
        /// </summary>
        private string GetStatesText(bool[] states)
        {
            // For {true, false} the text is 1: ON, newline, 2: OFF, newline; an empty array gives
            // an empty string, which blanks the label. Each array must be non-null, as its Length
            // is read.
            string text = "";
            for (int i = 0; i < states.Length; i++)
            {
                // Channels are numbered from 1 while the index starts at 0.
                text += (i + 1) + ": " + (states[i] ? "ON" : "OFF") + "\n";
            }
            return text;
        }

        #endregion Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never creates components, so it stays null and only base.Dispose
            // does work here.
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
            this.lblLocalDI_Title = new System.Windows.Forms.Label();
            this.lblLocalDI = new System.Windows.Forms.Label();
            this.lblLocalRelays_Title = new System.Windows.Forms.Label();
            this.lblLocalRelays = new System.Windows.Forms.Label();
            this.lblRemoteDI_Title = new System.Windows.Forms.Label();
            this.lblRemoteDI = new System.Windows.Forms.Label();
            this.lblRemoteRelays_Title = new System.Windows.Forms.Label();
            this.lblRemoteRelays = new System.Windows.Forms.Label();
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
            this.lblTitle.Text = "Remote I/O Status";
            // 
            // lblLocalDI_Title
            // 
            this.lblLocalDI_Title.AutoSize = true;
            this.lblLocalDI_Title.Location = new System.Drawing.Point(34, 90);
            this.lblLocalDI_Title.Name = "lblLocalDI_Title";
            this.lblLocalDI_Title.Size = new System.Drawing.Size(100, 13);
            this.lblLocalDI_Title.TabIndex = 1;
            this.lblLocalDI_Title.Text = "Control Digital Inputs";
            // 
            // lblLocalDI
            // 
            this.lblLocalDI.AutoSize = true;
            this.lblLocalDI.Location = new System.Drawing.Point(34, 110);
            this.lblLocalDI.Name = "lblLocalDI";
            this.lblLocalDI.Size = new System.Drawing.Size(0, 13);
            this.lblLocalDI.TabIndex = 2;
            // 
            // lblLocalRelays_Title
            // 
            this.lblLocalRelays_Title.AutoSize = true;
            this.lblLocalRelays_Title.Location = new System.Drawing.Point(144, 90);
            this.lblLocalRelays_Title.Name = "lblLocalRelays_Title";
            this.lblLocalRelays_Title.Size = new System.Drawing.Size(76, 13);
            this.lblLocalRelays_Title.TabIndex = 3;
            this.lblLocalRelays_Title.Text = "Control Relays";
            // 
            // lblLocalRelays
            // 
            this.lblLocalRelays.AutoSize = true;
            this.lblLocalRelays.Location = new System.Drawing.Point(144, 110);
            this.lblLocalRelays.Name = "lblLocalRelays";
            this.lblLocalRelays.Size = new System.Drawing.Size(0, 13);
            this.lblLocalRelays.TabIndex = 4;
            // 
            // lblRemoteDI_Title
            // 
            this.lblRemoteDI_Title.AutoSize = true;
            this.lblRemoteDI_Title.Location = new System.Drawing.Point(254, 90);
            this.lblRemoteDI_Title.Name = "lblRemoteDI_Title";
            this.lblRemoteDI_Title.Size = new System.Drawing.Size(95, 13);
            this.lblRemoteDI_Title.TabIndex = 5;
            this.lblRemoteDI_Title.Text = "Field Digital Inputs";
            // 
            // lblRemoteDI
            // 
            this.lblRemoteDI.AutoSize = true;
            this.lblRemoteDI.Location = new System.Drawing.Point(254, 110);
            this.lblRemoteDI.Name = "lblRemoteDI";
            this.lblRemoteDI.Size = new System.Drawing.Size(0, 13);
            this.lblRemoteDI.TabIndex = 6;
            // 
            // lblRemoteRelays_Title
            // 
            this.lblRemoteRelays_Title.AutoSize = true;
            this.lblRemoteRelays_Title.Location = new System.Drawing.Point(364, 90);
            this.lblRemoteRelays_Title.Name = "lblRemoteRelays_Title";
            this.lblRemoteRelays_Title.Size = new System.Drawing.Size(67, 13);
            this.lblRemoteRelays_Title.TabIndex = 7;
            this.lblRemoteRelays_Title.Text = "Field Relays";
            // 
            // lblRemoteRelays
            // 
            this.lblRemoteRelays.AutoSize = true;
            this.lblRemoteRelays.Location = new System.Drawing.Point(364, 110);
            this.lblRemoteRelays.Name = "lblRemoteRelays";
            this.lblRemoteRelays.Size = new System.Drawing.Size(0, 13);
            this.lblRemoteRelays.TabIndex = 8;
            // 
            // RemoteIO_StatusUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblLocalDI_Title);
            this.Controls.Add(this.lblLocalDI);
            this.Controls.Add(this.lblLocalRelays_Title);
            this.Controls.Add(this.lblLocalRelays);
            this.Controls.Add(this.lblRemoteDI_Title);
            this.Controls.Add(this.lblRemoteDI);
            this.Controls.Add(this.lblRemoteRelays_Title);
            this.Controls.Add(this.lblRemoteRelays);
            this.Name = "RemoteIO_StatusUC";
            this.Size = new System.Drawing.Size(476, 340);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
