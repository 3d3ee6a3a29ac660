/*
 * A wizard page that fills its two labels from the device's model name, in one wording for a wired
 * link and another for a network link, and raises a static event for each of its three buttons.
 * The answer travels with no event: a handler reads the public radio buttons.
 */
using System;
using System.Windows.Forms;

namespace WorkBench.UserControls.Configurator.RemoteIO.ConfigureLink
{
    /// <summary>
    /// The link wizard's page that asks whether the field unit is set up too, once the control
    /// room unit has its settings. The events are static: ConfigureLinkUC subscribes to the type.
    /// </summary>
    public class ConnectFieldYesNo : UserControl
    {
        public static event EventHandler NextClicked;
        public static event EventHandler BackClicked;
        public static event EventHandler CancelClicked;

        public Panel pnlTitle;
        private Label lblDescription;
        private Label lblQuestion;
        /// <summary>
        /// The designer checks No at start, so Next with no change keeps the update to the Control
        /// Room unit.
        /// </summary>
        public RadioButton radUpdateField_Yes;
        public RadioButton radUpdateField_No;
        private Button btnBack;
        private Button btnNext;
        private Button btnCancel;

        public ConnectFieldYesNo()
        {
            InitializeComponent();
        }

        public void UpdateLabels_Wired()
        {
            // Statix.device is read on each call, so it must be set before the labels are filled;
            // port 2 and station ID 1 are fixed in the text.
            string model = Statix.device.modelName;
            lblDescription.Text = "Next writes the RS485 settings to port 2 of the Control Room " + model + ". " +
                "The Field " + model + " needs the same settings on its port 2 and station ID 1.";
            lblQuestion.Text = "Update the Field " + model + " now? You will be asked to move the programming cable to it.";
        }

        public void UpdateLabels_LAN(string slaveIP)
        {
            // slaveIP goes into both labels as given, with no format check.
            string model = Statix.device.modelName;
            lblDescription.Text = "Next writes the network settings to the Control Room " + model + ", which will find the Field " + model +
                " at " + slaveIP + ". The Field " + model + " needs that static address.";
            lblQuestion.Text = "Give the Field " + model + " the address " + slaveIP + " now? You will be asked to move the programming cable to it.";
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // The null test lets a click pass quietly when nothing has subscribed.
            if (NextClicked != null)
                NextClicked(this, EventArgs.Empty);
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            if (BackClicked != null)
                BackClicked(this, EventArgs.Empty);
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
            this.lblQuestion = new System.Windows.Forms.Label();
            this.radUpdateField_Yes = new System.Windows.Forms.RadioButton();
            this.radUpdateField_No = new System.Windows.Forms.RadioButton();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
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
            this.lblDescription.Location = new System.Drawing.Point(20, 85);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(494, 60);
            this.lblDescription.TabIndex = 1;
            // 
            // lblQuestion
            // 
            this.lblQuestion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQuestion.Location = new System.Drawing.Point(20, 155);
            this.lblQuestion.Name = "lblQuestion";
            this.lblQuestion.Size = new System.Drawing.Size(494, 40);
            this.lblQuestion.TabIndex = 2;
            // 
            // radUpdateField_Yes
            // 
            this.radUpdateField_Yes.Location = new System.Drawing.Point(40, 200);
            this.radUpdateField_Yes.Name = "radUpdateField_Yes";
            this.radUpdateField_Yes.Size = new System.Drawing.Size(200, 20);
            this.radUpdateField_Yes.TabIndex = 3;
            this.radUpdateField_Yes.Text = "Yes";
            this.radUpdateField_Yes.UseVisualStyleBackColor = true;
            // 
            // radUpdateField_No
            // 
            this.radUpdateField_No.Checked = true;
            this.radUpdateField_No.Location = new System.Drawing.Point(40, 225);
            this.radUpdateField_No.Name = "radUpdateField_No";
            this.radUpdateField_No.Size = new System.Drawing.Size(200, 20);
            this.radUpdateField_No.TabIndex = 4;
            this.radUpdateField_No.TabStop = true;
            this.radUpdateField_No.Text = "No, the Control Room unit only";
            this.radUpdateField_No.UseVisualStyleBackColor = true;
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(277, 285);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(75, 23);
            this.btnBack.TabIndex = 5;
            this.btnBack.Text = "< Back";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(358, 285);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 6;
            this.btnNext.Text = "Next >";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(439, 285);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ConnectFieldYesNo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlTitle);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblQuestion);
            this.Controls.Add(this.radUpdateField_Yes);
            this.Controls.Add(this.radUpdateField_No);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnCancel);
            this.Name = "ConnectFieldYesNo";
            this.Size = new System.Drawing.Size(534, 322);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
