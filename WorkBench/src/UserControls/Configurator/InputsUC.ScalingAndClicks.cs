/*
 * Keeps a channel's stored scaling consistent when its decimal-place count changes, and sends
 * clicks and edits on the input configurator to help sections and change notifications.
 * DPchanged_UpdateScaling works on the IM data entry of the selected channel, held in
 * Statix.deviceAlt. It rescales the stored integer scaling values by powers of ten, then stores
 * the numeric control values and re-shows them at the new decimal places. The isLoading flag is
 * set for the whole update and cleared just before ValueChanged. Most other handlers only call
 * SectionClick with a section key, or call GenEvent and then ValueChanged.
 */
#region USINGS

using System;
using System.Windows.Forms;
using System.Drawing;
using Define;
using Define.Utilities;
using WorkBench.DataClasses;
using Define.UICommon;

#endregion USINGS

namespace WorkBench.UserControls.Configurator
{
    public partial class InputsUC : BaseChannelClassUC
    {
        #region GENERAL UPDATE CODE FROM Base.InputsUC CLASS

        /// <summary>
        /// oldDP and newDP are decimal-place counts. Stored values are integers scaled by 10^DP, so
        /// output-side values are multiplied or divided by 10^(newDP-oldDP). For example, going
        /// from 1 to 2 DP turns zeroPt1_Out 250 into 2500, scalar 1.5 into 15 and offset 10 into
        /// 100.
        /// </summary>
        private void DPchanged_UpdateScaling(int oldDP, int newDP)
        {
            // Ends at once if a load is already running. Setting the flag lets handlers that check
            // isLoading ignore the control Value changes made below.
            if (isLoading) return;

            isLoading = true;

            // Divisor that turns stored integers back into display values at the new DP, e.g. 100
            // when newDP is 2.
            decimal intoDecimal = (decimal)Math.Pow(10, (double)newDP);
            // The index from this lookup is used directly to fetch the selected channel's entry
            // from listIMdata.
            int index = Statix.deviceAlt.GetIndexOfChannel_AddIfItDoesntExist(selChannel, Statix.device);
            IMDataClass i = Statix.deviceAlt.listIMdata[index];


            //scale-factor, offset AND pt-in/out MIGHT need to be changed due to the DP change
            if (i.scaleOffsetType != ScaleOffsetType.FACTORY)
            {
                // The sign picks the direction: positive multiplies, negative divides, and zero
                // leaves every scaled value unchanged.
                int diff = newDP - oldDP;


                //as changing the DP - the zeroPt and spanPt in/out values should be updated to keep the same scaling point, but in the new DP - and not impact the actual sensor scaling

                //*******************

                //change the sensor scaling parts
                if (i.sensorType == SensorType.mA || i.sensorType == SensorType.V || i.sensorType == SensorType.POT || i.sensorType == SensorType.Atten
                    || (i.sensorType == SensorType.PULSE && i.sensorRange == SensorRange.FreqGen))
                {
                    // Local copies so the points can be passed by ref to GetDefaultValues_Span and
                    // written back together.
                    int zeroPt1_In = i.zeroPt1_In;
                    int zeroPt1_Out = i.zeroPt1_Out;
                    int spanPt2_In = i.spanPt2_In;
                    int spanPt2_Out = i.spanPt2_Out;

                    // In either init state the points are first replaced by span defaults, and the
                    // state moves to its custom form. The defaults are then DP-scaled like any
                    // custom points.
                    if (i.scaleOffsetType == ScaleOffsetType.CUSTOM_INIT)
                    {
                        ScalingOffsetUC.GetDefaultValues_Span(Statix.device.deviceType, i.sensorType, i.sensorRange, ref zeroPt1_In, ref spanPt2_In, ref zeroPt1_Out, ref spanPt2_Out);

                        i.scaleOffsetType = ScaleOffsetType.CUSTOM_SPAN;
                    }
                    else if (i.scaleOffsetType == ScaleOffsetType.TWOPOINT_INIT)
                    {
                        ScalingOffsetUC.GetDefaultValues_Span(Statix.device.deviceType, i.sensorType, i.sensorRange, ref zeroPt1_In, ref spanPt2_In, ref zeroPt1_Out, ref spanPt2_Out);

                        i.scaleOffsetType = ScaleOffsetType.TWOPOINT_CUSTOM;
                    }


                    // Only the Out points are scaled; the In points keep their values.
                    if (diff > 0)//new DP is more
                    {
                        decimal multen = (decimal)Math.Pow(10, (double)diff);

                        zeroPt1_Out = (int)((decimal)zeroPt1_Out * multen);
                        spanPt2_Out = (int)((decimal)spanPt2_Out * multen);
                    }
                    else if (diff < 0)//new DP is fewer
                    {
                        int newdiff = diff * -1;

                        decimal multen = (decimal)Math.Pow(10, (double)newdiff);

                        // The cast from decimal to int truncates toward zero, so 2505 going from 2
                        // to 1 DP becomes 250. A result outside int range throws
                        // OverflowException.
                        zeroPt1_Out = (int)((decimal)zeroPt1_Out / multen);
                        spanPt2_Out = (int)((decimal)spanPt2_Out / multen);
                    }

                    // Writes back the In points too, because in the init states they may now hold
                    // defaults.
                    i.zeroPt1_In = zeroPt1_In;
                    i.zeroPt1_Out = zeroPt1_Out;
                    i.spanPt2_In = spanPt2_In;
                    i.spanPt2_Out = spanPt2_Out;
                }


                //now change scalar + offset
                if (diff > 0)//new DP is more
                {
                    // Scalar and offset are rescaled for any non-factory sensor type, not only the
                    // types handled above.
                    decimal multen = (decimal)Math.Pow(10, (double)diff);

                    i.scalar = (float)((decimal)i.scalar * multen);
                    i.offset = (int)((decimal)i.offset * multen);
                }
                else if (diff < 0)//new DP is fewer
                {
                    int newdiff = diff * -1;

                    decimal multen = (decimal)Math.Pow(10, (double)newdiff);

                    i.scalar = (float)((decimal)i.scalar / multen);
                    // Truncates toward zero like the points: offset 15 going from 1 to 0 DP
                    // becomes 1.
                    i.offset = (int)((decimal)i.offset / multen);
                }


                //*******************
                
                i.scaleOffsetConfigAltered = true;
            }


            #region AUTO RANGING and OUTPUT STUFF, THESE ARE EVEN IF IT IS THE CUSTOM scale/offset - THEY STILL NEED TO BE SPECIFIC TO NEW DP

            // The controls still show the old DP here. Each value is first stored as an integer at
            // that DP, then the control is set to newDP and the same integer is shown again
            // divided by 10^newDP. For example, 4.0 at 1 DP is stored as 40 and shown as 0.40 at 2
            // DP.
            if (Statix.device.isMerlinSentry || Statix.device.isTransmitter)
            {
                // Casting a decimal to short throws OverflowException if the product is outside
                // -32768..32767.
                Statix.deviceAlt.inputZeroAO_mA = (short)(numInZero_Output.Value * 
                    (decimal)Math.Pow(10, (double)numInZero_Output.DecimalPlaces));

                Statix.deviceAlt.inputFullAO_mA = (short)(numInFull_Output.Value * 
                    (decimal)Math.Pow(10, (double)numInFull_Output.DecimalPlaces));

                if (Statix.device.isMerlinSentry)
                {
                    // Output points are always stored in thousandths, independent of DP. Dividing
                    // by 1000 below shows them unchanged.
                    Statix.deviceAlt.outputZeroAO_mA = (ushort)(numOutZero_Output.Value * 1000);

                    Statix.deviceAlt.outputFullAO_mA = (ushort)(numOutFull_Output.Value * 1000);
                }


                // These bounds are the same range as the short cast used to store these values.
                Helper.SetupNumControlForDP(numInZero_Output, newDP, -32768L, 32767L);
                Helper.SetupNumControlForDP(numInFull_Output, newDP, -32768L, 32767L);

                numInZero_Output.Value = (decimal)Statix.deviceAlt.inputZeroAO_mA / intoDecimal;

                numInFull_Output.Value = (decimal)Statix.deviceAlt.inputFullAO_mA / intoDecimal;

                if (Statix.device.isMerlinSentry)
                {
                    numOutZero_Output.Value = (decimal)Statix.deviceAlt.outputZeroAO_mA / 1000;

                    numOutFull_Output.Value = (decimal)Statix.deviceAlt.outputFullAO_mA / 1000;
                }
            }
            else if (Statix.device.isZigbeeInput)
            {
                // For these inputs only the control range and DP change. No value is captured or
                // rewritten.
                Helper.SetupNumControlForDP(numInZero_Output, newDP, -99999999L, 99999999L);
                Helper.SetupNumControlForDP(numInFull_Output, newDP, -99999999L, 99999999L);
            }

            Helper.InvalidateAndRefreshControl(numInZero_Output);        //maybe not the most efficient thing to do - but I need it here because if an up/down button is held down and the control changes DP eg. from 0 to 1 - it doesnt auto update the number of decimal places in the display
            Helper.InvalidateAndRefreshControl(numInFull_Output);        //maybe not the most efficient thing to do - but I need it here because if an up/down button is held down and the control changes DP eg. from 0 to 1 - it doesnt auto update the number of decimal places in the display 
            Helper.InvalidateAndRefreshControl(numOutZero_Output);       //maybe not the most efficient thing to do - but I need it here because if an up/down button is held down and the control changes DP eg. from 0 to 1 - it doesnt auto update the number of decimal places in the display
            Helper.InvalidateAndRefreshControl(numOutFull_Output);       //maybe not the most efficient thing to do - but I need it here because if an up/down button is held down and the control changes DP eg. from 0 to 1 - it doesnt auto update the number of decimal places in the display

            #endregion     

            // Offset trim goes through the same capture, reconfigure and re-show sequence for
            // every device type, but is stored on the IM data entry.
            i.offsetTrim = (short)(numOffsetTrim.Value *
                (decimal)Math.Pow(10, (double)numOffsetTrim.DecimalPlaces));

            Helper.SetupNumControlForDP(numOffsetTrim, newDP, -32768L, 32767L);

            numOffsetTrim.Value = (decimal)i.offsetTrim / intoDecimal;

            // Cleared before ValueChanged so the overridden handler runs normally and sees the
            // finished update.
            isLoading = false;

            ValueChanged();
        }

        
        #endregion GENERAL UPDATE CODE FROM Base.InputsUC CLASSS


