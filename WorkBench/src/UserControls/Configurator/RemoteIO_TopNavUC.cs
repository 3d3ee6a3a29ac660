/*
 * Two flat buttons act as sub-tabs. A click calls SelectTab to bold the clicked button and set the
 * other to regular, then raises the matching event with this control as sender. An owner can call
 * SelectTab directly to change which tab looks selected without raising either event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WorkBench.UserControls.Configurator
{
    /// <summary>
    /// The Remote I/O tab's top navigation: I/O Setup and I/O Status. A click selects the sub-tab
    /// and reports it; the selected one is shown bold.
    /// </summary>
    public class RemoteIO_TopNavUC : UserControl
    {
        private System.Windows.Forms.Button btnIOSetup;
        private System.Windows.Forms.Button btnIOStatus;

        private System.ComponentModel.IContainer components = null;

        public event EventHandler IOSetup_Click;
        public event EventHandler IOStatus_Click;

        public RemoteIO_TopNavUC()
        {
            InitializeComponent();
        }

        public void SelectTab(RemoteIOTab tab)
        {
            // A Font cannot be changed in place, so each button gets a new Font copied from its
            // current one with only the style replaced. A tab value that is neither SETUP nor
            // STATUS leaves both buttons regular.
            btnIOSetup.Font = new Font(btnIOSetup.Font, tab == RemoteIOTab.SETUP ? FontStyle.Bold : FontStyle.Regular);
            btnIOStatus.Font = new Font(btnIOStatus.Font, tab == RemoteIOTab.STATUS ? FontStyle.Bold : FontStyle.Regular);
        }

        private void btnIOSetup_Click(object sender, EventArgs e)
        {
            SelectTab(RemoteIOTab.SETUP);
            // The delegate is copied to a local before the null test, so a handler removed after
            // the test cannot cause a null invocation.
            EventHandler handle = IOSetup_Click;
            if (handle != null)
            {
                handle.Invoke(this, EventArgs.Empty);
            }
        }

        private void btnIOStatus_Click(object sender, EventArgs e)
        {
            SelectTab(RemoteIOTab.STATUS);
            EventHandler handle = IOStatus_Click;
            if (handle != null)
            {
                handle.Invoke(this, EventArgs.Empty);
            }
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

        private void InitializeComponent()
        {
            this.btnIOSetup = new System.Windows.Forms.Button();
            this.btnIOStatus = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnIOSetup
            // 
            this.btnIOSetup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnIOSetup.Location = new System.Drawing.Point(20, 5);
            this.btnIOSetup.Name = "btnIOSetup";
            this.btnIOSetup.Size = new System.Drawing.Size(100, 25);
            this.btnIOSetup.TabIndex = 0;
            this.btnIOSetup.Text = "I/O Setup";
            this.btnIOSetup.Click += new System.EventHandler(this.btnIOSetup_Click);
            // 
            // btnIOStatus
            // 
            this.btnIOStatus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnIOStatus.Location = new System.Drawing.Point(127, 5);
            this.btnIOStatus.Name = "btnIOStatus";
            this.btnIOStatus.Size = new System.Drawing.Size(100, 25);
            this.btnIOStatus.TabIndex = 1;
            this.btnIOStatus.Text = "I/O Status";
            this.btnIOStatus.Click += new System.EventHandler(this.btnIOStatus_Click);
            // 
            // RemoteIO_TopNavUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnIOSetup);
            this.Controls.Add(this.btnIOStatus);
            this.Name = "RemoteIO_TopNavUC";
            this.Size = new System.Drawing.Size(581, 35);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
