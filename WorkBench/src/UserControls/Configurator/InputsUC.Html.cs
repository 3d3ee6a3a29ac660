/*
 * Keeps the HTML page in the configurator's browser in step with the connected device and the
 * current input settings. CustomiseHTML reads the shared device state in Statix.device together
 * with this control's panels and combo boxes. It chooses wiring image file names and sends them to
 * BrowserUpdateWiring, sets div visibility through ToggleDivVis, and runs page scripts through the
 * grandparent MainUC's browser. SectionClick chooses the input page for the device family, moves
 * to a named div, can raise GenEvent, and then redraws the control. Both methods depend on
 * Statix.device being filled in before they run.
 */
using System;
using System.Windows.Forms;
using WebKit;
using WorkBench.DataClasses;
using Define;
using WorkBench.HTML;
using WorkBench.UserControls.Configurator;

namespace WorkBench.UserControls.Configurator
{
    public partial class InputsUC : BaseChannelClassUC
    {
        #region Methods

        /// <summary>
        /// Brings the page up to date in three stages: the top-level Merlin images, then the input
        /// wiring, then the visibility of the configuration options. The second and third stages
        /// run only when the current sensor type and range give a non-empty wiring image name.
        /// </summary>
        public void CustomiseHTML()
        {
            // The cast runs before any HTML is changed, so a grandparent that is not a MainUC
            // throws an InvalidCastException before the page is touched. A null Parent throws a
            // NullReferenceException instead. The parent is used further down to run scripts in
            // its browser.
            MainUC parent = (MainUC)(this.Parent.Parent);

            #region Merlin Top-Level HTML Customisation

            // Do the additional HTML customisation if Merlin Sentry
            // Set the division visibility accordingly based on what configuration is present
            if (Statix.device.deviceType == Define.ProductInfo.DeviceType.MERLIN)
            {                
                // The warning and image start out as the no-output case. The first branch applies
                // only when the hardware has zero relays and its analogue output type is NONE. Any
                // relay count above zero, or any other output type, takes the second branch: for
                // example, 2 relays with AOMode.NONE shows the warning and uses "mer-top.png".
                bool warningVisible = false;
                string wiringImage;
                
                // Set the visibility that doesn't have a power supply option        
                if ((Statix.device.merlinSentryHardware.relays == 0) && (Statix.device.merlinSentryHardware.aoType == AOMode.NONE))
                {
                    warningVisible = false;
                    wiringImage = "mer-top_no-op.png";
                }
                else
                {
                    warningVisible = true;
                    wiringImage = "mer-top.png";
                }

                // Set the power image                
                string powerImage = "";

                // Only UV, LV and HV are mapped. For any other supply type powerImage stays "",
                // and that empty name is still passed to BrowserUpdateWiring for the "pwr" div.
                switch (Statix.device.merlinSentryHardware.powSuppType)
                {
                    case PowSuppType.UV:
                        powerImage = "mer-pwr_uv.png";
                        break;

                    case PowSuppType.LV:
                        powerImage = "mer-pwr_lv.png";
                        break;

                    case PowSuppType.HV:
                        powerImage = "mer-pwr_hv.png";
                        break;
                }

                // Udpdate
                BrowserUpdateWiring("pwr", powerImage);
                // The top meter image and the top warning div are set together, using the same
                // relay and output test as above.
                BrowserUpdateWiring("meter-top", wiringImage);
                ToggleDivVis("wrng-top", warningVisible);
            }
            #endregion Merlin Top-Level HTML Customisation
            #region Wiring Customisation

            // Get the sensor type and range
            SensorType st = SensorType.NULL;
            // Both values start as NULL and are passed by ref. If
            // GetSensorTypeAndRangeFromCurrentUI leaves either one unset, it stays NULL for all
            // the tests below.
            SensorRange sr = SensorRange.NULL;
            GetSensorTypeAndRangeFromCurrentUI(ref st, ref sr);

            // Get the wiring image
            string wiringImg = HTMLHelper.GetWiringImageFromSensorInfo(st, sr, WiringTypes.NULL);

            // An empty wiring name skips everything else in this method. That includes the
            // configuration-option divs and the reset of selDiv, because all of them sit inside
            // the else branch.
            if (wiringImg == "")
            {
                // Do not update the wiring image - sensor/range unchanged!
            }
            else
            {
                // Update Zen-Specific HTML
                ToggleDivVis("zen-wrng", Statix.device.isZen);

                // Update Transmitter-Specific HTML
                if (Statix.device.isTransmitter)
                {
                    // For transmitters, exactly one of these device-specific warning divs is set
                    // visible, and the rest are set hidden. This assumes the device type is one of
                    // the five listed.
                    ToggleDivVis("tm-jav-wrng", Statix.device.deviceType == Define.ProductInfo.DeviceType.JAVELIN);
                    ToggleDivVis("tm-2wire-wrng", Statix.device.deviceType == Define.ProductInfo.DeviceType.XU2);
                    ToggleDivVis("tm-4wire-wrng", Statix.device.deviceType == Define.ProductInfo.DeviceType.XU4);
                    // Head-mount devices are split by both type and case. For example, a
                    // HEADMOUNT_ISO with isHeadMountNewCase true shows only "tm-hm-iso-new-wrng".
                    ToggleDivVis("tm-hm-non-wrng", Statix.device.deviceType == Define.ProductInfo.DeviceType.HEADMOUNT && !Statix.device.isHeadMountNewCase);
                    ToggleDivVis("tm-hm-iso-wrng", Statix.device.deviceType == Define.ProductInfo.DeviceType.HEADMOUNT_ISO && !Statix.device.isHeadMountNewCase);
                    ToggleDivVis("tm-hm-non-new-wrng", Statix.device.deviceType == Define.ProductInfo.DeviceType.HEADMOUNT && Statix.device.isHeadMountNewCase);
                    ToggleDivVis("tm-hm-iso-new-wrng", Statix.device.deviceType == Define.ProductInfo.DeviceType.HEADMOUNT_ISO && Statix.device.isHeadMountNewCase);
                }
                else if(Statix.device.deviceType == Define.ProductInfo.DeviceType.P2P_INPUT)
                {
                    // The background image name is built from the selected channel. For example,
                    // if selChannel is 2 the name is "p2p-input2_bg.png".
                    BrowserUpdateWiring("bg-p2p", "p2p-input" + selChannel + "_bg.png");
                }
                
                // Get the string for the Zen div
                string zenDiv = "input-zen";

                // Get the string for the new image name
                string imgToUse, dev, divName;

                // Choose the ID based on the MerlinSentry / Zen
                if (Statix.device.isMerlinSentry)
                {
                    // Merlin/Sentry devices use the generic wiring name with a "mer-" prefix, so a
                    // wiring name X becomes "mer-X.png" in the "input" div.
                    BrowserUpdateWiring("input", "mer-" + wiringImg + ".png");
                }
                else if (Statix.device.isNimbusIoTBridge)
                {
                    // The Nimbus image name is based on the selected channel number and the sensor
                    // type, not on wiringImg. It is always written into the "input-zen" div.
                    imgToUse = (HTMLHelper.GetWiringImageFromSensorInfo_Nimbus(GetSelectedChannelAsInt(), st)) + ".png";
                    BrowserUpdateWiring(zenDiv, imgToUse);
                }
                else if (Statix.device.isZenOrZigBeeInputOrTransmitter)
                {
                    // dev is the file-name prefix and divName is the target div. If the device
                    // type matches none of the cases below, both stay "", so the image name has no
                    // prefix and the div name is empty.
                    dev = "";
                    divName = "";

                    if (Statix.device.isNimbusIoTBridge) 
                    {
                        // Do nothing!
                    }
                    else if (Statix.device.isZen)
                    {
                        dev = "zen-";
                        divName = "input-zen";
                    }
                    else
                    {
                        switch (Statix.device.deviceType)
                        {
                            case Define.ProductInfo.DeviceType.JAVELIN:
                                dev = "tm-jav-";
                                divName = "input-jav";
                                break;

                            case Define.ProductInfo.DeviceType.XU2:
                                dev = "tm-2wire-";
                                divName = "input-2wire";
                                break;

                            case Define.ProductInfo.DeviceType.XU4:
                                dev = "tm-4wire-";
                                divName = "input-4wire";
                                break;

                            case Define.ProductInfo.DeviceType.HEADMOUNT:
                                if (Statix.device.isHeadMountNewCase)
                                {
                                    dev = "tm-hmNew-";
                                    divName = "input-hm-non-new";
                                }
                                else
                                {
                                    dev = "tm-hm-";
                                    divName = "input-hm-non";
                                }
                                break;

                            case Define.ProductInfo.DeviceType.HEADMOUNT_ISO:
                                if (Statix.device.isHeadMountNewCase)
                                {
                                    dev = "tm-hmNew-";
                                    divName = "input-hm-iso-new";
                                }
                                else
                                {
                                    dev = "tm-hm-";
                                    divName = "input-hm-iso";
                                }
                                break;
                            // P2P input devices write into the plain "input" div, using the "p2p-"
                            // prefix.
                            case Define.ProductInfo.DeviceType.P2P_INPUT:
                                dev = "p2p-";
                                divName = "input";                                
                                break;
                        }
                    }
                    // The image is chosen by the first matching test. Pulse sensors come first,
                    // then the two potentiometer ranges, then the 0–10 V current ranges, then the
                    // 4–20 mA current ranges, and finally the generic wiringImg. For example, an
                    // XU2 with range Current_420_150 gets "tm-2wire-input_ACCS_mA_4to20.png" in
                    // "input-2wire".
                    if (st == SensorType.PULSE)
                    {
                        imgToUse = dev + "input_NPN";
                    }
                    else if (sr == SensorRange.POT_0to1)
                    {
                        imgToUse = dev + HTMLHelper.id_Input_POT_0to1;
                    }
                    else if (sr == SensorRange.POT_0to18)
                    {
                        // For the 0–18 potentiometer range, transmitters use a different image id
                        // from other devices.
                        if (Statix.device.isTransmitter)
                        {
                            imgToUse = dev + HTMLHelper.id_Input_POT_0to18_Transmitters;
                        }
                        else
                        {
                            imgToUse = dev + HTMLHelper.id_Input_POT_0to18;
                        }
                    }
                    else if (sr == SensorRange.Current_010_100 || sr == SensorRange.Current_010_150 || sr == SensorRange.Current_010_200)
                    {
                        imgToUse = dev + "input_ACCS_V_0to10";
                    }
                    else if (sr == SensorRange.Current_420_100 || sr == SensorRange.Current_420_150 || sr == SensorRange.Current_420_200)
                    {
                        imgToUse = dev + "input_ACCS_mA_4to20";
                    }
                    else
                    {
                        imgToUse = dev + wiringImg;
                    }
                    imgToUse += ".png";
                    BrowserUpdateWiring(divName, imgToUse);
                }                               

                // Update Output Div if appropriate
                if (Statix.device.deviceType == Define.ProductInfo.DeviceType.XU4)
                {
                    // dev is reused here to hold a full output image file name. When the output
                    // mode is mA 0–20, or matches none of the listed indexes, dev stays "" and an
                    // empty name is sent to "output-4wire".
                    dev = "";                

                    if (cmbOutputMode.SelectedIndex == aoIndex_mA_0to20)
                    {                        
                    }
                    else if (cmbOutputMode.SelectedIndex == aoIndex_mA_4to20)
                    {
                        dev = "tm-4wire-output_mA_4to20.png";
                    }
                    else if (cmbOutputMode.SelectedIndex == aoIndex_V_0to10)
                    {
                        dev = "tm-4wire-output_V_0to10_DC.png";
                    }
                    else if (cmbOutputMode.SelectedIndex == aoIndex_V_neg10to10)
                    {
                        dev = "tm-4wire-output_V_neg10to10_DC.png";
                    }
                    BrowserUpdateWiring("output-4wire", dev);
                }                

                // Update Input Selection Panel for Merlin
                ToggleDivVis("btn_mA_4-20_DC", Statix.device.isMerlinSentry && st == SensorType.mA);
                ToggleDivVis("btn_V_0to10_DC", Statix.device.isMerlinSentry && sr == SensorRange.V_0to10); 
                ToggleDivVis("btn_V_neg10to10_DC", Statix.device.isMerlinSentry && sr == SensorRange.V_neg10to10_DC);
                ToggleDivVis("btn_FreqGen", Statix.device.isMerlinSentry && sr == SensorRange.FreqGen);
                ToggleDivVis("btn_FlowRate", Statix.device.isMerlinSentry && sr == SensorRange.FlowRate);
                ToggleDivVis("btn_RPM", Statix.device.isMerlinSentry && sr == SensorRange.RPM);

                // Set the zen/p2p channel name visibility
                bool zenVisibility = Statix.device.isZen || Statix.device.isP2P;
                ToggleDivVis("channel-name", zenVisibility);

                // Update Input Selection Panel for Zen (Pro and Flex) and point_2_point
                ToggleDivVis("btn_mA_4-20_DC_Zen", (Statix.device.isP2P || (Statix.device.isZen && !Statix.device.isNimbusIoTBridge)) && st == SensorType.mA);
                ToggleDivVis("btn_V_0to10_DC_Zen", (Statix.device.isP2P || (Statix.device.isZen && !Statix.device.isNimbusIoTBridge)) && sr == SensorRange.V_0to10);
                ToggleDivVis("btn_V_neg10to10_DC_Zen", (Statix.device.isP2P || (Statix.device.isZen && !Statix.device.isNimbusIoTBridge)) && sr == SensorRange.V_neg10to10_DC);
                // A single digital pulse button covers four ranges: fast count, debounced count,
                // flow count and frequency generation.
                ToggleDivVis("btn_DigiPulseGen_Zen", 
                    (Statix.device.isP2P || (Statix.device.isZen && !Statix.device.isNimbusIoTBridge)) && 
                    ( sr == SensorRange.CountFast || sr == SensorRange.CountDebounced || sr == SensorRange.FlowCount || sr == SensorRange.FreqGen ));
                ToggleDivVis("btn_FlowRate_Zen", (Statix.device.isP2P || (Statix.device.isZen && !Statix.device.isNimbusIoTBridge)) && sr == SensorRange.FlowRate);
                ToggleDivVis("btn_RPM_Zen", (Statix.device.isP2P || (Statix.device.isZen && !Statix.device.isNimbusIoTBridge)) && sr == SensorRange.RPM);

                // The first matching test chooses one script, which receives 0 and the Zen flag.
                // For Merlin/Sentry devices the voltage ranges run no script here, because the
                // V_0to10 and V_neg10to10 scripts are called only inside the Zen-only block below.
                if((Statix.device.isZen && !Statix.device.isNimbusIoTBridge) || Statix.device.isMerlinSentry)
                {
                    // Update JavaScript for Sentries and Zens
                    if(st == SensorType.mA)
                    {                                                                                        
                        parent.ExecuteScript(parent.browser, "mA_4to20_Click", 0, Statix.device.isZen);
                    }
                    else if (sr == SensorRange.FreqGen)
                    {
                        parent.ExecuteScript(parent.browser, "FreqGen_Click", 0, Statix.device.isZen);
                    }
                    else if (sr == SensorRange.FlowRate)
                    {
                        parent.ExecuteScript(parent.browser, "FlowRate_Click", 0, Statix.device.isZen);
                    }
                    else if (sr == SensorRange.RPM)
                    {
                        parent.ExecuteScript(parent.browser, "RPM_Click", 0, Statix.device.isZen);
                    }
                    // Update JavaScript for Zens Only                    
                    if (Statix.device.isZen)
                    {                        
                        if (sr == SensorRange.V_0to10)
                        {                            
                            parent.ExecuteScript(parent.browser, "V_0to10_Click", 0, Statix.device.isZen);
                        }
                        else if (sr == SensorRange.V_neg10to10_DC)
                        {                            
                            parent.ExecuteScript(parent.browser, "V_neg10to10_Click", 0, Statix.device.isZen);
                        }                        
                    }                    
                }
                else if(Statix.device.deviceType == Define.ProductInfo.DeviceType.P2P_INPUT)
                {
                    // mA Value Changed
                    if (st == SensorType.mA)
                    {                        
                        // P2P inputs call the "_P2P" variants of the scripts without the Zen flag.
                        // If the selection matches none of the tests, no script runs.
                        parent.ExecuteScript(parent.browser, "mA_4to20_P2P_Click", 0);
                    }
                    else if (sr == SensorRange.V_0to10)
                    {                        
                        parent.ExecuteScript(parent.browser, "V_0to10_P2P_Click", 0);
                    }
                    else if (sr == SensorRange.V_neg10to10_DC)
                    {                        
                        parent.ExecuteScript(parent.browser, "V_neg10to10_P2P_Click", 0);
                    }
                    else if (sr == SensorRange.FreqGen)
                    {                        
                        parent.ExecuteScript(parent.browser, "FreqGen_P2P_Click", 0);
                    }
                    else if (sr == SensorRange.FlowRate)
                    {                        
                        parent.ExecuteScript(parent.browser, "FlowRate_P2P_Click", 0);
                    }
                    else if(sr == SensorRange.RPM)
                    {                        
                        parent.ExecuteScript(parent.browser, "RPM_P2P_Click", 0);
                    }
                }

                // Clear the other visible sub-divs
                for (int i = 0; i < inputIDs.Length; i++)
                {
                    string wiring = wiringImg;

                    // Any potentiometer range is matched against the single "input_Potentiometer"
                    // id rather than against its range-specific wiring name.
                    if (st == SensorType.POT)
                    {
                        wiring = "input_Potentiometer";
                    }

                    ToggleDivVis(inputIDs[i], (wiring == inputIDs[i]));
                }

                #endregion Wiring Customisation
                #region Config Options Customisation

                // Customize visibility accordingly
                ToggleDivVis("engineering-units", pnlEngUnits_IM.Visible);
                // These option divs copy the Visible state of the matching WinForms panels. As a
                // result, the page shows the same option sections that the form itself currently
                // shows.
                ToggleDivVis("engineering-units-accs", pnlEngUnits_Current_IM.Visible);  // 420
                ToggleDivVis("engineering-units-flow", pnlEngUnits_FlowRate.Visible); // flow rate input
                ToggleDivVis("jumpRange", pnlJumpRange_IM.Visible);
                // The sensor-fail section is always hidden, whatever the device or sensor.
                ToggleDivVis("sensor-fail", false); //sensor fail

                // iM options visibility
                ToggleDivVis("offset-trim", pnlOffsetTrim_IM.Visible);
                ToggleDivVis("filter-time-constant", pnlFilterTime_IM.Visible);                               

                // TC or RTD Options (linearization and temp scale)
                ToggleDivVis("linearization", pnlLin.Visible);
                ToggleDivVis("temp-scale", pnlTempScale.Visible);

                // Additional TC/RTD/NTC checking
                ToggleDivVis("sensor-type-tc", st == SensorType.TC);
                ToggleDivVis("sensor-type-rtd", st == SensorType.RTD);
                ToggleDivVis("sensor-type-ntc", st == SensorType.NTC);
                // The flow-rate input div is split by signal type. It is visible only while the
                // flow-rate panel is visible and the sensor is mA or V respectively.
                ToggleDivVis("ma-flow-rate", pnlFlowRateInput.Visible && st == SensorType.mA);
                ToggleDivVis("v-flow-rate", pnlFlowRateInput.Visible && st == SensorType.V);

                // iM Option - Decimal Places
                ToggleDivVis("decimal-places", pnlDP_IMs.Visible);
                
                // 420?
                bool Show420 = (Statix.device.isMerlinV2Plus || // is Merlin 2 Plus
                        (st == SensorType.mA && (sr == SensorRange.mA_4to20 || sr == SensorRange.mA_4to20_flowRate)));

                // The two headings are exact opposites. A Merlin V2 Plus always gets the 4–20
                // heading; any other device gets it only for an mA sensor on the 4–20 or 4–20
                // flow-rate range.
                ToggleDivVis("heading-420", Show420);
                ToggleDivVis("heading-0420", !Show420);

                if (Statix.device.isMerlinSentry)
                {
                    // The zero div is updated only for Merlin/Sentry devices. For other devices it
                    // keeps whatever state the page already had.
                    ToggleDivVis("zero", Statix.device.isSentryOrMerlinV2Plus);
                }

                if (Statix.device.deviceType == Define.ProductInfo.DeviceType.P2P_INPUT)
                {
                    ToggleDivVis("clamping", pnlClamping.Visible);
                }
                else
                {
                    ToggleDivVis("clamping", pnlClamping.Visible);
                }
                ToggleDivVis("scaling-offset", pnlScalingOffsetControls.Visible);
                // Each of the three scaling-mode divs needs the scaling panel to be visible and
                // its own combo index to be selected. If the three index fields differ, at most
                // one of the divs is visible.
                ToggleDivVis("factory-default", pnlScalingOffsetControls.Visible && cmbScalingOffsetMode.SelectedIndex == factoryScaleInd);
                ToggleDivVis("custom-scaling", pnlScalingOffsetControls.Visible && cmbScalingOffsetMode.SelectedIndex == customScaleInd);
                ToggleDivVis("two-point", pnlScalingOffsetControls.Visible && cmbScalingOffsetMode.SelectedIndex == twoPointInd);

                // K-Factor
                ToggleDivVis("input_K-factor", (sr == SensorRange.FlowRate));
                // The K-factor input appears for any FlowRate range. The K-factor value div also
                // needs custom scaling to be selected.
                ToggleDivVis("K-factor", (cmbScalingOffsetMode.SelectedIndex == customScaleInd && sr == SensorRange.FlowRate));

                // PPR
                ToggleDivVis("input_PPR", (sr == SensorRange.RPM));
                // PPR uses the same two-level rule as the K-factor, but for the RPM range.
                ToggleDivVis("PPR", (cmbScalingOffsetMode.SelectedIndex == customScaleInd && sr == SensorRange.RPM));

                // Zen Only iMs observed decimal places
                ToggleDivVis("decimal-places", (Statix.device.isZen && pnlDP_IMs.Visible));

                // Zen Only                 
                ToggleDivVis("brightness", pnlBrightness.Visible);

                // Non-iM - MerlinSentry Only
                ToggleDivVis("decimal-places", pnlDP.Visible);


                ToggleDivVis("auto-ranging", pnlAutoRanging.Visible);
                // The output retransmission div follows the output title panel rather than the
                // output content panels.
                ToggleDivVis("output-retrans", pnlOutput_Title.Visible);
                // Merlin Output Retrans - hide it else it comes out twice
                if (Statix.device.isMerlinSentry)
                {
                    // The fail-state div is updated only for Merlin/Sentry devices. For other
                    // devices it is left as it was.
                    ToggleDivVis("fail-state", pnlOutputFailState.Visible);
                }
                // Deal with highlighting sections                
                selDiv = "";
            }

            #endregion Config Options Customisation
        }

