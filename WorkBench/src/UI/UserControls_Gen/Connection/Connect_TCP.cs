/*
 * Holds the TCP connection settings (station address, timeout, port, IP/URL) and runs a LAN scan
 * that lists devices reported by a WiFly and an XPort discovery object. Clicking the scan panel
 * starts both discoveries and a 100 ms timer. Discovery events queue new IPs in a pending list,
 * and each timer tick moves at most one of them into the visible list, then re-lays out the panels
 * beneath it. The scanning flag gates the event handlers and the timer handler. selectedIP returns
 * the checked discovered row's IP, or the typed text when no row is checked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WorkBench.Net;

namespace WorkBench.UI.UserControls_Gen.Connection
{
    public class Connect_TCP : Configurator.ContentUC
    {
        private Panel pnlScan;
        private Label label2;
        private Label lblIP;
        private Label lblTimeout;
        private Label lblStatID;
        private Label lblPort;
        /// <summary>
        /// Designer range is 50 to 10000 ms, with a default of 500.
        /// </summary>
        public NumericUpDown numTimeout;
        /// <summary>
        /// Designer range is 1 to 255, with a default of 1.
        /// </summary>
        public NumericUpDown numStatID;
        /// <summary>
        /// Designer range is 0 to 65535; the minimum and value are left at 0.
        /// </summary>
        public NumericUpDown numPort;
        public TextBox txtIPAdd;
        private Panel pnlDiscoveredDevices;
        private Panel pnlDiscovering;
        private Panel pnlCancelScan;
        private Label label1;
        private RadioButton radIP;
        private Panel pnlTitle_Discovered;
        private Panel pnlContainer_DiscoveredTitle;
        private Panel panel2;

        /// <summary>
        /// Disposes the designer component container when disposing is true, then lets the base
        /// class dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. pnlDiscovering, pnlContainer_DiscoveredTitle and radIP start hidden.
        /// The scan logic later moves the panels by their Y coordinates, so it depends on these
        /// heights and positions.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Connect_TCP));
            this.txtIPAdd = new System.Windows.Forms.TextBox();
            this.pnlScan = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.lblIP = new System.Windows.Forms.Label();
            this.numTimeout = new System.Windows.Forms.NumericUpDown();
            this.lblTimeout = new System.Windows.Forms.Label();
            this.numStatID = new System.Windows.Forms.NumericUpDown();
            this.lblStatID = new System.Windows.Forms.Label();
            this.lblPort = new System.Windows.Forms.Label();
            this.numPort = new System.Windows.Forms.NumericUpDown();
            this.pnlDiscoveredDevices = new System.Windows.Forms.Panel();
            this.pnlDiscovering = new System.Windows.Forms.Panel();
            this.pnlCancelScan = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.radIP = new System.Windows.Forms.RadioButton();
            this.pnlTitle_Discovered = new System.Windows.Forms.Panel();
            this.pnlContainer_DiscoveredTitle = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numStatID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).BeginInit();
            this.pnlDiscovering.SuspendLayout();
            this.pnlContainer_DiscoveredTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtIPAdd
            // 
            this.txtIPAdd.Location = new System.Drawing.Point(150, 145);
            this.txtIPAdd.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
            this.txtIPAdd.Name = "txtIPAdd";
            this.txtIPAdd.Size = new System.Drawing.Size(286, 20);
            this.txtIPAdd.TabIndex = 94;
            this.txtIPAdd.Click += new System.EventHandler(this.txtIPAdd_Click);
            // 
            // pnlScan
            // 
            this.pnlScan.BackColor = System.Drawing.Color.Transparent;
            this.pnlScan.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlScan.BackgroundImage")));
            this.pnlScan.Location = new System.Drawing.Point(150, 171);
            this.pnlScan.Name = "pnlScan";
            this.pnlScan.Size = new System.Drawing.Size(129, 23);
            this.pnlScan.TabIndex = 95;
            this.pnlScan.Click += new System.EventHandler(this.pnlScan_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(20, 20);
            this.label2.MaximumSize = new System.Drawing.Size(450, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(440, 30);
            this.label2.TabIndex = 92;
            this.label2.Text = "Use this option for a connection to the controller via the TCP (Ethernet) Port ov" +
    "er the LAN or Internet.";
            // 
            // lblIP
            // 
            this.lblIP.AutoSize = true;
            this.lblIP.Location = new System.Drawing.Point(20, 148);
            this.lblIP.Name = "lblIP";
            this.lblIP.Size = new System.Drawing.Size(91, 13);
            this.lblIP.TabIndex = 93;
            this.lblIP.Text = "IP Address / URL";
            // 
            // numTimeout
            // 
            this.numTimeout.Location = new System.Drawing.Point(150, 93);
            this.numTimeout.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numTimeout.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numTimeout.Name = "numTimeout";
            this.numTimeout.Size = new System.Drawing.Size(122, 20);
            this.numTimeout.TabIndex = 91;
            this.numTimeout.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numTimeout.Value = new decimal(new int[] {
            500,
            0,
            0,
            0});
            // 
            // lblTimeout
            // 
            this.lblTimeout.AutoSize = true;
            this.lblTimeout.Location = new System.Drawing.Point(20, 95);
            this.lblTimeout.Name = "lblTimeout";
            this.lblTimeout.Size = new System.Drawing.Size(124, 13);
            this.lblTimeout.TabIndex = 90;
            this.lblTimeout.Text = "Connection Timeout (ms)";
            // 
            // numStatID
            // 
            this.numStatID.Location = new System.Drawing.Point(150, 65);
            this.numStatID.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numStatID.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numStatID.Name = "numStatID";
            this.numStatID.Size = new System.Drawing.Size(122, 20);
            this.numStatID.TabIndex = 89;
            this.numStatID.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numStatID.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblStatID
            // 
            this.lblStatID.AutoSize = true;
            this.lblStatID.Location = new System.Drawing.Point(20, 67);
            this.lblStatID.Name = "lblStatID";
            this.lblStatID.Size = new System.Drawing.Size(81, 13);
            this.lblStatID.TabIndex = 88;
            this.lblStatID.Text = "Station Address";
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(20, 121);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(26, 13);
            this.lblPort.TabIndex = 86;
            this.lblPort.Text = "Port";
            // 
            // numPort
            // 
            this.numPort.Location = new System.Drawing.Point(150, 119);
            this.numPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numPort.Name = "numPort";
            this.numPort.Size = new System.Drawing.Size(122, 20);
            this.numPort.TabIndex = 87;
            this.numPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // pnlDiscoveredDevices
            // 
            this.pnlDiscoveredDevices.AutoScroll = true;
            this.pnlDiscoveredDevices.BackColor = System.Drawing.Color.Transparent;
            this.pnlDiscoveredDevices.Location = new System.Drawing.Point(3, 254);
            this.pnlDiscoveredDevices.Name = "pnlDiscoveredDevices";
            this.pnlDiscoveredDevices.Size = new System.Drawing.Size(460, 23);
            this.pnlDiscoveredDevices.TabIndex = 97;
            // 
            // pnlDiscovering
            // 
            this.pnlDiscovering.Controls.Add(this.pnlCancelScan);
            this.pnlDiscovering.Controls.Add(this.label1);
            this.pnlDiscovering.Location = new System.Drawing.Point(0, 200);
            this.pnlDiscovering.Name = "pnlDiscovering";
            this.pnlDiscovering.Size = new System.Drawing.Size(371, 20);
            this.pnlDiscovering.TabIndex = 98;
            this.pnlDiscovering.Visible = false;
            // 
            // pnlCancelScan
            // 
            this.pnlCancelScan.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlCancelScan.BackgroundImage")));
            this.pnlCancelScan.Location = new System.Drawing.Point(131, 2);
            this.pnlCancelScan.Name = "pnlCancelScan";
            this.pnlCancelScan.Size = new System.Drawing.Size(14, 14);
            this.pnlCancelScan.TabIndex = 1;
            this.pnlCancelScan.Click += new System.EventHandler(this.pnlCancelScan_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(149, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Searching...";
            // 
            // radIP
            // 
            this.radIP.AutoSize = true;
            this.radIP.Checked = true;
            this.radIP.Location = new System.Drawing.Point(132, 149);
            this.radIP.Name = "radIP";
            this.radIP.Size = new System.Drawing.Size(14, 13);
            this.radIP.TabIndex = 99;
            this.radIP.TabStop = true;
            this.radIP.UseVisualStyleBackColor = true;
            this.radIP.Visible = false;
            this.radIP.CheckedChanged += new System.EventHandler(this.radIP_CheckChanged);
            // 
            // pnlTitle_Discovered
            // 
            this.pnlTitle_Discovered.BackColor = System.Drawing.Color.Transparent;
            this.pnlTitle_Discovered.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlTitle_Discovered.BackgroundImage")));
            this.pnlTitle_Discovered.Location = new System.Drawing.Point(132, 3);
            this.pnlTitle_Discovered.Name = "pnlTitle_Discovered";
            this.pnlTitle_Discovered.Size = new System.Drawing.Size(105, 11);
            this.pnlTitle_Discovered.TabIndex = 100;
            // 
            // pnlContainer_DiscoveredTitle
            // 
            this.pnlContainer_DiscoveredTitle.Controls.Add(this.panel2);
            this.pnlContainer_DiscoveredTitle.Controls.Add(this.pnlTitle_Discovered);
            this.pnlContainer_DiscoveredTitle.Location = new System.Drawing.Point(0, 226);
            this.pnlContainer_DiscoveredTitle.Name = "pnlContainer_DiscoveredTitle";
            this.pnlContainer_DiscoveredTitle.Size = new System.Drawing.Size(460, 22);
            this.pnlContainer_DiscoveredTitle.TabIndex = 101;
            this.pnlContainer_DiscoveredTitle.Visible = false;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Silver;
            this.panel2.Location = new System.Drawing.Point(132, 18);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(304, 1);
            this.panel2.TabIndex = 101;
            // 
            // Connect_TCP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlContainer_DiscoveredTitle);
            this.Controls.Add(this.radIP);
            this.Controls.Add(this.pnlDiscovering);
            this.Controls.Add(this.pnlDiscoveredDevices);
            this.Controls.Add(this.txtIPAdd);
            this.Controls.Add(this.pnlScan);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblIP);
            this.Controls.Add(this.numTimeout);
            this.Controls.Add(this.lblTimeout);
            this.Controls.Add(this.numStatID);
            this.Controls.Add(this.lblStatID);
            this.Controls.Add(this.lblPort);
            this.Controls.Add(this.numPort);
            this.Name = "Connect_TCP";
            this.Size = new System.Drawing.Size(476, 312);
            ((System.ComponentModel.ISupportInitialize)(this.numTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numStatID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).EndInit();
            this.pnlDiscovering.ResumeLayout(false);
            this.pnlDiscovering.PerformLayout();
            this.pnlContainer_DiscoveredTitle.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created on the first scan and then reused, so the discovery handlers are subscribed only
        /// once.
        /// </summary>
        private WiFlyDiscovery wiflyDiscovery = null;
        private XPortDiscovery xportDiscovery = null;
        /// <summary>
        /// Reset when a scan starts and each time a row is shown; the timer handler measures the
        /// spacer from this moment.
        /// </summary>
        private DateTime dtLastDiscovery = DateTime.Now;
        /// <summary>
        /// 1.5 s between rows. If three devices arrive within 200 ms, they appear roughly 1.5 s,
        /// 3.0 s and 4.5 s after the scan starts, each delayed by up to one 100 ms tick.
        /// </summary>
        private TimeSpan tsDiscoverySpacer = new TimeSpan(0, 0, 0, 1, 500);  // (days, hours, minutes, seconds, milliseconds)

        private Timer scanLanTimer = new Timer();
        /// <summary>
        /// Devices that have been reported but not yet shown. The timer always takes index 0, so
        /// they appear in arrival order.
        /// </summary>
        private List<DiscoveredDevice> pendingDiscoveredDevices = new List<DiscoveredDevice>();
        /// <summary>
        /// Devices already shown. This list is never cleared, so rows and duplicate checks carry
        /// over from one scan to the next.
        /// </summary>
        private List<DiscoveredDevice> discoveredDevices = new List<DiscoveredDevice>();


        private bool scanning = false;

        private List<string[]> ipOrMacToNameMapping = new List<string[]>();

        public Connect_TCP()
        {
            InitializeComponent();

            this.scanLanTimer.Tick += new System.EventHandler(this.scanLanTimer_Tick);

            // Trims the height to end just below the scan button (171 + 23 + 2 = 196 with the
            // designer layout), which hides the discovery panels at Y 200 and below.
            this.Size = new System.Drawing.Size(this.Width, this.pnlScan.Location.Y + this.pnlScan.Height + 2);
        }

        public void CancelScan()
        {
            // scanning only becomes true in pnlScan_Click after both discovery objects exist, so
            // this guard also keeps the Stop calls below from running on null fields.
            if (!this.scanning) return;

            // Cancel the LAN scan
            this.scanning = false;
            // The timer is not stopped; its handler returns early once scanning is false.
            this.wiflyDiscovery.Stop();
            this.xportDiscovery.Stop();
            this.pnlDiscovering.Visible = false;

            // Picks the X position for the scan button: its current X, or the discovered-title X
            // when rows are shown. It then takes over the row where the Searching indicator sat.
            int newY = this.pnlScan.Location.X;
            if (this.discoveredDevices.Count > 0)
                newY = this.pnlTitle_Discovered.Location.X;

            this.pnlScan.Location = new System.Drawing.Point(newY, this.pnlDiscovering.Location.Y);
            this.pnlScan.Visible = true;
        }

        #region Properties
        public string selectedIP
        {
            get
            {
                // Returns the first checked row's IP. DiscoveredDevice_Checked keeps at most one
                // row checked, so this is the user's pick; otherwise the typed IP/URL is used.
                foreach (DiscoveredDevice dd in this.discoveredDevices)
                {
                    if (dd.isChecked)
                        return dd.ip;
                }
                return this.txtIPAdd.Text;
            }
        }

        #endregion

        #region Handlers

        private void pnlScan_Click(object sender, EventArgs e)
        {
            if (this.wiflyDiscovery == null)
            {
                this.wiflyDiscovery = new WiFlyDiscovery();
                this.wiflyDiscovery.WiFlyDiscovered += new System.EventHandler<Define.Utilities.EventArgs<string, string, Define.ProductInfo.DeviceType>>(this.WiFlyDiscovered);
            }

            if (this.xportDiscovery == null)
            {
                this.xportDiscovery = new XPortDiscovery();
                this.xportDiscovery.DeviceDiscovered += new System.EventHandler<Define.Utilities.EventArgs<string, string>>(this.XportDiscovered);
            }
            
            // Scrolls the containing view to the scan section before the panels change.
            this.ScrollToDivAndSelect(Connect_WorkBenchUC.id_scanLan);
            
            // Set before Start so that events raised as soon as discovery begins are accepted.
            this.scanning = true;
            this.dtLastDiscovery = DateTime.Now;
            this.pnlScan.Visible = false;
            // The Searching indicator takes the row of the now-hidden scan button.
            this.pnlDiscovering.Location = new System.Drawing.Point(this.pnlDiscovering.Location.X, this.pnlScan.Location.Y);
            this.pnlDiscovering.Visible = true;
            this.wiflyDiscovery.Start();
            this.xportDiscovery.Start();
            this.scanLanTimer.Interval = 100;
            this.scanLanTimer.Start();

            Define.Utilities.Helper.InvalidateAndRefreshControl(this);
        }

        private void pnlCancelScan_Click(object sender, EventArgs e)
        {
            this.CancelScan();
        }

        /// <summary>
        /// The MAC value is read but not stored; each row gets an empty name.
        /// </summary>
        private void WiFlyDiscovered(object sender, Define.Utilities.EventArgs<string, string, Define.ProductInfo.DeviceType> e)
        {
            // Only add devices if we are actively scanning the LAN
            if (!this.scanning) return;

            string ip      = e.value1;
            string mac     = e.value2;
            Define.ProductInfo.DeviceType deviceType = e.value3;

            // Make sure the ip doesn't already exist in the lists
            if (IPExistsInLists(ip)) return;
            
            // Only queued here; the timer tick creates the visible row.
            this.pendingDiscoveredDevices.Add(new DiscoveredDevice(ip, "", deviceType, DiscoveredDevice.TCPType.WIFI));
        }

        private void XportDiscovered(object sender, Define.Utilities.EventArgs<string, string> e)
        {
            // Only add devices if we are actively scanning the LAN
            if (!this.scanning) return;

            string ip = e.value1;
            string mac = e.value2;

            // Make sure the ip doesn't already exist in the lists
            if (IPExistsInLists(ip)) return;

            // XPort events carry no device type, so DeviceType.NULL and the Ethernet connection
            // type are used.
            this.pendingDiscoveredDevices.Add(new DiscoveredDevice(ip, "", Define.ProductInfo.DeviceType.NULL, DiscoveredDevice.TCPType.ETHERNET));
        }

        // Verify that the ip does not already exist in one of the lists
        private bool IPExistsInLists(string ip)
        {
            // Checks both the pending and the shown lists, so an IP reported by both discoveries,
            // or more than once, gets a single row.
            foreach (DiscoveredDevice device in this.pendingDiscoveredDevices)
            {
                if (device.ip.Equals(ip))
                    return true;
            }

            foreach (DiscoveredDevice device in this.discoveredDevices)
            {
                if (device.ip.Equals(ip))
                    return true;
            }

            return false;
        }

        // This method will pop devices out of the pendingDiscoveredDevices list and give them a spot on the Interface
        // This is mostly aesthetic for a rippling effect instead of all the results coming up at once
        private void scanLanTimer_Tick(object sender, EventArgs e)
        {
            // Only add devices if we are actively scanning the LAN
            if (!this.scanning) return;

            if (this.pendingDiscoveredDevices.Count <= 0) return;

            // With a 100 ms timer and a 1.5 s spacer, about 15 ticks pass before the next row can
            // appear.
            if (DateTime.Now < this.dtLastDiscovery + this.tsDiscoverySpacer) return;
            this.dtLastDiscovery = DateTime.Now;

            // Make visible the radio button to use a manual entry of an IP
            this.radIP.Visible = true;

            // Pop off the next discovered IP
            DiscoveredDevice device = new DiscoveredDevice(pendingDiscoveredDevices[0].ip, pendingDiscoveredDevices[0].name, pendingDiscoveredDevices[0].deviceType, pendingDiscoveredDevices[0].connType);
            // Subscribing only on the displayed copy means the pending entry needs no handler.
            device.Checked += new System.EventHandler(DiscoveredDevice_Checked);
            this.discoveredDevices.Add(device);
            this.pendingDiscoveredDevices.RemoveAt(0);

            // Add a row in the Discovered Devices Panel
            device.Parent = this.pnlDiscoveredDevices;
            int paddingFromTop = 0;
            // Stacks rows directly below the previous one; the first row sits at Y 0.
            if (this.discoveredDevices.Count > 1)
            {
                DiscoveredDevice prevDevice = (DiscoveredDevice)this.discoveredDevices[this.discoveredDevices.Count - 2];
                paddingFromTop = prevDevice.Location.Y + prevDevice.Height;
            }
            device.Location = new System.Drawing.Point(0, paddingFromTop);

            // Adjust the sizes/locations of the Containers

            this.pnlContainer_DiscoveredTitle.Location = new System.Drawing.Point(0, this.pnlScan.Location.Y);
            this.pnlContainer_DiscoveredTitle.Visible = true;

            this.pnlDiscoveredDevices.Location = new System.Drawing.Point(0, this.pnlContainer_DiscoveredTitle.Location.Y + this.pnlContainer_DiscoveredTitle.Height);
            // The list grows to the bottom of the last row plus 2, so every row is visible without
            // scrolling.
            this.pnlDiscoveredDevices.Size = new System.Drawing.Size(this.pnlDiscoveredDevices.Width, device.Location.Y + device.Height + 2);

            this.pnlDiscovering.Location = new System.Drawing.Point( this.pnlDiscovering.Location.X, this.pnlDiscoveredDevices.Location.Y + this.pnlDiscoveredDevices.Height);

            // Resizes the whole control to end just below the Searching indicator, which now sits
            // under the list.
            this.Size = new System.Drawing.Size(this.Width, this.pnlDiscovering.Location.Y + this.pnlDiscovering.Height + 2);
            Define.Utilities.Helper.InvalidateAndRefreshControl(this);
        }

        // Make sure only one device at a time is checked
        private void DiscoveredDevice_Checked(object sender, EventArgs e)
        {
            // A checked row replaces the manual entry, so the hidden or shown IP radio is cleared.
            this.radIP.Checked = false;

            foreach (DiscoveredDevice device in this.discoveredDevices)
            {
                if (device != (DiscoveredDevice)sender)
                    device.Uncheck();
            }
        }

        private void radIP_CheckChanged(object sender, EventArgs e)
        {
            // CheckedChanged also fires on uncheck. Returning here stops the uncheck from
            // DiscoveredDevice_Checked from clearing the row that was just picked.
            if (!this.radIP.Checked) return;

            // Uncheck all of the discoveredDevices
            foreach (DiscoveredDevice device in this.discoveredDevices)
            {
                device.Uncheck();
            }
        }

        /// <summary>
        /// Clicking the text box selects manual entry. radIP's handler then unchecks every row, so
        /// selectedIP falls back to the typed text.
        /// </summary>
        private void txtIPAdd_Click(object sender, EventArgs e)
        {
            // Check the IP radio if it is not already checked
            if (!this.radIP.Checked)
                this.radIP.Checked = true;
        }
        #endregion
    }
}
