namespace WorkBench.DataClasses
{
    public enum SensorType { NULL, TC, RTD, mA, V, PULSE, POT, NTC, Current, Atten, TEMP_CATEGORY }

    /// <summary>
    /// The numbers are the device's SU2 range codes (IMDataClass casts SU2 to this enum); ranges
    /// chosen by SU1 bits alone only need a name.
    /// </summary>
    public enum SensorRange
    {
        NULL, UNSUPPORTED,
        J, K, R, S, T, B, N, E,
        PT100_1dp, PT1000_1dp, PT100_2dp, PT1000_2dp,
        PT100_1dp_DIN, PT100_1dp_JIS, PT100_1dp_CN10, PT1000_1dp_DIN, PT1000_1dp_JIS,
        mA_0to20, mA_4to20, mA_0to20_flowRate, mA_4to20_flowRate,
        V_0to1, V_0to10, V_0to10_flowRate, V_0to18, V_neg10to10_DC, V_neg10to30_DC, V_300_DC, V_300_AC,
        mV_0to200, V_0to100mV, V_0to100V,
        CountFast, CountDebounced, FreqGen, FlowCount, FlowRate, RPM,
        POT_0to1, POT_0to18, POT_MODE_1, POT_MODE_2, POT_MODE_3,
        Current_010_100, Current_010_150, Current_010_200, Current_420_100, Current_420_150, Current_420_200,
        Atten_1dp, Atten_2dp,
        NTC_1, NTC_2, NTC_SHS_A5
    }

    public enum WiringTypes { NULL, _2wire, _3wire, _4wire, NPN, PNP, NPN_EXC, _4mA, _0to10V, _neg10to10V }

    public enum IMtype { NULL, IN_ISO, IN_NONISO, OUT_ISO, NIMBUS_CURRENT, NIMBUS_VOLTAGE, NIMBUS_NTC }

    /// <summary>
    /// Register codes of the scaling type, counted from 0 without gaps (IMDataClass and
    /// DIDataClass compare the raw code with the number of names).
    /// </summary>
    public enum ScaleOffsetType
    {
        NULL, NONE, DEFAULT, FACTORY, FACTORYINIT, TWOPOINT_CUSTOM, TWOPOINT_INIT, CUSTOM_INIT,
        CUSTOM_SPAN, CUSTOM_FLOWCOUNT, CUSTOM_RPM, CUSTOM_FLOWRATE, CUSTOM_COUNTERGEN, CURRENT_SENSOR
    }

    /// <summary>
    /// Register codes 0 to 6 of a digital input's sensor type.
    /// </summary>
    public enum SensorTypeDI { STATUS, GENCOUNTER, GENFREQ, FLOW_COUNT, FLOW_RATE, RPM, UNSUPPORTED }

    /// <summary>
    /// 0, 1, 2: the setpoint decoders cast 1 (alarm) and 2 (control).
    /// </summary>
    public enum SPmode { OFF, ALARM, CONTROL }

    public enum SPTypes { UNKNOWN, USB_ONLY, RS485 }

    /// <summary>
    /// Register codes 0 to 5 (bits 1-3 of the setpoint mode).
    /// </summary>
    public enum SPalarmFunction { ABOVE, BELOW, ABOVE_HYST, BELOW_HYST, BETWEEN, OUTSIDE }

    /// <summary>
    /// Register codes 0 to 6 (bits 1-3 of the setpoint mode).
    /// </summary>
    public enum SPcontrolFunction { ON_OFF_ABOVE, ON_OFF_BELOW, PUMP_ALT_FILL, PUMP_ALT_DRAIN, PUMP_ALT_BACKUP_FILL, PUMP_ALT_BACKUP_DRAIN, HEAT_COOL }

    public enum AOMode { NONE, mA_4to20, mA_0to20, V_0to10, V_neg10to10, mA_4to20_and_V_0to10 }

    public enum InputState { NORMAL, FLASH_ERROR, SENSOR_ERROR, OVER_RANGE, UNDER_RANGE }

    public enum PowSuppType { UNKNOWN, UV, LV, HV }

    public enum DisplayType { NONE, _4x_7seg }

    public enum RIOtype { NONE, STD_SETPOINTS, ADV_SETPOINTS }

    /// <summary>
    /// Register codes of the remote IO link (second macro aux register).
    /// </summary>
    public enum RemIO_LinkType { NULL, RS485, CLOUD_LAN, WIRELESS_LAN }

    public enum P2PO_Delay { _45s, _2m, _10m, _30m, _4h }

    public enum SensorFail { LOW, HIGH }

    public enum BaseMacro { NONE, MODEM, WIFI, XPORT_PRO }

    /// <summary>
    /// NONE is 0: default(CustomMacro) means no custom macro.
    /// </summary>
    public enum CustomMacro { NONE, XIVELY, CUSTOM_CLOUD, DEVICEWISE, THING_WORX, IOT_STREAM, AWS, WATSON, AZURE, CAYENNE, REMOTEIO_CONTROL }

    /// <summary>
    /// Register codes of the plug-in application (first macro aux register).
    /// </summary>
    public enum ModemWiFiApp { NONE, REMOTE_ACCESS, SMS_ALERTS, SMS_EMAIL_ALERTS_DATALOG, SERVER_UPDATES, CUSTOM }

    /// <summary>
    /// The MQTT 3.1.1 CONNACK return codes 0 to 5.
    /// </summary>
    public enum MqttError { NONE, PROTOCOL_VERSION, IDENTIFIER_REJECTED, SERVER_UNAVAILABLE, BAD_USER_OR_PASS, NOT_AUTHORIZED }

    public enum Wifi_Mode { NULL, STATION, ACCESS_POINT }

    public enum IPAssignmentType { NONE, DYNAMIC, STATIC }

    public enum DNSState { HIDDEN, TRYING, GOOD, BAD }

    public enum AppSignal { HIDDEN, _0to2, _3to4, _5to6, _7to8, _9to16 }

    public enum TLS_Type { NONE }

    public enum TLS_Type_Modem { NONE }

    /// <summary>
    /// Low seven bits of the high byte of a Zigbee unit's register 400.
    /// </summary>
    public enum WirelessPowerRegion { USA, EU }

    public enum DevicePropertyPreset { NONE, ZERO_BASED_ENUM, FLAG }
}
