/*
 * Lays out and fills the configuration screen for one input channel. LoadChannel(mainUC, channel,
 * isFieldDevice) picks the column widths and left offset from the device kind and the side
 * navigation widths, then calls LoadChannel(channel). That overload saves any pending edits and
 * sizes the sections. It fetches the channel's IMDataClass and fills the mode, sensor type,
 * temperature unit and analog output combo boxes for the device. It then hands over to
 * SetupModuleUIforMode, LoadControlsfromDataClass_Input and CustomiseHTML. isLoading stays true
 * while controls are filled programmatically. inputState decides whether live values reach the
 * screen, and UpdateInputState reruns the mode setup when that state changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using System.Linq;

using Define;
using WorkBench.DataClasses;
using WorkBench.UI.Configurator;

namespace WorkBench.UserControls.Configurator
{
    public partial class InputsUC : BaseChannelClassUC
    {
        #region ===============================CONTROLS

        private Panel pnlSensorType;
        private ComboBox cmbInputRange;
        private Label lblInputRange;
        private Panel pnlInputMode;
        private ComboBox cmbInputMode;
        private Label lblInputMode;
        private Panel pnlTempScale;
        private ComboBox cmbTemp;
        private Label lblTemp;
        private Panel pnlLin;
        private Panel pnlInputTitle;
        private Panel pnlDisplayTitle;
        private Panel pnlDP;
        private Panel pnlJumpRange_IM;
        private ComboBox cmbJumpRange_IM;
        private Label lblJumpRange;
        private Panel pnlDP_IMs;
        private ComboBox cmbDP_IM;
        private Label lblDP;
        private Panel pnlOffsetTrim_IM;
        private NumericUpDown numOffsetTrim;
        private Label lblOffsetTrim;
        private Panel pnlAdvanced_IM;
        private Panel pnlAdvancedControls;
        private Label lblOffset_IM;
        private Label lblScaling_IM;
        private Label label72;
        private Label label71;
        private NumericUpDown numSensorError;
        private Label lblSensorError;
        private NumericUpDown numLimitOut_Max;
        private Label lblLimitOut_Max;
        private CheckBox chkLimitOut;
        private Label lblLimitOut_Min;
        private Label lblLimitOut;
        private NumericUpDown numLimitOut_Min;
        private PictureBox pbShowAdv;
        private LinkLabel linkShowAdv;
        private Panel pnlMainsV_IM;
        private NumericUpDown numMainsV_IM;
        private Label label86;
        private Panel pnlEngUnits_IM;
        private TextBox txtEngUnits_IM;
        private Label lblEngUnitsText;
        private Panel pnlFlowRateInput;
        private CheckBox chkFlowRateInput;
        private Panel pnlResetVal_IM;
        private Button btnResetVal_IM;
        private Label lblResetValIMs;
        private Panel pnlChanName_IM;
        private TextBox txtChanName;
        private Label lblChanName;
        private Panel pnlOutput_Title;
        private Label label7;
        private Label label6;
        private Panel pnlInputType;
        private ComboBox cmbInputType;
        private Label lblInputType;
        private Panel pnlFilterTime_IM;
        private Label lblFilterTime;
        private NumericUpDown numFilterTime;
        private Label lblFilterTimeSec;
        private Label lblDPdesc_GF40;
        private PictureBox pbDP;
        private Panel pnlBrightness;
        private Label lblBrightnessTitle;
        private TrackBar tbarBrightness;
        private Panel pnlAutoRanging;
        private Label lblScalingModeDesc;
        private PictureBox pbScalingTitle;
        private PictureBox pbDisplayTitle;
        private PictureBox pictureBox4;
        public Panel pnlScalingOffset;
        public ComboBox cmbScalingOffsetMode;
        private Panel pnlEditScaling;
        private Panel pnlEditLin;
        private Panel panel2;
        private Panel panel1;
        private Panel pnlAutoRangingEnabled;
        private Label lblAutoRangingDesc;
        private Panel pnlLinEnabled;
        private Label lblLinDesc;
        public Panel pnlScalingOffset_Content;
        private Panel pnlEngUnits_FlowRate;
        private ComboBox cmbEngUnits_Rate;
        private ComboBox cmbEngUnits_Unit;
        private Label lblEngUnitsFlow;
        private Label lblEngUnitsFlowSlash;
        private Panel pnlEngUnits_Current_IM;
        private ComboBox cmbEngUnits_Current_IM;
        private Label lblEngUnitsDropdown;
        public Panel pnlCurrentValue;
        private Label lblCurrentValue_Title;
        public NumericUpDown numResetValIMs;
        private Label lblOutput_Span;
        private Label lblOutput_Zero;
        private Label lblOutput_Equals_20mA;
        private Label lblOutput_Equals_4mA;
        public Panel pnlInputUnderBar;
        public Panel pnlScalingUnderBar;
        public Panel pnlDisplayUnderBar;
        public Panel pnlOutputUnderBar;
        private PictureBox pbChanNum;
        private Panel pnlOutput_Zero;
        private Panel pnlOutput_Span;
        private Panel pnlOutput_Mode;
        private Label label2;
        private ComboBox cmbOutputMode;
        private Panel pnlOutputGraph;
        public Panel pnlOutputVal;
        public Label lblAOVal;
        private Label label5;
        public Label lblAOValUnit;
        public Label lblNoOutputLoop;
        private Panel pnlInputControls;
        private Panel pnlDisplayControls;
        private Panel pnlScalingOffsetControls;
        private Panel pnlRetransmissionControls;
        private PictureBox pbDPdown;
        private PictureBox pbDPup;
        private Panel pnlLiveTraceControlsContainer;
        private Panel pnlOutputGraphButton;
        private Panel pnlInputGraphButton;
        private Panel pnlLiveTraceTitle;
        public Panel pnlGraphContainer;
        private NumericUpDown numOutZero_Output;
        private NumericUpDown numInZero_Output;
        private NumericUpDown numOutFull_Output;
        private NumericUpDown numInFull_Output;
        private Panel pnlClamping;
        private PictureBox pbShowHideClamping;
        private LinkLabel lnkShowHideClamping;
        private Label lblClampMax_Unit;
        private Label lblClampMin_Unit;
        private Panel pnlTitleMain;
        private Panel pnlSaveZero;
        private Panel pnlEnableZero;
        private Panel pnlEnableZeroSwitch;
        private Label lblEnableZero;
        private Panel pnlOutputFailState;
        private ComboBox cmbOutputFailState;
        private Label lblOutputFailState;
        private FolderBrowserDialog folderBrowserDialog1;
        private ComboBox cmbSaveZero;
        private Label lblGraphUnavailable;
        private Panel pnlPurchaseRef_Ixtavia;
        private TextBox txtPurchaseRef_Ixtavia;
        private Label label1;
        private Panel pnlInputMode_ReadOnly;
        private Label label3;
        private Label lblInputMode_ReadOnly;
        public Panel pnlSensorError;
        private Label lblSensorErrorValue;
        private Panel panel4;
        private Label label8;
        private Label lblCurrentValue;

        private System.ComponentModel.IContainer components = null;

        #endregion

        #region ===============================VARIABLES

        /// <summary>
        /// Copied from the loaded data class's imType in LoadChannel; it stays NULL until a channel
        /// loads successfully.
        /// </summary>
        private IMtype inputType = IMtype.NULL;
        /// <summary>
        /// Gates UpdateValueText: live readings are written to lblCurrentValue only while this is
        /// NORMAL. It is changed only through UpdateInputState.
        /// </summary>
        private InputState inputState = InputState.NORMAL;

        /// <summary>
        /// Created in the constructor rather than by the designer, per the note there. Both are
        /// parented to pnlGraphContainer and start hidden.
        /// </summary>
        private ZedGraph.ZedGraphControl zgcInput;
        private ZedGraph.ZedGraphControl zgcOutput;

        private Color clrInputGraphLine = Color.FromArgb(0, 150, 255); //aqua - color from HTML
        private Color clrOutputGraphLine = Color.Red;

        /// <summary>
        /// contentColumnWidth and column2_xLoc are worked out in LoadChannel(string) from
        /// doubleColumnWidth and column1_xLoc. Those two are set only by the LoadChannel overload
        /// that takes a MainUC, so until that runs they stay 0.
        /// </summary>
        private int contentColumnWidth = 0;
        private int doubleColumnWidth = 0;
        private int column1_xLoc = 0;
        private int interColumnMargin = 10;
        private int column2_xLoc = 0;

        private int yPos_ContentStart = 20;
        public ScalingOffsetUC scalingOffsetUC = new ScalingOffsetUC();

        /// <summary>
        /// Stored by the LoadChannel overload that takes a MainUC. ReloadChannel and the string
        /// overload keep the last stored value.
        /// </summary>
        private bool isFieldDevice = false;

        //index for resource HTML
        private string[] inputIDs = HTML.InputHtmlIds.GetInputIds();
        private int[] inputBounds = new int[] { -1, -1 };
        private int[] displayBounds = new int[] { -1, -1 };
        private int[] scalingBounds = new int[] { -1, -1 };
        private int[] outputBounds = new int[] { -1, -1 };

        //ScalingOffset
        private int factoryScaleInd = 0;
        private int customScaleInd = 1;
        public int twoPointInd = 2;

        //AO out mapping to cmbOutputMode index
        private int aoIndex_mA_0to20 = -1;
        /// <summary>
        /// Position of each analog output mode in cmbOutputMode, with -1 meaning that mode is not
        /// offered. LoadChannel resets all four and then sets only the ones the device lists. For
        /// IM440 that gives 4-20mA=0, 0-10V=1, +/-10V=2, and the 0-20mA index stays -1.
        /// </summary>
        private int aoIndex_mA_4to20 = -1;
        private int aoIndex_V_0to10 = -1;
        private int aoIndex_V_neg10to10 = -1;

        /// <summary>
        /// The degF and degC indices match the order in which LoadChannel adds the two temperature
        /// items, F first at 0 and C second at 1. LoadChannel rewrites both values each time it
        /// refills the list.
        /// </summary>
        private int cmbTemp_LastSelectedInd = -1;
        private int cmbTemp_degFIndex = 0;
        private int cmbTemp_degCIndex = 1;

        #endregion

        #region ===============================CONSTRUCTOR

        /// <summary>
        /// Builds the designer controls, wraps three combo boxes in mappers, wires event handlers
        /// and creates the two graph controls. No channel data is touched here; that waits for
        /// LoadChannel.
        /// </summary>
        public InputsUC()
        {
            InitializeComponent();

            // Each mapper pairs the display text in a combo box with a SensorType or SensorRange
            // value. LoadChannel clears and refills mapInputMode1 and mapInputMode2 for every
            // channel through AddItem and AddItemsToCombobox.
            mapInputMode1 = new ComboBoxMapper<SensorType>(cmbInputMode);
            mapInputMode2 = new ComboBoxMapper<SensorType>(cmbInputType);
            mapInputRangeType = new ComboBoxMapper<SensorRange>(cmbInputRange);

            tbarBrightness.ValueChanged += new EventHandler(Brightness_Gen_Click);

            // add even handlers for panels that we'll use for 'click' on the control
            cmbSaveZero.Click += new EventHandler(EnableZero_Click);
            lblOutputFailState.Click += new EventHandler(FailState_Click);
            cmbOutputFailState.Click += new EventHandler(FailState_Click);
            // Runs after the explicit Click wiring above, so those three controls already have
            // their handlers when this recursive pass walks the control tree.
            RecursivelyAssignClickEventIfNull(this);

            //add event handlers for the LC001 controls
            ScalingOffsetUC.ValueChanged += new EventHandler(ScalingOffsetUC_ValueChanged);
            ScalingOffsetUC.ControlsClicked += new EventHandler(ScalingOffset_Gen_Click);
            ScalingOffsetUC.DoneClicked += new EventHandler(ScalingOffsetUC_DoneClicked);

            //fix for visual studio. if you declare the controls in the generated code you can't access properites on the controls in the user controls
            zgcInput = new ZedGraph.ZedGraphControl();
            zgcOutput = new ZedGraph.ZedGraphControl();

            // The chained assignments give both graphs the same settings. Both fill the container
            // and both start hidden, so neither graph shows until other code makes one visible.
            zgcInput.Parent = zgcOutput.Parent = pnlGraphContainer;
            zgcInput.Anchor = zgcOutput.Anchor = AnchorStyles.None;
            zgcInput.Dock = zgcOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            zgcInput.Visible = zgcOutput.Visible = false;

            pnlLiveTraceControlsContainer.BackColor = pnlOutputGraph.BackColor = Color.FromArgb(245, 245, 245);
        }

        public void SetValueFont(Font font, Color color)
        {
            // Styles only the live input value label; the output value label is styled separately
            // by SetOutputValueFont.
            lblCurrentValue.Font = font;
            lblCurrentValue.ForeColor = color;
        }

        public void SetOutputValueFont(Font font, Color color)
        {
            lblAOVal.Font = font;
            lblAOVal.ForeColor = color;
        }

        /// <summary>
        /// Updates the CurrentValue label on the UI.
        /// </summary>
        public void UpdateValueText(String text)
        {
            // Text that arrives in any other state is dropped rather than stored, so the label
            // keeps whatever it already shows.
            if (inputState == InputState.NORMAL)
            {
                lblCurrentValue.Text = text;
                Define.Utilities.Helper.InvalidateAndRefreshControl(lblCurrentValue);
            }
        }

        /// <summary>
        /// Sets the current live trace status, which can impact what is shown on the UI
        /// </summary>
        public void UpdateInputState(InputState inputState)
        {
            // Returning early on an unchanged state stops repeated calls from rebuilding the mode
            // UI each time.
            if (inputState == this.inputState)
            {
                return;
            }

            // set the input state that we want to refer to
            this.inputState = inputState;
            // Raised around SetupModuleUIforMode so that control changes made while rebuilding the
            // UI count as loading, not as user edits.
            isLoading = true;

            // use the existing functions to handle the new channel state
            SetupModuleUIforMode();

            isLoading = false;
        }

        #endregion

        #region ===============================LOAD CHANNEL

        /// <summary>
        /// Loads the details and configuration for a particular input channel. if there is an error then returns false.
        /// </summary>        
        public Boolean LoadChannel(MainUC mainUC, String channel, Boolean isFieldDevice)
        {
            // Width available for the two columns: the full 560 for Merlin Sentry and
            // transmitters, less the side navigation for GF and Zen. For example, a GF with a
            // 120-wide toolbox gets 440. A device matching none of these cases keeps the previous
            // value, which is 0 on first use.
            if (Statix.device.isMerlinSentry || Statix.device.isTransmitter)
            {
                doubleColumnWidth = 560;
            }
            else if (Statix.device.deviceType == Define.ProductInfo.DeviceType.GF)
            {
                doubleColumnWidth = 560 - mainUC.sideNavCh_ToolBoxUC.Width;
            }
            else if (Statix.device.isZen)
            {
                doubleColumnWidth = 560 - mainUC.sideNavCh_WorkBenchUC.Width - mainUC.pnlZen16nav.Width;
            }

            // Left edge of the first column. It is fixed for Zen and for Merlin Sentry or
            // transmitter; otherwise it sits 20 past the toolbox side navigation.
            if (Statix.device.isZen)
            {
                // setup for double-wide column
                column1_xLoc = 59;
            } else if(Statix.device.isMerlinSentry || Statix.device.isTransmitter)
            {
                column1_xLoc = 20;
            }
            else
            {
                // setup for double-wide column
                column1_xLoc = 20 + mainUC.sideNavCh_ToolBoxUC.Width;
            }

            this.isFieldDevice = isFieldDevice;

            return LoadChannel(channel);
        }

        /// <summary>
        /// Loads the details and configuration for a particular input channel. if there is an error then returns false.
        /// </summary>
        public Boolean LoadChannel(String channel)
        {


            isLoading = true; //disables events causing a reset again                       
            string errString;
            //if the UI was altered then save back to the dataclass so when the user comes back it shows the altered data as expected
            if (currentUIaltered)
            {
                errString = "";
                SaveUItoDataClass(ref errString);
            }

            //remember the channel that we're loading
            selChannel = channel;

            // On Zen a single column spans the whole width plus 8. Elsewhere the width is split in
            // two around the margin. With 560 and a margin of 10, each column is (560 - 10) / 2 =
            // 275, and if column1_xLoc is 20 then column2_xLoc = 20 + 275 + 10 = 305.
            contentColumnWidth = (Statix.device.isZen) ? doubleColumnWidth + 8 : (doubleColumnWidth - interColumnMargin) / 2;

            column2_xLoc = column1_xLoc + contentColumnWidth + interColumnMargin;

            // The under-bars are 1 pixel tall rules as wide as a column. The section panels get
            // the same width so titles, bars and controls line up.
            pnlInputUnderBar.Size = pnlDisplayUnderBar.Size = pnlScalingUnderBar.Size = pnlOutputUnderBar.Size = new Size(contentColumnWidth, 1);
            pnlInputControls.Width = pnlInputTitle.Width = pnlScalingOffset.Width = pnlDisplayControls.Width = pnlDisplayTitle.Width =                                                                                                                     
            pnlRetransmissionControls.Width = pnlOutput_Title.Width = contentColumnWidth;            
            
            // These run before the data class is fetched, so they take effect even when the method
            // then returns false.
            FormatGraphPanel();
            ToggleClampingPanel(false);

            //load the dataclass that covers this module's channel so that we have the domain level data
            IMDataClass imDC = WorkBench.DataClasses.DataClassHelper.GetMostRecentIMdata(selChannel, Statix.device, Statix.deviceAlt);
          
            // Returns false before any combo box is refilled, so the controls still hold the
            // previous channel's lists.
            if (imDC == null)
            {             
                //this can happen if the user moves to this channel while we are doing a full poll
                return false;
            }

            inputType = imDC.imType;

            // Clears the last reading outside simulation mode so the previous channel's value is
            // not shown against this one.
            if (!Statix.isSimMode)
            {
                lblCurrentValue.Text = "";
            }

            //setup components that are build programatically
            cmbTemp.Items.Clear();
            cmbTemp.Items.Add("°" + "F");
            cmbTemp_degFIndex = 0;
            cmbTemp.Items.Add("°" + "C");
            cmbTemp_degCIndex = 1;

            // Both mappers are emptied first so items from the previous channel or device do not
            // pile up.
            mapInputMode1.ClearItems();
            mapInputMode2.ClearItems();

            // Non-isolated inputs and IM450/IM460 offer temperature only. Merlin Sentry gets six
            // modes and IM420/IM430/IM440 get four. Every other device gets seven, and the
            // attenuator label includes the model name only for the Dranovia OEM.
            if (imDC.imType == IMtype.IN_NONISO || Statix.device.deviceType == Define.ProductInfo.DeviceType.IM450 || Statix.device.deviceType == Define.ProductInfo.DeviceType.IM460)
            {
                mapInputMode1.AddItem("Temperature", SensorType.TEMP_CATEGORY);
            }
            else if (Statix.device.isMerlinSentry)            
            {
                mapInputMode1.AddItem("Temperature", SensorType.TEMP_CATEGORY);
                mapInputMode1.AddItem("mA", SensorType.mA);
                mapInputMode1.AddItem("VDC", SensorType.V);
                mapInputMode1.AddItem("Digital Pulse", SensorType.PULSE);
                mapInputMode1.AddItem("Potentiometer", SensorType.POT);
                mapInputMode1.AddItem("AC Current Sensor", SensorType.Current);
            }
            else if(Statix.device.deviceType == Define.ProductInfo.DeviceType.IM420 || Statix.device.deviceType == Define.ProductInfo.DeviceType.IM430 || Statix.device.deviceType == Define.ProductInfo.DeviceType.IM440)
            {
                mapInputMode1.AddItem("Temperature", SensorType.TEMP_CATEGORY);
                mapInputMode1.AddItem("mA", SensorType.mA);
                mapInputMode1.AddItem("VDC", SensorType.V);
                mapInputMode1.AddItem("Potentiometer", SensorType.POT);
            }
            else
            {
                String attTitle = (Statix.oemComp == Define.ProductInfo.OEM_Comp.Dranovia) ? "Attenuator (HVA-1000)" : "Attenuator";
                mapInputMode1.AddItem("Temperature", SensorType.TEMP_CATEGORY);
                mapInputMode1.AddItem("mA", SensorType.mA);
                mapInputMode1.AddItem("VDC", SensorType.V);
                mapInputMode1.AddItem("Digital Pulse", SensorType.PULSE);
                mapInputMode1.AddItem("Potentiometer", SensorType.POT);
                mapInputMode1.AddItem("Current Sensor", SensorType.Current);
                mapInputMode1.AddItem(attTitle, SensorType.Atten);
            }

            mapInputMode1.AddItemsToCombobox();

            // RTD is always offered. Thermocouple is added only for isolated inputs and NTC only
            // on Merlin Sentry, so a non-isolated input on another device shows RTD alone.
            mapInputMode2.AddItem("RTD", SensorType.RTD);

            if (imDC.imType == IMtype.IN_ISO)
            {                
                mapInputMode2.AddItem("Thermocouple", SensorType.TC);
            }

            if (Statix.device.isMerlinSentry)
            {
                mapInputMode2.AddItem("NTC", SensorType.NTC);
            }

            mapInputMode2.AddItemsToCombobox();


            // Only IM411 and IM440 list output modes. On any other device the combo box is left
            // empty and all four index fields stay -1.
            cmbOutputMode.Items.Clear();
 
            aoIndex_mA_0to20 = -1;
            aoIndex_mA_4to20 = -1;
            aoIndex_V_0to10 = -1;
            aoIndex_V_neg10to10 = -1;

            if(Statix.device.deviceType == Define.ProductInfo.DeviceType.IM411)
            {
                aoIndex_mA_0to20 = 0;
                aoIndex_mA_4to20 = 1;
                aoIndex_V_0to10 = 2;
                cmbOutputMode.Items.AddRange(new object[] {
                    "0-20mA",
                    "4-20mA",
                    "0-10V"});
            }
            else if (Statix.device.deviceType == Define.ProductInfo.DeviceType.IM440)
            {
                aoIndex_mA_4to20 = 0;
                aoIndex_V_0to10 = 1;
                aoIndex_V_neg10to10 = 2;
                cmbOutputMode.Items.AddRange(new object[] {
                    "4-20mA",
                    "0-10V",
                    "+/-10V"});
            }

            // The filter time upper limit depends on the module family: 200 for Nimbus, 77
            // otherwise.
            if(imDC.moduleTypeIsNimbus)
            {
                numFilterTime.Maximum = (decimal)200;
            }
            else
            {
                numFilterTime.Maximum = (decimal)77;
            }

            // The wait cursor stays on through the reads and UI setup and is put back to Default
            // near the end of the method.
            Cursor = Cursors.WaitCursor;

            if (Statix.device.isZen)
            {
                // On Zen the channel is read only if its data class has not been read yet.
                // Simulation mode fills it with simulated values instead. A failed read clears
                // isLoading and returns false before any UI setup.
                if(!imDC.hasBeenRead)
                {
                    if (Statix.isSimMode)
                    {
                        imDC.AssignSimulationValues_BaseChannel();

                    }
                    else
                    {
                        // this will ALWAYS do a read! Single channel polling doesn't work for Zen, due to the unknown firmware state. (2015.06.25)
                        if (!imDC.ReadInputModule())
                        {
                            isLoading = false;
                            return false;
                        }
                    }
                }

                // Decimal places for all channels are read once per device and then marked as
                // read, so later channel switches skip this. A failure also returns false with
                // isLoading cleared.
                if(!Statix.device.allChannelDecimalsHaveBeenRead)
                {
                    if (!Statix.device.ReadAllChannelDecimalPlaces())
                    {
                        isLoading = false;
                        return false;
                    }
                }

            }
            //setup the display controls for the input
            SetupModuleUIforMode();

            if (Statix.device.isTransmitter || Statix.device.isMerlinSentry)
            {
                pbChanNum.Visible = false;
            }
            else
            {
                pbChanNum.Visible = true;
                // The title image is chosen by channel, so channel "3" loads title_3.png from
                // Statix.filePath_Gen. Image.FromFile throws if the file is absent. The image is
                // placed just right of pnlTitleMain.
                string chanImageName = "title_" + imDC.channel + ".png";
                pbChanNum.BackgroundImage = Image.FromFile(Statix.filePath_Gen + chanImageName);
                pbChanNum.Location = new Point(pnlTitleMain.Location.X + pnlTitleMain.Width, pbChanNum.Location.Y);
            }


            if (Statix.device.isZen)
            {
                // Only Zen shows an editable channel name. The name object fills the text box and
                // sets its length limit.
                imDC.name.SetupTextBoxValueAndMaxLength(txtChanName);
            }

            // Control values are loaded after the combo box lists are built, so selections made
            // from the data class can find their items. The HTML customisation follows.
            LoadControlsfromDataClass_Input(imDC);
            
            CustomiseHTML();

            Cursor = Cursors.Default;
            isLoading = false; //turn on events in controls            

            return true;
        }

        /// <summary>
        /// Reloads the stored channel through the string overload, reusing the column layout and
        /// isFieldDevice from the last full load.
        /// </summary>
        public bool ReloadChannel()
        {
            return LoadChannel(selChannel);
        }


        #endregion
    }
}
