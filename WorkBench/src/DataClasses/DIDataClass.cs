/*
 * Holds one digital-input channel's configuration and fills it either from Modbus registers or
 * from fixed simulation values. ReadDI_Zen16 reads name and units through the base properties,
 * then reads register blocks whose addresses are offsets from the channel number, and decodes them
 * into the public fields. A further block is read only for the scale/offset types that need it.
 * The clone constructor copies the base property values and the DI fields listed in it, and
 * ReadDI_DP repeats the decimal-places decode for callers that only have a DI number.
 */
using System;

using Define.Utilities;
using WorkBench.Helpers;
using Define.ProductInfo;
using Define.ModbusMaster;

namespace WorkBench.DataClasses
{
    public class DIDataClass : BaseChannelDataClass
    {
        /// <summary>
        /// Decoded from the second sensor-type register during a read; it decides which extra
        /// registers ReadDI_Zen16 fetches and which of the point, factor and unit fields below
        /// carry meaning.
        /// </summary>
        public ScaleOffsetType scaleOffsetType;
        public float scalar;
        public Int32 offset;
        public Int32 zeroPt1_In;
        public Int32 zeroPt1_Out; // slope = (Out2-Out1)/(In2-In1)
        public Int32 spanPt2_In;
        public Int32 spanPt2_Out;
        /// <summary>
        /// Shared by the flow-count, RPM and flow-rate scale types; a read fills it only for those
        /// types, so with any other type it keeps 1.0 or its last value.
        /// </summary>
        public float flowCountRate_Kfactor_RPM = 1.0f;
        public UInt16 flowRate_outputUnits;
        public byte aveSamples;
        public UInt16 aveWindow;
        /// <summary>
        /// Kept as the octal string built from the counter-mode register's first byte; the text
        /// "\000" makes a read decode the channel as STATUS.
        /// </summary>
        public string counterMode;
        public int decimalPlaces;
        public SensorTypeDI sensorTypeDI;

        public bool scaleOffsetConfigAltered = false;

        public DIDataClass() :
            base()
        { }

        /// <summary>
        /// Chains to the base constructor with the DI tab, then builds the base property set so
        /// that name and engUnits exist before any read.
        /// </summary>
        public DIDataClass(string channel, Device parentDevice) :
            base(channel, Tab.DI, false, parentDevice)
        {
            PopulateAllProperties_BaseChannel();
        }

        /// <summary>
        /// Runs the normal constructor first so the property set exists, then copies its values and
        /// the DI fields; the copy belongs to the given parentDevice, not to the source's.
        /// </summary>
        public DIDataClass(DIDataClass cloneSource, Device parentDevice) :
            this(cloneSource.channel, parentDevice)
        {
            this.CopyConfigData(cloneSource.allProperties);
            this.hasBeenRead = cloneSource.hasBeenRead;

            this.aveSamples = cloneSource.aveSamples;
            this.aveWindow = cloneSource.aveWindow;
            this.counterMode = cloneSource.counterMode;
            this.decimalPlaces = cloneSource.decimalPlaces;
            this.sensorTypeDI = cloneSource.sensorTypeDI;
            this.scaleOffsetType = cloneSource.scaleOffsetType;
            this.scalar = cloneSource.scalar;
            this.offset = cloneSource.offset;
            this.zeroPt1_In = cloneSource.zeroPt1_In;
            this.zeroPt1_Out = cloneSource.zeroPt1_Out;
            this.spanPt2_In = cloneSource.spanPt2_In;
            this.spanPt2_Out = cloneSource.spanPt2_Out;
            this.flowCountRate_Kfactor_RPM = cloneSource.flowCountRate_Kfactor_RPM;
            this.flowRate_outputUnits = cloneSource.flowRate_outputUnits;
        }

        public override void PopulateAllProperties_BaseChannel()
        {
            base.PopulateAllProperties_Base();
        }

        /// <summary>
        /// Sets fixed values and marks the channel read, so it can be shown without any register
        /// access; channel "2" gets the name DI_2.
        /// </summary>
        public override void AssignSimulationValues_BaseChannel()
        {
            this.hasBeenRead = true;
            this.name.value = "DI_" + this.channel;
            this.engUnits.value = "";
            this.offset = 0;
            this.scalar = 1f;
            this.aveSamples = 0x00;
            this.aveWindow = 0x00;
            this.counterMode = "\\000";
            this.decimalPlaces = 0;
            this.sensorTypeDI = SensorTypeDI.STATUS;
            this.scaleOffsetType = ScaleOffsetType.FACTORY;
        }

