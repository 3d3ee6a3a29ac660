namespace WorkBench.UI.UserControls_Gen
{
    partial class Simulator_DeviceContainer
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Simulator_DeviceContainer));
            this.pnlDeviceContainer = new System.Windows.Forms.Panel();
            this.pnlTick = new System.Windows.Forms.Panel();
            this.pnlTitle = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pnlDeviceContainer
            // 
            this.pnlDeviceContainer.Location = new System.Drawing.Point(0, 23);
            this.pnlDeviceContainer.Name = "pnlDeviceContainer";
            this.pnlDeviceContainer.Size = new System.Drawing.Size(130, 130);
            this.pnlDeviceContainer.TabIndex = 6;
            // 
            // pnlTick
            // 
            this.pnlTick.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlTick.BackgroundImage")));
            this.pnlTick.Location = new System.Drawing.Point(97, 4);
            this.pnlTick.Name = "pnlTick";
            this.pnlTick.Size = new System.Drawing.Size(17, 13);
            this.pnlTick.TabIndex = 7;
            // 
            // pnlTitle
            // 
            this.pnlTitle.Location = new System.Drawing.Point(0, 3);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Size = new System.Drawing.Size(73, 16);
            this.pnlTitle.TabIndex = 8;
            // 
            // Simulator_DeviceContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlTitle);
            this.Controls.Add(this.pnlTick);
            this.Controls.Add(this.pnlDeviceContainer);
            this.Name = "Simulator_DeviceContainer";
            this.Size = new System.Drawing.Size(130, 153);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlDeviceContainer;
        private System.Windows.Forms.Panel pnlTick;
        private System.Windows.Forms.Panel pnlTitle;
    }
}
