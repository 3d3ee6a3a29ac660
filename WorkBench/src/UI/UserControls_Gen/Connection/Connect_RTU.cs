/*
 * Uses the same layout as the programming panel and adds a Station Address spinner above the COM
 * Port list. That pushes the list down to y 93 and makes the panel 116 high.
 */
using System.Windows.Forms;

namespace WorkBench.UI.UserControls_Gen.Connection
{
    /// <summary>
    /// The RTU panel of the connect screen: a Modbus RTU link over an RS485 or RS232 port, with
    /// the device's station address. Connect_WorkBenchUC fills cmbCOM with every serial port.
    /// </summary>
    public class Connect_RTU : Configurator.ContentUC
    {
        private Label label2;
        private Label lblStatID;
        private Label lblCOM;
        /// <summary>
        /// Public so that the owning screen can read the address; the designer code limits it to 1
        /// to 255 and starts it at 1.
        /// </summary>
        public NumericUpDown numStatID;
        public ComboBox cmbCOM;

        private System.ComponentModel.IContainer components = null;

        public Connect_RTU()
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

        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.lblStatID = new System.Windows.Forms.Label();
            this.numStatID = new System.Windows.Forms.NumericUpDown();
            this.lblCOM = new System.Windows.Forms.Label();
            this.cmbCOM = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.numStatID)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(20, 20);
            this.label2.MaximumSize = new System.Drawing.Size(450, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(440, 30);
            this.label2.TabIndex = 92;
            this.label2.Text = "Use this option for a Modbus RTU connection to the controller via an RS485 or RS23" +
    "2 serial port.";
            // 
            // lblStatID
            // 
            this.lblStatID.AutoSize = true;
            this.lblStatID.Location = new System.Drawing.Point(20, 67);
            this.lblStatID.Name = "lblStatID";
            this.lblStatID.Size = new System.Drawing.Size(81, 13);
            this.lblStatID.TabIndex = 88;
            this.lblStatID.Text = "Station Address";
            // 
            // numStatID
            // 
            this.numStatID.Location = new System.Drawing.Point(150, 65);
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
            this.numStatID.Size = new System.Drawing.Size(122, 20);
            this.numStatID.TabIndex = 89;
            this.numStatID.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numStatID.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblCOM
            // 
            this.lblCOM.AutoSize = true;
            this.lblCOM.Location = new System.Drawing.Point(20, 96);
            this.lblCOM.Name = "lblCOM";
            this.lblCOM.Size = new System.Drawing.Size(53, 13);
            this.lblCOM.TabIndex = 90;
            this.lblCOM.Text = "COM Port";
            // 
            // cmbCOM
            // 
            this.cmbCOM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCOM.Location = new System.Drawing.Point(150, 93);
            this.cmbCOM.Name = "cmbCOM";
            this.cmbCOM.Size = new System.Drawing.Size(122, 21);
            this.cmbCOM.TabIndex = 91;
            // 
            // Connect_RTU
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblStatID);
            this.Controls.Add(this.numStatID);
            this.Controls.Add(this.lblCOM);
            this.Controls.Add(this.cmbCOM);
            this.Name = "Connect_RTU";
            this.Size = new System.Drawing.Size(476, 116);
            ((System.ComponentModel.ISupportInitialize)(this.numStatID)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
