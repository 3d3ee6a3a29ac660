using System.Collections.Generic;
using Define.ModbusMaster;
using Define.ProductInfo;
using Define.Utilities;
using WorkBench.DataClasses;
using WorkBench.RegMaps;

namespace WorkBench.ComClasses
{
    /// <summary>
    /// Reads and writes of whole device settings that are not held in one DeviceProperty.
    /// Addresses are those of RegMap_Zen16.
    /// </summary>
    public static partial class Config_ReadWrites
    {
        private const int productCodeReg = 16802;   //text, the stamped product code (Device.StampProductCode)

        #region Identification

        /// <summary>
        /// Reads the stamped product code ("1:ZEN-16:HV:XPORT_MBTCP") and parses it. False when the
        /// read fails or the code does not parse.
        /// </summary>
        public static bool TestForWorkBenchDevices(ref StampProductInfo stampProductInfo)
        {
            string code = "";
            if (!TcpRtuWrap.ReadTextRegisters(productCodeReg, 15, ref code))
            {
                return false;
            }

            return Statix.productInfo.ParseProductInfo(code.Trim(), ref stampProductInfo);
        }

        /// <summary>
        /// True while the connected device still reports the given type. Only Zens carry a stamped
        /// code; the other types (devices of the ToolBox edition) are taken as unchanged.
        /// </summary>
        public static bool CheckDeviceIsSameType(DeviceType deviceType)
        {
            if (!ProductInfo.IsZen(deviceType))
            {
                return true;
            }

            StampProductInfo stamp = new StampProductInfo();
            return TestForWorkBenchDevices(ref stamp) && (stamp.deviceType == deviceType);
        }

        #endregion

        #region Logging

        public static bool GetLoggingCapacity(ref int maxSamples)
        {
            ushort[] buffer = null;
            if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_Zen16.loggingCapacity, 2))
            {
                return false;
            }

            maxSamples = (int)MyConvert.TwoU16s_to_U32(buffer);
            return true;
        }

        /// <summary>
        /// Daylight saving is on when the device holds a start month (DaylightSavingsInfo: month 0
        /// means none).
        /// </summary>
        public static bool IsDaylightSavingsEnabled(ref bool enabled)
        {
            ushort[] buffer = null;
            if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_Zen16.daylightSavingsStartMonth, 1))
            {
                return false;
            }

            enabled = (buffer[0] != 0);
            return true;
        }


        /// <summary>
        /// Writes the logged sources: the source register of each entry, in order, into the 32
        /// logging slots at 4274 that Device reads back; unused slots hold 0. A value is logged as
        /// S32 when its entry says so, else as F32.
        /// </summary>
        public static bool WriteLoggingChannels(List<DataLogTypeInfo> listLogging)
        {
            ushort[] sources = new ushort[32];
            for (int i = 0; i < listLogging.Count && i < sources.Length; i++)
            {
                RegType regType = (listLogging[i].regType == RegType.S32) ? RegType.S32 : RegType.F32;
                int sourceRegister = 0;
                if (WorkBench.DataLogReader.DataLogHelper.GetDataLogSourceReg(regType, listLogging[i].dataLogType, listLogging[i].channelNumber, ref sourceRegister))
                {
                    sources[i] = (ushort)sourceRegister;
                }
            }

            return TcpRtuWrap.WriteRegisterBlock(4274, 32, sources);
        }

        #endregion

        #region Value presets

        public static bool ResetIMval(int channel, int value)
        {
            return WriteS32(RegMap_Zen16.inputValues + (channel - 1) * 2, value);
        }

        public static bool ResetCounter(int channel, int value)
        {
            return WriteS32(RegMap_Zen16.diCounts + (channel - 1) * 2, value);
        }

        public static bool ResetTotalizer(int channel, int value)
        {
            return WriteS32(RegMap_Zen16.totValues + (channel - 1) * 2, value);
        }

        private static bool WriteS32(int regAdd, int value)
        {
            return TcpRtuWrap.WriteRegisterBlock(regAdd, 2, MyConvert.S32_to_TwoU16s(value));
        }

        #endregion
    }
}
