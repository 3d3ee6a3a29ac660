namespace WorkBench
{
    /// <summary>
    /// NULL is 0: default(Tab) means no tab.
    /// </summary>
    public enum Tab
    {
        NULL, CONNECT, DISCONNECT, SIMULATOR, OVERVIEW, PORTS, MODEM, WIFI, XPORT_PRO,
        INPUTS, FIELD_INPUTS, CONTROL_OUTPUTS, DI, TOT, RETRANS, SETPOINTS, RELAYS, AUX,
        LOGGING, DATAVIEWER, PLUGINS, REMOTEIO, FIELD_DEVICE, ADVANCED, ABOUT
    }

    /// <summary>
    /// INIT is 0, the state the application starts in.
    /// </summary>
    public enum APPSTATE { INIT, SEARCHING, CONNECTED, PAUSED, DISCONNECTING, DISCONNECTED }

    public enum Country { UNKNOWN, AUS, NZ, UK, USA, SA }

    public enum ConTask { NULL, TEST_CON, CONFIG_READ_WORKBENCH, CONFIG_READ_TOOLBOX, WORKBENCH_FULL_READ, CONFIG_WRITE, WRITE_MODEL_CODE, DV_INIT }

    public enum ConnectedDisplayRangeType { NULL, FIXED, LATEST }

    /// <summary>
    /// Stored as a number in tbZenOnlineSett.viewPrevInd (default 1, hours).
    /// </summary>
    public enum PeriodType { MINUTE, HOUR, DAY, WEEK, MONTH, YEAR }
}

namespace WorkBench.Helpers
{
    public enum CHANNEL_TYPE { NULL, INPUT, OUTPUT, DIGITAL_INPUT, TOTALIZER, SETPOINT, AUX }
}
