/*
 * Converts between channel types, channel identifiers and numeric data-source register numbers,
 * and gives each channel type a display label. GetChannelFromDataSourceReg and
 * GetDataSourceRegFromChannelInfo use the same register tables in opposite directions, so a
 * register read back and then written again gives the same number. Input, totaliser and aux
 * channel n each sit at an odd register, base + 2(n-1), and digital inputs A to D sit at 525 to
 * 531. Both conversions always return true, so the caller must test for an empty channel or a
 * register of 0 to see that nothing matched.
 */
using System;
using System.Windows.Forms;
using WorkBench;

namespace WorkBench.Helpers
{
    /// <summary>
    /// Holds no state and every member is static, so the methods can be called in any order.
    /// </summary>
    class ConfigHelper
    {
        /// <summary>
        /// Maps each named channel type to a fixed English label; the TOTALIZER value is shown with
        /// the spelling "Totaliser".
        /// </summary>
        public static string GetChannelTypeText(CHANNEL_TYPE chType)
        {
            switch (chType)
            {
                case CHANNEL_TYPE.INPUT:
                    return "Input";
                case CHANNEL_TYPE.OUTPUT:
                    return "Output";
                case CHANNEL_TYPE.DIGITAL_INPUT:
                    return "Digital Input";
                case CHANNEL_TYPE.TOTALIZER:
                    return "Totaliser";
                case CHANNEL_TYPE.SETPOINT:
                    return "Setpoint";
                case CHANNEL_TYPE.AUX:
                    return "Auxiliary";
            }
            // Reached by any value without a case, such as an integer cast to CHANNEL_TYPE, so the
            // caller gets an empty label rather than an exception.
            return "";
        }

