using System.Windows.Forms;

namespace WorkBench.UserControls.Configurator
{
    /// <summary>
    /// Overview tab of the ToolBox version (Zigbee devices). WorkBench never starts as ToolBox;
    /// MainUC only selects this screen in its ToolBox branch and hides its safety warning once a
    /// change is made (its EnableApply comes from BaseTabClassUC).
    /// </summary>
    public class Overview_ZigbeeUC : WorkBench.DataClasses.BaseTabClassUC
    {
        public System.Windows.Forms.Panel pnlSafetyWarning;

        private System.ComponentModel.IContainer components = null;

        public Overview_ZigbeeUC()
        {
            InitializeComponent();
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
            this.pnlSafetyWarning = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pnlSafetyWarning
            // 
            this.pnlSafetyWarning.Location = new System.Drawing.Point(34, 20);
            this.pnlSafetyWarning.Name = "pnlSafetyWarning";
            this.pnlSafetyWarning.Size = new System.Drawing.Size(404, 42);
            this.pnlSafetyWarning.TabIndex = 0;
            // 
            // Overview_ZigbeeUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlSafetyWarning);
            this.Name = "Overview_ZigbeeUC";
            this.Size = new System.Drawing.Size(476, 300);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
