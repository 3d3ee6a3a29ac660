/*
 * Lets the user pick one base plugin (none, WiFi, modem or Ethernet), a cloud provider for some of
 * them, and a custom .cmp macro file to load. LoadUI is the central routine: it stores the
 * selections, sets the radio images, picks the visible rows from the device's port and family
 * flags, and stacks them top to bottom with alternating colors. It then moves the custom-macro
 * section below the last row. Base-row clicks go through BaseClicked, which picks a default
 * provider and reruns LoadUI. Cloud clicks only redraw the provider radios, and the Apply button
 * validates the chosen file before raising WriteCustom.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Define.MacroWriter;
using Define.UICommon;
using Define.ProductInfo;
using WorkBench.DataClasses;
using WorkBench.UI.ColorTheme;


namespace WorkBench.UserControls.Configurator
{
    /// <summary>
    /// UserControl that houses controls for selecting a device Plugin
    /// </summary>
    public partial class ManagePluginsUC : BaseTabClassUC
    {
        #region Private Constants

        /// <summary>
        /// Element ids passed to the inherited ToggleDivVis and ScrollToDivAndSelect; CustomizeHtml
        /// pairs each one with the visibility of its matching plugin row.
        /// </summary>
        private const string idWifi		= "wifi-desc";
        private const string idModem	= "modem-desc";
        private const string idEthernet	= "ethernet-desc";

        #endregion

        #region Private Members

        /// <summary>
        /// Current selections, public so the owner can read them; LoadUI writes both, and
        /// SetupCloudProvider also writes the provider.
        /// </summary>
        public BaseMacro		selectedBaseMacro	= BaseMacro.NONE;
        public CustomMacro		selectedCustomMacro	= CustomMacro.NONE;
        /// <summary>
        /// Paths of the two radio images; SetRadioImage loads a fresh image from one of them on
        /// every call.
        /// </summary>
        private string			imgRadioOn			= Statix.filePath_WorkBench + "radio_On.png";
        private string			imgRadioOff			= Statix.filePath_WorkBench + "radio_Off.png";

        #endregion

        #region Events

        /// <summary>
        /// Carries no data; a subscriber reads the file path from customMacro, and it is raised
        /// only after every check in pnlApplyCustom_Click passes and the user confirms.
        /// </summary>
        public event EventHandler WriteCustom;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ManagePluginsUC()
        {
			// Must run before the following lines, which use controls that InitializeComponent
			// creates.
			InitializeComponent();

            lblDesc.Text = "Select a plugin pack from the list and then click 'Switch' to program the selected plugin (or plugin bundle) to your controller.";

			// Set custom theme
			pnlManagePlugins_Underline.BackColor = pnlCustomMacro_Underline.BackColor = ConfigColors.clrUnderlines;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets a string representing the text field within the Custom pnlMacro control
        /// </summary>
        public string customMacro			{ get { return txtCustomMacro.Text; } }

        #endregion

        #region Set UI

        /// <summary>
        /// Set a radio imgage to on or off
        /// </summary>
        private void SetRadioImage(Panel pnlRadio, bool isSet)
        {
            // Image.FromFile throws FileNotFoundException if the chosen image is missing, so each
            // radio update depends on both files existing.
            string file = isSet ? imgRadioOn : imgRadioOff;
            pnlRadio.BackgroundImage = Image.FromFile(file);
        }

        /// <summary>
        /// LoadUI
        /// </summary>
        public void LoadUI(BaseMacro baseMacro, CustomMacro customMacro)
        {
            // The flag stays raised for the whole rebuild and is lowered again at the end,
            // together with currentUIaltered.
            isLoading               = true;
            selectedBaseMacro		= baseMacro;
            selectedCustomMacro		= customMacro;

            // Base Macros
            SetRadioImage(pnlRadNoPlugin, baseMacro == BaseMacro.NONE);
            // Each radio compares against one value, so for any BaseMacro outside these four, all
            // four radios show off.
            SetRadioImage(pnlRadWiFi, baseMacro == BaseMacro.WIFI);
            SetRadioImage(pnlRadModem, baseMacro == BaseMacro.MODEM);
            SetRadioImage(pnlRadXPortPro, baseMacro == BaseMacro.XPORT_PRO);
            
            // Cloud providers
            SetupCloudProvider(baseMacro, customMacro);

            // all panels (starting point)
            List<Panel> allPanels = new List<Panel>
                    { pnlNoPlugin, pnlWifi, pnlModem, pnlXPortPro, pnlCloudProviders_Container };

            // this is where the UI is build
            List<Panel> panelsToShow = new List<Panel>();
            // The No Plugins row is always first. baseMacro can match at most one of the three
            // checks below, so the cloud container is added at most once, right after the selected
            // plugin's row.
            panelsToShow.Add(pnlNoPlugin);
            if(Statix.device.port1Type == PortType.WIFI_GECKO)
            {
                panelsToShow.Add(pnlWifi);
                if(!Statix.device.isZenFamilyRTU && baseMacro == BaseMacro.WIFI)
                {
                    panelsToShow.Add(pnlCloudProviders_Container);
                }
            }
            if(Statix.device.isZenMini)
            {
                panelsToShow.Add(pnlModem);
                if(baseMacro == BaseMacro.MODEM)
                {
                    panelsToShow.Add(pnlCloudProviders_Container);
                }
            }
            if(Statix.device.port1Type == PortType.XPORT_PRO)
            {
                panelsToShow.Add(pnlXPortPro);
                if(!Statix.device.isZenFamilyRTU && baseMacro == BaseMacro.XPORT_PRO)
                {
                    panelsToShow.Add(pnlCloudProviders_Container);
                }
            }

            // The container gets its new height here, before the stacking loop below places it.
            SetupCloudProvidersPanels(baseMacro);
            SetupApplicationMacroPanel();

            // Position and color Macro panels
            int xLoc                                = 20;
            // yLoc is passed by ref and moved down past each placed panel; after the loop it marks
            // the bottom of the stack.
            int yLoc                                = 138;
            Color clCurrent                         = Color.WhiteSmoke;
            Color clSkip                            = Color.White;
            int baseMacroCounter                    = 0;
            Color clProvider                        = Color.Transparent; // always keep transparent
            // Only base rows advance the counter, so the container does not break the alternation.
            // The container takes the color of the row placed just before it, and No Plugins is
            // always first. For example, with rows NoPlugin, WiFi and container, the colors are
            // WhiteSmoke, White, White.
            foreach(Panel panel in panelsToShow)
            {
                Panel pnlMacro = panel;
                Define.Utilities.UIHelper.AddPanelToUI_Vertical(pnlMacro, xLoc, 0, ref yLoc);

                if(pnlMacro == pnlCloudProviders_Container) // skip this
                {
                    pnlMacro.BackColor = clProvider;
                }
                else
                {
                    Color clFinal;
                    if (baseMacroCounter%2 == 0)
                        clFinal		= clCurrent;
                    else
                        clFinal		= clSkip;

                    pnlMacro.BackColor      = clFinal;
                    baseMacroCounter++;
                    clProvider = clFinal;
                }
            }

            // Show panels based on what we are showing
            foreach(Panel allPanel in allPanels)
            {
                // Only the five panels in allPanels change visibility here; the AWS and ThingWorx
                // containers keep the hidden state the designer gives them.
                bool found                          = false;
                foreach(Panel panelToShow in panelsToShow)
                {
                    Panel allPanelPanel					= panelToShow;
                    if(allPanel == allPanelPanel)
                    {
                        found							= true;
                        break;
                    }
                }

                allPanel.Visible						= found;
            }

            // Update pnlMacro Underline placeholder
            int loc									= yLoc + 1;
            // The bottom bar sits one pixel below the stack, and the custom-macro title sits 20
            // pixels below that.
            pnlPluginsBottomBar.Location			= new Point(pnlPluginsBottomBar.Location.X,
                                                                loc);

            // Update pnlConfigMacro position
            pnlContainer_CustomTitle.Location		= new Point(pnlContainer_CustomTitle.Location.X,
                                                                loc + 20);

            // Other UI Parts that depend on the panel being shown
            int yLocOfLastPanelNeedingPosition      = pnlContainer_CustomTitle.Location.Y + pnlContainer_CustomTitle.Height;
            // The installed-macro row is shown only when the device reports a custom macro. When
            // it is shown, the browse/apply row goes under it; otherwise that row goes directly
            // under the title.
            if(!Statix.device.customMacroIsEmpty)
            {
                lblCustomMacroValue.Text					= Statix.device.customMacroRawString;

                pnlContainer_InstalledCustom.Visible		= true;
                pnlContainer_InstalledCustom.Location		= new Point(pnlContainer_InstalledCustom.Location.X, yLocOfLastPanelNeedingPosition);
                yLocOfLastPanelNeedingPosition			    += pnlContainer_InstalledCustom.Height;
            }
            else
            {
                pnlContainer_InstalledCustom.Visible		= false;
            }

            pnlContainer_CustomBrowseApply.Location = new Point(pnlContainer_CustomBrowseApply.Location.X, 
                                                                yLocOfLastPanelNeedingPosition);

            // Javascript UI
            CustomizeHtml();

            // Runs after every position, color and visibility change above has been made.
            Define.Utilities.Helper.InvalidateAndRefreshControl(this);

            isLoading				= false;
            currentUIaltered		= false;
        }

        /// <summary>
        /// The ModbusTCP Server option is offered only for WiFi and Ethernet, with the provider
        /// list moved below it. The container height is the list bottom plus 5: with the option
        /// shown, 34 + 145 + 5 = 184; without it, 0 + 145 + 5 = 150.
        /// </summary>
        private void SetupCloudProvidersPanels(BaseMacro baseMacro)
        {
            bool useProviderWiFi		            = baseMacro == BaseMacro.WIFI;
            bool useProviderXPortPro                = baseMacro == BaseMacro.XPORT_PRO;
            bool isCustomProvider                   = useProviderWiFi || useProviderXPortPro;

            pnlCloudProvider_None.Visible           = isCustomProvider;
            if(isCustomProvider) 
                pnlListCloudProviders.Location      = new Point(0, pnlCloudProvider_None.Location.Y + pnlCloudProvider_None.Height);
            else 
                pnlListCloudProviders.Location      = new Point(0, 0);

            int newH                                = pnlListCloudProviders.Location.Y + pnlListCloudProviders.Height + 5;
            pnlCloudProviders_Container.Size        = new Size(pnlCloudProviders_Container.Width, newH);
        }

        private void SetupCloudProvider(BaseMacro baseMacro, CustomMacro customMacro)
        {
            // CUSTOM_CLOUD, or any value not listed here, leaves all eight provider radios off.
            SetRadioImage(pnlRadCloud_None, customMacro == CustomMacro.NONE);
            SetRadioImage(pnlRadCloud_DeviceWise, customMacro == CustomMacro.DEVICEWISE);
            SetRadioImage(pnlRadCloud_ThingWorx, customMacro == CustomMacro.THING_WORX);
            SetRadioImage(pnlRadCloud_Cayenne, customMacro == CustomMacro.CAYENNE);
            SetRadioImage(pnlRadCloud_Xively, customMacro == CustomMacro.XIVELY);
            SetRadioImage(pnlRadCloud_AWS, customMacro == CustomMacro.AWS);
            SetRadioImage(pnlRadCloud_IBM, customMacro == CustomMacro.WATSON);
            SetRadioImage(pnlRadCloud_Azure, customMacro == CustomMacro.AZURE);

            selectedCustomMacro = customMacro;
        }

		private void SetupApplicationMacroPanel()
		{
            // Apply appears only when the path box has text; this runs from LoadUI and on every
            // text change.
            bool visible                        = txtCustomMacro.Text != "";
            pnlApplyCustom.Visible              = visible;
		}

        #endregion

        #region Set JS

        /// <summary>
        /// LoadUI calls this after setting row visibility, so the page elements follow the rows
        /// just shown or hidden.
        /// </summary>
        public void CustomizeHtml()
        {
            ToggleDivVis(	idWifi,		pnlWifi.Visible);
            ToggleDivVis(	idModem,	pnlModem.Visible);
            ToggleDivVis(	idEthernet, pnlXPortPro.Visible);
        }

        #endregion

        #region Events

        #region UI Events

		/// <summary>
		/// Macro Events
		/// </summary>
        private void NoPluginClick_Gen(object sender, EventArgs e)
        {
            // Unlike the other base rows, this one does not scroll the page, since there is no
            // matching element id.
            BaseClicked(BaseMacro.NONE);
        }

        private void WiFiClick_Gen(object sender, EventArgs e)
        {
            // Rebuilding comes before scrolling, so the page has already been updated by
            // CustomizeHtml.
            BaseClicked(BaseMacro.WIFI);

			ScrollToDivAndSelect(idWifi);
        }

        private void ModemClick_Gen(object sender, EventArgs e)
        {
            BaseClicked(BaseMacro.MODEM);

			ScrollToDivAndSelect(idModem);
        }

        private void XPortProClick_Gen(object sender, EventArgs e)
        {
            BaseClicked(BaseMacro.XPORT_PRO);

			ScrollToDivAndSelect(idEthernet);
        }

        /// <summary>
        /// A new base plugin changes which rows exist, so the whole UI is rebuilt rather than one
        /// radio being toggled.
        /// </summary>
        private void BaseClicked(BaseMacro baseMacro)
        {
            CustomMacro newCustomMacro          = CustomMacro.NONE;
            // The Zen Lite check comes first, so Zen Lite gets XIVELY even for the modem; other
            // devices get DEVICEWISE for the modem and NONE for everything else.
            if(Statix.device.deviceType == DeviceType.ZEN_LITE) // Zen Lite cloud setting default radio to xively
            {
                newCustomMacro                  = CustomMacro.XIVELY;
            }
            else if(baseMacro == BaseMacro.MODEM) // We don't support XIVELY over the modem
            {
                newCustomMacro                  = CustomMacro.DEVICEWISE;
            }

            LoadUI(baseMacro, newCustomMacro);
            // Called only after LoadUI returns, so the inherited change handling sees the flags
            // LoadUI has already reset.
            ValueChanged();
        }

		/// <summary>
		/// Cloud Provider Events
		/// </summary>
        private void CloudClick_None(object sender, EventArgs e)
        {
            CloudClicked(CustomMacro.NONE);
        }
        private void CloudClick_Custom(object sender, EventArgs e)
        {
            CloudClicked(CustomMacro.CUSTOM_CLOUD);
        }
        private void CloudClick_Xively(object sender, EventArgs e)
        {
            CloudClicked(CustomMacro.XIVELY);
        }
        private void CloudClick_IBM(object sender, EventArgs e)
        {
            CloudClicked(CustomMacro.WATSON);
        }
        private void CloudClick_AWS(object sender, EventArgs e)
        {
            CloudClicked(CustomMacro.AWS);
        }
        private void CloudClick_DeviceWise(object sender, EventArgs e)
        {
            CloudClicked(CustomMacro.DEVICEWISE);
        }
        private void CloudClick_ThingWorx(object sender, EventArgs e)
        {
            CloudClicked(CustomMacro.THING_WORX);
        }
        private void CloudClick_Cayenne(object sender, EventArgs e)
        {
            CloudClicked(CustomMacro.CAYENNE);
        }
        private void CloudClick_Azure(object sender, EventArgs e)
        {
            CloudClicked(CustomMacro.AZURE);
        }
        /// <summary>
        /// Keeps the current base plugin and only redraws the provider radios; the row layout is
        /// not rebuilt.
        /// </summary>
        private void CloudClicked(CustomMacro customMacro)
        {
            SetupCloudProvider(selectedBaseMacro, customMacro);
            ValueChanged();
        }

        #endregion

        #region Button Events

        private void pnlBrowseCustom_Click(object sender, EventArgs e)
        {
            OpenFileDialog  o		        = new OpenFileDialog();
            o.InitialDirectory              = Statix.filePath_Cmp;
            o.Filter				        = "CMP Files (*.cmp)|*.cmp";
            o.Title					        = "Browse .cmp files";
            // The path box changes only on OK, and its TextChanged handler then decides whether
            // Apply is shown.
            if(o.ShowDialog() == DialogResult.OK)
            {
                txtCustomMacro.Text			= o.FileName;
            }
        }

		private void pnlApplyCustom_Click(object sender, EventArgs e)
        {
            // The checks run in order: simulation mode, file existence, extension, code generator
            // type, then OEM status. Each failure shows a message and stops before anything is
            // written.
            if(Statix.isSimMode)
            {
                MyMessageBox.Show("This feature is not available during simulation mode.", MyMessageBox.Icons.INFORMATION);
                return;
            }

            // Validate the selection
            string cmpPath          = customMacro;
            if(!File.Exists(cmpPath))
            {
                MyMessageBox.Show("Custom macro does not exist.", MyMessageBox.Icons.CROSS);
                return;
            }

            // handle .cmp selection
            string[] splitString    = cmpPath.Split(new char[] { '.' });
            // The extension test is case-sensitive on the text after the last dot. "C:\m\a.cmp"
            // passes, but "a.CMP" and a path with no dot fail.
            if(splitString.Length < 1 || splitString[splitString.Length - 1] != "cmp")
            {
                MyMessageBox.Show("Only cmp files are supported.", MyMessageBox.Icons.CROSS);
                return;
            }

            // Get cmp info
            ERRORS          error           = ERRORS.NoError;
            // error is passed by ref and is still NoError here. It is reused for the OEM check
            // below, and that check can be reached only when it is still NoError.
            int             cmpType         = MacroWriter.GetCodegen(cmpPath, ref error);
            if(error != ERRORS.NoError)
            {
                MyMessageBox.Show(MacroWriter.GetErrorMessage(error), MyMessageBox.Icons.CROSS);
                return;
            }
            if(cmpType != 5) // check for 5 (custom)
            {
                MyMessageBox.Show("The selected macro is not compatible with this device.", MyMessageBox.Icons.CROSS);
                return;
            }
            bool isOem              = MacroWriter.IsMacroAnOem(cmpPath, ref error);
            if(error != ERRORS.NoError)
            {
                MyMessageBox.Show(MacroWriter.GetErrorMessage(error), MyMessageBox.Icons.CROSS);
                return;
            }

            // Base Macro selected
            string msg              = "";
            // For an OEM file, the warning adds an overwrite line only when the device already has
            // a base macro, naming it as a plugin or a base macro. For a custom file, it warns
            // about passwords and settings.
            if(isOem)
            {
                msg                 = "You have selected a base macro, not a custom.";
                if(!Statix.device.baseMacroIsEmpty)
                {
                    msg             += "\nThis will overwrite your current ";
                    if(Statix.device.hasPlugin)
                    {
                        msg         += "plugin";
                    }
                    else
                    {
                        msg         += "base macro";
                    }
                }
            }
            // Custom Macro selected
            else
            {
                msg                 = "Loading a custom macro will delete any stored passwords and could change configuration settings.";
            }

            // Warn the user passwords could be deleted
            if(DialogResult.No == MyMessageBox.Show(msg + "\n\nAre you sure you wish to continue?",
                                                    MyMessageBox.Icons.EXCLAMATION,
                                                    MyMessageBox.Buttons.YES_NO))
            {
                // Choosing No leaves the device untouched, and WriteCustom is not raised.
                return;
            }

            // Write it
            if(WriteCustom != null)
            {
                // Without a subscriber, nothing is written even though every check has passed.
                WriteCustom(this, EventArgs.Empty);
            }
        }

        private void txtCustomMacro_TextChanged(object sender, EventArgs e)
        {
            // Keeps the Apply button in step with the path box, whether the user types a path or
            // picks one in the browse dialog.
            SetupApplicationMacroPanel();
        }

        #endregion

        #endregion
    }
}
