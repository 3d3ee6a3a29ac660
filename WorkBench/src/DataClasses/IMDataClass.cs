/*
 * Holds the settings of one input channel and fills them from device registers over Modbus through
 * the static TcpRtuWrap. Each device family has its own read path. ReadInputModule sends Nimbus
 * IoT bridges and Zens down separate paths, and Merlin/Sentry and ZigBee/transmitter devices have
 * their own public entry points. Each path reads raw registers and decodes the SU1/SU2 sensor
 * bytes with GetSensorTypeAndRangeFromSU1 (Nimbus derives them from imType) before it converts
 * filter time and picks the scaling type. That order matters because filterTimeScalar and the
 * factory-scaling test both depend on the decoded sensor type and range. A read returns false at
 * the first failed register access, and fields already assigned stay as they are.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Define.ModbusMaster;
using Define.ProductInfo;
using Define.Utilities;

namespace WorkBench.DataClasses
{
    /// <summary>
    /// Channel data for an input module. The public fields are filled by the read methods below or
    /// by AssignSimulationValues_BaseChannel, or copied by the cloning constructor.
    /// </summary>
    public class IMDataClass : BaseChannelDataClass
    {

        #region public variables

        //internal variables
        //merged data members
        public bool tempScaleIsCelcius;
        /// <summary>
        /// Taken from bit 7 of the SU1 byte in every read path that decodes SU1.
        /// </summary>
        public bool linTableActive;
        /// <summary>
        /// Comes from register channel + 8319 on Zen and Nimbus, from the low seven bits of the dp
        /// register on Merlin/Sentry, and from GetDefaultDPFromSensorTypeAndRange on ZigBee and
        /// transmitters.
        /// </summary>
        public int decimalPlaces;
        /// <summary>
        /// Kept in UI units: the raw register value divided by filterTimeScalar and rounded.
        /// scaledFilterTime converts it back.
        /// </summary>
        public byte filterTime;
        public short sensorError;
        /// <summary>
        /// False only when min and max cover the full short range, -32768 to 32767. Any narrower
        /// pair sets it.
        /// </summary>
        public bool limitOutChecked;
        public short limitOutMin;
        public short limitOutMax;
        /// <summary>
        /// Falls back to 230 when the register holds 0, or 1000 and above.
        /// </summary>
        public ushort mainsV;

        /// <summary>
        /// The two-point scaling values are read as signed 32-bit register pairs from the aux
        /// block, but only for TWOPOINT_CUSTOM and CUSTOM_SPAN.
        /// </summary>
        public int zeroPt1_In;
        public int zeroPt1_Out;
        public int spanPt2_In;
        public int spanPt2_Out;
        /// <summary>
        /// CUSTOM_FLOWCOUNT, CUSTOM_RPM and CUSTOM_FLOWRATE all share this field. It stays 1.0
        /// until one of those types is read.
        /// </summary>
        public float flowCountRate_Kfactor_RPM = 1.0f;
        /// <summary>
        /// An index that GetFlowRate_outputUnitsString decodes into a volume and time unit pair.
        /// </summary>
        public ushort flowRate_outputUnits;

        //external input module data members
        public InputState inputState = InputState.NORMAL;
        /// <summary>
        /// Stays -1 until set. The P2P/remote analog ZigBee path copies it as a byte into
        /// TcpRtuWrap.stationID before reading.
        /// </summary>
        public int stationID = -1;
        public IMtype imType = IMtype.NULL;
        /// <summary>
        /// Set by the SU1 decoder, or from imType on Nimbus. It is not reset before decoding, so an
        /// SU1 pattern the decoder does not match keeps the earlier value.
        /// </summary>
        public SensorType sensorType = SensorType.NULL; //derived
        public SensorRange sensorRange = SensorRange.NULL;
        public short offsetTrim = (short)0;
        /// <summary>
        /// Multiplier paired with offset. The factory-scaling branches of the ZigBee/transmitter
        /// read set it to 1.0 and offset to 0.
        /// </summary>
        public float scalar = (float)1.0;
        public int offset = (int)0;
        public ScaleOffsetType scaleOffsetType = ScaleOffsetType.NULL;
        /// <summary>
        /// Starts empty. The read methods here do not fill it, and the cloning constructor does not
        /// copy it.
        /// </summary>
        public List<short> listLinTable = new List<short>();

        //derived data members - for convenience
        public bool scaleOffsetConfigAltered = false;

        //zigbee and transmitter
        public bool enableRounding_Merlin = false; //for transmitters or Merlin channel write
        public AOMode outputMode = AOMode.NONE; //for zigbee and transmitters
        /// <summary>
        /// The zero and full input points are read from registers 18 and 22 for P2P input and
        /// remote analog ZigBee devices. If both read as zero they default to 4 and 20. The output
        /// pair is only copied in this class.
        /// </summary>
        public float output_zeroIn = 0.0f;
        public float output_fullIn = 0.0f;
        public float output_zeroOut = 0.0f;
        public float output_fullOut = 0.0f;
        /// <summary>
        /// For transmitters this comes from SU1 bit 6: clear gives SensorFail value 0 and set gives
        /// value 1.
        /// </summary>
        public SensorFail sensorFail = SensorFail.LOW;
        #endregion

        /// <summary>
        /// Leaves the base class at its defaults. imType stays NULL and the property list is not
        /// built.
        /// </summary>
        public IMDataClass()
        {
        }

        /// <summary>
        /// Passes the channel number as text, the INPUTS tab and true to the base. It then records
        /// imType and builds the base property list through PopulateAllProperties_BaseChannel.
        /// </summary>
        public IMDataClass(int chNum, IMtype imType, Device parentDevice)
            : base(chNum.ToString(), Tab.INPUTS, true, parentDevice)
        {
            this.imType = imType;
            PopulateAllProperties_BaseChannel();
        }

        /// <summary>
        /// imType defaults to IN_ISO. The ZigBee/transmitter read can later replace it from the HIO
        /// register.
        /// </summary>
        public IMDataClass(int chNum, Device parentDevice) : this(chNum, IMtype.IN_ISO, parentDevice)
        { //Zen, Merlin and Zigbee input modules. For Zen and Zigbee, there are IN_ISO and IN_NONISO

        }

        /// <summary>
        /// Builds a fresh IN_ISO channel for the new parent, copies the source's base property
        /// values, then copies each configuration field one by one. The field copy includes imType,
        /// which replaces the IN_ISO default. inputState and listLinTable are not copied, so the
        /// copy starts with NORMAL state and an empty table.
        /// </summary>
        public IMDataClass(IMDataClass cloneSource, Device parentDevice) : this(cloneSource.channelAsInt, parentDevice)
        {
            // Copies the values held in the base property list. The public fields of this class
            // follow one by one below.
            CopyConfigData(cloneSource.allProperties);
            this.hasBeenRead = cloneSource.hasBeenRead;
            this.imType = cloneSource.imType;
            this.stationID = cloneSource.stationID;
            
            this.sensorType = cloneSource.sensorType;
            this.sensorRange = cloneSource.sensorRange;
            this.tempScaleIsCelcius = cloneSource.tempScaleIsCelcius;
            this.linTableActive = cloneSource.linTableActive;
            this.offsetTrim = cloneSource.offsetTrim;

            this.decimalPlaces = cloneSource.decimalPlaces;
            this.filterTime = cloneSource.filterTime;
            this.sensorError = cloneSource.sensorError;
            this.limitOutChecked = cloneSource.limitOutChecked;
            this.limitOutMin = cloneSource.limitOutMin;
            this.limitOutMax = cloneSource.limitOutMax;
            this.mainsV = cloneSource.mainsV;
            this.scalar = cloneSource.scalar;
            this.offset = cloneSource.offset;

            this.zeroPt1_In = cloneSource.zeroPt1_In;
            this.zeroPt1_Out = cloneSource.zeroPt1_Out;
            this.spanPt2_In = cloneSource.spanPt2_In;
            this.spanPt2_Out = cloneSource.spanPt2_Out;
            this.flowCountRate_Kfactor_RPM = cloneSource.flowCountRate_Kfactor_RPM;
            this.flowRate_outputUnits = cloneSource.flowRate_outputUnits;
            this.scaleOffsetType = cloneSource.scaleOffsetType;
            this.enableRounding_Merlin = cloneSource.enableRounding_Merlin;

            this.output_zeroIn = cloneSource.output_zeroIn;
            this.output_fullIn = cloneSource.output_fullIn;
            this.output_zeroOut = cloneSource.output_zeroOut;
            this.output_fullOut = cloneSource.output_fullOut;
            this.outputMode = cloneSource.outputMode;
            this.sensorFail = cloneSource.sensorFail;
        }

        #region public methods and properties

        /// <summary>
        /// Converts the UI filter time back to the raw register value. Example: a TC input has
        /// filterTimeScalar 1.67, so filterTime 10 gives 16.7, which rounds to 17. Math.Round on a
        /// decimal rounds halves to even by default.
        /// </summary>
        public ushort scaledFilterTime
        {
            get
            {
                return (ushort)(Math.Round(((decimal)this.filterTime * this.filterTimeScalar), 0));
            }
        }

        /// <summary>
        /// True only for the three Nimbus input types.
        /// </summary>
        public bool moduleTypeIsNimbus
        {
            get
            {
                if ((imType == IMtype.NIMBUS_VOLTAGE) || (imType == IMtype.NIMBUS_CURRENT) || (imType == IMtype.NIMBUS_NTC))
                    { return true; }
                else
                    { return false; }
            }
        }

        /// <summary>
        /// First aux scaling register for this channel on a Nimbus IoT bridge. Each channel gets a
        /// block of 9 registers: one type register plus the up to eight payload registers read by
        /// GetScalarOffsetUIvalsFromAux. Channel 1 gives 7168 and channel 2 gives 7177.
        /// </summary>
        public int startScalingUIRegs_NimbusIoTBridge
        {
            get
            {
                return (7168 + ((channelAsInt - 1) * 9));
            }
        }

        /// <summary>
        /// Picks the path from the global Statix.device rather than parentDevice, so the global
        /// device decides which register layout is used.
        /// </summary>
        public bool ReadInputModule()
        {
            if (Statix.device.isNimbusIoTBridge)
                { return ReadInputModule_Nimbus(); }
            else
                { return ReadInputModule_Zens(); }
        }

        /// <summary>
        /// Converts the decimal serial text to an unsigned 32-bit value and writes it to registers
        /// 540 and 541 as two 16-bit words. Convert.ToUInt32 throws on text that is not a number or
        /// is out of range.
        /// </summary>
        bool WriteSerialNumber(string serial)
        {
            byte[] bytes = System.BitConverter.GetBytes(Convert.ToUInt32(serial));

            // BitConverter uses the host's byte order. On a little-endian host, bytes 0 and 1 are
            // the low 16 bits of the serial, and that word goes into the first register.
            ushort MSW = System.BitConverter.ToUInt16(new byte[] { bytes[0], bytes[1] }, 0);
            ushort LSW = System.BitConverter.ToUInt16(new byte[] { bytes[2], bytes[3] }, 0);

            ushort[] writeArray = new ushort[] { MSW, LSW };

            if (TcpRtuWrap.WriteRegisterBlock(540, 2, writeArray) == true)
                { return false; }
            else { return true; }

        }

        /// <summary>
        /// Nimbus IoT bridge read. Sensor type and range come from imType instead of SU1 bytes.
        /// Filter time, scale and offset, aux scaling, the temperature flag and decimal places are
        /// then read in that order. hasBeenRead is set only when every step succeeds.
        /// </summary>
        bool ReadInputModule_Nimbus()
        {
            if (name.ReadValue() == false)
                { return false; }

            if (engUnits.ReadValue() == false)
                { return false; }

            ushort[] mainsVoltage = null;
            // One register per channel after 7218, so channel 1 reads 7219 and channel 2 reads
            // 7220.
            int mainsVoltageRegisterAddress = 7218 + this.channelAsInt;

            if (TcpRtuWrap.ReadRegisterBlock(ref mainsVoltage, mainsVoltageRegisterAddress, 1) == false)
                { return false; }

            // Only values from 1 to 999 are accepted. 0 or anything larger falls back to 230.
            if ((mainsVoltage[0] > 0) && (mainsVoltage[0] < 1000))
                { this.mainsV = mainsVoltage[0]; }
            else
                { this.mainsV = 230; }

            // Must run before the filter time conversion, because filterTimeScalar switches on
            // sensorType and sensorRange.
            GetNimbusInput(this.imType, ref this.sensorType, ref this.sensorRange);

            //filter time
            int filterTimeAddress = (this.channelAsInt == 1) ? 8308 : 8309;
            ushort[] filterTimes = null;

            if (TcpRtuWrap.ReadRegisterBlock(ref filterTimes, filterTimeAddress, 1) == false)
                { return false; }

            // The raw value is divided by the scalar and rounded. Example: a 0-10 V input (scalar
            // 1.67) with raw 17 gives 10.18, stored as 10.
            if (this.filterTimeScalar == -1)
            { this.filterTime = (byte)(filterTimes[0]); }
            else
            { this.filterTime = (byte)Math.Round((decimal)filterTimes[0] / this.filterTimeScalar, 0); }

            //Scaling and offset
            if (ReadScaleOffsetForIM(ref this.scalar, ref this.offset, this.channelAsInt) == false)
                { return false; }

            // Temperature sensors and unsupported ranges are marked factory and skip the aux read,
            // so the two-point and flow fields keep their earlier values.
            if ((this.sensorType == SensorType.TC) || (this.sensorType == SensorType.RTD) || (this.sensorType == SensorType.NTC) || (this.sensorRange == SensorRange.UNSUPPORTED))
            {
                this.scaleOffsetType = ScaleOffsetType.FACTORY;
            }
            else
            {
                if (GetScalarOffsetUIvalsFromAux(this.startScalingUIRegs_NimbusIoTBridge) == false)
                    { return false; }
            }

            //temp scale
            if (Statix.device.isNimbusIoTBridge && imType == IMtype.NIMBUS_NTC)
                { this.tempScaleIsCelcius = this.isNimbusNTC_degC_byScaleOffset; }

            //decimal places
            int dpRegister = this.channelAsInt + 8319;
            ushort[] dp = null;

            if (TcpRtuWrap.ReadRegisterBlock(ref dp, dpRegister, 1) == false)
                { return false; }

            this.decimalPlaces = (byte)dp[0];

            this.hasBeenRead = true;
            return true;
        }

        /// <summary>
        /// Zen read. The name and units are read first. The channel number is then written to 8223,
        /// and the registers in the 3000 range that follow only describe that channel once the
        /// write is done, so the order of steps must be kept. hasBeenRead is set only at the end.
        /// </summary>
        bool ReadInputModule_Zens()
        {
            #region no version request needed reads
            //channel name
            if (name.ReadValue() == false)
                { return false; }

            //engUnits
            if (engUnits.ReadValue() == false)
                { return false; }
            #endregion

            //Write 8223 with the channel number (the channel buffer). Querying a channel temporarily shifts the modbus registers up to 8157
            if (TcpRtuWrap.WriteSingleRegister(8223, (ushort)this.channelAsInt) == false)
                { return false; }

            //offset and scalar, these are valid after query channel finished
            float testScalar = -1;
            int testOffset = -1;

            if (ReadScaleOffsetForIM(ref testScalar, ref testOffset, this.channelAsInt))
            {
                this.scalar = testScalar;
                this.offset = testOffset;
            }
            else
                { return false; }

            ushort[] mainsVoltage = null;
            // Same mains register and 230 fallback as the Nimbus read.
            int mainsVoltageRegisterAddress = 7218 + this.channelAsInt;

            if (TcpRtuWrap.ReadRegisterBlock(ref mainsVoltage, mainsVoltageRegisterAddress, 1) == false)
                { return false; }

            if ((mainsVoltage[0] > 0) && (mainsVoltage[0] < 1000))
                { this.mainsV = mainsVoltage[0]; }
            else
                { this.mainsV = 230; }

            ushort[] su1_su2 = null;
            ushort[] user = null;
            ushort[] offsetTrim = null;
            ushort[] filterTimes = null;
            ushort[] sensorError = null;
            ushort[] limitOut = null;

            // All six blocks are read before any field is assigned, so a failed read here leaves
            // every one of these fields unchanged.
            if (TcpRtuWrap.ReadRegisterBlock(ref su1_su2, 3144, 2) == false) //su1, su2
            { return false; }

            if (TcpRtuWrap.ReadRegisterBlock(ref user, 3148, 1) == false) //user
            { return false; }

            if (TcpRtuWrap.ReadRegisterBlock(ref offsetTrim, 3098, 1) == false) //offset trim
            { return false; }

            if (TcpRtuWrap.ReadRegisterBlock(ref filterTimes, 3147, 1) == false) //filter times
            { return false; }

            if (TcpRtuWrap.ReadRegisterBlock(ref sensorError, 3085, 1) == false) //SensorError and OutLimit MSbit
            { return false; }

            if (TcpRtuWrap.ReadRegisterBlock(ref limitOut, 3082, 2) == false) //Output limit max and min
            { return false; }

            // Bit 0 of the user register set means Celsius.
            this.tempScaleIsCelcius = (Helper.IsBitSet(0, (uint)user[0]));
            // Offset trim and sensor error are two's-complement registers, converted to signed
            // 16-bit.
            this.offsetTrim = (MyConvert.U16_to_S16(offsetTrim[0]));
            this.sensorError = (MyConvert.U16_to_S16((ushort)sensorError[0]));

            // The first register is the maximum and the second is the minimum.
            this.limitOutMax = (MyConvert.U16_to_S16(limitOut[0]));
            this.limitOutMin = (MyConvert.U16_to_S16(limitOut[1]));
            this.limitOutChecked = !((this.limitOutMin == -32768) && (this.limitOutMax == 32767));

            // Only the low byte of SU1 is decoded. Bits 0-2 choose the sensor class, bits 3-5 the
            // sub-range, and bit 7 the linearisation table.
            BitArray su1 = new BitArray(new byte[] { (byte)su1_su2[0] });
            // Reset first, so an SU1/SU2 pair the decoder does not match ends as UNSUPPORTED,
            // which then forces factory scaling below.
            sensorRange = SensorRange.UNSUPPORTED;
            SensorRange SU2sensorRange = (SensorRange)(su1_su2[1]);
            this.linTableActive = (su1[7]);

            GetSensorTypeAndRangeFromSU1(su1, SU2sensorRange);

            // Done after decoding because the scalar depends on the newly decoded sensor type and
            // range.
            if (this.filterTimeScalar == -1)
                { this.filterTime = (byte)(filterTimes[0]); }
            else
                { this.filterTime = (byte)Math.Round(((decimal)filterTimes[0] / this.filterTimeScalar), 0); }

            // Unlike the Nimbus and Merlin/Sentry paths, NTC is not in this test, so an NTC
            // channel reads its aux scaling from register 3099.
            if ((this.sensorType == SensorType.TC) || (this.sensorType == SensorType.RTD) || (this.sensorRange == SensorRange.UNSUPPORTED))
            {
                this.scaleOffsetType = ScaleOffsetType.FACTORY;
            }
            else
            {
                if (GetScalarOffsetUIvalsFromAux(3099) == false)
                    { return false; }
            }

            // An IN_ISO PT100/PT1000 2dp channel with scale 1.8 and offset 3200 is reported as
            // Fahrenheit even if user bit 0 says Celsius.
            if (this.isRTDHigh_degF_byScaleOffset)
                { this.tempScaleIsCelcius = false; }

            //decimal places
            int dpRegister = this.channelAsInt + 8319;
            ushort[] dp = null;

            if (TcpRtuWrap.ReadRegisterBlock(ref dp, dpRegister, 1) == false)
                { return false; }

            this.decimalPlaces = (byte)dp[0];

            this.hasBeenRead = true;
            return true;
        }

        /// <summary>
        /// Merlin/Sentry read. Register addresses come from RegMaps.RegMap_MerlinSentry and no
        /// channel select is written. All nine blocks are read before any field is set, so a
        /// failure leaves the channel as it was.
        /// </summary>
        public bool ReadInput_MerlinSentry()
        {
            ushort[] su1_su2 = null;
            ushort[] deviceType = null;
            ushort[] filterTimes = null;
            ushort[] sensorError = null;
            ushort[] limitOut = null;
            ushort[] scale = null;
            ushort[] offset = null;
            ushort[] dpRegister = null;
            ushort[] offsetTrim = null;

            
            if (TcpRtuWrap.ReadRegisterBlock(ref su1_su2, RegMaps.RegMap_MerlinSentry.su1, 2) == false) //su1, su2
            { return false; }

            if (TcpRtuWrap.ReadRegisterBlock(ref deviceType, RegMaps.RegMap_MerlinSentry.su3, 1) == false) //su3
            { return false; }

            if (TcpRtuWrap.ReadRegisterBlock(ref filterTimes, RegMaps.RegMap_MerlinSentry.filterTime, 1) == false) //filter times
            { return false; }

            if (TcpRtuWrap.ReadRegisterBlock(ref sensorError, RegMaps.RegMap_MerlinSentry.sensorErr, 1) == false) //SensorError and OutLimit MSbit
            { return false; }

            if (TcpRtuWrap.ReadRegisterBlock(ref limitOut, RegMaps.RegMap_MerlinSentry.outputMaxMin, 2) == false) //Output limit max and min
            { return false; }

            if (TcpRtuWrap.ReadRegisterBlock(ref scale, RegMaps.RegMap_MerlinSentry.scale, 2) == false) //scale
            { return false; }

            if (TcpRtuWrap.ReadRegisterBlock(ref offset, RegMaps.RegMap_MerlinSentry.offset, 1) == false) //offset
            { return false; }

            if (TcpRtuWrap.ReadRegisterBlock(ref dpRegister, RegMaps.RegMap_MerlinSentry.dp, 1) == false) //decimal point and rounding
            { return false; }

            if (TcpRtuWrap.ReadRegisterBlock(ref offsetTrim, RegMaps.RegMap_MerlinSentry.offsetTrim, 1) == false) //offset trim
            { return false; }

            SensorRange SU2sensorRange = (SensorRange)(su1_su2[1]);
            BitArray su1 = new BitArray(new byte[] { (byte)su1_su2[0] });
            this.linTableActive = (su1[7]);
            sensorRange = SensorRange.UNSUPPORTED;

            // Decoded with the Merlin/Sentry branches, since the decoder checks
            // parentDevice.isMerlinSentry.
            GetSensorTypeAndRangeFromSU1(su1, SU2sensorRange);

            // Bit 0 of the su3 register set means Celsius.
            int deviceInfo = deviceType[0] & 1;
            this.tempScaleIsCelcius = (deviceInfo == 1) ? true : false;

            this.sensorError = (MyConvert.U16_to_S16((ushort)sensorError[0]));

            this.limitOutMax = (MyConvert.U16_to_S16(limitOut[0]));
            this.limitOutMin = (MyConvert.U16_to_S16(limitOut[1]));
            this.limitOutChecked = ((this.limitOutMin == -32768) && (this.limitOutMax == 32767)) ? false : true;

            if (this.filterTimeScalar == -1)
                { this.filterTime = (byte)(filterTimes[0]); }
            else
                { this.filterTime = (byte)Math.Round(((decimal)filterTimes[0] / this.filterTimeScalar), 0); }

            // NTC, TC, RTD and unsupported ranges are marked factory. Others read the aux type
            // from register 27. Either way, scalar and offset below come from their own registers
            // and are not reset to 1 and 0.
            if ((this.sensorType == SensorType.TC) || (this.sensorType == SensorType.RTD) || (this.sensorType == SensorType.NTC) || (this.sensorRange == SensorRange.UNSUPPORTED))
            {
                this.scaleOffsetType = ScaleOffsetType.FACTORY;
            }
            else
            {
                if (GetScalarOffsetUIvalsFromAux(27) == false)
                    { return false; }
            }

            // The scale is a float spread over two registers. The offset is one register read as
            // signed 16-bit, so 0xFF38 gives -200.
            this.scalar = MyConvert.TwoU16s_to_Float(scale);
            this.offset = MyConvert.U16_to_S16((ushort)offset[0]);

            // Bit 7 turns rounding on and bits 0-6 hold the decimal places. Example: 0x82 gives
            // rounding on and 2 places.
            int decimalPointAndRounding = dpRegister[0] & 0x80;
            int dp = dpRegister[0] & 0x7F;

            this.enableRounding_Merlin = (decimalPointAndRounding == 0) ? false : true;
            this.decimalPlaces = dp;

            this.offsetTrim = (MyConvert.U16_to_S16((ushort)offsetTrim[0]));

            return true;

        }

        /// <summary>
        /// ZigBee and transmitter read. Addresses are 4xxxx-style numbers minus a base that depends
        /// on the device. On a Zen the base is 36929, which maps SU1 to 3144, offset trim to 3098,
        /// filter time to 3147, sensor error to 3085 and aux scaling to 3099, the same registers
        /// ReadInputModule_Zens uses. Otherwise the base is 40001, giving 72, 26, 75, 13 and 27.
        /// Decimal places are derived, not read.
        /// </summary>
        public bool ReadInputs_ZigbeeAndTransmitters(ref string err)
        {
            ushort[] readArray = null;
            int offsetAddress = (this.parentDevice.isZen) ? 36929 : 40001;
            int su1Address = 40073 - offsetAddress;
            int offsetTrimAddress = 40027 - offsetAddress;
            int filterTimeAddress = 40076 - offsetAddress;
            int sensorErrorAddress = 40014 - offsetAddress;
            int scalingAuxAddress = 40028 - offsetAddress;

            ushort[] su1_su2 = null;
            ushort[] offsetTrim = null;
            ushort[] filterTimes = null;
            ushort[] sensorError = null;

            // Transmitters fix the type to IN_ISO and set full-range limits. limitOutChecked is
            // left as it was.
            if (this.parentDevice.isTransmitter)
            {
                this.imType = IMtype.IN_ISO;
                this.limitOutMax = 0x7fff;
                this.limitOutMin = unchecked((short)0x8000);
            }
            else if ((this.parentDevice.deviceType == DeviceType.P2P_INPUT) || (this.parentDevice.deviceType == DeviceType.WG_REMOTE_ANALOG))
            {
                // Sets the station on the shared static TcpRtuWrap, so this read and every later
                // one through it go to this station until something else changes it.
                TcpRtuWrap.stationID = (byte)this.stationID;
                if (TcpRtuWrap.ReadRegisterBlock(ref readArray, 18, 2) == false)
                    { return false; }

                // Each input point is a float spread over two registers.
                this.output_zeroIn = MyConvert.TwoU16s_to_Float(readArray);

                if (TcpRtuWrap.ReadRegisterBlock(ref readArray, 22, 2) == false)
                    { return false; }

                this.output_fullIn = MyConvert.TwoU16s_to_Float(readArray);
                // Both values at zero mean nothing is set, so 4 and 20 are used instead.
                if ((this.output_zeroIn == 0) && (this.output_fullIn == 0))
                {
                    this.output_zeroIn = 4; this.output_fullIn = 20;
                }

                int HIOAddress = 40066 - offsetAddress;
                ushort[] HIO = null;
                if (TcpRtuWrap.ReadRegisterBlock(ref HIO, HIOAddress, 1) == false)
                    { return false; }

                // Only HIO values 5, 6 and 64 change imType. Any other value keeps the current
                // type.
                if ((HIO != null) && (HIO.Length > 0))
                {
                    if (HIO[0] == 5) { this.imType = IMtype.IN_ISO; }
                    if (HIO[0] == 6) { this.imType = IMtype.IN_NONISO; }
                    if (HIO[0] == 64) { this.imType = IMtype.OUT_ISO; }
                }

                int limitAddress = 40011 - offsetAddress;
                ushort[] limit = null;
                if (TcpRtuWrap.ReadRegisterBlock(ref limit, limitAddress, 2) == false)
                    { return false; }

                this.limitOutMax = MyConvert.U16_to_S16(limit[0]);
                this.limitOutMin = MyConvert.U16_to_S16(limit[1]);
                this.limitOutChecked = (this.limitOutMin == -32768) && (this.limitOutMax == 32767) ? false : true;

                int tempScaleAddress = 40077 - offsetAddress;
                ushort[] tempScale = null;
                if (TcpRtuWrap.ReadRegisterBlock(ref tempScale, tempScaleAddress, 1) == false)
                    { return false; }

                this.tempScaleIsCelcius = Helper.IsBitSet(0, (uint)tempScale[0]);
            }

            // These four reads run for every device kind, after the P2P/remote block.
            if (TcpRtuWrap.ReadRegisterBlock(ref su1_su2, su1Address, 2) == false) //su1, su2
            { return false; }

            if (TcpRtuWrap.ReadRegisterBlock(ref offsetTrim, offsetTrimAddress, 1) == false) //offset trim
            { return false; }

            if (TcpRtuWrap.ReadRegisterBlock(ref filterTimes, filterTimeAddress, 1) == false) //filter times
            { return false; }

            if (TcpRtuWrap.ReadRegisterBlock(ref sensorError, sensorErrorAddress, 1) == false) //SensorError and OutLimit MSbit
            { return false; }

            this.offsetTrim = (MyConvert.U16_to_S16(offsetTrim[0]));
            this.sensorError = (MyConvert.U16_to_S16((ushort)sensorError[0]));

            BitArray su1 = new BitArray(new byte[] { (byte)su1_su2[0] });

            // Bit 6 of SU1 is used only for transmitters.
            if (this.parentDevice.isTransmitter)
                { this.sensorFail = (SensorFail)(su1[6] ? 1 : 0); }

            sensorRange = SensorRange.UNSUPPORTED;
            SensorRange SU2sensorRange = (SensorRange)(su1_su2[1]);
            this.linTableActive = (su1[7]);
            
            GetSensorTypeAndRangeFromSU1(su1, SU2sensorRange);
            // Decimal places come from the defaults table for the decoded type and range.
            // Combinations it does not list keep the current value.
            GetDefaultDPFromSensorTypeAndRange(this.parentDevice, this.sensorType, this.sensorRange, ref this.decimalPlaces);

            if (this.filterTimeScalar == -1)
                { this.filterTime = (byte)(filterTimes[0]); }
            else
                { this.filterTime = (byte)Math.Round(((decimal)filterTimes[0] / this.filterTimeScalar), 0); }

            // Transmitters always use factory scaling, scalar 1 and offset 0, whatever the aux
            // registers hold.
            if ((this.parentDevice.isTransmitter) || (this.sensorType == SensorType.TC) || (this.sensorType == SensorType.RTD) || (this.sensorRange == SensorRange.UNSUPPORTED))
            {
                this.scaleOffsetType = ScaleOffsetType.FACTORY;
                this.scalar = 1.0f;
                this.offset = 0;
            }
            else
            {
                if (GetScalarOffsetUIvalsFromAux(scalingAuxAddress) == false)
                    { return false; }

                // Here an aux type of FACTORY also resets scalar and offset. Custom types compute
                // them from the two points.
                if (this.scaleOffsetType == ScaleOffsetType.FACTORY)
                {
                    this.scalar = 1.0f;
                    this.offset = 0;
                }
                else
                {
                    // The scalar is the slope between the two points. The offset is the span
                    // output minus span input times the slope, rounded up. Example: zero (0, 100)
                    // and span (1000, 600) give scalar 500 / 1000 = 0.5 and offset ceil(600 - 500)
                    // = 100. If both inputs are equal the decimal division throws, and the empty
                    // catch keeps the earlier scalar and offset. The point fields are refreshed
                    // only for TWOPOINT_CUSTOM and CUSTOM_SPAN, so other custom types use whatever
                    // values they already hold.
                    try
                    {
                        this.scalar = (float)((decimal)(this.spanPt2_Out - this.zeroPt1_Out) / (decimal)(this.spanPt2_In - this.zeroPt1_In));
                        this.offset = (int) Math.Ceiling((decimal)this.spanPt2_Out - ((decimal)this.spanPt2_In * (decimal)this.scalar));
                    }
                    catch (Exception) { }
                }
            }

            return true;
        }

        /// <summary>
        /// Reads the per-channel offset (two registers at 610 + 2 × channel) and slope (two at 1094
        /// + 2 × channel), so channel 1 uses 612 and 1096. The outputs are assigned only after both
        /// reads succeed, so a failure leaves the caller's variables untouched.
        /// </summary>
        public bool ReadScaleOffsetForIM(ref float flScale, ref int intOffset, int channelNumber)
        {
            int slopeReg = 1094 + (2 * channelNumber);
            int offsetReg = 610 + (2 * channelNumber);

            ushort[] slopeVals = null;
            ushort[] offsetVals = null;

            //offset
            if (TcpRtuWrap.ReadRegisterBlock(ref offsetVals, offsetReg, 2) == false)
                { return false; }

            if (TcpRtuWrap.ReadRegisterBlock(ref slopeVals, slopeReg, 2) == false)
                { return false; }

            // The slope is a float over two registers and the offset a signed 32-bit value over
            // two.
            flScale = MyConvert.TwoU16s_to_Float(slopeVals);

            intOffset = MyConvert.TwoU16s_to_S32(offsetVals);

            return true;
        }

        /// <summary>
        /// Reads the scaling type register at the given address, then the type's payload from the
        /// registers after it: 8 for two-point and span, 2 for flow count and RPM, 3 for flow rate.
        /// Other types read no payload. It returns false only when a register read fails. Any
        /// exception sets FACTORY and still returns true.
        /// </summary>
        public bool GetScalarOffsetUIvalsFromAux(int startAddLess1)
        {
            ushort[] typeVal = null;

            if (TcpRtuWrap.ReadRegisterBlock(ref typeVal, startAddLess1, 1) == false)
                { return false; }

            // The payload starts one register after the type.
            startAddLess1++;

            try
            {
                // Values at or above the number of names in ScaleOffsetType, such as 0xFFFF, fall
                // back to FACTORY instead of becoming an undefined enum value.
                if (typeVal[0] < Enum.GetNames(typeof(ScaleOffsetType)).Length)
                    { this.scaleOffsetType = (ScaleOffsetType)typeVal[0]; }
                else
                    { this.scaleOffsetType = ScaleOffsetType.FACTORY; }

                ushort[] scaleOffsetStuff = null;

                if ((this.scaleOffsetType == ScaleOffsetType.TWOPOINT_CUSTOM) || (this.scaleOffsetType == ScaleOffsetType.CUSTOM_SPAN))
                {
                    if (TcpRtuWrap.ReadRegisterBlock(ref scaleOffsetStuff, startAddLess1, 8) == false)
                        { return false; }

                    // Each point is a register pair combined into a signed 32-bit value: zero in
                    // and out, then span in and out.
                    this.zeroPt1_In = MyConvert.TwoU16s_to_S32(new ushort[] { scaleOffsetStuff[0], scaleOffsetStuff[1] });
                    this.zeroPt1_Out = MyConvert.TwoU16s_to_S32(new ushort[] { scaleOffsetStuff[2], scaleOffsetStuff[3] });
                    this.spanPt2_In = MyConvert.TwoU16s_to_S32(new ushort[] { scaleOffsetStuff[4], scaleOffsetStuff[5] });
                    this.spanPt2_Out = MyConvert.TwoU16s_to_S32(new ushort[] { scaleOffsetStuff[6], scaleOffsetStuff[7] });
                }
                else if ((this.scaleOffsetType == ScaleOffsetType.CUSTOM_FLOWCOUNT) || (this.scaleOffsetType == ScaleOffsetType.CUSTOM_RPM))
                {
                    // Flow count and RPM share the one float field.
                    if (TcpRtuWrap.ReadRegisterBlock(ref scaleOffsetStuff, startAddLess1, 2) == false)
                        { return false; }

                    this.flowCountRate_Kfactor_RPM = MyConvert.TwoU16s_to_Float(scaleOffsetStuff);
                }
                else if (this.scaleOffsetType == ScaleOffsetType.CUSTOM_FLOWRATE)
                {
                    if (TcpRtuWrap.ReadRegisterBlock(ref scaleOffsetStuff, startAddLess1, 3) == false)
                        { return false; }

                    this.flowCountRate_Kfactor_RPM = MyConvert.TwoU16s_to_Float(new ushort[] { scaleOffsetStuff[0], scaleOffsetStuff[1] });
                    // The third register is the units index that GetFlowRate_outputUnitsString
                    // decodes.
                    this.flowRate_outputUnits = scaleOffsetStuff[2];
                }
            }
            catch
            {
                this.scaleOffsetType = ScaleOffsetType.FACTORY;
            }

            return true;
        }


        /// <summary>
        /// Fahrenheit test based on the flag: IN_ISO, a 2dp PT100 or PT1000 range, and the Celsius
        /// flag cleared.
        /// </summary>
        public bool isRTDHigh_degF_byTempFlag
        {
            get
            {
                return (this.imType == IMtype.IN_ISO) && ((this.sensorRange == SensorRange.PT100_2dp) || (this.sensorRange == SensorRange.PT1000_2dp)) && (this.tempScaleIsCelcius == false);
            }
        }

        public bool isRTDHigh_degF_byScaleOffset
        {
            get
            {
                // Converting float to decimal keeps at most seven significant digits, so a scalar
                // stored as 1.8f compares equal to 1.8m. The offset must be exactly 3200.
                return (this.imType == IMtype.IN_ISO) && ((this.sensorRange == SensorRange.PT100_2dp) || (this.sensorRange == SensorRange.PT1000_2dp)) && ((decimal)this.scalar == 1.8m) && (this.offset == 3200);
            }
        }

        public bool isNimbusNTC_degC_byTempFlag
        {
            get
            {
                return ((this.imType == IMtype.NIMBUS_NTC) && (this.tempScaleIsCelcius));
            }
        }

        /// <summary>
        /// Matches when the scalar rounds to 0.556 at three places and the offset equals -3200 ×
        /// scalar converted to int. Example: scalar 0.5556 rounds to 0.556, and -3200 × 0.5556 =
        /// -1777.92, which Convert.ToInt32 rounds to -1778, so offset -1778 matches.
        /// </summary>
        public bool isNimbusNTC_degC_byScaleOffset
        {
            get
            {
                decimal roundedscaler = Math.Round((decimal)this.scalar, 3);
                decimal roundedref = Math.Round(0.5555555555555555555555555556m, 3);

                bool scalingMatches = roundedscaler.Equals(roundedref);
                int offsetRef = Convert.ToInt32(-3200m * (decimal)this.scalar);
                return ((this.imType == IMtype.NIMBUS_NTC) && (scalingMatches != false) && (this.offset == offsetRef));
            }
        }

        /// <summary>
        /// Static mapping from a Nimbus imType to its fixed sensor type and range. Any other type
        /// leaves both ref arguments unchanged.
        /// </summary>
        public static void GetNimbusInput(IMtype imType, ref SensorType sensorType, ref SensorRange sensorRange)
        {
            switch (imType)
            {
                case IMtype.NIMBUS_CURRENT:
                    sensorType = SensorType.mA;
                    sensorRange = SensorRange.mA_4to20;
                    break;
                case IMtype.NIMBUS_VOLTAGE:
                    sensorType = SensorType.V;
                    sensorRange = SensorRange.V_0to10;
                    break;
                case IMtype.NIMBUS_NTC:
                    sensorType = SensorType.NTC;
                    sensorRange = SensorRange.NTC_1;
                    break;
                }
        }

        /// <summary>
        /// Returns an empty string for types that are not Nimbus.
        /// </summary>
        public string GetNimbusInputFormattedString()
        {
            switch (imType)
            {
                case IMtype.NIMBUS_CURRENT:
                    return "4 - 20mA";
                case IMtype.NIMBUS_VOLTAGE:
                    return "0 - 10V";
                case IMtype.NIMBUS_NTC:
                    return "NTC";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Only delegates to the base population step. This override adds nothing of its own.
        /// </summary>
        public override void PopulateAllProperties_BaseChannel()
        {
            base.PopulateAllProperties_Base();
        }
        /// <summary>
        /// Fills the channel with fixed values for simulation, with no device access, and marks it
        /// as read.
        /// </summary>
        public override void AssignSimulationValues_BaseChannel()
        {
            name.value = "CH_" + this.channel;
            engUnits.value = "degC";

            scalar = 1.0f;
            offset = 0;
            mainsV = 230;
            // Celsius unless the global country is USA.
            tempScaleIsCelcius = (Statix.country != Country.USA);
            offsetTrim = 0;
            sensorError = 32767;

            this.limitOutMax = 0x7fff;
            this.limitOutMin = unchecked((short)0x8000);
            this.limitOutChecked = (this.limitOutMin == -32768) && (this.limitOutMax == 32767) ? false : true;

            sensorRange = SensorRange.UNSUPPORTED;
            // An all-zero SU1 decodes as TC, and J passes sensorRangeIsTC, so the default
            // simulated input is a type J thermocouple.
            GetSensorTypeAndRangeFromSU1(new BitArray(8, false), SensorRange.J);

            // Non-isolated inputs are simulated as a PT100 2dp RTD instead.
            if (imType == IMtype.IN_NONISO)
                {
                    sensorType = SensorType.RTD;
                    sensorRange = SensorRange.PT100_2dp;
                }
            linTableActive = false;
            sensorFail = SensorFail.HIGH;
            filterTime = 0;
            scaleOffsetType = ScaleOffsetType.FACTORY;
            decimalPlaces = 1;

            this.hasBeenRead = true;
        }

        #endregion public methods

        #region private methods/properties
        /// <summary>
        /// Ratio between the raw filter-time register and the UI filter time, chosen by sensor type
        /// and range. Reads divide by it and scaledFilterTime multiplies by it. Values: 1.67 for TC
        /// and the analog types, 0.67 for 1dp and transmitter RTD ranges, about 0.274 for 2dp RTD,
        /// 3.3 for Merlin/Sentry pulse and for frequency, flow-rate and RPM pulse ranges, and 1.0
        /// for everything else.
        /// </summary>
        decimal filterTimeScalar
        { 
            get { 
                switch (sensorType)
                {
                    case SensorType.TC:
                        return 1.67m;
                    case SensorType.RTD:
                        // Transmitter RTD ranges are checked first because they are separate
                        // SensorRange values from PT100_1dp and the others.
                        if ((parentDevice.isTransmitter) && isTransmitterRTD(sensorRange))
                            {
                                return 0.67m;
                            }
                        else if ((sensorRange == SensorRange.PT100_1dp) || (sensorRange == SensorRange.PT1000_1dp))
                        {
                            return 0.67m;
                        }
                        else if ((sensorRange == SensorRange.PT100_2dp) || (sensorRange == SensorRange.PT1000_2dp))
                        {
                            return 0.273972602739726027460589796m;
                        }
                        else { return 1.0m; }
                    case SensorType.NTC:
                        return 1.0m;
                    case SensorType.mA:
                    case SensorType.V:
                    case SensorType.POT:
                    case SensorType.Current:
                    case SensorType.Atten:
                        return 1.67m;
                    case SensorType.PULSE:
                        if (parentDevice.isMerlinSentry == true)
                        {
                            return 3.3m;
                        }
                        else
                        {
                            switch (sensorRange)
                            {
                                case SensorRange.CountFast:
                                case SensorRange.CountDebounced:
                                case SensorRange.FlowCount:
                                    return 1.0m;
                                case SensorRange.FreqGen:
                                case SensorRange.FlowRate:
                                case SensorRange.RPM:
                                    return 3.3m;
                                default:
                                    return 1.0m;
                            } //end switch (sensorRange)
                        }

                    default:
                        return 1.0m;
                }
            } 
        }

        /// <summary>
        /// True for the eight thermocouple ranges J, K, R, S, T, B, N and E.
        /// </summary>
        bool sensorRangeIsTC(SensorRange sensorRange)
        {
            return ((sensorRange == SensorRange.J) || (sensorRange == SensorRange.K) || (sensorRange == SensorRange.R) || (sensorRange == SensorRange.S) || (sensorRange == SensorRange.T) || (sensorRange == SensorRange.B) || (sensorRange == SensorRange.N) || (sensorRange == SensorRange.E));
        }

        /// <summary>
        /// RTD ranges used only by transmitters. An SU2 value in this set is kept as it is when a
        /// transmitter reports an RTD.
        /// </summary>
        bool isTransmitterRTD(SensorRange sensorRange)
        {
            return ((sensorRange == SensorRange.PT100_1dp_DIN) || (sensorRange == SensorRange.PT100_1dp_JIS) || (sensorRange == SensorRange.PT100_1dp_CN10) || (sensorRange == SensorRange.PT1000_1dp_DIN) || (sensorRange == SensorRange.PT1000_1dp_JIS));
        }
        
        /// <summary>
        /// Decodes the SU1 bits into sensorType and sensorRange, refined by the SU2 range and the
        /// kind of parent device. Bits 0-2 (bit 0 least significant) give the class: 000 TC, 001
        /// RTD, 010 mA or current, 011 voltage and related types, 100 pulse or pot, and on
        /// Merlin/Sentry only, 101 pulse and 110 NTC. Bits 3-5 pick the sub-range. Unmatched
        /// combinations leave one or both fields as they were, which is why callers set sensorRange
        /// to UNSUPPORTED first.
        /// </summary>
        public void GetSensorTypeAndRangeFromSU1(BitArray su1, SensorRange SU2sensorRange)
        {

            if ((su1[2] == false) && (su1[1] == false) && (su1[0] == false))
                {
                    this.sensorType = SensorType.TC;
                    // A TC whose SU2 is not a thermocouple range keeps the caller's sensorRange,
                    // normally UNSUPPORTED.
                    if (sensorRangeIsTC(SU2sensorRange))
                        { this.sensorRange = SU2sensorRange; }
                }

            else if ((su1[2] == false) && (su1[1] == false) && (su1[0] == true))
                {
                    this.sensorType = SensorType.RTD;

                    // Transmitters may report their own RTD ranges in SU2. Otherwise bits 3-5 pick
                    // PT100 or PT1000 at one or two decimals.
                    if ((parentDevice.isTransmitter) && (isTransmitterRTD(SU2sensorRange)))
                        { this.sensorRange = SU2sensorRange; }
                    else if ((su1[5] == false) && (su1[4] == false) && (su1[3] == false))
                        { this.sensorRange = SensorRange.PT100_1dp; }
                    else if ((su1[5] == false) && (su1[4] == false) && (su1[3] == true))
                        { this.sensorRange = SensorRange.PT1000_1dp; }
                    else if ((su1[5] == false) && (su1[4] == true) && (su1[3] == false))
                        { this.sensorRange = SensorRange.PT100_2dp; }
                    else if ((su1[5] == false) && (su1[4] == true) && (su1[3] == true))
                        { this.sensorRange = SensorRange.PT1000_2dp; }
                }

            else if ((su1[2] == false) && (su1[1] == true) && (su1[0] == false))
                {
                    // In the mA class only sub-ranges 000 (0-20) and 001 (4-20) are decoded. Other
                    // patterns set neither field.
                    if ((su1[5] == false) && (su1[4] == false) && (su1[3] == false))
                        {
                            this.sensorType = SensorType.mA;

                            if (SU2sensorRange == SensorRange.mA_0to20_flowRate)
                                { this.sensorRange = SensorRange.mA_0to20_flowRate; }
                            else
                                { this.sensorRange = SensorRange.mA_0to20; }
                        }
                    else if ((su1[5] == false) && (su1[4] == false) && (su1[3] == true))
                        {
                            // Example: SU1 byte 0x0A has bits 1 and 3 set, giving class 010 and
                            // sub-range 001. It becomes a 4-20 mA input unless SU2 names the 4-20
                            // flow-rate range or one of the Current_420 ranges.
                            if (SU2sensorRange == SensorRange.mA_4to20_flowRate)
                                {
                                this.sensorType = SensorType.mA;
                                this.sensorRange = SensorRange.mA_4to20_flowRate;
                                }
                            else if ((SU2sensorRange == SensorRange.Current_420_100) || (SU2sensorRange == SensorRange.Current_420_150) || (SU2sensorRange == SensorRange.Current_420_200))
                                {
                                this.sensorType = SensorType.Current;
                                this.sensorRange = SU2sensorRange;
                                }
                            else
                                {
                                this.sensorType = SensorType.mA;
                                this.sensorRange = SensorRange.mA_4to20;
                                }
                        }
                }

            else if ((su1[2] == false) && (su1[1] == true) && (su1[0] == true))
                {
                // Voltage class. The type starts as V and becomes POT, Current or Atten when SU2
                // names one of those ranges. What each sub-range means depends on whether the
                // device is a transmitter, a Zen/ZigBee input or a Merlin/Sentry.
                this.sensorType = SensorType.V;

                if ((su1[5] == false) && (su1[4] == false) && (su1[3] == false))
                    {
                        if (parentDevice.isTransmitter) 
                            { this.sensorRange = SensorRange.V_0to10; }
                        else if (parentDevice.isZenOrZigBeeInput) 
                            {
                            if (SU2sensorRange == SensorRange.V_0to10)
                                { this.sensorRange = SensorRange.V_0to10; }
                            else if (SU2sensorRange == SensorRange.V_0to10_flowRate)
                                { this.sensorRange = SensorRange.V_0to10_flowRate; }
                            else if (SU2sensorRange == SensorRange.POT_0to18)
                                {
                                    this.sensorType = SensorType.POT;
                                    this.sensorRange = SensorRange.POT_0to18;
                                }
                            else if ((SU2sensorRange == SensorRange.Current_010_100) || (SU2sensorRange == SensorRange.Current_010_150) || (SU2sensorRange == SensorRange.Current_010_200))
                                {
                                    this.sensorType = SensorType.Current;
                                    this.sensorRange = SU2sensorRange;
                                }
                            else
                                { this.sensorRange = SensorRange.V_0to18; }
                            }
                        else if (parentDevice.isMerlinSentry)
                            {
                                this.sensorRange = SensorRange.V_300_DC;
                            }
                    }
                else if ((su1[5] == false) && (su1[4] == false) && (su1[3] == true)) 
                    {
                    if (parentDevice.isTransmitter)
                        { this.sensorRange = SensorRange.V_0to100mV; }
                    else if (parentDevice.isZenOrZigBeeInput) 
                        {
                            if (SU2sensorRange == SensorRange.POT_0to1)
                                {
                                        this.sensorType = SensorType.POT;
                                        this.sensorRange = SensorRange.POT_0to1;
                                }
                            else if (SU2sensorRange == SensorRange.Atten_1dp)
                                {
                                        this.sensorType = SensorType.Atten;
                                        this.sensorRange = SensorRange.Atten_1dp;
                                    }
                                else
                                {
                                    this.sensorRange = SensorRange.V_0to1;
                                }
                            } //end if (parentDevice.isZenOrZigBeeInput)
                        else if (parentDevice.isMerlinSentry)
                            {
                                if (SU2sensorRange == SensorRange.V_0to10)
                                    { this.sensorRange = SensorRange.V_0to10; }
                                else if (SU2sensorRange == SensorRange.V_neg10to10_DC)
                                    { this.sensorRange = SensorRange.V_neg10to10_DC; }
                                else if ((SU2sensorRange == SensorRange.Current_010_100) || (SU2sensorRange == SensorRange.Current_010_150) || (SU2sensorRange == SensorRange.Current_010_200))
                                {
                                        this.sensorType = SensorType.Current;
                                        this.sensorRange = SU2sensorRange;
                                }
                                else
                                    { this.sensorRange = SensorRange.V_neg10to30_DC; }
                            }
                    }
                else if ((su1[5] == false) && (su1[4] == true) && (su1[3] == false)) 
                    {
                    if (parentDevice.isTransmitter)
                        { this.sensorRange = SensorRange.V_0to100V; }
                    else if (parentDevice.isZenOrZigBeeInput) 
                        {
                        if (SU2sensorRange == SensorRange.Atten_2dp)
                            {
                                    this.sensorType = SensorType.Atten;
                                    this.sensorRange = SensorRange.Atten_2dp;
                            }
                        else
                            {
                                this.sensorType = SensorType.V;
                                this.sensorRange = SensorRange.mV_0to200;
                            }
                        }
                    else if (parentDevice.isMerlinSentry)
                        {
                        this.sensorRange = SensorRange.V_0to1;
                        }
                    }
                else if ((su1[5] == false) && (su1[4] == true) && (su1[3] == true)) 
                    {
                        if (parentDevice.isMerlinSentry)
                            { this.sensorRange = SensorRange.mV_0to200; }
                        else if (parentDevice.isTransmitter)
                            { this.sensorRange = SensorRange.V_0to1; }
                    }
                    else if ((parentDevice.isMerlinSentry) && (su1[5] == true) && (su1[4] == false) && (su1[3] == false))
                        { this.sensorRange = SensorRange.V_300_AC; }
            } //end V

            else if ((su1[2] == true) && (su1[1] == false) && (su1[0] == false)) 
                {
                    // Class 100 means pulse on Zen/ZigBee inputs, but potentiometer modes on
                    // Merlin/Sentry and transmitters.
                    if (parentDevice.isZenOrZigBeeInput)
                        {
                            this.sensorType = SensorType.PULSE;

                            if ((su1[5] == false) && (su1[4] == false) && (su1[3] == false))
                                {
                                if ((SU2sensorRange == SensorRange.CountFast) || (SU2sensorRange == SensorRange.FlowCount))
                                    { this.sensorRange = SU2sensorRange; }
                                else
                                    { this.sensorRange = SensorRange.CountFast; }
                                }
                            else if ((su1[5] == false) && (su1[4] == false) && (su1[3] == true))
                                { this.sensorRange = SensorRange.CountDebounced; }
                            else if ((su1[5] == false) && (su1[4] == true) && (su1[3] == false))
                                {
                                if ((SU2sensorRange == SensorRange.FreqGen) || (SU2sensorRange == SensorRange.FlowRate) || (SU2sensorRange == SensorRange.RPM))
                                    { this.sensorRange = SU2sensorRange; }
                                else
                                    { this.sensorRange = SensorRange.FreqGen; }
                                }
                            else if ((su1[5] == false) && (su1[4] == true) && (su1[3] == true))
                                { this.sensorRange = SensorRange.UNSUPPORTED; }
                        }
                    else if (parentDevice.isMerlinSentry)
                        {
                        this.sensorType = SensorType.POT;

                            if ((su1[5] == false) && (su1[4] == false) && (su1[3] == false))
                                { this.sensorRange = SensorRange.POT_MODE_1; }
                            else if ((su1[5] == false) && (su1[4] == false) && (su1[3] == true))
                                { this.sensorRange = SensorRange.POT_MODE_2; }
                            else if ((su1[5] == false) && (su1[4] == true) && (su1[3] == false))
                                { this.sensorRange = SensorRange.POT_MODE_3; }
                        }
                    else if (parentDevice.isTransmitter)
                        {
                        this.sensorType = SensorType.POT;

                            if ((su1[5] == false) && (su1[4] == false) && (su1[3] == false))
                                { this.sensorRange = SensorRange.POT_0to18; }
                            else if ((su1[5] == false) && (su1[4] == false) && (su1[3] == true))
                                { this.sensorRange = SensorRange.POT_0to1; }
                        }
                } // end else if (su1[2] == true && su1[1] == false && su1[0] == false) 

                else if ((parentDevice.isMerlinSentry) && (su1[2] == true) && (su1[1] == false) && (su1[0] == true)) //PULSE input
                    {
                    // On Merlin/Sentry, class 101 is pulse. Only sub-range 000 is decoded, and it
                    // defaults to FreqGen unless SU2 says FlowRate or RPM.
                    this.sensorType = SensorType.PULSE;

                    if ((su1[5] == false) && (su1[4] == false) && (su1[3] == false))
                        {
                            if ((SU2sensorRange == SensorRange.FlowRate) || (SU2sensorRange == SensorRange.RPM))
                                { this.sensorRange = SU2sensorRange; }
                            else
                                { this.sensorRange = SensorRange.FreqGen; }
                        }
                    }

                else if ((parentDevice.isMerlinSentry) && (su1[2] == true) && (su1[1] == true) && (su1[0] == false)) //NTC input
                    {
                    // NTC takes its range straight from SU2.
                    this.sensorType = SensorType.NTC;
                    this.sensorRange = this.sensorRange = SU2sensorRange;
                    }

            } //end of function

        /// <summary>
        /// Splits the units index into a volume (index divided by 3) and a time unit (index modulo
        /// 3). Example: 4 gives remainder 1 and volume index 1, so L/minute. 0 gives mL/second and
        /// 11 gives cubic/hour.
        /// </summary>
        public string GetFlowRate_outputUnitsString()
        {
            string[] volume = new string[] { "mL", "L", "gal", "cubic" };
            string[] time = new string[] { "second", "minute", "hour" };

            int remainder = this.flowRate_outputUnits % 3;
            string denom = volume[(this.flowRate_outputUnits - remainder) / 3];
            string num = time[remainder];

            return denom + "/" + num;
        }

        /// <summary>
        /// Decimal places for the scaling input fields, by sensor type and range. Types and ranges
        /// not listed, including TC, RTD, NTC and Current, return 0.
        /// </summary>
        public int GetScalingDPinputFromSensorConfig()
        {
            switch (this.sensorType)
            {
                case SensorType.mA:
                    return 3;
                case SensorType.V:
                    switch (this.sensorRange)
                    {
                        case SensorRange.V_0to1:
                            return 4;
                        case SensorRange.V_0to10:
                            return 3;
                        case SensorRange.V_0to10_flowRate:
                            return 3;
                        case SensorRange.V_neg10to10_DC:
                            return 3;
                        case SensorRange.V_neg10to30_DC:
                            return 3;
                        case SensorRange.V_0to18:
                            return 3;
                        case SensorRange.mV_0to200:
                            return 2;
                        case SensorRange.V_300_DC:
                            return 1;
                    }
                    break;
                case SensorType.PULSE:
                    return 1;
                case SensorType.POT:
                    switch (sensorRange)
                    {
                        case SensorRange.POT_0to1:
                            return 4;
                        case SensorRange.POT_0to18:
                            return 3;
                        case SensorRange.POT_MODE_1:
                            return 0;
                        case SensorRange.POT_MODE_2:
                            return 0;
                        case SensorRange.POT_MODE_3:
                            return 0;
                    }
                    break;
                case SensorType.Atten:
                    switch (sensorRange)
                    {
                        case SensorRange.Atten_2dp:
                            return 2;
                        case SensorRange.Atten_1dp:
                            return 1;
                    }
                    break;
            }

            return 0;
        }

        /// <summary>
        /// Static defaults table. It writes dp only for the type and range pairs it lists, so other
        /// combinations keep the caller's value. The ZigBee/transmitter read uses it because that
        /// path reads no decimal-place register.
        /// </summary>
        public static void GetDefaultDPFromSensorTypeAndRange(Device device, SensorType sensorType, SensorRange sensorRange, ref int dp)
        {
            switch (sensorType)
                {
                case SensorType.TC:
                        dp = 1;
                    break;
                   
                    case SensorType.RTD:

                        // Transmitter RTDs always get one place, whatever the range.
                        if (device.isTransmitter)
                            { dp = 1; }
                        else
                            {
                                switch (sensorRange)
                                {
                                    case SensorRange.PT100_1dp:
                                        dp = 1;
                                        break;
                                    case SensorRange.PT1000_1dp:
                                        dp = 1;
                                        break;
                                    case SensorRange.PT100_2dp:
                                        dp = 2;
                                        break;
                                    case SensorRange.PT1000_2dp:
                                        dp = 2;
                                        break;
                                }
                            }
                        break;

                    case SensorType.NTC:
                        dp = 1;
                    break;

                    case SensorType.mA:
                        dp = 3;
                    break;
                    
                    case SensorType.V:
                        if (sensorRange == SensorRange.V_0to100mV)
                            { dp = 2; }
                        else if (sensorRange == SensorRange.mV_0to200)
                            { dp = 2; }
                        else if (sensorRange == SensorRange.V_0to1)
                            {
                                // The 0-1 V range uses 3 places on Merlin/Sentry and 4 elsewhere.
                                if (device.isMerlinSentry == true) { dp = 3; }
                                else { dp = 4; }
                            }
                        else if ((sensorRange == SensorRange.V_0to10) || (sensorRange == SensorRange.V_0to10_flowRate))
                            { dp = 3; }
                        else if (sensorRange == SensorRange.V_0to18)
                            { dp = 3; }
                        else if (sensorRange == SensorRange.V_neg10to10_DC)
                            { dp = 3; }
                        else if (sensorRange == SensorRange.V_neg10to30_DC)
                            { dp = 3; }
                        else if (sensorRange == SensorRange.V_300_DC)
                            { dp = 1; }
                        else if (sensorRange == SensorRange.V_0to100V)
                            { dp = 2; }
                    break;
                        
                    case SensorType.PULSE:
                        // Count ranges get 0 places and the frequency, flow-rate and RPM ranges
                        // get 1.
                        switch (sensorRange)
                            {
                                case SensorRange.CountFast:
                                    dp = 0;
                                break;
                                case SensorRange.CountDebounced:
                                    dp = 0;
                                break;
                                case SensorRange.FreqGen:
                                    dp = 1;
                                break;
                                case SensorRange.FlowCount:
                                    dp = 0;
                                break;
                                case SensorRange.FlowRate:
                                    dp = 1;
                                break;
                                case SensorRange.RPM:
                                    dp = 1;
                                break;
                            }
                    break;
                        
                    case SensorType.POT:
                        // Pot inputs get 2 places on transmitters and 0 elsewhere.
                        if (device.isTransmitter) 
                            { dp = 2; }
            else
                            { dp = 0; }
                    break;

                    case SensorType.Current:
                        dp = 1;
                    break;

                    case SensorType.Atten:
                        if (sensorRange == SensorRange.Atten_1dp)
                            { dp = 1; }
                        else if (sensorRange == SensorRange.Atten_2dp)
                            { dp = 2; }
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Static read of one channel's decimal places from register chNum + 8319, the same
        /// register the Zen and Nimbus reads use. dp stays unchanged on failure. Unlike those
        /// reads, it returns the full 16-bit value without cutting it to a byte.
        /// </summary>
        public static bool ReadChannelDP(int chNum, ref int dp)
        {
            int dpRegister = chNum + 8319;
            ushort[] dpArray = null;

            if (TcpRtuWrap.ReadRegisterBlock(ref dpArray, dpRegister, 1) == false)
                { return false; }

            dp = dpArray[0];
            return true;
        }

        /// <summary>
        /// Maps a status word to one InputState by priority: bit 3 flash error, then bit 4 sensor
        /// error, bit 5 over range and bit 6 under range, otherwise NORMAL. Example: 0x30 has bits
        /// 4 and 5 set and gives SENSOR_ERROR, because bit 4 is checked first.
        /// </summary>
        public void SetInputsState(ushort usInputState)
        {
            bool bFE = Helper.IsBitSet(3, usInputState);
            bool bSE = Helper.IsBitSet(4, usInputState);
            bool bOR = Helper.IsBitSet(5, usInputState);
            bool bUR = Helper.IsBitSet(6, usInputState);

            if (bFE)
                {
                    inputState = InputState.FLASH_ERROR;
                    return;
                }
            if (bSE)
                {
                    inputState = InputState.SENSOR_ERROR;
                    return;
                }
            if (bOR)
                {
                    inputState = InputState.OVER_RANGE;
                    return;
                }
            if (bUR)
                {
                    inputState = InputState.UNDER_RANGE;
                    return;
                }

            inputState = InputState.NORMAL;
        }
    }
}
