namespace WorkBench.UserControls.Configurator
{
    partial class InputsUC
    {
        #region Component Designer generated code

        /// <summary>
        /// Creates the controls the parts read, nested as they walk them: the four section panels
        /// hold their row panels (SetupModuleUIforMode lays those out), the scaling editor host sits
        /// on the control itself so it can be placed over the sections, and the graph panel holds
        /// the live trace buttons and the graph container.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlTitleMain = new System.Windows.Forms.Panel();
            this.pbChanNum = new System.Windows.Forms.PictureBox();
            this.pnlInputControls = new System.Windows.Forms.Panel();
            this.pnlPurchaseRef_Ixtavia = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.txtPurchaseRef_Ixtavia = new System.Windows.Forms.TextBox();
            this.pnlInputTitle = new System.Windows.Forms.Panel();
            this.pnlInputUnderBar = new System.Windows.Forms.Panel();
            this.pnlCurrentValue = new System.Windows.Forms.Panel();
            this.lblCurrentValue_Title = new System.Windows.Forms.Label();
            this.lblCurrentValue = new System.Windows.Forms.Label();
            this.pnlSensorError = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.lblSensorErrorValue = new System.Windows.Forms.Label();
            this.pnlChanName_IM = new System.Windows.Forms.Panel();
            this.lblChanName = new System.Windows.Forms.Label();
            this.txtChanName = new System.Windows.Forms.TextBox();
            this.pnlResetVal_IM = new System.Windows.Forms.Panel();
            this.lblResetValIMs = new System.Windows.Forms.Label();
            this.numResetValIMs = new System.Windows.Forms.NumericUpDown();
            this.btnResetVal_IM = new System.Windows.Forms.Button();
            this.pnlInputMode = new System.Windows.Forms.Panel();
            this.lblInputMode = new System.Windows.Forms.Label();
            this.cmbInputMode = new System.Windows.Forms.ComboBox();
            this.pnlInputMode_ReadOnly = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.lblInputMode_ReadOnly = new System.Windows.Forms.Label();
            this.pnlInputType = new System.Windows.Forms.Panel();
            this.lblInputType = new System.Windows.Forms.Label();
            this.cmbInputType = new System.Windows.Forms.ComboBox();
            this.pnlSensorType = new System.Windows.Forms.Panel();
            this.lblInputRange = new System.Windows.Forms.Label();
            this.cmbInputRange = new System.Windows.Forms.ComboBox();
            this.pnlFlowRateInput = new System.Windows.Forms.Panel();
            this.chkFlowRateInput = new System.Windows.Forms.CheckBox();
            this.pnlTempScale = new System.Windows.Forms.Panel();
            this.lblTemp = new System.Windows.Forms.Label();
            this.cmbTemp = new System.Windows.Forms.ComboBox();
            this.pnlEngUnits_IM = new System.Windows.Forms.Panel();
            this.lblEngUnitsText = new System.Windows.Forms.Label();
            this.txtEngUnits_IM = new System.Windows.Forms.TextBox();
            this.pnlEngUnits_FlowRate = new System.Windows.Forms.Panel();
            this.lblEngUnitsFlow = new System.Windows.Forms.Label();
            this.cmbEngUnits_Unit = new System.Windows.Forms.ComboBox();
            this.lblEngUnitsFlowSlash = new System.Windows.Forms.Label();
            this.cmbEngUnits_Rate = new System.Windows.Forms.ComboBox();
            this.pnlEngUnits_Current_IM = new System.Windows.Forms.Panel();
            this.lblEngUnitsDropdown = new System.Windows.Forms.Label();
            this.cmbEngUnits_Current_IM = new System.Windows.Forms.ComboBox();
            this.pnlMainsV_IM = new System.Windows.Forms.Panel();
            this.label86 = new System.Windows.Forms.Label();
            this.numMainsV_IM = new System.Windows.Forms.NumericUpDown();
            this.pnlDP_IMs = new System.Windows.Forms.Panel();
            this.lblDP = new System.Windows.Forms.Label();
            this.cmbDP_IM = new System.Windows.Forms.ComboBox();
            this.pnlJumpRange_IM = new System.Windows.Forms.Panel();
            this.lblJumpRange = new System.Windows.Forms.Label();
            this.cmbJumpRange_IM = new System.Windows.Forms.ComboBox();
            this.pnlOffsetTrim_IM = new System.Windows.Forms.Panel();
            this.lblOffsetTrim = new System.Windows.Forms.Label();
            this.numOffsetTrim = new System.Windows.Forms.NumericUpDown();
            this.pnlFilterTime_IM = new System.Windows.Forms.Panel();
            this.lblFilterTime = new System.Windows.Forms.Label();
            this.numFilterTime = new System.Windows.Forms.NumericUpDown();
            this.lblFilterTimeSec = new System.Windows.Forms.Label();
            this.pnlLin = new System.Windows.Forms.Panel();
            this.lblLinDesc = new System.Windows.Forms.Label();
            this.pnlLinEnabled = new System.Windows.Forms.Panel();
            this.pnlEditLin = new System.Windows.Forms.Panel();
            this.pnlClamping = new System.Windows.Forms.Panel();
            this.chkLimitOut = new System.Windows.Forms.CheckBox();
            this.lblLimitOut = new System.Windows.Forms.Label();
            this.lnkShowHideClamping = new System.Windows.Forms.LinkLabel();
            this.pbShowHideClamping = new System.Windows.Forms.PictureBox();
            this.lblLimitOut_Min = new System.Windows.Forms.Label();
            this.numLimitOut_Min = new System.Windows.Forms.NumericUpDown();
            this.lblClampMin_Unit = new System.Windows.Forms.Label();
            this.lblLimitOut_Max = new System.Windows.Forms.Label();
            this.numLimitOut_Max = new System.Windows.Forms.NumericUpDown();
            this.lblClampMax_Unit = new System.Windows.Forms.Label();
            this.pnlEnableZero = new System.Windows.Forms.Panel();
            this.lblEnableZero = new System.Windows.Forms.Label();
            this.pnlEnableZeroSwitch = new System.Windows.Forms.Panel();
            this.pnlSaveZero = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.cmbSaveZero = new System.Windows.Forms.ComboBox();
            this.pnlScalingOffsetControls = new System.Windows.Forms.Panel();
            this.pnlScalingOffset = new System.Windows.Forms.Panel();
            this.pbScalingTitle = new System.Windows.Forms.PictureBox();
            this.pnlScalingUnderBar = new System.Windows.Forms.Panel();
            this.lblScalingModeDesc = new System.Windows.Forms.Label();
            this.cmbScalingOffsetMode = new System.Windows.Forms.ComboBox();
            this.pnlEditScaling = new System.Windows.Forms.Panel();
            this.label71 = new System.Windows.Forms.Label();
            this.lblScaling_IM = new System.Windows.Forms.Label();
            this.label72 = new System.Windows.Forms.Label();
            this.lblOffset_IM = new System.Windows.Forms.Label();
            this.pnlDisplayControls = new System.Windows.Forms.Panel();
            this.pnlDisplayTitle = new System.Windows.Forms.Panel();
            this.pbDisplayTitle = new System.Windows.Forms.PictureBox();
            this.pnlDisplayUnderBar = new System.Windows.Forms.Panel();
            this.pnlDP = new System.Windows.Forms.Panel();
            this.lblDPdesc_GF40 = new System.Windows.Forms.Label();
            this.pbDPdown = new System.Windows.Forms.PictureBox();
            this.pbDP = new System.Windows.Forms.PictureBox();
            this.pbDPup = new System.Windows.Forms.PictureBox();
            this.pnlAutoRanging = new System.Windows.Forms.Panel();
            this.lblAutoRangingDesc = new System.Windows.Forms.Label();
            this.pnlAutoRangingEnabled = new System.Windows.Forms.Panel();
            this.pnlBrightness = new System.Windows.Forms.Panel();
            this.lblBrightnessTitle = new System.Windows.Forms.Label();
            this.tbarBrightness = new System.Windows.Forms.TrackBar();
            this.pnlRetransmissionControls = new System.Windows.Forms.Panel();
            this.pnlOutput_Title = new System.Windows.Forms.Panel();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.pnlOutputUnderBar = new System.Windows.Forms.Panel();
            this.pnlOutputVal = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.lblAOVal = new System.Windows.Forms.Label();
            this.lblAOValUnit = new System.Windows.Forms.Label();
            this.pnlOutput_Mode = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbOutputMode = new System.Windows.Forms.ComboBox();
            this.pnlOutputFailState = new System.Windows.Forms.Panel();
            this.lblOutputFailState = new System.Windows.Forms.Label();
            this.cmbOutputFailState = new System.Windows.Forms.ComboBox();
            this.pnlOutput_Zero = new System.Windows.Forms.Panel();
            this.numInZero_Output = new System.Windows.Forms.NumericUpDown();
            this.lblOutput_Equals_4mA = new System.Windows.Forms.Label();
            this.numOutZero_Output = new System.Windows.Forms.NumericUpDown();
            this.lblOutput_Zero = new System.Windows.Forms.Label();
            this.pnlOutput_Span = new System.Windows.Forms.Panel();
            this.numInFull_Output = new System.Windows.Forms.NumericUpDown();
            this.lblOutput_Equals_20mA = new System.Windows.Forms.Label();
            this.numOutFull_Output = new System.Windows.Forms.NumericUpDown();
            this.lblOutput_Span = new System.Windows.Forms.Label();
            this.pnlAdvanced_IM = new System.Windows.Forms.Panel();
            this.pbShowAdv = new System.Windows.Forms.PictureBox();
            this.linkShowAdv = new System.Windows.Forms.LinkLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlAdvancedControls = new System.Windows.Forms.Panel();
            this.lblSensorError = new System.Windows.Forms.Label();
            this.numSensorError = new System.Windows.Forms.NumericUpDown();
            this.pnlScalingOffset_Content = new System.Windows.Forms.Panel();
            this.pnlOutputGraph = new System.Windows.Forms.Panel();
            this.pnlLiveTraceControlsContainer = new System.Windows.Forms.Panel();
            this.pnlLiveTraceTitle = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlInputGraphButton = new System.Windows.Forms.Panel();
            this.pnlOutputGraphButton = new System.Windows.Forms.Panel();
            this.lblNoOutputLoop = new System.Windows.Forms.Label();
            this.pnlGraphContainer = new System.Windows.Forms.Panel();
            this.lblGraphUnavailable = new System.Windows.Forms.Label();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            ((System.ComponentModel.ISupportInitialize)(this.pbChanNum)).BeginInit();
            this.pnlInputControls.SuspendLayout();
            this.pnlPurchaseRef_Ixtavia.SuspendLayout();
            this.pnlInputTitle.SuspendLayout();
            this.pnlCurrentValue.SuspendLayout();
            this.pnlSensorError.SuspendLayout();
            this.pnlChanName_IM.SuspendLayout();
            this.pnlResetVal_IM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numResetValIMs)).BeginInit();
            this.pnlInputMode.SuspendLayout();
            this.pnlInputMode_ReadOnly.SuspendLayout();
            this.pnlInputType.SuspendLayout();
            this.pnlSensorType.SuspendLayout();
            this.pnlFlowRateInput.SuspendLayout();
            this.pnlTempScale.SuspendLayout();
            this.pnlEngUnits_IM.SuspendLayout();
            this.pnlEngUnits_FlowRate.SuspendLayout();
            this.pnlEngUnits_Current_IM.SuspendLayout();
            this.pnlMainsV_IM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMainsV_IM)).BeginInit();
            this.pnlDP_IMs.SuspendLayout();
            this.pnlJumpRange_IM.SuspendLayout();
            this.pnlOffsetTrim_IM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numOffsetTrim)).BeginInit();
            this.pnlFilterTime_IM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numFilterTime)).BeginInit();
            this.pnlLin.SuspendLayout();
            this.pnlClamping.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbShowHideClamping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLimitOut_Min)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLimitOut_Max)).BeginInit();
            this.pnlEnableZero.SuspendLayout();
            this.pnlSaveZero.SuspendLayout();
            this.pnlScalingOffsetControls.SuspendLayout();
            this.pnlScalingOffset.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbScalingTitle)).BeginInit();
            this.pnlDisplayControls.SuspendLayout();
            this.pnlDisplayTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDisplayTitle)).BeginInit();
            this.pnlDP.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDPdown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDPup)).BeginInit();
            this.pnlAutoRanging.SuspendLayout();
            this.pnlBrightness.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbarBrightness)).BeginInit();
            this.pnlRetransmissionControls.SuspendLayout();
            this.pnlOutput_Title.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.pnlOutputVal.SuspendLayout();
            this.pnlOutput_Mode.SuspendLayout();
            this.pnlOutputFailState.SuspendLayout();
            this.pnlOutput_Zero.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numInZero_Output)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOutZero_Output)).BeginInit();
            this.pnlOutput_Span.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numInFull_Output)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOutFull_Output)).BeginInit();
            this.pnlAdvanced_IM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbShowAdv)).BeginInit();
            this.pnlAdvancedControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSensorError)).BeginInit();
            this.pnlOutputGraph.SuspendLayout();
            this.pnlLiveTraceControlsContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTitleMain
            // 
            this.pnlTitleMain.BackColor = System.Drawing.Color.Transparent;
            this.pnlTitleMain.Location = new System.Drawing.Point(20, 2);
            this.pnlTitleMain.Name = "pnlTitleMain";
            this.pnlTitleMain.Size = new System.Drawing.Size(100, 16);
            this.pnlTitleMain.TabIndex = 0;
            // 
            // pbChanNum
            // 
            this.pbChanNum.BackColor = System.Drawing.Color.Transparent;
            this.pbChanNum.Location = new System.Drawing.Point(120, 2);
            this.pbChanNum.Name = "pbChanNum";
            this.pbChanNum.Size = new System.Drawing.Size(20, 16);
            this.pbChanNum.TabIndex = 1;
            this.pbChanNum.TabStop = false;
            // 
            // pnlInputControls
            // 
            this.pnlInputControls.BackColor = System.Drawing.Color.Transparent;
            this.pnlInputControls.Controls.Add(this.pnlPurchaseRef_Ixtavia);
            this.pnlInputControls.Controls.Add(this.pnlInputTitle);
            this.pnlInputControls.Controls.Add(this.pnlCurrentValue);
            this.pnlInputControls.Controls.Add(this.pnlSensorError);
            this.pnlInputControls.Controls.Add(this.pnlChanName_IM);
            this.pnlInputControls.Controls.Add(this.pnlResetVal_IM);
            this.pnlInputControls.Controls.Add(this.pnlInputMode);
            this.pnlInputControls.Controls.Add(this.pnlInputMode_ReadOnly);
            this.pnlInputControls.Controls.Add(this.pnlInputType);
            this.pnlInputControls.Controls.Add(this.pnlSensorType);
            this.pnlInputControls.Controls.Add(this.pnlFlowRateInput);
            this.pnlInputControls.Controls.Add(this.pnlTempScale);
            this.pnlInputControls.Controls.Add(this.pnlEngUnits_IM);
            this.pnlInputControls.Controls.Add(this.pnlEngUnits_FlowRate);
            this.pnlInputControls.Controls.Add(this.pnlEngUnits_Current_IM);
            this.pnlInputControls.Controls.Add(this.pnlMainsV_IM);
            this.pnlInputControls.Controls.Add(this.pnlDP_IMs);
            this.pnlInputControls.Controls.Add(this.pnlJumpRange_IM);
            this.pnlInputControls.Controls.Add(this.pnlOffsetTrim_IM);
            this.pnlInputControls.Controls.Add(this.pnlFilterTime_IM);
            this.pnlInputControls.Controls.Add(this.pnlLin);
            this.pnlInputControls.Controls.Add(this.pnlClamping);
            this.pnlInputControls.Controls.Add(this.pnlEnableZero);
            this.pnlInputControls.Controls.Add(this.pnlSaveZero);
            this.pnlInputControls.Location = new System.Drawing.Point(20, 20);
            this.pnlInputControls.Name = "pnlInputControls";
            this.pnlInputControls.Size = new System.Drawing.Size(420, 687);
            this.pnlInputControls.TabIndex = 2;
            // 
            // pnlPurchaseRef_Ixtavia
            // 
            this.pnlPurchaseRef_Ixtavia.Controls.Add(this.label1);
            this.pnlPurchaseRef_Ixtavia.Controls.Add(this.txtPurchaseRef_Ixtavia);
            this.pnlPurchaseRef_Ixtavia.Location = new System.Drawing.Point(0, 0);
            this.pnlPurchaseRef_Ixtavia.Name = "pnlPurchaseRef_Ixtavia";
            this.pnlPurchaseRef_Ixtavia.Size = new System.Drawing.Size(420, 26);
            this.pnlPurchaseRef_Ixtavia.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(1, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(112, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Purchase Reference";
            // 
            // txtPurchaseRef_Ixtavia
            // 
            this.txtPurchaseRef_Ixtavia.Location = new System.Drawing.Point(154, 3);
            this.txtPurchaseRef_Ixtavia.Name = "txtPurchaseRef_Ixtavia";
            this.txtPurchaseRef_Ixtavia.Size = new System.Drawing.Size(192, 20);
            this.txtPurchaseRef_Ixtavia.TabIndex = 1;
            this.txtPurchaseRef_Ixtavia.TextChanged += new System.EventHandler(this.Gen_ValueChanged);
            // 
            // pnlInputTitle
            // 
            this.pnlInputTitle.Controls.Add(this.pnlInputUnderBar);
            this.pnlInputTitle.Location = new System.Drawing.Point(0, 26);
            this.pnlInputTitle.Name = "pnlInputTitle";
            this.pnlInputTitle.Size = new System.Drawing.Size(420, 23);
            this.pnlInputTitle.TabIndex = 1;
            this.pnlInputTitle.Click += new System.EventHandler(this.Input_Gen_Click);
            // 
            // pnlInputUnderBar
            // 
            this.pnlInputUnderBar.BackColor = System.Drawing.Color.Gray;
            this.pnlInputUnderBar.Location = new System.Drawing.Point(4, 22);
            this.pnlInputUnderBar.Name = "pnlInputUnderBar";
            this.pnlInputUnderBar.Size = new System.Drawing.Size(412, 1);
            this.pnlInputUnderBar.TabIndex = 0;
            // 
            // pnlCurrentValue
            // 
            this.pnlCurrentValue.Controls.Add(this.lblCurrentValue_Title);
            this.pnlCurrentValue.Controls.Add(this.lblCurrentValue);
            this.pnlCurrentValue.Location = new System.Drawing.Point(0, 49);
            this.pnlCurrentValue.Name = "pnlCurrentValue";
            this.pnlCurrentValue.Size = new System.Drawing.Size(420, 37);
            this.pnlCurrentValue.TabIndex = 2;
            // 
            // lblCurrentValue_Title
            // 
            this.lblCurrentValue_Title.AutoSize = true;
            this.lblCurrentValue_Title.Location = new System.Drawing.Point(1, 14);
            this.lblCurrentValue_Title.Name = "lblCurrentValue_Title";
            this.lblCurrentValue_Title.Size = new System.Drawing.Size(82, 13);
            this.lblCurrentValue_Title.TabIndex = 0;
            this.lblCurrentValue_Title.Text = "Current Value";
            // 
            // lblCurrentValue
            // 
            this.lblCurrentValue.AutoSize = true;
            this.lblCurrentValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentValue.ForeColor = System.Drawing.Color.Black;
            this.lblCurrentValue.Location = new System.Drawing.Point(150, 6);
            this.lblCurrentValue.Name = "lblCurrentValue";
            this.lblCurrentValue.Size = new System.Drawing.Size(0, 24);
            this.lblCurrentValue.TabIndex = 1;
            // 
            // pnlSensorError
            // 
            this.pnlSensorError.Controls.Add(this.label8);
            this.pnlSensorError.Controls.Add(this.lblSensorErrorValue);
            this.pnlSensorError.Location = new System.Drawing.Point(0, 86);
            this.pnlSensorError.Name = "pnlSensorError";
            this.pnlSensorError.Size = new System.Drawing.Size(420, 37);
            this.pnlSensorError.TabIndex = 3;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(1, 14);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(70, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "Input State";
            // 
            // lblSensorErrorValue
            // 
            this.lblSensorErrorValue.AutoSize = true;
            this.lblSensorErrorValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSensorErrorValue.ForeColor = System.Drawing.Color.Red;
            this.lblSensorErrorValue.Location = new System.Drawing.Point(150, 6);
            this.lblSensorErrorValue.Name = "lblSensorErrorValue";
            this.lblSensorErrorValue.Size = new System.Drawing.Size(0, 24);
            this.lblSensorErrorValue.TabIndex = 1;
            // 
            // pnlChanName_IM
            // 
            this.pnlChanName_IM.Controls.Add(this.lblChanName);
            this.pnlChanName_IM.Controls.Add(this.txtChanName);
            this.pnlChanName_IM.Location = new System.Drawing.Point(0, 123);
            this.pnlChanName_IM.Name = "pnlChanName_IM";
            this.pnlChanName_IM.Size = new System.Drawing.Size(420, 26);
            this.pnlChanName_IM.TabIndex = 4;
            this.pnlChanName_IM.Click += new System.EventHandler(this.ChanName_Click);
            // 
            // lblChanName
            // 
            this.lblChanName.AutoSize = true;
            this.lblChanName.Location = new System.Drawing.Point(1, 6);
            this.lblChanName.Name = "lblChanName";
            this.lblChanName.Size = new System.Drawing.Size(76, 13);
            this.lblChanName.TabIndex = 0;
            this.lblChanName.Text = "Channel Name";
            this.lblChanName.Click += new System.EventHandler(this.ChanName_Click);
            // 
            // txtChanName
            // 
            this.txtChanName.Location = new System.Drawing.Point(154, 3);
            this.txtChanName.Name = "txtChanName";
            this.txtChanName.Size = new System.Drawing.Size(192, 20);
            this.txtChanName.TabIndex = 1;
            this.txtChanName.TextChanged += new System.EventHandler(this.Gen_ValueChanged);
            this.txtChanName.Click += new System.EventHandler(this.ChanName_Click);
            // 
            // pnlResetVal_IM
            // 
            this.pnlResetVal_IM.Controls.Add(this.lblResetValIMs);
            this.pnlResetVal_IM.Controls.Add(this.numResetValIMs);
            this.pnlResetVal_IM.Controls.Add(this.btnResetVal_IM);
            this.pnlResetVal_IM.Location = new System.Drawing.Point(0, 149);
            this.pnlResetVal_IM.Name = "pnlResetVal_IM";
            this.pnlResetVal_IM.Size = new System.Drawing.Size(420, 26);
            this.pnlResetVal_IM.TabIndex = 5;
            // 
            // lblResetValIMs
            // 
            this.lblResetValIMs.AutoSize = true;
            this.lblResetValIMs.Location = new System.Drawing.Point(1, 6);
            this.lblResetValIMs.Name = "lblResetValIMs";
            this.lblResetValIMs.Size = new System.Drawing.Size(88, 13);
            this.lblResetValIMs.TabIndex = 0;
            this.lblResetValIMs.Text = "Reset Value To";
            // 
            // numResetValIMs
            // 
            this.numResetValIMs.Location = new System.Drawing.Point(154, 3);
            this.numResetValIMs.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.numResetValIMs.Minimum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
            this.numResetValIMs.Name = "numResetValIMs";
            this.numResetValIMs.Size = new System.Drawing.Size(100, 20);
            this.numResetValIMs.TabIndex = 1;
            // 
            // btnResetVal_IM
            // 
            this.btnResetVal_IM.Location = new System.Drawing.Point(262, 2);
            this.btnResetVal_IM.Name = "btnResetVal_IM";
            this.btnResetVal_IM.Size = new System.Drawing.Size(84, 23);
            this.btnResetVal_IM.TabIndex = 2;
            this.btnResetVal_IM.Text = "Reset";
            this.btnResetVal_IM.Click += new System.EventHandler(this.btnResetVal_Click);
            // 
            // pnlInputMode
            // 
            this.pnlInputMode.Controls.Add(this.lblInputMode);
            this.pnlInputMode.Controls.Add(this.cmbInputMode);
            this.pnlInputMode.Location = new System.Drawing.Point(0, 175);
            this.pnlInputMode.Name = "pnlInputMode";
            this.pnlInputMode.Size = new System.Drawing.Size(420, 26);
            this.pnlInputMode.TabIndex = 6;
            // 
            // lblInputMode
            // 
            this.lblInputMode.AutoSize = true;
            this.lblInputMode.Location = new System.Drawing.Point(1, 6);
            this.lblInputMode.Name = "lblInputMode";
            this.lblInputMode.Size = new System.Drawing.Size(64, 13);
            this.lblInputMode.TabIndex = 0;
            this.lblInputMode.Text = "Input Mode";
            // 
            // cmbInputMode
            // 
            this.cmbInputMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbInputMode.FormattingEnabled = true;
            this.cmbInputMode.Location = new System.Drawing.Point(154, 3);
            this.cmbInputMode.Name = "cmbInputMode";
            this.cmbInputMode.Size = new System.Drawing.Size(192, 21);
            this.cmbInputMode.TabIndex = 1;
            this.cmbInputMode.SelectedIndexChanged += new System.EventHandler(this.cmbInputMode_SelectedIndexChanged);
            // 
            // pnlInputMode_ReadOnly
            // 
            this.pnlInputMode_ReadOnly.Controls.Add(this.label3);
            this.pnlInputMode_ReadOnly.Controls.Add(this.lblInputMode_ReadOnly);
            this.pnlInputMode_ReadOnly.Location = new System.Drawing.Point(0, 201);
            this.pnlInputMode_ReadOnly.Name = "pnlInputMode_ReadOnly";
            this.pnlInputMode_ReadOnly.Size = new System.Drawing.Size(420, 26);
            this.pnlInputMode_ReadOnly.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(1, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Input Mode";
            // 
            // lblInputMode_ReadOnly
            // 
            this.lblInputMode_ReadOnly.AutoSize = true;
            this.lblInputMode_ReadOnly.Location = new System.Drawing.Point(154, 6);
            this.lblInputMode_ReadOnly.Name = "lblInputMode_ReadOnly";
            this.lblInputMode_ReadOnly.Size = new System.Drawing.Size(10, 13);
            this.lblInputMode_ReadOnly.TabIndex = 1;
            this.lblInputMode_ReadOnly.Text = "-";
            // 
            // pnlInputType
            // 
            this.pnlInputType.Controls.Add(this.lblInputType);
            this.pnlInputType.Controls.Add(this.cmbInputType);
            this.pnlInputType.Location = new System.Drawing.Point(0, 227);
            this.pnlInputType.Name = "pnlInputType";
            this.pnlInputType.Size = new System.Drawing.Size(420, 26);
            this.pnlInputType.TabIndex = 8;
            // 
            // lblInputType
            // 
            this.lblInputType.AutoSize = true;
            this.lblInputType.Location = new System.Drawing.Point(1, 6);
            this.lblInputType.Name = "lblInputType";
            this.lblInputType.Size = new System.Drawing.Size(112, 13);
            this.lblInputType.TabIndex = 0;
            this.lblInputType.Text = "Temperature Sensor";
            this.lblInputType.Click += new System.EventHandler(this.InputRange_Click);
            // 
            // cmbInputType
            // 
            this.cmbInputType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbInputType.FormattingEnabled = true;
            this.cmbInputType.Location = new System.Drawing.Point(154, 3);
            this.cmbInputType.Name = "cmbInputType";
            this.cmbInputType.Size = new System.Drawing.Size(192, 21);
            this.cmbInputType.TabIndex = 1;
            this.cmbInputType.SelectedIndexChanged += new System.EventHandler(this.cmbInputType_SelectedIndexChanged);
            this.cmbInputType.Click += new System.EventHandler(this.InputRange_Click);
            // 
            // pnlSensorType
            // 
            this.pnlSensorType.Controls.Add(this.lblInputRange);
            this.pnlSensorType.Controls.Add(this.cmbInputRange);
            this.pnlSensorType.Location = new System.Drawing.Point(0, 253);
            this.pnlSensorType.Name = "pnlSensorType";
            this.pnlSensorType.Size = new System.Drawing.Size(420, 26);
            this.pnlSensorType.TabIndex = 9;
            // 
            // lblInputRange
            // 
            this.lblInputRange.AutoSize = true;
            this.lblInputRange.Location = new System.Drawing.Point(1, 6);
            this.lblInputRange.Name = "lblInputRange";
            this.lblInputRange.Size = new System.Drawing.Size(70, 13);
            this.lblInputRange.TabIndex = 0;
            this.lblInputRange.Text = "Input Range";
            this.lblInputRange.Click += new System.EventHandler(this.InputRange_Click);
            // 
            // cmbInputRange
            // 
            this.cmbInputRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbInputRange.FormattingEnabled = true;
            this.cmbInputRange.Location = new System.Drawing.Point(154, 3);
            this.cmbInputRange.Name = "cmbInputRange";
            this.cmbInputRange.Size = new System.Drawing.Size(192, 21);
            this.cmbInputRange.TabIndex = 1;
            this.cmbInputRange.SelectedIndexChanged += new System.EventHandler(this.cmbInputRange_SelectedIndexChanged);
            this.cmbInputRange.Click += new System.EventHandler(this.InputRange_Click);
            // 
            // pnlFlowRateInput
            // 
            this.pnlFlowRateInput.Controls.Add(this.chkFlowRateInput);
            this.pnlFlowRateInput.Location = new System.Drawing.Point(0, 279);
            this.pnlFlowRateInput.Name = "pnlFlowRateInput";
            this.pnlFlowRateInput.Size = new System.Drawing.Size(420, 26);
            this.pnlFlowRateInput.TabIndex = 10;
            // 
            // chkFlowRateInput
            // 
            this.chkFlowRateInput.AutoSize = true;
            this.chkFlowRateInput.Location = new System.Drawing.Point(4, 5);
            this.chkFlowRateInput.Name = "chkFlowRateInput";
            this.chkFlowRateInput.Size = new System.Drawing.Size(228, 17);
            this.chkFlowRateInput.TabIndex = 0;
            this.chkFlowRateInput.Text = "mA Input is Representing Flow Rate";
            this.chkFlowRateInput.CheckedChanged += new System.EventHandler(this.chkFlowRateInput_CheckedChanged);
            this.chkFlowRateInput.Click += new System.EventHandler(this.chkFlowRateInput_Click);
            // 
            // pnlTempScale
            // 
            this.pnlTempScale.Controls.Add(this.lblTemp);
            this.pnlTempScale.Controls.Add(this.cmbTemp);
            this.pnlTempScale.Location = new System.Drawing.Point(0, 305);
            this.pnlTempScale.Name = "pnlTempScale";
            this.pnlTempScale.Size = new System.Drawing.Size(420, 26);
            this.pnlTempScale.TabIndex = 11;
            this.pnlTempScale.Click += new System.EventHandler(this.Temp_Click);
            // 
            // lblTemp
            // 
            this.lblTemp.AutoSize = true;
            this.lblTemp.Location = new System.Drawing.Point(1, 6);
            this.lblTemp.Name = "lblTemp";
            this.lblTemp.Size = new System.Drawing.Size(106, 13);
            this.lblTemp.TabIndex = 0;
            this.lblTemp.Text = "Temperature Scale";
            this.lblTemp.Click += new System.EventHandler(this.Temp_Click);
            // 
            // cmbTemp
            // 
            this.cmbTemp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTemp.FormattingEnabled = true;
            this.cmbTemp.Location = new System.Drawing.Point(154, 3);
            this.cmbTemp.Name = "cmbTemp";
            this.cmbTemp.Size = new System.Drawing.Size(80, 21);
            this.cmbTemp.TabIndex = 1;
            this.cmbTemp.SelectedIndexChanged += new System.EventHandler(this.cmbTemp_SelectedIndexChanged);
            this.cmbTemp.Click += new System.EventHandler(this.Temp_Click);
            // 
            // pnlEngUnits_IM
            // 
            this.pnlEngUnits_IM.Controls.Add(this.lblEngUnitsText);
            this.pnlEngUnits_IM.Controls.Add(this.txtEngUnits_IM);
            this.pnlEngUnits_IM.Location = new System.Drawing.Point(0, 331);
            this.pnlEngUnits_IM.Name = "pnlEngUnits_IM";
            this.pnlEngUnits_IM.Size = new System.Drawing.Size(420, 26);
            this.pnlEngUnits_IM.TabIndex = 12;
            this.pnlEngUnits_IM.Click += new System.EventHandler(this.EngUnitsText_Click);
            // 
            // lblEngUnitsText
            // 
            this.lblEngUnitsText.AutoSize = true;
            this.lblEngUnitsText.Location = new System.Drawing.Point(1, 6);
            this.lblEngUnitsText.Name = "lblEngUnitsText";
            this.lblEngUnitsText.Size = new System.Drawing.Size(106, 13);
            this.lblEngUnitsText.TabIndex = 0;
            this.lblEngUnitsText.Text = "Engineering Units";
            this.lblEngUnitsText.Click += new System.EventHandler(this.EngUnitsText_Click);
            // 
            // txtEngUnits_IM
            // 
            this.txtEngUnits_IM.Location = new System.Drawing.Point(154, 3);
            this.txtEngUnits_IM.Name = "txtEngUnits_IM";
            this.txtEngUnits_IM.Size = new System.Drawing.Size(192, 20);
            this.txtEngUnits_IM.TabIndex = 1;
            this.txtEngUnits_IM.TextChanged += new System.EventHandler(this.Gen_ValueChanged);
            this.txtEngUnits_IM.Click += new System.EventHandler(this.EngUnitsText_Click);
            // 
            // pnlEngUnits_FlowRate
            // 
            this.pnlEngUnits_FlowRate.Controls.Add(this.lblEngUnitsFlow);
            this.pnlEngUnits_FlowRate.Controls.Add(this.cmbEngUnits_Unit);
            this.pnlEngUnits_FlowRate.Controls.Add(this.lblEngUnitsFlowSlash);
            this.pnlEngUnits_FlowRate.Controls.Add(this.cmbEngUnits_Rate);
            this.pnlEngUnits_FlowRate.Location = new System.Drawing.Point(0, 357);
            this.pnlEngUnits_FlowRate.Name = "pnlEngUnits_FlowRate";
            this.pnlEngUnits_FlowRate.Size = new System.Drawing.Size(420, 26);
            this.pnlEngUnits_FlowRate.TabIndex = 13;
            this.pnlEngUnits_FlowRate.Click += new System.EventHandler(this.EngUnitsFlow_Click);
            // 
            // lblEngUnitsFlow
            // 
            this.lblEngUnitsFlow.AutoSize = true;
            this.lblEngUnitsFlow.Location = new System.Drawing.Point(1, 6);
            this.lblEngUnitsFlow.Name = "lblEngUnitsFlow";
            this.lblEngUnitsFlow.Size = new System.Drawing.Size(106, 13);
            this.lblEngUnitsFlow.TabIndex = 0;
            this.lblEngUnitsFlow.Text = "Engineering Units";
            this.lblEngUnitsFlow.Click += new System.EventHandler(this.EngUnitsFlow_Click);
            // 
            // cmbEngUnits_Unit
            // 
            this.cmbEngUnits_Unit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEngUnits_Unit.FormattingEnabled = true;
            this.cmbEngUnits_Unit.Items.AddRange(new object[] {
            "mL",
            "L",
            "cubic",
            "gal"});
            this.cmbEngUnits_Unit.Location = new System.Drawing.Point(154, 3);
            this.cmbEngUnits_Unit.Name = "cmbEngUnits_Unit";
            this.cmbEngUnits_Unit.Size = new System.Drawing.Size(80, 21);
            this.cmbEngUnits_Unit.TabIndex = 1;
            this.cmbEngUnits_Unit.SelectedIndexChanged += new System.EventHandler(this.Gen_ValueChanged);
            this.cmbEngUnits_Unit.Click += new System.EventHandler(this.EngUnitsFlow_Click);
            // 
            // lblEngUnitsFlowSlash
            // 
            this.lblEngUnitsFlowSlash.AutoSize = true;
            this.lblEngUnitsFlowSlash.Location = new System.Drawing.Point(240, 6);
            this.lblEngUnitsFlowSlash.Name = "lblEngUnitsFlowSlash";
            this.lblEngUnitsFlowSlash.Size = new System.Drawing.Size(10, 13);
            this.lblEngUnitsFlowSlash.TabIndex = 2;
            this.lblEngUnitsFlowSlash.Text = "/";
            this.lblEngUnitsFlowSlash.Click += new System.EventHandler(this.EngUnitsFlow_Click);
            // 
            // cmbEngUnits_Rate
            // 
            this.cmbEngUnits_Rate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEngUnits_Rate.FormattingEnabled = true;
            this.cmbEngUnits_Rate.Items.AddRange(new object[] {
            "sec",
            "min",
            "hour"});
            this.cmbEngUnits_Rate.Location = new System.Drawing.Point(254, 3);
            this.cmbEngUnits_Rate.Name = "cmbEngUnits_Rate";
            this.cmbEngUnits_Rate.Size = new System.Drawing.Size(80, 21);
            this.cmbEngUnits_Rate.TabIndex = 3;
            this.cmbEngUnits_Rate.SelectedIndexChanged += new System.EventHandler(this.Gen_ValueChanged);
            this.cmbEngUnits_Rate.Click += new System.EventHandler(this.EngUnitsFlow_Click);
            // 
            // pnlEngUnits_Current_IM
            // 
            this.pnlEngUnits_Current_IM.Controls.Add(this.lblEngUnitsDropdown);
            this.pnlEngUnits_Current_IM.Controls.Add(this.cmbEngUnits_Current_IM);
            this.pnlEngUnits_Current_IM.Location = new System.Drawing.Point(0, 383);
            this.pnlEngUnits_Current_IM.Name = "pnlEngUnits_Current_IM";
            this.pnlEngUnits_Current_IM.Size = new System.Drawing.Size(420, 26);
            this.pnlEngUnits_Current_IM.TabIndex = 14;
            this.pnlEngUnits_Current_IM.Click += new System.EventHandler(this.EngUnitsDropdown_Click);
            // 
            // lblEngUnitsDropdown
            // 
            this.lblEngUnitsDropdown.AutoSize = true;
            this.lblEngUnitsDropdown.Location = new System.Drawing.Point(1, 6);
            this.lblEngUnitsDropdown.Name = "lblEngUnitsDropdown";
            this.lblEngUnitsDropdown.Size = new System.Drawing.Size(106, 13);
            this.lblEngUnitsDropdown.TabIndex = 0;
            this.lblEngUnitsDropdown.Text = "Engineering Units";
            this.lblEngUnitsDropdown.Click += new System.EventHandler(this.EngUnitsDropdown_Click);
            // 
            // cmbEngUnits_Current_IM
            // 
            this.cmbEngUnits_Current_IM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEngUnits_Current_IM.FormattingEnabled = true;
            this.cmbEngUnits_Current_IM.Items.AddRange(new object[] {
            "A",
            "kW",
            "kVA"});
            this.cmbEngUnits_Current_IM.Location = new System.Drawing.Point(154, 3);
            this.cmbEngUnits_Current_IM.Name = "cmbEngUnits_Current_IM";
            this.cmbEngUnits_Current_IM.Size = new System.Drawing.Size(80, 21);
            this.cmbEngUnits_Current_IM.TabIndex = 1;
            this.cmbEngUnits_Current_IM.SelectedIndexChanged += new System.EventHandler(this.cmbEngUnits_Current_IM_SelectedIndexChanged);
            this.cmbEngUnits_Current_IM.Click += new System.EventHandler(this.EngUnitsDropdown_Click);
            // 
            // pnlMainsV_IM
            // 
            this.pnlMainsV_IM.Controls.Add(this.label86);
            this.pnlMainsV_IM.Controls.Add(this.numMainsV_IM);
            this.pnlMainsV_IM.Location = new System.Drawing.Point(0, 409);
            this.pnlMainsV_IM.Name = "pnlMainsV_IM";
            this.pnlMainsV_IM.Size = new System.Drawing.Size(420, 26);
            this.pnlMainsV_IM.TabIndex = 15;
            this.pnlMainsV_IM.Click += new System.EventHandler(this.EngUnitsDropdown_Click);
            // 
            // label86
            // 
            this.label86.AutoSize = true;
            this.label86.Location = new System.Drawing.Point(1, 6);
            this.label86.Name = "label86";
            this.label86.Size = new System.Drawing.Size(106, 13);
            this.label86.TabIndex = 0;
            this.label86.Text = "Mains Voltage (V)";
            this.label86.Click += new System.EventHandler(this.EngUnitsDropdown_Click);
            // 
            // numMainsV_IM
            // 
            this.numMainsV_IM.Location = new System.Drawing.Point(154, 3);
            this.numMainsV_IM.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numMainsV_IM.Name = "numMainsV_IM";
            this.numMainsV_IM.Size = new System.Drawing.Size(80, 20);
            this.numMainsV_IM.TabIndex = 1;
            this.numMainsV_IM.Value = new decimal(new int[] {
            230,
            0,
            0,
            0});
            this.numMainsV_IM.ValueChanged += new System.EventHandler(this.Gen_ValueChanged);
            this.numMainsV_IM.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Gen_KeyEvent);
            // 
            // pnlDP_IMs
            // 
            this.pnlDP_IMs.Controls.Add(this.lblDP);
            this.pnlDP_IMs.Controls.Add(this.cmbDP_IM);
            this.pnlDP_IMs.Location = new System.Drawing.Point(0, 435);
            this.pnlDP_IMs.Name = "pnlDP_IMs";
            this.pnlDP_IMs.Size = new System.Drawing.Size(420, 26);
            this.pnlDP_IMs.TabIndex = 16;
            this.pnlDP_IMs.Click += new System.EventHandler(this.DecPlace_Click);
            // 
            // lblDP
            // 
            this.lblDP.AutoSize = true;
            this.lblDP.Location = new System.Drawing.Point(1, 6);
            this.lblDP.Name = "lblDP";
            this.lblDP.Size = new System.Drawing.Size(88, 13);
            this.lblDP.TabIndex = 0;
            this.lblDP.Text = "Decimal Places";
            this.lblDP.Click += new System.EventHandler(this.DecPlace_Click);
            // 
            // cmbDP_IM
            // 
            this.cmbDP_IM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDP_IM.FormattingEnabled = true;
            this.cmbDP_IM.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4"});
            this.cmbDP_IM.Location = new System.Drawing.Point(154, 3);
            this.cmbDP_IM.Name = "cmbDP_IM";
            this.cmbDP_IM.Size = new System.Drawing.Size(80, 21);
            this.cmbDP_IM.TabIndex = 1;
            this.cmbDP_IM.SelectedIndexChanged += new System.EventHandler(this.cmbDP_IM_SelectedIndexChanged);
            this.cmbDP_IM.Click += new System.EventHandler(this.DecPlace_Click);
            // 
            // pnlJumpRange_IM
            // 
            this.pnlJumpRange_IM.Controls.Add(this.lblJumpRange);
            this.pnlJumpRange_IM.Controls.Add(this.cmbJumpRange_IM);
            this.pnlJumpRange_IM.Location = new System.Drawing.Point(0, 461);
            this.pnlJumpRange_IM.Name = "pnlJumpRange_IM";
            this.pnlJumpRange_IM.Size = new System.Drawing.Size(420, 26);
            this.pnlJumpRange_IM.TabIndex = 17;
            this.pnlJumpRange_IM.Click += new System.EventHandler(this.JumpRange_Gen_Click);
            // 
            // lblJumpRange
            // 
            this.lblJumpRange.AutoSize = true;
            this.lblJumpRange.Location = new System.Drawing.Point(1, 6);
            this.lblJumpRange.Name = "lblJumpRange";
            this.lblJumpRange.Size = new System.Drawing.Size(76, 13);
            this.lblJumpRange.TabIndex = 0;
            this.lblJumpRange.Text = "Jumper Range";
            this.lblJumpRange.Click += new System.EventHandler(this.JumpRange_Gen_Click);
            // 
            // cmbJumpRange_IM
            // 
            this.cmbJumpRange_IM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbJumpRange_IM.FormattingEnabled = true;
            this.cmbJumpRange_IM.Items.AddRange(new object[] {
            "100 A",
            "150 A",
            "200 A"});
            this.cmbJumpRange_IM.Location = new System.Drawing.Point(154, 3);
            this.cmbJumpRange_IM.Name = "cmbJumpRange_IM";
            this.cmbJumpRange_IM.Size = new System.Drawing.Size(80, 21);
            this.cmbJumpRange_IM.TabIndex = 1;
            this.cmbJumpRange_IM.SelectedIndexChanged += new System.EventHandler(this.Gen_ValueChanged);
            this.cmbJumpRange_IM.Click += new System.EventHandler(this.JumpRange_Gen_Click);
            // 
            // pnlOffsetTrim_IM
            // 
            this.pnlOffsetTrim_IM.Controls.Add(this.lblOffsetTrim);
            this.pnlOffsetTrim_IM.Controls.Add(this.numOffsetTrim);
            this.pnlOffsetTrim_IM.Location = new System.Drawing.Point(0, 487);
            this.pnlOffsetTrim_IM.Name = "pnlOffsetTrim_IM";
            this.pnlOffsetTrim_IM.Size = new System.Drawing.Size(420, 26);
            this.pnlOffsetTrim_IM.TabIndex = 18;
            this.pnlOffsetTrim_IM.Click += new System.EventHandler(this.OffsetTrim_Gen_Click);
            // 
            // lblOffsetTrim
            // 
            this.lblOffsetTrim.AutoSize = true;
            this.lblOffsetTrim.Location = new System.Drawing.Point(1, 6);
            this.lblOffsetTrim.Name = "lblOffsetTrim";
            this.lblOffsetTrim.Size = new System.Drawing.Size(70, 13);
            this.lblOffsetTrim.TabIndex = 0;
            this.lblOffsetTrim.Text = "Offset Trim";
            this.lblOffsetTrim.Click += new System.EventHandler(this.OffsetTrim_Gen_Click);
            // 
            // numOffsetTrim
            // 
            this.numOffsetTrim.Location = new System.Drawing.Point(154, 3);
            this.numOffsetTrim.Maximum = new decimal(new int[] {
            32767,
            0,
            0,
            0});
            this.numOffsetTrim.Minimum = new decimal(new int[] {
            32768,
            0,
            0,
            -2147483648});
            this.numOffsetTrim.Name = "numOffsetTrim";
            this.numOffsetTrim.Size = new System.Drawing.Size(100, 20);
            this.numOffsetTrim.TabIndex = 1;
            this.numOffsetTrim.ValueChanged += new System.EventHandler(this.numOffsetTrim_ValueChanged);
            this.numOffsetTrim.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numOffsetTrim_KeyDown);
            // 
            // pnlFilterTime_IM
            // 
            this.pnlFilterTime_IM.Controls.Add(this.lblFilterTime);
            this.pnlFilterTime_IM.Controls.Add(this.numFilterTime);
            this.pnlFilterTime_IM.Controls.Add(this.lblFilterTimeSec);
            this.pnlFilterTime_IM.Location = new System.Drawing.Point(0, 513);
            this.pnlFilterTime_IM.Name = "pnlFilterTime_IM";
            this.pnlFilterTime_IM.Size = new System.Drawing.Size(420, 26);
            this.pnlFilterTime_IM.TabIndex = 19;
            this.pnlFilterTime_IM.Click += new System.EventHandler(this.FilterTime_Gen_Click);
            // 
            // lblFilterTime
            // 
            this.lblFilterTime.AutoSize = true;
            this.lblFilterTime.Location = new System.Drawing.Point(1, 6);
            this.lblFilterTime.Name = "lblFilterTime";
            this.lblFilterTime.Size = new System.Drawing.Size(70, 13);
            this.lblFilterTime.TabIndex = 0;
            this.lblFilterTime.Text = "Filter Time";
            this.lblFilterTime.Click += new System.EventHandler(this.FilterTime_Gen_Click);
            // 
            // numFilterTime
            // 
            this.numFilterTime.Location = new System.Drawing.Point(154, 3);
            this.numFilterTime.Maximum = new decimal(new int[] {
            77,
            0,
            0,
            0});
            this.numFilterTime.Name = "numFilterTime";
            this.numFilterTime.Size = new System.Drawing.Size(80, 20);
            this.numFilterTime.TabIndex = 1;
            this.numFilterTime.ValueChanged += new System.EventHandler(this.numFilterTime_ValueChanged);
            this.numFilterTime.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numFilterTime_KeyUp);
            // 
            // lblFilterTimeSec
            // 
            this.lblFilterTimeSec.AutoSize = true;
            this.lblFilterTimeSec.Location = new System.Drawing.Point(240, 6);
            this.lblFilterTimeSec.Name = "lblFilterTimeSec";
            this.lblFilterTimeSec.Size = new System.Drawing.Size(46, 13);
            this.lblFilterTimeSec.TabIndex = 2;
            this.lblFilterTimeSec.Text = "seconds";
            this.lblFilterTimeSec.Click += new System.EventHandler(this.FilterTime_Gen_Click);
            // 
            // pnlLin
            // 
            this.pnlLin.Controls.Add(this.lblLinDesc);
            this.pnlLin.Controls.Add(this.pnlLinEnabled);
            this.pnlLin.Controls.Add(this.pnlEditLin);
            this.pnlLin.Location = new System.Drawing.Point(0, 539);
            this.pnlLin.Name = "pnlLin";
            this.pnlLin.Size = new System.Drawing.Size(420, 26);
            this.pnlLin.TabIndex = 20;
            // 
            // lblLinDesc
            // 
            this.lblLinDesc.AutoSize = true;
            this.lblLinDesc.Location = new System.Drawing.Point(1, 6);
            this.lblLinDesc.Name = "lblLinDesc";
            this.lblLinDesc.Size = new System.Drawing.Size(118, 13);
            this.lblLinDesc.TabIndex = 0;
            this.lblLinDesc.Text = "Linearisation Table";
            this.lblLinDesc.Click += new System.EventHandler(this.lblLinDesc_Click);
            // 
            // pnlLinEnabled
            // 
            this.pnlLinEnabled.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlLinEnabled.Location = new System.Drawing.Point(154, 3);
            this.pnlLinEnabled.Name = "pnlLinEnabled";
            this.pnlLinEnabled.Size = new System.Drawing.Size(40, 20);
            this.pnlLinEnabled.TabIndex = 1;
            this.pnlLinEnabled.Tag = "0";
            this.pnlLinEnabled.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlLinEnabled_MouseDown);
            // 
            // pnlEditLin
            // 
            this.pnlEditLin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlEditLin.Location = new System.Drawing.Point(200, 2);
            this.pnlEditLin.Name = "pnlEditLin";
            this.pnlEditLin.Size = new System.Drawing.Size(46, 22);
            this.pnlEditLin.TabIndex = 2;
            this.pnlEditLin.Click += new System.EventHandler(this.pnlEditLin_Click);
            // 
            // pnlClamping
            // 
            this.pnlClamping.Controls.Add(this.chkLimitOut);
            this.pnlClamping.Controls.Add(this.lblLimitOut);
            this.pnlClamping.Controls.Add(this.lnkShowHideClamping);
            this.pnlClamping.Controls.Add(this.pbShowHideClamping);
            this.pnlClamping.Controls.Add(this.lblLimitOut_Min);
            this.pnlClamping.Controls.Add(this.numLimitOut_Min);
            this.pnlClamping.Controls.Add(this.lblClampMin_Unit);
            this.pnlClamping.Controls.Add(this.lblLimitOut_Max);
            this.pnlClamping.Controls.Add(this.numLimitOut_Max);
            this.pnlClamping.Controls.Add(this.lblClampMax_Unit);
            this.pnlClamping.Location = new System.Drawing.Point(0, 565);
            this.pnlClamping.Name = "pnlClamping";
            this.pnlClamping.Size = new System.Drawing.Size(420, 70);
            this.pnlClamping.TabIndex = 21;
            this.pnlClamping.Click += new System.EventHandler(this.GenClamping_Click);
            // 
            // chkLimitOut
            // 
            this.chkLimitOut.Location = new System.Drawing.Point(4, 6);
            this.chkLimitOut.Name = "chkLimitOut";
            this.chkLimitOut.Size = new System.Drawing.Size(15, 14);
            this.chkLimitOut.TabIndex = 0;
            this.chkLimitOut.CheckedChanged += new System.EventHandler(this.Gen_ValueChanged);
            // 
            // lblLimitOut
            // 
            this.lblLimitOut.AutoSize = true;
            this.lblLimitOut.Location = new System.Drawing.Point(22, 6);
            this.lblLimitOut.Name = "lblLimitOut";
            this.lblLimitOut.Size = new System.Drawing.Size(76, 13);
            this.lblLimitOut.TabIndex = 1;
            this.lblLimitOut.Text = "Limit Output";
            this.lblLimitOut.Click += new System.EventHandler(this.lblLimitOut_Click);
            // 
            // lnkShowHideClamping
            // 
            this.lnkShowHideClamping.AutoSize = true;
            this.lnkShowHideClamping.Location = new System.Drawing.Point(300, 6);
            this.lnkShowHideClamping.Name = "lnkShowHideClamping";
            this.lnkShowHideClamping.Size = new System.Drawing.Size(70, 13);
            this.lnkShowHideClamping.TabIndex = 2;
            this.lnkShowHideClamping.Text = "Show / Hide";
            this.lnkShowHideClamping.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkShowHideClamping_LinkClicked);
            // 
            // pbShowHideClamping
            // 
            this.pbShowHideClamping.Location = new System.Drawing.Point(370, 5);
            this.pbShowHideClamping.Name = "pbShowHideClamping";
            this.pbShowHideClamping.Size = new System.Drawing.Size(16, 16);
            this.pbShowHideClamping.TabIndex = 3;
            this.pbShowHideClamping.TabStop = false;
            this.pbShowHideClamping.Click += new System.EventHandler(this.pbShowHideClamping_Click);
            // 
            // lblLimitOut_Min
            // 
            this.lblLimitOut_Min.AutoSize = true;
            this.lblLimitOut_Min.Location = new System.Drawing.Point(22, 30);
            this.lblLimitOut_Min.Name = "lblLimitOut_Min";
            this.lblLimitOut_Min.Size = new System.Drawing.Size(46, 13);
            this.lblLimitOut_Min.TabIndex = 4;
            this.lblLimitOut_Min.Text = "Minimum";
            this.lblLimitOut_Min.Click += new System.EventHandler(this.GenClamping_Click);
            // 
            // numLimitOut_Min
            // 
            this.numLimitOut_Min.Location = new System.Drawing.Point(154, 27);
            this.numLimitOut_Min.Maximum = new decimal(new int[] {
            32767,
            0,
            0,
            0});
            this.numLimitOut_Min.Minimum = new decimal(new int[] {
            32768,
            0,
            0,
            -2147483648});
            this.numLimitOut_Min.Name = "numLimitOut_Min";
            this.numLimitOut_Min.Size = new System.Drawing.Size(100, 20);
            this.numLimitOut_Min.TabIndex = 5;
            this.numLimitOut_Min.ValueChanged += new System.EventHandler(this.Gen_ValueChanged);
            this.numLimitOut_Min.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Gen_KeyEvent);
            // 
            // lblClampMin_Unit
            // 
            this.lblClampMin_Unit.AutoSize = true;
            this.lblClampMin_Unit.Location = new System.Drawing.Point(260, 30);
            this.lblClampMin_Unit.Name = "lblClampMin_Unit";
            this.lblClampMin_Unit.Size = new System.Drawing.Size(0, 13);
            this.lblClampMin_Unit.TabIndex = 6;
            // 
            // lblLimitOut_Max
            // 
            this.lblLimitOut_Max.AutoSize = true;
            this.lblLimitOut_Max.Location = new System.Drawing.Point(22, 51);
            this.lblLimitOut_Max.Name = "lblLimitOut_Max";
            this.lblLimitOut_Max.Size = new System.Drawing.Size(46, 13);
            this.lblLimitOut_Max.TabIndex = 7;
            this.lblLimitOut_Max.Text = "Maximum";
            this.lblLimitOut_Max.Click += new System.EventHandler(this.GenClamping_Click);
            // 
            // numLimitOut_Max
            // 
            this.numLimitOut_Max.Location = new System.Drawing.Point(154, 48);
            this.numLimitOut_Max.Maximum = new decimal(new int[] {
            32767,
            0,
            0,
            0});
            this.numLimitOut_Max.Minimum = new decimal(new int[] {
            32768,
            0,
            0,
            -2147483648});
            this.numLimitOut_Max.Name = "numLimitOut_Max";
            this.numLimitOut_Max.Size = new System.Drawing.Size(100, 20);
            this.numLimitOut_Max.TabIndex = 8;
            this.numLimitOut_Max.ValueChanged += new System.EventHandler(this.Gen_ValueChanged);
            this.numLimitOut_Max.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Gen_KeyEvent);
            // 
            // lblClampMax_Unit
            // 
            this.lblClampMax_Unit.AutoSize = true;
            this.lblClampMax_Unit.Location = new System.Drawing.Point(260, 51);
            this.lblClampMax_Unit.Name = "lblClampMax_Unit";
            this.lblClampMax_Unit.Size = new System.Drawing.Size(0, 13);
            this.lblClampMax_Unit.TabIndex = 9;
            // 
            // pnlEnableZero
            // 
            this.pnlEnableZero.Controls.Add(this.lblEnableZero);
            this.pnlEnableZero.Controls.Add(this.pnlEnableZeroSwitch);
            this.pnlEnableZero.Location = new System.Drawing.Point(0, 635);
            this.pnlEnableZero.Name = "pnlEnableZero";
            this.pnlEnableZero.Size = new System.Drawing.Size(420, 26);
            this.pnlEnableZero.TabIndex = 22;
            this.pnlEnableZero.Click += new System.EventHandler(this.EnableZero_Click);
            // 
            // lblEnableZero
            // 
            this.lblEnableZero.AutoSize = true;
            this.lblEnableZero.Location = new System.Drawing.Point(1, 6);
            this.lblEnableZero.Name = "lblEnableZero";
            this.lblEnableZero.Size = new System.Drawing.Size(112, 13);
            this.lblEnableZero.TabIndex = 0;
            this.lblEnableZero.Text = "Enable Zero (Tare)";
            this.lblEnableZero.Click += new System.EventHandler(this.EnableZero_Click);
            // 
            // pnlEnableZeroSwitch
            // 
            this.pnlEnableZeroSwitch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlEnableZeroSwitch.Location = new System.Drawing.Point(154, 3);
            this.pnlEnableZeroSwitch.Name = "pnlEnableZeroSwitch";
            this.pnlEnableZeroSwitch.Size = new System.Drawing.Size(40, 20);
            this.pnlEnableZeroSwitch.TabIndex = 1;
            this.pnlEnableZeroSwitch.Click += new System.EventHandler(this.pnlEnableTareSwitch_Click);
            // 
            // pnlSaveZero
            // 
            this.pnlSaveZero.Controls.Add(this.panel4);
            this.pnlSaveZero.Controls.Add(this.cmbSaveZero);
            this.pnlSaveZero.Location = new System.Drawing.Point(0, 661);
            this.pnlSaveZero.Name = "pnlSaveZero";
            this.pnlSaveZero.Size = new System.Drawing.Size(420, 26);
            this.pnlSaveZero.TabIndex = 23;
            this.pnlSaveZero.Click += new System.EventHandler(this.EnableZero_Click);
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.Gray;
            this.panel4.Location = new System.Drawing.Point(8, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(1, 13);
            this.panel4.TabIndex = 0;
            // 
            // cmbSaveZero
            // 
            this.cmbSaveZero.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSaveZero.FormattingEnabled = true;
            this.cmbSaveZero.Items.AddRange(new object[] {
            "Zero is cleared on reset",
            "Zero is kept after reset"});
            this.cmbSaveZero.Location = new System.Drawing.Point(154, 3);
            this.cmbSaveZero.Name = "cmbSaveZero";
            this.cmbSaveZero.Size = new System.Drawing.Size(192, 21);
            this.cmbSaveZero.TabIndex = 1;
            this.cmbSaveZero.SelectedIndexChanged += new System.EventHandler(this.cmbSaveZero_SelectedIndexChanged);
            // 
            // pnlScalingOffsetControls
            // 
            this.pnlScalingOffsetControls.BackColor = System.Drawing.Color.Transparent;
            this.pnlScalingOffsetControls.Controls.Add(this.pnlScalingOffset);
            this.pnlScalingOffsetControls.Location = new System.Drawing.Point(20, 717);
            this.pnlScalingOffsetControls.Name = "pnlScalingOffsetControls";
            this.pnlScalingOffsetControls.Size = new System.Drawing.Size(420, 100);
            this.pnlScalingOffsetControls.TabIndex = 3;
            // 
            // pnlScalingOffset
            // 
            this.pnlScalingOffset.Controls.Add(this.pbScalingTitle);
            this.pnlScalingOffset.Controls.Add(this.pnlScalingUnderBar);
            this.pnlScalingOffset.Controls.Add(this.lblScalingModeDesc);
            this.pnlScalingOffset.Controls.Add(this.cmbScalingOffsetMode);
            this.pnlScalingOffset.Controls.Add(this.pnlEditScaling);
            this.pnlScalingOffset.Controls.Add(this.label71);
            this.pnlScalingOffset.Controls.Add(this.lblScaling_IM);
            this.pnlScalingOffset.Controls.Add(this.label72);
            this.pnlScalingOffset.Controls.Add(this.lblOffset_IM);
            this.pnlScalingOffset.Location = new System.Drawing.Point(0, 0);
            this.pnlScalingOffset.Name = "pnlScalingOffset";
            this.pnlScalingOffset.Size = new System.Drawing.Size(420, 100);
            this.pnlScalingOffset.TabIndex = 0;
            this.pnlScalingOffset.Click += new System.EventHandler(this.ScalingOffset_Gen_Click);
            // 
            // pbScalingTitle
            // 
            this.pbScalingTitle.Location = new System.Drawing.Point(4, 4);
            this.pbScalingTitle.Name = "pbScalingTitle";
            this.pbScalingTitle.Size = new System.Drawing.Size(120, 16);
            this.pbScalingTitle.TabIndex = 0;
            this.pbScalingTitle.TabStop = false;
            this.pbScalingTitle.Click += new System.EventHandler(this.pnlScalingHelp_Click);
            // 
            // pnlScalingUnderBar
            // 
            this.pnlScalingUnderBar.BackColor = System.Drawing.Color.Gray;
            this.pnlScalingUnderBar.Location = new System.Drawing.Point(4, 22);
            this.pnlScalingUnderBar.Name = "pnlScalingUnderBar";
            this.pnlScalingUnderBar.Size = new System.Drawing.Size(412, 1);
            this.pnlScalingUnderBar.TabIndex = 1;
            // 
            // lblScalingModeDesc
            // 
            this.lblScalingModeDesc.AutoSize = true;
            this.lblScalingModeDesc.Location = new System.Drawing.Point(1, 35);
            this.lblScalingModeDesc.Name = "lblScalingModeDesc";
            this.lblScalingModeDesc.Size = new System.Drawing.Size(76, 13);
            this.lblScalingModeDesc.TabIndex = 2;
            this.lblScalingModeDesc.Text = "Scaling Mode";
            this.lblScalingModeDesc.Click += new System.EventHandler(this.ScalingOffset_Gen_Click);
            // 
            // cmbScalingOffsetMode
            // 
            this.cmbScalingOffsetMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbScalingOffsetMode.FormattingEnabled = true;
            this.cmbScalingOffsetMode.Location = new System.Drawing.Point(154, 32);
            this.cmbScalingOffsetMode.Name = "cmbScalingOffsetMode";
            this.cmbScalingOffsetMode.Size = new System.Drawing.Size(192, 21);
            this.cmbScalingOffsetMode.TabIndex = 3;
            this.cmbScalingOffsetMode.SelectedIndexChanged += new System.EventHandler(this.cmbScalingOffsetMode_SelectedIndexChanged);
            this.cmbScalingOffsetMode.Click += new System.EventHandler(this.ScalingOffset_Gen_Click);
            // 
            // pnlEditScaling
            // 
            this.pnlEditScaling.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlEditScaling.Location = new System.Drawing.Point(352, 31);
            this.pnlEditScaling.Name = "pnlEditScaling";
            this.pnlEditScaling.Size = new System.Drawing.Size(46, 22);
            this.pnlEditScaling.TabIndex = 4;
            this.pnlEditScaling.Click += new System.EventHandler(this.pnlEditScaling_Click);
            // 
            // label71
            // 
            this.label71.AutoSize = true;
            this.label71.Location = new System.Drawing.Point(1, 62);
            this.label71.Name = "label71";
            this.label71.Size = new System.Drawing.Size(40, 13);
            this.label71.TabIndex = 5;
            this.label71.Text = "Scalar";
            this.label71.Click += new System.EventHandler(this.ScalingOffset_Gen_Click);
            // 
            // lblScaling_IM
            // 
            this.lblScaling_IM.AutoSize = true;
            this.lblScaling_IM.Location = new System.Drawing.Point(154, 62);
            this.lblScaling_IM.Name = "lblScaling_IM";
            this.lblScaling_IM.Size = new System.Drawing.Size(10, 13);
            this.lblScaling_IM.TabIndex = 6;
            this.lblScaling_IM.Text = "1";
            this.lblScaling_IM.Click += new System.EventHandler(this.ScalingOffset_Gen_Click);
            // 
            // label72
            // 
            this.label72.AutoSize = true;
            this.label72.Location = new System.Drawing.Point(1, 80);
            this.label72.Name = "label72";
            this.label72.Size = new System.Drawing.Size(40, 13);
            this.label72.TabIndex = 7;
            this.label72.Text = "Offset";
            this.label72.Click += new System.EventHandler(this.ScalingOffset_Gen_Click);
            // 
            // lblOffset_IM
            // 
            this.lblOffset_IM.AutoSize = true;
            this.lblOffset_IM.Location = new System.Drawing.Point(154, 80);
            this.lblOffset_IM.Name = "lblOffset_IM";
            this.lblOffset_IM.Size = new System.Drawing.Size(10, 13);
            this.lblOffset_IM.TabIndex = 8;
            this.lblOffset_IM.Text = "0";
            this.lblOffset_IM.Click += new System.EventHandler(this.ScalingOffset_Gen_Click);
            // 
            // pnlDisplayControls
            // 
            this.pnlDisplayControls.BackColor = System.Drawing.Color.Transparent;
            this.pnlDisplayControls.Controls.Add(this.pnlDisplayTitle);
            this.pnlDisplayControls.Controls.Add(this.pnlDP);
            this.pnlDisplayControls.Controls.Add(this.pnlAutoRanging);
            this.pnlDisplayControls.Controls.Add(this.pnlBrightness);
            this.pnlDisplayControls.Location = new System.Drawing.Point(20, 827);
            this.pnlDisplayControls.Name = "pnlDisplayControls";
            this.pnlDisplayControls.Size = new System.Drawing.Size(420, 137);
            this.pnlDisplayControls.TabIndex = 4;
            this.pnlDisplayControls.Click += new System.EventHandler(this.Display_Gen_Click);
            // 
            // pnlDisplayTitle
            // 
            this.pnlDisplayTitle.Controls.Add(this.pbDisplayTitle);
            this.pnlDisplayTitle.Controls.Add(this.pnlDisplayUnderBar);
            this.pnlDisplayTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlDisplayTitle.Name = "pnlDisplayTitle";
            this.pnlDisplayTitle.Size = new System.Drawing.Size(420, 23);
            this.pnlDisplayTitle.TabIndex = 0;
            this.pnlDisplayTitle.Click += new System.EventHandler(this.pnlDisplayHelp_Click);
            // 
            // pbDisplayTitle
            // 
            this.pbDisplayTitle.Location = new System.Drawing.Point(4, 4);
            this.pbDisplayTitle.Name = "pbDisplayTitle";
            this.pbDisplayTitle.Size = new System.Drawing.Size(120, 16);
            this.pbDisplayTitle.TabIndex = 0;
            this.pbDisplayTitle.TabStop = false;
            this.pbDisplayTitle.Click += new System.EventHandler(this.pnlDisplayHelp_Click);
            // 
            // pnlDisplayUnderBar
            // 
            this.pnlDisplayUnderBar.BackColor = System.Drawing.Color.Gray;
            this.pnlDisplayUnderBar.Location = new System.Drawing.Point(4, 22);
            this.pnlDisplayUnderBar.Name = "pnlDisplayUnderBar";
            this.pnlDisplayUnderBar.Size = new System.Drawing.Size(412, 1);
            this.pnlDisplayUnderBar.TabIndex = 1;
            // 
            // pnlDP
            // 
            this.pnlDP.Controls.Add(this.lblDPdesc_GF40);
            this.pnlDP.Controls.Add(this.pbDPdown);
            this.pnlDP.Controls.Add(this.pbDP);
            this.pnlDP.Controls.Add(this.pbDPup);
            this.pnlDP.Location = new System.Drawing.Point(0, 23);
            this.pnlDP.Name = "pnlDP";
            this.pnlDP.Size = new System.Drawing.Size(420, 40);
            this.pnlDP.TabIndex = 1;
            this.pnlDP.Click += new System.EventHandler(this.DP_Gen_Click);
            // 
            // lblDPdesc_GF40
            // 
            this.lblDPdesc_GF40.AutoSize = true;
            this.lblDPdesc_GF40.Location = new System.Drawing.Point(1, 13);
            this.lblDPdesc_GF40.Name = "lblDPdesc_GF40";
            this.lblDPdesc_GF40.Size = new System.Drawing.Size(82, 13);
            this.lblDPdesc_GF40.TabIndex = 0;
            this.lblDPdesc_GF40.Text = "Decimal Point";
            this.lblDPdesc_GF40.Click += new System.EventHandler(this.DP_Gen_Click);
            // 
            // pbDPdown
            // 
            this.pbDPdown.Location = new System.Drawing.Point(154, 8);
            this.pbDPdown.Name = "pbDPdown";
            this.pbDPdown.Size = new System.Drawing.Size(16, 24);
            this.pbDPdown.TabIndex = 1;
            this.pbDPdown.TabStop = false;
            this.pbDPdown.Click += new System.EventHandler(this.pbDPdown_Click);
            // 
            // pbDP
            // 
            this.pbDP.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbDP.Location = new System.Drawing.Point(172, 2);
            this.pbDP.Name = "pbDP";
            this.pbDP.Size = new System.Drawing.Size(80, 36);
            this.pbDP.TabIndex = 2;
            this.pbDP.TabStop = false;
            this.pbDP.Click += new System.EventHandler(this.DP_Gen_Click);
            // 
            // pbDPup
            // 
            this.pbDPup.Location = new System.Drawing.Point(254, 8);
            this.pbDPup.Name = "pbDPup";
            this.pbDPup.Size = new System.Drawing.Size(16, 24);
            this.pbDPup.TabIndex = 3;
            this.pbDPup.TabStop = false;
            this.pbDPup.Click += new System.EventHandler(this.pbDPup_Click);
            // 
            // pnlAutoRanging
            // 
            this.pnlAutoRanging.Controls.Add(this.lblAutoRangingDesc);
            this.pnlAutoRanging.Controls.Add(this.pnlAutoRangingEnabled);
            this.pnlAutoRanging.Location = new System.Drawing.Point(0, 63);
            this.pnlAutoRanging.Name = "pnlAutoRanging";
            this.pnlAutoRanging.Size = new System.Drawing.Size(420, 26);
            this.pnlAutoRanging.TabIndex = 2;
            // 
            // lblAutoRangingDesc
            // 
            this.lblAutoRangingDesc.AutoSize = true;
            this.lblAutoRangingDesc.Location = new System.Drawing.Point(1, 6);
            this.lblAutoRangingDesc.Name = "lblAutoRangingDesc";
            this.lblAutoRangingDesc.Size = new System.Drawing.Size(76, 13);
            this.lblAutoRangingDesc.TabIndex = 0;
            this.lblAutoRangingDesc.Text = "Auto-ranging";
            this.lblAutoRangingDesc.Click += new System.EventHandler(this.lblAutoRangingDesc_Click);
            // 
            // pnlAutoRangingEnabled
            // 
            this.pnlAutoRangingEnabled.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlAutoRangingEnabled.Location = new System.Drawing.Point(154, 3);
            this.pnlAutoRangingEnabled.Name = "pnlAutoRangingEnabled";
            this.pnlAutoRangingEnabled.Size = new System.Drawing.Size(40, 20);
            this.pnlAutoRangingEnabled.TabIndex = 1;
            this.pnlAutoRangingEnabled.Tag = "0";
            this.pnlAutoRangingEnabled.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlAutoRangingEnabled_MouseDown);
            // 
            // pnlBrightness
            // 
            this.pnlBrightness.Controls.Add(this.lblBrightnessTitle);
            this.pnlBrightness.Controls.Add(this.tbarBrightness);
            this.pnlBrightness.Location = new System.Drawing.Point(0, 89);
            this.pnlBrightness.Name = "pnlBrightness";
            this.pnlBrightness.Size = new System.Drawing.Size(420, 48);
            this.pnlBrightness.TabIndex = 3;
            this.pnlBrightness.Click += new System.EventHandler(this.Brightness_Gen_Click);
            // 
            // lblBrightnessTitle
            // 
            this.lblBrightnessTitle.AutoSize = true;
            this.lblBrightnessTitle.Location = new System.Drawing.Point(1, 6);
            this.lblBrightnessTitle.Name = "lblBrightnessTitle";
            this.lblBrightnessTitle.Size = new System.Drawing.Size(64, 13);
            this.lblBrightnessTitle.TabIndex = 0;
            this.lblBrightnessTitle.Text = "Brightness";
            this.lblBrightnessTitle.Click += new System.EventHandler(this.Brightness_Gen_Click);
            // 
            // tbarBrightness
            // 
            this.tbarBrightness.Location = new System.Drawing.Point(154, 0);
            this.tbarBrightness.Maximum = 15;
            this.tbarBrightness.Name = "tbarBrightness";
            this.tbarBrightness.Size = new System.Drawing.Size(192, 45);
            this.tbarBrightness.TabIndex = 1;
            this.tbarBrightness.Scroll += new System.EventHandler(this.tbarBrightness_Scroll);
            this.tbarBrightness.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Brightness_Gen_Click);
            // 
            // pnlRetransmissionControls
            // 
            this.pnlRetransmissionControls.BackColor = System.Drawing.Color.Transparent;
            this.pnlRetransmissionControls.Controls.Add(this.pnlOutput_Title);
            this.pnlRetransmissionControls.Controls.Add(this.pnlOutputVal);
            this.pnlRetransmissionControls.Controls.Add(this.pnlOutput_Mode);
            this.pnlRetransmissionControls.Controls.Add(this.pnlOutputFailState);
            this.pnlRetransmissionControls.Controls.Add(this.pnlOutput_Zero);
            this.pnlRetransmissionControls.Controls.Add(this.pnlOutput_Span);
            this.pnlRetransmissionControls.Location = new System.Drawing.Point(20, 974);
            this.pnlRetransmissionControls.Name = "pnlRetransmissionControls";
            this.pnlRetransmissionControls.Size = new System.Drawing.Size(420, 164);
            this.pnlRetransmissionControls.TabIndex = 5;
            // 
            // pnlOutput_Title
            // 
            this.pnlOutput_Title.Controls.Add(this.pictureBox4);
            this.pnlOutput_Title.Controls.Add(this.label6);
            this.pnlOutput_Title.Controls.Add(this.label7);
            this.pnlOutput_Title.Controls.Add(this.pnlOutputUnderBar);
            this.pnlOutput_Title.Location = new System.Drawing.Point(0, 0);
            this.pnlOutput_Title.Name = "pnlOutput_Title";
            this.pnlOutput_Title.Size = new System.Drawing.Size(420, 23);
            this.pnlOutput_Title.TabIndex = 0;
            this.pnlOutput_Title.Click += new System.EventHandler(this.pnlOutputHelp_Click);
            // 
            // pictureBox4
            // 
            this.pictureBox4.Location = new System.Drawing.Point(4, 4);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(16, 16);
            this.pictureBox4.TabIndex = 0;
            this.pictureBox4.TabStop = false;
            this.pictureBox4.Click += new System.EventHandler(this.pnlOutputHelp_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(24, 4);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(130, 13);
            this.label6.TabIndex = 1;
            this.label6.Text = "Output Retransmission";
            this.label6.Click += new System.EventHandler(this.pnlOutputHelp_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.DimGray;
            this.label7.Location = new System.Drawing.Point(254, 5);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(100, 13);
            this.label7.TabIndex = 2;
            this.label7.Text = "Input  =  Output";
            this.label7.Click += new System.EventHandler(this.pnlOutputHelp_Click);
            // 
            // pnlOutputUnderBar
            // 
            this.pnlOutputUnderBar.BackColor = System.Drawing.Color.Gray;
            this.pnlOutputUnderBar.Location = new System.Drawing.Point(4, 22);
            this.pnlOutputUnderBar.Name = "pnlOutputUnderBar";
            this.pnlOutputUnderBar.Size = new System.Drawing.Size(412, 1);
            this.pnlOutputUnderBar.TabIndex = 3;
            // 
            // pnlOutputVal
            // 
            this.pnlOutputVal.Controls.Add(this.label5);
            this.pnlOutputVal.Controls.Add(this.lblAOVal);
            this.pnlOutputVal.Controls.Add(this.lblAOValUnit);
            this.pnlOutputVal.Location = new System.Drawing.Point(0, 23);
            this.pnlOutputVal.Name = "pnlOutputVal";
            this.pnlOutputVal.Size = new System.Drawing.Size(420, 37);
            this.pnlOutputVal.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(1, 14);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(76, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Output Value";
            // 
            // lblAOVal
            // 
            this.lblAOVal.AutoSize = true;
            this.lblAOVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAOVal.ForeColor = System.Drawing.Color.Black;
            this.lblAOVal.Location = new System.Drawing.Point(150, 6);
            this.lblAOVal.Name = "lblAOVal";
            this.lblAOVal.Size = new System.Drawing.Size(0, 24);
            this.lblAOVal.TabIndex = 1;
            this.lblAOVal.Visible = false;
            this.lblAOVal.TextChanged += new System.EventHandler(this.lblAOVal_TextChanged);
            // 
            // lblAOValUnit
            // 
            this.lblAOValUnit.AutoSize = true;
            this.lblAOValUnit.Location = new System.Drawing.Point(157, 8);
            this.lblAOValUnit.Name = "lblAOValUnit";
            this.lblAOValUnit.Size = new System.Drawing.Size(16, 13);
            this.lblAOValUnit.TabIndex = 2;
            this.lblAOValUnit.Text = "mA";
            this.lblAOValUnit.Visible = false;
            // 
            // pnlOutput_Mode
            // 
            this.pnlOutput_Mode.Controls.Add(this.label2);
            this.pnlOutput_Mode.Controls.Add(this.cmbOutputMode);
            this.pnlOutput_Mode.Location = new System.Drawing.Point(0, 60);
            this.pnlOutput_Mode.Name = "pnlOutput_Mode";
            this.pnlOutput_Mode.Size = new System.Drawing.Size(420, 26);
            this.pnlOutput_Mode.TabIndex = 2;
            this.pnlOutput_Mode.Click += new System.EventHandler(this.Output_Gen_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(1, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Output Mode";
            this.label2.Click += new System.EventHandler(this.Output_Gen_Click);
            // 
            // cmbOutputMode
            // 
            this.cmbOutputMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOutputMode.FormattingEnabled = true;
            this.cmbOutputMode.Location = new System.Drawing.Point(154, 3);
            this.cmbOutputMode.Name = "cmbOutputMode";
            this.cmbOutputMode.Size = new System.Drawing.Size(192, 21);
            this.cmbOutputMode.TabIndex = 1;
            this.cmbOutputMode.SelectedIndexChanged += new System.EventHandler(this.cmbOutputMode_SelectedIndexChanged);
            this.cmbOutputMode.Click += new System.EventHandler(this.Output_Gen_Click);
            // 
            // pnlOutputFailState
            // 
            this.pnlOutputFailState.Controls.Add(this.lblOutputFailState);
            this.pnlOutputFailState.Controls.Add(this.cmbOutputFailState);
            this.pnlOutputFailState.Location = new System.Drawing.Point(0, 86);
            this.pnlOutputFailState.Name = "pnlOutputFailState";
            this.pnlOutputFailState.Size = new System.Drawing.Size(420, 26);
            this.pnlOutputFailState.TabIndex = 3;
            this.pnlOutputFailState.Click += new System.EventHandler(this.FailState_Click);
            // 
            // lblOutputFailState
            // 
            this.lblOutputFailState.AutoSize = true;
            this.lblOutputFailState.Location = new System.Drawing.Point(1, 6);
            this.lblOutputFailState.Name = "lblOutputFailState";
            this.lblOutputFailState.Size = new System.Drawing.Size(106, 13);
            this.lblOutputFailState.TabIndex = 0;
            this.lblOutputFailState.Text = "Sensor Fail State";
            // 
            // cmbOutputFailState
            // 
            this.cmbOutputFailState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOutputFailState.FormattingEnabled = true;
            this.cmbOutputFailState.Location = new System.Drawing.Point(154, 3);
            this.cmbOutputFailState.Name = "cmbOutputFailState";
            this.cmbOutputFailState.Size = new System.Drawing.Size(192, 21);
            this.cmbOutputFailState.TabIndex = 1;
            this.cmbOutputFailState.SelectedIndexChanged += new System.EventHandler(this.cmbOutputFailState_SelectedIndexChanged);
            // 
            // pnlOutput_Zero
            // 
            this.pnlOutput_Zero.Controls.Add(this.numInZero_Output);
            this.pnlOutput_Zero.Controls.Add(this.lblOutput_Equals_4mA);
            this.pnlOutput_Zero.Controls.Add(this.numOutZero_Output);
            this.pnlOutput_Zero.Controls.Add(this.lblOutput_Zero);
            this.pnlOutput_Zero.Location = new System.Drawing.Point(0, 112);
            this.pnlOutput_Zero.Name = "pnlOutput_Zero";
            this.pnlOutput_Zero.Size = new System.Drawing.Size(420, 26);
            this.pnlOutput_Zero.TabIndex = 4;
            this.pnlOutput_Zero.Click += new System.EventHandler(this.Output_Gen_Click);
            // 
            // numInZero_Output
            // 
            this.numInZero_Output.Location = new System.Drawing.Point(4, 3);
            this.numInZero_Output.Maximum = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
            this.numInZero_Output.Minimum = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
            this.numInZero_Output.Name = "numInZero_Output";
            this.numInZero_Output.Size = new System.Drawing.Size(100, 20);
            this.numInZero_Output.TabIndex = 0;
            this.numInZero_Output.ValueChanged += new System.EventHandler(this.numInZero_AO_ValueChanged);
            this.numInZero_Output.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numInZero_AO_KeyUp);
            // 
            // lblOutput_Equals_4mA
            // 
            this.lblOutput_Equals_4mA.AutoSize = true;
            this.lblOutput_Equals_4mA.Location = new System.Drawing.Point(110, 6);
            this.lblOutput_Equals_4mA.Name = "lblOutput_Equals_4mA";
            this.lblOutput_Equals_4mA.Size = new System.Drawing.Size(10, 13);
            this.lblOutput_Equals_4mA.TabIndex = 1;
            this.lblOutput_Equals_4mA.Text = "=";
            this.lblOutput_Equals_4mA.Click += new System.EventHandler(this.Output_Gen_Click);
            // 
            // numOutZero_Output
            // 
            this.numOutZero_Output.DecimalPlaces = 3;
            this.numOutZero_Output.Location = new System.Drawing.Point(154, 3);
            this.numOutZero_Output.Maximum = new decimal(new int[] {
            21,
            0,
            0,
            0});
            this.numOutZero_Output.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
            this.numOutZero_Output.Name = "numOutZero_Output";
            this.numOutZero_Output.Size = new System.Drawing.Size(100, 20);
            this.numOutZero_Output.TabIndex = 2;
            this.numOutZero_Output.ValueChanged += new System.EventHandler(this.numOutZero_AO_ValueChanged);
            this.numOutZero_Output.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numOutZero_AO_KeyUp);
            // 
            // lblOutput_Zero
            // 
            this.lblOutput_Zero.AutoSize = true;
            this.lblOutput_Zero.Location = new System.Drawing.Point(260, 6);
            this.lblOutput_Zero.Name = "lblOutput_Zero";
            this.lblOutput_Zero.Size = new System.Drawing.Size(58, 13);
            this.lblOutput_Zero.TabIndex = 3;
            this.lblOutput_Zero.Text = "mA Output";
            this.lblOutput_Zero.Click += new System.EventHandler(this.Output_Gen_Click);
            // 
            // pnlOutput_Span
            // 
            this.pnlOutput_Span.Controls.Add(this.numInFull_Output);
            this.pnlOutput_Span.Controls.Add(this.lblOutput_Equals_20mA);
            this.pnlOutput_Span.Controls.Add(this.numOutFull_Output);
            this.pnlOutput_Span.Controls.Add(this.lblOutput_Span);
            this.pnlOutput_Span.Location = new System.Drawing.Point(0, 138);
            this.pnlOutput_Span.Name = "pnlOutput_Span";
            this.pnlOutput_Span.Size = new System.Drawing.Size(420, 26);
            this.pnlOutput_Span.TabIndex = 5;
            this.pnlOutput_Span.Click += new System.EventHandler(this.Output_Gen_Click);
            // 
            // numInFull_Output
            // 
            this.numInFull_Output.Location = new System.Drawing.Point(4, 3);
            this.numInFull_Output.Maximum = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
            this.numInFull_Output.Minimum = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
            this.numInFull_Output.Name = "numInFull_Output";
            this.numInFull_Output.Size = new System.Drawing.Size(100, 20);
            this.numInFull_Output.TabIndex = 0;
            this.numInFull_Output.ValueChanged += new System.EventHandler(this.numInFull_AO_ValueChanged);
            this.numInFull_Output.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numInFull_AO_KeyUp);
            // 
            // lblOutput_Equals_20mA
            // 
            this.lblOutput_Equals_20mA.AutoSize = true;
            this.lblOutput_Equals_20mA.Location = new System.Drawing.Point(110, 6);
            this.lblOutput_Equals_20mA.Name = "lblOutput_Equals_20mA";
            this.lblOutput_Equals_20mA.Size = new System.Drawing.Size(10, 13);
            this.lblOutput_Equals_20mA.TabIndex = 1;
            this.lblOutput_Equals_20mA.Text = "=";
            this.lblOutput_Equals_20mA.Click += new System.EventHandler(this.Output_Gen_Click);
            // 
            // numOutFull_Output
            // 
            this.numOutFull_Output.DecimalPlaces = 3;
            this.numOutFull_Output.Location = new System.Drawing.Point(154, 3);
            this.numOutFull_Output.Maximum = new decimal(new int[] {
            21,
            0,
            0,
            0});
            this.numOutFull_Output.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
            this.numOutFull_Output.Name = "numOutFull_Output";
            this.numOutFull_Output.Size = new System.Drawing.Size(100, 20);
            this.numOutFull_Output.TabIndex = 2;
            this.numOutFull_Output.ValueChanged += new System.EventHandler(this.numOutFull_AO_ValueChanged);
            this.numOutFull_Output.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numOutFull_AO_KeyUp);
            // 
            // lblOutput_Span
            // 
            this.lblOutput_Span.AutoSize = true;
            this.lblOutput_Span.Location = new System.Drawing.Point(260, 6);
            this.lblOutput_Span.Name = "lblOutput_Span";
            this.lblOutput_Span.Size = new System.Drawing.Size(58, 13);
            this.lblOutput_Span.TabIndex = 3;
            this.lblOutput_Span.Text = "mA Output";
            this.lblOutput_Span.Click += new System.EventHandler(this.Output_Gen_Click);
            // 
            // pnlAdvanced_IM
            // 
            this.pnlAdvanced_IM.BackColor = System.Drawing.Color.Transparent;
            this.pnlAdvanced_IM.Controls.Add(this.pbShowAdv);
            this.pnlAdvanced_IM.Controls.Add(this.linkShowAdv);
            this.pnlAdvanced_IM.Controls.Add(this.panel1);
            this.pnlAdvanced_IM.Controls.Add(this.pnlAdvancedControls);
            this.pnlAdvanced_IM.Location = new System.Drawing.Point(20, 1148);
            this.pnlAdvanced_IM.Name = "pnlAdvanced_IM";
            this.pnlAdvanced_IM.Size = new System.Drawing.Size(420, 60);
            this.pnlAdvanced_IM.TabIndex = 6;
            // 
            // pbShowAdv
            // 
            this.pbShowAdv.Location = new System.Drawing.Point(4, 4);
            this.pbShowAdv.Name = "pbShowAdv";
            this.pbShowAdv.Size = new System.Drawing.Size(16, 16);
            this.pbShowAdv.TabIndex = 0;
            this.pbShowAdv.TabStop = false;
            // 
            // linkShowAdv
            // 
            this.linkShowAdv.AutoSize = true;
            this.linkShowAdv.Location = new System.Drawing.Point(22, 5);
            this.linkShowAdv.Name = "linkShowAdv";
            this.linkShowAdv.Size = new System.Drawing.Size(52, 13);
            this.linkShowAdv.TabIndex = 1;
            this.linkShowAdv.Text = "Advanced";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Gray;
            this.panel1.Location = new System.Drawing.Point(4, 22);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(412, 1);
            this.panel1.TabIndex = 2;
            // 
            // pnlAdvancedControls
            // 
            this.pnlAdvancedControls.Controls.Add(this.lblSensorError);
            this.pnlAdvancedControls.Controls.Add(this.numSensorError);
            this.pnlAdvancedControls.Location = new System.Drawing.Point(0, 28);
            this.pnlAdvancedControls.Name = "pnlAdvancedControls";
            this.pnlAdvancedControls.Size = new System.Drawing.Size(420, 26);
            this.pnlAdvancedControls.TabIndex = 3;
            // 
            // lblSensorError
            // 
            this.lblSensorError.AutoSize = true;
            this.lblSensorError.Location = new System.Drawing.Point(1, 6);
            this.lblSensorError.Name = "lblSensorError";
            this.lblSensorError.Size = new System.Drawing.Size(112, 13);
            this.lblSensorError.TabIndex = 0;
            this.lblSensorError.Text = "Sensor Error Value";
            this.lblSensorError.Click += new System.EventHandler(this.SensorFail_Click);
            // 
            // numSensorError
            // 
            this.numSensorError.Location = new System.Drawing.Point(154, 3);
            this.numSensorError.Maximum = new decimal(new int[] {
            32767,
            0,
            0,
            0});
            this.numSensorError.Minimum = new decimal(new int[] {
            32768,
            0,
            0,
            -2147483648});
            this.numSensorError.Name = "numSensorError";
            this.numSensorError.Size = new System.Drawing.Size(100, 20);
            this.numSensorError.TabIndex = 1;
            this.numSensorError.ValueChanged += new System.EventHandler(this.numSensorError_ValueChanged);
            // 
            // pnlScalingOffset_Content
            // 
            this.pnlScalingOffset_Content.Location = new System.Drawing.Point(20, 1218);
            this.pnlScalingOffset_Content.Name = "pnlScalingOffset_Content";
            this.pnlScalingOffset_Content.Size = new System.Drawing.Size(420, 200);
            this.pnlScalingOffset_Content.TabIndex = 7;
            this.pnlScalingOffset_Content.Visible = false;
            // 
            // pnlOutputGraph
            // 
            this.pnlOutputGraph.Controls.Add(this.pnlLiveTraceControlsContainer);
            this.pnlOutputGraph.Controls.Add(this.pnlGraphContainer);
            this.pnlOutputGraph.Location = new System.Drawing.Point(460, 20);
            this.pnlOutputGraph.Name = "pnlOutputGraph";
            this.pnlOutputGraph.Size = new System.Drawing.Size(400, 220);
            this.pnlOutputGraph.TabIndex = 8;
            // 
            // pnlLiveTraceControlsContainer
            // 
            this.pnlLiveTraceControlsContainer.Controls.Add(this.pnlLiveTraceTitle);
            this.pnlLiveTraceControlsContainer.Controls.Add(this.panel2);
            this.pnlLiveTraceControlsContainer.Controls.Add(this.pnlInputGraphButton);
            this.pnlLiveTraceControlsContainer.Controls.Add(this.pnlOutputGraphButton);
            this.pnlLiveTraceControlsContainer.Controls.Add(this.lblNoOutputLoop);
            this.pnlLiveTraceControlsContainer.Location = new System.Drawing.Point(0, 0);
            this.pnlLiveTraceControlsContainer.Name = "pnlLiveTraceControlsContainer";
            this.pnlLiveTraceControlsContainer.Size = new System.Drawing.Size(100, 220);
            this.pnlLiveTraceControlsContainer.TabIndex = 0;
            // 
            // pnlLiveTraceTitle
            // 
            this.pnlLiveTraceTitle.Location = new System.Drawing.Point(10, 10);
            this.pnlLiveTraceTitle.Name = "pnlLiveTraceTitle";
            this.pnlLiveTraceTitle.Size = new System.Drawing.Size(80, 16);
            this.pnlLiveTraceTitle.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Gray;
            this.panel2.Location = new System.Drawing.Point(10, 30);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(80, 1);
            this.panel2.TabIndex = 1;
            // 
            // pnlInputGraphButton
            // 
            this.pnlInputGraphButton.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlInputGraphButton.Location = new System.Drawing.Point(10, 40);
            this.pnlInputGraphButton.Name = "pnlInputGraphButton";
            this.pnlInputGraphButton.Size = new System.Drawing.Size(80, 24);
            this.pnlInputGraphButton.TabIndex = 2;
            this.pnlInputGraphButton.Tag = "0";
            this.pnlInputGraphButton.Click += new System.EventHandler(this.pnlInputGraphButton_Click);
            // 
            // pnlOutputGraphButton
            // 
            this.pnlOutputGraphButton.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlOutputGraphButton.Location = new System.Drawing.Point(10, 70);
            this.pnlOutputGraphButton.Name = "pnlOutputGraphButton";
            this.pnlOutputGraphButton.Size = new System.Drawing.Size(80, 24);
            this.pnlOutputGraphButton.TabIndex = 3;
            this.pnlOutputGraphButton.Tag = "0";
            this.pnlOutputGraphButton.Click += new System.EventHandler(this.pnlOutputGraphButton_Click);
            // 
            // lblNoOutputLoop
            // 
            this.lblNoOutputLoop.AutoSize = true;
            this.lblNoOutputLoop.Location = new System.Drawing.Point(10, 104);
            this.lblNoOutputLoop.MaximumSize = new System.Drawing.Size(80, 0);
            this.lblNoOutputLoop.Name = "lblNoOutputLoop";
            this.lblNoOutputLoop.Size = new System.Drawing.Size(124, 13);
            this.lblNoOutputLoop.TabIndex = 4;
            this.lblNoOutputLoop.Text = "No output loop power";
            this.lblNoOutputLoop.Visible = false;
            // 
            // pnlGraphContainer
            // 
            this.pnlGraphContainer.Location = new System.Drawing.Point(100, 0);
            this.pnlGraphContainer.Name = "pnlGraphContainer";
            this.pnlGraphContainer.Size = new System.Drawing.Size(300, 220);
            this.pnlGraphContainer.TabIndex = 1;
            this.pnlGraphContainer.Visible = false;
            // 
            // lblGraphUnavailable
            // 
            this.lblGraphUnavailable.AutoSize = true;
            this.lblGraphUnavailable.Location = new System.Drawing.Point(460, 20);
            this.lblGraphUnavailable.Name = "lblGraphUnavailable";
            this.lblGraphUnavailable.Size = new System.Drawing.Size(310, 13);
            this.lblGraphUnavailable.TabIndex = 9;
            this.lblGraphUnavailable.Text = "The live trace is not available in simulation mode.";
            this.lblGraphUnavailable.Visible = false;
            // 
            // InputsUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlTitleMain);
            this.Controls.Add(this.pbChanNum);
            this.Controls.Add(this.pnlInputControls);
            this.Controls.Add(this.pnlScalingOffsetControls);
            this.Controls.Add(this.pnlDisplayControls);
            this.Controls.Add(this.pnlRetransmissionControls);
            this.Controls.Add(this.pnlAdvanced_IM);
            this.Controls.Add(this.pnlScalingOffset_Content);
            this.Controls.Add(this.pnlOutputGraph);
            this.Controls.Add(this.lblGraphUnavailable);
            this.Name = "InputsUC";
            this.Size = new System.Drawing.Size(880, 1448);
            this.Load += new System.EventHandler(this.InputOutputUC_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbChanNum)).EndInit();
            this.pnlInputControls.ResumeLayout(false);
            this.pnlPurchaseRef_Ixtavia.ResumeLayout(false);
            this.pnlPurchaseRef_Ixtavia.PerformLayout();
            this.pnlInputTitle.ResumeLayout(false);
            this.pnlCurrentValue.ResumeLayout(false);
            this.pnlCurrentValue.PerformLayout();
            this.pnlSensorError.ResumeLayout(false);
            this.pnlSensorError.PerformLayout();
            this.pnlChanName_IM.ResumeLayout(false);
            this.pnlChanName_IM.PerformLayout();
            this.pnlResetVal_IM.ResumeLayout(false);
            this.pnlResetVal_IM.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numResetValIMs)).EndInit();
            this.pnlInputMode.ResumeLayout(false);
            this.pnlInputMode.PerformLayout();
            this.pnlInputMode_ReadOnly.ResumeLayout(false);
            this.pnlInputMode_ReadOnly.PerformLayout();
            this.pnlInputType.ResumeLayout(false);
            this.pnlInputType.PerformLayout();
            this.pnlSensorType.ResumeLayout(false);
            this.pnlSensorType.PerformLayout();
            this.pnlFlowRateInput.ResumeLayout(false);
            this.pnlFlowRateInput.PerformLayout();
            this.pnlTempScale.ResumeLayout(false);
            this.pnlTempScale.PerformLayout();
            this.pnlEngUnits_IM.ResumeLayout(false);
            this.pnlEngUnits_IM.PerformLayout();
            this.pnlEngUnits_FlowRate.ResumeLayout(false);
            this.pnlEngUnits_FlowRate.PerformLayout();
            this.pnlEngUnits_Current_IM.ResumeLayout(false);
            this.pnlEngUnits_Current_IM.PerformLayout();
            this.pnlMainsV_IM.ResumeLayout(false);
            this.pnlMainsV_IM.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMainsV_IM)).EndInit();
            this.pnlDP_IMs.ResumeLayout(false);
            this.pnlDP_IMs.PerformLayout();
            this.pnlJumpRange_IM.ResumeLayout(false);
            this.pnlJumpRange_IM.PerformLayout();
            this.pnlOffsetTrim_IM.ResumeLayout(false);
            this.pnlOffsetTrim_IM.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numOffsetTrim)).EndInit();
            this.pnlFilterTime_IM.ResumeLayout(false);
            this.pnlFilterTime_IM.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numFilterTime)).EndInit();
            this.pnlLin.ResumeLayout(false);
            this.pnlLin.PerformLayout();
            this.pnlClamping.ResumeLayout(false);
            this.pnlClamping.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbShowHideClamping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLimitOut_Min)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLimitOut_Max)).EndInit();
            this.pnlEnableZero.ResumeLayout(false);
            this.pnlEnableZero.PerformLayout();
            this.pnlSaveZero.ResumeLayout(false);
            this.pnlScalingOffsetControls.ResumeLayout(false);
            this.pnlScalingOffset.ResumeLayout(false);
            this.pnlScalingOffset.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbScalingTitle)).EndInit();
            this.pnlDisplayControls.ResumeLayout(false);
            this.pnlDisplayTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbDisplayTitle)).EndInit();
            this.pnlDP.ResumeLayout(false);
            this.pnlDP.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDPdown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDPup)).EndInit();
            this.pnlAutoRanging.ResumeLayout(false);
            this.pnlAutoRanging.PerformLayout();
            this.pnlBrightness.ResumeLayout(false);
            this.pnlBrightness.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbarBrightness)).EndInit();
            this.pnlRetransmissionControls.ResumeLayout(false);
            this.pnlOutput_Title.ResumeLayout(false);
            this.pnlOutput_Title.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.pnlOutputVal.ResumeLayout(false);
            this.pnlOutputVal.PerformLayout();
            this.pnlOutput_Mode.ResumeLayout(false);
            this.pnlOutput_Mode.PerformLayout();
            this.pnlOutputFailState.ResumeLayout(false);
            this.pnlOutputFailState.PerformLayout();
            this.pnlOutput_Zero.ResumeLayout(false);
            this.pnlOutput_Zero.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numInZero_Output)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOutZero_Output)).EndInit();
            this.pnlOutput_Span.ResumeLayout(false);
            this.pnlOutput_Span.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numInFull_Output)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOutFull_Output)).EndInit();
            this.pnlAdvanced_IM.ResumeLayout(false);
            this.pnlAdvanced_IM.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbShowAdv)).EndInit();
            this.pnlAdvancedControls.ResumeLayout(false);
            this.pnlAdvancedControls.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSensorError)).EndInit();
            this.pnlOutputGraph.ResumeLayout(false);
            this.pnlLiveTraceControlsContainer.ResumeLayout(false);
            this.pnlLiveTraceControlsContainer.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
