/*
 * Shows one grey message on a white panel. Each call to UpdateBanner sizes the panel to its
 * parent's client area and recentres the message across the width left free by the side
 * navigation. The label keeps the vertical position set in InitializeComponent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WorkBench.UserControls.Configurator
{
    /// <summary>
    /// The banner shown in the content area while a tab reads from the device, centred in the part
    /// of the area the side navigation leaves free.
    /// </summary>
    public class LoadingUC : UserControl
    {
        private System.Windows.Forms.Label lblBanner;

        private System.ComponentModel.IContainer components = null;

        public LoadingUC()
        {
            InitializeComponent();
        }

        public void UpdateBanner(string message, bool sideNavVisible, int sideNavWidth)
        {
            // Without a parent the control keeps its current size, so the centring uses the last
            // width, which is 700 from the designer on first use.
            if (Parent != null)
            {
                Size = Parent.ClientSize;
            }

            int left = sideNavVisible ? sideNavWidth : 0;
            lblBanner.Text = message;
            // The label is centred within the span from left to Width, using integer division. For
            // example, with Width 700, a visible side navigation of 200 and a label width of 400,
            // the label lands at 200 + (700 - 200 - 400) / 2 = 250.
            lblBanner.Location = new Point(left + (Width - left - lblBanner.Width) / 2, lblBanner.Location.Y);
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
            this.lblBanner = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblBanner
            // 
            this.lblBanner.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBanner.ForeColor = System.Drawing.Color.DimGray;
            this.lblBanner.Location = new System.Drawing.Point(0, 200);
            this.lblBanner.Name = "lblBanner";
            this.lblBanner.Size = new System.Drawing.Size(400, 30);
            this.lblBanner.TabIndex = 0;
            this.lblBanner.Text = "Loading ...";
            this.lblBanner.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LoadingUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblBanner);
            this.Name = "LoadingUC";
            this.Size = new System.Drawing.Size(700, 500);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