        /// <summary>
        /// Returns false on the first failed read; name and engUnits may already be updated by
        /// then, and hasBeenRead is set only when the whole method succeeds.
        /// </summary>
        public bool ReadDI_Zen16()
        {
            
            if (!this.name.ReadValue()) 
                return false;
            if (!this.engUnits.ReadValue()) 
                return false;

            // Addresses step by 2 for 32-bit values and by 1 for single registers; for channel 3
            // the offset is at 362, the scalar at 1132, the sensor-type pair at 7188 and the
            // scale/offset block at 7190.
            int offsetRegNum = 356 + (channelAsInt * 2);
            int scalarRegNum = 1126 + (channelAsInt * 2);
            int aveSamplesRegNum = 8309 + channelAsInt;
            int aveWindowRegNum = 4417 + channelAsInt;
            int counterModeRegNum = 8194 + channelAsInt;
            int decimalPlacesRegNum = 8315 + channelAsInt;
            int sensorTypeRegNum1 = 7158 + (channelAsInt * 10);
            int sensorTypeRegNum2 = 7160 + (channelAsInt * 10);

            ushort[] usOffsetVals = null;
            ushort[] usScalarVals = null;
            ushort[] usAveSampsVal = null;
            ushort[] usAveWindowVal = null;
            ushort[] usCounterVal = null;
            ushort[] usDecimalPlacesVal = null;
            ushort[] usSensorTypeRegs = null;

            if (!TcpRtuWrap.ReadRegisterBlock(ref usOffsetVals, offsetRegNum, 2))
                return false;
            if (!TcpRtuWrap.ReadRegisterBlock(ref usScalarVals, scalarRegNum, 2))
                return false;
            if (!TcpRtuWrap.ReadRegisterBlock(ref usAveSampsVal, aveSamplesRegNum, 1))
                return false;
            if (!TcpRtuWrap.ReadRegisterBlock(ref usAveWindowVal, aveWindowRegNum, 1))
                return false;
            if (!TcpRtuWrap.ReadRegisterBlock(ref usCounterVal, counterModeRegNum, 1))
                return false;
            if (!TcpRtuWrap.ReadRegisterBlock(ref usDecimalPlacesVal, decimalPlacesRegNum, 1))
                return false;
            if (!TcpRtuWrap.ReadRegisterBlock(ref usSensorTypeRegs, sensorTypeRegNum1, 2)) 
                return false;

            // MyConvert joins each two-register value into a signed 32-bit offset and a float
            // scalar.
            this.offset = MyConvert.TwoU16s_to_S32(usOffsetVals);
            this.scalar = MyConvert.TwoU16s_to_Float(usScalarVals);
            // Only the first byte from BitConverter.GetBytes is kept, which is the low byte on a
            // little-endian host.
            this.aveSamples = BitConverter.GetBytes(usAveSampsVal[0])[0];
            this.aveWindow = usAveWindowVal[0];
            this.counterMode = Helper.EncodeOctalString((BitConverter.GetBytes(usCounterVal[0]))[0]);
            string octalStr = Helper.EncodeOctalString((BitConverter.GetBytes(usDecimalPlacesVal[0]))[0]);
            // Characters 1 to 3 of the octal string are taken as digits and only the last is kept:
            // "\012" gives digits 0, 1, 2 and decimalPlaces 2. Convert.ToInt32 throws if a
            // character is not a digit, and this line is outside any try.
            int[] octalValues = { Convert.ToInt32(octalStr.Substring(1, 1)), Convert.ToInt32(octalStr.Substring(2, 1)), Convert.ToInt32(octalStr.Substring(3, 1)) };
            this.decimalPlaces = octalValues[2];
            try
            {
                // A zero counter mode forces STATUS whatever the sensor-type register holds;
                // otherwise values 0 to 6 are cast to SensorTypeDI and anything larger becomes
                // UNSUPPORTED.
                if (this.counterMode == "\\000") //as string, \000 is 0 in octal
                    this.sensorTypeDI = SensorTypeDI.STATUS;
                else
                {
                    if (usSensorTypeRegs[0] > 6)
                        this.sensorTypeDI = SensorTypeDI.UNSUPPORTED;
                    else
                        this.sensorTypeDI = (SensorTypeDI)usSensorTypeRegs[0];
                }
            }
            catch (Exception ex)
            {
                this.sensorTypeDI = SensorTypeDI.UNSUPPORTED;
            }
            try
            {
                // Values 0 to 10 are cast directly to ScaleOffsetType; anything above falls back
                // to FACTORY.
                if (usSensorTypeRegs[1] > 10)
                    this.scaleOffsetType = ScaleOffsetType.FACTORY;
                else
                    this.scaleOffsetType = (ScaleOffsetType)usSensorTypeRegs[1];
            }
            catch
            {
                this.scaleOffsetType = ScaleOffsetType.FACTORY;
            }
            try
            {
                ushort[] usSOvals = null;

                // Extra registers start two above the sensor-type pair. CUSTOM_SPAN reads 8 as
                // four signed 32-bit points, flow-count and RPM read 2 as one float, and flow-rate
                // reads 3 as a float plus a units register; other types read nothing and keep
                // their fields.
                switch (this.scaleOffsetType)
                {
                    case (ScaleOffsetType.CUSTOM_SPAN):
                        // A failed read returns false from inside the try, so hasBeenRead stays
                        // unchanged even though the fields above were already assigned.
                        if (!TcpRtuWrap.ReadRegisterBlock(ref usSOvals, sensorTypeRegNum2, 8))
                            return false;
                        this.zeroPt1_In = MyConvert.TwoU16s_to_S32(new ushort[] { usSOvals[0], usSOvals[1] });
                        this.zeroPt1_Out = MyConvert.TwoU16s_to_S32(new ushort[] { usSOvals[2], usSOvals[3] });
                        this.spanPt2_In = MyConvert.TwoU16s_to_S32(new ushort[] { usSOvals[4], usSOvals[5] });
                        this.spanPt2_Out = MyConvert.TwoU16s_to_S32(new ushort[] { usSOvals[6], usSOvals[7] });
                        break;
                    case (ScaleOffsetType.CUSTOM_FLOWCOUNT):
                    case (ScaleOffsetType.CUSTOM_RPM):
                        if (!TcpRtuWrap.ReadRegisterBlock(ref usSOvals, sensorTypeRegNum2, 2))
                            return false;
                        this.flowCountRate_Kfactor_RPM = MyConvert.TwoU16s_to_Float(usSOvals);
                        break;
                    case (ScaleOffsetType.CUSTOM_FLOWRATE):
                        if (!TcpRtuWrap.ReadRegisterBlock(ref usSOvals, sensorTypeRegNum2, 3))
                            return false;
                        this.flowCountRate_Kfactor_RPM = MyConvert.TwoU16s_to_Float(new ushort[] { usSOvals[0], usSOvals[1] });
                        this.flowRate_outputUnits = usSOvals[2];
                        break;

                }
            }
            catch (Exception ex)
            {
                // Any exception in this block, such as from an array shorter than expected,
                // reverts the type to FACTORY while the read still counts as successful.
                this.scaleOffsetType = ScaleOffsetType.FACTORY;
            }
            this.hasBeenRead = true;
            return true;
        }

        /// <summary>
        /// Static form of the decimal-places decode for a DI number without an instance; dp is
        /// written only when the read succeeds, and diNum 2 reads register 8317.
        /// </summary>
        public static bool ReadDI_DP(int diNum, ref int dp)
        {
            int decimalPlacesRegNum = 8315 + diNum;
            ushort[] usDecimalPlacesVal = null;

            if (!TcpRtuWrap.ReadRegisterBlock(ref usDecimalPlacesVal, decimalPlacesRegNum, 1))
                return false;
            string octalStr = Helper.EncodeOctalString((BitConverter.GetBytes(usDecimalPlacesVal[0]))[0]);
            int[] octalValues = { Convert.ToInt32(octalStr.Substring(1, 1)), Convert.ToInt32(octalStr.Substring(2, 1)), Convert.ToInt32(octalStr.Substring(3, 1)) };
            dp = octalValues[2];

            return true;
        }
    }
}
