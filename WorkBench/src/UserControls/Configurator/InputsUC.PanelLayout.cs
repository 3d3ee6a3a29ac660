/*
 * Decides which configuration panels of the channel page to show, arranges them and places the
 * sections on screen, using the most recent IM data for the selected channel, the device-family
 * flags and the current input state. SetupModuleUIforMode fills one selection list per section. It
 * passes each list to AddControlPanelsToSectionPanelAndHideUnadded, which stacks the chosen panels
 * and sizes the section to fit. It then lays the non-empty sections out in one or two columns and
 * hides the rest. RecursivelyAssignClickEventIfNull attaches GenClick to any control that has no
 * Click handler, so a click elsewhere on the page runs the scaling/offset Done handler while that
 * editor is open. The graph buttons keep their selection state in Tag as "1" or "0", and isLoading
 * suppresses the change handlers while values are being filled in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

using ZedGraph;

using Define.Utilities;
using Define.ProductInfo;
using WorkBench.DataClasses;

namespace WorkBench.UserControls.Configurator
{
    public partial class InputsUC : BaseChannelClassUC
    {
        /// <summary>
        /// Rebuilt from scratch on each call: visibility, text and locations are all reassigned, so
        /// panels hidden by an earlier call reappear when their conditions hold again.
        /// </summary>
        void SetupModuleUIforMode()
        {
            // The purpose of this routine is to show/hide controls based on amongst other things the current IMmode

            IMDataClass imData = DataClassHelper.GetMostRecentIMdata(selChannel, Statix.device, Statix.deviceAlt);

            // Create control panel lists
            List<Panel> thisControlPnlList_Sections = new List<Panel>(new Panel[] { pnlInputControls, pnlDisplayControls, pnlScalingOffsetControls, pnlRetransmissionControls, pnlAdvanced_IM });
            List<Panel> thisControlPnlList_Input = new List<Panel>(new Panel[] { pnlCurrentValue, pnlSensorError, pnlInputTitle, pnlResetVal_IM, pnlFlowRateInput, pnlChanName_IM, 
                                                      pnlInputMode, pnlInputType, pnlSensorType, pnlInputMode_ReadOnly, pnlTempScale, pnlOffsetTrim_IM, pnlFilterTime_IM, 
                                                      pnlLin, pnlEngUnits_IM, pnlEngUnits_FlowRate, pnlEngUnits_Current_IM, pnlMainsV_IM, pnlDP_IMs, pnlJumpRange_IM,
                                                      pnlClamping, pnlEnableZero, pnlSaveZero, pnlPurchaseRef_Ixtavia });
            List<Panel> thisControlPnlList_ScaleOffset = new List<Panel>(new Panel[] { pnlScalingOffset, pnlScalingOffset_Content });
            List<Panel> thisControlPnlList_Display = new List<Panel>(new Panel[] { pnlDisplayTitle, pnlDP, pnlAutoRanging, pnlBrightness });
            List<Panel> thisControlPnlList_Retransmission = new List<Panel>(new Panel[] { pnlOutput_Title, pnlOutputVal, pnlOutput_Mode, pnlOutput_Zero, pnlOutput_Span, pnlOutputFailState });

            // Selection lists start empty and their insertion order is the top-to-bottom order of
            // the panels, so the order of the Add calls matters; a list left empty means its
            // section is not shown.
            List<Panel> thisControlPnlList_selectedPnls_Input = new List<Panel>();
            List<Panel> thisControlPnlList_selectedPnls_ScaleOffsetControls = new List<Panel>();
            List<Panel> thisControlPnlList_selectedPnls_DisplayControls = new List<Panel>();
            List<Panel> thisControlPnlList_selectedPnls_RetransmissionControls = new List<Panel>();

            // Added before the title so the purchase reference sits at the very top of the input
            // section.
            if (Statix.oemComp == OEM_Comp.IXTAVIA)
            {
                thisControlPnlList_selectedPnls_Input.Add(pnlPurchaseRef_Ixtavia);
            }
            thisControlPnlList_selectedPnls_Input.Add(pnlInputTitle);
            // Merlin Sentry devices get neither the live value panel nor the error panel.
            if (!Statix.device.isMerlinSentry)
            {
                if (inputState == InputState.NORMAL)
                {
                    thisControlPnlList_selectedPnls_Input.Add(pnlCurrentValue);
                }
                else
                {
                    // Input states other than these four leave the label holding whatever text it
                    // had before, but the error panel is still shown.
                    switch (inputState)
                    {
                        case InputState.FLASH_ERROR: lblSensorErrorValue.Text = "Memory error"; break;
                        case InputState.SENSOR_ERROR: lblSensorErrorValue.Text = "Sensor error"; break;
                        case InputState.OVER_RANGE: lblSensorErrorValue.Text = "Over range"; break;
                        case InputState.UNDER_RANGE: lblSensorErrorValue.Text = "Under range"; break;
                    }
                    thisControlPnlList_selectedPnls_Input.Add(pnlSensorError);
                }
            }
            if (Statix.device.isZen)
            {
                thisControlPnlList_selectedPnls_Input.Add(pnlChanName_IM);
            }

            string pnlDisplayName = "";
            SensorType sensorType = imData.sensorType;
            SensorRange sensorRange = imData.sensorRange;
            // The one unit string serves both clamp limits, so the minimum and maximum always show
            // the same unit.
            pnlDisplayName = GetDefaultUnitFromSensortypeAndRange(Statix.device.deviceType, sensorType, sensorRange, imData.tempScaleIsCelcius);

            lblClampMax_Unit.Text = pnlDisplayName;
            lblClampMin_Unit.Text = pnlDisplayName;

            // Category code taken from the sensor type and used by the switch below: -1 none, 0
            // TC/RTD/NTC, 1 mA/V/POT/Atten, 2 pulse counting ranges on Zen/ZigBee input or
            // transmitter devices, 3 other pulse ranges on those devices or any pulse on Merlin
            // Sentry, 4 Current. For example, PULSE with FlowCount on a Zen gives 2, while PULSE
            // on a device that is in neither group stays -1.
            int inputModesMustExclude = -1;
            if (sensorType == SensorType.TC || sensorType == SensorType.RTD ||
                (sensorType == SensorType.NTC))
            {
                inputModesMustExclude = 0;
            }
            else if (sensorType == SensorType.mA || sensorType == SensorType.V)
            {
                inputModesMustExclude = 1;
            }
            else if (sensorType == SensorType.PULSE)
            {
                // The Zen/ZigBee test comes first, so a device that passes it never reaches the
                // Merlin Sentry branch.
                if (Statix.device.isZenOrZigBeeInputOrTransmitter)
                {
                    if (sensorRange == SensorRange.CountFast || 
                        sensorRange == SensorRange.CountDebounced || 
                        sensorRange == SensorRange.FlowCount)
                    {
                        inputModesMustExclude = 2;
                    }
                    else
                    {
                        inputModesMustExclude = 3;
                    }
                }
                else if (Statix.device.isMerlinSentry)
                {
                    inputModesMustExclude = 3;
                }
            }
            else if (sensorType == SensorType.POT)
            {
                inputModesMustExclude = 1;
            }
            else if (sensorType == SensorType.Current)
            {
                inputModesMustExclude = 4;
            }
            else if (sensorType == SensorType.Atten)
            {
                inputModesMustExclude = 1;
            }

            // mA, V, and on Zen/ZigBee devices the FreqGen range or the Atten type all get the
            // equation form (true, true, true). POT gets (false, false, true) and everything else
            // (true, true, false), so Atten on any other device falls to the last form.
            if (imData.sensorType == SensorType.mA || imData.sensorType == SensorType.V ||
                (Statix.device.isZenOrZigBeeInputOrTransmitter && 
                 imData.sensorRange == SensorRange.FreqGen) ||
                (Statix.device.isZenOrZigBeeInputOrTransmitter && 
                 imData.sensorType == SensorType.Atten))
            {
                // Equation based Input
                FormatScalingPanel(true, true, true, imData.scaleOffsetType);
            }
            else if (imData.sensorType == SensorType.POT)
            {
                FormatScalingPanel(false, false, true, imData.scaleOffsetType);
            }
            else
            {
                FormatScalingPanel(true, true, false, imData.scaleOffsetType);
            }

            // Set only by categories 1 to 3, and later the only thing that allows the Scaling &
            // Offset section.
            bool isInputFlowRate = false;

            // 
            // Reset Value (IM)
            if (Statix.device.isZen)
            {
                // Reads the device's own entry rather than imData; -1 means the channel has no
                // entry, and then the reset panel is skipped.
                int indexInList = Statix.device.GetIMdataIndexUsingChanNum(selChannel);

                if (indexInList != -1)
                {
                    IMDataClass imDataThisChan = Statix.device.listIMdata[indexInList];

                    if (imDataThisChan.sensorRange == SensorRange.CountDebounced ||
                        imDataThisChan.sensorRange == SensorRange.CountFast ||
                        imDataThisChan.sensorRange == SensorRange.FlowCount)
                    {
                        thisControlPnlList_selectedPnls_Input.Add(pnlResetVal_IM);
                        // The reset value may be any Int32 value, shown with the channel's decimal
                        // places.
                        Helper.SetupNumControlForDP(numResetValIMs, imDataThisChan.decimalPlaces, Int32.MinValue, Int32.MaxValue);
                    }
                }
            }

            // 
            // Input Mode
            if (Statix.device.isNimbusIoTBridge)
            {
                thisControlPnlList_selectedPnls_Input.Add(pnlInputMode_ReadOnly);
            }
            else
            {
                thisControlPnlList_selectedPnls_Input.Add(pnlInputMode);

                if (inputModesMustExclude == 0)
                {
                    thisControlPnlList_selectedPnls_Input.Add(pnlInputType);
                }
                thisControlPnlList_selectedPnls_Input.Add(pnlSensorType);
            }

            // 
            // mA/V Flow Rate Input
            bool hasBeenAdded_InputForFlowRate = false;
            // Only on Zen: mA inputs of any range and V inputs on the 0 to 10 ranges get the
            // flow-rate checkbox. The flag records this for the unit choice in category 1.
            if (Statix.device.isZen)
            {
                if (sensorType == SensorType.mA)
                {
                    hasBeenAdded_InputForFlowRate = true;
                    chkFlowRateInput.Text = "mA Input is Representing Flow Rate";
                    thisControlPnlList_selectedPnls_Input.Add(pnlFlowRateInput);
                }
                else if (sensorRange == SensorRange.V_0to10 || sensorRange == SensorRange.V_0to10_flowRate)
                {
                    hasBeenAdded_InputForFlowRate = true;
                    chkFlowRateInput.Text = "V Input is Representing Flow Rate";
                    thisControlPnlList_selectedPnls_Input.Add(pnlFlowRateInput);
                }
            }


            // 
            // Mode specific controls
            switch (inputModesMustExclude)
            {
                // Temperature sensors: the NTC_SHS_A5 range has no temperature scale panel, and
                // Nimbus IoT Bridge gets no offset trim.
                case 0:
                    // Temp Scale
                    if (sensorRange != SensorRange.NTC_SHS_A5)
                    {
                        thisControlPnlList_selectedPnls_Input.Add(pnlTempScale);
                    }

                    // No Trim for Nimbus Ext RTD
                    if (!Statix.device.isNimbusIoTBridge)
                    {
                        thisControlPnlList_selectedPnls_Input.Add(pnlOffsetTrim_IM);
                    }

                    thisControlPnlList_selectedPnls_Input.Add(pnlFilterTime_IM);
                    break;
                // mA/V/POT/Atten inputs.
                case 1:
                    if (Statix.device.isZen)
                    {
                        // Flow-rate units need the checkbox panel to be present, plus either a
                        // flow-rate range or a ticked checkbox. The checkbox is read from the live
                        // UI, so its current state decides. Example: Zen, mA_4to20 with the box
                        // ticked gives pnlEngUnits_FlowRate; with the box unticked,
                        // pnlEngUnits_IM.
                        if (hasBeenAdded_InputForFlowRate &&
                            (sensorRange == SensorRange.mA_0to20_flowRate || 
                             sensorRange == SensorRange.mA_4to20_flowRate || 
                             sensorRange == SensorRange.V_0to10_flowRate || 
                             chkFlowRateInput.Checked))
                        {
                            thisControlPnlList_selectedPnls_Input.Add(pnlEngUnits_FlowRate);
                        }
                        else
                        {
                            thisControlPnlList_selectedPnls_Input.Add(pnlEngUnits_IM);
                        }
                    }

                    // Zen, don't show for FACTORY mode
                    if (Statix.device.isZen && imData.scaleOffsetType != ScaleOffsetType.FACTORY)
                    {
                        thisControlPnlList_selectedPnls_Input.Add(pnlDP_IMs);
                    }

                    // Offset Trim
                    // No Trim for Nimbus Ext RTD
                    if (!Statix.device.isNimbusIoTBridge)
                    {
                        thisControlPnlList_selectedPnls_Input.Add(pnlOffsetTrim_IM);
                    }

                    thisControlPnlList_selectedPnls_Input.Add(pnlFilterTime_IM);

                    // Linear
                    if (sensorType != SensorType.POT && !Statix.device.isNimbusIoTBridge)
                    {
                        thisControlPnlList_selectedPnls_Input.Add(pnlLin);
                    }

                    // Set for every category 1 input, whether or not it represents flow rate, so
                    // all of them can get the Scaling & Offset section.
                    isInputFlowRate = true;

                    break;
                // Pulse counting ranges: linearisation is always added, and units and decimal
                // places only on Zen.
                case 2:
                    if (Statix.device.isZen)
                    {
                        // Eng Units
                        thisControlPnlList_selectedPnls_Input.Add(pnlEngUnits_IM);

                        // Don't show for FACTORY mode
                        if (imData.scaleOffsetType != ScaleOffsetType.FACTORY)
                        {
                            thisControlPnlList_selectedPnls_Input.Add(pnlDP_IMs);
                        }
                    }

                    thisControlPnlList_selectedPnls_Input.Add(pnlLin);
                    isInputFlowRate = true;
                    break;
                // Other pulse ranges. A flow-rate range on Zen gets flow-rate units, and the
                // decimal places and linearisation panels need a Zen/ZigBee device.
                case 3:
                    if (Statix.device.isZen)
                    {
                        // Eng Units
                        if (sensorRange == SensorRange.FlowRate)
                        {
                            thisControlPnlList_selectedPnls_Input.Add(pnlEngUnits_FlowRate);
                        }
                        else
                        {
                            thisControlPnlList_selectedPnls_Input.Add(pnlEngUnits_IM);
                        }
                    }

                    // Zen, don't show for FACTORY mode
                    if (Statix.device.isZenOrZigBeeInputOrTransmitter && imData.scaleOffsetType != ScaleOffsetType.FACTORY)
                    {
                        thisControlPnlList_selectedPnls_Input.Add(pnlDP_IMs);
                    }

                    thisControlPnlList_selectedPnls_Input.Add(pnlFilterTime_IM);

                    if (Statix.device.isZenOrZigBeeInputOrTransmitter)
                    {
                        thisControlPnlList_selectedPnls_Input.Add(pnlLin);
                    }
                    isInputFlowRate = true;
                    break;
                // Current sensors. Mains voltage is shown only while the units combo is on an
                // entry other than the first, read from the live combo, and jump range is always
                // added.
                case 4:
                    if (Statix.device.isZen)
                    {
                        // Eng Units Current
                        thisControlPnlList_selectedPnls_Input.Add(pnlEngUnits_Current_IM);

                        if (cmbEngUnits_Current_IM.SelectedIndex != 0)
                        {
                            thisControlPnlList_selectedPnls_Input.Add(pnlMainsV_IM);
                        }
                    }    

                    thisControlPnlList_selectedPnls_Input.Add(pnlJumpRange_IM);
                    break;
                case -1:
                default:
                    break;
            }

            // Zero/Tare
            if (Statix.device.isSentryOrMerlinV2Plus)
            {
                thisControlPnlList_selectedPnls_Input.Add(pnlEnableZero);

                // The switch's Tag holds the unsaved on/off choice ("1" means on). Only when no
                // choice has been made yet does it fall back to the stored deviceAlt.enableTare,
                // so the save-zero panel follows the switch before it is saved.
                bool hasEnableZero = pnlEnableZeroSwitch.Tag == null ? Statix.deviceAlt.enableTare : pnlEnableZeroSwitch.Tag.ToString() == "1";
                if (hasEnableZero)
                {
                    thisControlPnlList_selectedPnls_Input.Add(pnlSaveZero);
                }
            }

            // Clamping
            if (Statix.device.deviceType == DeviceType.T3CiF_Flow)
            {
                thisControlPnlList_selectedPnls_Input.Add(pnlClamping);
            }


            // Transmitters never get the Scaling & Offset section, even for categories 1 to 3.
            if (!Statix.device.isTransmitter && isInputFlowRate)
            {
                thisControlPnlList_selectedPnls_ScaleOffsetControls.Add(pnlScalingOffset);
            }

            // Zen devices get neither a Display nor a Retransmission section.
            if (!Statix.device.isZen)
            {
                // 
                // Display
                List<Panel> currentPnlList_Display = new List<Panel>();
                if (Statix.device.isMerlinSentry)
                {
                    // Brightness only applies to Merlin Sentry units fitted with the 4x 7-segment
                    // display.
                    if (Statix.device.merlinSentryHardware.displayType == DisplayType._4x_7seg)
                    {
                        currentPnlList_Display.Add(pnlBrightness);
                    }
                }
                // Decimal places are offered only when the device is neither T3CiF model, the
                // input is not a temperature type, scaling is not NONE, the input is not a POT on
                // a transmitter and the sensor is not Current. Auto-ranging is added alongside it
                // on Merlin Sentry.
                if (Statix.device.deviceType != DeviceType.T3CiF_Flow &&
                    Statix.device.deviceType != DeviceType.T3CiF_Temp &&
                    inputModesMustExclude != 0 &&
                    imData.scaleOffsetType != ScaleOffsetType.NONE &&
                    !(Statix.device.isTransmitter && imData.sensorType == SensorType.POT) &&
                    (imData.sensorType != SensorType.Current)) 
                {
                    currentPnlList_Display.Add(pnlDP);

                    if (Statix.device.isMerlinSentry)
                    {
                        currentPnlList_Display.Add(pnlAutoRanging);
                    }
                }         
                // The heading is added only when the section has content, so a section holding
                // nothing but its title is never shown.
                if (currentPnlList_Display.Count > 0)
                {
                    thisControlPnlList_selectedPnls_DisplayControls.Add(pnlDisplayTitle);
                    thisControlPnlList_selectedPnls_DisplayControls.AddRange(currentPnlList_Display);
                }


                // 
                // Retransmission
                if (!Statix.device.isMerlinSentry || Statix.device.merlinSentryHardware.aoType != AOMode.NONE)
                {
                    thisControlPnlList_selectedPnls_RetransmissionControls.Add(pnlOutput_Title);
                    thisControlPnlList_selectedPnls_RetransmissionControls.Add(pnlOutputVal);
                    if (Statix.device.deviceType == DeviceType.T3Ci || Statix.device.deviceType == DeviceType.T3AiP)
                    {
                        thisControlPnlList_selectedPnls_RetransmissionControls.Add(pnlOutput_Mode);
                    }
                    if (Statix.deviceAlt.isSentryOrMerlinV2Plus || Statix.device.isTransmitter)
                    {
                        thisControlPnlList_selectedPnls_RetransmissionControls.Add(pnlOutputFailState);
                    }
                    thisControlPnlList_selectedPnls_RetransmissionControls.Add(pnlOutput_Zero);
                    thisControlPnlList_selectedPnls_RetransmissionControls.Add(pnlOutput_Span);
                }
            }

            // T3CiF_Flow has fixed 4 and 20 mA ends, so the zero/span inputs are hidden and the
            // labels spell out the currents. Other devices restore both, because a previous call
            // may have changed them.
            if (Statix.device.deviceType == DeviceType.T3CiF_Flow)
            {
                numOutZero_Output.Visible = lblOutput_Zero.Visible = lblOutput_Span.Visible = numOutFull_Output.Visible = false;
                lblOutput_Equals_4mA.Text = "=  4.000 mA Output";
                lblOutput_Equals_20mA.Text = "=  20.000 mA Output";
            }
            else
            {
                numOutZero_Output.Visible = lblOutput_Zero.Visible = lblOutput_Span.Visible = numOutFull_Output.Visible = true;
                lblOutput_Equals_4mA.Text = "=";
                lblOutput_Equals_20mA.Text = "=";
            }

            // Assign controls to panels
            AddControlPanelsToSectionPanelAndHideUnadded(0, 0, 0, thisControlPnlList_selectedPnls_Input, thisControlPnlList_Input,
                ref pnlInputControls);

            AddControlPanelsToSectionPanelAndHideUnadded(0, 0, 0, thisControlPnlList_selectedPnls_ScaleOffsetControls, thisControlPnlList_ScaleOffset,
                ref pnlScalingOffsetControls);

            AddControlPanelsToSectionPanelAndHideUnadded(0, 0, 0, thisControlPnlList_selectedPnls_DisplayControls, thisControlPnlList_Display,
                ref pnlDisplayControls);

            AddControlPanelsToSectionPanelAndHideUnadded(0, 0, 0, thisControlPnlList_selectedPnls_RetransmissionControls, thisControlPnlList_Retransmission,
                ref pnlRetransmissionControls);

            // Sections are collected in a fixed order (Input, Scaling & Offset, Display,
            // Retransmission), and their index in this list decides their column and row.
            List<Panel> thisControlPnlList_SectionsToShow = new List<Panel>();
            if (thisControlPnlList_selectedPnls_Input.Count > 0)
            {
                thisControlPnlList_SectionsToShow.Add(pnlInputControls);
            }
            if (thisControlPnlList_selectedPnls_ScaleOffsetControls.Count > 0)
            {
                thisControlPnlList_SectionsToShow.Add(pnlScalingOffsetControls);
            }
            if (thisControlPnlList_selectedPnls_DisplayControls.Count > 0)
            {
                thisControlPnlList_SectionsToShow.Add(pnlDisplayControls);
            }
            if (thisControlPnlList_selectedPnls_RetransmissionControls.Count > 0)
            {
                thisControlPnlList_SectionsToShow.Add(pnlRetransmissionControls);
            }
            


            // On Zen every section goes in the left column, and each one after the first is offset
            // from yPos_ContentStart by the previous section's height plus 10. Otherwise two
            // sections sit side by side at the same height. With one, three or four sections, 0
            // and 1 go left and 2 and 3 go right, with 1 and 3 below their neighbours. Example:
            // with three sections and section 0 being 200 high, section 1 is at yPos_ContentStart
            // + 210 and section 2 is at the top of the right column.
            int yIncrement = 10;
            int yMarker = 0;
            for (int i = 0; i < thisControlPnlList_SectionsToShow.Count; i++)
            {
                Panel thisSectionPnl = thisControlPnlList_SectionsToShow[i];

                // Column 0, Left
                // Column 1, Right
                int xLoc = 0;
                int calcYloc = yPos_ContentStart;

                if (Statix.device.isZen)
                {
                    xLoc = column1_xLoc;   // All in the left column
                    if (i != 0)
                    {
                        calcYloc = calcYloc + thisControlPnlList_SectionsToShow[i - 1].Height + yIncrement;
                    }
                }
                else
                {
                    if (thisControlPnlList_SectionsToShow.Count == 2)
                    {
                        xLoc = (i == 0 ? column1_xLoc : column2_xLoc); // First section on the left, second on the right
                    }
                    else
                    {   
                        xLoc = (i == 0 || i == 1 ? column1_xLoc : column2_xLoc);                                                          // 0  1  - Left Column, 2  3  - Right Column
                        if (i == 1 || i == 3) { calcYloc = calcYloc + (thisControlPnlList_SectionsToShow[i - 1].Height + 10); }           //    1, 3 - below the preceding section
                    }
                }
                thisSectionPnl.Location = new Point(xLoc, calcYloc);

                // Only add the y marker if it is the largest
                int yTemp = thisSectionPnl.Location.Y + thisSectionPnl.Height + 10;
                if (yTemp > yMarker)
                {
                    yMarker = yTemp;
                }
            }


            // Hide all other Panels that were not included above
            foreach (Panel currentPanel in thisControlPnlList_Sections)
            {
                bool makeVisible = false;
                foreach (Panel thisPanel in thisControlPnlList_SectionsToShow)
                {
                    if (currentPanel == thisPanel)
                    {
                        makeVisible = true;
                        break;
                    }
                }
                currentPanel.Visible = makeVisible;
            }

            // The output graph panel starts hidden after each rebuild.
            pnlOutputGraph.Visible = false;

            CustomiseHTML();
        }

        /// <summary>
        /// Stacks pnlsToAdd in list order, sizes sectionPanel to fit and sets the visibility of
        /// every panel in listAllChildControlPanels. The marker is passed by ref to
        /// UIHelper.AddPanelToUI_Vertical, and its final value becomes the section height; the
        /// width is always contentColumnWidth.
        /// </summary>
        private void AddControlPanelsToSectionPanelAndHideUnadded(int pnlLocX, int startY, int interPnlMargin, List<Panel> pnlsToAdd, List<Panel> listAllChildControlPanels,
            ref Panel sectionPanel)
        {
            // Input Controls
            int yLocMarker = startY;
            foreach (Panel currentPanel in pnlsToAdd)
            {
                // The output graph gets 6 extra pixels above it on Merlin Sentry, and 4 pixels of
                // indent on every device.
                if (Statix.device.isMerlinSentry && (currentPanel == pnlOutputGraph)) { yLocMarker += 6; }  // This is to avoid the lables cross section panel names.

                int pnlLocXThis = (currentPanel == pnlOutputGraph) ? pnlLocX + 4 : pnlLocX;
                UIHelper.AddPanelToUI_Vertical(currentPanel, pnlLocXThis, interPnlMargin, ref yLocMarker);
                // Each of the three title panels gets 3 extra pixels below it.
                if (currentPanel == pnlInputTitle || currentPanel == pnlDisplayTitle || currentPanel == pnlOutput_Title)
                {
                    yLocMarker += 3;
                }
            }
           
            // Resize the  Panel
            sectionPanel.Size = new Size(contentColumnWidth, yLocMarker);

            // Hide All Other Panels Other Panels
            for (int i = 0; i < listAllChildControlPanels.Count; i++)
            {
                // Despite its name, this flag is true when the panel was selected and becomes its
                // Visible value, so selected panels are shown and all others hidden. Example: with
                // pnlsToAdd = {pnlDisplayTitle, pnlDP}, pnlAutoRanging and pnlBrightness become
                // invisible.
                bool hideThisPanel = false;

                for (int j = 0; j < pnlsToAdd.Count; j++)
                {
                    if (listAllChildControlPanels[i] == pnlsToAdd[j]) { hideThisPanel = true; break; }
                }

                listAllChildControlPanels[i].Visible = hideThisPanel;
            }
        }

        /// <summary>
        /// Walks the whole control tree from parentControl down. Each control is checked on its
        /// own, so a child without a handler gets GenClick even when its parent already had one.
        /// </summary>
        void RecursivelyAssignClickEventIfNull(Control parentControl)
        {
            // Scaling & Offset section has its own click events, so don't touch that.
            if (parentControl.Name == pnlScalingOffset_Content.Name)
            {
                return;
            }

            if (!HasEventHandler(parentControl, "EventClick"))
            {
                // No handlers, so add one.
                parentControl.Click += GenClick;
            }

            // Recursively check the child controls.
            foreach (Control childControl in parentControl.Controls)
            {
                RecursivelyAssignClickEventIfNull(childControl);
            }
        }

        /// <summary>
        /// Reads the protected Component.Events list by reflection, because an event's handlers
        /// cannot be read from outside the class that declares it. eventName is the .NET key name
        /// ("EventClick"); under Mono the key is the same name turned round ("ClickEvent").
        /// </summary>
        bool HasEventHandler(Control control, string eventName)
        {
            // Get events associated to this control... (Can't use Click directly.)
            EventHandlerList controlEvents = (EventHandlerList)typeof(Component).GetProperty(@"Events",
                BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control, null);

            // ...& the event key for the event I'm looking for. Mono names the key "ClickEvent"
            // where .NET names it "EventClick", so the other spelling is tried when one is absent.
            FieldInfo keyField = typeof(Control).GetField(eventName, BindingFlags.NonPublic | BindingFlags.Static)
                ?? typeof(Control).GetField(eventName.Substring(5) + "Event", BindingFlags.NonPublic | BindingFlags.Static);
            // If neither key spelling exists, keyField is null and this line throws.
            object controlClickKey = keyField.GetValue(null);

            // See if there's a delegate associated with the control's event key.
            Delegate clickDelegate = controlEvents[controlClickKey];
            // The EventHandlerList indexer gives null when nothing was ever registered under the
            // key.
            if (clickDelegate == null)
            {
                // No event handlers registered.
                return false;
            }

            // Are there any event handlers? (Not sure why, but it's possible to have
            // a non-null key/value pair whose value is just an empty array,
            // i.e. no real event handlers!)
            Delegate[] eventHandlers = clickDelegate.GetInvocationList();
            return eventHandlers.Length > 0;
        }

        /// <summary>
        /// Runs for clicks on any control that had no Click handler of its own.
        /// </summary>
        void GenClick(object sender, EventArgs e)
        {
            GenEvent();
        }

        /// <summary>
        /// Does nothing while values are being loaded. While the scaling/offset editor is visible,
        /// it calls the same handler as that editor's Done action.
        /// </summary>
        void GenEvent()
        {
            if (isLoading)
            {
                return;
            }

            if (pnlScalingOffset_Content.Visible)
            {
                ScalingOffsetUC_DoneClicked(this, new EventArgs());
            }
        }

        private void InputOutputUC_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Tag "1" means the input trace is selected, so a click on the selected input button
        /// switches to the output trace, and a click on the unselected one switches to input. Tag
        /// must already hold a value, or ToString throws.
        /// </summary>
        private void pnlInputGraphButton_Click(object sender, EventArgs e)
        {
            ToggleInputOutputGraph(((Panel)sender).Tag.ToString() != "1");
            GenEvent();
        }

        /// <summary>
        /// Tag "1" means the output trace is selected, so clicking it while selected goes back to
        /// the input trace. The button therefore acts as a toggle, like the input button.
        /// </summary>
        private void pnlOutputGraphButton_Click(object sender, EventArgs e)
        {
            ToggleInputOutputGraph(((Panel)sender).Tag.ToString() == "1");
            GenEvent();
        }

        /// <summary>
        /// Keeps both Tags as opposite "1"/"0" values and shows exactly one of the two graphs. Both
        /// button images are reloaded from files under filePath_ToolBox on every toggle.
        /// </summary>
        private void ToggleInputOutputGraph(bool selectInput)
        {
            pnlInputGraphButton.Tag = selectInput ? "1" : "0";
            pnlOutputGraphButton.Tag = selectInput ? "0" : "1";

            zgcInput.Visible = selectInput;
            zgcOutput.Visible = !selectInput;

            string fileInput = selectInput ? "btn_LiveTrace_Input_Selected.png" : "btn_LiveTrace_Input.png";
            string fileOutput = selectInput ? "btn_LiveTrace_Output.png" : "btn_LiveTrace_Output_Selected.png";

            pnlInputGraphButton.BackgroundImage = Image.FromFile(Statix.filePath_ToolBox + fileInput);
            pnlOutputGraphButton.BackgroundImage = Image.FromFile(Statix.filePath_ToolBox + fileOutput);
        }

        private void ScalingOffsetUC_ValueChanged(object sender, EventArgs e)
        {
            if (isLoading)
            {
                return;
            }

            // The change is recorded on the deviceAlt entry at the returned index, not on
            // Statix.device, before ValueChanged runs.
            int indexInAlt = Statix.deviceAlt.GetIndexOfChannel_AddIfItDoesntExist(selChannel, Statix.device);
            Statix.deviceAlt.listIMdata[indexInAlt].scaleOffsetConfigAltered = true;

            ValueChanged();
        }

        void FormatGraphPanel()
        {
            // The left strip is sized to the no-output label on transmitters and to the graph
            // button on other devices, plus 20 pixels.
            int lblWidth = Statix.device.isTransmitter ? (lblNoOutputLoop.Width + 20) : (pnlInputGraphButton.Width + 20);
            pnlLiveTraceControlsContainer.Size = new Size(lblWidth, pnlLiveTraceControlsContainer.Height);

            // Anchor to Left so graph resize will not affect the size of other controls
            pnlGraphContainer.Anchor = AnchorStyles.None;
            pnlGraphContainer.Location = new Point(lblWidth, 0);
            pnlGraphContainer.Size = new Size(pnlOutputGraph.Width - lblWidth, pnlGraphContainer.Height);
            pnlGraphContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            // In simulation mode the graph panel is hidden and the unavailable label is shown and
            // brought to the front instead.
            lblGraphUnavailable.Visible = Statix.isSimMode; 
            lblGraphUnavailable.BringToFront();
            pnlOutputGraph.Visible = !Statix.isSimMode; 
        }
    }
}
