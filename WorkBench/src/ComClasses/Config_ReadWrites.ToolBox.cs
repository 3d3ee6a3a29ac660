using Define.ModbusMaster;
using Define.ProductInfo;
using Define.Utilities;
using WorkBench.DataClasses;
using WorkBench.RegMaps;

namespace WorkBench.ComClasses
{
    /// <summary>
    /// Identification and configuration writes of the ToolBox edition's devices (Merlin/Sentry
    /// indicators and Zigbee P2P units), to the registers Device reads them from.
    /// </summary>
    public static partial class Config_ReadWrites
    {
        #region Identification

        /// <summary>
        /// Opens the port set in TcpRtuWrap and looks for a device: a P2P unit answers on its main
        /// station with its mesh ID; a Merlin or Sentry on station 1 with its display board, where
        /// only a Sentry has its setpoint aux registers. The port is closed again when nothing
        /// answers.
        /// </summary>
        public static bool TestForAllToolBoxDevices(ref DeviceType foundDeviceType)
        {
            if (!TcpRtuWrap.OpenConnections(false))
                return false;

            ushort[] buffer = null;
            foreach (DeviceType p2pType in new DeviceType[] { DeviceType.P2P_INPUT, DeviceType.P2P_OUTPUT, DeviceType.P2P_REPEATER })
            {
                TcpRtuWrap.stationID = Device.GetP2P_Main_StationID(p2pType);
                if (TcpRtuWrap.ReadRegisterBlock(ref buffer, 7, 8))
                {
                    foundDeviceType = p2pType;
                    return true;
                }
            }

            TcpRtuWrap.stationID = 1;
            if (TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_MerlinSentry.productID, 1))
            {
                foundDeviceType = TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_MerlinSentry.spIndAux_Sentry, 2) ? DeviceType.SENTRY : DeviceType.MERLIN;
                return true;
            }

