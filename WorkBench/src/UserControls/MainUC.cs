/*
 * Defines the main user control as a fixed layout of panels: a header with logo, connection status
 * and mode buttons; a tab and toolbox strip; a left navigation column; a content area with an
 * apply footer; and a scrolling browser column on the right. InitializeComponent builds this
 * layout. Its three timers hang off the components container, so Dispose releases them.
 * SuspendDrawing and ResumeDrawing bracket bulk changes so the window repaints once. currTab
 * records the last tab in prevTab.
 */
namespace WorkBench.UserControls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using WorkBench;
    using WorkBench.UserControls.Configurator.DataViewer;
    using WorkBench.UserControls.DataViewer;

    public partial class MainUC : UserControl
    {
        /// <summary>
        /// Win32 message that turns a window's repainting off and on; wParam false stops painting,
        /// true restores it.
        /// </summary>
        private const int WM_SETREDRAW = 11;
        private const string imgStatusConnected = "status_Connected.png";
        private const string imgStatusConnectedDB = "status_Connected_DB.png";
        private const string imgStatusConnectedDBSim = "status_Connected_DB_Sim.png";
        private const string imgStatusConnectedSim = "status_Connected_Sim.png";
        private const string imgStatusDisconnected = "status_Disconnected.png";
        private const string imgStatusError = "status_Error.png";
        private Panel pnlHeader;
        private Panel pnlLogo;
        private Timer timerPoll;
        private Panel pnlApplyFooter;
        private Panel pnlApply;
        private Label lblUnappliedChanges;
        private Panel pnlTabsSideBar;
        private Panel pnlBrowserTopShadow;
        private Panel pnlHeaderControls;
        private Label lblConnectionInfo;
        public Panel pnlContent;
        private Panel pnlToolBoxNav;
        private Panel pnlContentSideBar;
        private UpdatesCheck upCheck;
        private Timer timerUpdates;
        private Panel pnlSwitch;
        private Panel pnlApplyBarSideBar;
        private Panel pnlConnStatus;
        private Panel pnlZenNavSidebar;
        private Panel pnlDisconnect;
        public Panel pnlZen16nav;
        private Panel pnlBrowserContainer;
        private Timer timerAutoConnect;
        private Label lblResult;
        private Label lblRawVal;
        private Panel pnlConfigureMode;
        private Panel pnlViewMode;
        
        private Panel pnlOfflineDataSource;
        private Label lblOfflineDataSource;
        private TransferringDataUC transfDataUC;
        private DataViewerUC dataViewerUC;
        private FontFamily ffDigi;
        private FontFamily ffDefine;
        /// <summary>
        /// These events are static, so a subscriber hears them from every MainUC instance and stays
        /// attached until it unsubscribes.
        /// </summary>
        public static event EventHandler ThisClose;
        public static event EventHandler ClickDrag;
        public static event EventHandler ToggleMaximize;
        /// <summary>
        /// Loads font data from memory into the process so it can be used without being installed;
        /// pcFonts receives the number of fonts added.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint="AddFontMemResourceEx")]
        private static extern IntPtr AddFontMemResourceEx(IntPtr pbFont, uint cbFont, IntPtr pdv, [In] ref uint pcFonts);
        /// <summary>
        /// The bool wParam marshals as a Win32 BOOL, so false sends 0 and true sends 1. This is how
        /// SuspendDrawing and ResumeDrawing switch WM_SETREDRAW off and on.
        /// </summary>
        [DllImport("user32.dll", EntryPoint="SendMessage")]
        private static extern int SendMessage(IntPtr hWnd, int wMsg, bool wParam, int lParam);

        /// <summary>
        /// Releases the components container, which owns the three timers created in
        /// InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended on each container while properties are set and resumed at the end,
        /// so sizes settle in one pass. The columns meet edge to edge: navigation spans x 0 to 134,
        /// content spans 134 + 476 = 610, and the browser starts at 610 and fills the rest of the
        /// 960-pixel width. None of the timers is enabled here, so polling (10 ms), update checks
        /// and auto-connect (500 ms each) start only when later code enables them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkBench.UserControls.MainUC));
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.pnlOfflineDataSource = new System.Windows.Forms.Panel();
            this.lblOfflineDataSource = new System.Windows.Forms.Label();
            this.pnlHeaderControls = new System.Windows.Forms.Panel();
            this.pnlConfigureMode = new System.Windows.Forms.Panel();
            this.pnlViewMode = new System.Windows.Forms.Panel();
            this.pnlDisconnect = new System.Windows.Forms.Panel();
            this.lblConnectionInfo = new System.Windows.Forms.Label();
            this.pnlConnStatus = new System.Windows.Forms.Panel();
            this.lblResult = new System.Windows.Forms.Label();
            this.lblRawVal = new System.Windows.Forms.Label();
            this.pnlLogo = new System.Windows.Forms.Panel();
            this.pnlBrowserTopShadow = new System.Windows.Forms.Panel();
            this.timerPoll = new System.Windows.Forms.Timer(this.components);
            this.pnlContent = new System.Windows.Forms.Panel();
            this.pnlContentSideBar = new System.Windows.Forms.Panel();
            this.pnlApplyFooter = new System.Windows.Forms.Panel();
            this.pnlApplyBarSideBar = new System.Windows.Forms.Panel();
            this.pnlSwitch = new System.Windows.Forms.Panel();
            this.lblUnappliedChanges = new System.Windows.Forms.Label();
            this.pnlApply = new System.Windows.Forms.Panel();
            this.pnlTabsSideBar = new System.Windows.Forms.Panel();
            this.pnlZen16nav = new System.Windows.Forms.Panel();
            this.pnlZenNavSidebar = new System.Windows.Forms.Panel();
            this.pnlToolBoxNav = new System.Windows.Forms.Panel();
            this.timerUpdates = new System.Windows.Forms.Timer(this.components);
            this.pnlBrowserContainer = new System.Windows.Forms.Panel();
            this.timerAutoConnect = new System.Windows.Forms.Timer(this.components);
            this.pnlHeader.SuspendLayout();
            this.pnlOfflineDataSource.SuspendLayout();
            this.pnlHeaderControls.SuspendLayout();
            this.pnlContent.SuspendLayout();
            this.pnlApplyFooter.SuspendLayout();
            this.pnlZen16nav.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.Transparent;
            this.pnlHeader.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlHeader.BackgroundImage")));
            this.pnlHeader.Controls.Add(this.pnlOfflineDataSource);
            this.pnlHeader.Controls.Add(this.pnlHeaderControls);
            this.pnlHeader.Controls.Add(this.pnlConnStatus);
            this.pnlHeader.Controls.Add(this.lblResult);
            this.pnlHeader.Controls.Add(this.lblRawVal);
            this.pnlHeader.Controls.Add(this.pnlLogo);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(960, 68);
            this.pnlHeader.TabIndex = 0;
            this.pnlHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.header_MouseDown);
            // 
            // pnlOfflineDataSource
            // 
            this.pnlOfflineDataSource.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlOfflineDataSource.BackColor = System.Drawing.Color.Transparent;
            this.pnlOfflineDataSource.Controls.Add(this.lblOfflineDataSource);
            this.pnlOfflineDataSource.Location = new System.Drawing.Point(491, 0);
            this.pnlOfflineDataSource.Name = "pnlOfflineDataSource";
            this.pnlOfflineDataSource.Size = new System.Drawing.Size(43, 66);
            this.pnlOfflineDataSource.TabIndex = 22;
            this.pnlOfflineDataSource.Visible = false;
            // 
            // lblOfflineDataSource
            // 
            this.lblOfflineDataSource.AutoSize = true;
            this.lblOfflineDataSource.BackColor = System.Drawing.Color.Transparent;
            this.lblOfflineDataSource.Location = new System.Drawing.Point(4, 8);
            this.lblOfflineDataSource.Name = "lblOfflineDataSource";
            this.lblOfflineDataSource.Size = new System.Drawing.Size(31, 13);
            this.lblOfflineDataSource.TabIndex = 1;
            this.lblOfflineDataSource.Text = "COM";
            // 
            // pnlHeaderControls
            // 
            this.pnlHeaderControls.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlHeaderControls.BackColor = System.Drawing.Color.Transparent;
            this.pnlHeaderControls.Controls.Add(this.pnlConfigureMode);
            this.pnlHeaderControls.Controls.Add(this.pnlViewMode);
            this.pnlHeaderControls.Controls.Add(this.pnlDisconnect);
            this.pnlHeaderControls.Controls.Add(this.lblConnectionInfo);
            this.pnlHeaderControls.Location = new System.Drawing.Point(554, 0);
            this.pnlHeaderControls.Name = "pnlHeaderControls";
            this.pnlHeaderControls.Size = new System.Drawing.Size(361, 66);
            this.pnlHeaderControls.TabIndex = 15;
            this.pnlHeaderControls.Visible = false;
            this.pnlHeaderControls.MouseDown += new System.Windows.Forms.MouseEventHandler(this.header_MouseDown);
            // 
            // pnlConfigureMode
            // 
            this.pnlConfigureMode.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlConfigureMode.BackgroundImage")));
            this.pnlConfigureMode.Location = new System.Drawing.Point(120, 34);
            this.pnlConfigureMode.Name = "pnlConfigureMode";
            this.pnlConfigureMode.Size = new System.Drawing.Size(93, 23);
            this.pnlConfigureMode.TabIndex = 4;
            this.pnlConfigureMode.Click += new System.EventHandler(this.pnlConfigureMode_Click);
            // 
            // pnlViewMode
            // 
            this.pnlViewMode.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlViewMode.BackgroundImage")));
            this.pnlViewMode.Location = new System.Drawing.Point(11, 34);
            this.pnlViewMode.Name = "pnlViewMode";
            this.pnlViewMode.Size = new System.Drawing.Size(99, 23);
            this.pnlViewMode.TabIndex = 3;
            this.pnlViewMode.Click += new System.EventHandler(this.pnlViewMode_Click);
            // 
            // pnlDisconnect
            // 
            this.pnlDisconnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlDisconnect.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlDisconnect.BackgroundImage")));
            this.pnlDisconnect.Location = new System.Drawing.Point(230, 34);
            this.pnlDisconnect.Name = "pnlDisconnect";
            this.pnlDisconnect.Size = new System.Drawing.Size(121, 23);
            this.pnlDisconnect.TabIndex = 2;
            this.pnlDisconnect.Click += new System.EventHandler(this.pnlDisconnect_Click);
            // 
            // lblConnectionInfo
            // 
            this.lblConnectionInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblConnectionInfo.AutoSize = true;
            this.lblConnectionInfo.Location = new System.Drawing.Point(250, 10);
            this.lblConnectionInfo.Name = "lblConnectionInfo";
            this.lblConnectionInfo.Size = new System.Drawing.Size(31, 13);
            this.lblConnectionInfo.TabIndex = 1;
            this.lblConnectionInfo.Text = "COM";
            this.lblConnectionInfo.Visible = false;
            // 
            // pnlConnStatus
            // 
            this.pnlConnStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlConnStatus.BackColor = System.Drawing.Color.Transparent;
            this.pnlConnStatus.Location = new System.Drawing.Point(919, 15);
            this.pnlConnStatus.Name = "pnlConnStatus";
            this.pnlConnStatus.Size = new System.Drawing.Size(36, 35);
            this.pnlConnStatus.TabIndex = 21;
            this.pnlConnStatus.MouseDown += new System.Windows.Forms.MouseEventHandler(this.header_MouseDown);
            // 
            // lblResult
            // 
            this.lblResult.AutoSize = true;
            this.lblResult.Location = new System.Drawing.Point(410, 45);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(35, 13);
            this.lblResult.TabIndex = 18;
            this.lblResult.Text = "label1";
            // 
            // lblRawVal
            // 
            this.lblRawVal.AutoSize = true;
            this.lblRawVal.Location = new System.Drawing.Point(410, 29);
            this.lblRawVal.Name = "lblRawVal";
            this.lblRawVal.Size = new System.Drawing.Size(35, 13);
            this.lblRawVal.TabIndex = 17;
            this.lblRawVal.Text = "label1";
            // 
            // pnlLogo
            // 
            this.pnlLogo.BackColor = System.Drawing.Color.Transparent;
            this.pnlLogo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlLogo.BackgroundImage")));
            this.pnlLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlLogo.Location = new System.Drawing.Point(6, 8);
            this.pnlLogo.Name = "pnlLogo";
            this.pnlLogo.Size = new System.Drawing.Size(400, 56);
            this.pnlLogo.TabIndex = 1;
            this.pnlLogo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.header_MouseDown);
            // 
            // pnlBrowserTopShadow
            // 
            this.pnlBrowserTopShadow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBrowserTopShadow.BackColor = System.Drawing.Color.Transparent;
            this.pnlBrowserTopShadow.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlBrowserTopShadow.BackgroundImage")));
            this.pnlBrowserTopShadow.Location = new System.Drawing.Point(610, 67);
            this.pnlBrowserTopShadow.Name = "pnlBrowserTopShadow";
            this.pnlBrowserTopShadow.Size = new System.Drawing.Size(350, 4);
            this.pnlBrowserTopShadow.TabIndex = 14;
            // 
            // timerPoll
            // 
            this.timerPoll.Interval = 10;
            this.timerPoll.Tick += new System.EventHandler(this.timerPoll_Tick);
            // 
            // pnlContent
            // 
            this.pnlContent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlContent.BackColor = System.Drawing.Color.White;
            this.pnlContent.Controls.Add(this.pnlContentSideBar);
            this.pnlContent.Controls.Add(this.pnlApplyFooter);
            this.pnlContent.Location = new System.Drawing.Point(134, 118);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new System.Drawing.Size(476, 562);
            this.pnlContent.TabIndex = 6;
            this.pnlContent.SizeChanged += new System.EventHandler(this.pnlContent_SizeChanged);
            // 
            // pnlContentSideBar
            // 
            this.pnlContentSideBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlContentSideBar.BackColor = System.Drawing.Color.Gray;
            this.pnlContentSideBar.Location = new System.Drawing.Point(475, 0);
            this.pnlContentSideBar.Name = "pnlContentSideBar";
            this.pnlContentSideBar.Size = new System.Drawing.Size(1, 562);
            this.pnlContentSideBar.TabIndex = 0;
            // 
            // pnlApplyFooter
            // 
            this.pnlApplyFooter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlApplyFooter.Controls.Add(this.pnlApplyBarSideBar);
            this.pnlApplyFooter.Controls.Add(this.pnlSwitch);
            this.pnlApplyFooter.Controls.Add(this.lblUnappliedChanges);
            this.pnlApplyFooter.Controls.Add(this.pnlApply);
            this.pnlApplyFooter.Location = new System.Drawing.Point(0, 508);
            this.pnlApplyFooter.Name = "pnlApplyFooter";
            this.pnlApplyFooter.Size = new System.Drawing.Size(476, 54);
            this.pnlApplyFooter.TabIndex = 7;
            this.pnlApplyFooter.Visible = false;
            // 
            // pnlApplyBarSideBar
            // 
            this.pnlApplyBarSideBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlApplyBarSideBar.BackColor = System.Drawing.Color.Gray;
            this.pnlApplyBarSideBar.Location = new System.Drawing.Point(475, 0);
            this.pnlApplyBarSideBar.Name = "pnlApplyBarSideBar";
            this.pnlApplyBarSideBar.Size = new System.Drawing.Size(1, 54);
            this.pnlApplyBarSideBar.TabIndex = 4;
            // 
            // pnlSwitch
            // 
            this.pnlSwitch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSwitch.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlSwitch.BackgroundImage")));
            this.pnlSwitch.Location = new System.Drawing.Point(372, 10);
            this.pnlSwitch.Name = "pnlSwitch";
            this.pnlSwitch.Size = new System.Drawing.Size(94, 36);
            this.pnlSwitch.TabIndex = 3;
            this.pnlSwitch.Visible = false;
            this.pnlSwitch.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnlSwitch_MouseClick);
            // 
            // lblUnappliedChanges
            // 
            this.lblUnappliedChanges.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUnappliedChanges.AutoSize = true;
            this.lblUnappliedChanges.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUnappliedChanges.Location = new System.Drawing.Point(49, 19);
            this.lblUnappliedChanges.Name = "lblUnappliedChanges";
            this.lblUnappliedChanges.Size = new System.Drawing.Size(275, 17);
            this.lblUnappliedChanges.TabIndex = 1;
            this.lblUnappliedChanges.Text = "Your configuration has unapplied changes";
            // 
            // pnlApply
            // 
            this.pnlApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlApply.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlApply.BackgroundImage")));
            this.pnlApply.Location = new System.Drawing.Point(363, 10);
            this.pnlApply.Name = "pnlApply";
            this.pnlApply.Size = new System.Drawing.Size(103, 36);
            this.pnlApply.TabIndex = 0;
            this.pnlApply.Click += new System.EventHandler(this.pnlApply_Click);
            // 
            // pnlTabsSideBar
            // 
            this.pnlTabsSideBar.BackColor = System.Drawing.Color.Gray;
            this.pnlTabsSideBar.Location = new System.Drawing.Point(609, 81);
            this.pnlTabsSideBar.Name = "pnlTabsSideBar";
            this.pnlTabsSideBar.Size = new System.Drawing.Size(1, 37);
            this.pnlTabsSideBar.TabIndex = 13;
            // 
            // pnlZen16nav
            // 
            this.pnlZen16nav.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlZen16nav.BackColor = System.Drawing.Color.Transparent;
            this.pnlZen16nav.Controls.Add(this.pnlZenNavSidebar);
            this.pnlZen16nav.Location = new System.Drawing.Point(0, 118);
            this.pnlZen16nav.Name = "pnlZen16nav";
            this.pnlZen16nav.Size = new System.Drawing.Size(134, 562);
            this.pnlZen16nav.TabIndex = 16;
            // 
            // pnlZenNavSidebar
            // 
            this.pnlZenNavSidebar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlZenNavSidebar.BackColor = System.Drawing.Color.DimGray;
            this.pnlZenNavSidebar.Location = new System.Drawing.Point(133, 0);
            this.pnlZenNavSidebar.Name = "pnlZenNavSidebar";
            this.pnlZenNavSidebar.Size = new System.Drawing.Size(1, 562);
            this.pnlZenNavSidebar.TabIndex = 0;
            // 
            // pnlToolBoxNav
            // 
            this.pnlToolBoxNav.BackColor = System.Drawing.Color.Transparent;
            this.pnlToolBoxNav.Location = new System.Drawing.Point(0, 68);
            this.pnlToolBoxNav.Name = "pnlToolBoxNav";
            this.pnlToolBoxNav.Size = new System.Drawing.Size(610, 50);
            this.pnlToolBoxNav.TabIndex = 17;
            // 
            // timerUpdates
            // 
            this.timerUpdates.Interval = 500;
            this.timerUpdates.Tick += new System.EventHandler(this.timerUpdates_Tick);
            // 
            // pnlBrowserContainer
            // 
            this.pnlBrowserContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBrowserContainer.AutoScroll = true;
            this.pnlBrowserContainer.Location = new System.Drawing.Point(610, 71);
            this.pnlBrowserContainer.Name = "pnlBrowserContainer";
            this.pnlBrowserContainer.Size = new System.Drawing.Size(350, 610);
            this.pnlBrowserContainer.TabIndex = 1;
            // 
            // timerAutoConnect
            // 
            this.timerAutoConnect.Interval = 500;
            this.timerAutoConnect.Tick += new System.EventHandler(this.timerAutoConnect_Tick);
            // 
            // MainUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlTabsSideBar);
            this.Controls.Add(this.pnlToolBoxNav);
            this.Controls.Add(this.pnlZen16nav);
            this.Controls.Add(this.pnlBrowserTopShadow);
            this.Controls.Add(this.pnlContent);
            this.Controls.Add(this.pnlBrowserContainer);
            this.Controls.Add(this.pnlHeader);
            this.MinimumSize = new System.Drawing.Size(800, 500);
            this.Name = "MainUC";
            this.Size = new System.Drawing.Size(960, 680);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlOfflineDataSource.ResumeLayout(false);
            this.pnlOfflineDataSource.PerformLayout();
            this.pnlHeaderControls.ResumeLayout(false);
            this.pnlHeaderControls.PerformLayout();
            this.pnlContent.ResumeLayout(false);
            this.pnlApplyFooter.ResumeLayout(false);
            this.pnlApplyFooter.PerformLayout();
            this.pnlZen16nav.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Reading parent.Handle creates the window handle if it does not exist yet.
        /// </summary>
        private void SuspendDrawing(Control parent)
        {
            // Sends WM_SETREDRAW with wParam false so the window stops repainting until
            // ResumeDrawing re-enables it. Calls must be paired, or the control stays frozen on
            // screen.
            MainUC.SendMessage(parent.Handle, WM_SETREDRAW, false, 0);
            // Records the suspended state so other code can tell that painting is off.
            this.drawingSuspended = true;
        }

        private void ResumeDrawing(Control parent)
        {
            // Redraw is turned back on first; Refresh then forces a full repaint, because changes
            // made while redraw was off were never painted.
            MainUC.SendMessage(parent.Handle, WM_SETREDRAW, true, 0);
            parent.Refresh();
            this.drawingSuspended = false;
        }

        /// <summary>
        /// Reading has no side effects; only assignment touches prevTab.
        /// </summary>
        public Tab currTab
        {
            get
            {
                return this._currTab;
            }
            // The setter always shifts the old value into prevTab, even when the same tab is
            // assigned again, so after a repeat assignment prevTab equals currTab.
            set
            {
                this.prevTab = this._currTab;
                this._currTab = value;
            }
        }
    }
}
