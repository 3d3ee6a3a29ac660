/*
 * Shows the closing page saying the log was deleted and raises FinishClicked when the Finish panel
 * is clicked; the container answers that event by closing the dialog with OK.
 */
namespace WorkBench.UserControls.Configurator.DataLogDownload
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class DataLogDownload_SuccessUC : UserControl
    {
        private IContainer components;
        private Panel pnlTitleUnderline;
        private Panel pnlTitle;
        private Panel pnlFooter;
        private Panel pnlFinish;
        private Label label1;

        public event EventHandler FinishClicked;
                
        public DataLogDownload_SuccessUC()
        {
            this.InitializeComponent();
            // Runs after the designer setup, so this light grey replaces the white background set
            // there.
            this.BackColor = System.Drawing.Color.FromArgb(245, 245, 245);
            pnlTitleUnderline.BackColor = WorkBench.UI.ColorTheme.ConfigColors.clrUnderlines;
        }

        /// <summary>
        /// The Finish button is a clickable panel; when nothing has subscribed, a click does
        /// nothing.
        /// </summary>
        private void pnlFinish_Click(object sender, EventArgs e)
        {   
            if (FinishClicked != null)
            {
                FinishClicked(this, EventArgs.Empty);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataLogDownload_SuccessUC));
            this.pnlTitleUnderline = new System.Windows.Forms.Panel();
            this.pnlTitle = new System.Windows.Forms.Panel();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.pnlFinish = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlFooter.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTitleUnderline
            // 
            this.pnlTitleUnderline.BackColor = System.Drawing.Color.Gray;
            this.pnlTitleUnderline.Location = new System.Drawing.Point(20, 47);
            this.pnlTitleUnderline.Name = "pnlTitleUnderline";
            this.pnlTitleUnderline.Size = new System.Drawing.Size(492, 1);
            this.pnlTitleUnderline.TabIndex = 38;
            // 
            // pnlTitle
            // 
            this.pnlTitle.BackColor = System.Drawing.Color.Transparent;
            this.pnlTitle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlTitle.BackgroundImage")));
            this.pnlTitle.Location = new System.Drawing.Point(20, 20);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Size = new System.Drawing.Size(99, 21);
            this.pnlTitle.TabIndex = 37;
            // 
            // pnlFooter
            // 
            this.pnlFooter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlFooter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlFooter.BackgroundImage")));
            this.pnlFooter.Controls.Add(this.pnlFinish);
            this.pnlFooter.Location = new System.Drawing.Point(0, 268);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(532, 58);
            this.pnlFooter.TabIndex = 36;
            // 
            // pnlFinish
            // 
            this.pnlFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlFinish.BackColor = System.Drawing.Color.Transparent;
            this.pnlFinish.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlFinish.BackgroundImage")));
            this.pnlFinish.Location = new System.Drawing.Point(445, 11);
            this.pnlFinish.Name = "pnlFinish";
            this.pnlFinish.Size = new System.Drawing.Size(77, 36);
            this.pnlFinish.TabIndex = 31;
            this.pnlFinish.Click += new System.EventHandler(this.pnlFinish_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 68);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(215, 13);
            this.label1.TabIndex = 39;
            this.label1.Text = "The data log has been successfully deleted.";
            // 
            // DataLogDownload_SuccessUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pnlTitleUnderline);
            this.Controls.Add(this.pnlTitle);
            this.Controls.Add(this.pnlFooter);
            this.Name = "DataLogDownload_Success";
            this.Size = new System.Drawing.Size(532, 326);
            this.pnlFooter.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