        #endregion Methods

        /// <summary>
        /// Chooses the page URL by the first matching device test: P2P input or HART sonic flow
        /// meter, then transmitter, then Zen, then SENTRY, and otherwise the Merlin page. It then
        /// navigates to that page, scrolls to destDiv and selects it.
        /// </summary>
        public void SectionClick(string destDiv, bool doGenEvent)
        {
            string url = "";

            if (Statix.device.deviceType == Define.ProductInfo.DeviceType.P2P_INPUT || 
                Statix.device.deviceType == Define.ProductInfo.DeviceType.HART_SONIC_FLOW_METER)
            {
                url = HTMLHelper.urlInput_P2P;
            }
            else if (Statix.device.isTransmitter)
            {
                url = HTMLHelper.urlInput_Transmitters;
            }
            else if (Statix.device.isZen)
            {
                url = HTMLHelper.urlInput_Zen;
            }
            else if (Statix.device.deviceType == Define.ProductInfo.DeviceType.SENTRY)
            {
                url = HTMLHelper.urlInput_Sentry;
            }
            else
            {
                url = HTMLHelper.urlInput_Merlin;
            }
            GoToPageScrollToDivAndSelect(destDiv, url);
            // Passing false lets the caller move the page to a section without raising GenEvent.
            if (doGenEvent)
            {
                GenEvent();
            }
            // The control is invalidated and refreshed after the navigation and any event, so it
            // redraws with the state they leave.
            Define.Utilities.Helper.InvalidateAndRefreshControl(this);
        }

        /// <summary>
        /// A convenience overload that always raises GenEvent after moving to the section.
        /// </summary>
        public void SectionClick(string destDiv)
        {
            this.SectionClick(destDiv, true);
        }
    }
}