        /// <summary>
        /// Sets channel from a fixed register table and channelType from the register's range;
        /// always returns true. Example: 649 gives channel "3" and INPUT, 293 gives "3" and
        /// TOTALIZER.
        /// </summary>
        public static bool GetChannelFromDataSourceReg(int sourceReg, ref string channel, ref CHANNEL_TYPE channelType)
        {
            // Listed registers rise in steps of 2 within each group: input channel n is 645 +
            // 2(n-1), so channel 16 is 645 + 30 = 675.
            switch (sourceReg)
            {
                // 0 gives an empty channel and falls through every range test, so channelType
                // keeps the caller's value.
                case 0:
                    channel = "";
                    break;

                //Universal Inputs
                case 645:
                    channel = "1";
                    break;
                case 647:
                    channel = "2";
                    break;
                case 649:
                    channel = "3";
                    break;
                case 651:
                    channel = "4";
                    break;
                case 653:
                    channel = "5";
                    break;
                case 655:
                    channel = "6";
                    break;
                case 657:
                    channel = "7";
                    break;
                case 659:
                    channel = "8";
                    break;
                case 661:
                    channel = "9";
                    break;
                case 663:
                    channel = "10";
                    break;
                case 665:
                    channel = "11";
                    break;
                case 667:
                    channel = "12";
                    break;
                case 669:
                    channel = "13";
                    break;
                case 671:
                    channel = "14";
                    break;
                case 673:
                    channel = "15";
                    break;
                case 675:
                    channel = "16";
                    break;

                //Digital Inputs
                case 525:
                    // Digital inputs come back as letters, not numbers;
                    // GetDataSourceRegFromChannelInfo accepts both forms, so 525 gives "A" and "A"
                    // gives 525 again.
                    channel = "A";
                    break;
                case 527:
                    channel = "B";
                    break;
                case 529:
                    channel = "C";
                    break;
                case 531:
                    channel = "D";
                    break;

                //Totaliser
                case 289:
                    // Totaliser channel n is 289 + 2(n-1), so 10 gives 307. The same channel
                    // strings also appear for inputs and aux, so the channel text alone does not
                    // identify the source and channelType is needed with it.
                    channel = "1";
                    break;
                case 291:
                    channel = "2";
                    break;
                case 293:
                    channel = "3";
                    break;
                case 295:
                    channel = "4";
                    break;
                case 297:
                    channel = "5";
                    break;
                case 299:
                    channel = "6";
                    break;
                case 301:
                    channel = "7";
                    break;
                case 303:
                    channel = "8";
                    break;
                case 305:
                    channel = "9";
                    break;
                case 307:
                    channel = "10";
                    break;

                //Aux
                case 315:
                    // Aux channel n is 315 + 2(n-1), so channel 16 gives 315 + 30 = 345.
                    channel = "1";
                    break;
                case 317:
                    channel = "2";
                    break;
                case 319:
                    channel = "3";
                    break;
                case 321:
                    channel = "4";
                    break;
                case 323:
                    channel = "5";
                    break;
                case 325:
                    channel = "6";
                    break;
                case 327:
                    channel = "7";
                    break;
                case 329:
                    channel = "8";
                    break;
                case 331:
                    channel = "9";
                    break;
                case 333:
                    channel = "10";
                    break;
                case 335:
                    channel = "11";
                    break;
                case 337:
                    channel = "12";
                    break;
                case 339:
                    channel = "13";
                    break;
                case 341:
                    channel = "14";
                    break;
                case 343:
                    channel = "15";
                    break;
                case 345:
                    channel = "16";
                    break;

                // An unlisted register gives an empty channel; if it still falls inside one of the
                // ranges below, for example the even 646, channelType is set anyway.
                default:
                    channel = "";
                    break;
            }

            // The range bounds must match the tables above: each range is the first listed
            // register minus one up to the last plus one.
            if ((sourceReg > 644) && (sourceReg < 676))
            {
                // Any register from 645 to 675 lands here, even if the switch left channel empty.
                // For example, 650 gives an empty channel with INPUT.
                channelType = CHANNEL_TYPE.INPUT;
            }
            else
            {
                // Covers 525 to 531, including the unlisted even registers 526, 528 and 530.
                if ((sourceReg > 524) && (sourceReg < 532))
                {
                    channelType = CHANNEL_TYPE.DIGITAL_INPUT;
                }
                else
                {
                    // The four ranges do not overlap (289 to 307 against 315 to 345, for example),
                    // so the order of these tests does not change the result.
                    if ((sourceReg > 288) && (sourceReg < 308))
                    {
                        channelType = CHANNEL_TYPE.TOTALIZER;
                    }
                    else
                    {
                        // A register outside all four ranges leaves channelType as the caller
                        // passed it.
                        if ((sourceReg > 314) && (sourceReg < 346))
                        {
                            channelType = CHANNEL_TYPE.AUX;
                        }
                    }
                }
            }
            // The result does not depend on a match, so an empty channel is the only sign that the
            // register was not recognised.
            return true;
        }