        #region CLICK EVENTS

        /// <summary>
        /// Each of these handlers only shows the help section named by its key.
        /// </summary>
        private void pnlDisplayHelp_Click(object sender, EventArgs e)
        {
            SectionClick("display");
        }

        private void pnlScalingHelp_Click(object sender, EventArgs e)
        {
            SectionClick("scaling-offset");
        }

        private void pnlOutputHelp_Click(object sender, EventArgs e)
        {
            SectionClick("output-retrans");
        }

        private void Input_Gen_Click(object sender, EventArgs e)
        {

        }

        private void SensorFail_Click(object sender, EventArgs e)
        {
            SectionClick("sensor-fail");
        }

        private void OffsetTrim_Gen_Click(object sender, EventArgs e)
        {
            SectionClick("offset-trim");
        }

        private void FilterTime_Gen_Click(object sender, EventArgs e)
        {
            SectionClick("filter-time-constant");
        }

        private void JumpRange_Gen_Click(object sender, EventArgs e)
        {
            SectionClick("jumpRange");
        }

        private void EnableZero_Click(object sender, EventArgs e)
        {
            SectionClick("zero");
        }

        private void ScalingOffset_Gen_Click(object sender, EventArgs e)
        {
            // Passes false as SectionClick's second argument, unlike the other handlers.
            SectionClick("scaling-offset", false);
        }

