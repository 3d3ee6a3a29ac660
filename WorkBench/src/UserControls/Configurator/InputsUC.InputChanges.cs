/*
 * Reacts to edits on the inputs page of the channel configurator: sensor type and range,
 * temperature scale, filter and trim values, scaling/offset mode, linearisation, decimal point and
 * the channel analog output. Most handlers share one pattern: return if isLoading is set, set it
 * while changing other controls so their own handlers return early, write the UI into the
 * channel's entry in Statix.deviceAlt, then clear isLoading and call ValueChanged. Changing the
 * type or range resets the range list, scaling mode, decimal point, default output ranges and, on
 * LV_EF_PD devices, the limit boxes. The scaling and linearisation editors load from and save to
 * the same deviceAlt channel entry.
 */
#region Using directives

using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Define;
using WorkBench.DataClasses;
using Define.Utilities;

using Define.ProductInfo;
using WorkBench.UI.Configurator;

#endregion

namespace WorkBench.UserControls.Configurator
{
    public partial class InputsUC : BaseChannelClassUC
    {
        #region Handle input changes

        /// <summary>
        /// Sets the range and starting values of the numLimitOut_Min/Max boxes from the sensor type
        /// and range now selected in the UI. The raw limits below are divided by 10^dp for display,
        /// so if dp were 3, V_0to1 would give -2.100 and 11.000.
        /// </summary>
        void SetupLimitMinMaxFromSensorTypeAndRange()
        {
            // display range
            int dispZero = 0;
            // Types and ranges that match no case leave both limits at 0, for example a V range
            // other than the four listed, an Atten range other than 1dp/2dp, or any sensor type
            // not in the switch.
            int dispFull = 0;

            SensorType    sensorType  = SensorType.NULL;
            SensorRange   sensorRange = SensorRange.NULL;

            GetSensorTypeAndRangeFromCurrentUI (ref sensorType, ref sensorRange);            
            
            switch(sensorType)
            {
                case SensorType.TC:
                        dispZero = -32000;
                        dispFull =  32000;
                        break;

                case SensorType.RTD:
                        dispZero = -32000;
                        dispFull =  32000;
                        break;

                case SensorType.mA:
                        dispZero = 0;
                        dispFull = 21000;
                        break;

                case SensorType.V:
                    switch (sensorRange)
                    {
                        case SensorRange.mV_0to200:
                                dispZero  = -21000;
                                dispFull  =  21000;
                                break;

                        case SensorRange.V_0to1:
                                dispZero  = -2100;
                                dispFull  =  11000;
                                break;

                        case SensorRange.V_0to10:
                                dispZero  = 0;
                                dispFull  = 11000;
                                break;

                        case SensorRange.V_0to18:
                                dispZero  =     0;
                                dispFull  = 18300;
                                break;
                    }
                    break;

                case SensorType.PULSE:          
                        dispZero = 0;
                        dispFull = 30000;
                        break;            
                
                case SensorType.POT:
                        dispZero = 0;
                        dispFull = 30000;
                        break;

                // The three Current_010_* ranges share the lower full scale; every other Current
                // range takes 21000.
                case SensorType.Current:

                      if(sensorRange == SensorRange.Current_010_100
                         || sensorRange == SensorRange.Current_010_150
                         || sensorRange == SensorRange.Current_010_200)
                      {
                            dispZero = 0;
                            dispFull = 11000;
                      }
                      else
                      {
                            dispZero = 0;
                            dispFull = 21000;
                      }
                      break;

                case SensorType.Atten:

                      if(sensorRange == SensorRange.Atten_1dp)
                      {
                          dispZero  =  -1100;
                          dispFull  =  11000;                            
                      }
                      else if(sensorRange == SensorRange.Atten_2dp)
                      {
                          dispZero  =  -11000;
                          dispFull  =   11000;                          
                      }    
                      break;
            }

            // -1 means no default decimal point was found, and then the limit boxes are left
            // untouched.
            int dp = -1;
            
            // whats the ad hoc display dec pt
            IMDataClass.GetDefaultDPFromSensorTypeAndRange(Statix.device, sensorType, sensorRange, ref dp);

            if (dp != -1)
            {
                // have decimal pt so set up the control
                Define.Utilities.Helper.SetupNumControlForDP(this.numLimitOut_Min, dp, dispZero, dispFull);
                // The control limits are set before Value is assigned, so the new value lies
                // inside the new Minimum/Maximum.
                Define.Utilities.Helper.SetupNumControlForDP(this.numLimitOut_Max, dp, dispZero, dispFull);

                // Converts raw counts to display units, e.g. dp 1 gives a divisor of 10, so -32000
                // becomes -3200.0.
                decimal dpMul = (decimal)Math.Pow(10, dp);
                
                decimal val1 = (decimal)dispZero / dpMul;
                decimal val2 = (decimal)dispFull / dpMul;

                this.numLimitOut_Min.Value = val1;
                this.numLimitOut_Max.Value = val2;
            }
        }
                
