/*
 * Converts between a data log source register and the channel it logs.
 * GetDataLogTypeAndChannelNumberFromSourceReg finds the type from the range the register falls in.
 * Each channel takes two registers, so the channel is the offset from a base two below the range
 * start, halved, and channel 1 is the first. The float copies of the DI, totalizer and AUX ranges
 * sit floatOffset (1280) above the integer ones, while inputs have their own float range.
 * GetDataLogSourceReg goes the other way for S32 or F32 only.
 */
using WorkBench.DataClasses;

namespace WorkBench.DataLogReader
{
    public partial class DataLogHelper
    {
        public static bool GetDataLogTypeAndChannelNumberFromSourceReg(int sourceRegister, ref DataLogType type, ref int channelNumber)
        {
            // Only the type is reset, so channelNumber keeps its incoming value when no range
            // matches.
            type = DataLogType.NULL;
            int floatOffset = 1280;
            if (sourceRegister >= 17 && sourceRegister <= 47) //ain s32
            {
                type = DataLogType.INPUT;
                // Integer division maps both registers of a pair to one channel: 17 or 18 gives 1,
                // and 47 gives 16.
                channelNumber = (sourceRegister - 15) / 2;
            }
            else if (sourceRegister >= 1193 && sourceRegister <= 1223)//ain float
            {
                type = DataLogType.INPUT;
                channelNumber = (sourceRegister - 1191) / 2;
            }
            else if (sourceRegister >= 645 && sourceRegister <= 675) //ain rules
            {
                type = DataLogType.INPUT;
                channelNumber = (sourceRegister - 643) / 2;
            }




            else if (sourceRegister >= 369 && sourceRegister <= 375) //di s32
            {
                // 369 to 375 gives DI channels 1 to 4.
                type = DataLogType.DI;
                channelNumber = (sourceRegister - 367) / 2;
            }
            else if (sourceRegister >= 525 && sourceRegister <= 531) //RTI.DI.T_StatInputValue (speed)
            {
                type = DataLogType.DI;
                channelNumber = (sourceRegister - 523) / 2;
            }
            else if (sourceRegister >= 525 + floatOffset && sourceRegister <= 531 + floatOffset) //RTF.DI.T_StatInputValue (speed)
            {
                type = DataLogType.DI;
                channelNumber = (sourceRegister - 523 - floatOffset) / 2;
            }




            else if (sourceRegister >= 289 && sourceRegister <= 307) //tot s32
            {
                // 289 to 307 gives totalizer channels 1 to 10.
                type = DataLogType.TOT;
                channelNumber = (sourceRegister - 287) / 2;
            }
            else if (sourceRegister >= 289 + floatOffset && sourceRegister <= 307 + floatOffset) //tot float
            {
                type = DataLogType.TOT;
                channelNumber = (sourceRegister - 287 - floatOffset) / 2;
            }



            else if (sourceRegister >= 315 && sourceRegister <= 345) //aux s32
            {
                // 315 to 345 gives AUX channels 1 to 16.
                type = DataLogType.AUX;
                channelNumber = (sourceRegister - 313) / 2;
            }
            else if (sourceRegister >= 315 + floatOffset && sourceRegister <= 345 + floatOffset) //aux float
            {
                type = DataLogType.AUX;
                channelNumber = (sourceRegister - 313 - floatOffset) / 2;
            }
            else
            {
                return false;
            }

            if ((int)type == 0 || channelNumber == -1)
                return false;
            else return true;
        }

        public static bool GetDataLogSourceReg(RegType regType, DataLogType type, int channelNumber, ref int sourceRegister)
        {
            // The register stays -1 on every false return.
            sourceRegister = -1;
            if (regType != RegType.F32 && regType != RegType.S32)
            {
                return false;
            }

            int floatOffset = 1280;

            if (type == DataLogType.INPUT)
            {
                if (regType == RegType.F32)
                {   //RTF.IN_BaseInput.T_Primary.T_S32Value
                    // Channel 3 gives 1197, which the decoder turns back into (1197 - 1191) / 2 =
                    // 3.
                    sourceRegister = (channelNumber * 2) + 1191;
                }
                else if (regType == RegType.S32)
                {   //RTI.IN_BaseInput.T_Primary.T_S32Value
                    // An S32 input register comes from the 645-675 range, not from 17-47.
                    sourceRegister = (channelNumber * 2) + 643;
                }
            }
            else if (type == DataLogType.DI)
            {
                // DI channel 2 gives 527 as S32 and 527 + 1280 = 1807 as F32.
                sourceRegister = (channelNumber * 2) + 523;
                if (regType == RegType.F32)
                    sourceRegister += floatOffset;
            }
            else if (type == DataLogType.TOT)
            {
                sourceRegister = (channelNumber * 2) + 287;
                if (regType == RegType.F32)
                    sourceRegister += floatOffset;
            }
            else if (type == DataLogType.AUX)
            {
                sourceRegister = (channelNumber * 2) + 313;
                if (regType == RegType.F32)
                    sourceRegister += floatOffset;
            }
            else
            {
                return false;
            }
            return true;
        }
    }
}
