/*
 * Takes a new lock password typed twice and reports success through LockClicked once the first box
 * is non-empty and both boxes match. For VIEW_MODE it first saves the view-mode state and password
 * through DBMethods, and it sets Statix.isViewMode and Statix.lockPass only after that save
 * succeeds. For DEVICE_LOCK this control only validates before raising the event. Cancel raises
 * CancelClicked with no checks.
 */
using System;
using System.Windows.Forms;
using Define.UICommon;

namespace WorkBench.UserControls.Configurator.LockUnlock
{
    /// <summary>
    /// DEVICE_LOCK: the configuration lock of a device (its lock string). VIEW_MODE: this
    /// program's view mode, which shows only the data viewer until the password is given again.
    /// </summary>
    public enum LockType { DEVICE_LOCK, VIEW_MODE }

    /// <summary>
    /// Asks for a password twice and locks with it: for view mode the program enters view mode
    /// and stores the state and password in the database.
    /// </summary>
    public class LockConfiguration : UserControl
    {
        public event EventHandler LockClicked;
        public event EventHandler CancelClicked;

        /// <summary>
        /// Fixed at construction; it picks the title text and decides whether the database and
        /// Statix are written.
        /// </summary>
        private LockType lockType;
        private Label lblTitle;
        private Label lblPass;
        private Label lblConfirm;
        private TextBox txtPass;
        private TextBox txtConfirm;
        private Button btnLock;
        private Button btnCancel;

        private System.ComponentModel.IContainer components = null;

        public LockConfiguration(LockType lockType)
        {
            InitializeComponent();
            this.lockType = lockType;
            lblTitle.Text = (lockType == LockType.VIEW_MODE) ?
                "Enter a password to lock " + Statix.softwareName + " in view mode" :
                "Enter a password to lock the configuration";
        }

        private void btnLock_Click(object sender, EventArgs e)
        {
            // The empty check runs first, so two empty boxes report a missing password rather than
            // a match.
            if (txtPass.Text == "")
            {
                MyMessageBox.Show("Please enter a password", MyMessageBox.Icons.EXCLAMATION);
                return;
            }
            if (txtPass.Text != txtConfirm.Text)
            {
                MyMessageBox.Show("The passwords do not match", MyMessageBox.Icons.EXCLAMATION);
                return;
            }

            if (lockType == LockType.VIEW_MODE)
            {
                // The database write comes before the Statix fields change, so a failed save
                // leaves the program out of view mode and raises no event.
                if (!DBMethods.UpdateViewModeStateAndPass(true, txtPass.Text))
                {
                    MyMessageBox.Show("Error saving the view mode", MyMessageBox.Icons.CROSS);
                    return;
                }
                Statix.isViewMode = true;
                Statix.lockPass = txtPass.Text;
            }

            // Reached for both lock types only after every check has passed.
            if (LockClicked != null) LockClicked(this, EventArgs.Empty);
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
        /// Both password boxes mask their input with '*'. The title wraps at 320 pixels through
        /// MaximumSize, so a long title grows downward.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblPass = new System.Windows.Forms.Label();
            this.lblConfirm = new System.Windows.Forms.Label();
            this.txtPass = new System.Windows.Forms.TextBox();
            this.txtConfirm = new System.Windows.Forms.TextBox();
            this.btnLock = new System.Windows.Forms.Button();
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
            // lblConfirm
            // 
            this.lblConfirm.AutoSize = true;
            this.lblConfirm.Location = new System.Drawing.Point(20, 86);
            this.lblConfirm.Name = "lblConfirm";
            this.lblConfirm.Text = "Confirm password";
            // 
            // txtConfirm
            // 
            this.txtConfirm.Location = new System.Drawing.Point(140, 83);
            this.txtConfirm.Name = "txtConfirm";
            this.txtConfirm.PasswordChar = '*';
            this.txtConfirm.Size = new System.Drawing.Size(180, 20);
            this.txtConfirm.TabIndex = 1;
            // 
            // btnLock
            // 
            this.btnLock.Location = new System.Drawing.Point(164, 120);
            this.btnLock.Name = "btnLock";
            this.btnLock.Size = new System.Drawing.Size(75, 23);
            this.btnLock.TabIndex = 2;
            this.btnLock.Text = "Lock";
            this.btnLock.Click += new System.EventHandler(this.btnLock_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(245, 120);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // LockConfiguration
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblPass);
            this.Controls.Add(this.txtPass);
            this.Controls.Add(this.lblConfirm);
            this.Controls.Add(this.txtConfirm);
            this.Controls.Add(this.btnLock);
            this.Controls.Add(this.btnCancel);
            this.Name = "LockConfiguration";
            this.Size = new System.Drawing.Size(340, 160);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