            TcpRtuWrap.CloseConnections();
            return false;
        }

        #endregion

        #region Merlin/Sentry

        /// <summary>
        /// displayOn false holds the display in programming mode while settings are written.
        /// </summary>
        public static bool ChangeDisplayDuringProg(bool displayOn)
        {
            return TcpRtuWrap.WriteRegisterBlock(RegMap_MerlinSentry.displayMode, 1, new ushort[] { (ushort)(displayOn ? 0 : 1) });
        }

        /// <summary>
        /// As Device.ReadSetpoints_MerlinSentry reads them: a mode/function register each, then
        /// flags, on, off, make and break delay of each setpoint.
        /// </summary>
        public static bool WriteAlteredSP_MerlinSentry(Device stat, Device statAlt)
        {
            int auxAddress = (statAlt.deviceType == DeviceType.MERLIN) ? RegMap_MerlinSentry.spIndAux_Merlin : RegMap_MerlinSentry.spIndAux_Sentry;
            ushort[] aux = new ushort[2], auxAlt = new ushort[2];
            ushort[] block = new ushort[10], blockAlt = new ushort[10];
            for (int i = 0; i < 2; i++)
            {
                aux[i] = SetpointModeByte(stat.listSPdata[i]);
                auxAlt[i] = SetpointModeByte(statAlt.listSPdata[i]);
                SetpointBlock(stat.listSPdata[i]).CopyTo(block, i * 5);
                SetpointBlock(statAlt.listSPdata[i]).CopyTo(blockAlt, i * 5);
            }
            return WriteIfAltered(auxAddress, aux, auxAlt) && WriteIfAltered(RegMap_MerlinSentry.setpoints, block, blockAlt);
        }

        /// <summary>
        /// Bit 0 set = alarm, bits 1-3 the function.
        /// </summary>
        private static ushort SetpointModeByte(SPDataClass sp)
        {
            int function = (sp.spMode == SPmode.CONTROL) ? (int)sp.spControlFunc : (int)sp.spAlarmFunc;
            return (ushort)(((sp.spMode == SPmode.CONTROL) ? 0 : 1) | ((function & 0x07) << 1));
        }

        private static ushort[] SetpointBlock(SPDataClass sp)
        {
            ushort flags = 0;
            bool[] bits = { sp.isBetween, sp.isOutside, sp.alternation, sp.latching, sp.failState, sp.startupInhibit, sp.manualReset, sp.spMode != SPmode.OFF };
            for (int bit = 0; bit < bits.Length; bit++)
            {
                if (bits[bit])
                    Helper.SetBit(bit, ref flags);
            }
            return new ushort[] { flags, MyConvert.S16_to_U16((short)sp.onValue), MyConvert.S16_to_U16((short)sp.offValue), sp.makeDelay, sp.breakDelay };
        }

        /// <summary>
        /// As Device.ReadAO_MerlinSentry reads it: the mA scaling, a Sentry's mV scaling and the
        /// DAC mode and fail state.
        /// </summary>
        public static bool WriteAO_MerlinSentry(Device stat, Device statAlt)
        {
            if (!WriteIfAltered(RegMap_MerlinSentry.output_mA,
                    new ushort[] { MyConvert.S16_to_U16(stat.inputZeroAO_mA), MyConvert.S16_to_U16(stat.inputFullAO_mA), stat.outputZeroAO_mA, stat.outputFullAO_mA },
                    new ushort[] { MyConvert.S16_to_U16(statAlt.inputZeroAO_mA), MyConvert.S16_to_U16(statAlt.inputFullAO_mA), statAlt.outputZeroAO_mA, statAlt.outputFullAO_mA }))
            {
                return false;
            }

            if ((statAlt.deviceType == DeviceType.SENTRY) &&
                !WriteIfAltered(RegMap_MerlinSentry.output_mv_Sentry,
                    new ushort[] { MyConvert.S16_to_U16(stat.inputZeroAO_mV), MyConvert.S16_to_U16(stat.inputFullAO_mV), stat.outputZeroAO_mV, stat.outputFullAO_mV },
                    new ushort[] { MyConvert.S16_to_U16(statAlt.inputZeroAO_mV), MyConvert.S16_to_U16(statAlt.inputFullAO_mV), statAlt.outputZeroAO_mV, statAlt.outputFullAO_mV }))
            {
                return false;
            }

            if (!statAlt.isSentryOrMerlinV2Plus)
                return true;

            ushort mask = (ushort)((1 << RegMap_MerlinSentry.bInd_DACMode0) | (1 << RegMap_MerlinSentry.bInd_DACMode1) | (1 << RegMap_MerlinSentry.bInd_FailHigh));
            ushort dac = DACBits(stat), dacAlt = DACBits(statAlt);
            return (dac == dacAlt) || WriteBits(RegMap_MerlinSentry.DACSetup, mask, dacAlt);
        }

        /// <summary>
        /// DAC mode bits 1-0: 01 = 4-20 mA, 10 = 0-20 mA, 11 = 0-10 V, 00 = none.
        /// </summary>
        private static ushort DACBits(Device device)
        {
            int mode = 0;
            switch (device.listIMdata[0].outputMode)
            {
                case AOMode.mA_4to20: mode = 1; break;
                case AOMode.mA_0to20: mode = 2; break;
                case AOMode.V_0to10: mode = 3; break;
            }
            int bits = (((mode >> 1) & 1) << RegMap_MerlinSentry.bInd_DACMode1) | ((mode & 1) << RegMap_MerlinSentry.bInd_DACMode0);
            return (ushort)(bits | (device.aoFailHigh ? (1 << RegMap_MerlinSentry.bInd_FailHigh) : 0));
        }

        #endregion

        #region Zigbee

        /// <summary>
        /// The power region: bits 0-6 of the high byte of register 400.
        /// </summary>
        public static bool WriteAlteredPowerRegion_Zigbee(Device stat, Device statAlt)
        {
            if (stat.wirelessPowerRegion == statAlt.wirelessPowerRegion)
                return true;
            TcpRtuWrap.stationID = Device.GetP2P_Main_StationID(statAlt.deviceType);
            return WriteBits(400, 0x7F00, (ushort)((int)statAlt.wirelessPowerRegion << 8));
        }

        public static bool WriteAlteredMesh_Zigbee(Device stat, Device statAlt)
        {
            TcpRtuWrap.stationID = Device.GetP2P_Main_StationID(statAlt.deviceType);
            return WriteIfAltered(7, stat.meshID, statAlt.meshID);
        }

        /// <summary>
        /// The failure delay of a P2P output: bits 4-6 of register 15.
        /// </summary>
        public static bool WriteAlteredP2PO_Delay(Device stat, Device statAlt)
        {
            if (stat.p2pO_delay == statAlt.p2pO_delay)
                return true;
            TcpRtuWrap.stationID = Device.GetP2P_Main_StationID(statAlt.deviceType);
            return WriteBits(15, 0x70, (ushort)((int)statAlt.p2pO_delay << 4));
        }

        /// <summary>
        /// As Device.ReadSetpoints_Zigbee reads them: the mode bytes of setpoints 1-2 on station 1
        /// and 3-4 on station 9, the on/off thresholds (floats) and the blocks of flags, values and
        /// delays (stored last setpoint first) on the main station.
        /// </summary>
        public static bool WriteAlteredSP_Zigbee(Device stat, Device statAlt)
        {
            byte[] stations = { 1, 9 };
            for (int i = 0; i < 2; i++)
            {
                TcpRtuWrap.stationID = stations[i];
                if (!WriteIfAltered(25, new ushort[] { ZigbeeModeWord(stat, i * 2) }, new ushort[] { ZigbeeModeWord(statAlt, i * 2) }))
                    return false;
            }

            ushort[] thresholds = new ushort[16], thresholdsAlt = new ushort[16];
            ushort[] blocks = new ushort[20], blocksAlt = new ushort[20];
            for (int i = 0; i < 4; i++)
            {
                SPDataClass sp = stat.listSPdata[i], spAlt = statAlt.listSPdata[i];
                MyConvert.Float_to_TwoU16s(sp.flOnValue).CopyTo(thresholds, i * 4);
                MyConvert.Float_to_TwoU16s(sp.flOffValue).CopyTo(thresholds, i * 4 + 2);
                MyConvert.Float_to_TwoU16s(spAlt.flOnValue).CopyTo(thresholdsAlt, i * 4);
                MyConvert.Float_to_TwoU16s(spAlt.flOffValue).CopyTo(thresholdsAlt, i * 4 + 2);
                ZigbeeSetpointBlock(sp).CopyTo(blocks, i * 5);
                ZigbeeSetpointBlock(spAlt).CopyTo(blocksAlt, i * 5);
            }

            TcpRtuWrap.stationID = 0xC9;
            return WriteIfAltered(2032, thresholds, thresholdsAlt) &&
                WriteIfAltered(3000, SPDataClass.ReorderP2PSetpoints(blocks), SPDataClass.ReorderP2PSetpoints(blocksAlt));
        }

        private static ushort ZigbeeModeWord(Device device, int firstSP)
        {
            return (ushort)(SetpointModeByte(device.listSPdata[firstSP]) | (SetpointModeByte(device.listSPdata[firstSP + 1]) << 8));
        }

        /// <summary>
        /// Mode word (bit 3 latching, bit 5 startup inhibit, bit 6 manual reset, bit 7 control on,
        /// the mode byte in bits 8-15; 0 = off), on, off, make and break delay.
        /// </summary>
        private static ushort[] ZigbeeSetpointBlock(SPDataClass sp)
        {
            ushort word = 0;
            if (sp.spMode != SPmode.OFF)
            {
                word = (ushort)(SetpointModeByte(sp) << 8);
                if (sp.spMode == SPmode.CONTROL)
                    Helper.SetBit(7, ref word);
                if (sp.latching) Helper.SetBit(3, ref word);
                if (sp.startupInhibit) Helper.SetBit(5, ref word);
                if (sp.manualReset) Helper.SetBit(6, ref word);
            }
            return new ushort[] { word, MyConvert.S16_to_U16((short)sp.onValue), MyConvert.S16_to_U16((short)sp.offValue), sp.makeDelay, sp.breakDelay };
        }

        #endregion
    }
}
