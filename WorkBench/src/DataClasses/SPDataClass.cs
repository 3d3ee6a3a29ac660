/*
 * Holds one setpoint channel's configuration, fills it from Modbus registers and formats it for
 * display. ReadSetpoint_Zen16 reads register blocks addressed from the channel number and decodes
 * mode bits and an octal function code into spMode and a function enum. It then derives the on/off
 * pair from the stored setpoint and a hysteresis register, and copies engineering units from the
 * input, DI or totalizer channel in parentDevice that the data-source register points at. The
 * string methods turn stored values back into text, using the float pair on P2P devices and the
 * scaled integer pair otherwise.
 */
using System;


using WorkBench.Helpers;
using Define.Utilities;
using Define.ProductInfo;
using Define.ModbusMaster;

namespace WorkBench.DataClasses
{
    public class SPDataClass : BaseChannelDataClass
    {
        public SPmode spMode; //0,1,2
        public SPcontrolFunction spControlFunc; //[1,7]
        public SPalarmFunction spAlarmFunc; //[0,5]
        public Int32 onValue;
        public Int32 offValue;
        public float flOnValue;
        public float flOffValue;
        public UInt16 makeDelay;
        public UInt16 breakDelay;
        /// <summary>
        /// True only for channels 1 and 3 in CONTROL mode with a pump-alternation function or
        /// HEAT_COOL; channels 2 and 4 never qualify.
        /// </summary>
        public bool isDualMode
        {
            get {
                return (
                   (channelAsInt == 1 || channelAsInt == 3) &&
                   spMode == SPmode.CONTROL &&
                       (
                          (spControlFunc == SPcontrolFunction.PUMP_ALT_FILL) ||
                          (spControlFunc == SPcontrolFunction.PUMP_ALT_DRAIN) ||
                          (spControlFunc == SPcontrolFunction.PUMP_ALT_BACKUP_FILL) ||
                          (spControlFunc == SPcontrolFunction.PUMP_ALT_BACKUP_DRAIN) ||
                          (spControlFunc == SPcontrolFunction.HEAT_COOL)
                       )
                    );
            }
        }
        /// <summary>
        /// Raw data-source register value; ConfigHelper maps it to the channel whose engineering
        /// units a read copies.
        /// </summary>
        public UInt16 dataSource = 0;

        public bool alternation = false;
        public bool latching = false;
        public bool manualReset = false;
        public bool startupInhibit = false;
        public bool isOutside = false;
        public bool isBetween = false;
        /// <summary>
        /// ReadSetpoint_Zen16 decodes into a local of the same name and leaves this field as it is.
        /// </summary>
        public bool isAbove_HeatCool = false;
        public bool failState = false;

        public SPDataClass() :
            base()
        { }

        /// <summary>
        /// Takes an int channel and stores it as a string under the SETPOINTS tab, then builds the
        /// base property set.
        /// </summary>
        public SPDataClass(int channel, Device parentDevice) :
            base(channel.ToString(), Tab.SETPOINTS, false, parentDevice)
        {
            PopulateAllProperties_BaseChannel();
        }

        /// <summary>
        /// Builds through the int constructor, copies the base property values, then copies each
        /// listed field to the new instance under the given parentDevice.
        /// </summary>
        public SPDataClass(SPDataClass cloneSource, Device parentDevice) :
            this(cloneSource.channelAsInt, parentDevice)
        {
            this.CopyConfigData(cloneSource.allProperties);
            this.hasBeenRead = cloneSource.hasBeenRead;

            this.spMode = cloneSource.spMode;
            this.spControlFunc = cloneSource.spControlFunc;
            this.spAlarmFunc = cloneSource.spAlarmFunc;
            this.onValue = cloneSource.onValue;
            this.offValue = cloneSource.offValue;
            this.flOnValue = cloneSource.flOnValue;
            this.flOffValue = cloneSource.flOffValue;
            this.dataSource = cloneSource.dataSource;
            this.makeDelay = cloneSource.makeDelay;
            this.breakDelay = cloneSource.breakDelay;

            this.alternation = cloneSource.alternation;
            this.latching = cloneSource.latching;
            this.manualReset = cloneSource.manualReset;
            this.startupInhibit = cloneSource.startupInhibit;
            this.isOutside = cloneSource.isOutside;
            this.isBetween = cloneSource.isBetween;
            this.failState = cloneSource.failState;
        }

        public override void PopulateAllProperties_BaseChannel()
        {
            base.PopulateAllProperties_Base();
        }

