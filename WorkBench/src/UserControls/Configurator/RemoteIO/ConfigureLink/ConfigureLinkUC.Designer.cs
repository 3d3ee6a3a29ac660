namespace WorkBench.UserControls.Configurator.RemoteIO.ConfigureLink
{
    partial class ConfigureLinkUC
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The pages' events are static, so a wizard that is done lets go of them.
            if (disposing)
            {
                ModbusSetup.NextClicked -= new System.EventHandler(ModbusSetup_NextClicked);
                ModbusSetup.CancelClicked -= new System.EventHandler(CancelClicked_Close);
                CloudLANSettings.NextClicked -= new System.EventHandler(CloudLANSettings_NextClicked);
                CloudLANSettings.CancelClicked -= new System.EventHandler(CancelClicked_Close);
                ConnectFieldYesNo.NextClicked -= new System.EventHandler(ConnectFieldYesNo_NextClicked);
                ConnectFieldYesNo.BackClicked -= new System.EventHandler(ConnectFieldYesNo_BackClicked);
                ConnectFieldYesNo.CancelClicked -= new System.EventHandler(CancelClicked_Close);
                ConnectFieldPrompt.ConnectClicked -= new System.EventHandler(ConnectFieldPrompt_ConnectClicked);
                ConnectFieldPrompt.CancelClicked -= new System.EventHandler(ConnectFieldPrompt_CancelClicked);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ConfigureLinkUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Name = "ConfigureLinkUC";
            this.Size = new System.Drawing.Size(534, 322);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
