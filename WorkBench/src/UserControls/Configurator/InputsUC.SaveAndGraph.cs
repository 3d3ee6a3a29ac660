/*
 * Copies the configurator's input-channel controls into the editable device copy, and draws the
 * input and output trend graphs for the selected channel. SaveUItoDataClass works in a fixed
 * order. It sets the sensor type and range, then scaling, units, offset trim, decimal places,
 * filters, limits and the output mapping, and later steps override earlier ones. It returns false
 * if any step throws. DrawGraph reads the channel from Statix.device, plots the value lists it is
 * given, and sizes the input axis either from the data or from GetDefaultGraphRangeFromSensorType.
 * Those defaults are raw 16-bit end points divided by 10^decimalPlaces. The last handler keeps the
 * analog output unit label beside its value.
 */
namespace WorkBench.UserControls.Configurator
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using WorkBench.DataClasses;
    
    #pragma warning disable 1591

    public partial class InputsUC : BaseChannelClassUC
    {
        // Hands the selected channel's edits to Statix.deviceAlt: Apply calls it, as do the mode, type and range changes.
        public bool SaveUItoDataClass(ref string err)
        {
            // Every statement sits in this try, so any exception (a null Tag, a failed cast, an
            // out-of-range conversion) gives a false return. Settings assigned before the failing
            // line stay written, and currentUIaltered stays set.
            try
            {
                // imIndex locates the selected channel's entry in Statix.deviceAlt.listIMdata, and
                // the rest of the method edits that entry through imd. Statix.device is passed
                // alongside it.
                int imIndex = Statix.deviceAlt.GetIndexOfChannel_AddIfItDoesntExist(selChannel, Statix.device);
                IMDataClass imd = Statix.deviceAlt.listIMdata[imIndex];

                // The purchase reference is a device-wide field and is only taken from the form
                // for this one OEM build.
                if (Statix.oemComp == Define.ProductInfo.OEM_Comp.IXTAVIA)
                    Statix.deviceAlt.purchaseRef = txtPurchaseRef_Ixtavia.Text;

                // The channel name is read from the form only for isZen devices; on other devices
                // the stored name is left alone.
                if (Statix.device.isZen)
                    imd.name.value = txtChanName.Text;

                // CHANNEL SETTINGS
                if (!Statix.device.isNimbusIoTBridge) // DevBridge has no sensor type
                    GetSensorTypeAndRangeFromCurrentUI(ref imd.sensorType, ref imd.sensorRange);

                // POT fix (should have scalar = 1, offset = 0 in new ScaleOffsetType
                if (imd.sensorType == SensorType.POT && imd.scaleOffsetType == ScaleOffsetType.FACTORY)
                {
                    // This must run before the FACTORY check further down. Once moved to
                    // TWOPOINT_INIT, a POT channel no longer gets its scalar and offset reset
                    // there. It keeps identity scaling (1 and 0) as its starting two-point values.
                    imd.scaleOffsetType = ScaleOffsetType.TWOPOINT_INIT;
                    imd.scalar = 1;
                    imd.offset = 0;
                }

                // Temperature sensors are always forced to FACTORY with identity scaling. The two
                // hardware flags below can then replace that scaling with a unit conversion. If
                // both flags are set, the NTC values win because they are assigned last.
                if (imd.sensorType == SensorType.TC || imd.sensorType == SensorType.RTD || imd.sensorType == SensorType.NTC)
                {
                    imd.scaleOffsetConfigAltered = true;
                    imd.scaleOffsetType = ScaleOffsetType.FACTORY;
                    imd.scalar = 1;
                    imd.offset = 0;
                    // Celsius is chosen only when the temperature combo sits exactly on the degC
                    // index. Any other selection stores false.
                    imd.tempScaleIsCelcius = (cmbTemp.SelectedIndex == cmbTemp_degCIndex);

                    if (imd.isRTDHigh_degF_byTempFlag) // temp scale adjustments for this particular RTD h/w
                    {
                        // Example: with this flag, a reading r is stored as r * 1.8 + 3200 in the
                        // channel's integer units.
                        imd.scalar = 1.8f;
                        imd.offset = 3200;
                    }
                    if (imd.isNimbusNTC_degC_byTempFlag)
                    {
                        // Worked numbers: 5/9 as a float becomes 0.5555556 when converted to
                        // decimal. -3200 * 0.5555556 = -1777.78, and Convert.ToInt32 rounds that
                        // to -1778, so offset becomes -1778.
                        imd.scalar = 5F / 9F;
                        imd.offset = Convert.ToInt32((new decimal(-3200) * (decimal)imd.scalar));
                    }

                }
                // Temperature channels always arrive here as FACTORY. The inner test keeps the
                // conversion scaling set just above and resets every other FACTORY or CUSTOM_INIT
                // channel to 1 and 0. The exception is the isMerlinSentry 0-1 V range, which gets
                // 0.1.
                if (imd.scaleOffsetType == ScaleOffsetType.FACTORY || imd.scaleOffsetType == ScaleOffsetType.CUSTOM_INIT)
                {
                    if (Statix.device.isMerlinSentry && imd.sensorType == SensorType.V && imd.sensorRange == SensorRange.V_0to1)
                    {
                        imd.scalar = 0.1f; // because Merlin doesn't have per-decade scalar config, or a hardware range of -10 to 10, we need this hack
                        imd.offset = 0;
                    }
                    else
                    {
                        if (!imd.isRTDHigh_degF_byTempFlag && !imd.isNimbusNTC_degC_byTempFlag)
                        {
                            imd.scalar = 1; // avoid the above-mentioned case
                            imd.offset = 0;
                        }
                    }
                }

                // UNITS AND PRECISION. eg. ml/sec
                if (imd.sensorType == SensorType.TC || imd.sensorType == SensorType.RTD || imd.sensorType == SensorType.NTC)
                {
                    // Any temperature-combo index other than the degF one writes "degC".
                    imd.engUnits.value = (cmbTemp.SelectedIndex == cmbTemp_degFIndex ? "degF" : "degC");
                }
                else if (imd.sensorRange == SensorRange.FlowRate || imd.sensorRange == SensorRange.mA_0to20_flowRate ||
                        imd.sensorRange == SensorRange.mA_4to20_flowRate || imd.sensorRange == SensorRange.V_0to10_flowRate)
                {
                    // If either flow combo has nothing selected, the previous engineering units
                    // are kept unchanged.
                    if (cmbEngUnits_Rate.SelectedIndex > -1 && cmbEngUnits_Unit.SelectedIndex > -1)
                    {
                        // The text is built as "<unit>/<rate>". At unit index 2 the fixed word
                        // "cubics" is stored instead of that item's displayed text.
                        string unit = (cmbEngUnits_Unit.SelectedIndex == 2 ? "cubics" : cmbEngUnits_Unit.SelectedItem.ToString());
                        imd.engUnits.value = unit + "/" + cmbEngUnits_Rate.SelectedItem.ToString();
                    }

                }
                else if (imd.sensorType == SensorType.Current) // Current is overridden during CalcOutput, defined by the config
                {
                    // A missing selection stores an empty string rather than leaving the old
                    // units.
                    imd.engUnits.value = cmbEngUnits_Current_IM.SelectedItem == null ? "" : cmbEngUnits_Current_IM.SelectedItem.ToString();
                }
                else
                {
                    imd.engUnits.value = txtEngUnits_IM.Text;
                }
                // Current and PULSE channels never carry an offset trim, whatever the trim box
                // holds.
                if (imd.sensorType == SensorType.Current || imd.sensorType == SensorType.PULSE)
                {
                    imd.offsetTrim = 0;
                }
                else
                {
                    // The trim is converted from the box's displayed decimal value to a signed
                    // 16-bit count in the box's own decimal places.
                    decimal tempOffsetTrim = numOffsetTrim.Value;

                    // Example: a Celsius TC trim of 1.5 on a transmitter becomes 1.5 * 1.8 = 2.7
                    // before scaling.
                    if (Statix.device.isTransmitter && (imd.sensorType == SensorType.TC || imd.sensorType == SensorType.RTD) && imd.tempScaleIsCelcius)
                        tempOffsetTrim *= 18M / 10M;

                    // Continuing the example with one decimal place: 2.7 * 10 = 27, which is
                    // stored as offsetTrim 27.
                    tempOffsetTrim *= (decimal)Math.Pow(10, (double)numOffsetTrim.DecimalPlaces);

                    // Clamping before the cast keeps the decimal-to-short conversion from throwing
                    // on large trims.
                    if (tempOffsetTrim > 32767)
                        tempOffsetTrim = 32767;
                    else if (tempOffsetTrim < -32768)
                        tempOffsetTrim = -32768;

                    // The cast drops any fraction left beyond the box's decimal places, truncating
                    // toward zero.
                    imd.offsetTrim = (short)tempOffsetTrim;
                }
                // Brightness is a device-wide setting, written from the track bar on every save
                // whichever channel is selected.
                Statix.deviceAlt.brightness = (byte)tbarBrightness.Value;

                // Decimal places are fixed here by sensor type. Only the last branch takes them
                // from the form, and only for non-FACTORY scaling.
                if (imd.sensorType == SensorType.TC || imd.sensorType == SensorType.NTC) //hacky way to flick 2dp only on supported h/w
                {
                    // Within TC/NTC, only NIMBUS_NTC hardware or the NTC_SHS_A5 range gets 2 dp.
                    // Every other TC or NTC channel gets 1 dp with rounding switched on.
                    if (imd.imType == IMtype.NIMBUS_NTC || imd.sensorRange == SensorRange.NTC_SHS_A5)
                    {
                        imd.decimalPlaces = 2; // ntc show 2dp or doesn't align with the PCB markings
                    }
                    else
                    {
                        imd.decimalPlaces = 1; // tc only supports 1dp
                        imd.enableRounding_Merlin = true; // 2 average with no rounding in this app version cause TC to freak out until 2nd value is reported. plus unrounded on Merlin is ugly and useless until 3

                    }
                }
                else if (imd.sensorType == SensorType.RTD)
                {
                    // RTD ranges not named in these two lists keep whatever decimalPlaces they
                    // already had. Rounding is still switched on for them.
                    if (imd.sensorRange == SensorRange.PT100_1dp || imd.sensorRange == SensorRange.PT100_1dp_DIN || imd.sensorRange == SensorRange.PT100_1dp_JIS ||
                        imd.sensorRange == SensorRange.PT100_1dp_CN10 || imd.sensorRange == SensorRange.PT1000_1dp || imd.sensorRange == SensorRange.PT1000_1dp_DIN || imd.sensorRange == SensorRange.PT1000_1dp_JIS)
                    {
                        imd.decimalPlaces = 1;
                    }
                    else if (imd.sensorRange == SensorRange.PT100_2dp || imd.sensorRange == SensorRange.PT1000_2dp)
                    {
                        imd.decimalPlaces = 2;
                    }
                    imd.enableRounding_Merlin = true; // because internally it's 16 bit ... there's no reason you couldn't run this on an unrounded Merlin with a latching relay module, except for standards
                }
                else if (imd.sensorType == SensorType.Current)
                {
                    imd.decimalPlaces = 1; // 2 is valid as well, but it's rarely used I think
                    imd.enableRounding_Merlin = false; // this is still in development, I'm not sure how accurate it is
                }
                else if (Statix.device.isTransmitter && imd.sensorType == SensorType.POT)
                {
                    imd.decimalPlaces = 2;
                }
                else
                {
                    // FACTORY scaling clears decimalPlaces to 0 first.
                    // GetDefaultDPFromSensorTypeAndRange then fills it by ref from the type and
                    // range.
                    if (imd.scaleOffsetType == ScaleOffsetType.FACTORY)
                    {
                        if (Statix.device.isMerlinSentry)
                            imd.enableRounding_Merlin = true; // this will be navigated to the safe dps by GetDefaultDPFromSensorTypeAndRange
                        imd.decimalPlaces = 0;
                        IMDataClass.GetDefaultDPFromSensorTypeAndRange(Statix.deviceAlt, imd.sensorType, imd.sensorRange, ref imd.decimalPlaces);
                    }
                    else
                    {
                        // These devices keep their dp selection in pbDP.Tag; Convert.ToInt32 turns
                        // a null Tag into 0. Auto-ranging is read as a "1"/"0" string in the
                        // panel's Tag, the same flag pattern used for the linearisation,
                        // zero-switch and tare panels below.
                        if (Statix.device.isMerlinSentry || Statix.device.deviceType == Define.ProductInfo.DeviceType.NIMBUS_IOT_SWITCH || Statix.device.deviceType == Define.ProductInfo.DeviceType.NIMBUS_IOT_SWITCH_LATCHING_RELAY)
                        {
                            imd.decimalPlaces = Convert.ToInt32(pbDP.Tag);
                            imd.enableRounding_Merlin = (imd.sensorType == SensorType.TC || (pnlAutoRangingEnabled.Tag.ToString() == "1"));
                        }
                        else if (Statix.device.isZen)
                        {
                            // The dp is taken straight from the combo index, so that combo's items
                            // must be ordered 0, 1, 2 and so on.
                            imd.decimalPlaces = cmbDP_IM.SelectedIndex;
                        }
                    }
                }

                // slightly redundant ... all of the settings below are configured for CurrentSensor and Custom-scale-offset, thence the weird IM data class
                imd.filterTime = (imd.sensorType == SensorType.Current || (imd.sensorType == SensorType.PULSE && (imd.sensorRange == SensorRange.CountDebounced || imd.sensorRange == SensorRange.CountFast || imd.sensorRange == SensorRange.FlowCount))) ? (byte)0 : (byte)numFilterTime.Value;
                // The filter time just above is forced to 0 for Current and for the counting PULSE
                // ranges. The casts from the numeric boxes drop fractions and throw if a value
                // falls outside the target type, ending the save with false.
                imd.sensorError = (short)numSensorError.Value;

                // The linearisation table cannot be enabled in modes where it will conflict with other code utilising the linearisation table buffer
                // eg. for TC we override XK code. PULSE will overide freq gen (but not other modes). current will override current sensor pot stuffs and vbus and gar. POT, duh
                if (imd.sensorType == SensorType.TC || imd.sensorType == SensorType.RTD || (Statix.device.isMerlinSentry && imd.sensorType == SensorType.PULSE) || imd.sensorType == SensorType.POT || imd.sensorType == SensorType.Current)
                    imd.linTableActive = false;
                else
                    imd.linTableActive = pnlLinEnabled.Tag.ToString() == "1";

                // This block runs after the earlier scaling steps and overrides them. Every
                // Current channel ends with CURRENT_SENSOR scaling computed from its range.
                if (imd.sensorType == SensorType.Current)
                {
                    imd.mainsV = (ushort)numMainsV_IM.Value;

                    // CALCULATIONS TO DETERMINE SCALAR AND OFFSET. THIS DOESN'T USE THE LEGACY SCHEME, THIS IS THE COMP!
                    decimal scalar = -1.0M;
                    // The -1 starting values remain only if the range matches none of the six
                    // cases below.
                    int offset = -1;
                    switch (imd.sensorRange)
                    {
                        case SensorRange.Current_010_100:
                            scalar = 1M / 10M;
                            offset = 0;
                            break;
                        case SensorRange.Current_010_150:
                            scalar = 15M / 100M;
                            offset = 0;
                            break;
                        case SensorRange.Current_010_200:
                            scalar = 20M / 100M;
                            offset = 0;
                            break;
                        case SensorRange.Current_420_100:
                            // Example: Current_420_100 gives scalar 1/16 = 0.0625 and offset -250.
                            scalar = 1M / 16M;
                            offset = -250;
                            break;
                        case SensorRange.Current_420_150:
                            scalar = 15M / 160M;
                            offset = -375;
                            break;
                        case SensorRange.Current_420_200:
                            scalar = 20M / 160M;
                            offset = -500;
                            break;
                    }
                    // Combo index 0 keeps the plain scalar and offset. Any later index multiplies
                    // both by mainsV/1000.
                    if (cmbEngUnits_Current_IM.SelectedIndex > 0)
                    {
                        scalar *= numMainsV_IM.Value / 1000;
                        // Example: with mains 230 the factor is 0.23, so -250 * 0.23 = -57.5, and
                        // the int cast truncates that to -57. The scalar 0.0625 becomes 0.014375.
                        offset = (int)(offset * (numMainsV_IM.Value / 1000));
                    }
                    imd.scaleOffsetType = ScaleOffsetType.CURRENT_SENSOR;
                    imd.scaleOffsetConfigAltered = true;
                    imd.scalar = (float)scalar;
                    imd.offset = offset;

                }

                // V2 COMPATIBILITY HACKING
                if (Statix.deviceAlt.isSentryOrMerlinV2Plus)
                {
                    // Tare saving is forced off whenever tare is disabled, so a stale
                    // save-on-reset choice cannot remain active.
                    Statix.deviceAlt.enableTare = (pnlEnableZeroSwitch.Tag.ToString() == "1");
                    if (Statix.deviceAlt.enableTare) // this is is set as always false on boot Interrogate() in the main form menu (where the checkbox for these items is now removed), needed for this to function properly for V2
                        Statix.deviceAlt.saveTareValOnReset = (cmbSaveZero.SelectedIndex == 1);
                    else
                        Statix.deviceAlt.saveTareValOnReset = false;
                }

                // LIMIT OUTPUT -> out of range fail safe

                if (Statix.device.deviceType == Define.ProductInfo.DeviceType.NIMBUS_IOT_SWITCH || chkLimitOut.Checked)
                {
                    // NIMBUS_IOT_SWITCH always stores limits, even if the checkbox is clear.
                    imd.limitOutChecked = true;
                    decimal conversionToIntForm = (decimal)Math.Pow(10, 4); // we know it's a flow rate or some other formatted value, thus 4 dp by the notation below (.0001)
                    // Example: a minimum of 1.5 becomes 15000. A value of 5 would give 50000 and
                    // is clamped to 32767. Values beyond the int range make the decimal-to-int
                    // cast throw instead.
                    int tryFitScaledValInRange = (int)(numLimitOut_Min.Value * conversionToIntForm);
                    if (tryFitScaledValInRange > 32767)
                        tryFitScaledValInRange = 32767;
                    if (tryFitScaledValInRange < -32768)
                        tryFitScaledValInRange = -32768;
                    imd.limitOutMin = (short)tryFitScaledValInRange;
                    conversionToIntForm = (decimal)Math.Pow(10, 4);
                    tryFitScaledValInRange = (int)(numLimitOut_Max.Value * conversionToIntForm);
                    if (tryFitScaledValInRange > 32767)
                        tryFitScaledValInRange = 32767;
                    if (tryFitScaledValInRange < -32768)
                        tryFitScaledValInRange = -32768;
                    imd.limitOutMax = (short)tryFitScaledValInRange;
                }
                else // user unchecked
                {
                    // Clearing the limit stores the full signed 16-bit span as min and max.
                    imd.limitOutChecked = false;
                    imd.limitOutMin = -32768;
                    imd.limitOutMax = 32767;
                }

                // OUTPUT PARAMETERS

                if (Statix.device.deviceType == Define.ProductInfo.DeviceType.NIMBUS_IOT_SWITCH_PLUS || Statix.device.deviceType == Define.ProductInfo.DeviceType.NIMBUS_IOT_SWITCH_PLUS_LATCHING_RELAY)
                {
                    // Only the two Plus device types take the mode from the combo. An index
                    // matching none of the four keeps the previous outputMode. All other devices
                    // are pinned to 4-20 mA.
                    if (cmbOutputMode.SelectedIndex == aoIndex_mA_0to20) imd.outputMode = AOMode.mA_0to20;
                    else if (cmbOutputMode.SelectedIndex == aoIndex_mA_4to20) imd.outputMode = AOMode.mA_4to20;
                    else if (cmbOutputMode.SelectedIndex == aoIndex_V_0to10) imd.outputMode = AOMode.V_0to10;
                    else if (cmbOutputMode.SelectedIndex == aoIndex_V_neg10to10) imd.outputMode = AOMode.V_neg10to10;
                }
                else imd.outputMode = AOMode.mA_4to20;

                // On isMerlinSentry the mapping goes to device-wide fields, not to the channel.
                // The outputMode set just above decides whether the mA or the mV set of fields is
                // written.
                if (Statix.device.isMerlinSentry)
                {
                    // it's not really a map to input value, but that's what it's called ... until later
                    short inZero = (short)(numInZero_Output.Value * (decimal)Math.Pow(10, numInZero_Output.DecimalPlaces));
                    short inFull = (short)(numInFull_Output.Value * (decimal)Math.Pow(10, numInFull_Output.DecimalPlaces));
                    // Each box value is scaled by its own decimal places, so 12.5 shown with 1 dp
                    // is stored as 125. The ushort casts throw on negative values or values above
                    // 65535, and the save then returns false.
                    ushort outZero = (ushort)(numOutZero_Output.Value * (decimal)Math.Pow(10, numOutZero_Output.DecimalPlaces));
                    ushort outFull = (ushort)(numOutFull_Output.Value * (decimal)Math.Pow(10, numOutFull_Output.DecimalPlaces));
                    if (imd.outputMode == AOMode.mA_4to20 || imd.outputMode == AOMode.mA_0to20)
                    {
                        Statix.deviceAlt.inputZeroAO_mA = inZero;
                        Statix.deviceAlt.inputFullAO_mA = inFull;
                        Statix.deviceAlt.outputZeroAO_mA = outZero;
                        Statix.deviceAlt.outputFullAO_mA = outFull;
                    }
                    else
                    {
                        Statix.deviceAlt.inputZeroAO_mV = inZero;
                        Statix.deviceAlt.inputFullAO_mV = inFull;
                        Statix.deviceAlt.outputZeroAO_mV = outZero;
                        Statix.deviceAlt.outputFullAO_mV = outFull;
                    }
                }
                else if (Statix.device.deviceType == Define.ProductInfo.DeviceType.NIMBUS_IOT_SWITCH || Statix.device.deviceType == Define.ProductInfo.DeviceType.NIMBUS_IOT_SWITCH_LATCHING_RELAY)
                {
                    // IoT switches store only the two input end points, as unscaled floats.
                    // Transmitters below also store the two output end points.
                    imd.output_zeroIn = (float)numInZero_Output.Value;
                    imd.output_fullIn = (float)numInFull_Output.Value;
                }
                else if (Statix.device.isTransmitter)
                {
                    imd.output_zeroIn = (float)numInZero_Output.Value;
                    imd.output_fullIn = (float)numInFull_Output.Value;
                    imd.output_zeroOut = (float)numOutZero_Output.Value;
                    imd.output_fullOut = (float)numOutFull_Output.Value;
                }

                // OUTPUT FAIL STATES
                if (Statix.deviceAlt.isTransmitter)
                {
                    // Combo index 1 means HIGH; any other index, including no selection, means
                    // LOW.
                    imd.sensorFail = (SensorFail)(cmbOutputFailState.SelectedIndex == 1 ? (int)SensorFail.HIGH : (int)SensorFail.LOW);
                }
                else if (Statix.deviceAlt.isSentryOrMerlinV2Plus)
                {
                    Statix.deviceAlt.aoFailHigh = (cmbOutputFailState.SelectedIndex == 1);
                }

                // This is reached only when every step above succeeded, so the UI is marked as
                // saved only after a complete save.
                currentUIaltered = false;
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Plots the input list and output list on two panes, with point n at x = n + 1. It then
        /// sets each pane's y scale and forces both controls to repaint. Any exception ends the
        /// redraw silently.
        /// </summary>
        public void DrawGraph(bool firstTime, List<decimal> decListInputVals, List<decimal> decListOutputVals)
        {
            try
            {
                // The channel is read from Statix.device, not from the deviceAlt copy that
                // SaveUItoDataClass writes. If the selected channel is not found, nothing is
                // drawn.
                int imIndex = Statix.device.GetIMdataIndexUsingChanNum(selChannel);
                if (imIndex == -1) { return; }
                IMDataClass imd = Statix.device.listIMdata[imIndex];

                ZedGraph.GraphPane iPane = zgcInput.GraphPane;
                ZedGraph.GraphPane oPane = zgcOutput.GraphPane;

                // Turning off automatic magnitude keeps the input axis labels in the exact format
                // string set below.
                iPane.YAxis.Scale.MagAuto = false; // was causing an auto round 2 dp or something to become active : used to work in the age of .NET 2 but might not be if it breaks

                foreach (ZedGraph.GraphPane pane in new List<ZedGraph.GraphPane> { iPane, oPane })
                {
                    ZedGraph.Label pTitle = pane.Title;
                    ZedGraph.AxisLabel xTitle = pane.XAxis.Title;
                    ZedGraph.AxisLabel yTitle = pane.YAxis.Title;

                    // Only the y-axis scale labels stay visible. The x-axis scale, axis titles and
                    // pane title are hidden on both panes.
                    pane.XAxis.Scale.IsVisible = yTitle.IsVisible = xTitle.IsVisible = pTitle.IsVisible = false;

                    // The multiplier is -0.12, so the font size is 90 - 0.12 * Height. Example:
                    // Height 500 gives 30. Height 700 gives 6, which is raised to the minimum of
                    // 10.
                    decimal multiplier = new decimal(12, 0, 0, true, 2);
                    int addend = 90;
                    int size = (int)(this.Height * multiplier + addend);

                    if (size < 10) { size = 10; }
                    if (size > 40) { size = 40; }

                    pane.YAxis.Scale.FontSpec.Size = (float)size;

                    string format = "";

                    if (pane == oPane)
                    {
                        format = "#,0.000"; // hardcode this one w/ 3 dp on IM side - to mimick 16-bit outputs
                    }
                    else
                    {
                        format = "#,0";

                        // Example: decimalPlaces 2 gives "#,0.00"; 0 leaves "#,0".
                        if (imd.decimalPlaces > 0)
                        {
                            format += ".";

                            for (int k2 = 0; k2 < imd.decimalPlaces; k2++)
                            {
                                format += "0";
                            }
                        }
                    }

                    pane.YAxis.Scale.Format = format;

                    pane.YAxis.MinorGrid.IsVisible = true;
                    pane.Margin.Left = 10;
                    pane.Margin.Top = 30;
                    pane.Margin.Bottom = 20;
                    pane.Margin.Right = 32;
                    pane.Legend.IsVisible = false;

                    // data
                    ZedGraph.PointPairList plot = new ZedGraph.PointPairList();
                    if (pane == iPane)
                    {
                        for (int counter = 0; counter < decListInputVals.Count; counter++)
                        {
                            plot.Add(new ZedGraph.PointPair((double)counter + 1, (double)decListInputVals[counter]));
                        }
                    }
                    else if (pane == oPane)
                    {
                        for (int counter = 0; counter < decListOutputVals.Count; counter++)
                        {
                            plot.Add(new ZedGraph.PointPair((double)counter + 1, (double)decListOutputVals[counter]));
                        }
                    }

                    // Clearing the curves first makes each call replace the plotted series instead
                    // of stacking new lines on old ones.
                    pane.CurveList.Clear();
                    Color col = (pane == iPane ? clrInputGraphLine : clrOutputGraphLine);
                    ZedGraph.LineItem curve = pane.AddCurve(null, plot, col, ZedGraph.SymbolType.Default);

                    // Both panes get a light gray border and outer fill with a white plotting
                    // area.
                    int grayInterval = 245;
                    pane.Border.Color = Color.FromArgb(grayInterval, grayInterval, grayInterval);
                    pane.Fill = new ZedGraph.Fill(pane.Border.Color);
                    pane.Chart.Fill = new ZedGraph.Fill(Color.White);
                }

                // These defaults are only used by the last branch below, which passes them by ref.
                int defaultMin = (int)short.MinValue;
                int defaultMax = (int)short.MaxValue;
                // Raw limits and defaults are divided by this to show them in the channel's
                // displayed units.
                decimal divisor = (decimal)Math.Pow(10, imd.decimalPlaces); // the dp setting from the IM channel

                if (imd.sensorType == SensorType.TC || imd.sensorType == SensorType.RTD || imd.sensorType == SensorType.NTC)
                {
                    // Temperature axes follow the data itself. An empty input list makes this
                    // indexing throw, and the catch then ends the redraw with the new curves in
                    // place but the axes and repaint skipped.
                    decimal min = decListInputVals[0], max = decListInputVals[0];

                    for (int counter = 0; counter < decListInputVals.Count; counter++)
                    {
                        if (decListInputVals[counter] < min)
                            min = decListInputVals[counter];
                        if (decListInputVals[counter] > max)
                            max = decListInputVals[counter];
                    }
                    decimal range = max - min;
                    decimal scaledMarginOffset = range * (decimal)0.10;

                    // Example: readings from 20.0 to 25.0 give a 0.5 margin and an axis from 19.5
                    // to 25.5. A flat 21.0 uses the 0.2 floor, giving 20.8 to 21.2.
                    if (scaledMarginOffset < 0.2M)
                        scaledMarginOffset = 0.2M;

                    iPane.YAxis.Scale.Min = (double)(min - scaledMarginOffset);
                    iPane.YAxis.Scale.Max = (double)(max + scaledMarginOffset);
                }
                else if (Statix.device.deviceType == Define.ProductInfo.DeviceType.NIMBUS_IOT_SWITCH)
                {
                    // The axis follows the stored output limits, divided by 10^decimalPlaces. The
                    // min/max swap copes with limits stored in either order.
                    int origMin1 = imd.limitOutMin;
                    int origMax2 = imd.limitOutMax;
                    decimal value1 = (decimal)origMin1 / divisor, value2 = (decimal)origMax2 / divisor;
                    decimal min = (value1 < value2) ? value1 : value2;
                    decimal max = (value2 > value1) ? value2 : value1;
                    decimal range = max - min;
                    decimal scaledMarginOffset = range * (decimal)0.10;

                    // A zero range leaves the previous y scale in place rather than collapsing the
                    // axis.
                    if (range != 0)
                    {
                        iPane.YAxis.Scale.Min = (double)(min - scaledMarginOffset);
                        iPane.YAxis.Scale.Max = (double)(max + scaledMarginOffset);
                    }
                }
                else
                {
                    GetDefaultGraphRangeFromSensorType(imd.sensorType, imd.sensorRange, ref defaultMin, ref defaultMax);

                    // Example: mA_4to20 with 3 dp gives 4000/1000 = 4 and 20000/1000 = 20. The 1.6
                    // margin then sets the axis to 2.4 through 21.6.
                    decimal value1 = (decimal)defaultMin / divisor, value2 = (decimal)defaultMax / divisor;
                    decimal min = value1;
                    decimal max = value2;
                    decimal range = max - min;
                    decimal scaledMarginOffset = range * (decimal)0.10;

                    if (range != 0)
                    {
                        iPane.YAxis.Scale.Min = (double)(min - scaledMarginOffset);
                        iPane.YAxis.Scale.Max = (double)(max + scaledMarginOffset);
                    }
                }

                // Output ranges are defined like this

                decimal outMin = 0;
                decimal outMax = 0;
                if (Statix.device.isTransmitter)
                {
                    // Transmitters take the output span from the first channel in the list,
                    // whatever channel is selected.
                    decimal number1 = (decimal)Statix.device.listIMdata[0].output_zeroOut;
                    decimal number2 = (decimal)Statix.device.listIMdata[0].output_fullOut;
                    outMin = (number1 < number2) ? number1 : number2;
                    outMax = (number2 > number1) ? number2 : number1;
                }
                else if (Statix.device.isMerlinSentry || Statix.device.deviceType == Define.ProductInfo.DeviceType.NIMBUS_IOT_SWITCH)
                {
                    // These devices always show a fixed 4 to 20 output span, which gives 2.4 to
                    // 21.6 after the 10% margin.
                    outMin = 4M;
                    outMax = 20M;
                }
                decimal outRange = outMax - outMin;
                decimal outScaledMarginOffset = outRange * (decimal)0.10;

                // Devices matching neither branch keep outMin and outMax at 0, so the output axis
                // is not rescaled.
                if (outRange != 0)
                {
                    oPane.YAxis.Scale.Min = (double)(outMin - outScaledMarginOffset);
                    oPane.YAxis.Scale.Max = (double)(outMax + outScaledMarginOffset);

                }

                // AxisChange recalculates both axes from the new scales and curves. It must come
                // before the repaint so the drawing uses them.
                zgcInput.AxisChange();
                zgcOutput.AxisChange();


                Define.Utilities.Helper.InvalidateAndRefreshControl(zgcInput); //  https://stackoverflow.com/questions/10311710/difference-between-control-invalidate-and-control-refresh
                Define.Utilities.Helper.InvalidateAndRefreshControl(zgcOutput);

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns raw integer end points, before division by 10^decimalPlaces, for the input axis.
        /// Both outputs start at the full signed 16-bit span. Any type, range or device combination
        /// not matched below keeps that span.
        /// </summary>
        public void GetDefaultGraphRangeFromSensorType(SensorType sensorType, SensorRange sensorRange, ref int minY, ref int maxY)
        {
            minY = short.MinValue;
            maxY = short.MaxValue;

            switch (sensorType)
            {
                // mA ranges not listed here keep the full 16-bit span.
                case SensorType.mA:
                    if (sensorRange == SensorRange.mA_0to20 || sensorRange == SensorRange.mA_0to20_flowRate)
                    {
                        minY = 0;
                        maxY = 20000;
                    }
                    else if (sensorRange == SensorRange.mA_4to20 || sensorRange == SensorRange.mA_4to20_flowRate)
                    {
                        minY = 4000;
                        maxY = 20000;
                    }
                    break;
                case SensorType.V:
                    if (Statix.device.isZenOrZigBeeInputOrTransmitter)
                    {
                        // Transmitters use different end points from other devices for the same
                        // ranges. For example, V_0to100mV spans -20000 to 20000 here but 0 to
                        // 10000 in the branch below.
                        if (Statix.device.isTransmitter)
                        {
                            if (sensorRange == SensorRange.V_0to100mV)
                            {
                                minY = -20000;
                                maxY = 20000;
                            }
                            else if (sensorRange == SensorRange.V_0to100V)
                            {
                                minY = 0;
                                maxY = 5000;
                            }
                            else if (sensorRange == SensorRange.mV_0to200)
                            {
                                minY = -20000;
                                maxY = 20000;
                            }
                            else if (sensorRange == SensorRange.V_0to1)
                            {
                                minY = -1000;
                                maxY = 10000;
                            }
                            else if (sensorRange == SensorRange.V_0to10 || sensorRange == SensorRange.V_0to10_flowRate)
                            {
                                minY = 0;
                                maxY = 10000;
                            }
                            else if (sensorRange == SensorRange.V_neg10to10_DC)
                            {
                                minY = -10000;
                                maxY = 10000;
                            }
                        }
                        else
                        {
                            // Every listed range here spans 0 to 10000, except V_0to18, which
                            // spans 0 to 18000.
                            if (sensorRange == SensorRange.V_0to100mV)
                            {
                                minY = 0;
                                maxY = 10000;
                            }
                            else if (sensorRange == SensorRange.V_0to100V)
                            {
                                minY = 0;
                                maxY = 10000;
                            }
                            else if (sensorRange == SensorRange.mV_0to200)
                            {
                                minY = 0;
                                maxY = 10000;
                            }
                            else if (sensorRange == SensorRange.V_0to1)
                            {
                                minY = 0;
                                maxY = 10000;
                            }
                            else if (sensorRange == SensorRange.V_0to10 || sensorRange == SensorRange.V_0to10_flowRate)
                            {
                                minY = 0;
                                maxY = 10000;
                            }
                            else if (sensorRange == SensorRange.V_0to18)
                            {
                                minY = 0;
                                maxY = 18000;
                            }
                        }
                    }
                    else
                    {
                        // Only these six ranges on isMerlinSentry get their own spans. Any other V
                        // range on that device keeps the full 16-bit default.
                        if (Statix.device.isMerlinSentry && (sensorRange == SensorRange.mV_0to200 || sensorRange == SensorRange.V_0to1 || sensorRange == SensorRange.V_0to10 || sensorRange == SensorRange.V_neg10to10_DC || sensorRange == SensorRange.V_neg10to30_DC || sensorRange == SensorRange.V_300_DC))
                        {
                            if (sensorRange == SensorRange.mV_0to200)
                            {
                                minY = -20000;
                                maxY = 20000;
                            }
                            else if (sensorRange == SensorRange.V_0to1)
                            {
                                minY = -200;
                                maxY = 1000;
                            }
                            else if (sensorRange == SensorRange.V_0to10)
                            {
                                minY = 0;
                                maxY = 10000;
                            }
                            else if (sensorRange == SensorRange.V_neg10to10_DC)
                            {
                                minY = -10000;
                                maxY = 10000;
                            }
                            else if (sensorRange == SensorRange.V_neg10to30_DC)
                            {
                                minY = -10000;
                                maxY = 30000;
                            }
                            else if (sensorRange == SensorRange.V_300_DC)
                            {
                                minY = 0;
                                maxY = 3000;
                            }

                        }
                    }
                    break;
                case SensorType.PULSE:
                    // Both counting ranges use the full positive 16-bit span; the frequency, flow
                    // and RPM ranges use 0 to 20000.
                    if (Statix.device.isZenOrZigBeeInputOrTransmitter)
                    {
                        switch (sensorRange)
                        {
                            case SensorRange.CountFast:
                                minY = 0;
                                maxY = 32767;
                                break;
                            case SensorRange.CountDebounced:
                                minY = 0;
                                maxY = 32767;
                                break;
                            case SensorRange.FreqGen:
                                minY = 0;
                                maxY = 20000;
                                break;
                            case SensorRange.FlowCount:
                                minY = 0;
                                maxY = 20000;
                                break;
                            case SensorRange.FlowRate:
                                minY = 0;
                                maxY = 20000;
                                break;
                            case SensorRange.RPM:
                                minY = 0;
                                maxY = 20000;
                                break;
                        }
                    } else if (Statix.device.isMerlinSentry)
                    {
                        // isMerlinSentry sets spans only for the frequency, flow-rate and RPM
                        // ranges. Its counting ranges keep the full default.
                        switch (sensorRange)
                        {
                            case SensorRange.FreqGen:
                                minY = 0;
                                maxY = 20000;
                                break;
                            case SensorRange.FlowRate:
                                minY = 0;
                                maxY = 20000;
                                break;
                            case SensorRange.RPM:
                                minY = 0;
                                maxY = 20000;
                                break;
                        }
                    }
                
                    break;
                case SensorType.POT:
                    if (Statix.device.isZenOrZigBeeInputOrTransmitter)
                    {
                        if (sensorRange == SensorRange.POT_0to1)
                        {
                            minY = 0;
                            maxY = 10000;
                        }
                        else if (sensorRange == SensorRange.POT_0to18)
                        {
                            minY = 0;
                            maxY = 18000;
                        }
                    }
                    else if (Statix.device.isMerlinSentry)
                    {
                        // The POT modes get exactly the default span again.
                        if (sensorRange == SensorRange.POT_MODE_1 || sensorRange == SensorRange.POT_MODE_2 || sensorRange == SensorRange.POT_MODE_3)
                        {
                            minY = -32768;
                            maxY = 32767;
                        }
                    }
                    break;
                case SensorType.Current: // handled in interrog to retrieve scalar and offset, so it's back to default
                    // Every Current range ends with the full 16-bit span, because the inner switch
                    // assigns nothing.
                    minY = -32768;
                    maxY = 32767;

                    switch (sensorRange)
                    {
                        case SensorRange.Current_010_100: // implemented: these values are calculated already
                            break;
                        case SensorRange.Current_010_150:
                            break;
                        case SensorRange.Current_010_200:
                            break;
                        case SensorRange.Current_420_100:
                            break;
                        case SensorRange.Current_420_150:
                            break;
                        case SensorRange.Current_420_200:
                            break;
                    }
                    break;
                case SensorType.Atten:
                    // Both attenuation ranges span 0 to 10000 raw; their displayed end points
                    // differ only by decimalPlaces.
                    if (sensorRange == SensorRange.Atten_1dp)
                    {
                        minY = 0;
                        maxY = 10000;
                    }
                    else if (sensorRange == SensorRange.Atten_2dp)
                    {
                        minY = 0;
                        maxY = 10000;
                    }
                    break;
            }
        }

        // adjust units text left/right to follow AO value 4-18 etc
        public void lblAOVal_TextChanged(object sender, EventArgs e)
        {
            // The unit label is placed 7 pixels right of the value label's right edge and 2 pixels
            // lower. It therefore moves whenever the value text changes width.
            lblAOValUnit.Location = new Point(lblAOVal.Location.X + lblAOVal.Width + 7, lblAOVal.Location.Y + 2);
        }
    }
}
