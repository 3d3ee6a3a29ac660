/*
 * Turns three button clicks into three public events. Each designer-wired Click handler passes its
 * own event to RaiseClicked, which invokes it with this control as sender only when it has
 * subscribers. The control takes no action of its own on a click; the retry, repair or
 * source-switch behaviour belongs entirely to whoever subscribes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WorkBench.UserControls.Configurator
{
    /// <summary>
    /// Shown in view mode when connecting to the device at start failed: try again, repair the
    /// connection (password protected, handled by MainUC) or view data from another source.
    /// </summary>
    public class AutoConnectFailedUC : UserControl
    {
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Button btnRetry;
        private System.Windows.Forms.Button btnRepair;
        private System.Windows.Forms.Button btnAltSource;

        private System.ComponentModel.IContainer components = null;

        public event EventHandler RetryClicked;
        public event EventHandler RepairClicked;
        public event EventHandler AltSourceClicked;

        public AutoConnectFailedUC()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The delegate arrives as a parameter, so the null check and the call use the same value
        /// even if a handler unsubscribes in between.
        /// </summary>
        private void RaiseClicked(EventHandler handle)
        {
            if (handle != null)
            {
                handle.Invoke(this, EventArgs.Empty);
            }
        }

        private void btnRetry_Click(object sender, EventArgs e)
        {
            RaiseClicked(RetryClicked);
        }

        private void btnRepair_Click(object sender, EventArgs e)
        {
            RaiseClicked(RepairClicked);
        }

        private void btnAltSource_Click(object sender, EventArgs e)
        {
            RaiseClicked(AltSourceClicked);
        }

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

        /// <summary>
        /// The message label spans the full 420-pixel width and centres its text, and the three
        /// 120-pixel buttons sit 10 pixels apart starting at x 20.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnRetry = new System.Windows.Forms.Button();
            this.btnRepair = new System.Windows.Forms.Button();
            this.btnAltSource = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.Location = new System.Drawing.Point(0, 20);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(420, 50);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "Could not connect to the device.";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnRetry
            // 
            this.btnRetry.Location = new System.Drawing.Point(20, 90);
            this.btnRetry.Name = "btnRetry";
            this.btnRetry.Size = new System.Drawing.Size(120, 30);
            this.btnRetry.TabIndex = 1;
            this.btnRetry.Text = "Retry";
            this.btnRetry.Click += new System.EventHandler(this.btnRetry_Click);
            // 
            // btnRepair
            // 
            this.btnRepair.Location = new System.Drawing.Point(150, 90);
            this.btnRepair.Name = "btnRepair";
            this.btnRepair.Size = new System.Drawing.Size(120, 30);
            this.btnRepair.TabIndex = 2;
            this.btnRepair.Text = "Repair Connection";
            this.btnRepair.Click += new System.EventHandler(this.btnRepair_Click);
            // 
            // btnAltSource
            // 
            this.btnAltSource.Location = new System.Drawing.Point(280, 90);
            this.btnAltSource.Name = "btnAltSource";
            this.btnAltSource.Size = new System.Drawing.Size(120, 30);
            this.btnAltSource.TabIndex = 3;
            this.btnAltSource.Text = "Other Data Source";
            this.btnAltSource.Click += new System.EventHandler(this.btnAltSource_Click);
            // 
            // AutoConnectFailedUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnRetry);
            this.Controls.Add(this.btnRepair);
            this.Controls.Add(this.btnAltSource);
            this.Name = "AutoConnectFailedUC";
            this.Size = new System.Drawing.Size(420, 140);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
