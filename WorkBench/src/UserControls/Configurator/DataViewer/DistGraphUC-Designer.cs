/*
 * Lays out the distribution graph's own widgets and declares the per-channel state that the rest
 * of the class shares. A graph pane fills the control, and a hidden panel at the bottom right
 * holds a 0..20 track bar whose ValueChanged handler sets the bar width. Each SetChildIndex call
 * moves its control to the front, so the last one called ends on top.
 */
using System.Windows.Forms;
using ZedGraph;
using System.Drawing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;
using WorkBench.Helpers;

namespace WorkBench.UserControls.Configurator.DataViewer
{
    public partial class DistGraphUC : GenGraphUC
    {
        #region Item Declarations


        private IContainer components = null;

        public Panel pnlGraphPane;
        private System.Windows.Forms.Label lblBarWidth;
        private TrackBar trackBar1;
        private Panel pnlBarWidthControls;
        /// <summary>
        /// One list per channel, indexed by channel number minus one. Values wait here until
        /// CompareNewValuesAndThenClearList adds the selected channel's list to the tally.
        /// </summary>
        public List<decimal>[] newValues;
        /// <summary>
        /// Sizes newValues and arrPnlChanRef in the constructor and bounds the loop in
        /// ClearNewValuesList.
        /// </summary>
        public int numChannels;

        public UserControl legendUC;

        // this panel reference array is used to simplify button event handling
        public Panel[] arrPnlChanRef;
        /// <summary>
        /// Points at the legend's own panel, assigned in AssignButtonReferencesAndTags.
        /// </summary>
        public Panel pnlShowAll;
        public Panel pnlHideAll;
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnlGraphPane = new System.Windows.Forms.Panel();
            this.lblBarWidth = new System.Windows.Forms.Label();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.pnlBarWidthControls = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.pnlBarWidthControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlGraphPane
            // 
            this.pnlGraphPane.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlGraphPane.BackColor = System.Drawing.Color.Transparent;
            this.pnlGraphPane.Location = new System.Drawing.Point(0, 0);
            this.pnlGraphPane.Name = "pnlGraphPane";
            this.pnlGraphPane.Size = new System.Drawing.Size(826, 332);
            this.pnlGraphPane.TabIndex = 17;
            // 
            // lblBarWidth
            // 
            this.lblBarWidth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBarWidth.AutoSize = true;
            this.lblBarWidth.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBarWidth.Location = new System.Drawing.Point(3, 8);
            this.lblBarWidth.Name = "lblBarWidth";
            this.lblBarWidth.Size = new System.Drawing.Size(54, 13);
            this.lblBarWidth.TabIndex = 17;
            this.lblBarWidth.Text = "Bar Width";
            // 
            // trackBar1
            // 
            this.trackBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.trackBar1.BackColor = System.Drawing.Color.Gainsboro;
            this.trackBar1.Location = new System.Drawing.Point(60, 2);
            this.trackBar1.Maximum = 20;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(79, 45);
            this.trackBar1.TabIndex = 16;
            this.trackBar1.ValueChanged += new System.EventHandler(this.trackBar1_ValueChanged);
            // 
            // pnlBarWidthControls
            // 
            this.pnlBarWidthControls.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBarWidthControls.Controls.Add(this.lblBarWidth);
            this.pnlBarWidthControls.Controls.Add(this.trackBar1);
            this.pnlBarWidthControls.Location = new System.Drawing.Point(686, 333);
            this.pnlBarWidthControls.Name = "pnlBarWidthControls";
            this.pnlBarWidthControls.Size = new System.Drawing.Size(137, 36);
            this.pnlBarWidthControls.TabIndex = 18;
            this.pnlBarWidthControls.Visible = false;
            // 
            // DistGraphUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlBarWidthControls);
            this.Controls.Add(this.pnlGraphPane);
            this.Name = "DistGraphUC";
            this.Size = new System.Drawing.Size(826, 369);
            this.Controls.SetChildIndex(this.pnlGraphPane, 0);
            this.Controls.SetChildIndex(this.pnlBarWidthControls, 0);
            this.Controls.SetChildIndex(this.pnlLegendContainer, 0);
            this.Controls.SetChildIndex(this.pnlGraphContainer, 0);
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.pnlBarWidthControls.ResumeLayout(false);
            this.pnlBarWidthControls.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