        private void Display_Gen_Click(object sender, EventArgs e)
        {
            SectionClick("display");
        }

        private void DP_Gen_Click(object sender, EventArgs e)
        {
            SectionClick("decimal-places");
        }

        private void Brightness_Gen_Click(object sender, EventArgs e)
        {
            // Ignored while loading, so programmatic changes do not open the brightness section.
            if (isLoading) return;

            SectionClick("brightness");
        }

        /// <summary>
        /// ValueChanged runs twice here: once inside SwitchClickedGen, before the Tag flips, and
        /// once after it.
        /// </summary>
        private void pnlAutoRangingEnabled_MouseDown(object sender, MouseEventArgs e)
        {
            SectionClick("auto-ranging");

            SwitchClickedGen((Panel)sender);

            //this method is overidden
            ValueChanged();
        }

        private void lblAutoRangingDesc_Click(object sender, EventArgs e)
        {
            SectionClick("auto-ranging");
        }

        private void Output_Gen_Click(object sender, EventArgs e)
        {
            SectionClick("output-scaling");
        }

        private void FailState_Click(object sender, EventArgs e)
        {
            SectionClick("fail-state");
        }


        /// <summary>
        /// Toggles inline instead of through SwitchClickedGen, so ValueChanged runs after the Tag
        /// flips. Tag "1" pairs with the On image, so a press on "1" shows Off and stores "0".
        /// </summary>
        private void pnlLinEnabled_MouseDown(object sender, MouseEventArgs e)
        {
            if (isLoading) return;

            pnlLinEnabled.BackgroundImage = pnlLinEnabled.Tag.ToString() == "1" ? Image.FromFile(Statix.filePath_Gen + "switch_Off.png") : Image.FromFile(Statix.filePath_Gen + "switch_On.png");

            pnlLinEnabled.Tag = pnlLinEnabled.Tag.ToString() == "1" ? "0" : "1";

            ValueChanged();

            SectionClick("linearization");
        }