        /// <summary>
        /// Fills a fixed ALARM/ABOVE configuration (on 100, off 50) and marks the channel read
        /// without touching registers.
        /// </summary>
        public override void AssignSimulationValues_BaseChannel()
        {
            this.hasBeenRead = true;
            this.name.value = "SP_" + this.channel;
            this.spMode = SPmode.ALARM;
            this.spAlarmFunc = SPalarmFunction.ABOVE;
            this.latching = this.alternation = this.isOutside = this.isBetween = false;
            this.failState = true;
            this.manualReset = this.startupInhibit = false;
            this.onValue = 100;
            this.offValue = 50;
            this.flOnValue = 100.0f;
            this.flOffValue = 50.0f;
            this.makeDelay = 0;
            this.breakDelay = 0;
        }

        /// <summary>
        /// P2P devices show the float value directly; others divide the integer by 10^sourceDp, so
        /// onValue 1234 with sourceDp 2 gives 12.34. The check reads the global Statix.device, not
        /// parentDevice.
        /// </summary>
        public string OnValueString(int sourceDp)
        {
            string formatStr = Helper.GetFormatString(sourceDp);
            if (Statix.device.isP2P)
                return ((decimal)this.flOnValue).ToString(formatStr);

            decimal factor = (decimal)Math.Pow(10, sourceDp);
            decimal fdValue = ((decimal)onValue) / factor;
            return fdValue.ToString(formatStr);
        }

        public string OffValueString(int sourceDp)
        {
            string formatStr = Helper.GetFormatString(sourceDp);
            if (Statix.device.isP2P)
                return ((decimal)this.flOffValue).ToString(formatStr);

            decimal factor = (decimal)Math.Pow(10, sourceDp);
            int dispValue = this.offValue;
            // For hysteresis alarms on non-flow devices, the off field is shown as the band width
            // onValue - offValue: on 1000 and off 900 with dp 1 give 10.0. Flow and
            // source-flow-combo devices show offValue as stored.
            if (this.spMode == SPmode.ALARM && (spAlarmFunc == SPalarmFunction.ABOVE_HYST || spAlarmFunc == SPalarmFunction.BELOW_HYST))
            {
                if (Statix.device.deviceType == DeviceType.FLOW || Statix.device.deviceType == DeviceType.SOURCE_FLOW_COMBO)
                { }
                else
                    dispValue = onValue - offValue;
            }
            decimal fdValue = ((decimal)dispValue) / factor;
            return fdValue.ToString(formatStr);
        }

        /// <summary>
        /// Returns an empty string for any value not listed; the two text methods below follow the
        /// same rule.
        /// </summary>
        public string GetSetpointModeText()
        {
            switch (this.spMode)
            {
                case (SPmode.OFF):
                    return "Off";
                case (SPmode.ALARM):
                    return "Alarm";
                case (SPmode.CONTROL):
                    return "Control";
                default:
                    return "";
            }
        }

        public string GetSPControlFuncText()
        {
            switch (this.spControlFunc)
            {
                case (SPcontrolFunction.HEAT_COOL):
                    return "Heat/Cool";
                case (SPcontrolFunction.ON_OFF_ABOVE):
                    return "On/Off - Energised Above";
                case (SPcontrolFunction.ON_OFF_BELOW):
                    return "On/Off - Energised Below";
                case (SPcontrolFunction.PUMP_ALT_BACKUP_DRAIN):
                    return "Pump Alt Backup Drain";
                case (SPcontrolFunction.PUMP_ALT_BACKUP_FILL):
                    return "Pump Alt Backup Fill";
                case (SPcontrolFunction.PUMP_ALT_DRAIN):
                    return "Pump Alt Drain";
                case (SPcontrolFunction.PUMP_ALT_FILL):
                    return "Pump Alt Fill";
                default:
                    return "";
            }
        }

