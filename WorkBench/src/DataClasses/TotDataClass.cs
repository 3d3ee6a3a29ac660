using System;
using System.Text;
using Define.Utilities;

namespace WorkBench.DataClasses
{
	public class TotDataClass : BaseChannelDataClass
	{
		public short cutoff;
		public ushort inputSource;
		public int decimalPlaces;
		public bool rolloverEnabled;
		public int inputOf = -1;
		public int afterTimeIndex = -1;
		public int equalsOutputOf = -1;
		public int flowRateScaleIndex = -1;

        public TotDataClass()
        {

        }

		public TotDataClass(int chNum, Device parentDevice) : base(chNum.ToString(), Tab.TOT, false, parentDevice)
		{
			this.PopulateAllProperties_BaseChannel();
		}

		public TotDataClass(TotDataClass cloneSource, Device parentDevice) : this(cloneSource.channelAsInt, parentDevice)
		{
			// Clone all configuration data
			this.CopyConfigData(cloneSource.allProperties);
			// The constructor chained above has already built fresh properties for this device, so
			// the settings are copied over them afterwards.
			this.hasBeenRead = cloneSource.hasBeenRead;

			this.cutoff					= cloneSource.cutoff;
			this.inputSource 			= cloneSource.inputSource;
			this.decimalPlaces				= cloneSource.decimalPlaces;
			this.rolloverEnabled		= cloneSource.rolloverEnabled;
			this.inputOf				= cloneSource.inputOf;
			this.afterTimeIndex			= cloneSource.afterTimeIndex;
			this.equalsOutputOf			= cloneSource.equalsOutputOf;
			this.flowRateScaleIndex		= cloneSource.flowRateScaleIndex;
		}

		public override void PopulateAllProperties_BaseChannel()
		{
			base.PopulateAllProperties_Base();
		}

		public override void AssignSimulationValues_BaseChannel()
		{
			this.hasBeenRead = true;

			this.name.value = "Tot_" + this.channel;
			this.engUnits.value = "";

			this.cutoff					= 0;
			this.inputSource 				= 0;
			this.decimalPlaces				= 0;
			this.rolloverEnabled			= false;
			// inputOf and flowRateScaleIndex are set to 0xFFFF while the other indexes are set to
			// 0.
			this.inputOf					= 0xFFFF;
			this.afterTimeIndex			= 0;
			this.equalsOutputOf			= 0;
			this.flowRateScaleIndex		= 0xFFFF;
		}
		
