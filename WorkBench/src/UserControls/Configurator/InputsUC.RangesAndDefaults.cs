/*
 * Builds the choices and defaults for an input channel's range settings in the configurator. When
 * the sensor type changes, the range combobox is refilled through the mapInputRangeType mapper.
 * The user's selections are then read back as a SensorType and SensorRange pair. That pair drives
 * the default decimal places, the default scaling label and limits, the default output span and
 * the unit text. The scaling-mode and fail-state comboboxes are also rebuilt here, and the
 * clamping panel is folded or expanded. Most choices branch on the device flags exposed by
 * Statix.device.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Define.Utilities;
using Define.ProductInfo;
using WorkBench.DataClasses;
using WorkBench.UI;
using WorkBench.UI.Configurator;
using Define.UICommon;

namespace WorkBench.UserControls.Configurator
{
    public partial class InputsUC : BaseChannelClassUC
    {
        #region End Weld Verification

        /// <summary>
        /// Fills the range combobox for the given sensor type and sets the caption above it to suit
        /// that type. The mapper is cleared first, items are staged with AddItem, and the staged
        /// list is pushed to the combobox only once, at the end.
        /// </summary>
        private void SetupInputRangeCmbFromType(SensorType sensorType)
        {
            //clear and if needed re-populate the input range comboboxs
            mapInputRangeType.ClearItems();

            // Each case stages items in display order, so the item's position in the combobox
            // follows the order of the AddItem calls below.
            switch (sensorType)
            {
                // Returns before AddItemsToCombobox, so the mapper stays cleared and nothing is
                // pushed to the combobox for this type.
                case SensorType.NULL:
                    MyMessageBox.Show("Error getting configuration data", MyMessageBox.Icons.CROSS);
                    return;

                case SensorType.TC:
                    {
                        lblInputRange.Text = "Sensor Type";
                        mapInputRangeType.AddItem("J type", SensorRange.J);
                        mapInputRangeType.AddItem("K type", SensorRange.K);
                        mapInputRangeType.AddItem("R type", SensorRange.R);
                        mapInputRangeType.AddItem("S type", SensorRange.S);
                        mapInputRangeType.AddItem("T type", SensorRange.T);
                        mapInputRangeType.AddItem("B type", SensorRange.B);
                        mapInputRangeType.AddItem("N type", SensorRange.N);
                        mapInputRangeType.AddItem("E type", SensorRange.E);
                        break;
                    }
                case SensorType.RTD:
                    {
                        lblInputRange.Text = "Sensor Type";
                        // The RTD list depends on the device and on the channel's most recent IM
                        // data, so it is built in its own method. That method clears the mapper
                        // again and pushes its own list.
                        this.AddRTDTypesToComboBox();
                        break;
                    }
                case SensorType.NTC:
                    {
                        lblInputRange.Text = "Sensor Type";
                        mapInputRangeType.AddItem("10K (Beta 3984)", SensorRange.NTC_1);
                        mapInputRangeType.AddItem("10K (Beta 3435)", SensorRange.NTC_2);
                        mapInputRangeType.AddItem("SHS-A5", SensorRange.NTC_SHS_A5);
                        break;
                    }
                case SensorType.mA:
                    {
                        lblInputRange.Text = "Input Range";
                        // Each mA item carries a second, flow-rate range.
                        // GetSensorTypeAndRangeFromCurrentUI swaps to that range when the
                        // flow-rate checkbox is ticked. It first checks ContainsType, so the swap
                        // only happens when the mapper holds that range.
                        mapInputRangeType.AddItem("0-20mA", SensorRange.mA_0to20, SensorRange.mA_0to20_flowRate);
                        mapInputRangeType.AddItem("4-20mA", SensorRange.mA_4to20, SensorRange.mA_4to20_flowRate);
                        break;
                    }
                case SensorType.V:
                    {
                        lblInputRange.Text = "Input Range";
                        // The device checks run in this order and only the first match adds items.
                        // A device that matches none of them gets an empty voltage list.
                        if (Statix.device.deviceType == DeviceType.CloudBlock_T ||
                            Statix.device.deviceType == DeviceType.CloudBlock_L)
                        {
                            // For these two device types the label text and the enum name differ.
                            // GetDefaultScaling and the unit lookup work from the enum value, not
                            // from the label.
                            mapInputRangeType.AddItem("+/-200mV", SensorRange.V_0to100mV);
                            mapInputRangeType.AddItem("-100mV to 1V", SensorRange.V_0to1);
                            mapInputRangeType.AddItem("0-10V", SensorRange.V_0to10);
                            mapInputRangeType.AddItem("+/-10V", SensorRange.V_neg10to10_DC);
                            mapInputRangeType.AddItem("0-50V", SensorRange.V_0to100V);
                        }
                        else if (Statix.device.deviceType == DeviceType.CloudBlock_Flex)
                        {
                            mapInputRangeType.AddItem("0-100mV", SensorRange.V_0to100mV);
                            mapInputRangeType.AddItem("0-10V", SensorRange.V_0to10);
                            mapInputRangeType.AddItem("+/-10V", SensorRange.V_neg10to10_DC);
                        }
                        else if (Statix.device.isZenOrZigBeeInputOrTransmitter)
                        {
                            mapInputRangeType.AddItem("+/-200mV", SensorRange.mV_0to200);
                            mapInputRangeType.AddItem("-200mV to 1V", SensorRange.V_0to1);
                            // Only this device group gets a flow-rate variant on the 0-10V item,
                            // so the V flow-rate swap applies only when this list was built.
                            mapInputRangeType.AddItem("0-10V", SensorRange.V_0to10, SensorRange.V_0to10_flowRate);
                            mapInputRangeType.AddItem("0-18V", SensorRange.V_0to18);
                        }
                        else if (Statix.device.isMerlinSentry)
                        {
                            mapInputRangeType.AddItem("+/-200mV", SensorRange.mV_0to200);
                            mapInputRangeType.AddItem("-200mV to 1V", SensorRange.V_0to1);
                            mapInputRangeType.AddItem("0-10V", SensorRange.V_0to10);
                            mapInputRangeType.AddItem("+/-10V", SensorRange.V_neg10to10_DC);
                            mapInputRangeType.AddItem("-10 to 30V", SensorRange.V_neg10to30_DC);
                            mapInputRangeType.AddItem("0-300V", SensorRange.V_300_DC);
                        }
                        break;
                    }
                case SensorType.PULSE:
                    {
                        lblInputRange.Text = "Input Type";
                        // Only isZen devices get the counter modes. GetDefaultScaling gives
                        // counter modes the label "Counts" and 0 to 100, and gives frequency, flow
                        // rate and RPM 0 to 2000 Hz.
                        if (Statix.device.isZen)
                        {
                            mapInputRangeType.AddItem("General Fast Counter", SensorRange.CountFast);
                            mapInputRangeType.AddItem("General Debounced Counter", SensorRange.CountDebounced);
                            mapInputRangeType.AddItem("General Frequency (0-2000.0Hz)", SensorRange.FreqGen);
                            mapInputRangeType.AddItem("Flow Count", SensorRange.FlowCount);
                            mapInputRangeType.AddItem("Flow Rate  (0-2000.0Hz)", SensorRange.FlowRate);
                            mapInputRangeType.AddItem("RPM  (0-2000.0Hz)", SensorRange.RPM);
                        }
                        else if (Statix.device.isMerlinSentry || Statix.device.isZigbeeInput)
                        {
                            mapInputRangeType.AddItem("General Frequency", SensorRange.FreqGen);
                            mapInputRangeType.AddItem("Flow Rate", SensorRange.FlowRate);
                            mapInputRangeType.AddItem("RPM", SensorRange.RPM);
                        }
                        break;
                    }
                case SensorType.POT:
                    {
                        lblInputRange.Text = "Input Range";
                        if (Statix.device.isZenOrZigBeeInputOrTransmitter)
                        {
                            // The low-range label stays the same on every device. Only the
                            // high-range wording changes, and it depends on whether the device is
                            // a transmitter.
                            string highRangeStr = Statix.device.isTransmitter ? "High Range (<1MΩ)" : "High Range (>2kΩ)";
                            mapInputRangeType.AddItem("Low Range (<2kΩ)", SensorRange.POT_0to1);
                            mapInputRangeType.AddItem(highRangeStr, SensorRange.POT_0to18);
                        }
                        else if (Statix.device.isMerlinSentry)
                        {
                            mapInputRangeType.AddItem("4kΩ to 20kΩ", SensorRange.POT_MODE_1);
                            mapInputRangeType.AddItem("1kΩ to 4kΩ", SensorRange.POT_MODE_2);
                            mapInputRangeType.AddItem("<1kΩ", SensorRange.POT_MODE_3);
                        }
                        break;
                    }
                case SensorType.Current:
                    {
                        lblInputRange.Text = "Sensor Type";
                        // The first item's label depends on the OEM setting. The second item is
                        // added only when the OEM is not the one value checked here, so that OEM
                        // sees a single current-sensor choice.
                        string str_100nA_250nA = Statix.oemComp == OEM_Comp.valnelin ? "INCCT-2151" : "ACCS-420";
                        // Each current item carries three ranges.
                        // GetSensorTypeAndRangeFromCurrentUI later passes the selected range index
                        // and the jump-range index to GetSpecificItemType, which returns one of
                        // them.
                        mapInputRangeType.AddItem(str_100nA_250nA, SensorRange.Current_420_100, SensorRange.Current_420_150, SensorRange.Current_420_200);
                        if (Statix.oemComp != OEM_Comp.valnelin)
                        {
                            mapInputRangeType.AddItem("ACCS-010", SensorRange.Current_010_100, SensorRange.Current_010_150, SensorRange.Current_010_200);
                        }
                        break;
                    }
                case SensorType.Atten:
                    {
                        lblInputRange.Text = "Input Range";
                        mapInputRangeType.AddItem("0-100.00V", SensorRange.Atten_2dp);
                        mapInputRangeType.AddItem("0-1000.0V", SensorRange.Atten_1dp);
                        break;
                    }
            }
            // Pushes the staged items into the combobox. All branches reach this line except the
            // early return for NULL.
            mapInputRangeType.AddItemsToCombobox();
        }

        /// <summary>
        /// Builds the RTD range list from the device flags. For the ZigBee-input/transmitter group
        /// it also uses the channel's latest IM data. The flags are tested in order, so a device
        /// that is both isMerlinSentry and isTransmitter gets the first list.
        /// </summary>
        private void AddRTDTypesToComboBox()
        {
            //this is only called when sensor type changes and the input range is RTD based
            IMDataClass curData = DataClassHelper.GetMostRecentIMdata(selChannel, Statix.device, Statix.deviceAlt);

            //clear first and re-add
            mapInputRangeType.ClearItems();


            // A device that matches none of the three checks gets an empty list, which is still
            // pushed to the combobox at the end.
            if (Statix.device.isMerlinSentry)
            {
                //old merlin sentry
                mapInputRangeType.AddItem("Pt100 - 0.1 resolution", SensorRange.PT100_1dp);
                mapInputRangeType.AddItem("Pt1000 - 0.1 resolution", SensorRange.PT1000_1dp);
            }
            else if (Statix.device.isTransmitter)
            {
                // Transmitters offer DIN and JIS variants and a copper element instead of the
                // resolution-based choices.
                mapInputRangeType.AddItem("Pt100 DIN", SensorRange.PT100_1dp_DIN);
                mapInputRangeType.AddItem("Pt100 JIS", SensorRange.PT100_1dp_JIS);
                mapInputRangeType.AddItem("CU10", SensorRange.PT100_1dp_CN10);
                mapInputRangeType.AddItem("Pt1000 DIN", SensorRange.PT1000_1dp_DIN);
                mapInputRangeType.AddItem("Pt1000 JIS", SensorRange.PT1000_1dp_JIS);
            }
            else if (Statix.device.isZenOrZigBeeInputOrTransmitter)
            {
                //zen
                if (curData.imType == IMtype.IN_ISO)
                {
                    // The 0.1-resolution items are added only for an IN_ISO module, and they are
                    // added before the 0.01 items. So an IN_ISO module shows four entries with 0.1
                    // first, and any other module shows only the two 0.01 entries.
                    mapInputRangeType.AddItem("Pt100 - 0.1 resolution", SensorRange.PT100_1dp);
                    mapInputRangeType.AddItem("Pt1000 - 0.1 resolution", SensorRange.PT1000_1dp);
                }

                mapInputRangeType.AddItem("Pt100 - 0.01 resolution", SensorRange.PT100_2dp);
                mapInputRangeType.AddItem("Pt1000 - 0.01 resolution", SensorRange.PT1000_2dp);
            }

            // Pushes the RTD list itself. SetupInputRangeCmbFromType pushes the mapper's contents
            // again after this returns.
            mapInputRangeType.AddItemsToCombobox();
        }

        /// <summary>
        /// Index 0 always holds the fail-low text and index 1 the fail-high text, so the selected
        /// index maps directly onto isFailHigh. For example, isFailHigh = true selects index 1.
        /// </summary>
        private void SetupFailStateCombo(AOMode aoMode, bool isFailHigh)
        {
            cmbOutputFailState.Items.Clear();
            cmbOutputFailState.Items.AddRange(new string[] { Statix.device.GetFailStateDisplayString(aoMode, false),
                            Statix.device.GetFailStateDisplayString(aoMode, true) });
            cmbOutputFailState.SelectedIndex = isFailHigh ? 1 : 0;
        }

        /// <summary>
        /// Rebuilds the scaling-mode combobox from the three show flags. It records where each
        /// option landed in factoryScaleInd, customScaleInd and twoPointInd, then selects the
        /// option that matches scaleOffsetType.
        /// </summary>
        private void FormatScalingPanel(bool showDefault, bool showCustom, bool show2pt, ScaleOffsetType scaleOffsetType)
        {

            string stDefault = "Default (1:1)";
            string stCustom = "Custom Scaling/Offset";
            string st2pt = "Live 2-Point Calibration";

            // Reads the channel's stored sensor type and range, not the UI selection, so the
            // default label reflects the saved configuration.
            IMDataClass curData = DataClassHelper.GetMostRecentIMdata(selChannel, Statix.device, Statix.deviceAlt);

            decimal defMin = 0, defMax = 0;
            // Only the label is used here. If GetDefaultScaling has no entry for the type and
            // range, the label stays "Default (1:1)".
            GetDefaultScaling(curData.sensorType, curData.sensorRange, ref stDefault, ref defMin, ref defMax);

            cmbScalingOffsetMode.Items.Clear();


            //make list of available options
            factoryScaleInd = -1;
            // Each index is -1 when its option is hidden, and otherwise it is that option's
            // position in the combobox. Other code can compare SelectedIndex against these fields.
            customScaleInd = -1;
            twoPointInd = -1;
            List<string> availableOptions = new List<string>();
            if (showDefault)
            {
                // Indexes follow insertion order. For example, showDefault=false with showCustom
                // and show2pt true gives customScaleInd=0, twoPointInd=1 and factoryScaleInd=-1.
                factoryScaleInd = availableOptions.Count;
                availableOptions.Add(stDefault);
            }
            if (showCustom)
            {
                customScaleInd = availableOptions.Count;
                availableOptions.Add(stCustom);
            }
            if (show2pt)
            {
                twoPointInd = availableOptions.Count;
                availableOptions.Add(st2pt);
            }


            // When all three flags are false the combobox stays cleared and nothing is selected.
            if (availableOptions.Count < 1)
            {
            }
            else
            {
                //populate the combobox
                string[] tmp = new string[availableOptions.Count];
                for (int i = 0; i < availableOptions.Count; i++)
                {
                    tmp[i] = availableOptions[i];
                }
                cmbScalingOffsetMode.Items.AddRange(tmp);



                //select the appropriately displayed mode
                int indToUse = -1;
                if (scaleOffsetType == ScaleOffsetType.FACTORY)
                {
                    // POT channels stored with FACTORY scaling show the two-point option instead
                    // of the default one. If that option is hidden, the index is -1 and no
                    // selection is made.
                    indToUse = (curData.sensorType == SensorType.POT) ? twoPointInd : factoryScaleInd;
                }
                else if (scaleOffsetType == ScaleOffsetType.TWOPOINT_INIT ||
                    scaleOffsetType == ScaleOffsetType.TWOPOINT_CUSTOM)
                {
                    indToUse = twoPointInd;
                }
                else //including 2-pt reset initial setting
                {
                    // Every other ScaleOffsetType value, including the two-point reset setting,
                    // shows as custom scaling.
                    indToUse = customScaleInd;
                }

                // A hidden option gives -1, so nothing is selected. For example, FACTORY on a
                // non-POT channel with showDefault=false leaves SelectedIndex unchanged after the
                // clear.
                if (indToUse != -1 && indToUse < cmbScalingOffsetMode.Items.Count)
                {
                    cmbScalingOffsetMode.SelectedIndex = indToUse;
                }

            }//else
        }

        /// <summary>
        /// Folds or expands the output clamping panel. It resizes the panel, shows or hides the
        /// min/max labels and inputs, and swaps the arrow icon to match.
        /// </summary>
        private void ToggleClampingPanel(bool showControls)
        {

            // The panel keeps its width. Only the height switches between the collapsed 26-pixel
            // and expanded 70-pixel sizes.
            int heightToUse = 26;
            if (showControls)
            {
                heightToUse = 70;

            }

            pnlClamping.Size = new System.Drawing.Size(pnlClamping.Width, heightToUse);


            Label[] lbls = { lblLimitOut_Min, lblLimitOut_Max };
            Control[] controls = { numLimitOut_Min, numLimitOut_Max };

            foreach (Label lbl in lbls)
            {
                lbl.Visible = showControls;

            }
            foreach (Control ctrl in controls)
            {
                ctrl.Visible = showControls;

            }

            //toggle image
            string filename = showControls ? "icon_Arrow_Collapse.png" : "icon_Arrow_Expand.png";
            // The folder path and the file name are joined with no separator, so filePath_Gen must
            // end with one. The icon is loaded from disk on each toggle, and Image.FromFile throws
            // if the file is missing.
            pbShowHideClamping.Image = System.Drawing.Image.FromFile(Statix.filePath_Gen + filename);

        }

        /// <summary>
        /// Translates the current combobox selections into the SensorType and SensorRange pair used
        /// by the scaling, DP and unit lookups. Callers pass both values in as NULL first. If
        /// reading a selection throws, whatever was assigned before the throw is kept.
        /// </summary>
        private void GetSensorTypeAndRangeFromCurrentUI(ref SensorType sensorType, ref SensorRange sensorRange)
        {
            //gets the seleted item from both combobox from ComboBoxMapper helper and translates
            //into office types using the index

            if (Statix.device.isNimbusIoTBridge)
            {
                // Nimbus bridges take both values from inputType rather than from the comboboxes.
                IMDataClass.GetNimbusInput(inputType, ref sensorType, ref sensorRange);
            }
            else
            {

                try
                {
                    // The first mode combobox can hold the grouping value TEMP_CATEGORY instead of
                    // a concrete type. In that case the concrete temperature type comes from the
                    // second mode combobox.
                    sensorType = mapInputMode1.selectedItem;

                    //just in case its a nimbus or ice we do a little switch
                    if (sensorType == SensorType.TEMP_CATEGORY)
                    {
                        sensorType = mapInputMode2.selectedItem;
                    }
                    sensorRange = mapInputRangeType.selectedItem;
                }
                catch (Exception ex)
                {
                    //for now we just eat it. Later we can setup proper setFormStatus
                }
            }

            //check for flow rate checkbox
            if (sensorType == SensorType.mA && chkFlowRateInput.Checked)
            {
                // The flow-rate checkbox swaps a base range for its flow-rate twin only when the
                // mapper holds that twin. For example, 4-20mA with the box ticked becomes
                // mA_4to20_flowRate, while any other mA range is left as it is.
                if (sensorRange == SensorRange.mA_0to20 && mapInputRangeType.ContainsType(SensorRange.mA_0to20_flowRate))
                {
                    sensorRange = SensorRange.mA_0to20_flowRate;
                }
                if (sensorRange == SensorRange.mA_4to20 && mapInputRangeType.ContainsType(SensorRange.mA_4to20_flowRate))
                {
                    sensorRange = SensorRange.mA_4to20_flowRate;
                }
            }
            if (sensorType == SensorType.V && chkFlowRateInput.Checked)
            {
                // The 0-10V flow-rate twin is only staged for the ZigBee-input/transmitter list.
                // On other devices ContainsType fails and the plain range is kept.
                if (sensorRange == SensorRange.V_0to10 && mapInputRangeType.ContainsType(SensorRange.V_0to10_flowRate))
                {
                    sensorRange = SensorRange.V_0to10_flowRate;
                }
            }
            if (sensorType == SensorType.Current)
            {
                try
                {
                    // For current sensors the range also depends on the jump-range combobox. The
                    // plain selectedItem read above is replaced with the range chosen by both
                    // indexes.
                    sensorRange = mapInputRangeType.GetSpecificItemType(cmbInputRange.SelectedIndex, cmbJumpRange_IM.SelectedIndex);
                }
                catch (Exception ex)
                {
                    //for now we just eat it. Later we can setup proper setFormStatus
                }
            }
        }

        /// <summary>
        /// Works out the default decimal places for the input type and range now selected in the
        /// UI, then applies them. Zen devices set the DP combobox directly, and other devices go
        /// through DPChanged_MerlinSentry.
        /// </summary>
        private void GetNewDPAndAssignToDPControl()
        {
            //see if input output range combo box combination means we need to change the DP
            int newDP = 0;

            SensorType sensorTypeFromUI = SensorType.NULL;
            SensorRange sensorRangeFromUI = SensorRange.NULL;

            //get current input type and range
            GetSensorTypeAndRangeFromCurrentUI(ref sensorTypeFromUI, ref sensorRangeFromUI);

            //get new DP
            IMDataClass.GetDefaultDPFromSensorTypeAndRange(Statix.device, sensorTypeFromUI, sensorRangeFromUI, ref newDP);

            if (Statix.device.isZen)
            {
                // The DP value is used directly as the combobox index, so cmbDP_IM must list DP
                // values in order from zero. An index beyond the list makes the assignment throw.
                cmbDP_IM.SelectedIndex = newDP;
            }
            else
            {
                DPChanged_MerlinSentry(newDP);
            }
        }

        /// <summary>
        /// Returns the default scaling label and its min and max for a sensor type and range. Min
        /// and max are reset to 0 and 100 first. Any type or range without a matching branch keeps
        /// those values and leaves the caller's label unchanged.
        /// </summary>
        private void GetDefaultScaling(SensorType sensorType, SensorRange sensorRange, ref string stDefault, ref Decimal min, ref Decimal max)
        {
            min = 0;
            max = 100;

            switch (sensorType)
            {
                case SensorType.mA:
                    // The base and flow-rate mA ranges share one default, so ticking the flow-rate
                    // box does not change the scaling.
                    if (sensorRange == SensorRange.mA_0to20 || sensorRange == SensorRange.mA_0to20_flowRate)
                    {
                        stDefault = "mA (0.000 to 20.000)";
                        min = 0;
                        max = 20;
                    }
                    else if (sensorRange == SensorRange.mA_4to20 || sensorRange == SensorRange.mA_4to20_flowRate)
                    {
                        stDefault = "mA (4.000 to 20.000)";
                        min = 4;
                        max = 20;
                    }
                    break;
                case SensorType.V:
                    {
                        // Transmitters map some ranges differently. For example, V_0to1 gives -0.1
                        // to 1 on a transmitter and -0.2 to 1 elsewhere, and V_0to100V gives 0 to
                        // 50 rather than 0 to 100. Ranges with no transmitter branch, such as
                        // V_0to18, fall back to 0 to 100.
                        if(Statix.device.isTransmitter)
                        {
                            //we use different defaults for the transmitter as user has seen these for years 
                            if (sensorRange == SensorRange.V_0to100mV)
                            {
                                stDefault = "mV (-200.00 to 200.00)";
                                min = -200;
                                max = 200;
                            }
                            else if (sensorRange == SensorRange.V_0to100V)
                            {
                                stDefault = "V (0.00 to 50.00)";
                                min = 0;
                                max = 50;
                            }
                            else if (sensorRange == SensorRange.mV_0to200)
                            {
                                stDefault = "mV (-200.00 to 200.00)";
                                min = -200;
                                max = 200;
                            }
                            else if (sensorRange == SensorRange.V_0to1)
                            {
                                stDefault = "V (-0.1000 to 1.0000)";
                                min = Decimal.Negate(0.1M);
                                max = 1;
                            }
                            else if (sensorRange == SensorRange.V_0to10 || sensorRange == SensorRange.V_0to10_flowRate)
                            {
                                stDefault = "V (0.000 to 10.000)";
                                min = 0;
                                max = 10;
                            }
                            else if (sensorRange == SensorRange.V_neg10to10_DC)
                            {
                                stDefault = "V (-10.000 to 10.000)";
                                min = -10;
                                max = 10;
                            }
                        }
                        else
                        {
                            if (sensorRange == SensorRange.V_0to100mV)
                            {
                                stDefault = "mV (0.000 to 100.00)";
                                min = 0;
                                max = 100;
                            }
                            else if (sensorRange == SensorRange.V_0to100V)
                            {
                                stDefault = "V (0.000 to 100.00)";
                                min = 0;
                                max = 100;
                            }
                            else if (sensorRange == SensorRange.mV_0to200)
                            {
                                stDefault = "mV (-200.00 to 200.00)";
                                min = -200;
                                max = 200;
                            }
                            else if (sensorRange == SensorRange.V_0to1)
                            {
                                stDefault = "V (-0.200 to 1.000)";
                                min = Decimal.Negate(0.2M);
                                max = 1;
                            }
                            else if (sensorRange == SensorRange.V_0to10 || sensorRange == SensorRange.V_0to10_flowRate)
                            {
                                stDefault = "V (0.000 to 10.000)";
                                min = 0;
                                max = 10;
                            }
                            else if (sensorRange == SensorRange.V_neg10to10_DC)
                            {
                                stDefault = "V (-10.000 to 10.000)";
                                min = -10;
                                max = 10;
                            }
                            else if (sensorRange == SensorRange.V_neg10to30_DC)
                            {
                                stDefault = "V (-10.000 to 30.000)";
                                min = -10;
                                max = 30;
                            }
                            else if (sensorRange == SensorRange.V_0to18)
                            {
                                stDefault = "V (0.000 to 18.000)";
                                min = 0;
                                max = 18;
                            }
                            else if (sensorRange == SensorRange.V_300_DC)
                            {
                                stDefault = "V (0.0 to 300.0)";
                                min = 0;
                                max = 300;
                            }
                        }
                        
                        break;
                    }
               
                case SensorType.PULSE:
                    {
                        // Counting modes use 0 to 100 and the frequency-based modes use 0 to 2000.
                        // Any other pulse range keeps the 0 to 100 reset and the caller's label.
                        switch (sensorRange)
                        {
                            case SensorRange.CountFast:
                                stDefault = "Counts";
                                min = 0;
                                max = 100;
                                break;
                            case SensorRange.CountDebounced:
                                stDefault = "Counts";
                                min = 0;
                                max = 100;
                                break;
                            case SensorRange.FreqGen:
                                stDefault = "Hz (0.0 to 2000.0)";
                                min = 0;
                                max = 2000;
                                break;
                            case SensorRange.FlowCount:
                                stDefault = "Counts";
                                min = 0;
                                max = 100;
                                break;
                            case SensorRange.FlowRate:
                                stDefault = "Hz (0.0 to 2000.0)";
                                min = 0;
                                max = 2000;
                                break;
                            case SensorRange.RPM:
                                stDefault = "Hz (0.0 to 2000.0)";
                                min = 0;
                                max = 2000;
                                break;
                        }


                    }
                    break;
                // No label or limit is set for POT or Current ranges, so they keep the 0 to 100
                // reset and the caller's label.
                case SensorType.POT:
                    if (Statix.device.isZenOrZigBeeInputOrTransmitter)
                    {
                        if (sensorRange == SensorRange.POT_0to1)
                        {
                        }
                        else if (sensorRange == SensorRange.POT_0to18)
                        {
                        }
                    }
                    else if (Statix.device.isMerlinSentry)
                    {
                        if (sensorRange == SensorRange.POT_MODE_1)
                        {
                        }
                        else if (sensorRange == SensorRange.POT_MODE_2 ||
                            sensorRange == SensorRange.POT_MODE_3)
                        {
                        }
                    }
                    break;
                case SensorType.Current:
                    switch (sensorRange)
                    {
                        case SensorRange.Current_010_100:
                        case SensorRange.Current_010_150:
                        case SensorRange.Current_010_200:
                        case SensorRange.Current_420_100:
                        case SensorRange.Current_420_150:
                        case SensorRange.Current_420_200:
                            break;
                    }
                    break;
                case SensorType.Atten:

                    // Each attenuator range gets a label whose decimal places match it: one place
                    // up to 1000 V, two places up to 100 V.
                    if (sensorRange == SensorRange.Atten_1dp)
                    {
                        stDefault = "V (0.0 to 1000.0)";
                        min = 0; max = 1000;
                    }
                    else if (sensorRange == SensorRange.Atten_2dp)
                    {
                        stDefault = "V (0.00 to 100.00)";
                        min = 0; max = 100;
                    }
                    break;
            }


        }

        /// <summary>
        /// Presets the output zero and full-scale inputs to the default span for the input
        /// currently selected. It also sizes those inputs and the offset trim for the default
        /// decimal places. Devices outside the supported group return at once and keep their
        /// current values.
        /// </summary>
        private void SetDefaultOutputRanges()
        {

            //only the Merlins, Transmitters and the CloudBlock supports this right now
            if (!Statix.device.isMerlinSentry &&
                Statix.device.deviceType != DeviceType.CloudBlock_T2 &&
                Statix.device.deviceType != DeviceType.CloudBlock_L2 &&
                !Statix.device.isTransmitter)
                return;


            SensorType sensorType = SensorType.NULL;
            SensorRange sensorRange = SensorRange.NULL;

            //based on current range, give min and max default scaling factors
            GetSensorTypeAndRangeFromCurrentUI(ref sensorType, ref sensorRange);


            //give numControls the proper decimal place first
            int out_DP = 0;
            IMDataClass.GetDefaultDPFromSensorTypeAndRange(Statix.device, sensorType, sensorRange, ref out_DP);
            // The offset trim is always limited to the signed 16-bit range, whatever the device.
            Helper.SetupNumControlForDP(numOffsetTrim, out_DP, -32768L, 32767L);

            if (Statix.device.deviceType == DeviceType.CloudBlock_T2 ||
                Statix.device.deviceType == DeviceType.CloudBlock_L2 || Statix.device.isTransmitter)
            {
                // These device types accept a much wider output span than the signed 16-bit limits
                // used for the rest.
                Helper.SetupNumControlForDP(numInZero_Output, out_DP, -999999999, 999999999);
                Helper.SetupNumControlForDP(numInFull_Output, out_DP, -999999999, 999999999);
            }
            else
            {
                Helper.SetupNumControlForDP(numInZero_Output, out_DP, -32768L, 32767L);
                Helper.SetupNumControlForDP(numInFull_Output, out_DP, -32768L, 32767L);
            }


            //mA should already have 1:1, V needs it and PULSE needs modification depending on mode. Only modify those that I need 
            string defaultStr = ""; Decimal min = 0, max = 100;
            // Only min and max are used here. The label is requested only because
            // GetDefaultScaling fills it through a ref parameter.
            GetDefaultScaling(sensorType, sensorRange, ref defaultStr, ref min, ref max);

            switch (sensorType)
            {
                case SensorType.TC:
                case SensorType.RTD:
                case SensorType.NTC:
                    // Temperature types have no GetDefaultScaling branch, so they reach this line
                    // with the 0 to 100 reset. Those limits are converted to Fahrenheit only when
                    // the temperature combobox shows the Fahrenheit entry.
                    if (cmbTemp.SelectedIndex == cmbTemp_degFIndex)
                    {
                        min = MyConvert.CelciusToFahrenheit(min);
                        max = MyConvert.CelciusToFahrenheit(max);
                    }
                    break;
            }//switch


            // The controls were sized just above. min and max must fall inside the limits
            // SetupNumControlForDP gave them, or setting Value throws.
            numInZero_Output.Value = min;
            numInFull_Output.Value = max;

        }

        /// <summary>
        /// Returns the unit text for a sensor type and range. Temperature types follow the
        /// isCelcius flag. POT and any unlisted type return an empty string.
        /// </summary>
        private string GetDefaultUnitFromSensortypeAndRange(DeviceType deviceType, SensorType sensorType, SensorRange sensorRange, bool isCelcius)
        {


            switch (sensorType)
            {
                case SensorType.TC:
                case SensorType.RTD:
                case SensorType.NTC:
                    if (isCelcius)
                    {
                        return "degC";
                    }
                    else
                    {
                        return "degF";
                    }


                case SensorType.mA:
                    return "mA";

                case SensorType.V:
                    {
                        // Both millivolt ranges report mV, and every other voltage range reports
                        // V. This matches the labels GetDefaultScaling uses for those ranges.
                        if (sensorRange == SensorRange.mV_0to200 ||
                            sensorRange == SensorRange.V_0to100mV)//0-100mV Vdc Zen
                        {
                            return "mV";
                        }
                        else
                        {
                            return "V";
                        }

                    }
                case SensorType.PULSE:
                    return "Hz";

                case SensorType.POT:
                    return "";

                case SensorType.Current:
                    // The 0-10 current sensors report V and the 4-20 ones report mA. Any range not
                    // listed also falls through to mA.
                    switch (sensorRange)
                    {
                        case SensorRange.Current_010_100:
                        case SensorRange.Current_010_150:
                        case SensorRange.Current_010_200:
                            return "V";
                        default:
                            return "mA";
                    }
                case SensorType.Atten:
                    return "V";
            }
            return "";

        }

        #endregion
    }
}