        public string GetSPAlarmFuncText()
        {
            switch (this.spAlarmFunc)
            {
                case (SPalarmFunction.ABOVE):
                    return "Above";
                case (SPalarmFunction.ABOVE_HYST):
                    return "Above with Hysteresis";
                case (SPalarmFunction.BELOW):
                    return "Below";
                case (SPalarmFunction.BELOW_HYST):
                    return "Below with Hysteresis";
                case (SPalarmFunction.BETWEEN):
                    return "Between (inclusive)";
                case (SPalarmFunction.OUTSIDE):
                    return "Outside";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Returns false on the first failed register read. The name text is read straight into
        /// name.value, and hasBeenRead is set only when every read succeeds.
        /// </summary>
        public bool ReadSetpoint_Zen16()
        {
            // Both flags are cleared on each read, since nothing decoded below sets them.
            alternation = latching = false;

            // For channel 2 the setpoint pair is at 258, the mode at 8277 and the 7-register name
            // at 16496; register 4101 is the same for all channels and is read as a bitmask.
            int setpointRegNum = 254 + (channelAsInt * 2);
            int startupInhibitRegNum = 4101;
            int modeRegNum = 8275 + channelAsInt;
            int makeDelayRegNum = 4157 + channelAsInt;
            int breakDelayRegNum = 4173 + channelAsInt;
            int functionRegNum = 8243 + channelAsInt;
            int dataSourceRegNum = 4336 + channelAsInt;
            int hysteresisRegNum = 4141 + channelAsInt;
            int nameRegNum = 16492 + (channelAsInt * 2);

            ushort[] usSetpointVals = null;
            ushort[] usStartupInhibitVal = null;
            ushort[] usModeVal = null;
            ushort[] usMakeDelayVal = null;
            ushort[] usBreakDelayVal = null;
            ushort[] usFunctionVal = null;
            ushort[] usDataSourceVal = null;
            ushort[] usHysteresisVal = null;

            if (!TcpRtuWrap.ReadRegisterBlock(ref usSetpointVals, setpointRegNum, 2))
                return false;
            if (!TcpRtuWrap.ReadRegisterBlock(ref usStartupInhibitVal, startupInhibitRegNum, 1))
                return false;
            if (!TcpRtuWrap.ReadRegisterBlock(ref usModeVal, modeRegNum, 1))
                return false;
            if (!TcpRtuWrap.ReadRegisterBlock(ref usMakeDelayVal, makeDelayRegNum, 1))
                return false;
            if (!TcpRtuWrap.ReadRegisterBlock(ref usBreakDelayVal, breakDelayRegNum, 1))
                return false;
            if (!TcpRtuWrap.ReadRegisterBlock(ref usFunctionVal, functionRegNum, 1))
                return false;
            if (!TcpRtuWrap.ReadRegisterBlock(ref usDataSourceVal, dataSourceRegNum, 1))
                return false;
            if (!TcpRtuWrap.ReadRegisterBlock(ref usHysteresisVal, hysteresisRegNum, 1))
                return false;
            if (!TcpRtuWrap.ReadTextRegisters(nameRegNum, 7, ref this.name.value))
                return false;

            // The cast keeps the register's low byte. The first of its three octal digits sets the
            // direction: "0" gives above, between or ON_OFF_ABOVE, and any other digit gives
            // below, outside or ON_OFF_BELOW.
            string octalStr = Helper.EncodeOctalString((byte)usFunctionVal[0]);
            string[] digit = { octalStr.Substring(1, 1), octalStr.Substring(2, 1), octalStr.Substring(3, 1) };
            bool isAlarmMode = digit[0] == "0";

            // These locals shadow the fields of the same name; only this.isBetween and
            // this.isOutside are set from them later.
            bool isAbove_HeatCool = false; bool isBetween = false;
            this.isBetween = this.isOutside = false;
            // Bit 4 of the mode register is checked before bit 5, so a value with both set is
            // treated as a hysteresis alarm. Bit 7 set means ALARM and clear means CONTROL.
            if (Helper.IsBitSet(4, (uint)usModeVal[0]))
                isAbove_HeatCool = true;
            else if (Helper.IsBitSet(5, (uint)usModeVal[0]))
                isBetween = true;
            if (Helper.IsBitSet(7, (uint)usModeVal[0]))
            {
                spMode = SPmode.ALARM;
                if (isAbove_HeatCool)
                {
                    if (isAlarmMode)
                        spAlarmFunc = SPalarmFunction.ABOVE_HYST;
                    else
                        spAlarmFunc = SPalarmFunction.BELOW_HYST;
                }
                else if (isBetween)
                {
                    if (isAlarmMode)
                        spAlarmFunc = SPalarmFunction.BETWEEN;
                    else
                        spAlarmFunc = SPalarmFunction.OUTSIDE;
                }
                else
                {
                    if (isAlarmMode)
                        spAlarmFunc = SPalarmFunction.ABOVE;
                    else
                        spAlarmFunc = SPalarmFunction.BELOW;
                }
            }
            else
            {
                // In CONTROL mode this decode yields only the two ON_OFF functions, so isDualMode
                // is false after a read.
                spMode = SPmode.CONTROL;
                if (isAlarmMode)
                    spControlFunc = SPcontrolFunction.ON_OFF_ABOVE;
                else
                    spControlFunc = SPcontrolFunction.ON_OFF_BELOW;
            }

            // The stored setpoint becomes the on value for alarms and the off value for control;
            // the other side is derived from the unsigned hysteresis register.
            Int32 theVal = Define.Utilities.MyConvert.TwoU16s_to_S32(usSetpointVals);

            if (spMode == SPmode.ALARM)
            {
                this.onValue = theVal;
                if (isAbove_HeatCool)
                {
                    // Setpoint 100 with hysteresis 10 gives off 90 for above and off 110 for
                    // below.
                    if (isAlarmMode)
                        this.offValue = onValue - usHysteresisVal[0];
                    else
                        this.offValue = onValue + usHysteresisVal[0];
                }
                else if (isBetween)
                {
                    // Setpoint 100 with hysteresis 10 gives off 89, one lower than the
                    // hysteresis-alarm case.
                    this.offValue = onValue - usHysteresisVal[0] - 1;

                    if (isAlarmMode) this.isBetween = true; else this.isOutside = true;
                }
                else
                {
                    // Plain above/below alarms put off one count past on: 99 or 101 for a setpoint
                    // of 100.
                    this.offValue = isAlarmMode ? onValue - 1 : (onValue) + 1;
                }
            }
            else if (spMode == SPmode.CONTROL)
            {
                // Setpoint 50 with hysteresis 10 gives on 61 for above and on 39 for below.
                this.offValue = theVal;
                if (isAlarmMode)
                {
                    onValue = (int)usHysteresisVal[0] + offValue + 1;
                }
                else
                {
                    onValue = offValue - (int)usHysteresisVal[0] - 1;
                }
            }

            // Uses bit (channel - 1) of the shared register, so channel 1 uses bit 0; a clear bit
            // means startup inhibit is on.
            this.startupInhibit = !Helper.IsBitSet(this.channelAsInt - 1, usStartupInhibitVal[0]);

            this.makeDelay = usMakeDelayVal[0];
            this.breakDelay = usBreakDelayVal[0];
            this.dataSource = usDataSourceVal[0];

            // spMode is ALARM or CONTROL at this point, so the units lookup runs on each
            // successful read; an unmatched source type or an index of -1 leaves engUnits empty.
            if (this.spMode != SPmode.OFF)
            {
                CHANNEL_TYPE channelToReadType = CHANNEL_TYPE.NULL;
                string channelToRead = "";
                ConfigHelper.GetChannelFromDataSourceReg(this.dataSource, ref channelToRead, ref channelToReadType);

                string matchEngUnits = "";
                switch (channelToReadType)
                {
                    case (CHANNEL_TYPE.INPUT):
                        int iChannum = this.parentDevice.GetIMdataIndexUsingChanNum(channelToRead);
                        if (iChannum != -1)
                            matchEngUnits = this.parentDevice.listIMdata[iChannum].engUnits.value;
                        break;

                    case (CHANNEL_TYPE.DIGITAL_INPUT):
                        int diChannum = this.parentDevice.GetDIdataIndexUsingDInum(channelToRead);
                        if (diChannum != -1)
                            matchEngUnits = this.parentDevice.listDIdata[diChannum].engUnits.value;
                        break;

                    case (CHANNEL_TYPE.TOTALIZER):
                        int totChannum = this.parentDevice.GetTotDataIndexUsingTotNum(channelToRead);
                        if (totChannum != -1)
                            matchEngUnits = this.parentDevice.listTotData[totChannum].engUnits.value;
                        break;
                }

                this.engUnits.value = matchEngUnits;
            }

            this.hasBeenRead = true;
            return true;
        }

        /// <summary>
        /// Writes the decoded values to the console; the function line appears only in ALARM or
        /// CONTROL mode.
        /// </summary>
        public void PrintSetpointData()
        {
            Console.WriteLine("\nSetpoint: " + this.channel);
            Console.WriteLine("Mode: " + this.spMode);
            if (this.spMode == SPmode.ALARM)
                Console.WriteLine("Function: " + this.spAlarmFunc);
            else if (this.spMode == SPmode.CONTROL)
                Console.WriteLine("Function: " + this.spControlFunc);

            Console.WriteLine("On: " + onValue);
            Console.WriteLine("Off: " + offValue);
            Console.WriteLine("UI stored On: " + flOnValue);
            Console.WriteLine("UI stored Off: " + flOffValue);
        }

        /// <summary>
        /// Reads 20 values as four 5-register blocks and writes them in reverse block order, so
        /// source 15-19 becomes 0-4 and source 0-4 becomes 15-19. The result has the input's
        /// length, positions past 19 stay zero, and an input shorter than 20 throws.
        /// </summary>
        public static UInt16[] ReorderP2PSetpoints(UInt16[] arrusVals)
        {
            UInt16[] original = new UInt16[arrusVals.Length];

            for (int sp=1; sp<5; sp++) //for setpoints 1-4
            {
                int srcStart = 20 - (sp * 5); //setpoint blocks are stored in reverse order in the device
                int dstStart = (sp - 1) * 5; //setpoint blocks are stored in ascending order in the UI

                for (int sub = 0; sub < 5; sub++) //for each setting index
                {
                    original[dstStart + sub] = arrusVals[srcStart + sub];
                }
            }

            return original;
        }
    }
}