		/// <summary>
		/// Returns false on the first failed read, leaving fields from earlier steps unchanged and
		/// hasBeenRead not set by this call.
		/// </summary>
		public bool ReadTotConfig_Zen16()
		{
			// From BaseClass
			//------------------------------
			if(!this.name.ReadValue()) { return false; }
			if(!this.engUnits.ReadValue()) { return false; }
			//------------------------------

			// Calculate register addresses for all registers that need to be read
			int totInputSourceOffset = 4326 + this.channelAsInt;
			int totInputOfOffset = 4255 + this.channelAsInt;
			int totCntrlOffset = 8471 + this.channelAsInt;
			int totCutOffOffset = 4606 + this.channelAsInt;
			int totDecPlaceOffset = 8335 + this.channelAsInt;
			int totTimeRolloverOffset = 4616 + this.channelAsInt;
			int totFlowConvOffset = 7208 + this.channelAsInt;

			// Reg_Tots_InputSource
			ushort[] totInputSource = null;
			// Reg_Tots_InputOf_0 thru Reg_Tots_InputOf_7
			ushort[] totInputOf = null;
			// Reg_Tots_Cntrl_0 thru Reg_Tots_Cntrl_7
			ushort[] totCntrl = null;
			// Reg_Tots_CutOff_0 thru Reg_Tots_CutOff_7
			ushort[] totCutOff = null;
			// Reg_Tots_DecPl_0 thru Reg_Tots_DecPl_7
			ushort[] totDecPl = null;
			// Reg_Tots_TimeRoll_Enable_0 thru Reg_Tots_TimeRoll_Enable_7
			ushort[] totTimeRolloverEnable = null;
			// Reg_Tots_FlowConv_0 thru Reg_Tots_FlowConv_7
			ushort[] totFlowConv = null;


			// Read totalizer input source
			if (!Define.ModbusMaster.TcpRtuWrap.ReadRegisterBlock(ref totInputSource, totInputSourceOffset, 1)) { return false; }
			// Read totalizer input of
			if (!Define.ModbusMaster.TcpRtuWrap.ReadRegisterBlock(ref totInputOf, totInputOfOffset, 1)) { return false; }
			// Read totalizer cntl value
			// Assumes reading only one punch of data
			if (!Define.ModbusMaster.TcpRtuWrap.ReadRegisterBlock(ref totCntrl, totCntrlOffset, 1)) { return false; }
			// Read totalizer cut off value
			if (!Define.ModbusMaster.TcpRtuWrap.ReadRegisterBlock(ref totCutOff, totCutOffOffset, 1)) { return false; }
			// Read totalizer decimal place value
			if (!Define.ModbusMaster.TcpRtuWrap.ReadRegisterBlock(ref totDecPl, totDecPlaceOffset, 1)) { return false; }
			// Read totalizer time rollover enable value
			if (!Define.ModbusMaster.TcpRtuWrap.ReadRegisterBlock(ref totTimeRolloverEnable, totTimeRolloverOffset, 1)) { return false; }
			// Read totalizer flow rate conversion value
			if (!Define.ModbusMaster.TcpRtuWrap.ReadRegisterBlock(ref totFlowConv, totFlowConvOffset, 1)) { return false; }


			// Update variables

			this.inputSource = totInputSource[0];
			// inputOf and flowRateScaleIndex take the raw 16-bit register value, so they can hold
			// up to 65535, which matches the 0xFFFF simulation value.
			this.inputOf = totInputOf[0];
			this.flowRateScaleIndex = totFlowConv[0];

			// afterTimeIndex
			switch (totCntrl[0] & 0x000F) // look at lower nibble
			{
				// Lower-nibble values not listed here leave afterTimeIndex at whatever it held
				// before, which is -1 on a new instance.
				case 0x0: // N = none (0000b)
					this.afterTimeIndex = 0;
					break;

				case 0x2: // X1 = set to N (0010b)
					this.afterTimeIndex = 1;
					break;

				case 0x4: // X0 = set to N (0100b)
					this.afterTimeIndex = 2;
					break;

				case 0x6: // XD = set to N (0110b)
					this.afterTimeIndex = 3;
					break;

				case 0x7: // XC = set to N (0111b)
					this.afterTimeIndex = 4;
					break;
			}

			// rolloverEnabled
			this.rolloverEnabled = ((totCntrl[0] & 0x0010) == 0x0010) ? false : true;

			// Parse decimal point position
			string octDP = Helper.EncodeOctalString(BitConverter.GetBytes(totDecPl[0])[0]);
			// EncodeOctalString is given only the low byte of the register, and only characters 1
			// to 3 of its result are used, so the result must be at least four characters long.
			int[] dataDP = new int[3] { Convert.ToInt32(octDP[1].ToString()), Convert.ToInt32(octDP[2].ToString()), Convert.ToInt32(octDP[3].ToString()) };
			// Only the last octal digit is kept as the decimal place count; the other two digits
			// are parsed but not used here.
			this.decimalPlaces = dataDP[2];  // ignore the leading zero

			// The cutoff register is an unsigned 16-bit word that holds a signed value, so 0xFFFF
			// becomes -1.
			this.cutoff = MyConvert.U16_to_S16(totCutOff[0]);

			this.hasBeenRead = true;

			return true;
		}
		
		/// <summary>
		/// Reads without a channel instance and decodes the same way as ReadTotConfig_Zen16; dp is
		/// left unchanged if the read fails.
		/// </summary>
		public static bool ReadTotDP(int totNum, ref int dp)
		{
			int totDecPlaceOffset = 8335 + totNum;

			// Totalizer decimal point settings
			ushort[] totDecPl = null;

			// Read totalizer decimal place value
			if (!Define.ModbusMaster.TcpRtuWrap.ReadRegisterBlock(ref totDecPl, totDecPlaceOffset, 1)) { return false; }

			string dpOctal = Helper.EncodeOctalString(BitConverter.GetBytes(totDecPl[0])[0]);
			int[] data = new int[3] { Convert.ToInt32(dpOctal[1].ToString()), Convert.ToInt32(dpOctal[2].ToString()), Convert.ToInt32(dpOctal[3].ToString()) };
			dp = data[2];

			return true;
		}
	}
}
