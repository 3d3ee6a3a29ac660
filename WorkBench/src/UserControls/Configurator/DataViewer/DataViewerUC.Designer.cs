using System;
using System.Drawing;
using System.Windows.Forms;
using Define.UICommon;

namespace WorkBench.UserControls.Configurator.DataViewer
{
    public class DataViewerUC : System.Windows.Forms.UserControl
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
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataViewerUC));
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.lblMainStatus = new System.Windows.Forms.Label();
            this.lblSamplesCount = new System.Windows.Forms.Label();
            this.lblBarRange = new System.Windows.Forms.Label();
            this.timerAutoDownload = new System.Windows.Forms.Timer(this.components);
            this.pnlSettings = new System.Windows.Forms.Panel();
            this.pnlListView = new System.Windows.Forms.Panel();
            this.pnlDistGraph = new System.Windows.Forms.Panel();
            this.pnlContent = new System.Windows.Forms.Panel();
            this.pnlHeader1 = new System.Windows.Forms.Panel();
            this.pnlTabAux = new System.Windows.Forms.Panel();
            this.pnlTab_DITot = new System.Windows.Forms.Panel();
            this.pnlTab_Channels = new System.Windows.Forms.Panel();
            this.pnlDataSource = new System.Windows.Forms.Panel();
            this.pnlHeader2 = new System.Windows.Forms.Panel();
            this.pnlToolsTitle = new System.Windows.Forms.Panel();
            this.pnlViewTitle = new System.Windows.Forms.Panel();
            this.pnlTiledGraphs = new System.Windows.Forms.Panel();
            this.pnlMasterGraph = new System.Windows.Forms.Panel();
            this.pnlToolStripShadow = new System.Windows.Forms.Panel();
            this.myInstaller1 = new WorkBench.MyInstaller();
            this.timerPoll = new System.Windows.Forms.Timer(this.components);
            this.pnlHeader1.SuspendLayout();
            this.pnlHeader2.SuspendLayout();
            this.SuspendLayout();
            // 
            // printDocument1
            // 
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog1.Enabled = true;
            this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.ShowIcon = false;
            this.printPreviewDialog1.Visible = false;
            // 
            // lblMainStatus
            // 
            this.lblMainStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblMainStatus.AutoSize = true;
            this.lblMainStatus.ForeColor = System.Drawing.Color.Black;
            this.lblMainStatus.Location = new System.Drawing.Point(7, 454);
            this.lblMainStatus.Name = "lblMainStatus";
            this.lblMainStatus.Size = new System.Drawing.Size(0, 13);
            this.lblMainStatus.TabIndex = 47;
            // 
            // lblSamplesCount
            // 
            this.lblSamplesCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblSamplesCount.AutoSize = true;
            this.lblSamplesCount.ForeColor = System.Drawing.Color.Black;
            this.lblSamplesCount.Location = new System.Drawing.Point(13, 454);
            this.lblSamplesCount.Name = "lblSamplesCount";
            this.lblSamplesCount.Size = new System.Drawing.Size(0, 13);
            this.lblSamplesCount.TabIndex = 46;
            // 
            // lblBarRange
            // 
            this.lblBarRange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblBarRange.AutoSize = true;
            this.lblBarRange.ForeColor = System.Drawing.Color.Black;
            this.lblBarRange.Location = new System.Drawing.Point(167, 454);
            this.lblBarRange.Name = "lblBarRange";
            this.lblBarRange.Size = new System.Drawing.Size(0, 13);
            this.lblBarRange.TabIndex = 45;
            // 
            // timerAutoDownload
            // 
            this.timerAutoDownload.Interval = 1000;
            this.timerAutoDownload.Tick += new System.EventHandler(this.timerAutoDownload_Tick);
            // 
            // pnlSettings
            // 
            this.pnlSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSettings.BackColor = System.Drawing.Color.Transparent;
            this.pnlSettings.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlSettings.BackgroundImage")));
            this.pnlSettings.Location = new System.Drawing.Point(795, 7);
            this.pnlSettings.Name = "pnlSettings";
            this.pnlSettings.Size = new System.Drawing.Size(22, 22);
            this.pnlSettings.TabIndex = 56;
            this.pnlSettings.Click += new System.EventHandler(this.pnlSettings_Click);
            // 
            // pnlListView
            // 
            this.pnlListView.BackColor = System.Drawing.Color.Transparent;
            this.pnlListView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlListView.BackgroundImage")));
            this.pnlListView.Location = new System.Drawing.Point(138, 7);
            this.pnlListView.Name = "pnlListView";
            this.pnlListView.Size = new System.Drawing.Size(28, 28);
            this.pnlListView.TabIndex = 55;
            this.pnlListView.Click += new System.EventHandler(this.pnlListView_Click);
            // 
            // pnlDistGraph
            // 
            this.pnlDistGraph.BackColor = System.Drawing.Color.Transparent;
            this.pnlDistGraph.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlDistGraph.BackgroundImage")));
            this.pnlDistGraph.Location = new System.Drawing.Point(110, 7);
            this.pnlDistGraph.Name = "pnlDistGraph";
            this.pnlDistGraph.Size = new System.Drawing.Size(28, 28);
            this.pnlDistGraph.TabIndex = 54;
            this.pnlDistGraph.Click += new System.EventHandler(this.pnlDistGraph_Click);
            // 
            // pnlContent
            // 
            this.pnlContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlContent.Location = new System.Drawing.Point(0, 82);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new System.Drawing.Size(826, 369);
            this.pnlContent.TabIndex = 59;
            // 
            // pnlHeader1
            // 
            this.pnlHeader1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlHeader1.Controls.Add(this.pnlTabAux);
            this.pnlHeader1.Controls.Add(this.pnlTab_DITot);
            this.pnlHeader1.Controls.Add(this.pnlTab_Channels);
            this.pnlHeader1.Controls.Add(this.pnlDataSource);
            this.pnlHeader1.Controls.Add(this.pnlSettings);
            this.pnlHeader1.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader1.Name = "pnlHeader1";
            this.pnlHeader1.Size = new System.Drawing.Size(826, 35);
            this.pnlHeader1.TabIndex = 69;
            // 
            // pnlTabAux
            // 
            this.pnlTabAux.BackColor = System.Drawing.Color.Transparent;
            this.pnlTabAux.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlTabAux.BackgroundImage")));
            this.pnlTabAux.Location = new System.Drawing.Point(252, 8);
            this.pnlTabAux.Name = "pnlTabAux";
            this.pnlTabAux.Size = new System.Drawing.Size(130, 27);
            this.pnlTabAux.TabIndex = 60;
            this.pnlTabAux.Click += new System.EventHandler(this.pnlTabAux_Click);
            // 
            // pnlTab_DITot
            // 
            this.pnlTab_DITot.BackColor = System.Drawing.Color.Transparent;
            this.pnlTab_DITot.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlTab_DITot.BackgroundImage")));
            this.pnlTab_DITot.Location = new System.Drawing.Point(128, 8);
            this.pnlTab_DITot.Name = "pnlTab_DITot";
            this.pnlTab_DITot.Size = new System.Drawing.Size(118, 27);
            this.pnlTab_DITot.TabIndex = 59;
            this.pnlTab_DITot.Click += new System.EventHandler(this.pnlTab_DITot_Click);
            // 
            // pnlTab_Channels
            // 
            this.pnlTab_Channels.BackColor = System.Drawing.Color.Transparent;
            this.pnlTab_Channels.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlTab_Channels.BackgroundImage")));
            this.pnlTab_Channels.Location = new System.Drawing.Point(16, 8);
            this.pnlTab_Channels.Name = "pnlTab_Channels";
            this.pnlTab_Channels.Size = new System.Drawing.Size(106, 27);
            this.pnlTab_Channels.TabIndex = 58;
            this.pnlTab_Channels.Click += new System.EventHandler(this.pnlTab_Channels_Click);
            // 
            // pnlDataSource
            // 
            this.pnlDataSource.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlDataSource.BackColor = System.Drawing.Color.Transparent;
            this.pnlDataSource.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlDataSource.BackgroundImage")));
            this.pnlDataSource.Location = new System.Drawing.Point(767, 7);
            this.pnlDataSource.Name = "pnlDataSource";
            this.pnlDataSource.Size = new System.Drawing.Size(22, 22);
            this.pnlDataSource.TabIndex = 57;
            this.pnlDataSource.Click += new System.EventHandler(this.pnlDataSource_Click);
            // 
            // pnlHeader2
            // 
            this.pnlHeader2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlHeader2.Controls.Add(this.pnlToolsTitle);
            this.pnlHeader2.Controls.Add(this.pnlViewTitle);
            this.pnlHeader2.Controls.Add(this.pnlListView);
            this.pnlHeader2.Controls.Add(this.pnlDistGraph);
            this.pnlHeader2.Controls.Add(this.pnlTiledGraphs);
            this.pnlHeader2.Controls.Add(this.pnlMasterGraph);
            this.pnlHeader2.Location = new System.Drawing.Point(0, 35);
            this.pnlHeader2.Name = "pnlHeader2";
            this.pnlHeader2.Size = new System.Drawing.Size(826, 42);
            this.pnlHeader2.TabIndex = 70;
            // 
            // pnlToolsTitle
            // 
            this.pnlToolsTitle.BackColor = System.Drawing.Color.Transparent;
            this.pnlToolsTitle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlToolsTitle.BackgroundImage")));
            this.pnlToolsTitle.Location = new System.Drawing.Point(176, 0);
            this.pnlToolsTitle.Name = "pnlToolsTitle";
            this.pnlToolsTitle.Size = new System.Drawing.Size(53, 42);
            this.pnlToolsTitle.TabIndex = 70;
            // 
            // pnlViewTitle
            // 
            this.pnlViewTitle.BackColor = System.Drawing.Color.Transparent;
            this.pnlViewTitle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlViewTitle.BackgroundImage")));
            this.pnlViewTitle.Location = new System.Drawing.Point(10, 0);
            this.pnlViewTitle.Name = "pnlViewTitle";
            this.pnlViewTitle.Size = new System.Drawing.Size(44, 42);
            this.pnlViewTitle.TabIndex = 69;
            // 
            // pnlTiledGraphs
            // 
            this.pnlTiledGraphs.BackColor = System.Drawing.Color.Transparent;
            this.pnlTiledGraphs.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlTiledGraphs.BackgroundImage")));
            this.pnlTiledGraphs.Location = new System.Drawing.Point(82, 7);
            this.pnlTiledGraphs.Name = "pnlTiledGraphs";
            this.pnlTiledGraphs.Size = new System.Drawing.Size(28, 28);
            this.pnlTiledGraphs.TabIndex = 53;
            this.pnlTiledGraphs.Click += new System.EventHandler(this.pnlChGraphs_Click);
            // 
            // pnlMasterGraph
            // 
            this.pnlMasterGraph.BackColor = System.Drawing.Color.Transparent;
            this.pnlMasterGraph.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlMasterGraph.BackgroundImage")));
            this.pnlMasterGraph.Location = new System.Drawing.Point(54, 7);
            this.pnlMasterGraph.Name = "pnlMasterGraph";
            this.pnlMasterGraph.Size = new System.Drawing.Size(28, 28);
            this.pnlMasterGraph.TabIndex = 52;
            this.pnlMasterGraph.Click += new System.EventHandler(this.pnlMainGraph_Click);
            // 
            // pnlToolStripShadow
            // 
            this.pnlToolStripShadow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlToolStripShadow.BackColor = System.Drawing.Color.Transparent;
            this.pnlToolStripShadow.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlToolStripShadow.BackgroundImage")));
            this.pnlToolStripShadow.Location = new System.Drawing.Point(0, 77);
            this.pnlToolStripShadow.Name = "pnlToolStripShadow";
            this.pnlToolStripShadow.Size = new System.Drawing.Size(826, 5);
            this.pnlToolStripShadow.TabIndex = 71;
            // 
            // timerPoll
            // 
            this.timerPoll.Interval = 1000;
            this.timerPoll.Tick += new System.EventHandler(this.timerPoll_Tick);
            // 
            // DataViewerUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlToolStripShadow);
            this.Controls.Add(this.pnlHeader2);
            this.Controls.Add(this.pnlHeader1);
            this.Controls.Add(this.pnlContent);
            this.Controls.Add(this.lblMainStatus);
            this.Controls.Add(this.lblSamplesCount);
            this.Controls.Add(this.lblBarRange);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Name = "DataViewerUC";
            this.Size = new System.Drawing.Size(826, 472);
            this.Load += new System.EventHandler(this.DataViewerUC_Load);
            this.pnlHeader1.ResumeLayout(false);
            this.pnlHeader2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #region -- Variables Declaration --

        #region --- Designer Vars ---
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
        private WorkBench.MyInstaller myInstaller1;
        private System.Windows.Forms.Label lblMainStatus;
        private System.Windows.Forms.Label lblSamplesCount;
        private System.Windows.Forms.Label lblBarRange;
        private System.Windows.Forms.Timer timerAutoDownload;
        private System.Windows.Forms.Panel pnlSettings;
        private System.Windows.Forms.Panel pnlListView;
        private System.Windows.Forms.Panel pnlDistGraph;
        private System.Windows.Forms.Panel pnlContent;
        public System.Windows.Forms.Panel pnlHeader1;
        private System.Windows.Forms.Panel pnlHeader2;
        private System.Windows.Forms.Panel pnlToolStripShadow;
        private System.Windows.Forms.Panel pnlDataSource;
        private System.Windows.Forms.Panel pnlToolsTitle;
        private System.Windows.Forms.Panel pnlViewTitle;
        private System.Windows.Forms.Panel pnlTiledGraphs;
        private System.Windows.Forms.Panel pnlMasterGraph;
        private System.Windows.Forms.Panel pnlTabAux;
        private System.Windows.Forms.Panel pnlTab_DITot;
        private System.Windows.Forms.Panel pnlTab_Channels;
        private System.Windows.Forms.Timer timerPoll;
        #endregion

        #region --- Public Events Declaration ---
        /// <summary>
        /// To notify when source changes (between ONLINE and OFFLINE)
        /// </summary>
        public static event EventHandler<Define.Utilities.EventArgs<WorkBench.UserControls.Configurator.DataViewer.DVSourceType>> SourceChanged;
        /// <summary>
        /// To notify when dvState changes
        /// </summary>
        public static event EventHandler<Define.Utilities.EventArgs<WorkBench.UserControls.Configurator.DataViewer.DVState>> StateChanged;
        /// <summary>
        /// To notify when backlog download read progress changes
        /// </summary>
        public static event EventHandler<Define.Utilities.EventArgs<WorkBench.DataLogReader.ReadProgress>> ProgressChanged;
        /// <summary>
        /// To notify when device is not connected
        /// </summary>
        public static event EventHandler Disconnect;
        /// <summary>
        /// To notify when tab/graph is changing after canceling backlog download
        /// </summary>
        public static event EventHandler TabChangeHasCanceledDownload;
        /// <summary>
        /// To notify when user chooses "Connect" in Source dialog
        /// </summary>
        public static event EventHandler ReturnToConnectTab;
        /// <summary>
        /// To notify when user Cancels Source dialog in simulation mode before anything was graphed
        /// </summary>
        public static event EventHandler ReturnToPreviousTab;
        /// <summary>
        /// To notify when user chooses the online device in Source dialog
        /// </summary>
        public static event EventHandler ReloadDVOnline;
        #endregion

        #region --- Public Instance Varibles Declaration ---
        /// <summary>
        /// Wrapper property for _dvState. Raises StateChanged event when state changes.
        /// </summary>
        public WorkBench.UserControls.Configurator.DataViewer.DVState dvState {
            get {
                return _dvState;
            }
            private set {
                _dvState = value;
                if (StateChanged != null)
                    StateChanged(this, new Define.Utilities.EventArgs<WorkBench.UserControls.Configurator.DataViewer.DVState>(value));
            }
        }
        /// <summary>
        /// Resets dvState back to DVState.NONE
        /// </summary>
        public void ResetDVState()
        {
            _dvState = WorkBench.UserControls.Configurator.DataViewer.DVState.NONE;
        }
        /// <summary>
        /// True if display is polling the device in ONLINE mode
        /// </summary>
        public bool isRealTimePolling {
            get { return dvState == WorkBench.UserControls.Configurator.DataViewer.DVState.ONLINE_DISPLAYING_PENDING_BACKLOG || dvState == WorkBench.UserControls.Configurator.DataViewer.DVState.ONLINE_DISPLAYING_UPTODATE; }
        }

        /// <summary>
        /// True if backlog download is in progress
        /// </summary>
        public bool downloadInProgress {
            get { return !(dvState != WorkBench.UserControls.Configurator.DataViewer.DVState.ONLINE_INIT_DL && dvState != WorkBench.UserControls.Configurator.DataViewer.DVState.ONLINE_INIT_PROCESSING) || dvState == WorkBench.UserControls.Configurator.DataViewer.DVState.ONLINE_BACKLOG_DL; }
        }
        /// <summary>
        /// Wrapper property for _sourceType.
        /// </summary>
        public WorkBench.UserControls.Configurator.DataViewer.DVSourceType sourceType {
            get {
                return _sourceType;
            }
            private set {
                _sourceType = value;
                if (SourceChanged != null)
                    SourceChanged(this, new Define.Utilities.EventArgs<WorkBench.UserControls.Configurator.DataViewer.DVSourceType>(value));
            }
        }
        #endregion

        #region --- Private Class Varible Declaration ---
        //file handling
        private int initDisplayCount = 100;
        private int initRead = 10;
        private WorkBench.UserControls.Configurator.DataViewer.DVState _dvState = WorkBench.UserControls.Configurator.DataViewer.DVState.NONE;
        private WorkBench.UserControls.Configurator.DataViewer.DVSourceType _sourceType;
        //tab interaction
        public bool tabChangeCanceledDownload = false;
        private bool pausePollPending = false;
        //graphing
        private bool graphed = false;
        private bool followCP = false;
        //graphing, DI/Tot, Aux sections
        public WorkBench.UserControls.Configurator.DataViewer.GraphProcessing graphProcessing = new WorkBench.UserControls.Configurator.DataViewer.GraphProcessing();
        public WorkBench.DataLogReader.DataLogHelper dataLogHelper = new WorkBench.DataLogReader.DataLogHelper();
        public System.ComponentModel.BackgroundWorker bwPostInitDL_DBProcessing = new System.ComponentModel.BackgroundWorker();
        public System.ComponentModel.BackgroundWorker bwPostInitDL_GraphProcessing = new System.ComponentModel.BackgroundWorker();
        public System.ComponentModel.BackgroundWorker bwOfflineGraphProcessing = new System.ComponentModel.BackgroundWorker();
        public WorkBench.UserControls.Configurator.DataViewer.DVSectionType currDVSection = WorkBench.UserControls.Configurator.DataViewer.DVSectionType.CHANNELS;
        public WorkBench.UserControls.Configurator.DataViewer.DataViewerSection dvSection_Ch = new WorkBench.UserControls.Configurator.DataViewer.DataViewerSection(WorkBench.UserControls.Configurator.DataViewer.DVSectionType.CHANNELS);
        public WorkBench.UserControls.Configurator.DataViewer.DataViewerSection dvSection_DiTot = new WorkBench.UserControls.Configurator.DataViewer.DataViewerSection(WorkBench.UserControls.Configurator.DataViewer.DVSectionType.DI_TOT);
        public WorkBench.UserControls.Configurator.DataViewer.DataViewerSection dvSection_Aux = new WorkBench.UserControls.Configurator.DataViewer.DataViewerSection(WorkBench.UserControls.Configurator.DataViewer.DVSectionType.AUX);
        public WorkBench.UserControls.Configurator.DataViewer.DataViewerSection[] allDataViewerSections; //dimensioned in constructor
        //graphing, DI/Tot, Aux (shared)
        public Tools_Graphs toolsGraphs = new WorkBench.UserControls.Configurator.DataViewer.Tools_Graphs();
        public Tools_DataGridView toolsDGV = new WorkBench.UserControls.Configurator.DataViewer.Tools_DataGridView();
        public DownloadNewSamplesUC downloadNewSamplesUC = new WorkBench.UserControls.Configurator.DataViewer.DownloadNewSamplesUC();
        public DownloadingNewSamplesUC downloadingNewSamplesUC = new WorkBench.UserControls.Configurator.DataViewer.DownloadingNewSamplesUC();
        //graphing, legend and graph displays (shared)
        private System.Drawing.Bitmap printBmp = null;
        //settings
        public  WorkBench.DataClasses.DataSource dataSource;
        public  DVSettClass settings;
        public DVSettClass_Online settingsOnline;

        //Timing
        private DateTime g_dtB4;

        //formContainerDataSource
        private Define.UICommon.FormContainer formContainerDataSource;
        #endregion

        #endregion
        
        #region -- Constructor --
        public DataViewerUC(WorkBench.UserControls.Configurator.DataViewer.DVSourceType sourceType) {
            try {
                Define.Logging.LogToFile("DataViewerUC() constructor entry, sourceType: " + sourceType.ToString());
                InitializeComponent();

                //Must do after InitializeComponent()
                allDataViewerSections = new WorkBench.UserControls.Configurator.DataViewer.DataViewerSection[3] { dvSection_Ch, dvSection_DiTot, dvSection_Aux };

                this.sourceType = sourceType;
                this.BackColor = WorkBench.UI.ColorTheme.DVColors.bgColor;
                foreach (WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section in allDataViewerSections) {
                    MasterGraphUC mstrUC = section.masterGraphUC;
                    TiledGraphsUC tiledUC = section.tiledGraphsUC;
                    DistGraphUC distUC = section.distGraphUC;

                    section.listViewUC.BackColor = WorkBench.UI.ColorTheme.DVColors.bgColor;
                    distUC.BackColor = WorkBench.UI.ColorTheme.DVColors.bgColor;
                    tiledUC.BackColor = WorkBench.UI.ColorTheme.DVColors.bgColor;
                    mstrUC.BackColor = WorkBench.UI.ColorTheme.DVColors.bgColor;
                }
      
                #region Tooltips on Dataviewer buttons
                ToolTip toolTip = new ToolTip();
                toolTip.ShowAlways = true;
                toolTip.SetToolTip(pnlSettings, "Graph Settings");
                toolTip.SetToolTip(pnlDataSource, "Data Source");
                toolTip.SetToolTip(pnlMasterGraph, "Master Graph");
                toolTip.SetToolTip(pnlTiledGraphs, "Tiled Graphs");
                toolTip.SetToolTip(pnlDistGraph, "Distribution Graph");
                toolTip.SetToolTip(pnlListView, "List View");
                #endregion

                toolsGraphs.ToggleSelectionZoom(true);
                toolsGraphs.ToggleGrab(false);

                //form background colours
                pnlHeader1.BackColor = System.Drawing.Color.FromArgb(230, 230, 230);
                pnlHeader2.BackColor = System.Drawing.Color.White;

                //assign the parent of the section panels
                foreach (WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section in allDataViewerSections) {
                    Define.Utilities.UIHelper.AssignPanelAsParentAndHideUC(section.masterGraphUC, pnlContent);
                    Define.Utilities.UIHelper.AssignPanelAsParentAndHideUC(section.tiledGraphsUC, pnlContent);
                    Define.Utilities.UIHelper.AssignPanelAsParentAndHideUC(section.distGraphUC, pnlContent);
                    Define.Utilities.UIHelper.AssignPanelAsParentAndHideUC(section.listViewUC, pnlContent);
                }
                Define.Utilities.UIHelper.AssignPanelAsParentAndHideUC(toolsGraphs, pnlHeader2);
                Define.Utilities.UIHelper.AssignPanelAsParentAndHideUC(toolsDGV, pnlHeader2);

                toolsGraphs.Location = new Point(pnlToolsTitle.Location.X + pnlToolsTitle.Width, 0);
                toolsDGV.Location = toolsGraphs.Location;
                toolsGraphs.Anchor = toolsDGV.Anchor = AnchorStyles.Top | AnchorStyles.Left;

                Define.Utilities.UIHelper.AssignPanelAsParentAndHideUC(downloadNewSamplesUC, pnlHeader2);
                Define.Utilities.UIHelper.AssignPanelAsParentAndHideUC(downloadingNewSamplesUC, pnlHeader2);
                downloadingNewSamplesUC.Location = new Point(pnlHeader2.Width - downloadingNewSamplesUC.Width, 0);  // upper right corner of pnlHeader2
                downloadingNewSamplesUC.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                downloadingNewSamplesUC.UpdateProgressBarPercentage(0);
                downloadingNewSamplesUC.UpdateTimeRemaining("");

                // Display
                Define.Utilities.UIHelper.ShowUCinPanel(pnlContent, dvSection_Ch.masterGraphUC);

                // Tools
                toolsGraphs.Visible = true;

                // set current directory to the executable's folder
                System.IO.Directory.SetCurrentDirectory(System.IO.Path.GetDirectoryName(Application.ExecutablePath));

                foreach (WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section in allDataViewerSections) {
                    section.masterGraphUC.zgcMaster.ContextMenuBuilder += new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(section.masterGraphUC.MyContextMenuBuilder);
                    section.masterGraphUC.TogglePanOrSelectZoom(false, section.masterGraphUC.zgcMaster);
                }

                foreach (WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section in allDataViewerSections) {
                    section.InitMasterAndDistGraphs();
                }

                //setup bw workers
                bwPostInitDL_DBProcessing.DoWork += new System.ComponentModel.DoWorkEventHandler(bwPostInitDL_DBProcessing_DoWork);
                bwPostInitDL_DBProcessing.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bwPostInitDL_DBProcessing_RunWorkerCompleted);
                bwPostInitDL_GraphProcessing.DoWork += new System.ComponentModel.DoWorkEventHandler(bwPostInitDL_GraphProcessing_DoWork);
                bwPostInitDL_GraphProcessing.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bwPostInitDL_GraphProcessing_RunWorkerCompleted);
                bwOfflineGraphProcessing.DoWork += new System.ComponentModel.DoWorkEventHandler(bwOfflineGraphProcessing_DoWork);
                bwOfflineGraphProcessing.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bwOfflineGraphProcessing_RunWorkerCompleted);

                //attach graph subscriptions
                foreach (WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section in allDataViewerSections) {
                    ///MAIN
                    section.masterGraphUC.ShowAllClick += new EventHandler(MasterGraphUC_ShowAllClick);
                    section.masterGraphUC.HideAllClick += new EventHandler(MasterGraphUC_HideAllClick);
                    section.masterGraphUC.ChClick += new EventHandler(MasterGraphUC_ChClick);
                    section.masterGraphUC.ZGC_GenZoomPanEvent += new EventHandler(GenericZGC_PanZoom);
                    section.masterGraphUC.ZGC_ScrollProgressEvent += new EventHandler(GenericZGC_ScrollProgressEvent);
                    section.masterGraphUC.ZGC_MouseMoveEvent += new MouseEventHandler(GenericZGC_MouseMoveEvent);
                    section.masterGraphUC.ZGC_MouseLeave += new EventHandler(Gen_ZGC_MouseLeave);
                    ///TILED
                    section.tiledGraphsUC.ShowAllClick += new EventHandler(TiledGraphsUC_ShowAllClick);
                    section.tiledGraphsUC.HideAllClick += new EventHandler(TiledGraphsUC_HideAllClick);
                    section.tiledGraphsUC.ChClick += new EventHandler(TiledGraphsUC_ChClick);
                    section.tiledGraphsUC.ZGC_GenZoomPanEvent += new EventHandler(GenericZGC_PanZoom);
                    section.tiledGraphsUC.ZGC_ScrollProgressEvent += new EventHandler(GenericZGC_ScrollProgressEvent);
                    section.tiledGraphsUC.ZGC_MouseMoveEvent += new MouseEventHandler(GenericZGC_MouseMoveEvent);
                    section.tiledGraphsUC.ZGC_MouseLeave += new EventHandler(Gen_ZGC_MouseLeave);
                    section.tiledGraphsUC.zgcDoubleClick += new EventHandler(tiledGraphsUC_zgcDoubleClick);
                    ///DISTR
                    section.distGraphUC.ChClick += new EventHandler(distGraphUC_ChClick);
                    ///SetValueasAutoUC
                    section.SetPrefTS_Clicked += new EventHandler(SetPrefTS_Clicked);
                }

                //new UCs subscriptions
                downloadNewSamplesUC.GetClicked += new EventHandler(downloadNewSamplesUC_GetClicked);
                downloadingNewSamplesUC.CancelClicked += new EventHandler(downloadingNewSamplesUC_CancelClicked);

                //toolsGraphs subscriptions
                toolsGraphs.Grab_Click += new EventHandler(toolsGraphs_Grab_Click);
                toolsGraphs.SelectZoom_Click += new EventHandler(toolsGraphs_SelectZoom_Click);
                toolsGraphs.ZoomIn_MouseDown += new EventHandler(toolsGraphs_ZoomIn_MouseDown);
                toolsGraphs.ZoomOut_MouseDown += new EventHandler(toolsGraphs_ZoomOut_MouseDown);
                toolsGraphs.ScaleBoth_Click += new EventHandler(toolsGraphs_ScaleBoth_Click);
                toolsGraphs.ScaleX_Click += new EventHandler(toolsGraphs_ScaleX_Click);
                toolsGraphs.ScaleY_Click += new EventHandler(toolsGraphs_ScaleY_Click);
                toolsGraphs.SetX_Click += new EventHandler(toolsGraphs_SetX_Click);
                toolsGraphs.SetY_Click += new EventHandler(toolsGraphs_SetY_Click);
                toolsGraphs.Print_Click += new EventHandler(toolsGraphs_Print_Click);
                toolsGraphs.AutoScroll_Click += new EventHandler(toolsGraphs_AutoScroll_Click);
                //toolsDGV subscriptions
                toolsDGV.SamplesPerPageChanged += new EventHandler(toolsDGV_SamplesPerPageChanged);
                toolsDGV.JumpToPageClicked += new EventHandler(toolsDGV_JumpToPageClicked);
                toolsDGV.FirstClicked += new EventHandler(toolsDGV_FirstClicked);
                toolsDGV.PrevClicked += new EventHandler(toolsDGV_PrevClicked);
                toolsDGV.NextClicked += new EventHandler(toolsDGV_NextClicked);
                toolsDGV.LastClicked += new EventHandler(toolsDGV_LastClicked);
                toolsDGV.ExportCSVClicked += new EventHandler(toolsDGV_ExportCSVClicked);

                if (sourceType == WorkBench.UserControls.Configurator.DataViewer.DVSourceType.ONLINE) {
                    if (!dataLogHelper.eventHandlersLinked) {
                        dataLogHelper.eventHandlersLinked = true;
                        dataLogHelper.ProgressChanged += new EventHandler<Define.Utilities.EventArgs<WorkBench.DataLogReader.ReadProgress>>(DataLogReader_ProgressChanged);
                        dataLogHelper.Complete += new EventHandler<Define.Utilities.EventArgs<WorkBench.DataLogReader.ReadCompleteData>>(DataLogReader_Complete);
                    }
                    OnlineInitPoll();
                }
            } catch (Exception ex) {
                Define.Logging.LogToFile(Define.Logging.GetExceptionAsLogString(ex));
            }
        }
        #endregion

        #region -- Callbacks/Events --

        #region --- Designer Callbacks/Events ---
        private void DataViewerUC_Load(object sender, EventArgs e) {
            if (sourceType == WorkBench.UserControls.Configurator.DataViewer.DVSourceType.ONLINE && settings.autoDownload && !dataLogHelper.gHasCaughtUp)
            {
                // delayed download to let the waveforms display first
                timerAutoDownload.Enabled = true;
                timerAutoDownload.Start();
            }
        }
        #endregion

        #region --- Misc Timer Callbacks/Events ---
        private void timerAutoDownload_Tick(object sender, EventArgs e) {
            timerAutoDownload.Stop();
            timerAutoDownload.Enabled = false;
            PerformDownload();
        }
        #endregion

        #region --- Misc Button Callbacks/Events ---
        private void pnlSettings_Click(object sender, EventArgs e) {
            if (downloadInProgress) {
                MyMessageBox.Show("Not available during download", MyMessageBox.Icons.EXCLAMATION);
            } else
                DisplaySettings();
        }
        private void DisplaySettings() {
            if (settings == null)
                return;

            WorkBench.UserControls.Configurator.DataViewer.Settings.SettingsMainContainer settingsUC = new WorkBench.UserControls.Configurator.DataViewer.Settings.SettingsMainContainer(settings.dataSourceID);
            Define.UICommon.FormContainer fmContainer = new Define.UICommon.FormContainer(settingsUC, false, "Settings");
            fmContainer.DialogResult = DialogResult.Cancel;
            if (sourceType != WorkBench.UserControls.Configurator.DataViewer.DVSourceType.OFFLINE) {
                PausePoll();
            }
            DialogResult dr = fmContainer.ShowDialog();
            if (sourceType != WorkBench.UserControls.Configurator.DataViewer.DVSourceType.OFFLINE) {
                ResumePoll();
            }
            if (dr == DialogResult.Cancel)
                return;

            settings = settingsUC.settings;
            UpdateAllGraphAndLegendLabels();
        }


        private void pnlDataSource_Click(object sender, EventArgs e) {
            if (downloadInProgress) {
                MyMessageBox.Show("Not available during download", MyMessageBox.Icons.EXCLAMATION);
            } else
                DisplayDataSourceSettings(settings.dataSourceID);
        }

        public void DisplayDataSourceSettings(int selectDataSourceID) {
            WorkBench.UserControls.Configurator.DataViewer.Settings.DataSourceAndRange dataSourceUC = new WorkBench.UserControls.Configurator.DataViewer.Settings.DataSourceAndRange(sourceType, selectDataSourceID);
            dataSourceUC.ConnectNowClicked += new System.EventHandler(dataSource_ConnectNowClicked);
            formContainerDataSource = new Define.UICommon.FormContainer(dataSourceUC, false, "Data Source");
            formContainerDataSource.DialogResult = DialogResult.Cancel;
            if (sourceType == WorkBench.UserControls.Configurator.DataViewer.DVSourceType.ONLINE) {
                PausePoll();
            }
            if (formContainerDataSource.ShowDialog() == DialogResult.Cancel) {
                if (sourceType == WorkBench.UserControls.Configurator.DataViewer.DVSourceType.ONLINE) {
                    ResumePoll();
                }
                // if nothing is graphed yet and appState is still INIT/DISCONNECTED, then cancel is "Connect by user request"
                else if (!graphed) {
                    if (Statix.isSimMode) {
                        if (ReturnToPreviousTab != null)
                            ReturnToPreviousTab(this, new EventArgs());
                    } else if (Statix.appState == APPSTATE.DISCONNECTED ||
                                Statix.appState == APPSTATE.INIT) {
                        dataSource_ConnectNowClicked(this, new EventArgs());
                    }
                }
            }
            else {
                if (dataSourceUC.returnToConnectionScreen) {
                    if (ReturnToConnectTab != null)
                        ReturnToConnectTab(this, new EventArgs());
                }

                if (dataSourceUC.sourceType == WorkBench.UserControls.Configurator.DataViewer.DVSourceType.ONLINE) {
                    if (dataSourceUC.returnToConnectionScreen) {
                        dataSource_ConnectNowClicked(this, new EventArgs());
                    } else {
                        sourceType = dataSourceUC.sourceType;
                        ResetDVState();
                        //raise an event to reload Online mode
                        if (ReloadDVOnline != null)
                            ReloadDVOnline(this, new EventArgs());
                    }
                }
                else if (dataSourceUC.sourceType == WorkBench.UserControls.Configurator.DataViewer.DVSourceType.OFFLINE) {
                    dvState = WorkBench.UserControls.Configurator.DataViewer.DVState.OFFLINE_PROCESSING;
                    dataSource = dataSourceUC.offlineDataSource;
                    settings = new DVSettClass(dataSource.dataSourceID);
                    this.sourceType = dataSourceUC.sourceType;
                    foreach (WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section in allDataViewerSections) {
                        section.InitMasterAndDistGraphs();
                    }

                    //update SourceTable, init graphing
                    graphProcessing.InsertPastDBSamplesIntoSourceTable(sourceType, dataSource, settings, settingsOnline);
                    DBMethods.GetPrefUIFromDB(settings.dataSourceID,
                                   ref dvSection_Ch.masterGraphUC.prefMasterChannels, ref dvSection_Ch.tiledGraphsUC.prefTiledChannels,
                                   ref dvSection_DiTot.masterGraphUC.prefMasterChannels, ref dvSection_DiTot.tiledGraphsUC.prefTiledChannels,
                                   ref dvSection_Aux.masterGraphUC.prefMasterChannels, ref dvSection_Aux.tiledGraphsUC.prefTiledChannels);
                    if (settings.isOnlineSource) {
                        DBMethods.GetOnlineNamesAndUnitsForDev(settings.onlineDevSerial, ref dvSection_Ch.channelNames, ref dvSection_Ch.channelUnits, ref dvSection_DiTot.channelNames, ref dvSection_DiTot.channelUnits);
                    }
                    downloadNewSamplesUC.Visible = downloadingNewSamplesUC.Visible = false;

                    //init for loading Offline
                    InitGraphsForDisplay();

                    bwOfflineGraphProcessing.RunWorkerAsync();
                }
            }
        }

        private void dataSource_ConnectNowClicked(object sender, EventArgs e) {
            if (formContainerDataSource != null) {
                formContainerDataSource.Close();
            }
            if (ReturnToConnectTab != null)
                ReturnToConnectTab(this, new EventArgs());
        }

        #endregion

        #region --- bw Offline Callbacks/Events ---
        private void bwOfflineGraphProcessing_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e) {
            foreach (WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section in allDataViewerSections) {
                section.distGraphUC.DistributionProcessing_DB(sourceType);
                section.GraphMasterAndTiled(settings, true);
            }
        }
        private void bwOfflineGraphProcessing_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e) {
            foreach (WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section in allDataViewerSections) {
                SetAxisToDefault(section.masterGraphUC.zgcMaster.GraphPane.XAxis);
                SetAxisToDefault(section.masterGraphUC.zgcMaster.GraphPane.YAxis);

                SetAxisToDefault(section.distGraphUC.zgc.GraphPane.XAxis);
                SetAxisToDefault(section.distGraphUC.zgc.GraphPane.YAxis);
                section.distGraphUC.zgc.GraphPane.CurveList.Clear();
                section.distGraphUC.GraphDistribution();

                foreach (ZedGraph.ZedGraphControl zgc in section.tiledGraphsUC.arrZGCs) {
                    SetAxisToDefault(zgc.GraphPane.XAxis);
                    SetAxisToDefault(zgc.GraphPane.YAxis);

                }
            }
            RefreshAllSectionsGraphs();

            UpdateUIToNewTabAndOrGraph();

            dvState = WorkBench.UserControls.Configurator.DataViewer.DVState.OFFLINE_DISPLAYING;
        }
        #endregion

        #region --- UC callbacks ---

        private void ShowNewSamples(int sampleCount) {
            downloadNewSamplesUC.LoadWithSampleCount(sampleCount);
            downloadNewSamplesUC.Anchor = AnchorStyles.None;
            downloadNewSamplesUC.Location = new Point(pnlHeader2.Width - downloadNewSamplesUC.Width, 0);  // upper right corner of pnlHeader2
            downloadNewSamplesUC.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            downloadNewSamplesUC.Visible = true;
            downloadNewSamplesUC.BringToFront();
            downloadingNewSamplesUC.Visible = false;
        }

        private void ShowAndInitDownloadingUC() {
            downloadNewSamplesUC.Visible = false;

            downloadingNewSamplesUC.UpdateProgressBarPercentage(0);
            downloadingNewSamplesUC.UpdateTimeRemaining("");
            downloadingNewSamplesUC.Visible = true;
        }
        #endregion

        #region --- UC Method(s) ---

        private System.Windows.Forms.UserControl GetCurrentUserControl()
        {
            WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section = GetCurrentDVSection();
            switch (section.currGraphType) {
                case WorkBench.UserControls.Configurator.DataViewer.DVGraphType.MAIN:
                    return section.masterGraphUC;
                case WorkBench.UserControls.Configurator.DataViewer.DVGraphType.CHAN:
                    return section.tiledGraphsUC;
                case WorkBench.UserControls.Configurator.DataViewer.DVGraphType.DIST:
                    return section.distGraphUC;
                case WorkBench.UserControls.Configurator.DataViewer.DVGraphType.LIST:
                    return section.listViewUC;
                default:
                    return null;
            }
        }

        private WorkBench.UserControls.Configurator.DataViewer.DataViewerSection GetCurrentDVSection() {
            switch (currDVSection) {
                case WorkBench.UserControls.Configurator.DataViewer.DVSectionType.CHANNELS:
                    return dvSection_Ch;
                case WorkBench.UserControls.Configurator.DataViewer.DVSectionType.DI_TOT:
                    return dvSection_DiTot;
                case WorkBench.UserControls.Configurator.DataViewer.DVSectionType.AUX:
                    return dvSection_Aux;
                default:
                    return null;
            }
        }
        
        private void HideGridAndScaleValuesOnGraph(ZedGraph.ZedGraphControl zgc) {
            ZedGraph.MajorGrid majorGridY = zgc.GraphPane.YAxis.MajorGrid;
            ZedGraph.MajorGrid majorGridX = zgc.GraphPane.XAxis.MajorGrid;
            ZedGraph.Scale scaleX = zgc.GraphPane.XAxis.Scale;

            zgc.GraphPane.YAxis.Scale.IsVisible = majorGridX.IsVisible = majorGridY.IsVisible = scaleX.IsVisible = false;
        }
        #endregion

        #region --- Graph Menu Button Callbacks/Events ---
        private void pnlTab_Channels_Click(object sender, EventArgs e) {
            currDVSection = WorkBench.UserControls.Configurator.DataViewer.DVSectionType.CHANNELS;
            UpdateUIToNewTabAndOrGraph();
        }
        private void pnlTab_DITot_Click(object sender, EventArgs e) {
            currDVSection = WorkBench.UserControls.Configurator.DataViewer.DVSectionType.DI_TOT;
            UpdateUIToNewTabAndOrGraph();
        }
        private void pnlTabAux_Click(object sender, EventArgs e) {
            currDVSection = WorkBench.UserControls.Configurator.DataViewer.DVSectionType.AUX;
            UpdateUIToNewTabAndOrGraph();
        }
        #endregion

        #region --- Main Graph Menu Button Callbacks/Events ---
        private void pnlMainGraph_Click(object sender, EventArgs e) {
            var section = GetCurrentDVSection();
            section.currGraphType = WorkBench.UserControls.Configurator.DataViewer.DVGraphType.MAIN;
            UpdateUIToNewTabAndOrGraph();
        }

        private void pnlChGraphs_Click(object sender, EventArgs e) {
            var section = GetCurrentDVSection();
            section.currGraphType = WorkBench.UserControls.Configurator.DataViewer.DVGraphType.CHAN;
            UpdateUIToNewTabAndOrGraph();
        }

        private void pnlDistGraph_Click(object sender, EventArgs e) {
            var section = GetCurrentDVSection();
            section.currGraphType = WorkBench.UserControls.Configurator.DataViewer.DVGraphType.DIST;
            UpdateUIToNewTabAndOrGraph();
        }

        private void pnlListView_Click(object sender, EventArgs e) {
            var section = GetCurrentDVSection();
            section.currGraphType = WorkBench.UserControls.Configurator.DataViewer.DVGraphType.LIST;
            UpdateUIToNewTabAndOrGraph();
        }

        private void UpdateUIToNewTabAndOrGraph() {
            WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section = GetCurrentDVSection();
            #region Tab and Graph IMG updates
            string strIMG1 = "subTab_DV_Ch1-16";
            string strIMG2 = "subTab_DV_DITot";
            string strIMG3 = "subTab_DV_AuxCh";
            switch (section.sectionType) {
                case WorkBench.UserControls.Configurator.DataViewer.DVSectionType.CHANNELS:
                    strIMG1 += "_Selected";
                    break;
                case WorkBench.UserControls.Configurator.DataViewer.DVSectionType.DI_TOT:
                    strIMG2 += "_Selected";
                    break;
                case WorkBench.UserControls.Configurator.DataViewer.DVSectionType.AUX:
                    strIMG3 += "_Selected";
                    break;
            }
            strIMG1 += ".png"; strIMG2 += ".png"; strIMG3 += ".png";
            pnlTab_Channels.BackgroundImage = Image.FromFile(Statix.filePath_Dataviewer + strIMG1);
            pnlTab_DITot.BackgroundImage = Image.FromFile(Statix.filePath_Dataviewer + strIMG2);
            pnlTabAux.BackgroundImage = Image.FromFile(Statix.filePath_Dataviewer + strIMG3);

            string graphIMG1 = "icon_DV_MainGraph";
            string graphIMG2 = "icon_DV_Channels";
            string graphIMG3 = "icon_DV_Distribution";
            string graphIMG4 = "icon_DV_ListView";
            switch (section.currGraphType) {
                case WorkBench.UserControls.Configurator.DataViewer.DVGraphType.MAIN:
                    graphIMG1 += "_Selected";
                    break;
                case WorkBench.UserControls.Configurator.DataViewer.DVGraphType.CHAN:
                    graphIMG2 += "_Selected";
                    break;
                case WorkBench.UserControls.Configurator.DataViewer.DVGraphType.DIST:
                    graphIMG3 += "_Selected";
                    break;
                case WorkBench.UserControls.Configurator.DataViewer.DVGraphType.LIST:
                    graphIMG4 += "_Selected";
                    break;
            }
            graphIMG1 += ".png"; graphIMG2 += ".png"; graphIMG3 += ".png"; graphIMG4 += ".png";
            pnlMasterGraph.BackgroundImage = Image.FromFile(Statix.filePath_Dataviewer + graphIMG1);
            pnlTiledGraphs.BackgroundImage = Image.FromFile(Statix.filePath_Dataviewer + graphIMG2);
            pnlDistGraph.BackgroundImage = Image.FromFile(Statix.filePath_Dataviewer + graphIMG3);
            pnlListView.BackgroundImage = Image.FromFile(Statix.filePath_Dataviewer + graphIMG4);
            Define.Utilities.Helper.InvalidateAndRefreshControl(pnlTab_Channels);
            Define.Utilities.Helper.InvalidateAndRefreshControl(pnlTab_DITot);
            Define.Utilities.Helper.InvalidateAndRefreshControl(pnlTabAux);
            Define.Utilities.Helper.InvalidateAndRefreshControl(pnlMasterGraph);
            Define.Utilities.Helper.InvalidateAndRefreshControl(pnlTiledGraphs);
            Define.Utilities.Helper.InvalidateAndRefreshControl(pnlDistGraph);
            Define.Utilities.Helper.InvalidateAndRefreshControl(pnlListView);
            #endregion

            if (section.currGraphType == WorkBench.UserControls.Configurator.DataViewer.DVGraphType.MAIN && graphed) {
                lblBarRange.Text = "";
                lblSamplesCount.Text = "";
            }
            else if (section.currGraphType == WorkBench.UserControls.Configurator.DataViewer.DVGraphType.CHAN && graphed) {
                lblBarRange.Text = "";
                lblSamplesCount.Text = "";
            }
            else if (section.currGraphType == WorkBench.UserControls.Configurator.DataViewer.DVGraphType.DIST && graphed) {
                UpdateBarGraphRange(section);
                lblSamplesCount.Visible = true;
                lblSamplesCount.Text = "Total count: " + section.distGraphUC.visibleSamplesCount.ToString();
            }
            else {
                lblBarRange.Text = "";
                lblSamplesCount.Text = "";
            }

            #region Tools
            LoadToolsDGVForSection();    // data for currDVSection
            //tools
            if (section.currGraphType == WorkBench.UserControls.Configurator.DataViewer.DVGraphType.MAIN || section.currGraphType == WorkBench.UserControls.Configurator.DataViewer.DVGraphType.CHAN) {
                toolsGraphs.SetupUI_LineGraphs(sourceType);
                toolsGraphs.Visible = true;
                toolsDGV.Visible = false;
            } else if (section.currGraphType == WorkBench.UserControls.Configurator.DataViewer.DVGraphType.DIST) {
                toolsGraphs.SetupUI_DistGraph();
                toolsGraphs.Visible = true;
                toolsDGV.Visible = false;
            } else if (section.currGraphType == WorkBench.UserControls.Configurator.DataViewer.DVGraphType.LIST) {
                //list
                toolsGraphs.Visible = false;
                toolsDGV.Visible = true;
            }
            Define.Utilities.Helper.InvalidateAndRefreshControl(pnlHeader2);
            #endregion

            System.Windows.Forms.UserControl displayUC = GetCurrentUserControl();
            if (displayUC != null) {
                Define.Utilities.UIHelper.ShowUCinPanel(pnlContent, displayUC);
            }


        }
        #endregion

        #region --- Graph UC Callbacks/Events ---
        private void GenericZGC_PanZoom(object sender, EventArgs e) {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            DisableFollowCP();
            ZedGraph.ZedGraphControl zgc = (ZedGraph.ZedGraphControl)sender;
            WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section = GetCurrentDVSection();
            if (section.maxSampleCount > section.displaySampleLimit) {
                section.DisplayRange_DownSampleIfNeeded(settings, zgc, false, true);
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        private void GenericZGC_ScrollProgressEvent(object sender, EventArgs e) {
            DisableFollowCP();
        }

        private void GenericZGC_MouseMoveEvent(object sender, MouseEventArgs e) {
            ZedGraph.ZedGraphControl zgc = (ZedGraph.ZedGraphControl)sender;
            if (!graphed)
                return;

            try {
                PointF mousePt = new PointF(e.X, e.Y);
                if (Statix.showCoord) {
                    lblMainStatus.Visible = true;
                }
                ZedGraph.GraphPane pane = zgc.MasterPane.FindChartRect(mousePt);
                if (pane != null) {
                    double x, y;
                    pane.ReverseTransform(mousePt, out x, out y);
                    DateTime dt = ((ZedGraph.XDate)x).DateTime;
                    lblMainStatus.Text = "Value: " + y.ToString("f2") + "   Date-Time: " + dt.ToShortDateString() + " " + dt.ToLongTimeString();
                } else {
                    lblMainStatus.Text = string.Empty;
                }
            }
            catch (Exception) {

            }
        }

        private void Gen_ZGC_MouseLeave(object sender, EventArgs e) {
            lblMainStatus.Visible = false;
        }

        private void MasterGraphUC_ShowAllClick(object sender, EventArgs e) {
            WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section = GetCurrentDVSection();
            for (int i = 0; i < section.numChannels; i++) {
                section.masterGraphUC.prefMasterChannels[i] = true;
            }
            section.RedisplayMasterGraph();
            GraphPrefChanged_Gen(section);
        }

        private void MasterGraphUC_HideAllClick(object sender, EventArgs e) {
            WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section = GetCurrentDVSection();
            for (int i = 0; i < section.numChannels; i++) {
                section.masterGraphUC.prefMasterChannels[i] = false;
            }
            section.RedisplayMasterGraph();
            GraphPrefChanged_Gen(section);
        }

        private void MasterGraphUC_ChClick(object sender, EventArgs e) {
            Panel pnlClicked = (Panel)sender;
            int chIndex = Convert.ToInt32(pnlClicked.Tag) - 1;
            WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section = GetCurrentDVSection();
            section.masterGraphUC.prefMasterChannels[chIndex] = !section.masterGraphUC.prefMasterChannels[chIndex];
            section.RedisplayMasterGraph();
            GraphPrefChanged_Gen(section);
        }

        private void TiledGraphsUC_ShowAllClick(object sender, EventArgs e) {
            WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section = GetCurrentDVSection();
            for (int i = 0; i < section.numChannels; i++) {
                section.tiledGraphsUC.prefTiledChannels[i] = true;
            }
            section.tiledGraphsUC.ShowVisibleTiles();
            GraphPrefChanged_Gen(section);
        }

        private void TiledGraphsUC_HideAllClick(object sender, EventArgs e) {
            WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section = GetCurrentDVSection();
            for (int i = 0; i < section.numChannels; i++) {
                section.tiledGraphsUC.prefTiledChannels[i] = false;
            }
            section.tiledGraphsUC.ShowVisibleTiles();
            GraphPrefChanged_Gen(section);
        }

        private void TiledGraphsUC_ChClick(object sender, EventArgs e) {
            Panel pnlClicked = (Panel)sender;
            int chIndex = Convert.ToInt32(pnlClicked.Tag) - 1;
            WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section = GetCurrentDVSection();
            section.tiledGraphsUC.prefTiledChannels[chIndex] = !section.tiledGraphsUC.prefTiledChannels[chIndex];
            section.tiledGraphsUC.ShowVisibleTiles();
            GraphPrefChanged_Gen(section);
        }

        private void tiledGraphsUC_zgcDoubleClick(object sender, EventArgs e) {
            WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section = GetCurrentDVSection();
            section.tiledGraphsUC.ShowVisibleTiles();
            GraphPrefChanged_Gen(section);
        }

        private void GraphPrefChanged_Gen(WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section) {
            section.InitButtonsAndGraphsFromActive();
            DBMethods.UpdatePrefUI(settings.dataSourceID,
                                   dvSection_Ch.masterGraphUC.prefMasterChannels, dvSection_Ch.tiledGraphsUC.prefTiledChannels,
                                   dvSection_DiTot.masterGraphUC.prefMasterChannels, dvSection_DiTot.tiledGraphsUC.prefTiledChannels,
                                   dvSection_Aux.masterGraphUC.prefMasterChannels, dvSection_Aux.tiledGraphsUC.prefTiledChannels);
            Define.Utilities.Helper.InvalidateAndRefreshControl(this);
        }
        #endregion

        #region --- Distribution Graph Method(s) ---
        public void UpdateBarGraphRange(WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section) {
            try {
                ZedGraph.XDate xDateMin = (ZedGraph.XDate)(double)section.tiledGraphsUC.arr_MinMax_Time[(section.distGraphUC.selectedChannel - 1)].min;
                ZedGraph.XDate xDateMax = (ZedGraph.XDate)(double)section.tiledGraphsUC.arr_MinMax_Time[(section.distGraphUC.selectedChannel - 1)].max;

                DateTime dtMax = xDateMax.DateTime;
                DateTime dtMin = xDateMin.DateTime;
                lblBarRange.Visible = false;
                lblBarRange.Text = "Data range: " + dtMin.ToString() + "  -  " + dtMax.ToString();
                Define.Utilities.Helper.InvalidateAndRefreshControl(lblBarRange);
            }
            catch (Exception) {

            }
        }
        #endregion

        #region --- Tools Callbacks/Events ---
        #region ---- PreferredTimeSpan into DB ----
        private void SetPrefTS_Clicked(object sender, EventArgs e) {
            ZedGraph.ZedGraphControl zgc = (ZedGraph.ZedGraphControl)sender;
            settings.autoScrollRange = (WorkBench.Helpers.DVHelper.XDate_to_DateTime(zgc.GraphPane.XAxis.Scale.Max) - WorkBench.Helpers.DVHelper.XDate_to_DateTime(zgc.GraphPane.XAxis.Scale.Min));
            DBMethods.GenericUpdate("tbDVSett", "AutoScrollRange", settings.autoScrollRange.TotalSeconds.ToString());
        }
        #endregion

        #region ---- Graph Tool Method(s) ----
        private void toolsGraphs_Grab_Click(object sender, EventArgs e) {
            toolsGraphs.ToggleGrab(true);
            toolsGraphs.ToggleSelectionZoom(false);

            TogglePanOrSelectZoom_AllGraph(true);
        }

        private void toolsGraphs_SelectZoom_Click(object sender, EventArgs e) {
            toolsGraphs.ToggleGrab(false);
            toolsGraphs.ToggleSelectionZoom(true);

            TogglePanOrSelectZoom_AllGraph(false);
        }

        private void TogglePanOrSelectZoom_AllGraph(bool isPan) {
            foreach (WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section in allDataViewerSections) {
                section.masterGraphUC.TogglePanOrSelectZoom(isPan, section.masterGraphUC.zgcMaster);
                for (int i = 0; i < section.tiledGraphsUC.arrZGCs.Length; i++) {
                    section.tiledGraphsUC.TogglePanOrSelectZoom(isPan, section.tiledGraphsUC.arrZGCs[i]);
                }
                section.distGraphUC.TogglePanOrSelectZoom(isPan, section.distGraphUC.zgc);
            }
        }

        private void toolsGraphs_ZoomIn_MouseDown(object sender, EventArgs e) {
            DisableFollowCP();

            toolsGraphs.zoomInHeldDown = true;
            while (toolsGraphs.zoomInHeldDown) {
                ZoomGraph(true);
                Application.DoEvents();
                this.Refresh();
                System.Threading.Thread.Sleep(50);
            }
        }

        private void toolsGraphs_ZoomOut_MouseDown(object sender, EventArgs e) {
            DisableFollowCP();

            toolsGraphs.zoomOutHeldDown = true;
            while (toolsGraphs.zoomOutHeldDown) {
                ZoomGraph(false);
                Application.DoEvents();
                this.Refresh();
                System.Threading.Thread.Sleep(50);
            }
        }

        private void ZoomGraph(bool isZoomIn) {
            ZedGraph.ZedGraphControl zgc = GetCurrentZGC();
            if (zgc == null)
                return;

            ZedGraph.GraphPane pane = zgc.GraphPane;

            double minX = pane.XAxis.Scale.Min;
            double maxX = pane.XAxis.Scale.Max;
            double minY = pane.YAxis.Scale.Min;
            double maxY = pane.YAxis.Scale.Max;

            double chartWidthX = maxX - minX;
            double chartWidthY = maxY - minY;
            double deltaX = chartWidthX * 0.1;
            double deltaY = chartWidthY * 0.1;

            if (isZoomIn) {
                pane.XAxis.Scale.Min = minX + deltaX / 2d;
                pane.XAxis.Scale.Max = maxX - deltaX / 2d;
                pane.YAxis.Scale.Min = minY + deltaY / 2d;
                pane.YAxis.Scale.Max = maxY - deltaY / 2d;
            } else {
                pane.XAxis.Scale.Min = minX - deltaX / 2d;
                pane.XAxis.Scale.Max = maxX + deltaX / 2d;
                pane.YAxis.Scale.Min = minY - deltaY / 2d;
                pane.YAxis.Scale.Max = maxY + deltaY / 2d;
            }
            RefreshAllSectionsGraphs();
        }

        private void toolsGraphs_ScaleBoth_Click(object sender, EventArgs e) {
            ZedGraph.ZedGraphControl zgc = GetCurrentZGC();
            if (zgc == null)
                return;

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section = GetCurrentDVSection();
            if (section.currGraphType != WorkBench.UserControls.Configurator.DataViewer.DVGraphType.DIST) {
                DisableFollowCP();
            }
            DownSampleCurrentGraphToFullRange();
            SetAxisToDefault(zgc.GraphPane.XAxis);
            SetAxisToDefault(zgc.GraphPane.YAxis);
            RefreshAllSectionsGraphs();
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        private void toolsGraphs_ScaleX_Click(object sender, EventArgs e) {
            ZedGraph.ZedGraphControl zgc = GetCurrentZGC();
            if (zgc == null)
                return;

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section = GetCurrentDVSection();
            if (section.currGraphType != WorkBench.UserControls.Configurator.DataViewer.DVGraphType.DIST) {
                DisableFollowCP();
            }
            DownSampleCurrentGraphToFullRange();
            SetAxisToDefault(zgc.GraphPane.XAxis);
            RefreshAllSectionsGraphs();
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        private void toolsGraphs_ScaleY_Click(object sender, EventArgs e) {
            ZedGraph.ZedGraphControl zgc = GetCurrentZGC();
            if (zgc == null)
                return;

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            SetAxisToDefault(zgc.GraphPane.YAxis);
            RefreshAllSectionsGraphs();
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        private void toolsGraphs_SetX_Click(object sender, EventArgs e) {
            if (settings == null)
                return;

            ZedGraph.ZedGraphControl zgc = GetCurrentZGC();
            if (zgc == null)
                return;

            DateTime dtMin = WorkBench.Helpers.DVHelper.XDate_to_DateTime(zgc.GraphPane.XAxis.Scale.Min);
            DateTime dtMax = WorkBench.Helpers.DVHelper.XDate_to_DateTime(zgc.GraphPane.XAxis.Scale.Max);

            WorkBench.UI.Forms_Gen.SetXAxis setXAxis = new WorkBench.UI.Forms_Gen.SetXAxis(sourceType, settings.dataSourceID, followCP, dtMin, dtMax);
            if (sourceType != WorkBench.UserControls.Configurator.DataViewer.DVSourceType.OFFLINE) {
                PausePoll();
            }
            DialogResult dr = setXAxis.ShowDialog();
            if (sourceType != WorkBench.UserControls.Configurator.DataViewer.DVSourceType.OFFLINE) {
                ResumePoll();
            }

            if (dr == DialogResult.Cancel)
                return;
            settings = setXAxis.settings;
            if (setXAxis.xAxisAltered) {
                if (followCP) {
                    followCP = false;
                    toolsGraphs.ToggleAutoScroll(followCP);
                }

                double newMinXDate = (double)WorkBench.Helpers.DVHelper.DateTime_to_XDate(setXAxis.dtMinAlt);
                double newMaxXDate = (double)WorkBench.Helpers.DVHelper.DateTime_to_XDate(setXAxis.dtMaxAlt);

                zgc.GraphPane.XAxis.Scale.Min = newMinXDate;
                zgc.GraphPane.XAxis.Scale.Max = newMaxXDate;

                RefreshAllSectionsGraphs();
            }
        }

        private void toolsGraphs_SetY_Click(object sender, EventArgs e) {
            ZedGraph.ZedGraphControl zgc = GetCurrentZGC();
            if (zgc == null)
                return;

            double curMin = zgc.GraphPane.YAxis.Scale.Min;
            double curMax = zgc.GraphPane.YAxis.Scale.Max;

            WorkBench.Forms.SetYAxis setAxis = new WorkBench.Forms.SetYAxis(curMin, curMax);
            if (setAxis.ShowDialog() == DialogResult.OK) {
                zgc.GraphPane.YAxis.Scale.Min = setAxis.min;
                zgc.GraphPane.YAxis.Scale.Max = setAxis.max;
                RefreshAllSectionsGraphs();
            }

        }

        #region > Print Helpers
        private void toolsGraphs_Print_Click(object sender, EventArgs e) {
            int startX = System.Windows.Forms.SystemInformation.WorkingArea.X;
            int startY = System.Windows.Forms.SystemInformation.WorkingArea.Y;
            int width = this.Width;
            int height = this.Height;
            System.Drawing.Rectangle bounds = new System.Drawing.Rectangle(startX, startY, width, height);
            this.printBmp = new Bitmap(width, height);
            this.DrawToBitmap(this.printBmp, bounds);

            PrintDialog dlg = new PrintDialog(printDocument1.PrinterSettings.PrinterName);
            dlg.ShowDialog();
            if (dlg.thisSelection == PrintDialog.selection.CANCEL)
                return;

            this.printDocument1.DefaultPageSettings.Landscape = (dlg.thisOrientation == PrintDialog.orientation.LANDSCAPE ? true : false);
            this.printDocument1.PrinterSettings.PrinterName = dlg.thisPrinter;
            this.printDocument1.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(25, 25, 25, 25);

            if (dlg.thisSelection == PrintDialog.selection.PRINT_PREVIEW) {
                System.Windows.Forms.PrintPreviewDialog printPreviewDlg = new System.Windows.Forms.PrintPreviewDialog();
                printPreviewDlg.Document = printDocument1;
                DialogResult dr = printPreviewDlg.ShowDialog();
                if (dr == DialogResult.Cancel)
                    return;
            }
            printDocument1.Print();
        }

        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e) {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            e.Graphics.DrawImage(printBmp, new System.Drawing.Rectangle(e.MarginBounds.X, e.MarginBounds.Y,
                                                                        e.MarginBounds.Width - 25 - 25, e.MarginBounds.Height - 25));

        }
        #endregion
        private void toolsGraphs_AutoScroll_Click(object sender, EventArgs e) {
            if (followCP) {
                // disable
                followCP = false;
                toolsGraphs.ToggleAutoScroll(followCP);
            } else {
                toolsGraphs.ToggleAutoScroll(true);
                BeginAutoScroll();
                RefreshAllSectionsGraphs();
            }
        }
        #endregion

        #region ---- DataGridView Tool Method(s) ----
        #region ----- SamplesPerPageChanged -----
        private void toolsDGV_SamplesPerPageChanged(object sender, EventArgs e) {
            if (toolsDGV.isLoading) //only user-changed
                return;

            WorkBench.UserControls.Configurator.DataViewer.ListViewUC activeUC = GetCurrentDVSection().listViewUC;

            this.Cursor = Cursors.WaitCursor;

            activeUC.samplesPerPage = Convert.ToInt32(toolsDGV.cmbSamplesPg.SelectedItem.ToString());
            activeUC.LoadDGVpageFromDB(1, activeUC.samplesPerPage);
            LoadToolsDGVForSection();
            this.Cursor = Cursors.Default;
        }
        #endregion

        #region ----- JumpToPageClicked -----
        private void toolsDGV_JumpToPageClicked(object sender, EventArgs e) {
            WorkBench.UserControls.Configurator.DataViewer.ListViewUC activeUC = GetCurrentDVSection().listViewUC;

            this.Cursor = Cursors.WaitCursor;
            int jumpTo = Convert.ToInt32(toolsDGV.numPageJump.Value);
            int jumpIndex = 1 + (activeUC.samplesPerPage * (jumpTo - 1));
            activeUC.LoadDGVpageFromDB(jumpIndex, activeUC.samplesPerPage);
            LoadToolsDGVForSection();
            this.Cursor = Cursors.Default;
        }
        #endregion

        #region ----- |< : FirstClicked -----
        private void toolsDGV_FirstClicked(object sender, EventArgs e) {
            WorkBench.UserControls.Configurator.DataViewer.ListViewUC activeUC = GetCurrentDVSection().listViewUC;

            this.Cursor = Cursors.WaitCursor;
            activeUC.LoadDGVpageFromDB(1, activeUC.samplesPerPage);
            LoadToolsDGVForSection();
            this.Cursor = Cursors.Default;
        }
        #endregion

        #region ----- < : PrevClicked -----
        private void toolsDGV_PrevClicked(object sender, EventArgs e) {
            WorkBench.UserControls.Configurator.DataViewer.ListViewUC activeUC = GetCurrentDVSection().listViewUC;

            this.Cursor = Cursors.WaitCursor;
            int prevIndex = activeUC.currentIndex - activeUC.samplesPerPage;
            activeUC.LoadDGVpageFromDB(prevIndex, activeUC.samplesPerPage);
            LoadToolsDGVForSection();
            this.Cursor = Cursors.Default;
        }
        #endregion

        #region ----- > : NextClicked -----
        private void toolsDGV_NextClicked(object sender, EventArgs e) {
            WorkBench.UserControls.Configurator.DataViewer.ListViewUC activeUC = GetCurrentDVSection().listViewUC;

            this.Cursor = Cursors.WaitCursor;
            int nextIndex = activeUC.currentIndex + activeUC.samplesPerPage;
            activeUC.LoadDGVpageFromDB(nextIndex, activeUC.samplesPerPage);
            LoadToolsDGVForSection();
            this.Cursor = Cursors.Default;
        }
        #endregion

        #region ----- >| : LastClicked -----
        private void toolsDGV_LastClicked(object sender, EventArgs e) {
            WorkBench.UserControls.Configurator.DataViewer.ListViewUC activeUC = GetCurrentDVSection().listViewUC;

            this.Cursor = Cursors.WaitCursor;
            int lastPageIndex = activeUC.totalSamples % activeUC.samplesPerPage;
            if (lastPageIndex == 0 && activeUC.totalSamples > 0)
                lastPageIndex = activeUC.samplesPerPage;   // last page is a full page
            activeUC.LoadDGVpageFromDB(activeUC.totalSamples - lastPageIndex + 1, lastPageIndex);
            LoadToolsDGVForSection();
            this.Cursor = Cursors.Default;
        }
        #endregion
        #region ----- ExportCSVClicked -----
        private void toolsDGV_ExportCSVClicked(object sender, EventArgs e) {
            WorkBench.UserControls.Configurator.DataViewer.ListViewUC activeUC = GetCurrentDVSection().listViewUC;
            activeUC.ExportCSV();
        }
        #endregion
        private void LoadToolsDGVForSection()
        {
            WorkBench.UserControls.Configurator.DataViewer.ListViewUC listViewUC = GetCurrentDVSection().listViewUC;

            toolsDGV.isLoading = true;

            toolsDGV.LoadSamplesPerPageCombo(listViewUC.samplesPerPage);
            toolsDGV.LoadPageJump(listViewUC.currentPage, listViewUC.totalPages);
            toolsDGV.ToggleFirst(listViewUC.firstEnabled);
            toolsDGV.TogglePrev(listViewUC.prevEnabled);
            toolsDGV.ToggleNext(listViewUC.nextEnabled);
            toolsDGV.ToggleLast(listViewUC.lastEnabled);

            toolsDGV.isLoading = false;
        }
        #endregion
        #endregion
        #endregion

        #region ---- Distribution Tool Method(s) ----
        #region ----- DistributionChChanged -----
        private void distGraphUC_ChClick(object sender, EventArgs e) {
            Panel pnlClicked = (Panel)sender;
            if (downloadInProgress || !pnlClicked.Enabled) {
                return;
            }
            WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section = GetCurrentDVSection();
            section.ToggleDistButtons(pnlClicked);

            if (sourceType == WorkBench.UserControls.Configurator.DataViewer.DVSourceType.ONLINE) {
                PausePoll();
            }
            
            section.distGraphUC.DistributionProcessing_DB(sourceType);
            section.distGraphUC.zgc.GraphPane.CurveList.Clear();
            section.distGraphUC.GraphDistribution();
            section.distGraphUC.RefreshGraph();
            SetAxisToDefault(section.distGraphUC.zgc.GraphPane.XAxis);
            SetAxisToDefault(section.distGraphUC.zgc.GraphPane.YAxis);

            if (sourceType == WorkBench.UserControls.Configurator.DataViewer.DVSourceType.ONLINE) {
                ResumePoll();
            }
        }
        #endregion
        #endregion

        #region ----- DisableFollowCP -----
        private void DisableFollowCP() {
            if (followCP) {
                followCP = false;
                toolsGraphs.ToggleAutoScroll(followCP);
            }
        }
        #endregion
        #region -- OnlineInitPoll --
        private void OnlineInitPoll() {
            Define.Logging.LogToFile("OnlineInitPoll() entry");
            dvState = WorkBench.UserControls.Configurator.DataViewer.DVState.ONLINE_INIT_DL;

            WorkBench.DataClasses.Device.ReadSerialNumber(ref Statix.devSerial);
            Define.Logging.LogToFile("devSerial: " + Statix.devSerial);
            WorkBench.DataClasses.Device.ReadDeviceName(ref Statix.devName);
            Define.Logging.LogToFile("devName: " + Statix.devName);

            if (!Statix.device.allNamesHaveBeenRead) {
                Statix.device.ReadAllNames(ref Statix.deviceAlt);
            }
            if (!Statix.device.allEngUnitsHaveBeenRead) {
                Statix.device.ReadAllEngUnits(ref Statix.deviceAlt);
            }

            foreach (WorkBench.DataClasses.IMDataClass obj in Statix.device.listIMdata) {
                dvSection_Ch.channelNames[obj.channelAsInt - 1] = obj.name.value;
                dvSection_Ch.channelUnits[obj.channelAsInt - 1] = obj.engUnits.value;
            }
            foreach (WorkBench.DataClasses.DIDataClass obj in Statix.device.listDIdata) {
                dvSection_DiTot.channelNames[obj.channelAsInt - 1] = obj.name.value;
                dvSection_DiTot.channelUnits[obj.channelAsInt - 1] = obj.engUnits.value;
            }
            foreach (WorkBench.DataClasses.TotDataClass obj in Statix.device.listTotData) {
                dvSection_DiTot.channelNames[obj.channelAsInt - 1 + 4] = obj.name.value;
                dvSection_DiTot.channelUnits[obj.channelAsInt - 1 + 4] = obj.engUnits.value;
            }

            if (!DBMethods.CheckIfDeviceExistsInDataViewerSettingsTable(Statix.devSerial)) {
                Define.Logging.LogToFile("Device doesn't exist in dataviewer settings table to inserting");
                DBMethods.InsertNewRowIntoDataViewerSettingsTable(true, Statix.devSerial, Statix.devName);
            }
            int dataSourceID = -1;
            if (!DBMethods.GetDataSourceIDForOnlineDevice(Statix.devSerial, ref dataSourceID) || dataSourceID == -1) {
                Define.Logging.LogToFile("DBMethods.GetDataSourceIDForOnlineDevice returned false!");
            }
            Define.Logging.LogToFile("dataSourceID: " + dataSourceID);
            dataSource = new WorkBench.DataClasses.DataSource(dataSourceID, Statix.devName, true, Statix.devSerial);
            DBMethods.UpdateNameInDVSettTable(dataSourceID, Statix.devName); // update name only

            Statix.tbSourceData_Full = DBMethods.dataTablePrefix + dataSourceID;
            if (!DBMethods.DoesTableExist(Statix.tbSourceData_Full)) {
                Define.Logging.LogToFile("tbSourceData_Full(" + Statix.tbSourceData_Full + ") does not exist, so creating new device data table");
                DBMethods.CreateNewDeviceDataTable(Statix.tbSourceData_Full);
            }

            // get device into dataViewerOnline table
            if (DBMethods.CheckIfDeviceExistsInOnlineTable(Statix.devSerial)) {
                // update only the Name and EngUnits columns
                DBMethods.UpdateDevNameChannelNamesAndUnits(Statix.devSerial, dvSection_Ch.channelNames, dvSection_Ch.channelUnits, dvSection_DiTot.channelNames, dvSection_DiTot.channelUnits);
            } else {
                DBMethods.InsertNewDeviceIntoOnlineSettingsTable(Statix.devSerial, dvSection_Ch.channelNames, dvSection_Ch.channelUnits, dvSection_DiTot.channelNames, dvSection_DiTot.channelUnits);
            }

            //load settings 
            settings = new DVSettClass(dataSourceID);
            settingsOnline = new DVSettClass_Online(Statix.devSerial);
            DBMethods.GetPrefUIFromDB(settings.dataSourceID,
                                      ref dvSection_Ch.masterGraphUC.prefMasterChannels, ref dvSection_Ch.tiledGraphsUC.prefTiledChannels,
                                      ref dvSection_DiTot.masterGraphUC.prefMasterChannels, ref dvSection_DiTot.tiledGraphsUC.prefTiledChannels,
                                      ref dvSection_Aux.masterGraphUC.prefMasterChannels, ref dvSection_Aux.tiledGraphsUC.prefTiledChannels);

            if (settings.autoScroll) {
                followCP = true;
                toolsGraphs.ToggleAutoScroll(followCP);
            }

            if (!dataLogHelper.Start(WorkBench.DataLogReader.PollType.INIT, initRead, initDisplayCount)) {
                // A start that fails raises no Complete: handled as a failed poll is.
                if (Disconnect != null)
                    Disconnect(this, EventArgs.Empty);
                return;
            }

            if (dataLogHelper.gReadCount < initRead + initDisplayCount) {
                downloadNewSamplesUC.Visible = false;
            } else {
                //prompt user to process remaining samples since we haven't switched to auto-get
                if (!settings.autoDownload) {
                    ShowNewSamples(dataLogHelper.gReadCount);
                }
            }
        }
        #endregion
        #region -- DataLogReader Callbacks/Events --
        #region --- ProgressChanged ---
        private void DataLogReader_ProgressChanged(object sender, Define.Utilities.EventArgs<WorkBench.DataLogReader.ReadProgress> e) {
            WorkBench.DataLogReader.ReadProgress progress = e.value;
            if (dvState == WorkBench.UserControls.Configurator.DataViewer.DVState.ONLINE_BACKLOG_DL) {
                downloadingNewSamplesUC.UpdateProgressBarPercentage(progress.percentage);
                downloadingNewSamplesUC.UpdateTimeRemaining(progress.timeRemaining);
                if (downloadingNewSamplesUC.Visible == false) {
                    downloadingNewSamplesUC.Visible = true;
                }
            } else {
                if (ProgressChanged != null)
                    ProgressChanged(this, new Define.Utilities.EventArgs<WorkBench.DataLogReader.ReadProgress>(progress));
            }
        }
        #endregion
        #region --- Complete ---
        private void DataLogReader_Complete(object sender, Define.Utilities.EventArgs<WorkBench.DataLogReader.ReadCompleteData> e) {
            Define.Logging.LogToFile("DataLogReader_Complete() entry");
            WorkBench.DataLogReader.ReadCompleteData readComplete = e.value;
            if (readComplete.readFailed) {
                MyMessageBox.Show("Error reading from the device.", MyMessageBox.Icons.CROSS);

                if (Disconnect != null)
                    Disconnect(this, EventArgs.Empty);
            } else {
                switch (readComplete.pollType) {
                    case WorkBench.DataLogReader.PollType.INIT:
                        //Scenario 1: user cancels download
                        if (readComplete.readCancelled) {
                            if (tabChangeCanceledDownload) {
                                if (TabChangeHasCanceledDownload != null)
                                    TabChangeHasCanceledDownload(this, new EventArgs());
                                return;     //don't load graphs
                            }
                        }

                        //Scenario 2 and 3: Normal process completion OR user requests processing of remaining samples if download cancelled
                        dvState = WorkBench.UserControls.Configurator.DataViewer.DVState.ONLINE_INIT_PROCESSING;
                        bwPostInitDL_DBProcessing.RunWorkerAsync(readComplete);     //uses ReadCompleteData
                        break;

                    case WorkBench.DataLogReader.PollType.FULL:
                        //Scenario 1: user cancels download
                        if (readComplete.readCancelled) {
                            Define.Logging.LogToFile("Read cancelled so redisplaying downloadable samples and download button");
                            dvState = WorkBench.UserControls.Configurator.DataViewer.DVState.ONLINE_DISPLAYING_PENDING_BACKLOG;
                            ShowNewSamples(dataLogHelper.gReadCount);   // redisplay the still pending samples and the download button
                            if (!pausePollPending) ResumePoll();    // PerformDownload paused it; a PausePoll that cancelled keeps it paused
                            return;     //don't load graphs
                        }

                        //Scenario 2: Normal process completion
                        downloadNewSamplesUC.Visible = downloadingNewSamplesUC.Visible = false;
                        bwPostInitDL_DBProcessing.RunWorkerAsync(readComplete);     //uses ReadCompleteData
                        break;

                    case WorkBench.DataLogReader.PollType.UPDATE:
                        if (pausePollPending) {     //Scenario 1: polling was temporarily stopped
                            pausePollPending = false;
                        } else {    //Scenario 2: normal poll
                            // DB and PostRead and Graph Processing
                            if (readComplete.dataLogCollection.listLogEntries.Count > 0) {
                                AppendGraphListsWithNewData(readComplete.dataLogCollection);
                                // update DB and Read Position in settings table
                                graphProcessing.InsertDataLogCollectionIntoSourceTablesAndUpdateRP(!dataLogHelper.gHasCaughtUp, readComplete.dataLogCollection, readComplete.readPosition);
                                if (followCP) {
                                    foreach (WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section in allDataViewerSections) {
                                        section.UpdateLatestXDateInDisplayTable();
                                    }
                                    FollowCPsetMinMax();
                                }
                                RefreshAllSectionsGraphs();
                            }
                            ResumePoll();
                        }
                        break;
                }
            }
        }
        #region ---- bwPostInitDL_DBProcessing ----
        private void bwPostInitDL_DBProcessing_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e) {
            WorkBench.DataLogReader.ReadCompleteData readComplete = (WorkBench.DataLogReader.ReadCompleteData)e.Argument;

            graphProcessing.InsertPastDBSamplesIntoSourceTable(sourceType, dataSource, settings, settingsOnline);

            // update DB and Read Position in settings table
            graphProcessing.InsertDataLogCollectionIntoSourceTablesAndUpdateRP(readComplete.readPartialData, readComplete.dataLogCollection, readComplete.readPosition);
        }
        private void bwPostInitDL_DBProcessing_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e) {
            InitGraphsForDisplay();
            bwPostInitDL_GraphProcessing.RunWorkerAsync();
        }
        #endregion
        #region ---- bwPostInitDL_GraphProcessing ----
        private void bwPostInitDL_GraphProcessing_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e) {
            foreach (WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section in allDataViewerSections) {
                section.distGraphUC.DistributionProcessing_DB(sourceType);
                section.GraphMasterAndTiled(settings, true);
            }
        }
        private void bwPostInitDL_GraphProcessing_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e) {
            if (sourceType == WorkBench.UserControls.Configurator.DataViewer.DVSourceType.ONLINE && followCP) {
                BeginAutoScroll();
                toolsGraphs.ToggleAutoScroll(true);
            }
            
            foreach (WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section in allDataViewerSections) {
                section.distGraphUC.zgc.GraphPane.CurveList.Clear();
                section.distGraphUC.GraphDistribution();
            }
            RefreshAllSectionsGraphs();

            dvState = dataLogHelper.gHasCaughtUp ? WorkBench.UserControls.Configurator.DataViewer.DVState.ONLINE_DISPLAYING_UPTODATE : WorkBench.UserControls.Configurator.DataViewer.DVState.ONLINE_DISPLAYING_PENDING_BACKLOG;
            if (tabChangeCanceledDownload) {
                if (TabChangeHasCanceledDownload != null) TabChangeHasCanceledDownload(this, new EventArgs());
            }
            else ResumePoll();
        }
        #endregion
        #endregion
        #endregion
        #region -- InitGraphsForDisplay --
        private void InitGraphsForDisplay() {
            Define.Logging.LogToFile("DisplayData() entry");
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            bool[] isComplete = new bool[16];
            for (int i = 0; i < 16; i++)
                isComplete[i] = false;
            
            if (!(sourceType == WorkBench.UserControls.Configurator.DataViewer.DVSourceType.ONLINE)) {
                //this is for OFFLINE
                Statix.firstPresentChannel = 1;
                Statix.channelIsPresent = new bool[16];

                //all channels are considered present to make downsample/rec vs plot decision
                for (int cnt = 0; cnt < 16; cnt++) {
                    Statix.channelIsPresent[cnt] = true;
                }
            }

            foreach (WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section in allDataViewerSections) {
                section.InitButtonsAndGraphsFromActive();
                if (!section.masterGraphUC.graphsHaveLoaded) {
                    LoadMasterAndDistGraphFeatures(section.masterGraphUC.zgcMaster, section.distGraphUC.zgc);
                }
                if (!section.tiledGraphsUC.graphsHaveLoaded) {
                    //init with pref and vis only
                    section.tiledGraphsUC.InitGraphs(settings, section.channelNames, section.channelUnits, toolsGraphs.toolGrabIsActive);                    
                    section.masterGraphUC.UpdateLegendNames(settings, section.channelNames, section.channelUnits);
                }

                section.distGraphUC.GraphDistribution(); //may be redundant after PostInit
                section.listViewUC.LoadDGVpageFromDB(1, section.listViewUC.samplesPerPage);
            }
            
            graphed = true;
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
        
        private void AppendGraphListsWithNewData(WorkBench.DataClasses.DataLogCollection dataLogCollection) {
            try {
                foreach (WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section in allDataViewerSections) {
                    section.UpdateLatestXDateInDisplayTable();
                }
                
                foreach (WorkBench.DataClasses.SingleDataLogEntry entry in dataLogCollection.listLogEntries) {

                    foreach (WorkBench.DataClasses.DataLogValue dataLogValue in entry.listLogValues) {

                        ZedGraph.XDate timestamp = (ZedGraph.XDate)WorkBench.Helpers.DVHelper.DateTime_to_XDate(entry.timestamp);

                        WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section = null;
                        int chIndex = dataLogValue.dataLogTypeInfo.channelNumber - 1;
                        switch (dataLogValue.dataLogTypeInfo.dataLogType) {
                            case WorkBench.DataClasses.DataLogType.INPUT:
                                section = dvSection_Ch;
                                break;

                            case WorkBench.DataClasses.DataLogType.DI:
                                section = dvSection_DiTot;
                                break;

                            case WorkBench.DataClasses.DataLogType.TOT:
                                section = dvSection_DiTot;
                                chIndex += 4; //totalisers follow the 4 DI channels
                                break;

                            case WorkBench.DataClasses.DataLogType.AUX:
                                section = dvSection_Aux;
                                break;
                        }

                        double value = Convert.ToDouble(dataLogValue.value);
                        ZedGraph.PointPair pp = new ZedGraph.PointPair((double)timestamp, value);
                        section.distGraphUC.newValues[chIndex].Add((decimal)value);
                        
                        if (section.isDisplayingLatest_Master) {
                            section.arrPPL_AllChan_Master[chIndex].Add(pp);
                            section.latestVisibleTimeStamp_Master = entry.timestamp;
                        }
                        if (section.isDisplayingLatest_Tiled[chIndex]) {
                            section.arrPPL_AllChan_Tiled[chIndex].Add(pp);
                            section.latestVisibleTimeStamp_Tiled[chIndex] = entry.timestamp;
                        }
                    }
                }

                foreach (WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section in allDataViewerSections) {
                    section.ClearAllGraphs();
                    section.masterGraphUC.DrawMainGraphNoBreaks(section.arrPPL_AllChan_Master);
                    section.tiledGraphsUC.DrawSubGraphsNoBreaks(section.arrPPL_AllChan_Tiled);
                    section.distGraphUC.CompareNewValuesAndThenClearList();
                    section.distGraphUC.GraphDistribution();
                }

                WorkBench.UserControls.Configurator.DataViewer.DataViewerSection currentSection = GetCurrentDVSection();
                if (currentSection.currGraphType == WorkBench.UserControls.Configurator.DataViewer.DVGraphType.DIST && graphed) {
                    UpdateBarGraphRange(currentSection);
                    lblSamplesCount.Visible = true;
                    lblSamplesCount.Text = "Total count: " + currentSection.distGraphUC.visibleSamplesCount.ToString();
                }
            }
            catch (Exception) {

            }
        }
        #endregion

        #region -- Graph Setup --

        #region --- Get/Load/Populate Methods ---
        private TimeSpan GetAutoFollowRangeFromDatabase()
        {
            string sAutoFollowRge = "";
            DBMethods.GenericSelect("tbDVSett", "AutoFollowRange", ref sAutoFollowRge);
            int iAutoFollowRge = Convert.ToInt32(sAutoFollowRge);

            TimeSpan tsAutoFollowRge = new TimeSpan(0, 0, iAutoFollowRge);
            return tsAutoFollowRge;
        }

        private void LoadMasterAndDistGraphFeatures(ZedGraph.ZedGraphControl zgcMaster, ZedGraph.ZedGraphControl zgcDist) {
            #region tics sizes
            float minTicSize = 2; float majTicSize = 6;
            zgcMaster.GraphPane.XAxis.MinorTic.Size = minTicSize; zgcMaster.GraphPane.XAxis.MajorTic.Size = majTicSize;
            zgcMaster.GraphPane.YAxis.MinorTic.Size = minTicSize; zgcMaster.GraphPane.YAxis.MajorTic.Size = majTicSize;
            zgcDist.GraphPane.XAxis.MinorTic.Size = minTicSize; zgcDist.GraphPane.XAxis.MajorTic.Size = majTicSize;
            zgcDist.GraphPane.YAxis.MinorTic.Size = minTicSize; zgcDist.GraphPane.YAxis.MajorTic.Size = majTicSize;         
            #endregion
            #region 3. Grids
            zgcMaster.GraphPane.XAxis.MajorGrid.IsVisible = zgcMaster.GraphPane.YAxis.MajorGrid.IsVisible = zgcDist.GraphPane.XAxis.MajorGrid.IsVisible = zgcDist.GraphPane.YAxis.MajorGrid.IsVisible = true;
            #endregion
            #region 4. Axis Scales
            zgcMaster.GraphPane.XAxis.Scale.IsVisible = zgcMaster.GraphPane.YAxis.Scale.IsVisible = zgcDist.GraphPane.XAxis.Scale.IsVisible = zgcDist.GraphPane.YAxis.Scale.IsVisible = true;
            zgcMaster.GraphPane.YAxis.Scale.MagAuto = zgcDist.GraphPane.YAxis.Scale.MagAuto = zgcDist.GraphPane.XAxis.Scale.MagAuto = false;
            zgcMaster.GraphPane.YAxis.Scale.Format = zgcDist.GraphPane.YAxis.Scale.Format = zgcDist.GraphPane.XAxis.Scale.Format = "#,0.######";

            zgcMaster.GraphPane.XAxis.Scale.MajorUnit = ZedGraph.DateUnit.Day;
            zgcMaster.GraphPane.XAxis.Scale.MinorUnit = ZedGraph.DateUnit.Hour;
            #endregion
            #region scroll bars disabled
            zgcMaster.IsShowVScrollBar = zgcMaster.IsShowHScrollBar = false;
            #endregion
            zgcDist.IsAutoScrollRange = zgcMaster.IsAutoScrollRange = true;
            zgcMaster.ScrollGrace = 0.02;

            //sector labels init
            UpdateAllGraphAndLegendLabels();
        }

        private void UpdateAllGraphAndLegendLabels() {
            dvSection_Ch.UpdateAllGraphLabels(settings.ch_Main_Labels, settings.ch_Dist_Labels, settings.ch_SubGraph_Labels);
            dvSection_Ch.masterGraphUC.UpdateLegendNames(settings, dvSection_Ch.channelNames, dvSection_Ch.channelUnits);
            GraphLabels[] allDI_Tot_SubGraphLabels = new GraphLabels[(settings.di_SubGraph_Labels.Length + settings.tot_SubGraph_Labels.Length)]; // DI + TOT, no overlap
            for (int i = 0; i < 4; i++) {
                allDI_Tot_SubGraphLabels[i] = settings.di_SubGraph_Labels[i];
            }
            for (int i = 0; i < 10; i++) {
                allDI_Tot_SubGraphLabels[i + 4] = settings.tot_SubGraph_Labels[i];
            }
            dvSection_DiTot.UpdateAllGraphLabels(settings.di_Tot_Main_Labels, settings.di_Tot_Dist_Labels, allDI_Tot_SubGraphLabels);
            dvSection_DiTot.masterGraphUC.UpdateLegendNames(settings, dvSection_DiTot.channelNames, dvSection_DiTot.channelUnits);
            dvSection_Aux.UpdateAllGraphLabels(settings.aux_Main_Labels, settings.aux_Dist_Labels, settings.aux_SubGraph_Labels);
            dvSection_Aux.masterGraphUC.UpdateLegendNames(settings, dvSection_Aux.channelNames, dvSection_Aux.channelUnits);
        }

        private void RefreshGraph(ZedGraph.ZedGraphControl zgc) {
            zgc.AxisChange();
            Define.Utilities.Helper.InvalidateAndRefreshControl(zgc);
        }
        #endregion

        #region --- Axis control/helper ---
        private void SetAxisToDefault(ZedGraph.Axis axis) {
            axis.Scale.MinAuto = axis.Scale.MaxAuto = axis.Scale.MajorStepAuto = axis.Scale.MinorStepAuto = axis.CrossAuto = axis.Scale.FormatAuto = true;
            axis.Scale.MagAuto = false;
            axis.Scale.Format = "#,0.######";
        }

        private void FollowCPsetMinMax() {
            try {
                foreach (WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section in allDataViewerSections) {
                    DateTime dtMax = WorkBench.Helpers.DVHelper.XDate_to_DateTime(section.latestXDateInDisplayTable_Master);
                    DateTime dtMin = dtMax - settings.autoScrollRange;
                    TimeSpan shiftRange = dtMax - dtMin;
                    long doubleShrinkRange = (long)(shiftRange.Ticks * 0.08);  // extend the end by 8 percent of the range
                    TimeSpan ts = new TimeSpan(doubleShrinkRange);
                    dtMax += ts;

                    section.masterGraphUC.zgcMaster.GraphPane.XAxis.Scale.Min = (double)WorkBench.Helpers.DVHelper.DateTime_to_XDate(dtMin);
                    section.masterGraphUC.zgcMaster.GraphPane.XAxis.Scale.Max = (double)WorkBench.Helpers.DVHelper.DateTime_to_XDate(dtMax);
                    for (int i = 0; i < section.tiledGraphsUC.arrZGCs.Length; i++) {
                        section.tiledGraphsUC.arrZGCs[i].GraphPane.XAxis.Scale.Min = (double)WorkBench.Helpers.DVHelper.DateTime_to_XDate(dtMin);
                        section.tiledGraphsUC.arrZGCs[i].GraphPane.XAxis.Scale.Max = (double)WorkBench.Helpers.DVHelper.DateTime_to_XDate(dtMax);
                    }
                }
            }
            catch (Exception) {
                
            }

        }

        private void ScaleAllX_Generic(ZedGraph.ZedGraphControl pZGC, double[] timeMinMax, bool doRefresh) {
            DateTime dtMin = WorkBench.Helpers.DVHelper.XDate_to_DateTime(timeMinMax[0]);
            DateTime dtMax = WorkBench.Helpers.DVHelper.XDate_to_DateTime(timeMinMax[1]);
            TimeSpan range = dtMax - dtMin;
            TimeSpan margin = new TimeSpan((long)(range.Ticks * Statix.marginPercX));
            if (margin < new TimeSpan(0, 0, 2))
                margin = new TimeSpan(0, 0, 2);
            dtMin -= margin;
            dtMax += margin;

            pZGC.GraphPane.XAxis.Scale.Min = ZedGraph.XDate.DateTimeToXLDate(dtMin);
            pZGC.GraphPane.XAxis.Scale.Max = ZedGraph.XDate.DateTimeToXLDate(dtMax);
            if (doRefresh) {
                RefreshGraph(pZGC);
            }
            followCP = false;
            toolsGraphs.ToggleAutoScroll(followCP);
        }

        private void ScaleAllY_Generic(ZedGraph.ZedGraphControl pZGC, double[] tempMinMax, bool doRefresh) {
            double min = tempMinMax[0];
            double max = tempMinMax[1];
            double range = max - min;
            if (range > 0d) {
                double margin = range * Statix.marginPercY;
                max += margin;
                min -= margin;
            } else {
                max += pZGC.GraphPane.YAxis.MajorTic.Size;
                min -= pZGC.GraphPane.YAxis.MajorTic.Size;
            }
            pZGC.GraphPane.YAxis.Scale.Min = min;
            pZGC.GraphPane.YAxis.Scale.Max = max;
            if (doRefresh) {
                RefreshGraph(pZGC);
            }
        }

        private void BeginAutoScroll() {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            followCP = true;
            foreach (WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section in allDataViewerSections) {
                section.UpdateLatestXDateInDisplayTable();
                FollowCPsetMinMax();
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        

        private void RefreshAllSectionsGraphs() {
            foreach (WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section in allDataViewerSections) {
                section.RefreshAllGraphs();
            }
        }

        private ZedGraph.ZedGraphControl GetCurrentZGC() {
            ZedGraph.ZedGraphControl zgc = null;
            WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section = GetCurrentDVSection();
            switch (section.currGraphType) {
                case WorkBench.UserControls.Configurator.DataViewer.DVGraphType.MAIN:
                    zgc = section.masterGraphUC.zgcMaster;
                    break;
                case WorkBench.UserControls.Configurator.DataViewer.DVGraphType.CHAN:
                    if (section.tiledGraphsUC.GetPrefTilesCount() == 1) {
                        zgc = section.tiledGraphsUC.GetSingleVisibleTile();
                    }
                    else {
                        if (section.tiledGraphsUC.zgcLastSelected == null)
                            return null;
                        zgc = section.tiledGraphsUC.zgcLastSelected;
                    }
                    break;
                case WorkBench.UserControls.Configurator.DataViewer.DVGraphType.DIST:
                    zgc = section.distGraphUC.zgc;
                    break;
                case WorkBench.UserControls.Configurator.DataViewer.DVGraphType.LIST:
                    return null;
                default:
                    return null; 
            }
            return zgc;
        }

        private void DownSampleCurrentGraphToFullRange() {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            ZedGraph.ZedGraphControl zgc = GetCurrentZGC();
            WorkBench.UserControls.Configurator.DataViewer.DataViewerSection section = GetCurrentDVSection();
            if (section != null && zgc != null && section.maxSampleCount > section.displaySampleLimit) {
                section.DisplayRange_DownSampleIfNeeded(settings, zgc, true, true);
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
        #endregion

        #region -- downloadNewSamplesUC ---
        private void downloadNewSamplesUC_GetClicked(object sender, EventArgs e) {
            if (dataLogHelper.ValidateSDCardStatusIsReady()) {
                PerformDownload();
            }
        }
        #endregion
        #region -- downloadingNewSamplesUC ---
        private void downloadingNewSamplesUC_CancelClicked(object sender, EventArgs e) {
            dataLogHelper.CancelRead();
        }
        #endregion
        #region -- PerformDownload --
        private void PerformDownload() {
            ShowAndInitDownloadingUC();

            PausePoll();

            dvState = WorkBench.UserControls.Configurator.DataViewer.DVState.ONLINE_BACKLOG_DL;
            if (!dataLogHelper.Start(WorkBench.DataLogReader.PollType.FULL)) {
                // A start that fails raises no Complete: the samples stay pending, as after a cancel.
                dvState = WorkBench.UserControls.Configurator.DataViewer.DVState.ONLINE_DISPLAYING_PENDING_BACKLOG;
                ShowNewSamples(dataLogHelper.gReadCount);
                ResumePoll();
            }
        }
        #endregion
        #region -- Pause/Resume Poll --
        public bool PausePoll()  // attempt to stop polling, returns true if stopped
        {
            Define.Logging.LogToFile("Inside PausePoll");
            timerPoll.Stop();
            timerPoll.Enabled = false;
            if (sourceType == WorkBench.UserControls.Configurator.DataViewer.DVSourceType.ONLINE && dataLogHelper.isReading) {
                pausePollPending = true;
                dataLogHelper.CancelRead();

                // loop until the read stops or the timeout (500) is reached
                int timeout = 0;
                while (dataLogHelper.isReading && timeout < 500) {
                    Application.DoEvents();
                    Define.Logging.LogToFile("PausePoll waiting... pausePollPending: " + pausePollPending + ", counter: " + timeout);
                    System.Threading.Thread.Sleep(50);
                    timeout++;
                }

                return timeout < 500 ? true : false;
            } else {
                Define.Logging.LogToFile("sourceType != Online or RP polling isn't busy, returning true");
                return true;
            }
        }

        public void ResumePoll() {
            Define.Logging.LogToFile("Inside ResumePoll");
            if (sourceType == WorkBench.UserControls.Configurator.DataViewer.DVSourceType.ONLINE) {
                timerPoll.Enabled = true;
                timerPoll.Start();
            }
        }
        #endregion

        #endregion

        #region -- Timing Helpers --
        private void StartTimerBefore() {
            g_dtB4 = DateTime.Now;
        }
        private void StopTimerAfter(string stTask, bool isMB) {
            DateTime dtAfter = DateTime.Now;
            TimeSpan elapsed = dtAfter - g_dtB4;
            if (isMB)
                MessageBox.Show("Time taken for " + stTask + ": " + elapsed.TotalMilliseconds.ToString() + " ms");
        }
        #endregion

        #region -- timerPoll --
        private void timerPoll_Tick(object sender, EventArgs e) {
            Define.Logging.LogToFile("timerPoll_Tick()");

            PausePoll();

            if (pausePollPending)
                return; // waiting for PausePoll()

            if (!dataLogHelper.Start(WorkBench.DataLogReader.PollType.UPDATE)) {
                if (Disconnect != null)
                    Disconnect(this, EventArgs.Empty);
            }
        }
        #endregion
    }
}
