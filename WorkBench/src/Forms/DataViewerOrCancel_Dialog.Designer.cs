namespace WorkBench.Forms
{
    partial class DataViewerOrCancel_Dialog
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataViewerOrCancel_Dialog));
            this.lblDesc = new System.Windows.Forms.Label();
            this.lblQuestion = new System.Windows.Forms.Label();
            this.btnDataViewer = new System.Windows.Forms.Button();
            this.btnDisconnect = new System.Windows.Forms.Button();
            this.pnlWarning = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // lblDesc
            // 
            this.lblDesc.AutoSize = true;
            this.lblDesc.Location = new System.Drawing.Point(9, 43);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(99, 13);
            this.lblDesc.TabIndex = 0;
            this.lblDesc.Text = "Another instance of";
            // 
            // lblQuestion
            // 
            this.lblQuestion.AutoSize = true;
            this.lblQuestion.Location = new System.Drawing.Point(9, 66);
            this.lblQuestion.Name = "lblQuestion";
            this.lblQuestion.Size = new System.Drawing.Size(352, 13);
            this.lblQuestion.TabIndex = 7;
            this.lblQuestion.Text = "Would you like to jump straight to the Data Viewer section or disconnect?";
            // 
            // btnDataViewer
            // 
            this.btnDataViewer.Location = new System.Drawing.Point(51, 95);
            this.btnDataViewer.Name = "btnDataViewer";
            this.btnDataViewer.Size = new System.Drawing.Size(114, 41);
            this.btnDataViewer.TabIndex = 8;
            this.btnDataViewer.Text = "Data Viewer";
            this.btnDataViewer.UseVisualStyleBackColor = true;
            this.btnDataViewer.Click += new System.EventHandler(this.btnDataViewer_Click);
            // 
            // btnDisconnect
            // 
            this.btnDisconnect.Location = new System.Drawing.Point(207, 95);
            this.btnDisconnect.Name = "btnDisconnect";
            this.btnDisconnect.Size = new System.Drawing.Size(114, 41);
            this.btnDisconnect.TabIndex = 9;
            this.btnDisconnect.Text = "Disconnect";
            this.btnDisconnect.UseVisualStyleBackColor = true;
            this.btnDisconnect.Click += new System.EventHandler(this.btnDisconnect_Click);
            // 
            // pnlWarning
            // 
            this.pnlWarning.BackColor = System.Drawing.Color.Transparent;
            this.pnlWarning.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlWarning.BackgroundImage")));
            this.pnlWarning.Location = new System.Drawing.Point(12, 12);
            this.pnlWarning.Name = "pnlWarning";
            this.pnlWarning.Size = new System.Drawing.Size(115, 21);
            this.pnlWarning.TabIndex = 10;
            // 
            // DataViewerOrCancel_Dialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(375, 146);
            this.ControlBox = false;
            this.Controls.Add(this.pnlWarning);
            this.Controls.Add(this.btnDisconnect);
            this.Controls.Add(this.btnDataViewer);
            this.Controls.Add(this.lblQuestion);
            this.Controls.Add(this.lblDesc);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DataViewerOrCancel_Dialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = " ";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblDesc;
        private System.Windows.Forms.Label lblQuestion;
        private System.Windows.Forms.Button btnDataViewer;
        private System.Windows.Forms.Button btnDisconnect;
        private System.Windows.Forms.Panel pnlWarning;
    }
}
