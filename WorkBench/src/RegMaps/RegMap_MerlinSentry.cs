/*
 * Gives register addresses for the Merlin/Sentry input, display board, extras board and Sentry
 * hardware modules. All are public static fields, read by name from elsewhere. The final group
 * differs: those values are bit positions inside a register, not addresses.
 */
namespace WorkBench.RegMaps
{
	class RegMap_MerlinSentry
	{
		/// <summary>
		/// Every member is static, so an instance carries nothing.
		/// </summary>
		public RegMap_MerlinSentry()
		{
		}

		// Merlin Sentry:
        public static int inputFirmware = 15;
		public static int su1 = 72;
        public static int su3 = 76;
		public static int saveFlashInput = 74;
		public static int filterTime = 75;

		public static int sensorErr = 13;
		public static int outputMaxMin = 10;
		public static int cjcGain = 144;
		public static int coldJunction = 146;     //cold junction temperature a P2P input's thermocouple is compensated with
		public static int linTable1st = 255;
		public static int scalingAux1st = 27;
        public static int rawValue = 9;
        public static int processedValue = 8;

		// Merlin Sentry Display Board:
		public static int productID = 1024;
		public static int displayFirmware = 1025;
		public static int serial = 1026;
		public static int saveFlashDispGen = 1029;
		public static int displayMode = 1031;
		public static int displayStatus = 1032;
		public static int rawChar = 1034;
		public static int displayValue = 1036;
		public static int scale = 1038;
		public static int offset = 1040;
		public static int offsetTrim = 1041;
		public static int dp = 1042;
		public static int brightness = 1043;
		public static int setpoints = 1044;

		public static int output_mA = 1064;
		public static int outputValue = 1068;
		public static int DACSetup = 1070;
		public static int generalSetup = 1071;

		// Merlin Extras Board:
		public static int spIndAux_Merlin = 1072;

		// Sentry Display Board:
        public static int output_mv_Sentry = 1076;
		public static int spIndAux_Sentry = 1200;
	
		// Sentry Display Board hw modules:
		public static int hwModules = 1028;

		// Bitwise boolean properties:
		public static int bInd_enableTare = 0;
		public static int bInd_saveTare = 1;
		public static int bInd_DACMode0 = 0;
		public static int bInd_DACMode1 = 1;
		public static int bInd_FailHigh = 7;

	}
}
