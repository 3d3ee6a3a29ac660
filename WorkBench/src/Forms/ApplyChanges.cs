/*
 * Asks whether to apply, discard or cancel configuration changes, using three picture boxes as
 * buttons. Each click stores its choice in the public result field and closes the form, so the
 * caller reads result after the form closes. Closing the form any other way leaves result at
 * CANCEL.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WorkBench.Forms
{
    public class ApplyChanges : Form
    {
        public enum Result { APPLY, DISCARD, CANCEL };
        public Result result = Result.CANCEL;

        private System.Windows.Forms.PictureBox pbDiscard;
        private System.Windows.Forms.PictureBox pbCancel;
        public System.Windows.Forms.PictureBox pbApply;
        private System.Windows.Forms.Label label1;

        private System.ComponentModel.IContainer components = null;

        public ApplyChanges()
        {
            InitializeComponent();
        }

        private void pbApply_Click(object sender, EventArgs e)
        {
            result = Result.APPLY;
            // DialogResult is never set here, so callers must check result rather than the value
            // that ShowDialog returns.
            this.Close();
        }

        private void pbDiscard_Click(object sender, EventArgs e)
        {
            result = Result.DISCARD;
            this.Close();
        }

        private void pbCancel_Click(object sender, EventArgs e)
        {
            result = Result.CANCEL;
            this.Close();
        }

        #region Designer Functions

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApplyChanges));
            this.pbApply = new System.Windows.Forms.PictureBox();
            this.pbDiscard = new System.Windows.Forms.PictureBox();
            this.pbCancel = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbApply)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDiscard)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbCancel)).BeginInit();
            this.SuspendLayout();
            this.pbApply.BackColor = System.Drawing.Color.Transparent;
            this.pbApply.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbApply.Image = ((System.Drawing.Image)(resources.GetObject("pbApply.Image")));
            this.pbApply.Location = new System.Drawing.Point(314, 122);
            this.pbApply.Name = "pbApply";
            this.pbApply.Size = new System.Drawing.Size(103, 36);
            this.pbApply.TabIndex = 1;
            this.pbApply.TabStop = false;
            this.pbApply.Click += new System.EventHandler(this.pbApply_Click);
            this.pbDiscard.BackColor = System.Drawing.Color.Transparent;
            this.pbDiscard.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbDiscard.Image = ((System.Drawing.Image)(resources.GetObject("pbDiscard.Image")));
            this.pbDiscard.Location = new System.Drawing.Point(123, 122);
            this.pbDiscard.Name = "pbDiscard";
            this.pbDiscard.Size = new System.Drawing.Size(103, 36);
            this.pbDiscard.TabIndex = 2;
            this.pbDiscard.TabStop = false;
            this.pbDiscard.Click += new System.EventHandler(this.pbDiscard_Click);
            this.pbCancel.BackColor = System.Drawing.Color.Transparent;
            this.pbCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbCancel.Image = ((System.Drawing.Image)(resources.GetObject("pbCancel.Image")));
            this.pbCancel.Location = new System.Drawing.Point(10, 122);
            this.pbCancel.Name = "pbCancel";
            this.pbCancel.Size = new System.Drawing.Size(103, 36);
            this.pbCancel.TabIndex = 3;
            this.pbCancel.TabStop = false;
            this.pbCancel.Click += new System.EventHandler(this.pbCancel_Click);
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(17, 62);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(337, 16);
            this.label1.TabIndex = 4;
            this.label1.Text = "Apply your configuration changes to the connected unit?";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(426, 167);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pbCancel);
            this.Controls.Add(this.pbDiscard);
            this.Controls.Add(this.pbApply);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ApplyChanges";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Apply Changes";
            ((System.ComponentModel.ISupportInitialize)(this.pbApply)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDiscard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbCancel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #endregion
    }
}
