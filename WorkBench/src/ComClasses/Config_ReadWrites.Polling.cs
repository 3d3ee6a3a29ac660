using System.Collections.Generic;
using Define.ModbusMaster;
using Define.Utilities;
using WorkBench.DataClasses;
using WorkBench.RegMaps;

namespace WorkBench.ComClasses
{
    /// <summary>
    /// The live values ConfigPolling reads while a device is connected.
    /// </summary>
    public static partial class Config_ReadWrites
    {
        #region Zen live values

        /// <summary>
        /// Each input's value (signed 32-bit, shown with the channel's decimal places) and state.
        /// </summary>
        public static bool ReadCurrentDisplayForAllIM(ref List<IMDataClass> listIMdata)
        {
            ushort[] values = null;
            ushort[] states = null;
            if (!TcpRtuWrap.ReadRegisterBlock(ref values, RegMap_Zen16.inputValues, 32) ||
                !TcpRtuWrap.ReadRegisterBlock(ref states, RegMap_Zen16.inputStates, 16))
            {
                return false;
            }

            foreach (IMDataClass im in listIMdata)
            {
                int i = im.channelAsInt - 1;
                if (i < 0 || i > 15)
                    continue;
                im.currentValue = Helper.FormatValStringWithDP(S32At(values, i * 2).ToString(), im.decimalPlaces);
                im.SetInputsState(states[i]);
            }
            return true;
        }

        /// <summary>
        /// The input's A/D value before scaling, as an integer string (shown with the input's
        /// decimal places by the scaling panel).
        /// </summary>
        public static bool ReadRaw_AtoD_ValueFromIM(ref string rawVal, int channel)
        {
            ushort[] values = null;
            if (!TcpRtuWrap.ReadRegisterBlock(ref values, RegMap_Zen16.inputRawValues + (channel - 1) * 2, 2))
                return false;
            rawVal = MyConvert.TwoU16s_to_S32(values).ToString();
            return true;
        }

        public static bool ReadCurrentVal_AllDI(ref List<DIDataClass> listDIdata)
        {
            ushort[] values = null;
            if (!TcpRtuWrap.ReadRegisterBlock(ref values, RegMap_Zen16.diValues, 8))
                return false;

            foreach (DIDataClass di in listDIdata)
            {
                int i = di.channelAsInt - 1;
                if (i >= 0 && i < 4)
                    di.currentValue = Helper.FormatValStringWithDP(S32At(values, i * 2).ToString(), di.decimalPlaces);
            }
            return true;
        }

