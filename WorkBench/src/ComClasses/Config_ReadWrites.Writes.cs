/*
 * Writes an edited configuration back to the device by comparing each setting of the device as
 * read with the edited copy and sending only registers whose image differs. Whole registers go
 * through WriteIfAltered and IsAltered. Bit fields go through WriteBits, which reads the register
 * and changes only the masked bits. Input modules first gather their register blocks, drop the
 * unchanged ones, and only then switch the Zigbee station or Zen queried channel and write. Each
 * method returns false at the first failing read, write or lookup, leaving any earlier writes in
 * place; WriteFlashAndFinalize sets the save-flash flag so the device keeps them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Define.ModbusMaster;
using Define.Utilities;
using WorkBench.DataClasses;
using WorkBench.RegMaps;

namespace WorkBench.ComClasses
{
    /// <summary>
    /// The configuration writes of ReadWriteStatus (CONFIG_WRITE). Each takes the device as read
    /// and the edited copy and writes only what differs, to the registers the readers of the
    /// data classes read it from.
    /// </summary>
    public static partial class Config_ReadWrites
    {
        /// <summary>
        /// WriteInputModule writes this before the su1, celsius and block writes of a Zen input, so
        /// those window registers refer to that input.
        /// </summary>
        private const int regQueriedChannel = 8223;     //the channel the Zen's channel window (3082-3148) shows

        #region Zen general settings

        /// <summary>
        /// The enabled flag lives in bits 6-7 of loggingSetup: enabling writes 0x40 (bit 6 set, bit
        /// 7 cleared), disabling clears both, and the register's other bits are kept. If that write
        /// fails, the interval is not written.
        /// </summary>
        public static bool WriteLoggingSetupToDevice(Device stat, Device statAlt)
        {
            if ((stat.loggingEnabled != statAlt.loggingEnabled) &&
                !WriteBits(RegMap_Zen16.loggingSetup, 0xC0, (ushort)(statAlt.loggingEnabled ? 0x40 : 0)))
            {
                return false;
            }

            // The interval is a U32 held in two registers and is written only when either word
            // differs.
            return WriteIfAltered(RegMap_Zen16.loggingInterval, MyConvert.U32_to_TwoU16s(stat.logInterval), MyConvert.U32_to_TwoU16s(statAlt.logInterval));
        }

        /// <summary>
        /// Writes the daylight-saving rule (a start month of 0 turns it off) and, when
        /// setClockToPC, sets the device clock to the PC's local time.
        /// </summary>
        internal static bool SyncTime(bool setClockToPC, DaylightSavingsInfo dsi)
        {
            if (setClockToPC)
            {
                DateTime now = DateTime.Now;
                // The block order is second, minute, hour, day of week, day, month, year.
                // DayOfWeek counts Sunday as 0, so the device gets Sunday = 1 and Saturday = 7,
                // and the year goes as its offset from 2000.
                ushort[] clock = { (ushort)now.Second, (ushort)now.Minute, (ushort)now.Hour, (ushort)((int)now.DayOfWeek + 1),
                    (ushort)now.Day, (ushort)now.Month, (ushort)(now.Year - 2000) };
                // A failed clock write returns before the daylight-saving rule is touched.
                if (!TcpRtuWrap.WriteRegisterBlock(RegMap_Zen16.clock, clock.Length, clock))
                    return false;
            }

            // These are seven consecutive registers from the start month; the byte cast keeps only
            // the low eight bits of the offset.
            ushort[] rule = { dsi.startMonth, dsi.startDayOfTheWeek, dsi.startRecurrence, dsi.endMonth, dsi.endDayOfTheWeek,
                dsi.endRecurrence, (byte)dsi.daylightSavingsOffset };
            // The rule is written whether or not the clock was set, and the two start/end times in
            // minutes go to their own block only after the rule write succeeds.
            return TcpRtuWrap.WriteRegisterBlock(RegMap_Zen16.daylightSavingsStartMonth, rule.Length, rule) &&
                TcpRtuWrap.WriteRegisterBlock(RegMap_Zen16.daylightSavingsTimes, 2, new ushort[] { dsi.startTimeInMinutes, dsi.endTimeInMinutes });
        }

        /// <summary>
        /// The AO setup byte, held as an octal string ("\010") like Device reads it.
        /// </summary>
        public static bool SetAnalogSetup(string aoSetup)
        {
            // For example, "\010" is written as 8.
            return TcpRtuWrap.WriteRegisterBlock(RegMap_Zen16.aoSetup, 1, new ushort[] { OctalByte(aoSetup) });
        }

        /// <summary>
        /// Sets the save-flash flag, so the device keeps what was written; a Merlin/Sentry also
        /// saves its display board.
        /// </summary>
        public static bool WriteFlashAndFinalize()
        {
            ushort[] buffer = null;
            // This is read-modify-write, so setting SaveFlash leaves the other control flags as
            // the device holds them.
            if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, RegMap_Gen.controlFlags, 1))
                return false;
            ushort flags = buffer[0];
            Helper.SetBit(RegMap_Gen.bInd_ControlFlags_SaveFlash, ref flags);
            if (!TcpRtuWrap.WriteRegisterBlock(RegMap_Gen.controlFlags, 1, new ushort[] { flags }))
                return false;

            // The choice comes from Statix.device, not from a parameter; Merlin/Sentry devices
            // also get 1 written to saveFlashDispGen.
            return !Statix.device.isMerlinSentry ||
                TcpRtuWrap.WriteRegisterBlock(RegMap_MerlinSentry.saveFlashDispGen, 1, new ushort[] { 1 });
        }

        #endregion

        #region Zen channels

        /// <summary>
        /// Registers as DIDataClass.ReadDI_Zen16 reads them.
        /// </summary>
        public static bool WriteAlteredDI(Device stat, Device statAlt)
        {
            // The edited list drives the loop, and each entry is matched by channel in the list as
            // read; a channel missing there (-1) stops with false.
            foreach (DIDataClass diAlt in statAlt.listDIdata)
            {
                int index = stat.GetDIdataIndexUsingDInum(diAlt.channel);
                if (index == -1)
                    return false;
                DIDataClass di = stat.listDIdata[index];
                int ch = diAlt.channelAsInt;

                // The || chain stops at the first failure, so later registers of this and later
                // channels stay unwritten. Per-channel addresses: channel 3 puts the S32 offset at
                // 362-363, the float scalar at 1132-1133, sensor and scaling type at 7188-7189 and
                // the scaling values from 7190 (blocks ten registers apart). Decimal places occupy
                // the low three bits of 8315+ch.
                if (!diAlt.WritePropertiesIfDifferentOrForced(di.allProperties) ||
                    !WriteIfAltered(356 + ch * 2, MyConvert.S32_to_TwoU16s(di.offset), MyConvert.S32_to_TwoU16s(diAlt.offset)) ||
                    !WriteIfAltered(1126 + ch * 2, MyConvert.Float_to_TwoU16s(di.scalar), MyConvert.Float_to_TwoU16s(diAlt.scalar)) ||
                    !WriteIfAltered(8309 + ch, new ushort[] { di.aveSamples }, new ushort[] { diAlt.aveSamples }) ||
                    !WriteIfAltered(4417 + ch, new ushort[] { di.aveWindow }, new ushort[] { diAlt.aveWindow }) ||
                    !WriteIfAltered(8194 + ch, new ushort[] { OctalByte(di.counterMode) }, new ushort[] { OctalByte(diAlt.counterMode) }) ||
                    ((di.decimalPlaces != diAlt.decimalPlaces) && !WriteBits(8315 + ch, 0x07, (ushort)diAlt.decimalPlaces)) ||
                    !WriteIfAltered(7158 + ch * 10, new ushort[] { (ushort)di.sensorTypeDI, (ushort)di.scaleOffsetType },
                        new ushort[] { (ushort)diAlt.sensorTypeDI, (ushort)diAlt.scaleOffsetType }) ||
                    !WriteIfAltered(7160 + ch * 10,
                        ScalingParams(di.scaleOffsetType, di.zeroPt1_In, di.zeroPt1_Out, di.spanPt2_In, di.spanPt2_Out, di.flowCountRate_Kfactor_RPM, di.flowRate_outputUnits),
                        ScalingParams(diAlt.scaleOffsetType, diAlt.zeroPt1_In, diAlt.zeroPt1_Out, diAlt.spanPt2_In, diAlt.spanPt2_Out, diAlt.flowCountRate_Kfactor_RPM, diAlt.flowRate_outputUnits)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Registers as TotDataClass.ReadTotConfig_Zen16 reads them.
        /// </summary>
        public static bool WriteAlteredTotalizers(Device stat, Device statAlt)
        {
            // Matching works as for the DIs. For channel 2 the registers are: input source 4328,
            // inputOf 4257, flow-rate scale index 7210, and the signed cutoff as U16 at 4608.
            // Decimal places use the low three bits of 8337.
            foreach (TotDataClass totAlt in statAlt.listTotData)
            {
                int index = stat.GetTotDataIndexUsingTotNum(totAlt.channel);
                if (index == -1)
                    return false;
                TotDataClass tot = stat.listTotData[index];
                int ch = totAlt.channelAsInt;

                if (!totAlt.WritePropertiesIfDifferentOrForced(tot.allProperties) ||
                    !WriteIfAltered(4326 + ch, new ushort[] { tot.inputSource }, new ushort[] { totAlt.inputSource }) ||
                    !WriteIfAltered(4255 + ch, new ushort[] { (ushort)tot.inputOf }, new ushort[] { (ushort)totAlt.inputOf }) ||
                    !WriteIfAltered(7208 + ch, new ushort[] { (ushort)tot.flowRateScaleIndex }, new ushort[] { (ushort)totAlt.flowRateScaleIndex }) ||
                    !WriteIfAltered(4606 + ch, new ushort[] { MyConvert.S16_to_U16(tot.cutoff) }, new ushort[] { MyConvert.S16_to_U16(totAlt.cutoff) }) ||
                    ((tot.decimalPlaces != totAlt.decimalPlaces) && !WriteBits(8335 + ch, 0x07, (ushort)totAlt.decimalPlaces)))
                {
                    return false;
                }

                // Control register: the after-time action in the low nibble, bit 4 set = no rollover.
                ushort[] afterTimeCodes = { 0x0, 0x2, 0x4, 0x6, 0x7 };
                // For example, afterTimeIndex 3 with rollover off writes 0x6 | 0x10 = 0x16 into
                // the low five bits of 8471+ch. An index outside 0-4 skips the write and is not a
                // failure.
                if ((tot.afterTimeIndex != totAlt.afterTimeIndex || tot.rolloverEnabled != totAlt.rolloverEnabled) &&
                    (totAlt.afterTimeIndex >= 0 && totAlt.afterTimeIndex < afterTimeCodes.Length) &&
                    !WriteBits(8471 + ch, 0x1F, (ushort)(afterTimeCodes[totAlt.afterTimeIndex] | (totAlt.rolloverEnabled ? 0 : 0x10))))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Registers as ReadSetpoint_Zen16 reads them: an alarm stores its on value and the band to
        /// its off value, a control setpoint its off value and the band to its on value.
        /// </summary>
        public static bool WriteSetpoint_Zen16(SPDataClass sp, SPDataClass spAlt, Device stat)
        {
            // Per channel: the value is an S32 at 254+2ch and the band is at 4141+ch. Mode bits 7,
            // 5 and 4 sit in 8275+ch. The below flag is bit 6 of 8243+ch, and writing it clears
            // bit 7. Startup inhibit takes bit ch-1 of 4101, set when inhibit is off, so channel 1
            // is bit 0.
            int ch = spAlt.channelAsInt;
            if (!spAlt.WritePropertiesIfDifferentOrForced(sp.allProperties) ||
                !WriteIfAltered(254 + ch * 2, MyConvert.S32_to_TwoU16s(SetpointValue(sp)), MyConvert.S32_to_TwoU16s(SetpointValue(spAlt))) ||
                !WriteIfAltered(4141 + ch, new ushort[] { SetpointBand(sp) }, new ushort[] { SetpointBand(spAlt) }) ||
                ((SetpointModeBits(sp) != SetpointModeBits(spAlt)) && !WriteBits(8275 + ch, 0xB0, SetpointModeBits(spAlt))) ||
                ((SetpointIsBelow(sp) != SetpointIsBelow(spAlt)) && !WriteBits(8243 + ch, 0xC0, (ushort)(SetpointIsBelow(spAlt) ? 0x40 : 0))) ||
                ((sp.startupInhibit != spAlt.startupInhibit) && !WriteBits(4101, (ushort)(1 << (ch - 1)), (ushort)(spAlt.startupInhibit ? 0 : 1 << (ch - 1)))) ||
                !WriteIfAltered(4157 + ch, new ushort[] { sp.makeDelay }, new ushort[] { spAlt.makeDelay }) ||
                !WriteIfAltered(4173 + ch, new ushort[] { sp.breakDelay }, new ushort[] { spAlt.breakDelay }) ||
                !WriteIfAltered(4336 + ch, new ushort[] { sp.dataSource }, new ushort[] { spAlt.dataSource }))
            {
                return false;
            }
            return true;
        }

        private static int SetpointValue(SPDataClass sp)
        {
            // This picks which of the two values the device stores; the other follows from it and
            // SetpointBand.
            return (sp.spMode == SPmode.CONTROL) ? sp.offValue : sp.onValue;
        }

        /// <summary>
        /// Examples: control with on 100 and off 90 gives |10|-1 = 9, and a hysteresis alarm with
        /// the same values gives 10. Between/outside is signed, so on 50 and off 80 gives -31,
        /// clamped to 0. Other alarm functions give 0.
        /// </summary>
        private static ushort SetpointBand(SPDataClass sp)
        {
            int band = 0;
            if (sp.spMode == SPmode.CONTROL)
                band = Math.Abs(sp.onValue - sp.offValue) - 1;
            else if (sp.spAlarmFunc == SPalarmFunction.ABOVE_HYST || sp.spAlarmFunc == SPalarmFunction.BELOW_HYST)
                band = Math.Abs(sp.onValue - sp.offValue);
            else if (sp.spAlarmFunc == SPalarmFunction.BETWEEN || sp.spAlarmFunc == SPalarmFunction.OUTSIDE)
                band = sp.onValue - sp.offValue - 1;
            return (ushort)Math.Max(band, 0);
        }

        /// <summary>
        /// Bit 7 alarm, bit 4 hysteresis band, bit 5 between/outside band.
        /// </summary>
        private static ushort SetpointModeBits(SPDataClass sp)
        {
            // For example, an ABOVE_HYST alarm gives 0x90, BETWEEN gives 0xA0, a plain alarm 0x80
            // and any control setpoint 0.
            if (sp.spMode == SPmode.CONTROL)
                return 0;
            int bits = 0x80;
            if (sp.spAlarmFunc == SPalarmFunction.ABOVE_HYST || sp.spAlarmFunc == SPalarmFunction.BELOW_HYST)
                bits |= 0x10;
            else if (sp.spAlarmFunc == SPalarmFunction.BETWEEN || sp.spAlarmFunc == SPalarmFunction.OUTSIDE)
                bits |= 0x20;
            return (ushort)bits;
        }

        private static bool SetpointIsBelow(SPDataClass sp)
        {
            // For control setpoints only ON_OFF_BELOW counts as below; for alarms BELOW,
            // BELOW_HYST and OUTSIDE do.
            if (sp.spMode == SPmode.CONTROL)
                return sp.spControlFunc == SPcontrolFunction.ON_OFF_BELOW;
            return sp.spAlarmFunc == SPalarmFunction.BELOW || sp.spAlarmFunc == SPalarmFunction.BELOW_HYST || sp.spAlarmFunc == SPalarmFunction.OUTSIDE;
        }

        #endregion

        #region Input modules

        /// <summary>
        /// Where one input's settings are, as the IMDataClass readers read them; -1 where the
        /// device family has no such register.
        /// </summary>
        private class InputRegs
        {
            /// <summary>
            /// An address left at -1 is skipped by AddBlock or by its own check, so that family
            /// never writes that setting.
            /// </summary>
            public int su1 = -1, celsius = -1, offsetTrim = -1, filter = -1, sensorError = -1, limits = -1, aux = -1;
            public int scale = -1, offset = -1, dp = -1, mains = -1, outputRange = -1;
            /// <summary>
            /// True only for Zen inputs, whose 3082-3148 registers show whichever channel
            /// regQueriedChannel holds.
            /// </summary>
            public bool usesChannelWindow = false;
        }

        /// <summary>
        /// Families are checked in this order: Merlin/Sentry, Nimbus IoT bridge, Zen, then the
        /// Zigbee path. On a Zen, channel 2 puts scale at 1098, offset at 614, dp at 8321 and mains
        /// at 7220.
        /// </summary>
        private static InputRegs GetInputRegs(Device device, IMDataClass im)
        {
            InputRegs r = new InputRegs();
            int ch = im.channelAsInt;
            if (device.isMerlinSentry)
            {
                r.su1 = RegMap_MerlinSentry.su1; r.celsius = RegMap_MerlinSentry.su3; r.filter = RegMap_MerlinSentry.filterTime;
                r.sensorError = RegMap_MerlinSentry.sensorErr; r.limits = RegMap_MerlinSentry.outputMaxMin; r.aux = RegMap_MerlinSentry.scalingAux1st;
                r.scale = RegMap_MerlinSentry.scale; r.offset = RegMap_MerlinSentry.offset; r.dp = RegMap_MerlinSentry.dp;
                r.offsetTrim = RegMap_MerlinSentry.offsetTrim;
            }
            else if (device.isNimbusIoTBridge)
            {
                // Channel 1 filters at 8308; every other channel shares 8309.
                r.filter = (ch == 1) ? 8308 : 8309; r.aux = im.startScalingUIRegs_NimbusIoTBridge;
                r.scale = 1094 + 2 * ch; r.offset = 610 + 2 * ch; r.dp = 8319 + ch; r.mains = 7218 + ch;
            }
            else if (device.isZen)
            {
                r.usesChannelWindow = true;
                r.su1 = 3144; r.celsius = 3148; r.offsetTrim = 3098; r.filter = 3147; r.sensorError = 3085; r.limits = 3082; r.aux = 3099;
                r.scale = 1094 + 2 * ch; r.offset = 610 + 2 * ch; r.dp = 8319 + ch; r.mains = 7218 + ch;
            }
            else //Zigbee inputs and transmitters (registers counted from 40001)
            {
                r.su1 = 72; r.offsetTrim = 26; r.filter = 75; r.sensorError = 13;
                // Only Zigbee inputs add the aux, limit, celsius and output-range registers;
                // transmitters keep them at -1.
                if (device.isZigbeeInput)
                {
                    r.aux = 27; r.limits = 10; r.celsius = 76; r.outputRange = 18;
                }
            }
            return r;
        }

        public static bool WriteAlteredInputModules(ref Device stat, ref Device statAlt)
        {
            foreach (IMDataClass imAlt in statAlt.listIMdata)
            {
                int index = stat.GetIMdataIndexUsingChanNum(imAlt.channel);
                if (index == -1)
                    return false;
                // Register choice uses the edited device (statAlt), and the comparison uses the
                // matching input as read.
                if (!WriteInputModule(statAlt, stat.listIMdata[index], imAlt))
                    return false;
            }
            return true;
        }

        private static bool WriteInputModule(Device device, IMDataClass im, IMDataClass imAlt)
        {
            // The steps run in a set order: properties, then block images, then dropping unchanged
            // blocks, then station or channel select, then su1 and celsius bits, then the blocks.
            if (!imAlt.WritePropertiesIfDifferentOrForced(im.allProperties))
                return false;

            InputRegs r = GetInputRegs(device, imAlt);
            bool isMerlin = device.isMerlinSentry;
            List<RegBlock> blocks = new List<RegBlock>();

            AddBlock(blocks, r.scale, MyConvert.Float_to_TwoU16s(im.scalar), MyConvert.Float_to_TwoU16s(imAlt.scalar));
            AddBlock(blocks, r.offset, InputOffset(im, isMerlin), InputOffset(imAlt, isMerlin));
            // Bit 7 carries the rounding flag, on Merlin/Sentry only.
            AddBlock(blocks, r.dp, new ushort[] { (ushort)(im.decimalPlaces | ((isMerlin && im.enableRounding_Merlin) ? 0x80 : 0)) },
                new ushort[] { (ushort)(imAlt.decimalPlaces | ((isMerlin && imAlt.enableRounding_Merlin) ? 0x80 : 0)) });
            AddBlock(blocks, r.mains, new ushort[] { im.mainsV }, new ushort[] { imAlt.mainsV });
            AddBlock(blocks, r.offsetTrim, new ushort[] { MyConvert.S16_to_U16(im.offsetTrim) }, new ushort[] { MyConvert.S16_to_U16(imAlt.offsetTrim) });
            AddBlock(blocks, r.filter, new ushort[] { im.scaledFilterTime }, new ushort[] { imAlt.scaledFilterTime });
            AddBlock(blocks, r.sensorError, new ushort[] { MyConvert.S16_to_U16(im.sensorError) }, new ushort[] { MyConvert.S16_to_U16(imAlt.sensorError) });
            AddBlock(blocks, r.limits, InputLimits(im), InputLimits(imAlt));
            AddBlock(blocks, r.aux, InputScaling(im), InputScaling(imAlt));
            // Zero-in is a float at outputRange and full-in a float four registers on, so 18 and
            // 22 on a Zigbee input.
            if (r.outputRange != -1)
            {
                AddBlock(blocks, r.outputRange, MyConvert.Float_to_TwoU16s(im.output_zeroIn), MyConvert.Float_to_TwoU16s(imAlt.output_zeroIn));
                AddBlock(blocks, r.outputRange + 4, MyConvert.Float_to_TwoU16s(im.output_fullIn), MyConvert.Float_to_TwoU16s(imAlt.output_fullIn));
            }
            // The register after su1 holds the sensor range, for example 3145 on a Zen and 73 on a
            // Zigbee input.
            if (r.su1 != -1)
                AddBlock(blocks, r.su1 + 1, new ushort[] { (ushort)im.sensorRange }, new ushort[] { (ushort)imAlt.sensorRange });

            bool typeAltered = (im.sensorType != imAlt.sensorType) || (im.sensorRange != imAlt.sensorRange) || (im.linTableActive != imAlt.linTableActive);
            bool celsiusAltered = (im.tempScaleIsCelcius != imAlt.tempScaleIsCelcius);
            // After this only changed blocks remain, so an unchanged scale, offset or limit is
            // never rewritten.
            blocks.RemoveAll(b => !IsAltered(b.read, b.altered));
            // Returning here means nothing was changed, so the station ID and queried channel are
            // left as they were.
            if (blocks.Count == 0 && !typeAltered && !celsiusAltered)
                return true;

            // This sets the station for every following TcpRtuWrap call, and it is not restored
            // here.
            if (device.isZigbeeInput)
                TcpRtuWrap.stationID = (byte)imAlt.stationID;
            if (r.usesChannelWindow && !TcpRtuWrap.WriteSingleRegister(regQueriedChannel, (ushort)imAlt.channelAsInt))
                return false;

            ushort su1Bits = 0;
            // The 0xBF mask writes sensor type, range and the linearisation bit while keeping bit
            // 6 of su1 as the device holds it. If no encoding decodes back to the wanted type and
            // range, the method fails before writing anything further.
            if ((r.su1 != -1) && typeAltered &&
                (!EncodeSU1(device, imAlt, ref su1Bits) || !WriteBits(r.su1, 0xBF, su1Bits)))
            {
                return false;
            }
            if ((r.celsius != -1) && celsiusAltered && !WriteBits(r.celsius, 0x01, (ushort)(imAlt.tempScaleIsCelcius ? 1 : 0)))
                return false;

            // Blocks go out in the order they were added; the first failure ends the method.
            foreach (RegBlock block in blocks)
            {
                if (!TcpRtuWrap.WriteRegisterBlock(block.regAdd, block.altered.Length, block.altered))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// A block of registers as read and as edited.
        /// </summary>
        private class RegBlock
        {
            public int regAdd;
            public ushort[] read, altered;
        }

        /// <summary>
        /// A -1 address marks a setting this family lacks, so no block is made for it.
        /// </summary>
        private static void AddBlock(List<RegBlock> blocks, int regAdd, ushort[] read, ushort[] altered)
        {
            if (regAdd != -1)
                blocks.Add(new RegBlock { regAdd = regAdd, read = read, altered = altered });
        }

        private static ushort[] InputOffset(IMDataClass im, bool isMerlin)
        {
            // Merlin/Sentry keep the offset as one signed 16-bit register (the cast keeps its low
            // 16 bits); others use a two-register S32.
            return isMerlin ? new ushort[] { MyConvert.S16_to_U16((short)im.offset) } : MyConvert.S32_to_TwoU16s(im.offset);
        }

        /// <summary>
        /// Maximum then minimum; the full 16-bit range when the limit is off.
        /// </summary>
        private static ushort[] InputLimits(IMDataClass im)
        {
            // With the limit off this writes 32767 and -32768, sent as 0x7FFF and 0x8000.
            short max = im.limitOutChecked ? im.limitOutMax : short.MaxValue;
            short min = im.limitOutChecked ? im.limitOutMin : short.MinValue;
            return new ushort[] { MyConvert.S16_to_U16(max), MyConvert.S16_to_U16(min) };
        }

        /// <summary>
        /// The scaling block as GetScalarOffsetUIvalsFromAux reads it: the type, then its values.
        /// </summary>
        private static ushort[] InputScaling(IMDataClass im)
        {
            List<ushort> regs = new List<ushort> { (ushort)im.scaleOffsetType };
            // TWOPOINT_CUSTOM keeps its own code in the type register but sends the four-point
            // values of CUSTOM_SPAN.
            ScaleOffsetType type = (im.scaleOffsetType == ScaleOffsetType.TWOPOINT_CUSTOM) ? ScaleOffsetType.CUSTOM_SPAN : im.scaleOffsetType;
            regs.AddRange(ScalingParams(type, im.zeroPt1_In, im.zeroPt1_Out, im.spanPt2_In, im.spanPt2_Out, im.flowCountRate_Kfactor_RPM, im.flowRate_outputUnits));
            return regs.ToArray();
        }

        /// <summary>
        /// Two points (in and out of each, signed 32-bit), a K factor (float) or a K factor and the
        /// flow-rate units, by scaling type.
        /// </summary>
        private static ushort[] ScalingParams(ScaleOffsetType type, int zeroIn, int zeroOut, int spanIn, int spanOut, float kFactor, ushort units)
        {
            List<ushort> regs = new List<ushort>();
            // The spans give eight registers, count and RPM two, and flow rate three. Any other
            // type gives an empty array, which IsAltered reports as unaltered, so nothing is
            // written at that address.
            switch (type)
            {
                case ScaleOffsetType.CUSTOM_SPAN:
                    foreach (int value in new int[] { zeroIn, zeroOut, spanIn, spanOut })
                        regs.AddRange(MyConvert.S32_to_TwoU16s(value));
                    break;
                case ScaleOffsetType.CUSTOM_FLOWCOUNT:
                case ScaleOffsetType.CUSTOM_RPM:
                    regs.AddRange(MyConvert.Float_to_TwoU16s(kFactor));
                    break;
                case ScaleOffsetType.CUSTOM_FLOWRATE:
                    regs.AddRange(MyConvert.Float_to_TwoU16s(kFactor));
                    regs.Add(units);
                    break;
            }
            return regs.ToArray();
        }

        /// <summary>
        /// The su1 bits (sensor type 0-2, range 3-5, linearisation table 7) that
        /// GetSensorTypeAndRangeFromSU1 decodes, together with su2 = the range, to the input's
        /// sensor type and range.
        /// </summary>
        private static bool EncodeSU1(Device device, IMDataClass im, ref ushort su1Bits)
        {
            // This is a search rather than an inverse table: each 6-bit value 0-63 is decoded with
            // the probe, and the first one that decodes to the input's type and range wins, with
            // bit 7 added for the linearisation table.
            IMDataClass probe = new IMDataClass(im.channelAsInt, im.imType, device);
            for (int bits = 0; bits < 64; bits++)
            {
                // The probe is reset before each try so a failed decode cannot keep the previous
                // candidate's result.
                probe.sensorType = SensorType.NULL;
                probe.sensorRange = SensorRange.UNSUPPORTED;
                probe.GetSensorTypeAndRangeFromSU1(new BitArray(new byte[] { (byte)bits }), im.sensorRange);
                if (probe.sensorType == im.sensorType && probe.sensorRange == im.sensorRange)
                {
                    su1Bits = (ushort)(bits | (im.linTableActive ? 0x80 : 0));
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Writes the altered image of a register block when it differs from the image as read.
        /// </summary>
        private static bool WriteIfAltered(int regAdd, ushort[] read, ushort[] altered)
        {
            return !IsAltered(read, altered) || TcpRtuWrap.WriteRegisterBlock(regAdd, altered.Length, altered);
        }

        private static bool IsAltered(ushort[] read, ushort[] altered)
        {
            // An empty edited image means nothing to write, while a length mismatch counts as
            // altered.
            if (altered.Length == 0)
                return false;
            if (read.Length != altered.Length)
                return true;
            for (int i = 0; i < read.Length; i++)
            {
                if (read[i] != altered[i])
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Sets the bits of mask in one register to those of bits, keeping the device's other bits.
        /// </summary>
        private static bool WriteBits(int regAdd, ushort mask, ushort bits)
        {
            ushort[] buffer = null;
            if (!TcpRtuWrap.ReadRegisterBlock(ref buffer, regAdd, 1))
                return false;
            // For example, mask 0xC0 with bits 0x40 on a register holding 0x00C5 gives 0x0005 |
            // 0x40 = 0x0045. When the result equals the value read, no write is sent.
            ushort regVal = (ushort)((buffer[0] & ~mask) | (bits & mask));
            return (regVal == buffer[0]) || TcpRtuWrap.WriteRegisterBlock(regAdd, 1, new ushort[] { regVal });
        }

        /// <summary>
        /// A byte held as Helper.EncodeOctalString gives it ("\010" = 8).
        /// </summary>
        private static ushort OctalByte(string octal)
        {
            // For example, "\010" trims to "010" and parses in base 8 to 8, and "\377" gives 255.
            // Null or empty gives 0, and a non-octal digit makes Convert throw.
            return string.IsNullOrEmpty(octal) ? (ushort)0 : Convert.ToUInt16(octal.TrimStart('\\'), 8);
        }

        #endregion
    }
}