        //Enter either input, digital input, totalizer and aux 
        //This is used to write the PV DataSource register
        //Return the DataSource Register
        public static bool GetDataSourceRegFromChannelInfo(string channel, CHANNEL_TYPE chanType, ref UInt16 sourceReg)
        {
            // 0 is the result for every case not matched below.
            sourceReg = 0;
            // If TryParse fails, chanNum is 0, and 0 matches no numeric case below. A non-numeric
            // channel such as "A" or null therefore leaves sourceReg at 0 for input, totaliser and
            // aux.
            int chanNum;
            Int32.TryParse(channel, out chanNum);
            // Each branch holds only a switch, so OUTPUT, SETPOINT and any other type match none
            // of them and keep sourceReg at 0.
            if (chanType == CHANNEL_TYPE.INPUT)
                switch (chanNum)
                {
                    // Input channel n gives 645 + 2(n-1). For example, "3" gives 649, and
                    // GetChannelFromDataSourceReg turns 649 back into "3" with INPUT. Numbers
                    // outside 1 to 16 give 0.
                    case 1:
                        sourceReg = 645;
                        break;
                    case 2:
                        sourceReg = 647;
                        break;
                    case 3:
                        sourceReg = 649;
                        break;
                    case 4:
                        sourceReg = 651;
                        break;
                    case 5:
                        sourceReg = 653;
                        break;
                    case 6:
                        sourceReg = 655;
                        break;
                    case 7:
                        sourceReg = 657;
                        break;
                    case 8:
                        sourceReg = 659;
                        break;
                    case 9:
                        sourceReg = 661;
                        break;
                    case 10:
                        sourceReg = 663;
                        break;
                    case 11:
                        sourceReg = 665;
                        break;
                    case 12:
                        sourceReg = 667;
                        break;
                    case 13:
                        sourceReg = 669;
                        break;
                    case 14:
                        sourceReg = 671;
                        break;
                    case 15:
                        sourceReg = 673;
                        break;
                    case 16:
                        sourceReg = 675;
                        break;
                }
            else
                if (chanType == CHANNEL_TYPE.DIGITAL_INPUT)
            {
                // Compared as a string, so "A" and "1" both work here but lower-case letters or
                // padded text give 0.
                switch (channel)
                {
                    // Each register accepts two spellings, a letter and a digit, so "B" and "2"
                    // both give 527. Reading 527 back always yields "B".
                    case "A":
                    case "1":
                        sourceReg = 525;
                        break;
                    case "B":
                    case "2":
                        sourceReg = 527;
                        break;
                    case "C":
                    case "3":
                        sourceReg = 529;
                        break;
                    case "D":
                    case "4":
                        sourceReg = 531;
                        break;
                }
            }
            else
                if (chanType == CHANNEL_TYPE.TOTALIZER)
            {
                // Only ten totaliser registers exist, so numbers 11 to 16, which are valid for
                // input and aux, give 0 here. For example, "10" gives 289 + 18 = 307.
                switch (chanNum)
                {
                    case 1:
                        sourceReg = 289;
                        break;
                    case 2:
                        sourceReg = 291;
                        break;
                    case 3:
                        sourceReg = 293;
                        break;
                    case 4:
                        sourceReg = 295;
                        break;
                    case 5:
                        sourceReg = 297;
                        break;
                    case 6:
                        sourceReg = 299;
                        break;
                    case 7:
                        sourceReg = 301;
                        break;
                    case 8:
                        sourceReg = 303;
                        break;
                    case 9:
                        sourceReg = 305;
                        break;
                    case 10:
                        sourceReg = 307;
                        break;
                }
            }
            else
                if (chanType == CHANNEL_TYPE.AUX)
            {
                // Aux has sixteen channels like the inputs, but starts at 315. For example, "16"
                // gives 315 + 30 = 345.
                switch (chanNum)
                {
                    case 1:
                        sourceReg = 315;
                        break;
                    case 2:
                        sourceReg = 317;
                        break;
                    case 3:
                        sourceReg = 319;
                        break;
                    case 4:
                        sourceReg = 321;
                        break;
                    case 5:
                        sourceReg = 323;
                        break;
                    case 6:
                        sourceReg = 325;
                        break;
                    case 7:
                        sourceReg = 327;
                        break;
                    case 8:
                        sourceReg = 329;
                        break;
                    case 9:
                        sourceReg = 331;
                        break;
                    case 10:
                        sourceReg = 333;
                        break;
                    case 11:
                        sourceReg = 335;
                        break;
                    case 12:
                        sourceReg = 337;
                        break;
                    case 13:
                        sourceReg = 339;
                        break;
                    case 14:
                        sourceReg = 341;
                        break;
                    case 15:
                        sourceReg = 343;
                        break;
                    case 16:
                        sourceReg = 345;
                        break;
                }
            }
            // Returns true whether or not a case matched, so callers must check sourceReg for 0.
            // Passing that 0 back to GetChannelFromDataSourceReg yields an empty channel and
            // leaves channelType as it was.
            return true;
        }

    }
}
