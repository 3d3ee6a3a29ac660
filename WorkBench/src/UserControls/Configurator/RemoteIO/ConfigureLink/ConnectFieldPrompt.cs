/*
 * A wizard page whose two buttons only forward clicks: each raises its static event with the page
 * itself as sender, so a handler attached to the type can tell which instance fired. The text and
 * the button label change together through UpdateDescription.
 */
using System;
using System.Windows.Forms;

namespace WorkBench.UserControls.Configurator.RemoteIO.ConfigureLink
{
    /// <summary>
    /// The link wizard's page that asks for the programming cable to be moved to the other unit.
    /// isControlZEN16 is true when the cable goes back to the control room unit, the last step,
    /// whose button reads Finish. The events are static: ConfigureLinkUC subscribes to the type.
    /// </summary>
    public class ConnectFieldPrompt : UserControl
    {
        public static event EventHandler ConnectClicked;
        public static event EventHandler CancelClicked;

        /// <summary>
        /// Read only inside UpdateDescription, so it must be set before that call; changing it
        /// later leaves the old button label.
        /// </summary>
        public bool isControlZEN16 = false;

        public Panel pnlTitle;
        private Label lblDescription;
        private Button btnConnect;
        private Button btnCancel;

        public ConnectFieldPrompt()
        {
            InitializeComponent();
        }

        public void UpdateDescription(string description)
        {
            lblDescription.Text = description;
            btnConnect.Text = isControlZEN16 ? "Finish" : "Connect";
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            // With no subscriber a click does nothing.
            if (ConnectClicked != null)
                ConnectClicked(this, EventArgs.Empty);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (CancelClicked != null)
                CancelClicked(this, EventArgs.Empty);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.pnlTitle = new System.Windows.Forms.Panel();
            this.lblDescription = new System.Windows.Forms.Label();
            this.btnConnect = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // pnlTitle
            // 
            this.pnlTitle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pnlTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Size = new System.Drawing.Size(534, 66);
            this.pnlTitle.TabIndex = 0;
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(20, 90);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(494, 150);
            this.lblDescription.TabIndex = 1;
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new System.Drawing.Point(358, 285);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(75, 23);
            this.btnConnect.TabIndex = 2;
            this.btnConnect.Text = "Connect";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(439, 285);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ConnectFieldPrompt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlTitle);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.btnConnect);
            this.Controls.Add(this.btnCancel);
            this.Name = "ConnectFieldPrompt";
            this.Size = new System.Drawing.Size(534, 322);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
