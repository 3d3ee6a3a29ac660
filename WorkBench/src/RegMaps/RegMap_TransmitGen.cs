namespace WorkBench.RegMaps
{
    public static class RegMap_TransmitGen
    {
        /// <summary>
        /// Register address for aoZeroScale, given in decimal.
        /// </summary>
        public static int aoZeroScale = 8;  

        public static int statusFlags = 12;
        public static int bInd_NoLoopPower = 0;      //set = the output loop has no supply
        public static int aoOutput_uA = 36;          //output now, thousandths of a mA
        public static int aoOutput_mV = 37;          //output now in the voltage modes, thousandths of a V
    }
}
