using System.Windows.Forms;

namespace WorkBench.UI.UserControls_Gen.Connection
{
    partial class Connect_Modem
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code
        private Label label3;
        private Label lblStatID;
        private Label lblIP;
        private Label label1;
        public TextBox txtIP;
        public NumericUpDown numStatID;
        public NumericUpDown numPort;
        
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label3 = new System.Windows.Forms.Label();
            this.txtIP = new System.Windows.Forms.TextBox();
            this.numStatID = new System.Windows.Forms.NumericUpDown();
            this.lblStatID = new System.Windows.Forms.Label();
            this.lblIP = new System.Windows.Forms.Label();
            this.numPort = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numStatID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).BeginInit();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(20, 20);
            this.label3.MaximumSize = new System.Drawing.Size(450, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(435, 30);
            this.label3.TabIndex = 85;
            this.label3.Text = "Use this option for a wireless connection to a controller with the Modem Plugin i" +
                "nstalled, and the appropriate modem hardware connected.";
            // 
            // txtIP
            // 
            this.txtIP.Location = new System.Drawing.Point(150, 119);
            this.txtIP.Name = "txtIP";
            this.txtIP.Size = new System.Drawing.Size(191, 20);
            this.txtIP.TabIndex = 84;
            this.txtIP.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // numStatID
            // 
            this.numStatID.Location = new System.Drawing.Point(150, 67);
            this.numStatID.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numStatID.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numStatID.Name = "numStatID";
            this.numStatID.Size = new System.Drawing.Size(191, 20);
            this.numStatID.TabIndex = 83;
            this.numStatID.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numStatID.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblStatID
            // 
            this.lblStatID.AutoSize = true;
            this.lblStatID.Location = new System.Drawing.Point(20, 69);
            this.lblStatID.Name = "lblStatID";
            this.lblStatID.Size = new System.Drawing.Size(81, 13);
            this.lblStatID.TabIndex = 82;
            this.lblStatID.Text = "Station Address";
            // 
            // lblIP
            // 
            this.lblIP.AutoSize = true;
            this.lblIP.Location = new System.Drawing.Point(20, 122);
            this.lblIP.Name = "lblIP";
            this.lblIP.Size = new System.Drawing.Size(91, 13);
            this.lblIP.TabIndex = 80;
            this.lblIP.Text = "IP Address / URL";
            // 
            // numPort
            // 
            this.numPort.Location = new System.Drawing.Point(150, 93);
            this.numPort.Maximum = new decimal(new int[] {
            49151,
            0,
            0,
            0});
            this.numPort.Name = "numPort";
            this.numPort.Size = new System.Drawing.Size(191, 20);
            this.numPort.TabIndex = 81;
            this.numPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 95);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(26, 13);
            this.label1.TabIndex = 73;
            this.label1.Text = "Port";
            // 
            // Connect_Modem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtIP);
            this.Controls.Add(this.numStatID);
            this.Controls.Add(this.lblStatID);
            this.Controls.Add(this.lblIP);
            this.Controls.Add(this.numPort);
            this.Name = "Connect_Modem";
            this.Size = new System.Drawing.Size(476, 142);
            ((System.ComponentModel.ISupportInitialize)(this.numStatID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
