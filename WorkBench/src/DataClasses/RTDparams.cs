namespace WorkBench.DataClasses
{
    /// <summary>
    /// Transmitter menu codes.
    /// </summary>
    public static class RTDparams
    {
        /// <summary>
        /// Scaling function code, bits 0-1 of transmitter register 27.
        /// </summary>
        public enum NIVELP_MENU_SCALE_FUNCTION { Linear }
    }
}
