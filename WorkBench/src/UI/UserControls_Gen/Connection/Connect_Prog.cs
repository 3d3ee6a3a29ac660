/*
 * A designer-built panel with a description label, a COM Port label and a drop-down list, all at
 * fixed positions in a 476 × 88 area.
 */
using System.Windows.Forms;

namespace WorkBench.UI.UserControls_Gen.Connection
{
    /// <summary>
    /// The programming-port (USB) panel of the connect screen. The station address is always 1,
    /// so only the COM port is chosen; Connect_WorkBenchUC fills cmbCOM with the CP210x ports.
    /// </summary>
    public class Connect_Prog : Configurator.ContentUC
    {
        private Label label2;
        private Label lblCOM;
        /// <summary>
        /// Public so that the owning screen can fill and read it; the DropDownList style lets the
        /// user pick a listed port but not type one.
        /// </summary>
        public ComboBox cmbCOM;

        private System.ComponentModel.IContainer components = null;

        public Connect_Prog()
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
            this.lblCOM = new System.Windows.Forms.Label();
            this.cmbCOM = new System.Windows.Forms.ComboBox();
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
            this.label2.Text = "Use this option for a connection to the controller via its Programming Port (USB) " +
    "with the programming cable.";
            // 
            // lblCOM
            // 
            this.lblCOM.AutoSize = true;
            this.lblCOM.Location = new System.Drawing.Point(20, 68);
            this.lblCOM.Name = "lblCOM";
            this.lblCOM.Size = new System.Drawing.Size(53, 13);
            this.lblCOM.TabIndex = 93;
            this.lblCOM.Text = "COM Port";
            // 
            // cmbCOM
            // 
            this.cmbCOM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCOM.Location = new System.Drawing.Point(150, 65);
            this.cmbCOM.Name = "cmbCOM";
            this.cmbCOM.Size = new System.Drawing.Size(122, 21);
            this.cmbCOM.TabIndex = 94;
            // 
            // Connect_Prog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblCOM);
            this.Controls.Add(this.cmbCOM);
            this.Name = "Connect_Prog";
            this.Size = new System.Drawing.Size(476, 88);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
