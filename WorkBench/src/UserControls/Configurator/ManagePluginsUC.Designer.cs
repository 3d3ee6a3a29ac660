namespace WorkBench.UserControls.Configurator
{
    partial class ManagePluginsUC
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManagePluginsUC));
            this.pnlManagePlugins = new System.Windows.Forms.Panel();
            this.pnlManagePlugins_Underline = new System.Windows.Forms.Panel();
            this.lblDesc = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlPluginPack = new System.Windows.Forms.Panel();
            this.pnlPluginsTopBar = new System.Windows.Forms.Panel();
            this.pnlNoPlugin = new System.Windows.Forms.Panel();
            this.pnlRadNoPlugin = new System.Windows.Forms.Panel();
            this.lblNoPlugin = new System.Windows.Forms.Label();
            this.pnlModem = new System.Windows.Forms.Panel();
            this.pnlRadModem = new System.Windows.Forms.Panel();
            this.lblModem = new System.Windows.Forms.Label();
            this.pnlPluginsBottomBar = new System.Windows.Forms.Panel();
            this.pnlWifi = new System.Windows.Forms.Panel();
            this.pnlRadWiFi = new System.Windows.Forms.Panel();
            this.lblWiFi = new System.Windows.Forms.Label();
            this.pnlRadCloud_Xively = new System.Windows.Forms.Panel();
            this.pnlCloudProviders_Container = new System.Windows.Forms.Panel();
            this.pnlListCloudProviders = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.pnlContainerCloud_Xively = new System.Windows.Forms.Panel();
            this.pnlImgCloud_Xively = new System.Windows.Forms.Panel();
            this.pnlContainerCloud_Cayenne = new System.Windows.Forms.Panel();
            this.pnlRadCloud_Cayenne = new System.Windows.Forms.Panel();
            this.pnlImgCloud_Cayenne = new System.Windows.Forms.Panel();
            this.pnlContainerCloud_IBM = new System.Windows.Forms.Panel();
            this.pnlRadCloud_IBM = new System.Windows.Forms.Panel();
            this.pnlImgCloud_IBM = new System.Windows.Forms.Panel();
            this.pnlContainerCloud_Azure = new System.Windows.Forms.Panel();
            this.pnlRadCloud_Azure = new System.Windows.Forms.Panel();
            this.pnlImgCloud_Azure = new System.Windows.Forms.Panel();
            this.pnlContainerCloud_DeviceWise = new System.Windows.Forms.Panel();
            this.pnlRadCloud_DeviceWise = new System.Windows.Forms.Panel();
            this.pnlImgCloud_DeviceWise = new System.Windows.Forms.Panel();
            this.pnlCloudProvider_None = new System.Windows.Forms.Panel();
            this.pnlContainerCloud_None = new System.Windows.Forms.Panel();
            this.pnlRadCloud_None = new System.Windows.Forms.Panel();
            this.lblCloud_None = new System.Windows.Forms.Label();
            this.pnlContainerCloud_AWS = new System.Windows.Forms.Panel();
            this.pnlRadCloud_AWS = new System.Windows.Forms.Panel();
            this.pnlImgCloud_AWS = new System.Windows.Forms.Panel();
            this.pnlContainerCloud_ThingWorx = new System.Windows.Forms.Panel();
            this.pnlRadCloud_ThingWorx = new System.Windows.Forms.Panel();
            this.pnlImgCloud_ThingWorx = new System.Windows.Forms.Panel();
            this.pnlXPortPro = new System.Windows.Forms.Panel();
            this.pnlRadXPortPro = new System.Windows.Forms.Panel();
            this.lblXPortPro = new System.Windows.Forms.Label();
            this.pnlContainer_CustomBrowseApply = new System.Windows.Forms.Panel();
            this.pnlApplyCustom = new System.Windows.Forms.Panel();
            this.pnlBrowseCustom = new System.Windows.Forms.Panel();
            this.txtCustomMacro = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlCustomMacro_Underline = new System.Windows.Forms.Panel();
            this.pnlContainer_CustomTitle = new System.Windows.Forms.Panel();
            this.pnlContainer_InstalledCustom = new System.Windows.Forms.Panel();
            this.lblCustomMacroTitle = new System.Windows.Forms.Label();
            this.lblCustomMacroValue = new System.Windows.Forms.Label();
            this.pnlNoPlugin.SuspendLayout();
            this.pnlModem.SuspendLayout();
            this.pnlWifi.SuspendLayout();
            this.pnlCloudProviders_Container.SuspendLayout();
            this.pnlListCloudProviders.SuspendLayout();
            this.pnlContainerCloud_Xively.SuspendLayout();
            this.pnlContainerCloud_Cayenne.SuspendLayout();
            this.pnlContainerCloud_IBM.SuspendLayout();
            this.pnlContainerCloud_Azure.SuspendLayout();
            this.pnlContainerCloud_DeviceWise.SuspendLayout();
            this.pnlCloudProvider_None.SuspendLayout();
            this.pnlContainerCloud_None.SuspendLayout();
            this.pnlContainerCloud_AWS.SuspendLayout();
            this.pnlContainerCloud_ThingWorx.SuspendLayout();
            this.pnlXPortPro.SuspendLayout();
            this.pnlContainer_CustomBrowseApply.SuspendLayout();
            this.pnlContainer_CustomTitle.SuspendLayout();
            this.pnlContainer_InstalledCustom.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlManagePlugins
            // 
            this.pnlManagePlugins.BackColor = System.Drawing.Color.Transparent;
            this.pnlManagePlugins.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlManagePlugins.BackgroundImage")));
            this.pnlManagePlugins.Location = new System.Drawing.Point(20, 20);
            this.pnlManagePlugins.Name = "pnlManagePlugins";
            this.pnlManagePlugins.Size = new System.Drawing.Size(110, 16);
            this.pnlManagePlugins.TabIndex = 5;
            // 
            // pnlManagePlugins_Underline
            // 
            this.pnlManagePlugins_Underline.BackColor = System.Drawing.Color.DarkGray;
            this.pnlManagePlugins_Underline.Location = new System.Drawing.Point(20, 40);
            this.pnlManagePlugins_Underline.Name = "pnlManagePlugins_Underline";
            this.pnlManagePlugins_Underline.Size = new System.Drawing.Size(432, 1);
            this.pnlManagePlugins_Underline.TabIndex = 6;
            // 
            // lblDesc
            // 
            this.lblDesc.AutoSize = true;
            this.lblDesc.Location = new System.Drawing.Point(17, 51);
            this.lblDesc.MaximumSize = new System.Drawing.Size(432, 0);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(104, 13);
            this.lblDesc.TabIndex = 7;
            this.lblDesc.Text = "Select a plugin pack";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(17, 85);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(277, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Only one plugin pack may be enabled at a time.";
            // 
            // pnlPluginPack
            // 
            this.pnlPluginPack.BackColor = System.Drawing.Color.Transparent;
            this.pnlPluginPack.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlPluginPack.BackgroundImage")));
            this.pnlPluginPack.Location = new System.Drawing.Point(20, 111);
            this.pnlPluginPack.Name = "pnlPluginPack";
            this.pnlPluginPack.Size = new System.Drawing.Size(63, 13);
            this.pnlPluginPack.TabIndex = 9;
            // 
            // pnlPluginsTopBar
            // 
            this.pnlPluginsTopBar.BackColor = System.Drawing.Color.LightGray;
            this.pnlPluginsTopBar.Location = new System.Drawing.Point(20, 128);
            this.pnlPluginsTopBar.Name = "pnlPluginsTopBar";
            this.pnlPluginsTopBar.Size = new System.Drawing.Size(432, 1);
            this.pnlPluginsTopBar.TabIndex = 11;
            // 
            // pnlNoPlugin
            // 
            this.pnlNoPlugin.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlNoPlugin.Controls.Add(this.pnlRadNoPlugin);
            this.pnlNoPlugin.Controls.Add(this.lblNoPlugin);
            this.pnlNoPlugin.Location = new System.Drawing.Point(20, 129);
            this.pnlNoPlugin.Name = "pnlNoPlugin";
            this.pnlNoPlugin.Size = new System.Drawing.Size(432, 24);
            this.pnlNoPlugin.TabIndex = 12;
            this.pnlNoPlugin.Click += new System.EventHandler(this.NoPluginClick_Gen);
            // 
            // pnlRadNoPlugin
            // 
            this.pnlRadNoPlugin.BackColor = System.Drawing.Color.Transparent;
            this.pnlRadNoPlugin.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlRadNoPlugin.BackgroundImage")));
            this.pnlRadNoPlugin.Location = new System.Drawing.Point(4, 3);
            this.pnlRadNoPlugin.Name = "pnlRadNoPlugin";
            this.pnlRadNoPlugin.Size = new System.Drawing.Size(19, 19);
            this.pnlRadNoPlugin.TabIndex = 10;
            this.pnlRadNoPlugin.Click += new System.EventHandler(this.NoPluginClick_Gen);
            // 
            // lblNoPlugin
            // 
            this.lblNoPlugin.AutoSize = true;
            this.lblNoPlugin.Location = new System.Drawing.Point(34, 6);
            this.lblNoPlugin.Name = "lblNoPlugin";
            this.lblNoPlugin.Size = new System.Drawing.Size(58, 13);
            this.lblNoPlugin.TabIndex = 0;
            this.lblNoPlugin.Text = "No Plugins";
            this.lblNoPlugin.Click += new System.EventHandler(this.NoPluginClick_Gen);
            // 
            // pnlModem
            // 
            this.pnlModem.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlModem.Controls.Add(this.pnlRadModem);
            this.pnlModem.Controls.Add(this.lblModem);
            this.pnlModem.Location = new System.Drawing.Point(20, 177);
            this.pnlModem.Name = "pnlModem";
            this.pnlModem.Size = new System.Drawing.Size(432, 24);
            this.pnlModem.TabIndex = 13;
            this.pnlModem.Click += new System.EventHandler(this.ModemClick_Gen);
            // 
            // pnlRadModem
            // 
            this.pnlRadModem.BackColor = System.Drawing.Color.Transparent;
            this.pnlRadModem.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlRadModem.BackgroundImage")));
            this.pnlRadModem.Location = new System.Drawing.Point(4, 3);
            this.pnlRadModem.Name = "pnlRadModem";
            this.pnlRadModem.Size = new System.Drawing.Size(19, 19);
            this.pnlRadModem.TabIndex = 11;
            this.pnlRadModem.Click += new System.EventHandler(this.ModemClick_Gen);
            // 
            // lblModem
            // 
            this.lblModem.AutoSize = true;
            this.lblModem.Location = new System.Drawing.Point(34, 6);
            this.lblModem.Name = "lblModem";
            this.lblModem.Size = new System.Drawing.Size(42, 13);
            this.lblModem.TabIndex = 1;
            this.lblModem.Text = "Modem";
            this.lblModem.Click += new System.EventHandler(this.ModemClick_Gen);
            // 
            // pnlPluginsBottomBar
            // 
            this.pnlPluginsBottomBar.BackColor = System.Drawing.Color.LightGray;
            this.pnlPluginsBottomBar.Location = new System.Drawing.Point(20, 230);
            this.pnlPluginsBottomBar.Name = "pnlPluginsBottomBar";
            this.pnlPluginsBottomBar.Size = new System.Drawing.Size(432, 1);
            this.pnlPluginsBottomBar.TabIndex = 15;
            // 
            // pnlWifi
            // 
            this.pnlWifi.BackColor = System.Drawing.Color.White;
            this.pnlWifi.Controls.Add(this.pnlRadWiFi);
            this.pnlWifi.Controls.Add(this.lblWiFi);
            this.pnlWifi.Location = new System.Drawing.Point(20, 153);
            this.pnlWifi.Name = "pnlWifi";
            this.pnlWifi.Size = new System.Drawing.Size(432, 24);
            this.pnlWifi.TabIndex = 18;
            this.pnlWifi.Click += new System.EventHandler(this.WiFiClick_Gen);
            // 
            // pnlRadWiFi
            // 
            this.pnlRadWiFi.BackColor = System.Drawing.Color.Transparent;
            this.pnlRadWiFi.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlRadWiFi.BackgroundImage")));
            this.pnlRadWiFi.Location = new System.Drawing.Point(4, 3);
            this.pnlRadWiFi.Name = "pnlRadWiFi";
            this.pnlRadWiFi.Size = new System.Drawing.Size(19, 19);
            this.pnlRadWiFi.TabIndex = 12;
            this.pnlRadWiFi.Click += new System.EventHandler(this.WiFiClick_Gen);
            // 
            // lblWiFi
            // 
            this.lblWiFi.AutoSize = true;
            this.lblWiFi.Location = new System.Drawing.Point(34, 6);
            this.lblWiFi.Name = "lblWiFi";
            this.lblWiFi.Size = new System.Drawing.Size(28, 13);
            this.lblWiFi.TabIndex = 1;
            this.lblWiFi.Text = "WiFi";
            this.lblWiFi.Click += new System.EventHandler(this.WiFiClick_Gen);
            // 
            // pnlRadCloud_Xively
            // 
            this.pnlRadCloud_Xively.BackColor = System.Drawing.Color.Transparent;
            this.pnlRadCloud_Xively.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlRadCloud_Xively.BackgroundImage")));
            this.pnlRadCloud_Xively.Location = new System.Drawing.Point(3, 9);
            this.pnlRadCloud_Xively.Name = "pnlRadCloud_Xively";
            this.pnlRadCloud_Xively.Size = new System.Drawing.Size(19, 19);
            this.pnlRadCloud_Xively.TabIndex = 10;
            this.pnlRadCloud_Xively.Click += new System.EventHandler(this.CloudClick_Xively);
            // 
            // pnlCloudProviders_Container
            // 
            this.pnlCloudProviders_Container.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlCloudProviders_Container.Controls.Add(this.pnlListCloudProviders);
            this.pnlCloudProviders_Container.Controls.Add(this.pnlCloudProvider_None);
            this.pnlCloudProviders_Container.Location = new System.Drawing.Point(20, 238);
            this.pnlCloudProviders_Container.Name = "pnlCloudProviders_Container";
            this.pnlCloudProviders_Container.Size = new System.Drawing.Size(432, 198);
            this.pnlCloudProviders_Container.TabIndex = 22;
            // 
            // pnlListCloudProviders
            // 
            this.pnlListCloudProviders.Controls.Add(this.label2);
            this.pnlListCloudProviders.Controls.Add(this.pnlContainerCloud_Xively);
            this.pnlListCloudProviders.Controls.Add(this.pnlContainerCloud_Cayenne);
            this.pnlListCloudProviders.Controls.Add(this.pnlContainerCloud_IBM);
            this.pnlListCloudProviders.Controls.Add(this.pnlContainerCloud_Azure);
            this.pnlListCloudProviders.Controls.Add(this.pnlContainerCloud_DeviceWise);
            this.pnlListCloudProviders.Location = new System.Drawing.Point(0, 41);
            this.pnlListCloudProviders.Name = "pnlListCloudProviders";
            this.pnlListCloudProviders.Size = new System.Drawing.Size(412, 145);
            this.pnlListCloudProviders.TabIndex = 25;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(34, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(130, 15);
            this.label2.TabIndex = 13;
            this.label2.Text = "Cloud service provider:";
            // 
            // pnlContainerCloud_Xively
            // 
            this.pnlContainerCloud_Xively.BackColor = System.Drawing.Color.Transparent;
            this.pnlContainerCloud_Xively.Controls.Add(this.pnlRadCloud_Xively);
            this.pnlContainerCloud_Xively.Controls.Add(this.pnlImgCloud_Xively);
            this.pnlContainerCloud_Xively.Location = new System.Drawing.Point(37, 75);
            this.pnlContainerCloud_Xively.Name = "pnlContainerCloud_Xively";
            this.pnlContainerCloud_Xively.Size = new System.Drawing.Size(122, 41);
            this.pnlContainerCloud_Xively.TabIndex = 15;
            this.pnlContainerCloud_Xively.Click += new System.EventHandler(this.CloudClick_Xively);
            // 
            // pnlImgCloud_Xively
            // 
            this.pnlImgCloud_Xively.BackColor = System.Drawing.Color.Transparent;
            this.pnlImgCloud_Xively.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlImgCloud_Xively.BackgroundImage")));
            this.pnlImgCloud_Xively.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlImgCloud_Xively.Location = new System.Drawing.Point(30, 1);
            this.pnlImgCloud_Xively.Name = "pnlImgCloud_Xively";
            this.pnlImgCloud_Xively.Size = new System.Drawing.Size(91, 37);
            this.pnlImgCloud_Xively.TabIndex = 14;
            this.pnlImgCloud_Xively.Click += new System.EventHandler(this.CloudClick_Xively);
            // 
            // pnlContainerCloud_Cayenne
            // 
            this.pnlContainerCloud_Cayenne.BackColor = System.Drawing.Color.Transparent;
            this.pnlContainerCloud_Cayenne.Controls.Add(this.pnlRadCloud_Cayenne);
            this.pnlContainerCloud_Cayenne.Controls.Add(this.pnlImgCloud_Cayenne);
            this.pnlContainerCloud_Cayenne.Location = new System.Drawing.Point(37, 30);
            this.pnlContainerCloud_Cayenne.Name = "pnlContainerCloud_Cayenne";
            this.pnlContainerCloud_Cayenne.Size = new System.Drawing.Size(164, 39);
            this.pnlContainerCloud_Cayenne.TabIndex = 23;
            this.pnlContainerCloud_Cayenne.Click += new System.EventHandler(this.CloudClick_Cayenne);
            // 
            // pnlRadCloud_Cayenne
            // 
            this.pnlRadCloud_Cayenne.BackColor = System.Drawing.Color.Transparent;
            this.pnlRadCloud_Cayenne.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlRadCloud_Cayenne.BackgroundImage")));
            this.pnlRadCloud_Cayenne.Location = new System.Drawing.Point(3, 9);
            this.pnlRadCloud_Cayenne.Name = "pnlRadCloud_Cayenne";
            this.pnlRadCloud_Cayenne.Size = new System.Drawing.Size(19, 19);
            this.pnlRadCloud_Cayenne.TabIndex = 10;
            this.pnlRadCloud_Cayenne.Click += new System.EventHandler(this.CloudClick_Cayenne);
            // 
            // pnlImgCloud_Cayenne
            // 
            this.pnlImgCloud_Cayenne.BackColor = System.Drawing.Color.Transparent;
            this.pnlImgCloud_Cayenne.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlImgCloud_Cayenne.BackgroundImage")));
            this.pnlImgCloud_Cayenne.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlImgCloud_Cayenne.Location = new System.Drawing.Point(12, 1);
            this.pnlImgCloud_Cayenne.Name = "pnlImgCloud_Cayenne";
            this.pnlImgCloud_Cayenne.Size = new System.Drawing.Size(145, 34);
            this.pnlImgCloud_Cayenne.TabIndex = 14;
            this.pnlImgCloud_Cayenne.Click += new System.EventHandler(this.CloudClick_Cayenne);
            // 
            // pnlContainerCloud_IBM
            // 
            this.pnlContainerCloud_IBM.BackColor = System.Drawing.Color.Transparent;
            this.pnlContainerCloud_IBM.Controls.Add(this.pnlRadCloud_IBM);
            this.pnlContainerCloud_IBM.Controls.Add(this.pnlImgCloud_IBM);
            this.pnlContainerCloud_IBM.Location = new System.Drawing.Point(304, 75);
            this.pnlContainerCloud_IBM.Name = "pnlContainerCloud_IBM";
            this.pnlContainerCloud_IBM.Size = new System.Drawing.Size(91, 67);
            this.pnlContainerCloud_IBM.TabIndex = 19;
            this.pnlContainerCloud_IBM.Click += new System.EventHandler(this.CloudClick_IBM);
            // 
            // pnlRadCloud_IBM
            // 
            this.pnlRadCloud_IBM.BackColor = System.Drawing.Color.Transparent;
            this.pnlRadCloud_IBM.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlRadCloud_IBM.BackgroundImage")));
            this.pnlRadCloud_IBM.Location = new System.Drawing.Point(3, 9);
            this.pnlRadCloud_IBM.Name = "pnlRadCloud_IBM";
            this.pnlRadCloud_IBM.Size = new System.Drawing.Size(19, 19);
            this.pnlRadCloud_IBM.TabIndex = 10;
            this.pnlRadCloud_IBM.Click += new System.EventHandler(this.CloudClick_IBM);
            // 
            // pnlImgCloud_IBM
            // 
            this.pnlImgCloud_IBM.BackColor = System.Drawing.Color.Transparent;
            this.pnlImgCloud_IBM.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlImgCloud_IBM.BackgroundImage")));
            this.pnlImgCloud_IBM.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlImgCloud_IBM.Location = new System.Drawing.Point(20, 1);
            this.pnlImgCloud_IBM.Name = "pnlImgCloud_IBM";
            this.pnlImgCloud_IBM.Size = new System.Drawing.Size(64, 64);
            this.pnlImgCloud_IBM.TabIndex = 14;
            this.pnlImgCloud_IBM.Click += new System.EventHandler(this.CloudClick_IBM);
            // 
            // pnlContainerCloud_Azure
            // 
            this.pnlContainerCloud_Azure.BackColor = System.Drawing.Color.Transparent;
            this.pnlContainerCloud_Azure.Controls.Add(this.pnlRadCloud_Azure);
            this.pnlContainerCloud_Azure.Controls.Add(this.pnlImgCloud_Azure);
            this.pnlContainerCloud_Azure.Location = new System.Drawing.Point(170, 75);
            this.pnlContainerCloud_Azure.Name = "pnlContainerCloud_Azure";
            this.pnlContainerCloud_Azure.Size = new System.Drawing.Size(125, 67);
            this.pnlContainerCloud_Azure.TabIndex = 21;
            this.pnlContainerCloud_Azure.Click += new System.EventHandler(this.CloudClick_Azure);
            // 
            // pnlRadCloud_Azure
            // 
            this.pnlRadCloud_Azure.BackColor = System.Drawing.Color.Transparent;
            this.pnlRadCloud_Azure.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlRadCloud_Azure.BackgroundImage")));
            this.pnlRadCloud_Azure.Location = new System.Drawing.Point(3, 9);
            this.pnlRadCloud_Azure.Name = "pnlRadCloud_Azure";
            this.pnlRadCloud_Azure.Size = new System.Drawing.Size(19, 19);
            this.pnlRadCloud_Azure.TabIndex = 10;
            this.pnlRadCloud_Azure.Click += new System.EventHandler(this.CloudClick_Azure);
            // 
            // pnlImgCloud_Azure
            // 
            this.pnlImgCloud_Azure.BackColor = System.Drawing.Color.Transparent;
            this.pnlImgCloud_Azure.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlImgCloud_Azure.BackgroundImage")));
            this.pnlImgCloud_Azure.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlImgCloud_Azure.Location = new System.Drawing.Point(17, -16);
            this.pnlImgCloud_Azure.Name = "pnlImgCloud_Azure";
            this.pnlImgCloud_Azure.Size = new System.Drawing.Size(104, 96);
            this.pnlImgCloud_Azure.TabIndex = 14;
            this.pnlImgCloud_Azure.Click += new System.EventHandler(this.CloudClick_Azure);
            // 
            // pnlContainerCloud_DeviceWise
            // 
            this.pnlContainerCloud_DeviceWise.BackColor = System.Drawing.Color.Transparent;
            this.pnlContainerCloud_DeviceWise.Controls.Add(this.pnlRadCloud_DeviceWise);
            this.pnlContainerCloud_DeviceWise.Controls.Add(this.pnlImgCloud_DeviceWise);
            this.pnlContainerCloud_DeviceWise.Location = new System.Drawing.Point(207, 30);
            this.pnlContainerCloud_DeviceWise.Name = "pnlContainerCloud_DeviceWise";
            this.pnlContainerCloud_DeviceWise.Size = new System.Drawing.Size(164, 39);
            this.pnlContainerCloud_DeviceWise.TabIndex = 20;
            this.pnlContainerCloud_DeviceWise.Click += new System.EventHandler(this.CloudClick_DeviceWise);
            // 
            // pnlRadCloud_DeviceWise
            // 
            this.pnlRadCloud_DeviceWise.BackColor = System.Drawing.Color.Transparent;
            this.pnlRadCloud_DeviceWise.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlRadCloud_DeviceWise.BackgroundImage")));
            this.pnlRadCloud_DeviceWise.Location = new System.Drawing.Point(3, 9);
            this.pnlRadCloud_DeviceWise.Name = "pnlRadCloud_DeviceWise";
            this.pnlRadCloud_DeviceWise.Size = new System.Drawing.Size(19, 19);
            this.pnlRadCloud_DeviceWise.TabIndex = 10;
            this.pnlRadCloud_DeviceWise.Click += new System.EventHandler(this.CloudClick_DeviceWise);
            // 
            // pnlImgCloud_DeviceWise
            // 
            this.pnlImgCloud_DeviceWise.BackColor = System.Drawing.Color.Transparent;
            this.pnlImgCloud_DeviceWise.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlImgCloud_DeviceWise.BackgroundImage")));
            this.pnlImgCloud_DeviceWise.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlImgCloud_DeviceWise.Location = new System.Drawing.Point(29, -2);
            this.pnlImgCloud_DeviceWise.Name = "pnlImgCloud_DeviceWise";
            this.pnlImgCloud_DeviceWise.Size = new System.Drawing.Size(131, 34);
            this.pnlImgCloud_DeviceWise.TabIndex = 14;
            this.pnlImgCloud_DeviceWise.Click += new System.EventHandler(this.CloudClick_DeviceWise);
            // 
            // pnlCloudProvider_None
            // 
            this.pnlCloudProvider_None.Controls.Add(this.pnlContainerCloud_None);
            this.pnlCloudProvider_None.Location = new System.Drawing.Point(0, 0);
            this.pnlCloudProvider_None.Name = "pnlCloudProvider_None";
            this.pnlCloudProvider_None.Size = new System.Drawing.Size(412, 34);
            this.pnlCloudProvider_None.TabIndex = 24;
            // 
            // pnlContainerCloud_None
            // 
            this.pnlContainerCloud_None.Controls.Add(this.pnlRadCloud_None);
            this.pnlContainerCloud_None.Controls.Add(this.lblCloud_None);
            this.pnlContainerCloud_None.Location = new System.Drawing.Point(37, 4);
            this.pnlContainerCloud_None.Name = "pnlContainerCloud_None";
            this.pnlContainerCloud_None.Size = new System.Drawing.Size(206, 27);
            this.pnlContainerCloud_None.TabIndex = 16;
            this.pnlContainerCloud_None.Click += new System.EventHandler(this.CloudClick_None);
            // 
            // pnlRadCloud_None
            // 
            this.pnlRadCloud_None.BackColor = System.Drawing.Color.Transparent;
            this.pnlRadCloud_None.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlRadCloud_None.BackgroundImage")));
            this.pnlRadCloud_None.Location = new System.Drawing.Point(3, 4);
            this.pnlRadCloud_None.Name = "pnlRadCloud_None";
            this.pnlRadCloud_None.Size = new System.Drawing.Size(19, 19);
            this.pnlRadCloud_None.TabIndex = 10;
            this.pnlRadCloud_None.Click += new System.EventHandler(this.CloudClick_None);
            // 
            // lblCloud_None
            // 
            this.lblCloud_None.AutoSize = true;
            this.lblCloud_None.Location = new System.Drawing.Point(29, 7);
            this.lblCloud_None.Name = "lblCloud_None";
            this.lblCloud_None.Size = new System.Drawing.Size(100, 13);
            this.lblCloud_None.TabIndex = 0;
            this.lblCloud_None.Text = "ModbusTCP Server";
            this.lblCloud_None.Click += new System.EventHandler(this.CloudClick_None);
            // 
            // pnlContainerCloud_AWS
            // 
            this.pnlContainerCloud_AWS.BackColor = System.Drawing.Color.Transparent;
            this.pnlContainerCloud_AWS.Controls.Add(this.pnlRadCloud_AWS);
            this.pnlContainerCloud_AWS.Controls.Add(this.pnlImgCloud_AWS);
            this.pnlContainerCloud_AWS.Location = new System.Drawing.Point(57, 656);
            this.pnlContainerCloud_AWS.Name = "pnlContainerCloud_AWS";
            this.pnlContainerCloud_AWS.Size = new System.Drawing.Size(98, 67);
            this.pnlContainerCloud_AWS.TabIndex = 18;
            this.pnlContainerCloud_AWS.Visible = false;
            this.pnlContainerCloud_AWS.Click += new System.EventHandler(this.CloudClick_AWS);
            // 
            // pnlRadCloud_AWS
            // 
            this.pnlRadCloud_AWS.BackColor = System.Drawing.Color.Transparent;
            this.pnlRadCloud_AWS.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlRadCloud_AWS.BackgroundImage")));
            this.pnlRadCloud_AWS.Location = new System.Drawing.Point(3, 9);
            this.pnlRadCloud_AWS.Name = "pnlRadCloud_AWS";
            this.pnlRadCloud_AWS.Size = new System.Drawing.Size(19, 19);
            this.pnlRadCloud_AWS.TabIndex = 10;
            this.pnlRadCloud_AWS.Click += new System.EventHandler(this.CloudClick_AWS);
            // 
            // pnlImgCloud_AWS
            // 
            this.pnlImgCloud_AWS.BackColor = System.Drawing.Color.Transparent;
            this.pnlImgCloud_AWS.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlImgCloud_AWS.BackgroundImage")));
            this.pnlImgCloud_AWS.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnlImgCloud_AWS.Location = new System.Drawing.Point(28, 1);
            this.pnlImgCloud_AWS.Name = "pnlImgCloud_AWS";
            this.pnlImgCloud_AWS.Size = new System.Drawing.Size(64, 64);
            this.pnlImgCloud_AWS.TabIndex = 14;
            this.pnlImgCloud_AWS.Click += new System.EventHandler(this.CloudClick_AWS);
            // 
            // pnlContainerCloud_ThingWorx
            // 
            this.pnlContainerCloud_ThingWorx.BackColor = System.Drawing.Color.Transparent;
            this.pnlContainerCloud_ThingWorx.Controls.Add(this.pnlRadCloud_ThingWorx);
            this.pnlContainerCloud_ThingWorx.Controls.Add(this.pnlImgCloud_ThingWorx);
            this.pnlContainerCloud_ThingWorx.Location = new System.Drawing.Point(173, 656);
            this.pnlContainerCloud_ThingWorx.Name = "pnlContainerCloud_ThingWorx";
            this.pnlContainerCloud_ThingWorx.Size = new System.Drawing.Size(164, 39);
            this.pnlContainerCloud_ThingWorx.TabIndex = 22;
            this.pnlContainerCloud_ThingWorx.Visible = false;
            this.pnlContainerCloud_ThingWorx.Click += new System.EventHandler(this.CloudClick_ThingWorx);
            // 
            // pnlRadCloud_ThingWorx
            // 
            this.pnlRadCloud_ThingWorx.BackColor = System.Drawing.Color.Transparent;
            this.pnlRadCloud_ThingWorx.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlRadCloud_ThingWorx.BackgroundImage")));
            this.pnlRadCloud_ThingWorx.Location = new System.Drawing.Point(3, 9);
            this.pnlRadCloud_ThingWorx.Name = "pnlRadCloud_ThingWorx";
            this.pnlRadCloud_ThingWorx.Size = new System.Drawing.Size(19, 19);
            this.pnlRadCloud_ThingWorx.TabIndex = 10;
            this.pnlRadCloud_ThingWorx.Click += new System.EventHandler(this.CloudClick_ThingWorx);
            // 
            // pnlImgCloud_ThingWorx
            // 
            this.pnlImgCloud_ThingWorx.BackColor = System.Drawing.Color.Transparent;
            this.pnlImgCloud_ThingWorx.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlImgCloud_ThingWorx.BackgroundImage")));
            this.pnlImgCloud_ThingWorx.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlImgCloud_ThingWorx.Location = new System.Drawing.Point(28, 1);
            this.pnlImgCloud_ThingWorx.Name = "pnlImgCloud_ThingWorx";
            this.pnlImgCloud_ThingWorx.Size = new System.Drawing.Size(131, 34);
            this.pnlImgCloud_ThingWorx.TabIndex = 14;
            this.pnlImgCloud_ThingWorx.Click += new System.EventHandler(this.CloudClick_ThingWorx);
            // 
            // pnlXPortPro
            // 
            this.pnlXPortPro.BackColor = System.Drawing.Color.White;
            this.pnlXPortPro.Controls.Add(this.pnlRadXPortPro);
            this.pnlXPortPro.Controls.Add(this.lblXPortPro);
            this.pnlXPortPro.Location = new System.Drawing.Point(20, 201);
            this.pnlXPortPro.Name = "pnlXPortPro";
            this.pnlXPortPro.Size = new System.Drawing.Size(432, 24);
            this.pnlXPortPro.TabIndex = 23;
            this.pnlXPortPro.Click += new System.EventHandler(this.XPortProClick_Gen);
            // 
            // pnlRadXPortPro
            // 
            this.pnlRadXPortPro.BackColor = System.Drawing.Color.Transparent;
            this.pnlRadXPortPro.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlRadXPortPro.BackgroundImage")));
            this.pnlRadXPortPro.Location = new System.Drawing.Point(4, 3);
            this.pnlRadXPortPro.Name = "pnlRadXPortPro";
            this.pnlRadXPortPro.Size = new System.Drawing.Size(19, 19);
            this.pnlRadXPortPro.TabIndex = 12;
            this.pnlRadXPortPro.Click += new System.EventHandler(this.XPortProClick_Gen);
            // 
            // lblXPortPro
            // 
            this.lblXPortPro.AutoSize = true;
            this.lblXPortPro.Location = new System.Drawing.Point(34, 6);
            this.lblXPortPro.Name = "lblXPortPro";
            this.lblXPortPro.Size = new System.Drawing.Size(47, 13);
            this.lblXPortPro.TabIndex = 1;
            this.lblXPortPro.Text = "Ethernet";
            this.lblXPortPro.Click += new System.EventHandler(this.XPortProClick_Gen);
            // 
            // pnlContainer_CustomBrowseApply
            // 
            this.pnlContainer_CustomBrowseApply.Controls.Add(this.pnlApplyCustom);
            this.pnlContainer_CustomBrowseApply.Controls.Add(this.pnlBrowseCustom);
            this.pnlContainer_CustomBrowseApply.Controls.Add(this.txtCustomMacro);
            this.pnlContainer_CustomBrowseApply.Location = new System.Drawing.Point(20, 506);
            this.pnlContainer_CustomBrowseApply.Name = "pnlContainer_CustomBrowseApply";
            this.pnlContainer_CustomBrowseApply.Size = new System.Drawing.Size(432, 55);
            this.pnlContainer_CustomBrowseApply.TabIndex = 25;
            // 
            // pnlApplyCustom
            // 
            this.pnlApplyCustom.BackColor = System.Drawing.Color.Transparent;
            this.pnlApplyCustom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlApplyCustom.BackgroundImage")));
            this.pnlApplyCustom.Location = new System.Drawing.Point(0, 28);
            this.pnlApplyCustom.Name = "pnlApplyCustom";
            this.pnlApplyCustom.Size = new System.Drawing.Size(103, 23);
            this.pnlApplyCustom.TabIndex = 103;
            this.pnlApplyCustom.Click += new System.EventHandler(this.pnlApplyCustom_Click);
            // 
            // pnlBrowseCustom
            // 
            this.pnlBrowseCustom.BackColor = System.Drawing.Color.Transparent;
            this.pnlBrowseCustom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlBrowseCustom.BackgroundImage")));
            this.pnlBrowseCustom.Location = new System.Drawing.Point(345, 1);
            this.pnlBrowseCustom.Name = "pnlBrowseCustom";
            this.pnlBrowseCustom.Size = new System.Drawing.Size(86, 23);
            this.pnlBrowseCustom.TabIndex = 12;
            this.pnlBrowseCustom.Click += new System.EventHandler(this.pnlBrowseCustom_Click);
            // 
            // txtCustomMacro
            // 
            this.txtCustomMacro.Location = new System.Drawing.Point(1, 2);
            this.txtCustomMacro.Name = "txtCustomMacro";
            this.txtCustomMacro.Size = new System.Drawing.Size(338, 20);
            this.txtCustomMacro.TabIndex = 10;
            this.txtCustomMacro.TextChanged += new System.EventHandler(this.txtCustomMacro_TextChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.Location = new System.Drawing.Point(0, 1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(184, 16);
            this.panel1.TabIndex = 104;
            // 
            // pnlCustomMacro_Underline
            // 
            this.pnlCustomMacro_Underline.BackColor = System.Drawing.Color.DarkGray;
            this.pnlCustomMacro_Underline.Location = new System.Drawing.Point(0, 20);
            this.pnlCustomMacro_Underline.Name = "pnlCustomMacro_Underline";
            this.pnlCustomMacro_Underline.Size = new System.Drawing.Size(432, 1);
            this.pnlCustomMacro_Underline.TabIndex = 8;
            // 
            // pnlContainer_CustomTitle
            // 
            this.pnlContainer_CustomTitle.Controls.Add(this.panel1);
            this.pnlContainer_CustomTitle.Controls.Add(this.pnlCustomMacro_Underline);
            this.pnlContainer_CustomTitle.Location = new System.Drawing.Point(20, 442);
            this.pnlContainer_CustomTitle.Name = "pnlContainer_CustomTitle";
            this.pnlContainer_CustomTitle.Size = new System.Drawing.Size(432, 28);
            this.pnlContainer_CustomTitle.TabIndex = 26;
            // 
            // pnlContainer_InstalledCustom
            // 
            this.pnlContainer_InstalledCustom.Controls.Add(this.lblCustomMacroTitle);
            this.pnlContainer_InstalledCustom.Controls.Add(this.lblCustomMacroValue);
            this.pnlContainer_InstalledCustom.Location = new System.Drawing.Point(20, 476);
            this.pnlContainer_InstalledCustom.Name = "pnlContainer_InstalledCustom";
            this.pnlContainer_InstalledCustom.Size = new System.Drawing.Size(432, 24);
            this.pnlContainer_InstalledCustom.TabIndex = 53;
            // 
            // lblCustomMacroTitle
            // 
            this.lblCustomMacroTitle.AutoSize = true;
            this.lblCustomMacroTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCustomMacroTitle.Location = new System.Drawing.Point(-1, 3);
            this.lblCustomMacroTitle.Name = "lblCustomMacroTitle";
            this.lblCustomMacroTitle.Size = new System.Drawing.Size(75, 13);
            this.lblCustomMacroTitle.TabIndex = 8;
            this.lblCustomMacroTitle.Text = "Custom Macro";
            // 
            // lblCustomMacroValue
            // 
            this.lblCustomMacroValue.AutoSize = true;
            this.lblCustomMacroValue.Location = new System.Drawing.Point(115, 3);
            this.lblCustomMacroValue.Name = "lblCustomMacroValue";
            this.lblCustomMacroValue.Size = new System.Drawing.Size(10, 13);
            this.lblCustomMacroValue.TabIndex = 9;
            this.lblCustomMacroValue.Text = "-";
            // 
            // ManagePluginsUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.pnlContainer_InstalledCustom);
            this.Controls.Add(this.pnlContainer_CustomTitle);
            this.Controls.Add(this.pnlContainer_CustomBrowseApply);
            this.Controls.Add(this.pnlXPortPro);
            this.Controls.Add(this.pnlCloudProviders_Container);
            this.Controls.Add(this.pnlContainerCloud_ThingWorx);
            this.Controls.Add(this.pnlContainerCloud_AWS);
            this.Controls.Add(this.pnlWifi);
            this.Controls.Add(this.pnlPluginsBottomBar);
            this.Controls.Add(this.pnlModem);
            this.Controls.Add(this.pnlNoPlugin);
            this.Controls.Add(this.pnlPluginsTopBar);
            this.Controls.Add(this.pnlPluginPack);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblDesc);
            this.Controls.Add(this.pnlManagePlugins_Underline);
            this.Controls.Add(this.pnlManagePlugins);
            this.Name = "ManagePluginsUC";
            this.Size = new System.Drawing.Size(482, 762);
            this.pnlNoPlugin.ResumeLayout(false);
            this.pnlNoPlugin.PerformLayout();
            this.pnlModem.ResumeLayout(false);
            this.pnlModem.PerformLayout();
            this.pnlWifi.ResumeLayout(false);
            this.pnlWifi.PerformLayout();
            this.pnlCloudProviders_Container.ResumeLayout(false);
            this.pnlListCloudProviders.ResumeLayout(false);
            this.pnlListCloudProviders.PerformLayout();
            this.pnlContainerCloud_Xively.ResumeLayout(false);
            this.pnlContainerCloud_Cayenne.ResumeLayout(false);
            this.pnlContainerCloud_IBM.ResumeLayout(false);
            this.pnlContainerCloud_Azure.ResumeLayout(false);
            this.pnlContainerCloud_DeviceWise.ResumeLayout(false);
            this.pnlCloudProvider_None.ResumeLayout(false);
            this.pnlContainerCloud_None.ResumeLayout(false);
            this.pnlContainerCloud_None.PerformLayout();
            this.pnlContainerCloud_AWS.ResumeLayout(false);
            this.pnlContainerCloud_ThingWorx.ResumeLayout(false);
            this.pnlXPortPro.ResumeLayout(false);
            this.pnlXPortPro.PerformLayout();
            this.pnlContainer_CustomBrowseApply.ResumeLayout(false);
            this.pnlContainer_CustomBrowseApply.PerformLayout();
            this.pnlContainer_CustomTitle.ResumeLayout(false);
            this.pnlContainer_InstalledCustom.ResumeLayout(false);
            this.pnlContainer_InstalledCustom.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel pnlManagePlugins;
        private System.Windows.Forms.Label lblDesc;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel pnlPluginPack;
        private System.Windows.Forms.Panel pnlNoPlugin;
        private System.Windows.Forms.Panel pnlModem;
        private System.Windows.Forms.Panel pnlRadNoPlugin;
        private System.Windows.Forms.Label lblNoPlugin;
        private System.Windows.Forms.Panel pnlRadModem;
        private System.Windows.Forms.Label lblModem;
        private System.Windows.Forms.Panel pnlWifi;
        private System.Windows.Forms.Panel pnlRadWiFi;
        private System.Windows.Forms.Label lblWiFi;
        public System.Windows.Forms.Panel pnlPluginsTopBar;
        public System.Windows.Forms.Panel pnlPluginsBottomBar;
        private System.Windows.Forms.Panel pnlRadCloud_Xively;
        private System.Windows.Forms.Panel pnlCloudProviders_Container;
        private System.Windows.Forms.Panel pnlRadCloud_None;
        private System.Windows.Forms.Label lblCloud_None;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel pnlImgCloud_Xively;
        private System.Windows.Forms.Panel pnlXPortPro;
        private System.Windows.Forms.Panel pnlRadXPortPro;
        private System.Windows.Forms.Label lblXPortPro;
        private System.Windows.Forms.Panel pnlContainerCloud_None;
        private System.Windows.Forms.Panel pnlContainerCloud_Xively;
        private System.Windows.Forms.Panel pnlContainerCloud_AWS;
        private System.Windows.Forms.Panel pnlRadCloud_AWS;
        private System.Windows.Forms.Panel pnlImgCloud_AWS;
        private System.Windows.Forms.Panel pnlContainerCloud_IBM;
        private System.Windows.Forms.Panel pnlRadCloud_IBM;
        private System.Windows.Forms.Panel pnlImgCloud_IBM;
        private System.Windows.Forms.Panel pnlContainerCloud_Cayenne;
        private System.Windows.Forms.Panel pnlRadCloud_Cayenne;
        private System.Windows.Forms.Panel pnlImgCloud_Cayenne;
        private System.Windows.Forms.Panel pnlContainerCloud_ThingWorx;
        private System.Windows.Forms.Panel pnlRadCloud_ThingWorx;
        private System.Windows.Forms.Panel pnlImgCloud_ThingWorx;
        private System.Windows.Forms.Panel pnlContainerCloud_Azure;
        private System.Windows.Forms.Panel pnlRadCloud_Azure;
        private System.Windows.Forms.Panel pnlImgCloud_Azure;
        private System.Windows.Forms.Panel pnlContainerCloud_DeviceWise;
        private System.Windows.Forms.Panel pnlRadCloud_DeviceWise;
        private System.Windows.Forms.Panel pnlImgCloud_DeviceWise;
        private System.Windows.Forms.Panel pnlListCloudProviders;
        private System.Windows.Forms.Panel pnlCloudProvider_None;
        private System.Windows.Forms.Panel pnlContainer_CustomBrowseApply;
        private System.Windows.Forms.TextBox txtCustomMacro;
        private System.Windows.Forms.Panel pnlBrowseCustom;
        private System.Windows.Forms.Panel pnlManagePlugins_Underline;
        private System.Windows.Forms.Panel pnlCustomMacro_Underline;
        private System.Windows.Forms.Panel pnlApplyCustom;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnlContainer_CustomTitle;
        private System.Windows.Forms.Panel pnlContainer_InstalledCustom;
        private System.Windows.Forms.Label lblCustomMacroTitle;
        public System.Windows.Forms.Label lblCustomMacroValue;
    }
}
