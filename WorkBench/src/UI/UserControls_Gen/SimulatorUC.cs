/*
 * Shows a tile for each device type the product can simulate, keeps one selected device type, and
 * reports it when the simulate panel is clicked. The constructor builds the tiles from
 * Statix.productInfo.supportedDevices and lays them out three per row below the title underline.
 * It then places the simulate panel under the last tile and sizes the control to end just below
 * that panel. Tile clicks come back through DeviceSelected into SelectDevice, which stores the
 * type and updates every tile's highlight. pnlSimulate_Click raises SimulateClicked carrying the
 * stored type.
 */
using Define.ProductInfo;
using Define.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WorkBench.UI.ColorTheme;

namespace WorkBench.UI.UserControls_Gen
{
    public class SimulatorUC : System.Windows.Forms.UserControl
    {
        public event EventHandler<EventArgs<DeviceType>> SimulateClicked;

        public System.Windows.Forms.Panel pnlTitleUnderline;
        private System.Windows.Forms.Panel pnlSimulate;
        private Panel panel1;
        private DeviceType selectedDevice;
        /// <summary>
        /// Filled once in the constructor, in supportedDevices order. SelectDevice walks it to set
        /// each tile's highlight.
        /// </summary>
        private List<Simulator_DeviceContainer> deviceContainers = new List<Simulator_DeviceContainer>();

        private IContainer components = null;

        public SimulatorUC()
        {
            InitializeComponent();

            // Width is fixed at 476 before layout; the height is recomputed below from the tiles.
            this.Size = new Size(476, this.Height);

            int columns = 3;

            // Anchors are dropped while the underline is placed by hand, 20 pixels in from each
            // side and 436 wide at this width. They are then restored so the underline stretches
            // with later width changes.
            pnlTitleUnderline.Anchor = AnchorStyles.None;
            pnlTitleUnderline.Location = new Point(20, pnlTitleUnderline.Location.Y);
            pnlTitleUnderline.Size = new Size(this.Width - 40, 1);
            pnlTitleUnderline.BackColor = ConfigColors.clrUnderlines;
            pnlTitleUnderline.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            // Create the Device containers
            foreach (SupportedDevice device in Statix.productInfo.supportedDevices)
            {
                // Devices flagged as not simulatable get no tile.
                if (device.canSimulate == false) { continue; }

                Simulator_DeviceContainer deviceContainer = new Simulator_DeviceContainer(device.type);
                deviceContainers.Add(deviceContainer);
                deviceContainer.Parent = this;

                // attach events
                deviceContainer.DeviceSelected += new EventHandler(DeviceSelected);
            }

            // Position them
            Point dcStartPos = new Point(20, pnlTitleUnderline.Location.Y + pnlTitleUnderline.Height + 20);
            // The grid starts 20 pixels below the underline, with three tiles per row.
            UIHelper.PositionTileUCsAsGrid(dcStartPos, columns, 20, 15, deviceContainers.ToArray());

            // At least one simulatable device is required: with none, Count - 1 is -1 and this
            // index throws. The last tile in the list is taken as the bottom of the grid.
            Simulator_DeviceContainer lastDC = deviceContainers[deviceContainers.Count - 1];
            pnlSimulate.Location = new Point(20, lastDC.Location.Y + lastDC.Height + 30);
            // For example, a last tile ending at y=300 puts the panel at 330, and with the panel's
            // 40-pixel height the control becomes 390 tall.
            this.Size = new Size(this.Width, pnlSimulate.Location.Y + pnlSimulate.Height + 20);

            // The Zen datalogger starts selected. If it has no tile, no tile is highlighted, but it
            // is still what gets reported.
            SelectDevice(DeviceType.ZEN_LOG);
        }

        private void DeviceSelected(object sender, EventArgs e)
        {
            Simulator_DeviceContainer thisDC = (Simulator_DeviceContainer)sender;
            // A tile with no device type never changes the selection.
            if (thisDC.deviceType == DeviceType.NULL) { return; }

            SelectDevice(thisDC.deviceType);
        }

        private void SelectDevice(DeviceType deviceType)
        {
            this.selectedDevice = deviceType;

            foreach (Simulator_DeviceContainer dc in deviceContainers)
            {
                // Every tile whose type matches is highlighted and all others are cleared, so two
                // tiles of the same type would both light up.
                dc.ToggleState(dc.deviceType == selectedDevice);
            }
        }

        private void pnlSimulate_Click(object sender, EventArgs e)
        {
            // Raised only when something subscribes, and the event carries selectedDevice as its
            // value.
            if (SimulateClicked != null) { SimulateClicked(this, new EventArgs<DeviceType>(selectedDevice)); }
        }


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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimulatorUC));
            this.pnlTitleUnderline = new System.Windows.Forms.Panel();
            this.pnlSimulate = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pnlTitleUnderline
            // 
            this.pnlTitleUnderline.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlTitleUnderline.BackColor = System.Drawing.Color.DimGray;
            this.pnlTitleUnderline.Location = new System.Drawing.Point(20, 42);
            this.pnlTitleUnderline.Name = "pnlTitleUnderline";
            this.pnlTitleUnderline.Size = new System.Drawing.Size(570, 1);
            this.pnlTitleUnderline.TabIndex = 10;
            // 
            // pnlSimulate
            // 
            this.pnlSimulate.BackColor = System.Drawing.Color.Transparent;
            this.pnlSimulate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlSimulate.BackgroundImage")));
            this.pnlSimulate.Location = new System.Drawing.Point(20, 121);
            this.pnlSimulate.Name = "pnlSimulate";
            this.pnlSimulate.Size = new System.Drawing.Size(133, 40);
            this.pnlSimulate.TabIndex = 9;
            this.pnlSimulate.Click += new System.EventHandler(this.pnlSimulate_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.Location = new System.Drawing.Point(20, 20);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(236, 16);
            this.panel1.TabIndex = 11;
            // 
            // SimulatorUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlTitleUnderline);
            this.Controls.Add(this.pnlSimulate);
            this.Name = "SimulatorUC";
            this.Size = new System.Drawing.Size(610, 778);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
