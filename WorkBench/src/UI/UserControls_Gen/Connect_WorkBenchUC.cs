/*
 * Manages the connection settings screen, which has a strip of three drawn tabs (programming port,
 * RTU, TCP), each with its own content panel, and a connect button below the visible panel.
 * Clicking a tab goes through a hit test against the tab rectangles recorded while drawing, then
 * through SelectTab, which redraws the strip, shows the matching panel and moves the button and
 * resizes the control to fit. On construction, saved settings are read from the database into the
 * panels and into the static TcpRtuWrap connection values. SaveConSett later copies the chosen
 * tab's values back to TcpRtuWrap and saves them. The child panels' events are forwarded to the
 * base control's help scrolling.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using WorkBench.ComClasses;

using Define;
using Define.ModbusMaster;

namespace WorkBench.UI.UserControls_Gen
{
    public class Connect_WorkBenchUC : WorkBench.UI.Configurator.ContentUC
    {
        public Connect_WorkBenchUC()
        {
            // This must run first so that pnlConnect exists before AssignConSettFromDB calls
            // SelectTab, which positions it.
            InitializeComponent();
            // SelectTab adds several images and then calls Redraw itself once they are all in
            // place.
            this.custPB_TopNavTabs.AutomaticRedraw = false;
            this.custPB_TopNavTabs.Parent = this;
            this.custPB_TopNavTabs.Location = new Point(0, 0);
            this.custPB_TopNavTabs.MouseClick += new MouseEventHandler(this.custPB_TopNavTabs_MouseClick);

            // The three panel fields are set by their initializers before this constructor body
            // runs, so none of these entries is null here.
            allContentUCs = new Configurator.ContentUC[] { this.prog, this.rtu, this.tcp };

            foreach (var uc in allContentUCs)
            {
                uc.Parent = this;
                uc.Visible = false;
                uc.ToggleDivVisEvent += new EventHandler<Define.Utilities.EventArgs<string, bool>>(this.uc_ToggleDivVisEvent);
                uc.SelectDivEvent += new EventHandler<Define.Utilities.EventArgs<string, bool>>(this.uc_SelectDivEvent);
            }

            this.tcp.SizeChanged += new EventHandler(this.tcp_SizeChanged);
            this.prog.cmbCOM.DropDown += new EventHandler(this.cmbCOM_Prog_DropDown);
            this.rtu.cmbCOM.DropDown += new EventHandler(this.cmbCOM_RTU_DropDown);
            // This reads the stored settings and selects the stored tab, which also sets the
            // initial layout.
            this.AssignConSettFromDB();

            // Until this flag is set, SaveConSett returns true without writing anything.
            hasLoaded = true;
        }

        private void uc_ToggleDivVisEvent(object sender, Define.Utilities.EventArgs<string, bool> e)
        {
            this.ToggleDivVis(e.value1, e.value2);
        }

        private void uc_SelectDivEvent(object sender, Define.Utilities.EventArgs<string, bool> e)
        {
            // Only requests whose flag is true scroll to and select the named div.
            if (e.value2)
            {
                this.ScrollToDivAndSelect(e.value1);
            }
        }

        private Connection.Connect_Prog prog = new Connection.Connect_Prog();
        private Connection.Connect_RTU rtu = new Connection.Connect_RTU();
        private Connection.Connect_TCP tcp = new Connection.Connect_TCP();

        private CustomPictureBoxUC custPB_TopNavTabs = new CustomPictureBoxUC();
        /// <summary>
        /// Starts as NONE_SELECTED and is set only by SelectTab.
        /// </summary>
        private ConType _selectedConType = ConType.NONE_SELECTED;
        public ConType selectedConType
        {
            get
            {
                return this._selectedConType;
            }
        }
        public event EventHandler ConnectClicked;
        public event EventHandler TabChanged;
        public bool isRepair = false;

        // Bounding Rect Data
        private List<object[]> tabBoundaries = new List<object[]>();

        // Content UCs
        private readonly string id_prog = "progport";
        private readonly string id_rtu = "rtu";
        private readonly string id_tcp = "tcp";
        /// <summary>
        /// These ids name the help divs that SelectHelpTitle scrolls to for each tab.
        /// </summary>
        public static readonly string id_scanLan = "scan-lan";

        private Configurator.ContentUC[] allContentUCs;

        #region Control Methods

        // Called from mouse click event
        private void custPB_TopNavTabs_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ConType selectedTab = ConType.NONE_SELECTED;

            for (int i = 0; i < tabBoundaries.Count; i++)
            {
                int leftX = (int)tabBoundaries[i][1];
                int rightX = (int)tabBoundaries[i][2];
                int topY = (int)tabBoundaries[i][3];
                int bottomY = (int)tabBoundaries[i][4];

                // Is the mouse click within the bounding rect?
                if (e.X >= leftX && e.X <= rightX && e.Y >= topY && e.Y <= bottomY)
                {
                    selectedTab = (ConType)tabBoundaries[i][0];
                    break;
                }
            }
            // Do nothing if not found
            if (selectedTab == ConType.NONE_SELECTED)
            {
                return;
            }

            // Ignore and navigate to the help topic if duplicate click
            if (this._selectedConType == selectedTab)
            {
                this.SelectHelpTitle();
            }
            // Otherwise Process
            else
            {
                this.SelectTab(selectedTab);
            }

        }

        // Called from mouse click and when loading the settings
        private void SelectTab(ConType selectedTab)
        {
            this._selectedConType = selectedTab;

            // Clear all
            this.custPB_TopNavTabs.ClearImages();
            // The rectangles are rebuilt below, because tab widths can differ between the plain
            // and _Selected images.
            this.tabBoundaries.Clear();

            // Draw bg
            Image img = Image.FromFile(Statix.filePath_WorkBench + "bg_Connect_Tabs.png");
            // The strip takes the background image's size, so tabs drawn later are bottom-aligned
            // against this height.
            this.custPB_TopNavTabs.Size = img.Size;
            this.custPB_TopNavTabs.AddImage(new Bitmap(img), 0F, 0F, img.Width, img.Height, 0);

            // Draw Tabs and record boundaries of the clickable areas
            int nextTabLocX = 10;

            // Draws ConType values 0, 1 and 2 in that order; the tab whose numeric value equals
            // selectedTab uses its _Selected image.
            for (int i = 0; i < 3; i++)
            {

                bool selected = i == (int)selectedTab;
                AddTabAndClickBoundaries((ConType)i, selected, ref nextTabLocX);
            }

            // Refresh imgs
            this.custPB_TopNavTabs.Redraw();

            // Show Content Panel
            this.AddContentPanel(selectedTab);

            // Fire Tab changed event
            if (this.TabChanged != null) this.TabChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Draws one tab at nextTabLocX, records its clickable rectangle, and advances nextTabLocX
        /// past it plus a 10 px gap.
        /// </summary>
        private void AddTabAndClickBoundaries(ConType tab, bool isSelected, ref int nextTabLocX)
        {
            // Determine file name
            string imgName = "";
            switch (tab)
            {
                case ConType.PROG_PORT: imgName = "subTab_Connect_ProgPort"; break;
                case ConType.RTU: imgName = "subTab_Connect_RTU"; break;
                case ConType.TCP: imgName = "subTab_Connect_TCP"; break;
                case ConType.MODEM: imgName = "subTab_Connect_Modem"; break;
            }


            // A ConType with no image is skipped entirely: nothing is drawn, no rectangle is
            // recorded and x does not advance.
            if (imgName == "") return;

            if (isSelected) imgName += "_Selected";
            imgName += ".png";

            Image img = Image.FromFile(Statix.filePath_WorkBench + imgName);

            int nextImgLocX = nextTabLocX;
            // This places the tab so its bottom edge meets the bottom of the strip; a 30 px tab on
            // a 40 px strip sits at y 10.
            int nextImgLocY = this.custPB_TopNavTabs.Height - img.Height;
            this.custPB_TopNavTabs.AddImage(new Bitmap(img), nextImgLocX, nextImgLocY, img.Width, img.Height, 0);

            this.tabBoundaries.Add(new object[] { tab, nextImgLocX, nextImgLocX + img.Width, nextImgLocY, nextImgLocY + img.Height });

            nextTabLocX = nextTabLocX + img.Width + 10;
        }

        // Called from SelectTab()
        private void AddContentPanel(ConType selectedTab)
        {
            UserControl uc = null;

            switch (selectedTab)
            {
                case ConType.PROG_PORT: uc = prog; break;
                case ConType.RTU: uc = rtu; break;
                case ConType.TCP: uc = tcp; break;
            }

            // For a type without a panel, the panel that was visible stays shown and the layout is
            // left as it was.
            if (uc == null)
            {
                return;
            }

            // Position below the nav bar
            uc.Location = new Point(0, this.custPB_TopNavTabs.Location.Y + this.custPB_TopNavTabs.Height);

            // Hide the others
            for (int i = 0; i < this.allContentUCs.Length; i++)
            {
                // Exactly the chosen panel is made visible and all others are hidden.
                this.allContentUCs[i].Visible = this.allContentUCs[i] == uc;
            }

            // Position connect btn and resize this uc accordingly
            this.PositionConnectBtnAndResizeUC(uc);

        }

        private void PositionConnectBtnAndResizeUC(UserControl visibleTab)
        {
            // Places the connect panel 30 px under the visible tab; with a 40 px strip and a 200
            // px tab at y 40, it lands at y 270.
            this.pnlConnect.Location = new Point(this.pnlConnect.Location.X, visibleTab.Location.Y + visibleTab.Height + 30);
            // Continuing that example, a 40 px connect panel at y 270 makes this control 312 px
            // tall, leaving a 2 px margin.
            this.Size = new Size(this.Width, this.pnlConnect.Location.Y + this.pnlConnect.Height + 2);
        }

        /// <summary>
        /// The TCP panel can change height, so the button and this control's size are recomputed,
        /// but only while that panel is shown.
        /// </summary>
        private void tcp_SizeChanged(object sender, EventArgs e)
        {
            if (this._selectedConType == ConType.TCP)
            {
                this.PositionConnectBtnAndResizeUC(this.tcp);
            }
        }

        #endregion

        #region Scrolling

        public void CustomizeHTML()
        {
            this.SelectHelpTitle();
        }

        /// <summary>
        /// With no tab selected, no scrolling happens.
        /// </summary>
        private void SelectHelpTitle()
        {
            if (this._selectedConType == ConType.PROG_PORT)
            {
                this.ScrollToDivAndSelect(this.id_prog);
            }
            else if (this._selectedConType == ConType.RTU)
            {
                this.ScrollToDivAndSelect(this.id_rtu);
            }
            else if (this._selectedConType == ConType.TCP)
            {
                this.ScrollToDivAndSelect(this.id_tcp);
            }
        }

        #endregion

        #region Save/Read Conn Sett

        private bool hasLoaded = false;
        // Called on initalize
        private bool AssignConSettFromDB()
        {
            var lastConSett = DBMethods.ReadConSett();

            // The station id comes from the database and is cast to decimal for the control's
            // Value.
            rtu.numStatID.Value = (decimal)lastConSett.statID_RTU;

            // Don't overwrite current or default settings, unless the database values are not the default valeus
            if (lastConSett.lastBaudRate != -1) TcpRtuWrap.baud = lastConSett.lastBaudRate;

            tcp.numStatID.Value = (decimal)lastConSett.statID_TCP;
            tcp.numTimeout.Value = (decimal)lastConSett.timeout_TCP;
            tcp.txtIPAdd.Text = lastConSett.IP_TCP;
            tcp.numPort.Value = (decimal)lastConSett.port_TCP;

            // Get Com Ports
            List<ComPort> comPorts = RTUfunctions.GetSerialPortsStrippedOfNonAlphanumerics();

            // Sort and relist with only "silabs"
            // Also keep track of drop down text
            this.prog.cmbCOM.Items.Clear();
            this.rtu.cmbCOM.Items.Clear();

            for (int i = 0; i < comPorts.Count; i++)
            {
                string port = comPorts[i].portName;

                // The programming port list holds only CP210x ports, so its matching index is the
                // last added item rather than i.
                if (comPorts[i].isCP210x)
                {
                    this.prog.cmbCOM.Items.Add(port);

                    if (port == lastConSett.comPort_Prog)
                    {
                        this.prog.cmbCOM.SelectedIndex = this.prog.cmbCOM.Items.Count - 1;
                    }
                }

                // The RTU list holds every port in the same order as comPorts, so index i matches
                // the item just added.
                this.rtu.cmbCOM.Items.Add(port);
                if (port == lastConSett.comPort_RTU)
                {
                    this.rtu.cmbCOM.SelectedIndex = i;
                }
            }

            // See if either has nothing selected
            if (this.prog.cmbCOM.SelectedItem == null && this.prog.cmbCOM.Items.Count > 0)
            {
                this.prog.cmbCOM.SelectedIndex = 0;
            }
            if (this.rtu.cmbCOM.SelectedItem == null && this.rtu.cmbCOM.Items.Count > 0)
            {
                this.rtu.cmbCOM.SelectedIndex = 0;
            }

            // Make sure we cannot accidentally connect to another port if this form's settings are to be maintained anyway
            TcpRtuWrap.conType = lastConSett.conType;

            // Also displays appropriate uc for when user is on this screen
            this.SelectTab(lastConSett.conType);

            // Assign general vars
            if (TcpRtuWrap.conType == ConType.PROG_PORT)
            {
                TcpRtuWrap.stationID = 1;
                TcpRtuWrap.timeout = 500;
            }
            else if (TcpRtuWrap.conType == ConType.RTU)
            {
                TcpRtuWrap.stationID = (byte)rtu.numStatID.Value;
                TcpRtuWrap.timeout = 500;
            }
            else if (TcpRtuWrap.conType == ConType.TCP)
            {
                TcpRtuWrap.stationID = (byte)tcp.numStatID.Value;
                TcpRtuWrap.timeout = (int)tcp.numTimeout.Value;
                TcpRtuWrap.ipAdd = tcp.txtIPAdd.Text;
                TcpRtuWrap.TCPport = (int)tcp.numPort.Value;
            }

            // This always returns true; failures in the calls above are not caught here.
            return true;
        }



        // Called from SaveConSett()
        private bool AssignSettings()
        {
            switch (this._selectedConType)
            {
                case ConType.PROG_PORT:
                    if (this.prog.cmbCOM.SelectedItem == null)
                    {
                        return false;
                    }

                    TcpRtuWrap.stationID = 1;
                    TcpRtuWrap.timeout = 500;

                    TcpRtuWrap.comPort = this.prog.cmbCOM.SelectedItem.ToString();

                    break;

                case ConType.RTU:

                    if (this.rtu.cmbCOM.SelectedItem == null)
                    {
                        return false;
                    }

                    TcpRtuWrap.stationID = (byte)this.rtu.numStatID.Value;
                    TcpRtuWrap.timeout = 500;

                    // Do not allow empty com port
                    if (this.rtu.cmbCOM.SelectedItem != null) TcpRtuWrap.comPort = this.rtu.cmbCOM.SelectedItem.ToString();

                    break;

                case ConType.TCP:

                    TcpRtuWrap.stationID = (byte)this.tcp.numStatID.Value;
                    TcpRtuWrap.timeout = (int)this.tcp.numTimeout.Value;
                    // TCP reads the panel's selectedIP here, while the constructor's initial copy
                    // reads txtIPAdd.Text.
                    TcpRtuWrap.ipAdd = this.tcp.selectedIP;
                    TcpRtuWrap.TCPport = (int)this.tcp.numPort.Value;

                    break;
            }

            return true;
        }

        /// <summary>
        /// This returns false if the chosen COM tab has no port; otherwise it returns the database
        /// save result, with every tab's values stored, not just the chosen tab's.
        /// </summary>
        public bool SaveConSett()
        {
            if (!hasLoaded) return true;
            if (!AssignSettings()) return false;

            return DBMethods.SaveConSett(new ConSettClass()
            {
                conType = TcpRtuWrap.conType = _selectedConType,

                statID_Prog = 1,
                comPort_Prog = prog.cmbCOM.SelectedItem == null ? "" : prog.cmbCOM.SelectedItem.ToString(),

                statID_RTU = (int)rtu.numStatID.Value,
                comPort_RTU = rtu.cmbCOM.SelectedItem == null ? "" : rtu.cmbCOM.SelectedItem.ToString(),

                statID_TCP = (int)tcp.numStatID.Value,
                timeout_TCP = (int)tcp.numTimeout.Value,
                IP_TCP = tcp.selectedIP,
                port_TCP = (int)tcp.numPort.Value
            });

        }

        #endregion

        private void pnlConnect_Click(object sender, EventArgs e)
        {
            // Any running TCP scan is cancelled before listeners are told to connect.
            this.tcp.CancelScan();

            if (this.ConnectClicked != null) this.ConnectClicked(this, EventArgs.Empty);
        }

        public void CancelTCPScan()
        {
            this.tcp.CancelScan();
        }

        private void cmbCOM_Prog_DropDown(object sender, EventArgs e)
        {
            this.Gen_DropDown(sender, true);
        }

        private void cmbCOM_RTU_DropDown(object sender, EventArgs e)
        {
            this.Gen_DropDown(sender, false);
        }

        /// <summary>
        /// Rebuilds a port list each time it drops down, so ports plugged in later appear;
        /// addSilabsOnly limits it to CP210x ports.
        /// </summary>
        private void Gen_DropDown(object sender, bool addSilabsOnly)
        {
            ComboBox cmb = (ComboBox)sender;
            // The old item is kept before Clear so it can be matched again by its text.
            object old = cmb.SelectedItem;

            cmb.Items.Clear();

            List<ComPort> comPorts = RTUfunctions.GetSerialPortsStrippedOfNonAlphanumerics();
            for (int i = 0; i < comPorts.Count; i++)
            {
                if (addSilabsOnly && !comPorts[i].isCP210x) continue;

                string port = comPorts[i].portName;

                cmb.Items.Add(port);

                // If the previous port is gone, nothing stays selected after the rebuild.
                if (old != null && port == old.ToString()) cmb.SelectedIndex = cmb.Items.Count - 1;

            }
        }

        /// <summary>
        /// Forwards the id carried by a single-string event to the base control's scroll and
        /// select.
        /// </summary>
        private void ScrollToId(object sender, Define.Utilities.EventArgs<string> e)
        {
            this.ScrollToDivAndSelect(e.value);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Panel pnlConnect;

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose and only if it was
            // created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the connect panel with its background image from resources; the 476 by 63 size
        /// given here is replaced as soon as a tab is selected.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Connect_WorkBenchUC));
            this.pnlConnect = new Panel();
            this.SuspendLayout();
            // 
            // pnlConnect
            // 
            this.pnlConnect.BackColor = Color.Transparent;
            this.pnlConnect.BackgroundImage = ((Image)(resources.GetObject("pnlConnect.BackgroundImage")));
            this.pnlConnect.Location = new Point(20, 10);
            this.pnlConnect.Name = "pnlConnect";
            this.pnlConnect.Size = new Size(133, 40);
            this.pnlConnect.TabIndex = 80;
            this.pnlConnect.Click += new EventHandler(this.pnlConnect_Click);
            // 
            // Connect_WorkBenchUC
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.pnlConnect);
            this.Name = "Connect_WorkBenchUC";
            this.Size = new Size(476, 63);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
