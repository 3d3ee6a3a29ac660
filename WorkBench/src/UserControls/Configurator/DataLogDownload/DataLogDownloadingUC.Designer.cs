namespace WorkBench.UserControls.Configurator.DataLogDownload
{
    partial class DataLogDownloadingUC
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataLogDownloadingUC));
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.pnlCancel = new System.Windows.Forms.Panel();
            this.pnlTitleUnderline = new System.Windows.Forms.Panel();
            this.pnlTitle = new System.Windows.Forms.Panel();
            this.lblBold = new System.Windows.Forms.Label();
            this.lblDesc = new System.Windows.Forms.Label();
            this.pbar = new System.Windows.Forms.ProgressBar();
            this.lblTimeRemaining = new System.Windows.Forms.Label();
            this.pnlFooter.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlFooter
            // 
            this.pnlFooter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlFooter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlFooter.BackgroundImage")));
            this.pnlFooter.Controls.Add(this.pnlCancel);
            this.pnlFooter.Location = new System.Drawing.Point(0, 268);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(532, 58);
            this.pnlFooter.TabIndex = 33;
            // 
            // pnlCancel
            // 
            this.pnlCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlCancel.BackColor = System.Drawing.Color.Transparent;
            this.pnlCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlCancel.BackgroundImage")));
            this.pnlCancel.Location = new System.Drawing.Point(10, 11);
            this.pnlCancel.Name = "pnlCancel";
            this.pnlCancel.Size = new System.Drawing.Size(86, 36);
            this.pnlCancel.TabIndex = 31;
            this.pnlCancel.Click += new System.EventHandler(this.pnlCancel_Click);
            // 
            // pnlTitleUnderline
            // 
            this.pnlTitleUnderline.BackColor = System.Drawing.Color.Gray;
            this.pnlTitleUnderline.Location = new System.Drawing.Point(20, 47);
            this.pnlTitleUnderline.Name = "pnlTitleUnderline";
            this.pnlTitleUnderline.Size = new System.Drawing.Size(492, 1);
            this.pnlTitleUnderline.TabIndex = 35;
            // 
            // pnlTitle
            // 
            this.pnlTitle.BackColor = System.Drawing.Color.Transparent;
            this.pnlTitle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlTitle.BackgroundImage")));
            this.pnlTitle.Location = new System.Drawing.Point(20, 20);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Size = new System.Drawing.Size(172, 21);
            this.pnlTitle.TabIndex = 34;
            // 
            // lblBold
            // 
            this.lblBold.AutoSize = true;
            this.lblBold.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBold.Location = new System.Drawing.Point(17, 68);
            this.lblBold.Name = "lblBold";
            this.lblBold.Size = new System.Drawing.Size(41, 13);
            this.lblBold.TabIndex = 36;
            this.lblBold.Text = "label1";
            // 
            // lblDesc
            // 
            this.lblDesc.AutoSize = true;
            this.lblDesc.Location = new System.Drawing.Point(17, 101);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(35, 13);
            this.lblDesc.TabIndex = 37;
            this.lblDesc.Text = "label1";
            // 
            // pbar
            // 
            this.pbar.Location = new System.Drawing.Point(20, 137);
            this.pbar.Name = "pbar";
            this.pbar.Size = new System.Drawing.Size(294, 47);
            this.pbar.TabIndex = 38;
            // 
            // lblTimeRemaining
            // 
            this.lblTimeRemaining.AutoSize = true;
            this.lblTimeRemaining.Location = new System.Drawing.Point(17, 187);
            this.lblTimeRemaining.Name = "lblTimeRemaining";
            this.lblTimeRemaining.Size = new System.Drawing.Size(35, 13);
            this.lblTimeRemaining.TabIndex = 39;
            this.lblTimeRemaining.Text = "label1";
            // 
            // DataLogDownloadingUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblTimeRemaining);
            this.Controls.Add(this.pbar);
            this.Controls.Add(this.lblDesc);
            this.Controls.Add(this.lblBold);
            this.Controls.Add(this.pnlTitleUnderline);
            this.Controls.Add(this.pnlTitle);
            this.Controls.Add(this.pnlFooter);
            this.Name = "DataLogDownloading";
            this.Size = new System.Drawing.Size(532, 326);
            this.pnlFooter.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Panel pnlCancel;
        private System.Windows.Forms.Panel pnlTitleUnderline;
        private System.Windows.Forms.Panel pnlTitle;
        private System.Windows.Forms.Label lblBold;
        private System.Windows.Forms.Label lblDesc;
        public System.Windows.Forms.ProgressBar pbar;
        public System.Windows.Forms.Label lblTimeRemaining;
    }
}