        /// <summary>
        /// Runs after any input setting change; refreshUI asks for the module UI to be rebuilt for
        /// the current mode.
        /// </summary>
        private void InputChanged(bool refreshUI)
        {
            //
            // zero func only valid for Sentry / Merlin V2+
            //
            if (Statix.device.isSentryOrMerlinV2Plus)
            {                
                // The Tag is preset to "1" before SwitchClickedGen is called;
                // pnlEnableTareSwitch_Click calls the same method and then reads this Tag as "0"
                // or "1".
                pnlEnableZeroSwitch.Tag = "1";
                this.SwitchClickedGen(pnlEnableZeroSwitch);

                // Index 0 of the save-zero combo is also the value chosen when the zero switch is
                // turned off.
                cmbSaveZero.SelectedIndex = 0;
            }


            if (refreshUI)
                SetupModuleUIforMode();
        }

        /// <summary>
        /// Handles a change of the first-level input mode. The whole sequence runs with isLoading
        /// set, so the programmatic SelectedIndex changes below return early in their own handlers
        /// instead of running this logic again.
        /// </summary>
        private void cmbInputMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isLoading)
                return;

            isLoading = true;

            SensorType lastInputMode     = SensorType.NULL;

            try
            {
                // Any exception from the mode map is swallowed; lastInputMode then keeps whatever
                // value it held when the exception was thrown, NULL if the first read failed.
                lastInputMode = mapInputMode1.selectedItem;

                if (lastInputMode == SensorType.TEMP_CATEGORY)
                {
                    // The temperature category has no ranges of its own, so it is treated as RTD
                    // and the second-level map is moved to RTD to match.
                    lastInputMode = SensorType.RTD;
                    mapInputMode2.Select(SensorType.RTD);
                    
                }
                else if (lastInputMode == SensorType.Current)
                {
                    // Switching to Current resets the jump range and current engineering units to
                    // their first entries.
                    this.cmbJumpRange_IM.SelectedIndex = 0;     // clear
                    this.cmbEngUnits_Current_IM.SelectedIndex = 0;
                }                
            }
            catch (Exception )
            {
            }


            // fill 2nd mode combo
            SetupInputRangeCmbFromType(lastInputMode);

            // set 2nd combo
            if (this.cmbInputRange.Items.Count > 0)
                this.cmbInputRange.SelectedIndex = 0;   // select first item

            // reset IL flow rate checkbox
            chkFlowRateInput.Checked = false;

            // The UI is saved before the sensor type is read back from deviceAlt below, so the
            // test sees the newly chosen type.
            string errMsg = "";
            SaveUItoDataClass(ref errMsg);

            // Creates the channel's entry in deviceAlt if it is missing, so the index is valid for
            // the writes that follow.
            int ind = Statix.deviceAlt.GetIndexOfChannel_AddIfItDoesntExist(selChannel, Statix.device);
            if (Statix.deviceAlt.listIMdata[ind].sensorType == SensorType.POT)
            {
                // POT inputs default to two-point scaling and all other types to factory scaling.
                // Setting cmbScalingOffsetMode here fires its handler, which updates the edit
                // button but returns before writing to deviceAlt because isLoading is set.
                Statix.deviceAlt.listIMdata[ind].scaleOffsetType = ScaleOffsetType.TWOPOINT_INIT;
                this.cmbScalingOffsetMode.SelectedIndex          = this.twoPointInd;
            }
            else
            {
                Statix.deviceAlt.listIMdata[ind].scaleOffsetType = ScaleOffsetType.FACTORY;
                this.cmbScalingOffsetMode.SelectedIndex          = this.factoryScaleInd;
            }
            
            // Marks the scaling settings as changed so they are treated as edited along with the
            // new type.
            Statix.deviceAlt.listIMdata[ind].scaleOffsetConfigAltered = true;
            InputChanged(true);

            // new DP (only for NON-Transmitters i.e. IL, IL2 and IL)
            if (!Statix.device.isTransmitter)
                GetNewDPAndAssignToDPControl();

            // assign default out values based on input and outputmode and display
            SetDefaultOutputRanges();

            // new inLowLimit and inHighLimit 
            if(Statix.device.deviceType == DeviceType.LV_EF_PD)
            {
                // Only LV_EF_PD devices get new input limit ranges from the sensor type and range.
                SetupLimitMinMaxFromSensorTypeAndRange();
            }

            this.SectionClick("top");           