        /// <summary>
        /// Bits 0-3: DI 1-4 on; bits 4-7: relays 5-8 on.
        /// </summary>
        public static bool ReadDIstatusByte(ref byte statusByte)
        {
            ushort[] buffer = null;
            if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_Zen16.diStatus, 1))
                return false;
            statusByte = (byte)buffer[0];
            return true;
        }

        public static bool ReadCurrentVal_AllTot(ref List<TotDataClass> listTotData)
        {
            ushort[] values = null;
            if (!TcpRtuWrap.ReadRegisterBlock(ref values, RegMap_Zen16.totValues, 20))
                return false;

            foreach (TotDataClass tot in listTotData)
            {
                int i = tot.channelAsInt - 1;
                if (i >= 0 && i < 10)
                    tot.currentValue = Helper.FormatValStringWithDP(S32At(values, i * 2).ToString(), tot.decimalPlaces);
            }
            return true;
        }

        /// <summary>
        /// Each output in mA (the device holds µA).
        /// </summary>
        public static bool ReadCurrentVal_AllAO(ref List<AODataClass> listAOData)
        {
            foreach (AODataClass ao in listAOData)
            {
                ushort[] buffer = null;
                if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_Zen16.aoOutputs + ao.channelAsInt - 1, 1))
                    return false;
                ao.currentValue = Helper.FormatValStringWithDP(buffer[0].ToString(), 3);
            }
            return true;
        }

        public static bool ReadCurrentVal_SPs(ref List<SPDataClass> listSPdata)
        {
            ushort[] buffer = null;
            if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_Zen16.setpointStates, 1))
                return false;

            foreach (SPDataClass sp in listSPdata)
                sp.currentState = Helper.IsBitSet(sp.channelAsInt - 1, buffer[0]);
            return true;
        }

        private static int S32At(ushort[] words, int index)
        {
            return MyConvert.TwoU16s_to_S32(new ushort[] { words[index], words[index + 1] });
        }

        #endregion

        #region ToolBox devices' live values

        /// <summary>
        /// The Merlin/Sentry display: its value as an integer string, the four characters and
        /// decimal points of its segment bytes (SevenSegMap) and the two setpoint indicators.
        /// </summary>
        public static bool ReadDispValue_MerlinSentry(ref string inputVal, ref bool[] newDP, ref string[] arrstNewChars, ref bool[] spActive)
        {
            ushort[] value = null;
            ushort[] chars = null;
            ushort[] status = null;
            if (!TcpRtuWrap.ReadRegisterBlock(ref value, RegMap_MerlinSentry.displayValue, 2) ||
                !TcpRtuWrap.ReadRegisterBlock(ref chars, RegMap_MerlinSentry.rawChar, 2) ||
                !TcpRtuWrap.ReadRegisterBlock(ref status, RegMap_MerlinSentry.displayStatus, 1))
            {
                return false;
            }

            inputVal = MyConvert.TwoU16s_to_S32(value).ToString();
            for (int i = 0; i < 4; i++)
            {
                // Segment bytes go left to right, the high byte of each register first.
                byte segments = (byte)(chars[i / 2] >> ((i % 2 == 0) ? 8 : 0));
                SevenSegMap.GetCharFromByte(segments, ref arrstNewChars[i], ref newDP[i]);
            }
            for (int i = 0; i < spActive.Length; i++)
                spActive[i] = Helper.IsBitSet(i, status[0]);
            return true;
        }

        /// <summary>
        /// The input board's processed and raw values (signed 16-bit).
        /// </summary>
        public static bool ReadCurVals_MerlinSentry(ref string inputVal, ref string procVal, ref string rawVal)
        {
            ushort[] buffer = null;
            if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_MerlinSentry.processedValue, 2))
                return false;
            procVal = inputVal = MyConvert.U16_to_S16(buffer[0]).ToString();
            rawVal = MyConvert.U16_to_S16(buffer[1]).ToString();
            return true;
        }

        /// <summary>
        /// The analog output in thousandths.
        /// </summary>
        public static bool ReadAO_MerlinSentry(ref int outputVal)
        {
            ushort[] buffer = null;
            if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_MerlinSentry.outputValue, 1))
                return false;
            outputVal = MyConvert.U16_to_S16(buffer[0]);
            return true;
        }

        /// <summary>
        /// A transmitter's result (its input board's processed value) as an integer string.
        /// </summary>
        public static bool ReadResultVal_Transmitters(ref List<IMDataClass> listIMdata)
        {
            ushort[] buffer = null;
            if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_MerlinSentry.processedValue, 1))
                return false;
            listIMdata[0].currentValue = MyConvert.U16_to_S16(buffer[0]).ToString();
            return true;
        }

        public static bool ReadStatusFlagsForLoopPower(ref bool noLoopPower)
        {
            ushort[] buffer = null;
            if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_TransmitGen.statusFlags, 1))
                return false;
            noLoopPower = Helper.IsBitSet(RegMap_TransmitGen.bInd_NoLoopPower, buffer[0]);
            return true;
        }

        /// <summary>
        /// The output in thousandths of a mA, or of a V for the voltage modes.
        /// </summary>
        public static bool ReadAO_Transmitters(ref int outputVal, AOMode aoMode)
        {
            bool isVoltage = (aoMode == AOMode.V_0to10) || (aoMode == AOMode.V_neg10to10);
            ushort[] buffer = null;
            if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, isVoltage ? RegMap_TransmitGen.aoOutput_mV : RegMap_TransmitGen.aoOutput_uA, 1))
                return false;
            outputVal = MyConvert.U16_to_S16(buffer[0]);
            return true;
        }

        /// <summary>
        /// Each P2P input's processed value, read from the input's own station.
        /// </summary>
        public static bool ReadRawDisp_P2P(ref List<IMDataClass> listIMdata)
        {
            foreach (IMDataClass im in listIMdata)
            {
                TcpRtuWrap.stationID = (byte)im.stationID;
                ushort[] buffer = null;
                if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_MerlinSentry.processedValue, 1))
                    return false;
                im.currentValue = MyConvert.U16_to_S16(buffer[0]).ToString();
            }
            return true;
        }

        /// <summary>
        /// The P2P main board measures its terminals' temperature; each thermocouple input is given
        /// it as its cold junction.
        /// </summary>
        public static bool ReadAndWriteColdJunction_P2P(List<IMDataClass> listIMdata)
        {
            TcpRtuWrap.stationID = Device.GetP2P_Main_StationID(Statix.device.deviceType);
            ushort[] buffer = null;
            if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_MerlinSentry.coldJunction, 1))
                return false;

            foreach (IMDataClass im in listIMdata)
            {
                if (im.sensorType != SensorType.TC)
                    continue;
                TcpRtuWrap.stationID = (byte)im.stationID;
                if (!TcpRtuWrap.WriteRegisterBlock(RegMap_MerlinSentry.coldJunction, 1, buffer))
                    return false;
            }
            return true;
        }

        #endregion
    }
}
