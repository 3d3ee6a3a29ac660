/*
 * A busy page: the marquee bar animates on its own, and the wizard only swaps the text.
 */
using System.Windows.Forms;

namespace WorkBench.UserControls.Configurator.RemoteIO.ConfigureLink
{
    /// <summary>
    /// The link wizard's page shown while it reads or writes a unit: the title and what is being
    /// done.
    /// </summary>
    public class ReadingWriting : UserControl
    {
        public Panel pnlTitle;
        private Label lblDescription;
        private ProgressBar pbarBusy;

        public ReadingWriting()
        {
            InitializeComponent();
        }

        public void UpdateDescription(string description)
        {
            lblDescription.Text = description;
            // Called right after the text change so the new text is drawn without waiting for a
            // later paint.
            Define.Utilities.Helper.InvalidateAndRefreshControl(lblDescription);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.pnlTitle = new System.Windows.Forms.Panel();
            this.lblDescription = new System.Windows.Forms.Label();
            this.pbarBusy = new System.Windows.Forms.ProgressBar();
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
            this.lblDescription.Location = new System.Drawing.Point(20, 110);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(494, 60);
            this.lblDescription.TabIndex = 1;
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pbarBusy
            // 
            this.pbarBusy.Location = new System.Drawing.Point(117, 185);
            this.pbarBusy.MarqueeAnimationSpeed = 30;
            this.pbarBusy.Name = "pbarBusy";
            this.pbarBusy.Size = new System.Drawing.Size(300, 18);
            this.pbarBusy.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.pbarBusy.TabIndex = 2;
            // 
            // ReadingWriting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlTitle);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.pbarBusy);
            this.Name = "ReadingWriting";
            this.Size = new System.Drawing.Size(534, 322);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
