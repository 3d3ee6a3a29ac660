namespace WorkBench.UserControls.Configurator.DataViewer
{
    partial class Tools_Graphs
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Tools_Graphs));
            this.pnlToolGrab = new System.Windows.Forms.Panel();
            this.pnlToolZoomIn = new System.Windows.Forms.Panel();
            this.pnlToolZoomOut = new System.Windows.Forms.Panel();
            this.pnlToolAutoScroll = new System.Windows.Forms.Panel();
            this.pnlToolScaleBoth = new System.Windows.Forms.Panel();
            this.pnlToolPrint = new System.Windows.Forms.Panel();
            this.pnlToolScaleX = new System.Windows.Forms.Panel();
            this.pnlToolScaleY = new System.Windows.Forms.Panel();
            this.pnlToolSelectZoom = new System.Windows.Forms.Panel();
            this.pnlSetY = new System.Windows.Forms.Panel();
            this.pnlSetX = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pnlToolGrab
            // 
            this.pnlToolGrab.BackColor = System.Drawing.Color.Transparent;
            this.pnlToolGrab.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlToolGrab.BackgroundImage")));
            this.pnlToolGrab.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlToolGrab.Cursor = System.Windows.Forms.Cursors.Default;
            this.pnlToolGrab.Location = new System.Drawing.Point(37, 7);
            this.pnlToolGrab.Name = "pnlToolGrab";
            this.pnlToolGrab.Size = new System.Drawing.Size(28, 28);
            this.pnlToolGrab.TabIndex = 69;
            this.pnlToolGrab.Click += new System.EventHandler(this.pnlToolGrab_Click);
            // 
            // pnlToolZoomIn
            // 
            this.pnlToolZoomIn.BackColor = System.Drawing.Color.Transparent;
            this.pnlToolZoomIn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlToolZoomIn.BackgroundImage")));
            this.pnlToolZoomIn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlToolZoomIn.Location = new System.Drawing.Point(65, 7);
            this.pnlToolZoomIn.Name = "pnlToolZoomIn";
            this.pnlToolZoomIn.Size = new System.Drawing.Size(30, 28);
            this.pnlToolZoomIn.TabIndex = 72;
            this.pnlToolZoomIn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlToolZoomIn_MouseDown);
            this.pnlToolZoomIn.MouseLeave += new System.EventHandler(this.pnlToolZoomIn_MouseLeave);
            this.pnlToolZoomIn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlToolZoomIn_MouseUp);
            // 
            // pnlToolZoomOut
            // 
            this.pnlToolZoomOut.BackColor = System.Drawing.Color.Transparent;
            this.pnlToolZoomOut.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlToolZoomOut.BackgroundImage")));
            this.pnlToolZoomOut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlToolZoomOut.Location = new System.Drawing.Point(95, 7);
            this.pnlToolZoomOut.Name = "pnlToolZoomOut";
            this.pnlToolZoomOut.Size = new System.Drawing.Size(30, 28);
            this.pnlToolZoomOut.TabIndex = 73;
            this.pnlToolZoomOut.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlToolZoomOut_MouseDown);
            this.pnlToolZoomOut.MouseLeave += new System.EventHandler(this.pnlToolZoomOut_MouseLeave);
            this.pnlToolZoomOut.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlToolZoomOut_MouseUp);
            // 
            // pnlToolAutoScroll
            // 
            this.pnlToolAutoScroll.BackColor = System.Drawing.Color.Transparent;
            this.pnlToolAutoScroll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlToolAutoScroll.BackgroundImage")));
            this.pnlToolAutoScroll.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlToolAutoScroll.Location = new System.Drawing.Point(334, 7);
            this.pnlToolAutoScroll.Name = "pnlToolAutoScroll";
            this.pnlToolAutoScroll.Size = new System.Drawing.Size(30, 28);
            this.pnlToolAutoScroll.TabIndex = 77;
            this.pnlToolAutoScroll.Click += new System.EventHandler(this.pnlToolAutoScroll_Click);
            // 
            // pnlToolScaleBoth
            // 
            this.pnlToolScaleBoth.BackColor = System.Drawing.Color.Transparent;
            this.pnlToolScaleBoth.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlToolScaleBoth.BackgroundImage")));
            this.pnlToolScaleBoth.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlToolScaleBoth.Location = new System.Drawing.Point(125, 7);
            this.pnlToolScaleBoth.Name = "pnlToolScaleBoth";
            this.pnlToolScaleBoth.Size = new System.Drawing.Size(33, 28);
            this.pnlToolScaleBoth.TabIndex = 74;
            this.pnlToolScaleBoth.Click += new System.EventHandler(this.pnlToolScaleBoth_Click);
            // 
            // pnlToolPrint
            // 
            this.pnlToolPrint.BackColor = System.Drawing.Color.Transparent;
            this.pnlToolPrint.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlToolPrint.BackgroundImage")));
            this.pnlToolPrint.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlToolPrint.Location = new System.Drawing.Point(302, 7);
            this.pnlToolPrint.Name = "pnlToolPrint";
            this.pnlToolPrint.Size = new System.Drawing.Size(32, 28);
            this.pnlToolPrint.TabIndex = 71;
            this.pnlToolPrint.Click += new System.EventHandler(this.pnlToolPrint_Click);
            // 
            // pnlToolScaleX
            // 
            this.pnlToolScaleX.BackColor = System.Drawing.Color.Transparent;
            this.pnlToolScaleX.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlToolScaleX.BackgroundImage")));
            this.pnlToolScaleX.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlToolScaleX.Location = new System.Drawing.Point(158, 7);
            this.pnlToolScaleX.Name = "pnlToolScaleX";
            this.pnlToolScaleX.Size = new System.Drawing.Size(33, 28);
            this.pnlToolScaleX.TabIndex = 75;
            this.pnlToolScaleX.Click += new System.EventHandler(this.pnlToolScaleX_Click);
            // 
            // pnlToolScaleY
            // 
            this.pnlToolScaleY.BackColor = System.Drawing.Color.Transparent;
            this.pnlToolScaleY.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlToolScaleY.BackgroundImage")));
            this.pnlToolScaleY.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlToolScaleY.Location = new System.Drawing.Point(191, 7);
            this.pnlToolScaleY.Name = "pnlToolScaleY";
            this.pnlToolScaleY.Size = new System.Drawing.Size(28, 28);
            this.pnlToolScaleY.TabIndex = 76;
            this.pnlToolScaleY.Click += new System.EventHandler(this.pnlToolScaleY_Click);
            // 
            // pnlToolSelectZoom
            // 
            this.pnlToolSelectZoom.BackColor = System.Drawing.Color.Transparent;
            this.pnlToolSelectZoom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlToolSelectZoom.BackgroundImage")));
            this.pnlToolSelectZoom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlToolSelectZoom.Location = new System.Drawing.Point(0, 7);
            this.pnlToolSelectZoom.Name = "pnlToolSelectZoom";
            this.pnlToolSelectZoom.Size = new System.Drawing.Size(37, 28);
            this.pnlToolSelectZoom.TabIndex = 70;
            this.pnlToolSelectZoom.Click += new System.EventHandler(this.pnlToolSelectZoom_Click);
            // 
            // pnlSetY
            // 
            this.pnlSetY.BackColor = System.Drawing.Color.Transparent;
            this.pnlSetY.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlSetY.BackgroundImage")));
            this.pnlSetY.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlSetY.Location = new System.Drawing.Point(261, 7);
            this.pnlSetY.Name = "pnlSetY";
            this.pnlSetY.Size = new System.Drawing.Size(41, 28);
            this.pnlSetY.TabIndex = 78;
            this.pnlSetY.Click += new System.EventHandler(this.pnlSetY_Click);
            // 
            // pnlSetX
            // 
            this.pnlSetX.BackColor = System.Drawing.Color.Transparent;
            this.pnlSetX.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlSetX.BackgroundImage")));
            this.pnlSetX.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlSetX.Location = new System.Drawing.Point(219, 7);
            this.pnlSetX.Name = "pnlSetX";
            this.pnlSetX.Size = new System.Drawing.Size(42, 28);
            this.pnlSetX.TabIndex = 79;
            this.pnlSetX.Click += new System.EventHandler(this.pnlSetX_Click);
            // 
            // Tools_Graphs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlSetX);
            this.Controls.Add(this.pnlSetY);
            this.Controls.Add(this.pnlToolGrab);
            this.Controls.Add(this.pnlToolZoomIn);
            this.Controls.Add(this.pnlToolZoomOut);
            this.Controls.Add(this.pnlToolAutoScroll);
            this.Controls.Add(this.pnlToolScaleBoth);
            this.Controls.Add(this.pnlToolPrint);
            this.Controls.Add(this.pnlToolScaleX);
            this.Controls.Add(this.pnlToolScaleY);
            this.Controls.Add(this.pnlToolSelectZoom);
            this.Name = "Tools_Graphs";
            this.Size = new System.Drawing.Size(389, 42);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlToolZoomIn;
        private System.Windows.Forms.Panel pnlToolZoomOut;
        private System.Windows.Forms.Panel pnlToolScaleBoth;
        private System.Windows.Forms.Panel pnlToolPrint;
        private System.Windows.Forms.Panel pnlToolScaleX;
        private System.Windows.Forms.Panel pnlToolScaleY;
        private System.Windows.Forms.Panel pnlSetY;
        private System.Windows.Forms.Panel pnlSetX;
        private System.Windows.Forms.Panel pnlToolGrab;
        private System.Windows.Forms.Panel pnlToolAutoScroll;
        private System.Windows.Forms.Panel pnlToolSelectZoom;
    }
}
