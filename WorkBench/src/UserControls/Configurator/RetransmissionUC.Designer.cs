using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WorkBench.UserControls.Configurator
{
    public class RetransmissionUC : BaseChannelClassUC
    {
        private System.Windows.Forms.Panel pnlSCADAsource;
        private System.Windows.Forms.Label lblInputReg;
        private System.Windows.Forms.Panel pnlInputSource;
        private System.Windows.Forms.ComboBox cmbInputSource;
        private System.Windows.Forms.Label lblFixedInputSource;
        private System.Windows.Forms.Panel pnlCurVal;
        private System.Windows.Forms.Label label81;
        private System.Windows.Forms.Panel pnlMultiplexerWarningInner;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label88;
        private System.Windows.Forms.Label lblAOmode;
        private System.Windows.Forms.ComboBox cmbAOmode;
        private System.Windows.Forms.Panel pnlFixedGlobal;
        private System.Windows.Forms.Panel pnlTitleContainer;
        private System.Windows.Forms.PictureBox pbChannel;
        private System.Windows.Forms.PictureBox pbChannelLabel;
        public System.Windows.Forms.Panel pnlInputUnderline;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pictureBox3;
        public System.Windows.Forms.Panel globalRetransUnderline;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel pnlMultiplexerWarningContainer;
        private System.Windows.Forms.Panel pnlScaling;
        private System.Windows.Forms.PictureBox pictureBox1;
        public System.Windows.Forms.Panel pnlAOScaling_Underline;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown numAO_InputFull;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown numAO_InputZero;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Panel pnlName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblCurrentOutput;

        private const string id_mode_inputSource = "fixed-input-source";
        private const string id_inputSource = "input-source";
        private const string id_mode_SCADA = "scada-mode";
        private const string id_inputSourceReg = "input-source-register";
        private const string id_mode_Multiplex = "multiplexer";
        private const string id_outputScaling = "op-scaling-offset";

        private System.ComponentModel.IContainer components = null;

        public RetransmissionUC()
        {
            InitializeComponent();
            pnlMultiplexerWarningInner.BackColor = System.Drawing.Color.FromArgb(255, 252, 184);
        }

        #region Methods

        private List<WorkBench.DataClasses.ChannelProperties> listChanProperties_AOSource = new List<WorkBench.DataClasses.ChannelProperties>();

        private int itemInd_FixedInput = 0;
        private int itemInd_SCADA = 1;
        private int itemInd_Multiplexer = 2;

        private ushort scadaSource_A = 117;
        private ushort scadaSource_B = 118;

        public bool LoadChannel(string channel)
        {
            if(!Statix.device.allNamesHaveBeenRead)
                Statix.device.ReadAllNames(ref Statix.deviceAlt);

            isLoading = true;
            string err = "";
            if (currentUIaltered) SaveAO_UItoDataClass(ref err);

            selChannel = channel;

            #region Setup Input Source
            cmbInputSource.Items.Clear();
            listChanProperties_AOSource.Clear();

            cmbInputSource.Items.Add("Disabled");
            foreach( WorkBench.DataClasses.IMDataClass imData in Statix.device.listIMdata)
            {
                cmbInputSource.Items.Add("Input " + imData.channel + "  (" + imData.name.value + ")");
                listChanProperties_AOSource.Add(new WorkBench.DataClasses.ChannelProperties(WorkBench.Helpers.CHANNEL_TYPE.INPUT, imData.channel));
            }
            foreach (WorkBench.DataClasses.DIDataClass diData in Statix.device.listDIdata)
            {
                cmbInputSource.Items.Add("Digital Input " + diData.channel + "  (" + diData.name.value + ")");
                listChanProperties_AOSource.Add(new WorkBench.DataClasses.ChannelProperties(WorkBench.Helpers.CHANNEL_TYPE.DIGITAL_INPUT, diData.channel));
            }
            foreach (WorkBench.DataClasses.TotDataClass totData in Statix.device.listTotData)
            {
                cmbInputSource.Items.Add("Totaliser " + totData.channel + "  (" + totData.name.value + ")");
                listChanProperties_AOSource.Add(new WorkBench.DataClasses.ChannelProperties(WorkBench.Helpers.CHANNEL_TYPE.TOTALIZER, totData.channel));
            }
            for (int i = 0; i < 16; i++)
            {
                cmbInputSource.Items.Add("Aux " + (i + 1).ToString());
                listChanProperties_AOSource.Add(new WorkBench.DataClasses.ChannelProperties(WorkBench.Helpers.CHANNEL_TYPE.AUX, (i + 1).ToString()));
            }
            #endregion Setup Input Source


            WorkBench.DataClasses.AODataClass aoData = WorkBench.DataClasses.DataClassHelper.GetMostRecentAOData(selChannel, Statix.device, Statix.deviceAlt);
            if (aoData == null) return false;
            if (!aoData.hasBeenRead) if (!aoData.ReadAllProperties()) return false;

            FillAOControls(aoData);
            SetupPanelsAO();
            CustomiseHTML();
            isLoading = false;
            return true;
        }

        public bool ReloadChannel()
        {
            return LoadChannel(selChannel);
        }

        private void FillAOControls(WorkBench.DataClasses.AODataClass aoData)
        {
            MainUC mainUC = (MainUC)Parent.Parent;
            string fileName_Title = "title_" + selChannel + ".png";
            pbChannel.BackgroundImage = System.Drawing.Image.FromFile(Statix.filePath_Gen + fileName_Title);

            lblCurrentOutput.Text = "";

            #region Title
            aoData.name.SetupTextBoxValueAndMaxLength(txtName);
            #endregion Title
            #region Mode
            bool displayInputSource = aoData.isModule;
            string aoSetup = Statix.deviceAlt.AOsetup.Substring(2, 1);
            if (!aoData.isModule)
            {
                if (aoSetup == "1")
                {
                    if (aoData.dataSourceReg.value == this.scadaSource_A || aoData.dataSourceReg.value == this.scadaSource_B)
                        cmbAOmode.SelectedIndex = 1;
                    else
                    {
                        cmbAOmode.SelectedIndex = 0;
                        displayInputSource = true;
                    }
                }
                else if (aoSetup == "3")
                    cmbAOmode.SelectedIndex = 2;
            }
            #endregion Mode
            #region Scaling

            #region Scaling - DP
            int dp = 0;
            if (displayInputSource)
            {
                if (aoData.dataSourceReg.value == 0)
                    cmbInputSource.SelectedIndex = 0;
                else
                {
                    string chan = ""; WorkBench.Helpers.CHANNEL_TYPE chanType = WorkBench.Helpers.CHANNEL_TYPE.NULL;
                    WorkBench.Helpers.ConfigHelper.GetChannelFromDataSourceReg(aoData.dataSourceReg.value, ref chan, ref chanType);
                    int ind = -1;
                    for (int i = 0; i < listChanProperties_AOSource.Count; i++)
                    {
                        if (listChanProperties_AOSource[i].channel == chan && listChanProperties_AOSource[i].chanType == chanType)
                        {
                            ind = i;
                            break;
                        }
                    }
                    if (ind != -1 && ind + 1 < cmbInputSource.Items.Count)
                        cmbInputSource.SelectedIndex = ind + 1;
                    else
                        cmbInputSource.SelectedItem = null;

                    if (chanType == WorkBench.Helpers.CHANNEL_TYPE.INPUT)
                    {
                        int listInd = Statix.device.GetIMdataIndexUsingChanNum(chan);
                        if (listInd != -1)
                            dp = Statix.device.listIMdata[listInd].decimalPlaces;
                    }
                    else if (chanType == WorkBench.Helpers.CHANNEL_TYPE.DIGITAL_INPUT)
                    {
                        int listInd = Statix.device.GetDIdataIndexUsingDInum(chan);
                        if (listInd != -1)
                            dp = Statix.device.listDIdata[listInd].decimalPlaces;
                    }
                    else if (chanType == WorkBench.Helpers.CHANNEL_TYPE.TOTALIZER)
                    {
                        int listInd = Statix.device.GetTotDataIndexUsingTotNum(chan);
                        if (listInd != -1)
                            dp = Statix.device.listTotData[listInd].decimalPlaces;
                    }

                }

            }
            Define.Utilities.Helper.SetupNumControlForDP(numAO_InputZero, dp, int.MinValue, int.MaxValue);
            Define.Utilities.Helper.SetupNumControlForDP(numAO_InputFull, dp, int.MinValue, int.MaxValue);
            #endregion Scaling - DP
            decimal zero = 0, full = 0;
            if (aoData.isModule)
            {
                zero = (4000 - (decimal)aoData.offset_Modular.value) / (decimal)aoData.scalar_Modular.value;
                full = (20000 - (decimal)aoData.offset_Modular.value) / (decimal)aoData.scalar_Modular.value;
            }
            else
            {
                zero = aoData.zeroFixed.value;
                full = aoData.fullFixed.value;
            }
            decimal exp = (decimal)Math.Pow(10, dp);
            zero = zero / exp;
            full = full / exp;
            numAO_InputZero.Value = zero;
            numAO_InputFull.Value = full;
            #endregion Scaling

            if (!aoData.isModule)
            {
                string s = "Input Source Register: ";
                if (selChannel == "A")
                    s += scadaSource_A.ToString();
                else if (selChannel == "B")
                    s += scadaSource_B.ToString();
                lblInputReg.Text = s;
            }
        }

        private void SetupPanelsAO()
        {
            WorkBench.DataClasses.AODataClass aoData = WorkBench.DataClasses.DataClassHelper.GetMostRecentAOData(selChannel, Statix.device, Statix.deviceAlt);

            int location_x = 0, location_y = 0;
            int dist = 20;

            List<Panel> allPanels = new List<Panel>(new Panel[]
            {
                pnlFixedGlobal,
                pnlMultiplexerWarningContainer,
                pnlTitleContainer,
                pnlCurVal,
                pnlName,
                pnlInputSource,
                pnlSCADAsource,
                pnlScaling
            });

            List<Panel> displayed = new List<Panel>();

            if (!aoData.isModule)
            {
                displayed.Add(pnlFixedGlobal);
                if (cmbAOmode.SelectedIndex == itemInd_Multiplexer)
                    displayed.Add(pnlMultiplexerWarningContainer);
            }
            displayed.Add(pnlTitleContainer);
            displayed.Add(pnlCurVal);
            displayed.Add(pnlName);
            if (aoData.isModule || cmbAOmode.SelectedIndex == itemInd_FixedInput)
                displayed.Add(pnlInputSource);
            if (!aoData.isModule && cmbAOmode.SelectedIndex == itemInd_SCADA)
                displayed.Add(pnlSCADAsource);
            displayed.Add(pnlScaling);

            for (int i = 0; i < displayed.Count; i++)
                Define.Utilities.UIHelper.AddPanelToUI_Vertical(displayed[i], dist, location_x, ref location_y);

            for (int i = 0; i < allPanels.Count; i++)
            {
                bool vis = false;
                for (int d = 0; d < displayed.Count; d++)
                {
                    if (allPanels[i] == displayed[d])
                    {
                        vis = true;
                        break;
                    }
                }
                allPanels[i].Visible = vis;
            }

            Size = new Size(Width, location_y + 20);
        }

        /// <summary>
        /// Returns true if the Data Class has successfully updated.
        /// Returns false otherwise and populates the 'err' string
        /// with the error.
        /// </summary>
        public bool SaveAO_UItoDataClass(ref string err)
        {
            int index_AO = Statix.deviceAlt.GetIndexOfAO_AddIfItDoesntExist(selChannel, Statix.device);
            WorkBench.DataClasses.AODataClass aoData = Statix.deviceAlt.listAOData[index_AO];

            #region Name
            aoData.name.value = txtName.Text;
            #endregion Name

            #region Mode

            bool outputRegister = aoData.isModule;
            if (!aoData.isModule)
            {
                if (cmbAOmode.SelectedIndex == -1)
                {
                    err = "Please select a Retransmission Mode";
                    return false;
                }

                int[] aoSettings = new int[3];

                if (cmbAOmode.SelectedIndex == itemInd_FixedInput)
                {
                    aoSettings[1] = 1;
                    outputRegister = true;
                    // leave data source registers as is
                }
                else
                {
                    string otherChan = aoData.channel == "A" ? "B" : "A";
                    int index_AO_OTHER = Statix.deviceAlt.GetIndexOfAO_AddIfItDoesntExist(otherChan, Statix.device);
                    WorkBench.DataClasses.AODataClass aoData_otherChannel = Statix.deviceAlt.listAOData[index_AO_OTHER];

                    if (cmbAOmode.SelectedIndex == itemInd_SCADA)
                    {
                        aoSettings[1] = 1;
                        if (aoData.channel == "A")
                        {
                            aoData.dataSourceReg.value = this.scadaSource_A;
                            aoData_otherChannel.dataSourceReg.value = this.scadaSource_B;
                        }
                        else
                        {
                            aoData.dataSourceReg.value = this.scadaSource_B;
                            aoData_otherChannel.dataSourceReg.value = this.scadaSource_A;
                        }
                    }
                    else if (cmbAOmode.SelectedIndex == itemInd_Multiplexer)
                    {
                        aoSettings[1] = 3;
                        aoData.dataSourceReg.value = 0;
                        aoData_otherChannel.dataSourceReg.value = 0;
                    }
                }

                aoSettings[2] = cmbAOmode.SelectedIndex == 2 ? 1 : 0;

                Statix.deviceAlt.AOsetup = "\\" + aoSettings[0].ToString() + aoSettings[1].ToString() + aoSettings[2].ToString();
            }
            #endregion Mode

            #region Input Source

            if (outputRegister)
            {
                if (cmbInputSource.SelectedIndex == -1)
                {
                    err = "Please select an input source";
                    return false;
                }
                if (cmbInputSource.SelectedIndex == 0)
                    aoData.dataSourceReg.value = 0;
                else
                {
                    WorkBench.DataClasses.ChannelProperties chanProp = listChanProperties_AOSource[cmbInputSource.SelectedIndex - 1];
                    WorkBench.Helpers.ConfigHelper.GetDataSourceRegFromChannelInfo(chanProp.channel, chanProp.chanType, ref aoData.dataSourceReg.value);
                }

                if (aoData.dataSourceReg.value == scadaSource_A || aoData.dataSourceReg.value == scadaSource_B)
                {
                    // should not allow RetransAOimag/Real to be a AO retrans, change back to input 1 reg
                    WorkBench.Helpers.ConfigHelper.GetDataSourceRegFromChannelInfo("1", WorkBench.Helpers.CHANNEL_TYPE.INPUT, ref aoData.dataSourceReg.value);
                }
            }
            
            #endregion Input Source

            #region Scaling

            decimal exp = (decimal)Math.Pow(10, numAO_InputFull.DecimalPlaces);  // doesn't matter which control is used
            decimal zeroTemp = numAO_InputZero.Value * exp;
            decimal fullTemp = numAO_InputFull.Value * exp;

            if (aoData.isModule)
            {
                if (fullTemp == zeroTemp)
                {
                    err = "The 4 mA and 20 mA input values must be different";
                    return false;
                }
                aoData.scalar_Modular.value = (float)(16000 / (fullTemp - zeroTemp));
                aoData.offset_Modular.value = (int)Math.Ceiling(20000 - fullTemp * (decimal)aoData.scalar_Modular.value);
            }
            else
            {
                aoData.zeroFixed.value = (int)zeroTemp;
                aoData.fullFixed.value = (int)fullTemp;
            }
            #endregion Scaling

            currentUIaltered = false;
            return true;
        }

        #region Other

        public void CustomiseHTML()
        {
            bool isFixedInputSource = cmbAOmode.SelectedIndex == 0;
            bool isSCADAmode = cmbAOmode.SelectedIndex == 1;
            bool isMultiplexerMode = cmbAOmode.SelectedIndex == 2;

            ToggleDivVis(id_mode_inputSource, isFixedInputSource);
            ToggleDivVis(id_inputSource, isFixedInputSource);

            ToggleDivVis(id_mode_SCADA, isSCADAmode);
            ToggleDivVis(id_inputSourceReg, isSCADAmode);

            ToggleDivVis(id_mode_Multiplex, isMultiplexerMode);

            selDiv = "";
        }

        #endregion Other

        #endregion Methods

        #region UI Events

        #region Changed Events

        private void cmbAOmode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isLoading) return;
            isLoading = true;

            if (cmbInputSource.Items.Count > 0) cmbInputSource.SelectedIndex = 0;

            if (cmbAOmode.SelectedIndex == itemInd_FixedInput)
            {
                int decimalPlaces = this.GetDPFromSelectedInputSource();
                Define.Utilities.Helper.SetupNumControlForDP(numAO_InputZero, decimalPlaces, int.MinValue, int.MaxValue);
                Define.Utilities.Helper.SetupNumControlForDP(numAO_InputFull, decimalPlaces, int.MinValue, int.MaxValue);
            }
            else if (cmbAOmode.SelectedIndex == itemInd_SCADA)
            {
                Define.Utilities.Helper.SetupNumControlForDP(numAO_InputZero, 0, int.MinValue, int.MaxValue);
                Define.Utilities.Helper.SetupNumControlForDP(numAO_InputFull, 0, int.MinValue, int.MaxValue);
            }
            else if (cmbAOmode.SelectedIndex == itemInd_Multiplexer)
            {
                Define.Utilities.Helper.SetupNumControlForDP(numAO_InputZero, 0, int.MinValue, int.MaxValue);
                Define.Utilities.Helper.SetupNumControlForDP(numAO_InputFull, 0, int.MinValue, int.MaxValue);
                numAO_InputZero.Value = 0;
                numAO_InputFull.Value = 1000;
            }



            SetupPanelsAO();

            CustomiseHTML();

            string toDiv = "";
            switch (cmbAOmode.SelectedIndex)
            {
                case 0: toDiv = id_mode_inputSource; break;
                case 1: toDiv = id_mode_SCADA; break;
                case 2: toDiv = id_mode_Multiplex; break;
            }
            if (toDiv != "")
                ScrollToDivAndSelect(toDiv);

            isLoading = false;
            ValueChanged();
        }

        private void cmbInputSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isLoading) return;
            ValueChanged();

            int decimalPlaces = this.GetDPFromSelectedInputSource();
            decimal zeroTemp = numAO_InputZero.Value * (decimal)Math.Pow(10, numAO_InputZero.DecimalPlaces);
            decimal fullTemp = numAO_InputFull.Value * (decimal)Math.Pow(10, numAO_InputFull.DecimalPlaces);
            decimal exp = (decimal)Math.Pow(10, decimalPlaces);
            zeroTemp = zeroTemp / exp;
            fullTemp = fullTemp / exp;

            Define.Utilities.Helper.SetupNumControlForDP(numAO_InputZero, decimalPlaces, int.MinValue, int.MaxValue);
            Define.Utilities.Helper.SetupNumControlForDP(numAO_InputFull, decimalPlaces, int.MinValue, int.MaxValue);
            numAO_InputZero.Value = zeroTemp;
            numAO_InputFull.Value = fullTemp;
        }

        private int GetDPFromSelectedInputSource()
        {
            if (cmbInputSource.SelectedIndex == 0)
                return 0;

            WorkBench.DataClasses.ChannelProperties cp = listChanProperties_AOSource[cmbInputSource.SelectedIndex - 1];
            int decimalPlaces = 0;

            if (cp.chanType == WorkBench.Helpers.CHANNEL_TYPE.INPUT)
            {
                int listInd = Statix.device.GetIMdataIndexUsingChanNum(cp.channel);
                if (listInd != -1)
                    decimalPlaces = Statix.device.listIMdata[listInd].decimalPlaces;
            }
            else if (cp.chanType == WorkBench.Helpers.CHANNEL_TYPE.DIGITAL_INPUT)
            {
                int listInd = Statix.device.GetDIdataIndexUsingDInum(cp.channel);
                if (listInd != -1)
                    decimalPlaces = Statix.device.listDIdata[listInd].decimalPlaces;
            }
            else if (cp.chanType == WorkBench.Helpers.CHANNEL_TYPE.TOTALIZER)
            {
                int listInd = Statix.device.GetTotDataIndexUsingTotNum(cp.channel);
                if (listInd != -1)
                    decimalPlaces = Statix.device.listTotData[listInd].decimalPlaces;
            }
            return decimalPlaces;
        }

        private void Gen_ValueChanged(object sender, EventArgs e)
        {
            ValueChanged();
        }

        private void Gen_KeyDown(object sender, KeyEventArgs e)
        {
            ValueChanged();
        }

        #endregion Changed Events

        #region HTML Jump
        private void AOmode_Click(object sender, EventArgs e)
        {
            string div = "";
            switch (cmbAOmode.SelectedIndex)
            {
                case 0: div = id_mode_inputSource; break;
                case 1: div = id_mode_SCADA; break;
                case 2: div = id_mode_Multiplex; break;
            }

            if (div != "")
                ScrollToDivAndSelect(div);
        }

        #region Value
        public void SetValueFont(System.Drawing.Font font, System.Drawing.Color color)
        {
            this.lblCurrentOutput.Font = font;
            this.lblCurrentOutput.ForeColor = color;
        }

        public void UpdateValueText(string text)
        {
            this.lblCurrentOutput.Text = text;
            Define.Utilities.Helper.InvalidateAndRefreshControl(this.lblCurrentOutput);
        }
        #endregion Value
        #region Input Source
        private void FixedInputSource_Click(object sender, EventArgs e)
        {
            ScrollToDivAndSelect(id_inputSource);
        }
        #endregion Input Source
        #region Input Register
        private void InputReg_Click(object sender, EventArgs e)
        {
            ScrollToDivAndSelect(id_inputSourceReg);
        }
        #endregion Input Register
        #region Scaling
        private void OutputScaling_Click(object sender, EventArgs e)
        {
            ScrollToDivAndSelect(id_outputScaling);
        }
        #endregion Scaling

        #endregion HTML Jump

        #endregion UI Events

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RetransmissionUC));
            this.pnlTitleContainer = new System.Windows.Forms.Panel();
            this.pbChannel = new System.Windows.Forms.PictureBox();
            this.pbChannelLabel = new System.Windows.Forms.PictureBox();
            this.pnlInputUnderline = new System.Windows.Forms.Panel();
            this.pnlFixedGlobal = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.globalRetransUnderline = new System.Windows.Forms.Panel();
            this.lblAOmode = new System.Windows.Forms.Label();
            this.cmbAOmode = new System.Windows.Forms.ComboBox();
            this.pnlMultiplexerWarningInner = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.label88 = new System.Windows.Forms.Label();
            this.pnlSCADAsource = new System.Windows.Forms.Panel();
            this.lblInputReg = new System.Windows.Forms.Label();
            this.pnlInputSource = new System.Windows.Forms.Panel();
            this.cmbInputSource = new System.Windows.Forms.ComboBox();
            this.lblFixedInputSource = new System.Windows.Forms.Label();
            this.pnlCurVal = new System.Windows.Forms.Panel();
            this.lblCurrentOutput = new System.Windows.Forms.Label();
            this.label81 = new System.Windows.Forms.Label();
            this.pnlMultiplexerWarningContainer = new System.Windows.Forms.Panel();
            this.pnlScaling = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pnlAOScaling_Underline = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.numAO_InputFull = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.numAO_InputZero = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.pnlName = new System.Windows.Forms.Panel();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.pnlTitleContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbChannel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbChannelLabel)).BeginInit();
            this.pnlFixedGlobal.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.pnlMultiplexerWarningInner.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.pnlSCADAsource.SuspendLayout();
            this.pnlInputSource.SuspendLayout();
            this.pnlCurVal.SuspendLayout();
            this.pnlMultiplexerWarningContainer.SuspendLayout();
            this.pnlScaling.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAO_InputFull)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAO_InputZero)).BeginInit();
            this.pnlName.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTitleContainer
            // 
            this.pnlTitleContainer.BackColor = System.Drawing.Color.Transparent;
            this.pnlTitleContainer.Controls.Add(this.pbChannel);
            this.pnlTitleContainer.Controls.Add(this.pbChannelLabel);
            this.pnlTitleContainer.Controls.Add(this.pnlInputUnderline);
            this.pnlTitleContainer.Location = new System.Drawing.Point(34, 159);
            this.pnlTitleContainer.Name = "pnlTitleContainer";
            this.pnlTitleContainer.Size = new System.Drawing.Size(404, 23);
            this.pnlTitleContainer.TabIndex = 92;
            // 
            // pbChannel
            // 
            this.pbChannel.BackColor = System.Drawing.Color.Transparent;
            this.pbChannel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbChannel.BackgroundImage")));
            this.pbChannel.Location = new System.Drawing.Point(127, 0);
            this.pbChannel.Name = "pbChannel";
            this.pbChannel.Size = new System.Drawing.Size(20, 16);
            this.pbChannel.TabIndex = 99;
            this.pbChannel.TabStop = false;
            // 
            // pbChannelLabel
            // 
            this.pbChannelLabel.BackColor = System.Drawing.Color.Transparent;
            this.pbChannelLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbChannelLabel.BackgroundImage")));
            this.pbChannelLabel.Location = new System.Drawing.Point(4, 0);
            this.pbChannelLabel.Name = "pbChannelLabel";
            this.pbChannelLabel.Size = new System.Drawing.Size(123, 16);
            this.pbChannelLabel.TabIndex = 98;
            this.pbChannelLabel.TabStop = false;
            // 
            // pnlInputUnderline
            // 
            this.pnlInputUnderline.BackColor = System.Drawing.Color.Gray;
            this.pnlInputUnderline.Location = new System.Drawing.Point(4, 22);
            this.pnlInputUnderline.Name = "pnlInputUnderline";
            this.pnlInputUnderline.Size = new System.Drawing.Size(392, 1);
            this.pnlInputUnderline.TabIndex = 79;
            // 
            // pnlFixedGlobal
            // 
            this.pnlFixedGlobal.BackColor = System.Drawing.Color.Transparent;
            this.pnlFixedGlobal.Controls.Add(this.label1);
            this.pnlFixedGlobal.Controls.Add(this.panel1);
            this.pnlFixedGlobal.Controls.Add(this.lblAOmode);
            this.pnlFixedGlobal.Controls.Add(this.cmbAOmode);
            this.pnlFixedGlobal.Location = new System.Drawing.Point(34, 3);
            this.pnlFixedGlobal.Name = "pnlFixedGlobal";
            this.pnlFixedGlobal.Size = new System.Drawing.Size(404, 102);
            this.pnlFixedGlobal.TabIndex = 21;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.DimGray;
            this.label1.Location = new System.Drawing.Point(1, 30);
            this.label1.MaximumSize = new System.Drawing.Size(400, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(399, 34);
            this.label1.TabIndex = 94;
            this.label1.Text = "Adjustments to the global retransmission mode will affect both analogue outputs A and B.";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pictureBox3);
            this.panel1.Controls.Add(this.globalRetransUnderline);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(396, 23);
            this.panel1.TabIndex = 93;
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox3.BackgroundImage")));
            this.pictureBox3.Location = new System.Drawing.Point(4, 4);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(198, 16);
            this.pictureBox3.TabIndex = 98;
            this.pictureBox3.TabStop = false;
            // 
            // globalRetransUnderline
            // 
            this.globalRetransUnderline.BackColor = System.Drawing.Color.Gray;
            this.globalRetransUnderline.Location = new System.Drawing.Point(4, 22);
            this.globalRetransUnderline.Name = "globalRetransUnderline";
            this.globalRetransUnderline.Size = new System.Drawing.Size(392, 1);
            this.globalRetransUnderline.TabIndex = 79;
            // 
            // lblAOmode
            // 
            this.lblAOmode.AutoSize = true;
            this.lblAOmode.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAOmode.ForeColor = System.Drawing.Color.Black;
            this.lblAOmode.Location = new System.Drawing.Point(1, 73);
            this.lblAOmode.Name = "lblAOmode";
            this.lblAOmode.Size = new System.Drawing.Size(144, 17);
            this.lblAOmode.TabIndex = 7;
            this.lblAOmode.Text = "Retransmission Mode";
            this.lblAOmode.Click += new System.EventHandler(this.AOmode_Click);
            // 
            // cmbAOmode
            // 
            this.cmbAOmode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAOmode.FormattingEnabled = true;
            this.cmbAOmode.Items.AddRange(new object[] {
            "Fixed Input Source",
            "SCADA Mode",
            "Multiplexer (Binary)"});
            this.cmbAOmode.Location = new System.Drawing.Point(154, 72);
            this.cmbAOmode.Name = "cmbAOmode";
            this.cmbAOmode.Size = new System.Drawing.Size(192, 21);
            this.cmbAOmode.TabIndex = 5;
            this.cmbAOmode.SelectedIndexChanged += new System.EventHandler(this.cmbAOmode_SelectedIndexChanged);
            this.cmbAOmode.Click += new System.EventHandler(this.AOmode_Click);
            // 
            // pnlMultiplexerWarningInner
            // 
            this.pnlMultiplexerWarningInner.BackColor = System.Drawing.Color.Khaki;
            this.pnlMultiplexerWarningInner.Controls.Add(this.pictureBox2);
            this.pnlMultiplexerWarningInner.Controls.Add(this.label88);
            this.pnlMultiplexerWarningInner.Location = new System.Drawing.Point(4, 0);
            this.pnlMultiplexerWarningInner.Name = "pnlMultiplexerWarningInner";
            this.pnlMultiplexerWarningInner.Size = new System.Drawing.Size(392, 42);
            this.pnlMultiplexerWarningInner.TabIndex = 20;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(6, 8);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(29, 26);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 2;
            this.pictureBox2.TabStop = false;
            // 
            // label88
            // 
            this.label88.AutoSize = true;
            this.label88.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label88.Location = new System.Drawing.Point(47, 5);
            this.label88.MaximumSize = new System.Drawing.Size(340, 0);
            this.label88.Name = "label88";
            this.label88.Size = new System.Drawing.Size(304, 30);
            this.label88.TabIndex = 0;
            this.label88.Text = "Warning: Setting analogue output mode to multiplexer disables the digital inputs";
            // 
            // pnlSCADAsource
            // 
            this.pnlSCADAsource.BackColor = System.Drawing.Color.Transparent;
            this.pnlSCADAsource.Controls.Add(this.lblInputReg);
            this.pnlSCADAsource.Location = new System.Drawing.Point(34, 310);
            this.pnlSCADAsource.Name = "pnlSCADAsource";
            this.pnlSCADAsource.Size = new System.Drawing.Size(404, 26);
            this.pnlSCADAsource.TabIndex = 1;
            // 
            // lblInputReg
            // 
            this.lblInputReg.AutoSize = true;
            this.lblInputReg.Location = new System.Drawing.Point(1, 6);
            this.lblInputReg.Name = "lblInputReg";
            this.lblInputReg.Size = new System.Drawing.Size(152, 13);
            this.lblInputReg.TabIndex = 0;
            this.lblInputReg.Text = "Input Source Register:       117";
            this.lblInputReg.Click += new System.EventHandler(this.InputReg_Click);
            // 
            // pnlInputSource
            // 
            this.pnlInputSource.BackColor = System.Drawing.Color.Transparent;
            this.pnlInputSource.Controls.Add(this.cmbInputSource);
            this.pnlInputSource.Controls.Add(this.lblFixedInputSource);
            this.pnlInputSource.Location = new System.Drawing.Point(34, 271);
            this.pnlInputSource.Name = "pnlInputSource";
            this.pnlInputSource.Size = new System.Drawing.Size(404, 26);
            this.pnlInputSource.TabIndex = 18;
            // 
            // cmbInputSource
            // 
            this.cmbInputSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbInputSource.FormattingEnabled = true;
            this.cmbInputSource.Location = new System.Drawing.Point(154, 3);
            this.cmbInputSource.Name = "cmbInputSource";
            this.cmbInputSource.Size = new System.Drawing.Size(192, 21);
            this.cmbInputSource.TabIndex = 1;
            this.cmbInputSource.SelectedIndexChanged += new System.EventHandler(this.cmbInputSource_SelectedIndexChanged);
            this.cmbInputSource.Click += new System.EventHandler(this.FixedInputSource_Click);
            // 
            // lblFixedInputSource
            // 
            this.lblFixedInputSource.AutoSize = true;
            this.lblFixedInputSource.Location = new System.Drawing.Point(1, 6);
            this.lblFixedInputSource.Name = "lblFixedInputSource";
            this.lblFixedInputSource.Size = new System.Drawing.Size(68, 13);
            this.lblFixedInputSource.TabIndex = 0;
            this.lblFixedInputSource.Text = "Input Source";
            this.lblFixedInputSource.Click += new System.EventHandler(this.FixedInputSource_Click);
            // 
            // pnlCurVal
            // 
            this.pnlCurVal.BackColor = System.Drawing.Color.Transparent;
            this.pnlCurVal.Controls.Add(this.lblCurrentOutput);
            this.pnlCurVal.Controls.Add(this.label81);
            this.pnlCurVal.Location = new System.Drawing.Point(34, 188);
            this.pnlCurVal.Name = "pnlCurVal";
            this.pnlCurVal.Size = new System.Drawing.Size(404, 37);
            this.pnlCurVal.TabIndex = 17;
            // 
            // lblCurrentOutput
            // 
            this.lblCurrentOutput.AutoSize = true;
            this.lblCurrentOutput.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentOutput.ForeColor = System.Drawing.Color.Black;
            this.lblCurrentOutput.Location = new System.Drawing.Point(150, 6);
            this.lblCurrentOutput.Name = "lblCurrentOutput";
            this.lblCurrentOutput.Size = new System.Drawing.Size(0, 24);
            this.lblCurrentOutput.TabIndex = 52;
            // 
            // label81
            // 
            this.label81.AutoSize = true;
            this.label81.ForeColor = System.Drawing.Color.Black;
            this.label81.Location = new System.Drawing.Point(1, 14);
            this.label81.Name = "label81";
            this.label81.Size = new System.Drawing.Size(130, 13);
            this.label81.TabIndex = 51;
            this.label81.Text = "Current Output Value (mA)";
            // 
            // pnlMultiplexerWarningContainer
            // 
            this.pnlMultiplexerWarningContainer.BackColor = System.Drawing.Color.Transparent;
            this.pnlMultiplexerWarningContainer.Controls.Add(this.pnlMultiplexerWarningInner);
            this.pnlMultiplexerWarningContainer.Location = new System.Drawing.Point(34, 104);
            this.pnlMultiplexerWarningContainer.Name = "pnlMultiplexerWarningContainer";
            this.pnlMultiplexerWarningContainer.Size = new System.Drawing.Size(404, 51);
            this.pnlMultiplexerWarningContainer.TabIndex = 93;
            // 
            // pnlScaling
            // 
            this.pnlScaling.Controls.Add(this.pictureBox1);
            this.pnlScaling.Controls.Add(this.pnlAOScaling_Underline);
            this.pnlScaling.Controls.Add(this.label4);
            this.pnlScaling.Controls.Add(this.numAO_InputFull);
            this.pnlScaling.Controls.Add(this.label3);
            this.pnlScaling.Controls.Add(this.label8);
            this.pnlScaling.Controls.Add(this.numAO_InputZero);
            this.pnlScaling.Controls.Add(this.label9);
            this.pnlScaling.Location = new System.Drawing.Point(34, 342);
            this.pnlScaling.Name = "pnlScaling";
            this.pnlScaling.Size = new System.Drawing.Size(404, 95);
            this.pnlScaling.TabIndex = 114;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
            this.pictureBox1.Location = new System.Drawing.Point(4, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(98, 16);
            this.pictureBox1.TabIndex = 104;
            this.pictureBox1.TabStop = false;
            // 
            // pnlAOScaling_Underline
            // 
            this.pnlAOScaling_Underline.BackColor = System.Drawing.Color.Gray;
            this.pnlAOScaling_Underline.Location = new System.Drawing.Point(4, 22);
            this.pnlAOScaling_Underline.Name = "pnlAOScaling_Underline";
            this.pnlAOScaling_Underline.Size = new System.Drawing.Size(392, 1);
            this.pnlAOScaling_Underline.TabIndex = 103;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(136, 67);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(84, 13);
            this.label4.TabIndex = 15;
            this.label4.Text = "=  20 mA Output";
            // 
            // numAO_InputFull
            // 
            this.numAO_InputFull.Location = new System.Drawing.Point(50, 65);
            this.numAO_InputFull.Maximum = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
            this.numAO_InputFull.Minimum = new decimal(new int[] {
            1410065407,
            2,
            0,
            -2147483648});
            this.numAO_InputFull.Name = "numAO_InputFull";
            this.numAO_InputFull.Size = new System.Drawing.Size(80, 20);
            this.numAO_InputFull.TabIndex = 14;
            this.numAO_InputFull.ValueChanged += new System.EventHandler(this.Gen_ValueChanged);
            this.numAO_InputFull.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Gen_KeyDown);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(1, 67);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = "Input of";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(136, 38);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(78, 13);
            this.label8.TabIndex = 12;
            this.label8.Text = "=  4 mA Output";
            // 
            // numAO_InputZero
            // 
            this.numAO_InputZero.Location = new System.Drawing.Point(50, 36);
            this.numAO_InputZero.Maximum = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
            this.numAO_InputZero.Minimum = new decimal(new int[] {
            1410065407,
            2,
            0,
            -2147483648});
            this.numAO_InputZero.Name = "numAO_InputZero";
            this.numAO_InputZero.Size = new System.Drawing.Size(80, 20);
            this.numAO_InputZero.TabIndex = 11;
            this.numAO_InputZero.ValueChanged += new System.EventHandler(this.Gen_ValueChanged);
            this.numAO_InputZero.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Gen_KeyDown);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(1, 38);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(43, 13);
            this.label9.TabIndex = 10;
            this.label9.Text = "Input of";
            // 
            // pnlName
            // 
            this.pnlName.BackColor = System.Drawing.Color.Transparent;
            this.pnlName.Controls.Add(this.txtName);
            this.pnlName.Controls.Add(this.lblName);
            this.pnlName.Location = new System.Drawing.Point(34, 231);
            this.pnlName.Name = "pnlName";
            this.pnlName.Size = new System.Drawing.Size(404, 26);
            this.pnlName.TabIndex = 115;
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(154, 3);
            this.txtName.MaxLength = 14;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(192, 20);
            this.txtName.TabIndex = 18;
            this.txtName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Gen_KeyDown);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.ForeColor = System.Drawing.Color.Black;
            this.lblName.Location = new System.Drawing.Point(1, 5);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(35, 13);
            this.lblName.TabIndex = 17;
            this.lblName.Text = "Name";
            // 
            // RetransmissionUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlName);
            this.Controls.Add(this.pnlScaling);
            this.Controls.Add(this.pnlMultiplexerWarningContainer);
            this.Controls.Add(this.pnlTitleContainer);
            this.Controls.Add(this.pnlFixedGlobal);
            this.Controls.Add(this.pnlSCADAsource);
            this.Controls.Add(this.pnlInputSource);
            this.Controls.Add(this.pnlCurVal);
            this.Name = "RetransmissionUC";
            this.Size = new System.Drawing.Size(476, 591);
            this.pnlTitleContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbChannel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbChannelLabel)).EndInit();
            this.pnlFixedGlobal.ResumeLayout(false);
            this.pnlFixedGlobal.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.pnlMultiplexerWarningInner.ResumeLayout(false);
            this.pnlMultiplexerWarningInner.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.pnlSCADAsource.ResumeLayout(false);
            this.pnlSCADAsource.PerformLayout();
            this.pnlInputSource.ResumeLayout(false);
            this.pnlInputSource.PerformLayout();
            this.pnlCurVal.ResumeLayout(false);
            this.pnlCurVal.PerformLayout();
            this.pnlMultiplexerWarningContainer.ResumeLayout(false);
            this.pnlScaling.ResumeLayout(false);
            this.pnlScaling.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAO_InputFull)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAO_InputZero)).EndInit();
            this.pnlName.ResumeLayout(false);
            this.pnlName.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
