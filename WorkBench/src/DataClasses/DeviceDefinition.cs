namespace WorkBench.DataClasses
{
    public enum DataLogType
    {
        /// <summary>
        /// Default value of any unset DataLogType field.
        /// </summary>
        NULL,                    // unset or not yet determined
        INPUT,                   // analog (sent to MRU3 as "aux c #")
        DI,                     // digital input(sent to MRU3 as "aux p #")
        TOT,                     // totalized value (sent to MRU3 as "tot #")
        AUX                      // aux command
    };

    /// <summary>
    /// NULL is first, so a field left uninitialised reads as NULL; STRING sits after S24, keeping
    /// the earlier codes unchanged.
    /// </summary>
    public enum RegType
    {
        NULL, U8, S8, U16, S16, U32, S32, ASCII, F32, U24, S24,
        STRING
    }

    public enum IP_Mode
    {
        DYNAMIC,		        // Dynamic cdm6_ip_dhcp#
        STATIC,	                // Static cmd6_ip "ip_address,subnet mask,gateway"
        /// <summary>
        /// Set to 0xFF rather than a low value so it can't collide with the DYNAMIC and STATIC
        /// codes 0 and 1.
        /// </summary>
        NULL = 0xFF             // hasn't been set yet
    }


}
