using System;
using System.Drawing;
using System.Windows.Forms;
using Define.ModbusMaster;
using WorkBench.UserControls;

namespace WorkBench
{
    /// <summary>
    /// The program's window: MainUC fills it. Its header moves the window when dragged, maximises
    /// or restores it on a double click, and closes it once an update has been handed to the
    /// Update Utility.
    /// </summary>
    public class MainForm : Form
    {
        public MainUC mainUC;
        private Timer timerDrag;
        private Point dragStartCursor;
        private Point dragStartLocation;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// isInternalVersion: ZENBENCH starts with it set when "true" is among the arguments.
        /// </summary>
        public MainForm(bool isInternalVersion)
        {
            Statix.isInternalVersion = isInternalVersion;

            InitializeComponent();

            MainUC.ThisClose += new EventHandler(MainUC_ThisClose);
            MainUC.ClickDrag += new EventHandler(MainUC_ClickDrag);
            MainUC.ToggleMaximize += new EventHandler(MainUC_ToggleMaximize);
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            mainUC.Shown();
        }

        /// <summary>
        /// Polling stops and the link to the device is released before the window goes.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Statix.appStateIsConnOrPausedConn)
            {
                mainUC.Disconnect(true);
            }
            else
            {
                mainUC.TogglePolling(false);
            }
            TcpRtuWrap.CloseConnections();
        }

        private void MainUC_ThisClose(object sender, EventArgs e)
        {
            this.Close();
        }

        private void MainUC_ToggleMaximize(object sender, EventArgs e)
        {
            this.WindowState = (this.WindowState == FormWindowState.Maximized) ? FormWindowState.Normal : FormWindowState.Maximized;
        }

        /// <summary>
        /// The window follows the cursor until the left button is let go.
        /// </summary>
        private void MainUC_ClickDrag(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Maximized) return;

            dragStartCursor = Cursor.Position;
            dragStartLocation = this.Location;
            timerDrag.Start();
        }

        private void timerDrag_Tick(object sender, EventArgs e)
        {
            if ((Control.MouseButtons & MouseButtons.Left) == 0)
            {
                timerDrag.Stop();
                return;
            }
            Point cursor = Cursor.Position;
            this.Location = new Point(dragStartLocation.X + cursor.X - dragStartCursor.X, dragStartLocation.Y + cursor.Y - dragStartCursor.Y);
        }

        /// <summary>
        /// MainUC's events are static: this window takes its handlers back.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                MainUC.ThisClose -= new EventHandler(MainUC_ThisClose);
                MainUC.ClickDrag -= new EventHandler(MainUC_ClickDrag);
                MainUC.ToggleMaximize -= new EventHandler(MainUC_ToggleMaximize);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainUC = new WorkBench.UserControls.MainUC();
            this.timerDrag = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // mainUC
            // 
            this.mainUC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainUC.Location = new System.Drawing.Point(0, 0);
            this.mainUC.Name = "mainUC";
            // 
            // timerDrag
            // 
            this.timerDrag.Interval = 15;
            this.timerDrag.Tick += new System.EventHandler(this.timerDrag_Tick);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(960, 680);
            this.Controls.Add(this.mainUC);
            this.Icon = WorkBench.Properties.Resources.WorkBench2;
            this.MinimumSize = new System.Drawing.Size(816, 539);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = Statix.softwareName;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.ResumeLayout(false);
        }
    }
}
