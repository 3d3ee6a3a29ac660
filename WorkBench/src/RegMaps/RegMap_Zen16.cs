namespace WorkBench.RegMaps
{
	/// <summary>
	/// Register addresses and bit positions of the Zen family that the code names, laid out in the
	/// Zen's register classes: up to 1023 32-bit pairs, 3073-4095 the queried channel window,
	/// 4097-8191 16-bit, 8193-16383 8-bit, 16384-20478 text (one string at every other address,
	/// read as 15 registers).
	/// </summary>
	public static class RegMap_Zen16
	{
		// Identity and state
		public static int firmware = 4097;               //decimal digits, 2006 = 2.0.6
		public static int shutdownIntv = 4099;           //signed, -1 = none
		public static int errorStatus = 4103;
		public static int errorThreshold = 4104;
		public static int calibrationLockTimer = 4110;   //seconds another PC keeps the configuration locked
		public static int serialPortNumInUse = 8195;     //port (1-3) this connection comes in on
		public static int powerControlFlags = 8196;
		public static int aoSetup = 8194;                //octal byte, see Device.AOsetup
		public static int bInd_PSUDetected = 0;

		public static int lockReg = 16600;               //text "<number>-<password>", number 0 = unlocked
		public static int baseMacro = 16602;             //text, name of the base macro
		public static int customMacro = 16604;           //text, name of the custom macro
		public static int lastCalibratedPCID = 16606;    //text, ID of the PC that last took the configuration
		public static int memoryReset = 16608;           //text "RESET" resets older firmware

		// Ports: one register per port (port 1 first) in each block
		public static int portSettings = 8200;           //settings byte, see Port
		public static int portStationIDs = 8205;
		public static int portModes = 8208;              //Port.Mode code
		public static int port1Flags = 8211;
		public static int bInd_Port1IsTCP = 0;
		public static int bInd_ResetXPort = 1;
		public static int xport_IPv4_Address = 700;      //two registers each
		public static int xport_IPv4_Mask = 702;
		public static int xport_IPv4_Gateway = 704;

		// Modules, relays and digital inputs
		public static int rioConnected = 8212;           //bit 0 standard, bit 4 advanced setpoints
		public static int digitalInputsGlobalState = 8213;
		public static int digitalInputsGlobalStateBit = 0; //set = inputs active high
		public static int relayModule_LogicalORs = 4120; //8 masks of the setpoints each OR combines
		public static int relaySource_SP_ORs_Start = 4128; //8 data-source codes, one per OR mask
		public static int modules_SaveFlash = 3146;      //channel window save-flash register, write 1

		// Plug-in macros
		public static int macroAux_16bit = 4108;         //application, then custom app bits or remote IO link type
		public static int macroDisable = 8214;           //0xAA stops the base macro
		public static int modelRegister = 8215;          //bit 4 set = custom macro off

		// Values preset by Config_ReadWrites (signed 32-bit, two registers a channel)
		public static int inputValues = 644;
		public static int diCounts = 368;
		public static int totValues = 288;

		// Live values read by polling (Config_ReadWrites)
		public static int inputRawValues = 16;           //signed 32-bit A/D value of each input before scaling (log source 17)
		public static int diValues = 524;                //signed 32-bit processed value of each DI (log source 525)
		public static int aoOutputs = 4200;              //output of each AO in µA, A first
		public static int setpointStates = 4113;         //bit n-1 set = setpoint n active
		public static int inputStates = 8440;            //one per input channel, see IMDataClass.SetInputsState
		public static int diStatus = 8216;               //bits 0-3 DI 1-4 on, bits 4-7 relays 5-8 on

		// Logging
		public static int loggingCapacity = 492;         //samples, unsigned 32-bit, 0 = no data logging
		public static int loggingInterval = 482;         //tenths of a second, unsigned 32-bit
		public static int loggingSetup = 8199;           //bits 6-7: 0 = logging off

		// Clock and daylight saving
		public static int clock = 8237;                  //s, min, h, day of week, date, month, year - 2000
		public static int daylightSavingsStartMonth = 8230; //0 = daylight saving off; then start day of week, start recurrence, end month, end day of week, end recurrence, offset in minutes
		public static int daylightSavingsTimes = 4111;   //minute of the day of the switch in, then of the switch out
	}
}
