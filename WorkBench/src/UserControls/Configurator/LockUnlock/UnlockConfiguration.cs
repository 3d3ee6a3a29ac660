/*
 * Compares a typed password with the expected one: Statix.lockPass for VIEW_MODE, or the
 * lockString given at construction for DEVICE_LOCK. On a match it performs at most one side effect
 * for the lock type, then raises UnlockClicked. On a mismatch it shows the red notice, selects the
 * typed text for retyping and raises nothing. The host can read the outcome from
 * successfulPassword.
 */
using System;
using System.Windows.Forms;

namespace WorkBench.UserControls.Configurator.LockUnlock
{
    /// <summary>
    /// Asks for the password of a lock. DEVICE_LOCK: the device's lock string, which is kept in
    /// the database for the device's serial when savePassword is set, so the device opens
    /// without asking next time. VIEW_MODE: the view mode password; the program then leaves view
    /// mode unless keepViewMode is set (a repair of the connection only needs the password).
    /// </summary>
    public class UnlockConfiguration : UserControl
    {
        public event EventHandler UnlockClicked;
        public event EventHandler CancelClicked;

        /// <summary>
        /// Overwritten on each Unlock click, so it is true only while the last attempt matched.
        /// </summary>
        public bool successfulPassword = false;

        private string serial;
        private LockType lockType;
        private string lockString;
        private bool keepViewMode;
        private bool savePassword;

        private Label lblTitle;
        private Label lblPass;
        private Label lblWrongPass;
        private TextBox txtPass;
        private Button btnUnlock;
        private Button btnCancel;

        private System.ComponentModel.IContainer components = null;

        public UnlockConfiguration(string serial, LockType lockType, string lockString, bool keepViewMode, bool savePassword)
        {
            InitializeComponent();
            this.serial = serial;
            this.lockType = lockType;
            this.lockString = lockString;
            this.keepViewMode = keepViewMode;
            this.savePassword = savePassword;

            lblTitle.Text = (lockType == LockType.VIEW_MODE) ?
                "Enter the view mode password" :
                "The configuration of device " + serial + " is locked. Enter its password";
        }

        private void btnUnlock_Click(object sender, EventArgs e)
        {
            // Statix.lockPass is read at click time rather than at construction, so the current
            // view-mode password is the one checked.
            string password = (lockType == LockType.VIEW_MODE) ? Statix.lockPass : lockString;
            // String == is an exact, case-sensitive comparison, so "Abc" does not match "abc".
            successfulPassword = (txtPass.Text == password);

            if (!successfulPassword)
            {
                lblWrongPass.Visible = true;
                txtPass.SelectAll();
                return;
            }

            // The two branches exclude each other. A DEVICE_LOCK with savePassword false, or a
            // VIEW_MODE with keepViewMode true, changes nothing here but still raises
            // UnlockClicked.
            if (lockType == LockType.DEVICE_LOCK && savePassword)
            {
                // Here the stored lockString equals the typed text and is keyed by the device's
                // serial.
                DBMethods.InsertDeviceLockPassword(serial, lockString);
            }
            else if (lockType == LockType.VIEW_MODE && !keepViewMode)
            {
                Statix.isViewMode = false;
                // The current lockPass is passed back so the stored password stays the same while
                // only the state turns off.
                DBMethods.UpdateViewModeStateAndPass(false, Statix.lockPass);
            }

            if (UnlockClicked != null) UnlockClicked(this, EventArgs.Empty);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (CancelClicked != null) CancelClicked(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// lblWrongPass starts hidden and is only made visible by a wrong entry.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblPass = new System.Windows.Forms.Label();
            this.lblWrongPass = new System.Windows.Forms.Label();
            this.txtPass = new System.Windows.Forms.TextBox();
            this.btnUnlock = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(20, 20);
            this.lblTitle.MaximumSize = new System.Drawing.Size(320, 0);
            this.lblTitle.Name = "lblTitle";
            // 
            // lblPass
            // 
            this.lblPass.AutoSize = true;
            this.lblPass.Location = new System.Drawing.Point(20, 58);
            this.lblPass.Name = "lblPass";
            this.lblPass.Text = "Password";
            // 
            // txtPass
            // 
            this.txtPass.Location = new System.Drawing.Point(140, 55);
            this.txtPass.Name = "txtPass";
            this.txtPass.PasswordChar = '*';
            this.txtPass.Size = new System.Drawing.Size(180, 20);
            this.txtPass.TabIndex = 0;
            // 
            // lblWrongPass
            // 
            this.lblWrongPass.AutoSize = true;
            this.lblWrongPass.ForeColor = System.Drawing.Color.Red;
            this.lblWrongPass.Location = new System.Drawing.Point(140, 80);
            this.lblWrongPass.Name = "lblWrongPass";
            this.lblWrongPass.Text = "Incorrect password";
            this.lblWrongPass.Visible = false;
            // 
            // btnUnlock
            // 
            this.btnUnlock.Location = new System.Drawing.Point(164, 104);
            this.btnUnlock.Name = "btnUnlock";
            this.btnUnlock.Size = new System.Drawing.Size(75, 23);
            this.btnUnlock.TabIndex = 1;
            this.btnUnlock.Text = "Unlock";
            this.btnUnlock.Click += new System.EventHandler(this.btnUnlock_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(245, 104);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // UnlockConfiguration
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblPass);
            this.Controls.Add(this.txtPass);
            this.Controls.Add(this.lblWrongPass);
            this.Controls.Add(this.btnUnlock);
            this.Controls.Add(this.btnCancel);
            this.Name = "UnlockConfiguration";
            this.Size = new System.Drawing.Size(340, 144);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