            // isLoading is cleared before ValueChanged so later user edits are handled normally.
            isLoading = false;
            ValueChanged();
        }

        

        /// <summary>
        /// Handles a change of the second-level input type. It follows the same order as
        /// cmbInputMode_SelectedIndexChanged but does not reset the scaling/offset mode.
        /// </summary>
        private void cmbInputType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isLoading)
                return;
            
            isLoading = true;

            // The type is read from the second map, whereas the mode and range handlers read
            // mapInputMode1.
            SensorType sensorType = mapInputMode2.selectedItem;

            // fill 2nd mode combo
            SetupInputRangeCmbFromType(sensorType);

            // set 2nd combo
            if (this.cmbInputRange.Items.Count > 0)
                this.cmbInputRange.SelectedIndex = 0;   // select first item

            string errMsg = "";
            SaveUItoDataClass(ref errMsg);

            InputChanged(true);

            // new DP (only for NON-Transmitters i.e. IL, IL2 and IL)
            if (! Statix.device.isTransmitter)
                GetNewDPAndAssignToDPControl();

            // assign default out values based on input and outputmode and display
            SetDefaultOutputRanges();

            // new inLowLimit and inHighLimit 
            if (Statix.device.deviceType == DeviceType.LV_EF_PD)
            {
                SetupLimitMinMaxFromSensorTypeAndRange();
            }

            this.SectionClick("top");           
            isLoading = false;
            ValueChanged();
        }

        /// <summary>
        /// Handles a change of input range: applies Zen flow-rate defaults, saves the UI, resets
        /// the scaling mode by sensor type, then refreshes the decimal point, output defaults and
        /// limits.
        /// </summary>
        private void cmbInputRange_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isLoading)
                return;

            isLoading = true;

            SensorType  type  = mapInputMode1.selectedItem;
            SensorRange range = mapInputRangeType.selectedItem;

            // Zen only  (Flow rate)
            if (Statix.device.isZen)
            {
                // default to force ULint 
                if (type  == SensorType.PULSE && range == SensorRange.FlowRate)
                {
                    // A PULSE input on the FlowRate range starts with the first unit and rate
                    // entries.
                    this.cmbEngUnits_Unit.SelectedIndex = 0;
                    this.cmbEngUnits_Rate.SelectedIndex = 0;
                }
                
                // Not set when Range changed - even for old module that have flow Range
                this.chkFlowRateInput.Checked = false;
            }

            string errMsg = "";
            SaveUItoDataClass(ref errMsg);

            int ind = Statix.deviceAlt.GetIndexOfChannel_AddIfItDoesntExist(selChannel, Statix.device);
            if (Statix.deviceAlt.listIMdata[ind].sensorType == SensorType.POT)
            {
                Statix.deviceAlt.listIMdata[ind].scaleOffsetType = ScaleOffsetType.TWOPOINT_INIT;
                this.cmbScalingOffsetMode.SelectedIndex          = this.twoPointInd;
            }
            else
            {
                Statix.deviceAlt.listIMdata[ind].scaleOffsetType = ScaleOffsetType.FACTORY;
                this.cmbScalingOffsetMode.SelectedIndex          = this.factoryScaleInd;
            }
             
            Statix.deviceAlt.listIMdata[ind].scaleOffsetConfigAltered = true;  
            InputChanged(true);

            // new DP (only for NON-Transmitters i.e. IL, IL2 and IL)
            if (!Statix.device.isTransmitter)
                GetNewDPAndAssignToDPControl();

            // assign default out values based on input and outputmode and display
            SetDefaultOutputRanges();

            // new inLowLimit and inHighLimit 
            if (Statix.device.deviceType == DeviceType.LV_EF_PD)
            {
                SetupLimitMinMaxFromSensorTypeAndRange();
            }

            // Moves the help section to the one for the new sensor type.
            this.InputRange_Click(this, EventArgs.Empty);
            isLoading = false;
            ValueChanged();
        }

        /// <summary>
        /// Chooses the help section from the sensor type now in the UI: TC, RTD and NTC each have
        /// their own section and every other type falls back to "top".
        /// </summary>
        private void InputRange_Click(object sender, EventArgs e)
        {
            SensorType sensor = SensorType.NULL;
            SensorRange range = SensorRange.NULL;

            GetSensorTypeAndRangeFromCurrentUI(ref sensor, ref range);

            string section = "";

            if (sensor == SensorType.TC)
                section = "sensor-type-tc";

            else if (sensor == SensorType.RTD)
                section = "sensor-type-rtd";

            else if (sensor == SensorType.NTC)
                section = "sensor-type-ntc";

            else
                section = "top";

            this.SectionClick(section);
        }

        /// <summary>
        /// Handles the °C/°F switch and converts the three temperature boxes in place to the new
        /// scale.
        /// </summary>
        private void cmbTemp_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isLoading)
                return;

            // isLoading is set before the duplicate check, so that early exit must clear it again.
            isLoading = true;

            // prevent multiple calls to this method when form is loaded
            if (cmbTemp_LastSelectedInd == cmbTemp.SelectedIndex)
            {
                isLoading = false;
                return;
            }

            // Remembering the index makes a repeat event for the same selection a no-op, so values
            // are not converted twice.
            cmbTemp_LastSelectedInd = cmbTemp.SelectedIndex;
            
            InputChanged(true);

            // which scale
            bool degF = cmbTemp.SelectedIndex == this.cmbTemp_degFIndex;

            // convert values if required
            ConvertNumBoxTempScale(degF, ref numOffsetTrim, false);    // note: temp only
            // The offset trim is a difference, so it converts without the 32-degree shift; the
            // zero and full values are absolute temperatures and use the shifted conversion.
            ConvertNumBoxTempScale(degF, ref numInZero_Output, true);          
            ConvertNumBoxTempScale(degF, ref numInFull_Output, true);
            
            isLoading = false;            
            ValueChanged();            
        }

        /// <summary>
        /// Converts one numeric box between °C and °F and clamps the result to the box's limits.
        /// useConversionOffset chooses the absolute conversion; false chooses the _NoOffset variant
        /// for temperature differences.
        /// </summary>
        void ConvertNumBoxTempScale(bool toDegF, ref NumericUpDown num, bool useConversionOffset)
        {
            decimal newVal = num.Value;

            if (useConversionOffset)
                newVal = toDegF ? MyConvert.CelciusToFahrenheit(newVal) : MyConvert.FahrenheitToCelcius(newVal);

            else
                newVal = toDegF ? MyConvert.CelciusToFahrenheit_NoOffset(newVal) : MyConvert.FahrenheitToCelcius_NoOffset(newVal);


            // users may have altered numUpDn limits so test values to be within numCtlBxe limits
            if (newVal < num.Minimum)
                newVal = num.Minimum;

            // Clamping is needed because NumericUpDown.Value throws when set outside
            // Minimum..Maximum; for example, a converted 212 in a box whose Maximum is 200 is
            // stored as 200.
            if (newVal > num.Maximum)
                newVal = num.Maximum;

            num.Value = newVal;
        }

        /// <summary>
        /// The trim, filter and sensor-error handlers all send their change through
        /// ChangeInputAndRefresh, which keeps to the isLoading guard.
        /// </summary>
        private void numOffsetTrim_ValueChanged(object sender, EventArgs e)
        {
            ChangeInputAndRefresh();
        }

        private void numOffsetTrim_KeyDown(object sender, KeyEventArgs e)
        {
            ChangeInputAndRefresh();
        }

        private void numFilterTime_ValueChanged(object sender, EventArgs e)
        {
            // Only a value of exactly 1 takes the singular label.
            this.lblFilterTimeSec.Text = numFilterTime.Value == 1 ? "second" : "seconds";
            ChangeInputAndRefresh();            
        }

        private void numFilterTime_KeyUp(object sender, KeyEventArgs e)
        {
            ChangeInputAndRefresh();            
        }

        private void numSensorError_ValueChanged(object sender, EventArgs e)
        {
            ChangeInputAndRefresh();            
        }

        /// <summary>
        /// Shared handler body: ignored while loading; otherwise it refreshes the input UI under
        /// isLoading and then reports the change once.
        /// </summary>
        private void ChangeInputAndRefresh()
        {
            if (isLoading)
                return;

            isLoading = true;
            InputChanged(true);
            isLoading = false;
            ValueChanged();
        }

        #endregion

        #region Handle output range changes

        /// <summary>
        /// Clicking the label toggles its checkbox and reports the change directly.
        /// </summary>
        private void lblLimitOut_Click(object sender, EventArgs e)
        {
            this.chkLimitOut.Checked = !this.chkLimitOut.Checked;
            ValueChanged();
        }
        #endregion

       
        #region IL specific

        /// <summary>
        /// Changing the current engineering units rebuilds the module UI and raises the general
        /// change event; programmatic changes made during loading are ignored.
        /// </summary>
        private void cmbEngUnits_Current_IM_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isLoading)
                return;

            SetupModuleUIforMode();

            GenEvent();

            ValueChanged();
        }

        private void chkFlowRateInput_CheckedChanged(object sender, EventArgs e)
        {
            if (isLoading)
                return;

            // Toggling flow-rate input resets unit and rate to their first entries before the UI
            // is rebuilt for the new mode.
            this.cmbEngUnits_Unit.SelectedIndex = 0;
            this.cmbEngUnits_Rate.SelectedIndex = 0;

            SetupModuleUIforMode();

            GenEvent();

            ValueChanged();
        }          
 
        #endregion

        #region IL2 specific

        /// <summary>
        /// Brightness changes only raise the change events; nothing is stored here.
        /// </summary>
        private void tbarBrightness_Scroll(object sender, EventArgs e)
        {
            if (isLoading)
                return;

            GenEvent();

            ValueChanged();
        }     

        #endregion

        #region Merlin/Sentry II specific
        
        /// <summary>
        /// After SwitchClickedGen handles the clicked panel, a zero switch whose Tag reads "0" also
        /// forces the save-zero option back to index 0.
        /// </summary>
        private void pnlEnableTareSwitch_Click(object sender, EventArgs e)
        {
            this.SwitchClickedGen((Panel)sender);

            // if zero switched OFF reset the save option
            if (pnlEnableZeroSwitch.Tag.ToString() == "0")
            {
                cmbSaveZero.SelectedIndex = 0;
            }

            SetupModuleUIforMode();

            this.SectionClick("zero");
        }

        /// <summary>
        /// The save-zero choice raises the change events and keeps the zero help section shown.
        /// </summary>
        private void cmbSaveZero_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isLoading)
                return;

            GenEvent();

            ValueChanged();

            this.SectionClick("zero"); 
        }     
        
        #endregion
        /// <summary>
        /// Visibility and the edit-button image are updated before the isLoading check, so they
        /// follow programmatic changes too; only user changes are written to deviceAlt.
        /// </summary>
        private void cmbScalingOffsetMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The edit button is hidden only for factory scaling.
            this.pnlEditScaling.Visible = (this.cmbScalingOffsetMode.SelectedIndex == this.factoryScaleInd) ? false : true;

            this.pnlEditScaling.BackgroundImage = Image.FromFile(Statix.filePath_Gen + "btn23_Edit.png");
            Define.Utilities.Helper.InvalidateAndRefreshControl(this.pnlEditScaling);

            if (isLoading)
                return;

            isLoading = true;

            int               ind    = Statix.deviceAlt.GetIndexOfChannel_AddIfItDoesntExist(selChannel, Statix.device);
            ScaleOffsetType   sType  = ScaleOffsetType.NULL;

            // An index matching none of the three stored indices leaves sType as NULL, and NULL is
            // what gets stored.
            if      (cmbScalingOffsetMode.SelectedIndex == this.factoryScaleInd)  sType = ScaleOffsetType.FACTORY;
            else if (cmbScalingOffsetMode.SelectedIndex == this.customScaleInd)   sType = ScaleOffsetType.CUSTOM_INIT;
            else if (cmbScalingOffsetMode.SelectedIndex == this.twoPointInd)      sType = ScaleOffsetType.TWOPOINT_INIT;

            Statix.deviceAlt.listIMdata[ind].scaleOffsetType = sType;
            Statix.deviceAlt.listIMdata[ind].scaleOffsetConfigAltered = true;

            SetupModuleUIforMode();

            isLoading = false;
            GenEvent();            
            ValueChanged();           
        }

        

        /// <summary>
        /// The edit-scaling button toggles the scaling/offset editor: if it is shown, the editor is
        /// closed through the Done path, otherwise it is loaded and opened below the button.
        /// </summary>
        private void pnlEditScaling_Click(object sender, EventArgs e)
        {
            if (pnlScalingOffset_Content.Visible)
            {
                this.ScalingOffsetUC_DoneClicked(this, EventArgs.Empty);
            }
            else
            {
                // high light button
                this.ScalingOffset_Gen_Click(sender, e);

                // Pending UI edits are saved first so the editor loads the most recent data for
                // this channel.
                if (currentUIaltered)
                {
                    string err = "";
                    SaveUItoDataClass(ref err);
                }

                // load most recent scaleOffsetCfg data 
                IMDataClass imData = DataClasses.DataClassHelper.GetMostRecentIMdata(selChannel, Statix.device, Statix.deviceAlt);
                // If the editor cannot load the data, the panel stays hidden and the button image
                // is not changed.
                if (scalingOffsetUC.LoadUI(imData) == false)
                    return;

                pnlScalingOffset_Content.Visible = true;
                // The panel is sized to the editor before the editor is placed inside it at its
                // top-left corner.
                pnlScalingOffset_Content.Size = scalingOffsetUC.Size;

                Define.Utilities.UIHelper.ShowUCinPanel(this.pnlScalingOffset_Content, this.scalingOffsetUC);
                scalingOffsetUC.Location = new Point(0, 0);
                pnlScalingOffset_Content.BringToFront();

                // The Y position adds up the nested panel offsets so the editor opens just below
                // the edit button.
                this.pnlScalingOffset_Content.Location = new Point(this.pnlScalingOffsetControls.Location.X,                                                                                                          this.pnlScalingOffsetControls.Location.Y + this.pnlScalingOffset.Location.Y + this.pnlEditScaling.Location.Y + 22 );

                this.pnlEditScaling.BackgroundImage = Image.FromFile(Statix.filePath_Gen + "btn23_Edit_Dwn.png");
                Define.Utilities.Helper.InvalidateAndRefreshControl(this.pnlEditScaling);
            }
        }

        /// <summary>
        /// Writes the scaling editor's results into the channel's deviceAlt entry and closes the
        /// editor. It assumes this control's grandparent is a MainUC and does nothing unless the
        /// Inputs tab is current.
        /// </summary>
        void ScalingOffsetUC_DoneClicked(object sender, EventArgs e)
        {
            MainUC main = (MainUC)this.Parent.Parent;

            if (main.currTab != Tab.INPUTS)
                return;

            int ind = Statix.deviceAlt.GetIndexOfChannel_AddIfItDoesntExist(selChannel, Statix.device);
            IMDataClass imData = Statix.deviceAlt.listIMdata[ind];

            // The type is written before the scalar and offset are fetched; if GetScaleOffset
            // fails, the method returns with the type already changed, the altered flag not set
            // and the editor still open.
            imData.scaleOffsetType = this.scalingOffsetUC.gScaleOffsetType;

            if (!this.scalingOffsetUC.GetScaleOffset(ref imData.scalar, ref imData.offset))
                return;

            imData.scaleOffsetConfigAltered = true;

            // Each custom type stores its extra values: span types keep the two in/out calibration
            // points, flow-count and RPM types keep the K factor, and flow rate keeps the K factor
            // plus output units. Other types store only scalar and offset.
            if (imData.scaleOffsetType == ScaleOffsetType.CUSTOM_SPAN
                || 
                imData.scaleOffsetType ==  ScaleOffsetType.TWOPOINT_CUSTOM)
            {
                imData.zeroPt1_In   = this.scalingOffsetUC.g_zeroPt1_In;
                imData.spanPt2_In   = this.scalingOffsetUC.g_spanPt2_In;
                imData.zeroPt1_Out  = this.scalingOffsetUC.g_zeroPt1_Out;
                imData.spanPt2_Out  = this.scalingOffsetUC.g_spanPt2_Out;
            }
            // if custom pulse/RPM, the k factor is Hz per RPM value but need to to be we stored as K factor RPM
            else if (imData.scaleOffsetType == ScaleOffsetType.CUSTOM_FLOWCOUNT
                     || imData.scaleOffsetType == ScaleOffsetType.CUSTOM_RPM)
            {
                imData.flowCountRate_Kfactor_RPM = this.scalingOffsetUC.kFactorRPM;
            }
            else if(imData.scaleOffsetType == ScaleOffsetType.CUSTOM_FLOWRATE)
            {
                imData.flowCountRate_Kfactor_RPM = this.scalingOffsetUC.kFactorRPM;
                imData.flowRate_outputUnits      = this.scalingOffsetUC.flowRate_outputUnits;
            }

            // Closing the panel goes with restoring the normal edit-button image that
            // pnlEditScaling_Click swapped for the pressed one.
            pnlScalingOffset_Content.Visible = false;
            
            this.pnlEditScaling.BackgroundImage = Image.FromFile(Statix.filePath_Gen + "btn23_Edit.png");
            Define.Utilities.Helper.InvalidateAndRefreshControl(this.pnlEditScaling);            
        }

        /// <summary>
        /// Opens the linearisation table dialog with communication paused. Data comes from
        /// deviceAlt when the channel is there, as a copy of its existing table or built from the
        /// channel entry when the table is empty, and otherwise from the device itself.
        /// </summary>
        private void pnlEditLin_Click(object sender, EventArgs e)
        {
            ToggleCommunication(false);

            this.SectionClick("linearization");
            
            LinTable modLinTable = null;

            int chanNum = Statix.deviceAlt.GetIMdataIndexUsingChanNum(selChannel);
            if (chanNum != -1)                
            {
                // only want to make changes to 1st row and if exists 2nd row and not 3rd or 4th
                modLinTable = (Statix.deviceAlt.listIMdata[chanNum].listLinTable.Count > 0 
                                ? new LinTable(Statix.deviceAlt.listIMdata[chanNum].listLinTable) 
                                : new LinTable(Statix.deviceAlt.listIMdata[chanNum]));
            }
            else
            {
                // take from device
                int inputIndex = Statix.device.GetIMdataIndexUsingChanNum(selChannel);
                modLinTable    = new LinTable(Statix.device.listIMdata[inputIndex]);                
            }

            // Only OK writes back. The channel's table in deviceAlt is cleared and refilled with
            // the dialog's first 64 rows, so linData must hold at least 64 entries.
            if (modLinTable.ShowDialog() == DialogResult.OK)
            {                
                // update channel's lin table in alt             
                int ind = Statix.deviceAlt.GetIndexOfChannel_AddIfItDoesntExist(this.selChannel, Statix.device);
                IMDataClass imData = Statix.deviceAlt.listIMdata[ind];
                imData.listLinTable.Clear();
                for (int n=0; n<64; n++)                
                    imData.listLinTable.Add(modLinTable.linData[n]);
                
                ValueChanged();                
            }

            this.SectionClick("linearization");

            // Communication is resumed after the dialog closes, whether it was confirmed or
            // cancelled.
            ToggleCommunication(true);
        }

        /// <summary>
        /// true resumes communication and false pauses it.
        /// </summary>
        private void ToggleCommunication(bool toggleOn)
        {
            if (toggleOn)
                ResumeComms();            
            else
                PauseComms();
        }

        #region Channel analog output

        /// <summary>
        /// Handles a change of analog output mode: sets three decimal places, raw limits and
        /// default zero/full values for the chosen mode, relabels the fields as mA or V and
        /// rebuilds the fail-state list.
        /// </summary>
        private void cmbOutputMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.isLoading)
                return;

            isLoading = true;

            // isLoading was just set, so false is passed to mark the analog output as altered
            // anyway; the value-change handlers that call AOaltered(true) return early until
            // isLoading is cleared.
            AOaltered(false);

            int pbInd = this.cmbOutputMode.SelectedIndex;

            // find out what output type is required so at position in combo
            AOMode outputMode = AOMode.NONE;

            // The combo positions of the output types are held in the aoIndex_* fields, so an
            // index matching none of them leaves the mode NONE, and the switch then changes
            // nothing.
            if (pbInd == aoIndex_mA_0to20)
                outputMode = AOMode.mA_0to20;
            
            else if (pbInd == aoIndex_mA_4to20)
                outputMode = AOMode.mA_4to20;
            
            else if (pbInd == aoIndex_V_0to10)
                outputMode = AOMode.V_0to10;
            
            else if (pbInd == aoIndex_V_neg10to10)
                outputMode = AOMode.V_neg10to10;

            // set NO of DP and default values for the output, zero and full
            switch (outputMode)
            {
                case AOMode.mA_0to20:
                   
                    // Raw limits are in thousandths at 3 dp, the same way
                    // SetupLimitMinMaxFromSensorTypeAndRange divides its raw range by 10^dp, so
                    // 21000 corresponds to the 21.000 limit above the default of 20.
                    Define.Utilities.Helper.SetupNumControlForDP(numOutZero_Output, 3,     0, 21000);
                    Define.Utilities.Helper.SetupNumControlForDP(numOutFull_Output, 3,     0, 21000);

                    numOutZero_Output.Value =   0;
                    numOutFull_Output.Value =  20;

                    break;

                case AOMode.mA_4to20:
                    
                    // The 4–20 mA mode allows values down to 3.900, a little below the default
                    // zero of 4.
                    Define.Utilities.Helper.SetupNumControlForDP(numOutZero_Output, 3,  3900, 21000);
                    Define.Utilities.Helper.SetupNumControlForDP(numOutFull_Output, 3,  3900, 21000);

                    numOutZero_Output.Value =  4;
                    numOutFull_Output.Value = 20;
                    
                    break;

                case AOMode.V_0to10:
                    
                    Define.Utilities.Helper.SetupNumControlForDP(numOutZero_Output, 3,     0, 10000);
                    Define.Utilities.Helper.SetupNumControlForDP(numOutFull_Output, 3,     0, 10000);

                    numOutZero_Output.Value =   0;
                    numOutFull_Output.Value =  10;

                    break;

                case AOMode.V_neg10to10:
                    
                    Define.Utilities.Helper.SetupNumControlForDP(numOutZero_Output, 3, -10000, 10000);
                    Define.Utilities.Helper.SetupNumControlForDP(numOutFull_Output, 3, -10000, 10000);

                    numOutZero_Output.Value = -10;
                    numOutFull_Output.Value =  10;

                    break;
            }

            if(outputMode == AOMode.mA_0to20 || outputMode == AOMode.mA_4to20)
                this.lblOutput_Zero.Text = this.lblOutput_Span.Text = "mA Output";
            else 
                this.lblOutput_Zero.Text = this.lblOutput_Span.Text = "V Output";

            // Whether index 1 was chosen is read before the fail-state combo is rebuilt, so that
            // choice is passed into the new list.
            bool option_MinusOne = (this.cmbOutputFailState.SelectedIndex == 1) ? true : false;
            this.SetupFailStateCombo(outputMode, option_MinusOne);         

            isLoading = false;
            ValueChanged();            

            // Compile HTML CGI using I/M channels
            CustomiseHTML();
        }       

        private void cmbOutputFailState_SelectedIndexChanged(object sender, EventArgs e)
        {
            AOaltered(true);
        }

        private void numInZero_AO_ValueChanged(object sender, EventArgs e)
        {
            AOaltered(true);
        }

        private void numInZero_AO_KeyUp(object sender, KeyEventArgs e)
        {
            AOaltered(true);
        }

        private void numInFull_AO_ValueChanged(object sender, EventArgs e)
        {
            AOaltered(true);
        }

        private void numInFull_AO_KeyUp(object sender, KeyEventArgs e)
        {
            AOaltered(true);
        }

        private void numOutZero_AO_ValueChanged(object sender, EventArgs e)
        {
            AOaltered(true);
        }

        private void numOutZero_AO_KeyUp(object sender, KeyEventArgs e)
        {
            AOaltered(true);
        }

        private void numOutFull_AO_ValueChanged(object sender, EventArgs e)
        {
            AOaltered(true);
        }

        private void numOutFull_AO_KeyUp(object sender, KeyEventArgs e)
        {
            AOaltered(true);
        }

        /// <summary>
        /// Marks the analog output settings as changed and raises both change events; with
        /// returnIfLoading, changes made while loading are ignored.
        /// </summary>
        private void AOaltered(bool returnIfLoading)
        {
            if (returnIfLoading && isLoading)
                return;

            Statix.deviceAlt.analogOutputAltered = true;
            this.ValueChanged();
            this.GenEvent();            
        }

        #endregion

        #region IL and Merlin I (Defn 1) specific

        // EM and HYDRA have control progress control rather than up/dn arrows         
        private void pbDPup_Click(object sender, EventArgs e)
        {
            // The current decimal point is kept in pbDP.Tag; DPChanged_MerlinSentry disables this
            // button at 3, which keeps new_DP within 0–3.
            int old_DP = Convert.ToInt32(pbDP.Tag);
            int new_DP = old_DP + 1;

            // update the ui UP/DN arrows and disp dec pt
            DPChanged_MerlinSentry(new_DP);

            // Fix limits for zero and full scale
            DPchanged_UpdateScaling(old_DP, new_DP);

            DP_Gen_Click(sender, e);     // highlight DP button and send gen message
        }

        private void pbDPdown_Click(object sender, EventArgs e)
        {
            // The down button is disabled at 0, so new_DP never goes below 0.
            int old_DP = Convert.ToInt32(pbDP.Tag);
            int new_DP = old_DP - 1;

            // update the ui UP/DN arrows and disp dec pt
            DPChanged_MerlinSentry(new_DP);

            // Fix limits for zero and full scale
            DPchanged_UpdateScaling(old_DP, new_DP);

            DP_Gen_Click(sender, e);    // highlight DP button and send gen message
        }

        /// <summary>
        /// The combo's Tag holds the previous decimal point; Convert.ToInt32 turns a null Tag into
        /// 0, so the first change compares against 0.
        /// </summary>
        private void cmbDP_IM_SelectedIndexChanged(object sender, EventArgs e)
        {
            // alternate methods for DP method - so do DP changed locations         
            int old_DP = Convert.ToInt32(cmbDP_IM.Tag);
            int new_DP = Convert.ToInt32( ((ComboBox)sender).SelectedItem.ToString());

            if (old_DP != new_DP)
            {
                // Scaling limits are rescaled only on a real change, but the change events are
                // raised either way.
                cmbDP_IM.Tag = new_DP;

                // Fix limits for zero and full scale
                DPchanged_UpdateScaling(old_DP, new_DP);
            }

            GenEvent();
            ValueChanged();
        }

        /// <summary>
        /// Updates the decimal-point display image and enables the arrows for a decimal point from
        /// 0 to 3. The Tag is set first, so it holds the new value even if loading an image throws;
        /// such exceptions are swallowed.
        /// </summary>
        private void DPChanged_MerlinSentry(int newDP)
        {            
            // screen image
            try
            {
                pbDP.Tag = newDP;   // dec pt 0-3
                pbDP.Image = Image.FromFile(Statix.filePath_ToolBox + "disp_Decimal_" + newDP + ".png");

                // At the top value 3 the right arrow shows its inactive image and is disabled.
                if (newDP == 3)
                {
                    pbDPup.Image = Image.FromFile(Statix.filePath_ToolBox + "disp_Decimal_Right_Inactive.png");
                    pbDPup.Enabled = false;
                }
                else
                {
                    pbDPup.Image = Image.FromFile(Statix.filePath_ToolBox + "disp_Decimal_Right.png");
                    pbDPup.Enabled = true;
                }

                // At 0 the left arrow is disabled the same way.
                if (newDP == 0)
                {
                    pbDPdown.Image = Image.FromFile(Statix.filePath_ToolBox + "disp_Decimal_Left_Inactive.png");
                    pbDPdown.Enabled = false;
                }
                else
                {
                    pbDPdown.Image = Image.FromFile(Statix.filePath_ToolBox + "disp_Decimal_Left.png");
                    pbDPdown.Enabled = true;
                }
            }
            catch (Exception )
            {                  
            }
        }

        #endregion
    }
}
