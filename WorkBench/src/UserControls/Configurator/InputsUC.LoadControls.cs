/*
 * Copies one input channel's settings from an IMDataClass into the configurator's controls, then
 * sets up the analog-output ranges, values and fail-state combo for that channel. Which controls
 * get filled, and with what ranges, depends on the shared Statix.device and Statix.deviceAlt flags
 * and device type, so one method serves several device families. The input steps run inside one
 * outer try: an exception there skips the remaining input steps and reports the channel and
 * current combo selections, but the output section after it still runs. Order matters in several
 * places: combo items must be prepared before an index is chosen, and numeric controls get their
 * decimal places and limits from Helper.SetupNumControlForDP before their Value is assigned.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WorkBench.UI.Configurator;
using Define;
using WorkBench.UI;
using WorkBench.DataClasses;
using Define.Utilities;
using Define.UICommon;

namespace WorkBench.UserControls.Configurator
{
    public partial class InputsUC : BaseChannelClassUC
    {
        #region Define Class Varibles
        /// <summary>
        /// Used here only through GetItemIndexOf, which turns an enum value into the index of the
        /// matching combo item; this one drives cmbInputMode, the next drives cmbInputType for the
        /// temperature sub-types, and mapInputRangeType drives cmbInputRange.
        /// </summary>
        ComboBoxMapper<SensorType> mapInputMode1;
        ComboBoxMapper<SensorType> mapInputMode2;
        ComboBoxMapper<SensorRange> mapInputRangeType;

        #endregion

        #region Load Channel Information

        /// <summary>
        /// Fills the input and output controls from imData; it returns nothing and reports problems
        /// through message boxes rather than exceptions. The outer try is the fallback for any step
        /// that has no try of its own.
        /// </summary>
        private void LoadControlsfromDataClass_Input(IMDataClass imData)
        {
            // Everything up to the matching catch is treated as one block; an exception from any
            // unguarded step jumps straight to the "data may be corrupt" message and leaves later
            // input controls as they were.
            try
            {
                //for this OEM, we want to show the part number status codes
                if(Statix.oemComp == Define.ProductInfo.OEM_Comp.IXTAVIA)
                {
                    // The purchase reference comes from the device record, not from the channel,
                    // so it is the same for every channel page.
                    txtPurchaseRef_Ixtavia.Text = Statix.device.purchaseRef;
                }

                //We want to load the engineering units from these class varibles.

                string[] splitMe;
                // Flow-rate ranges keep their engineering units as "unit/rate" and use two combos
                // instead of the free-text box. The plain FlowRate range is included here,
                // although it does not tick the flow-rate checkbox further down.
                if (imData.sensorRange == SensorRange.FlowRate ||
                    imData.sensorRange == SensorRange.mA_0to20_flowRate ||
                    imData.sensorRange == SensorRange.mA_4to20_flowRate ||
                    imData.sensorRange == SensorRange.V_0to10_flowRate)
                {
                    try
                    {
                        // For example "L/min" splits into "L" and "min", which selects unit index
                        // 1 and rate index 1.
                        splitMe = imData.engUnits.value.Split('/');

                        // An unknown unit string matches no case and leaves the unit combo on its
                        // previous selection.
                        switch (splitMe[0])
                        {
                            case "mL":
                                cmbEngUnits_Unit.SelectedIndex = 0;
                                break;
                            case "L":
                                cmbEngUnits_Unit.SelectedIndex = 1;
                                break;
                            case "cubics":
                                cmbEngUnits_Unit.SelectedIndex = 2;
                                break;
                            case "gal":
                                cmbEngUnits_Unit.SelectedIndex = 3;
                                break;
                            default:
                                break;
                        }

                        // If the stored text has no '/', splitMe has one element and this line
                        // throws; the catch below shows the message, and the unit combo may
                        // already have been changed by the switch above.
                        switch (splitMe[1])
                        {
                            case "sec":
                                cmbEngUnits_Rate.SelectedIndex = 0;
                                break;
                            case "min":
                                cmbEngUnits_Rate.SelectedIndex = 1;
                                break;
                            case "hour":
                                cmbEngUnits_Rate.SelectedIndex = 2;
                                break;
                            default:
                                break;
                        }
                    }
                    catch (Exception x)
                    {
                        // The exception is only caught so that loading can go on; the rate combo
                        // keeps whatever it showed before.
                        MyMessageBox.Show("Can't parse the engineering units into rate/time values. Try resetting your file or check the onscreenhelp \"Glossary & Formulas\" --> \"Rate/Time Unit Rates\".\n\nNew values will be set until you parse the first values.", MyMessageBox.Icons.CROSS);
                    }
                }
                else if (imData.sensorType == SensorType.Current)
                {
                    // Current sensors choose from the three fixed units A, kW and kVA at indices 0
                    // to 2; any other stored text leaves the combo unchanged.
                    switch (imData.engUnits.value)
                    {
                        case "A":
                            cmbEngUnits_Current_IM.SelectedIndex = 0;
                            break;
                        case "kW":
                            cmbEngUnits_Current_IM.SelectedIndex = 1;
                            break;
                        case "kVA":
                            cmbEngUnits_Current_IM.SelectedIndex = 2; 
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // Every other sensor type shows its units as free text, and the text box
                    // length limit comes from the engUnits object.
                    imData.engUnits.SetupTextBoxValueAndMaxLength(txtEngUnits_IM);
                }

                //next load the sensor range and type
                if (imData.sensorRange == SensorRange.mA_0to20_flowRate ||
                    imData.sensorRange == SensorRange.mA_4to20_flowRate ||
                    imData.sensorRange == SensorRange.V_0to10_flowRate)
                {
                    // Only the three analog flow-rate ranges (0-20 mA, 4-20 mA, 0-10 V) count as
                    // flow-rate inputs here; plain FlowRate and every other range clear the box.
                    chkFlowRateInput.Checked = true;
                }
                else
                {
                    chkFlowRateInput.Checked = false;
                }

                /**load the combo box of input modes and set the index
                 * The range startes one after 'undefined' which is 
                 * why we start with 1
                 */
                if (Statix.device.isNimbusIoTBridge)
                {
                    // The Nimbus IoT bridge gets a read-only label in place of the mode, type and
                    // range combos, so none of the combo selection below runs for it.
                    lblInputMode_ReadOnly.Text = imData.GetNimbusInputFormattedString();
                }
                else
                {
                    // This inner try keeps a failed mode lookup from aborting the whole load; the
                    // range setup after the catch still runs.
                    try
                    {
                        //TC, RTD, & NTC sensors are all grouped under "Temp", so we want to grab that
                        if (imData.sensorType == SensorType.TC ||
                            imData.sensorType == SensorType.RTD ||
                            imData.sensorType == SensorType.NTC)
                        {
                            // Temperature sensors use two levels: the mode combo selects the
                            // shared temperature category and the type combo selects TC, RTD or
                            // NTC within it.
                            cmbInputMode.SelectedIndex = mapInputMode1.GetItemIndexOf(SensorType.TEMP_CATEGORY); //temp category is always TEMPERATURE_INPUT
                            cmbInputType.SelectedIndex = mapInputMode2.GetItemIndexOf(imData.sensorType); //Next set the other combobox to the type
                        }
                        else //any other type is set normally
                        {
                            // Every non-temperature sensor type is listed directly in the mode
                            // combo, so one lookup is enough and cmbInputType is left alone.
                            cmbInputMode.SelectedIndex = mapInputMode1.GetItemIndexOf(imData.sensorType);
                        }
                    }
                    catch(Exception exi)
                    {
                        //something bad happended
                        MyMessageBox.Show("Couldn't set the Input Mode\n\n" + exi.Message, MyMessageBox.Icons.EXCLAMATION);
                    }
                    //Sets the cmbInputRange index so we have the correct items in it
                    SetupInputRangeCmbFromType(imData.sensorType);

                    // An UNSUPPORTED range leaves cmbInputRange as SetupInputRangeCmbFromType left
                    // it, because there is no matching item to select.
                    if (imData.sensorRange == SensorRange.UNSUPPORTED)
                    {
                        //do nothing cuz this isn't a valid sensor!
                    }
                    else
                    {
                        // This must run after SetupInputRangeCmbFromType, since that call decides
                        // which range items the mapper and combo currently hold.
                        try
                        {
                            //we then select the correct sensor range in this combobox
                            cmbInputRange.SelectedIndex = mapInputRangeType.GetItemIndexOf(imData.sensorRange);
                        }
                        catch (Exception ex)
                        {
                            MyMessageBox.Show("Couldn't set the Input Range\n\n" + ex.Message, MyMessageBox.Icons.EXCLAMATION);
                        }
                    }
                }

                //current needs special care since it's not implemented for other devices
                if (imData.sensorType == SensorType.Current)
                {
                    // The 4-20 and 0-10 current ranges share one jumper combo; only the full-scale
                    // value matters, so 100, 150 and 200 map to indices 0, 1 and 2 in both
                    // families. Any other range leaves the combo unchanged.
                    switch (imData.sensorRange)
                    {
                        case SensorRange.Current_420_100:
                            {
                                cmbJumpRange_IM.SelectedIndex = 0;
                                break;
                            }
                        case SensorRange.Current_420_150:
                            {
                                cmbJumpRange_IM.SelectedIndex = 1;
                                break;
                            }
                        case SensorRange.Current_420_200:
                            {
                                cmbJumpRange_IM.SelectedIndex = 2;
                                break;
                            }
                        case SensorRange.Current_010_100:
                            {
                                cmbJumpRange_IM.SelectedIndex = 0;
                                break;
                            }
                        case SensorRange.Current_010_150:
                            {
                                cmbJumpRange_IM.SelectedIndex = 1;
                                break;
                            }
                        case SensorRange.Current_010_200:
                            {
                                cmbJumpRange_IM.SelectedIndex = 2;
                                break;
                            }

                    } //end switch

                }

                //next we grab the LIN and set it's image and tag
                pnlLinEnabled.BackgroundImage = imData.linTableActive ? Image.FromFile(Statix.filePath_Gen + "switch_On.png") : Image.FromFile(Statix.filePath_Gen + "switch_Off.png");
                // The Tag keeps the switch state as the string "1" or "0" next to the image, so
                // the state can be read back without comparing images.
                pnlLinEnabled.Tag = imData.linTableActive ? "1" : "0";

                //then deal with degress C & F
                cmbTemp_LastSelectedInd = cmbTemp.SelectedIndex = imData.tempScaleIsCelcius ? cmbTemp_degCIndex : cmbTemp_degFIndex;

                /*Next we prepare the lower number of decimalPlaces */
                try
                {
                    // Merlin Sentry, Merlin MAX and Merlin IQ share one decimal-place handler and
                    // an auto-ranging switch; Zen uses a plain combo, and other devices skip this
                    // step.
                    if (Statix.device.isMerlinSentry ||
                        Statix.device.deviceType == Define.ProductInfo.DeviceType.MerlinMAX ||
                        Statix.device.deviceType == Define.ProductInfo.DeviceType.MerlinIQ)
                    {
                        // The stored decimal places are passed on unchanged to
                        // DPChanged_MerlinSentry.
                        DPChanged_MerlinSentry(imData.decimalPlaces);

                        //get set the auto ranging
                        pnlAutoRangingEnabled.BackgroundImage = imData.enableRounding_Merlin ? Image.FromFile(Statix.filePath_Gen + "switch_On.png") : Image.FromFile(Statix.filePath_Gen + "switch_Off.png");
                        // The Tag pattern of "1" or "0" is the same one used for the linearisation
                        // switch above.
                        pnlAutoRangingEnabled.Tag = imData.enableRounding_Merlin ? "1" : "0";
                    }
                    else if (Statix.device.isZen)
                    {
                        // The decimal-place count is used directly as the combo index, so 2
                        // selects the third item; a count with no matching item throws and reaches
                        // the catch below.
                        cmbDP_IM.SelectedIndex = imData.decimalPlaces;
                        // The Tag keeps the loaded count next to the selection.
                        cmbDP_IM.Tag = imData.decimalPlaces;
                    }
                }
                catch (Exception ex)
                {
                    // Only the decimal-place setup is abandoned here; loading goes on with the
                    // offset trim.
                    MyMessageBox.Show("There was an error trying to set up the decimal places. Please contact support for help.\n\n" + ex.Message, MyMessageBox.Icons.EXCLAMATION);
                }

                //we setup the value boxes
                Helper.SetupNumControlForDP(numOffsetTrim, imData.decimalPlaces, short.MinValue, short.MaxValue);

                // Offset trim is stored as an integer scaled by 10^decimalPlaces. For example, a
                // stored 125 with 2 decimal places becomes 125 / 100 = 1.25.
                decimal divideby = (decimal)Math.Pow(10, imData.decimalPlaces);
                decimal offsetTrim = imData.offsetTrim;
                offsetTrim = offsetTrim/divideby;
                //sentry temperatures are in C*10... inputs are in F/C
                if (Statix.device.isTransmitter)
                {
                    // On transmitters a TC or RTD channel set to Celsius has its trim divided by
                    // 1.8, so 1.25 becomes about 0.694.
                    if ((imData.sensorType == SensorType.TC || imData.sensorType == SensorType.RTD) && imData.tempScaleIsCelcius)
                    {
                        offsetTrim = offsetTrim/(decimal)1.8;
                    }
                }
                // The result is clamped to the signed 16-bit range before it is assigned, because
                // a NumericUpDown throws when its Value falls outside its limits.
                if (offsetTrim > 32767)
                {
                    offsetTrim = 32767;
                }
                else if (offsetTrim < -32768)
                {
                    offsetTrim = -32768;
                }
                numOffsetTrim.Value = offsetTrim;

                //next the Brightness
                tbarBrightness.Value = (int)Statix.deviceAlt.brightness;

                //then the filter time
                try
                {
                    // A NumericUpDown throws when Value is outside its Minimum and Maximum; the
                    // catch leaves the previous filter time shown and loading goes on.
                    numFilterTime.Value = imData.filterTime;
                }
                catch (Exception ex)
                {
                    MyMessageBox.Show("Filter time is out of range", MyMessageBox.Icons.EXCLAMATION);
                }

                // The tare settings are read from deviceAlt, not from the channel. In the save
                // combo, index 1 means the tare value is saved on reset and index 0 means it is
                // not.
                if (Statix.device.isSentryOrMerlinV2Plus)
                {
                    pnlEnableZeroSwitch.BackgroundImage = Statix.deviceAlt.enableTare ? Image.FromFile(Statix.filePath_Gen + "switch_On.png") : Image.FromFile(Statix.filePath_Gen + "switch_Off.png");
                    pnlEnableZeroSwitch.Tag = Statix.deviceAlt.enableTare ? "1" : "0";
                    cmbSaveZero.SelectedIndex = Statix.deviceAlt.saveTareValOnReset ? 1 : 0;
                }

                //Sensor Error
                numSensorError.Value = imData.sensorError;

                // Both limit controls get their decimal places and short range before their values
                // are scaled and clamped below.
                Helper.SetupNumControlForDP(numLimitOut_Min, imData.decimalPlaces, short.MinValue, short.MaxValue);
                Helper.SetupNumControlForDP(numLimitOut_Max, imData.decimalPlaces, short.MinValue, short.MaxValue);

                // The minimum limit uses the same scaling as the offset trim. For example, 5000
                // with 1 decimal place shows as 500.0.
                decimal limMin = imData.limitOutMin;
                //when we save it to file we offset it to get it to fit in 2 bites
                limMin /= (decimal)Math.Pow(10, imData.decimalPlaces);

                // The maximum limit is scaled in the same way.
                decimal limMax = imData.limitOutMax;
                //when we save it to file we offset it to get it to fit in 2 bites
                limMax /= (decimal)Math.Pow(10, imData.decimalPlaces);

                //also make sure the limit range is okay
                if (limMax > numLimitOut_Max.Maximum)
                {
                    // Each limit is clamped against its own control's Minimum and Maximum, which
                    // SetupNumControlForDP has just set, so the Value assignments below cannot
                    // fall outside them.
                    limMax = numLimitOut_Max.Maximum;
                }
                else if (limMax < numLimitOut_Max.Minimum)
                {
                    limMax = numLimitOut_Max.Minimum;
                }

                if (limMin > numLimitOut_Min.Maximum)
                {
                    limMin = numLimitOut_Min.Maximum;
                }
                else if (limMin < numLimitOut_Min.Minimum)
                {
                    limMin = numLimitOut_Min.Minimum;
                }
                // The minimum is assigned before the maximum; the code does not check that the
                // minimum is below the maximum.
                numLimitOut_Min.Value = limMin;
                numLimitOut_Max.Value = limMax;

                //input scaling & offset
                if (imData.scaleOffsetType == ScaleOffsetType.FACTORYINIT && factoryScaleInd != -1)
                {
                    // The three index fields hold -1 when the matching mode is not offered in the
                    // combo; in that case, or for any scaleOffsetType not listed, the combo keeps
                    // its current selection.
                    cmbScalingOffsetMode.SelectedIndex = factoryScaleInd;
                }
                else if (
                    (
                        imData.scaleOffsetType == ScaleOffsetType.CUSTOM_INIT ||
                        imData.scaleOffsetType == ScaleOffsetType.CUSTOM_SPAN ||
                        imData.scaleOffsetType == ScaleOffsetType.CUSTOM_COUNTERGEN ||
                        imData.scaleOffsetType == ScaleOffsetType.CUSTOM_FLOWCOUNT ||
                        imData.scaleOffsetType == ScaleOffsetType.CUSTOM_FLOWRATE ||
                        imData.scaleOffsetType == ScaleOffsetType.CUSTOM_RPM
                    ) && customScaleInd != -1)
                {
                    // All six CUSTOM_* types share the single custom entry in the combo.
                    cmbScalingOffsetMode.SelectedIndex = customScaleInd;
                }
                else if ((imData.scaleOffsetType == ScaleOffsetType.TWOPOINT_INIT ||
                          imData.scaleOffsetType == ScaleOffsetType.TWOPOINT_CUSTOM) && twoPointInd != -1)
                {
                    cmbScalingOffsetMode.SelectedIndex = twoPointInd;
                }

                // The scalar and offset are cut to their first 8 characters, not rounded. For
                // example, 1.23456789 shows as "1.234567".
                string scalar = imData.scalar.ToString();
                if (scalar.Length > 8)
                    scalar = scalar.Substring(0, 8);
                lblScaling_IM.Text = scalar;

                string offset = imData.offset.ToString();
                if (offset.Length > 8)
                    offset = offset.Substring(0, 8);
                lblOffset_IM.Text = offset;

                // Only Zen devices have a mains-voltage value; on other devices the control is
                // left as it was.
                if (Statix.device.isZen)
                {
                    numMainsV_IM.Value = imData.mainsV;
                }
            }
            catch (Exception ex)
            {
                // The message includes the channel and the current mode and range selections, to
                // show how far loading got before the failure. Convert.ToString is used so that a
                // null SelectedItem does not throw inside the handler.
                MyMessageBox.Show("The data in the file may be corrupt. We'll try our best to load it. You may need to double check all your data and save again.\n\nFor Programmers: Channel Page: " + imData.channel + 
                                  "\nCurrent sensor selection: " + cmbInputMode.SelectedIndex.ToString() + " ---- " + Convert.ToString(cmbInputMode.SelectedItem) + 
                                  "\nCurrent sensor range selection: " + cmbInputRange.SelectedIndex.ToString() + " ---- " + Convert.ToString(cmbInputRange.SelectedItem) + "\n\n" + ex.Message, MyMessageBox.Icons.EXCLAMATION);
            }

            //***OUTPUTS****
            /*Code to set up the output selections below*/
            if (Statix.device.isMerlinSentry || 
                Statix.device.deviceType == Define.ProductInfo.DeviceType.MerlinMAX || 
                Statix.device.deviceType == Define.ProductInfo.DeviceType.MerlinIQ ||
                Statix.device.isTransmitter)
            {
                // The output section runs for Merlin Sentry, Merlin MAX, Merlin IQ and
                // transmitters. Merlin Sentry input scaling is limited to the short range; the
                // others allow ±999999999.
                if(Statix.device.isMerlinSentry)
                {
                    Helper.SetupNumControlForDP(numInZero_Output, imData.decimalPlaces, short.MinValue, short.MaxValue);
                    Helper.SetupNumControlForDP(numInFull_Output, imData.decimalPlaces, short.MinValue, short.MaxValue);
                }
                else
                {
                    Helper.SetupNumControlForDP(numInZero_Output, imData.decimalPlaces, -999999999, 999999999);
                    Helper.SetupNumControlForDP(numInFull_Output, imData.decimalPlaces, -999999999, 999999999);
                }

                if (Statix.device.isMerlinSentry || Statix.device.isTransmitter)
                {
                    // Output ranges are set up with 3 decimal places. The branch taken depends on
                    // the device type (ORP first) and then on the channel's output mode; a mode
                    // not listed leaves both ranges as they were.
                    if (Statix.device.deviceType == Define.ProductInfo.DeviceType.ORP)
                    {
                        //Sentry ORP supports -3900mV to 21000mV input range
                        Helper.SetupNumControlForDP(numOutZero_Output, 3, -3900, 21000);
                        Helper.SetupNumControlForDP(numOutFull_Output, 3, -3900, 21000);
                    }
                    else if (imData.outputMode == AOMode.mA_0to20)
                    {
                        // In 0-20 mA mode the output zero may not go below 0, while the output
                        // full keeps the wider lower limit.
                        Helper.SetupNumControlForDP(numOutZero_Output, 3, 00, 21000);
                        Helper.SetupNumControlForDP(numOutFull_Output, 3, -3900, 21000);
                    }
                    else if (imData.outputMode == AOMode.mA_4to20)
                    {
                        // On TrafficControl devices the 4-20 mA output zero also starts at 0;
                        // other transmitters and Sentry devices allow the wider lower limit.
                        if (Statix.device.deviceType == Define.ProductInfo.DeviceType.TrafficControl)
                            Helper.SetupNumControlForDP(numOutZero_Output, 3, 00, 21000);
                        else
                        Helper.SetupNumControlForDP(numOutZero_Output, 3, -3900, 21000);
                        
                        Helper.SetupNumControlForDP(numOutFull_Output, 3, -3900, 21000);
                    }
                    else if (imData.outputMode == AOMode.V_0to10)
                    {
                        Helper.SetupNumControlForDP(numOutZero_Output, 3, 00, 10000);
                        Helper.SetupNumControlForDP(numOutFull_Output, 3, 00, 10000);
                    }
                    else if (imData.outputMode == AOMode.V_neg10to10)
                    {
                        Helper.SetupNumControlForDP(numOutZero_Output, 3, -10000, 10000);
                        Helper.SetupNumControlForDP(numOutFull_Output, 3, -10000, 10000);
                    }
                }
                else if (Statix.device.isZigbee)
                {
                    // A Zigbee device that reached this section gets wide output limits with 3
                    // decimal places.
                    Helper.SetupNumControlForDP(numOutZero_Output, 3, -999999999, 999999999);
                    Helper.SetupNumControlForDP(numOutFull_Output, 3, -999999999, 999999999);
                }

                //Input Zeros and fulls and outputs affecting
                if (Statix.device.isMerlinSentry)
                {
                    // Merlin Sentry takes its output calibration from deviceAlt, not from the
                    // channel. The mA set is used for ORP or mA modes and the mV set for any other
                    // mode. Inputs are stored ×100 and outputs ×1000; for example, an
                    // outputZeroAO_mA of 4000 shows as 4.000.
                    if (Statix.device.deviceType == Define.ProductInfo.DeviceType.ORP || 
                        imData.outputMode == AOMode.mA_0to20 || imData.outputMode == AOMode.mA_4to20)
                    {
                        numInZero_Output.Value = Statix.deviceAlt.inputZeroAO_mA / (Decimal)Math.Pow(10, 2);
                        numInFull_Output.Value = Statix.deviceAlt.inputFullAO_mA / (Decimal)Math.Pow(10, 2);
                        numOutZero_Output.Value = Statix.deviceAlt.outputZeroAO_mA / (Decimal)Math.Pow(10, 3);
                        numOutFull_Output.Value = Statix.deviceAlt.outputFullAO_mA / (Decimal)Math.Pow(10, 3);
                    }
                    else 
                    {
                        numInZero_Output.Value = Statix.deviceAlt.inputZeroAO_mV / (Decimal)Math.Pow(10, 2);
                        numInFull_Output.Value = Statix.deviceAlt.inputFullAO_mV / (Decimal)Math.Pow(10, 2);
                        numOutZero_Output.Value = Statix.deviceAlt.outputZeroAO_mV / (Decimal)Math.Pow(10, 3);
                        numOutFull_Output.Value = Statix.deviceAlt.outputFullAO_mV / (Decimal)Math.Pow(10, 3);
                    }
                }
                else if (Statix.device.isTransmitter)
                {
                    // On transmitters, all four output values at zero means they were never set.
                    // They are then filled with defaults of input 0-100 to output 4-20, written
                    // back into imData so they stay with the channel.
                    if (imData.output_zeroIn == 0 && imData.output_fullIn == 0 && imData.output_zeroOut == 0 && imData.output_fullOut == 0)
                    {
                        imData.output_zeroIn = 0;
                        imData.output_fullIn = 100;
                        imData.output_zeroOut = 4;
                        imData.output_fullOut = 20;

                        // TrafficControl voltage modes replace the 4-20 output default with 0-10
                        // or -10-10; other modes keep 4-20.
                        if (Statix.device.deviceType == Define.ProductInfo.DeviceType.TrafficControl)
                        {
                            if (imData.outputMode == AOMode.V_0to10)
                            {
                                imData.output_zeroOut = 0;
                                imData.output_fullOut = 10;
                            }
                            else if(imData.outputMode == AOMode.V_neg10to10)
                            {
                                imData.output_zeroOut = -10;
                                imData.output_fullOut = 10;
                            }
                        }
                    }

                    // The four values are passed to UIHelper.AssignValueAsMinMaxIfOutOfBounds
                    // against the limits set up above, rather than written straight to Value.
                    UIHelper.AssignValueAsMinMaxIfOutOfBounds(ref this.numInZero_Output, (decimal)imData.output_zeroIn);
                    UIHelper.AssignValueAsMinMaxIfOutOfBounds(ref this.numInFull_Output, (decimal)imData.output_fullIn);
                    UIHelper.AssignValueAsMinMaxIfOutOfBounds(ref this.numOutZero_Output, (decimal)imData.output_zeroOut);
                    UIHelper.AssignValueAsMinMaxIfOutOfBounds(ref this.numOutFull_Output, (decimal)imData.output_fullOut);
                }
                else if( Statix.device.deviceType == Define.ProductInfo.DeviceType.MerlinMAX ||
                        Statix.device.deviceType == Define.ProductInfo.DeviceType.MerlinIQ)
                {
                    // Merlin MAX and Merlin IQ only load the input zero and full here; their
                    // output zero and full controls are not assigned in this method.
                    decimal zeroIn = (decimal)imData.output_zeroIn;
                    decimal fullIn = (decimal)imData.output_fullIn;
                    
                    UIHelper.AssignValueAsMinMaxIfOutOfBounds(ref this.numInZero_Output, zeroIn);
                    UIHelper.AssignValueAsMinMaxIfOutOfBounds(ref this.numInFull_Output, fullIn);

                }
            }

            //now we deal with an outputType from the channel (only affects the ui and only for those devices that have output modules)
            if (Statix.device.deviceType == Define.ProductInfo.DeviceType.GP2 || Statix.device.deviceType == Define.ProductInfo.DeviceType.WCS)
            {
                // Only GP2 and WCS devices have the output-mode combo. The aoIndex_* fields give
                // each mode's position, and the zero and span labels show the unit family.
                if (imData.outputMode == AOMode.mA_0to20 || imData.outputMode == AOMode.mA_4to20)
                {
                    if (imData.outputMode == AOMode.mA_0to20)
                    {
                        cmbOutputMode.SelectedIndex = aoIndex_mA_0to20;
                    }
                    else if (imData.outputMode == AOMode.mA_4to20)
                    {
                        cmbOutputMode.SelectedIndex = aoIndex_mA_4to20;
                    }
                    lblOutput_Span.Text = lblOutput_Zero.Text = "mA Output";
                }
                else
                {
                    // Every non-mA mode gets the "V Output" label, but only 0-10 V and ±10 V
                    // change the combo selection.
                    if (imData.outputMode == AOMode.V_0to10)
                    {
                        cmbOutputMode.SelectedIndex = aoIndex_V_0to10;
                    }
                    else if(imData.outputMode == AOMode.V_neg10to10)
                    {
                        cmbOutputMode.SelectedIndex = aoIndex_V_neg10to10;
                    }
                    lblOutput_Span.Text = lblOutput_Zero.Text = "V Output";
                }
            }

            //Input modes failure modes set
            if (Statix.device.isSentryOrMerlinV2Plus || Statix.device.isTransmitter)
            {
                // Transmitters take the fail direction from the channel's sensorFail (HIGH means
                // fail high); Sentry and Merlin V2+ devices take it from the device-wide
                // deviceAlt.aoFailHigh. The result and the output mode are both passed to
                // SetupFailStateCombo.
                bool AO_FailHigh = Statix.device.isTransmitter ? imData.sensorFail == SensorFail.HIGH : Statix.deviceAlt.aoFailHigh;
                SetupFailStateCombo(imData.outputMode, AO_FailHigh);
            }
            
        }
        #endregion
    }
}
