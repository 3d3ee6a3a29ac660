namespace WorkBench.RegMaps
{
    public static class RegMap_TransmitGen
    {
        /// <summary>
        /// Register address for aoZeroScale, given in decimal.
        /// </summary>
        public static int aoZeroScale = 8;  
    }
}