        private void lblLinDesc_Click(object sender, EventArgs e)
        {
            SectionClick("linearization");
        }

        private void btnResetVal_Click(object sender, EventArgs e)
        {
            // GenEvent runs even when simulation mode stops the reset.
            GenEvent();

            if (Statix.isSimMode)
            {
                MyMessageBox.Show("Not available during simulation", MyMessageBox.Icons.INFORMATION);
                return;
            }

            // Builds a format with one zero per decimal place, e.g. "0.00" for 2 DP, so 12.5 is
            // shown as 12.50 in the confirmation.
            string dp = "0";

            if (numResetValIMs.DecimalPlaces == 0)
            {
                dp = "0";
            }
            else
            {
                dp = "0.";

                for (int ind = 0; ind < numResetValIMs.DecimalPlaces; ind++)
                {
                    dp += "0";
                }
            }


            if (MyMessageBox.Show("Are you sure you wish to reset the counter value to " + numResetValIMs.Value.ToString(dp) + "?",
                MyMessageBox.Icons.EXCLAMATION, MyMessageBox.Buttons.YES_NO) == DialogResult.Yes)
            {
               // Stored as an integer scaled by the control's DP: 12.50 at 2 DP becomes 1250. The
               // decimal-to-int cast truncates any extra digits.
               Statix.device.GetIMData(selChannel).setValue = (int)(numResetValIMs.Value *
                        (decimal)Math.Pow(10, (double)numResetValIMs.DecimalPlaces));
            }
        }

        #region COMMON => Call them from the event where the required control click event is defined

        private void ChanName_Click(object sender, EventArgs e)
        {
            SectionClick("channel-name");
        }

        private void EngUnitsDropdown_Click(object sender, EventArgs e)
        {
            SectionClick("engineering-units-accs");
        }

        private void EngUnitsFlow_Click(object sender, EventArgs e)
        {
            SectionClick("engineering-units-flow");
        }

        private void EngUnitsText_Click(object sender, EventArgs e)
        {
            SectionClick("engineering-units");
        }

        private void DecPlace_Click(object sender, EventArgs e)
        {
            SectionClick("decimal-places");
        }

        private void Temp_Click(object sender, EventArgs e)
        {
            SectionClick("temp-scale");
        }


        #endregion COMMON => Call them from the event where the required control click event is defined


        #region SWITCH CONTROLS => Call them from the value changed event where the required control value changed call occurs

        /// <summary>
        /// Only mA and V sensors have a flow-rate help section. Other types leave the key empty and
        /// show nothing.
        /// </summary>
        private void chkFlowRateInput_Click(object sender, EventArgs e)
        {
            SensorType sensType = SensorType.NULL;
            SensorRange sensRange = SensorRange.NULL;

            GetSensorTypeAndRangeFromCurrentUI(ref sensType, ref sensRange);

            string type = "";
            if (sensType == SensorType.mA)
                type = "ma-flow-rate";
            else if (sensType == SensorType.V)
                type = "v-flow-rate";

            if (type != "")
                SectionClick(type);
        }



        private void cmbSensorFail_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Calls ValueChanged before GenEvent, the reverse of the order in Gen_ValueChanged.
            ValueChanged();

            GenEvent();
        }

        private void pbShowHideClamping_Click(object sender, EventArgs e)
        {
            GenShowHideClampingClicked();
        }

        private void lnkShowHideClamping_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GenShowHideClampingClicked();
        }

        /// <summary>
        /// The visibility of numLimitOut_Max stands for the clamping panel's state.
        /// SetupModuleUIforMode then refreshes the layout for the new state.
        /// </summary>
        private void GenShowHideClampingClicked()
        {
            ToggleClampingPanel(!numLimitOut_Max.Visible);

            SetupModuleUIforMode();
        }


        private void GenClamping_Click(object sender, EventArgs e)
        {
            SectionClick("clamping");
        }

        #endregion SWITCH CONTROLS => Call them from the value changed event where the required control value changed call occurs


        #endregion CLICK EVENTS


        #region GENERAL UPDATE CODE



        /// <summary>
        /// GenEvent runs first, then the overridable ValueChanged.
        /// </summary>
        private void Gen_ValueChanged(object sender, EventArgs e)
        {
            GenEvent();//ON CONTROL VALUE CHANGE

            ValueChanged();//ON CONTROL VALUE CHANGE - THIS IS THE METHOD THAT IS NORMALLY OVERIDDEN
        }

        private void Gen_KeyEvent(object sender, KeyEventArgs e)
        {
            GenEvent();//CALLED ON KEY PRESS

            ValueChanged();//CALLED ON KEY PRESS - THIS IS THE METHOD THAT IS NORMALLY OVERIDDEN
        }

        /// <summary>
        /// Both events run before the Tag flips, so handlers read the switch's old state. Tag "1"
        /// pairs with the On image, and each call loads the image file again from filePath_Gen.
        /// </summary>
        private void SwitchClickedGen(Panel pnlSwitch)
        {
            GenEvent();//BASE

            ValueChanged();


            pnlSwitch.BackgroundImage = pnlSwitch.Tag.ToString() == "1" ?
                Image.FromFile(Statix.filePath_Gen + "switch_Off.png") : Image.FromFile(Statix.filePath_Gen + "switch_On.png");

            pnlSwitch.Tag = pnlSwitch.Tag.ToString() == "1" ? "0" : "1";
        }


        #endregion GENERAL UPDATE CODE



        #region FOR Brightness.Control


        /// <summary>
        /// Mouse overload of the brightness click. It calls only GenEvent, with no isLoading check
        /// and no section change.
        /// </summary>
        private void Brightness_Gen_Click(object sender, MouseEventArgs e)
        {
            GenEvent();
        }

        #endregion FOR Brightness.ControL


        /// <summary>
        /// Disposes the components container only on an explicit dispose, then defers to the base
        /// class.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
          if( disposing && (components != null) )
          {
            components.Dispose();
          }
          base.Dispose( disposing );
        }
    }
}
