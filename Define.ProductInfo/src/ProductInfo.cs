/*
 * Catalogues which device types each software edition and OEM brand supports, with display names
 * and short product codes, and encodes and decodes the product string stamped into a device. The
 * constructor fills supportedDevices through one brand method chosen by oem, and each of those
 * branches on softwareType; every lookup, the stamp parser and the support flags then read that
 * list. Static helpers sort device and port types into families without touching the list. A stamp
 * has the form version:code:power:port; GetFullStampableProductCode_Zens writes it and
 * ParseProductInfo reads it back, resolving the code only against the parsing instance's own list.
 */
using System;
using System.Collections.Generic;

namespace Define.ProductInfo
{
    /// <summary>
    /// Each pair of edition and brand gets its own device list in the ProductInfo constructor.
    /// ZENBENCH is the Zen-only build of WorkBench, which lists the WorkBench devices.
    /// </summary>
    public enum SoftwareType { TOOLBOX, WORKBENCH, ZENBENCH };

    public enum OEM_Comp { NONE = 0, DEFINE, GALNETIX, IXTAVIA, Dranovia, valnelin, JALNENIA, OEM_2, M2M }

    /// <summary>
    /// Members after ZEN_16 count up by one, so inserting a member shifts the numeric values of
    /// later ones; stamps store the product code and enum names, not these numbers.
    /// </summary>
    public enum DeviceType { 
        NULL = 0,
        ZEN_16 = 1,
        ZEN_LOG,
        ZEN_RIO,
        ZEN_RTU_R,
        ZEN_RTU_U,
        ZEN_RTU_MINI,
        ZEN_IOT,
        NIMBUS,
        IOT_BRIDGE,
        MERLIN,
        SENTRY,
        JAVELIN,
        XU2,
        XU4,
        HEADMOUNT,
        HEADMOUNT_ISO,
        P2P_OUTPUT,
        P2P_INPUT,
        P2P_REPEATER,
        WG_BASE,
        WG_REMOTE,
        WG_REMOTE_ANALOG,
        // WorkBench types with no counterpart above
        Helium_01,
        Helium_02,
        Helium_04,
        Helium_1_3,
        FLOW,
        SOURCE_FLOW_COMBO,
        // ToolBox types the channel screens and register editor name, with no counterpart above
        GF, GF40, IM411, IM420, IM430, IM440, IM450, IM460, MerlinMAX, MerlinIQ, ORP, TrafficControl, GP2, WCS,
        T3Ci, T3AiP, T3CiF_Flow, T3CiF_Temp, HART_SONIC_FLOW_METER, LV_EF_PD,
        NIMBUS_IOT_SWITCH, NIMBUS_IOT_SWITCH_LATCHING_RELAY, NIMBUS_IOT_SWITCH_PLUS, NIMBUS_IOT_SWITCH_PLUS_LATCHING_RELAY,
        CloudBlock_T, CloudBlock_L, CloudBlock_Flex, CloudBlock_T2, CloudBlock_L2, ZEN_LITE,
        Display_G2, Loop, RemoteModem, FourWireRemote, Split, HighCurrentCouplers,
        // ToolBox types MainUC names, with no counterpart above
        MERLIN_SENTRY,
        ZEN_MOD_D,
        LINEARIZER,
        SensorMate,
        BatteryEdge
    };

    public enum ModuleType { NULL = 0, IN_ISO, IN_NONISO, OUT_ISO, RELAY };

    /// <summary>
    /// NULL is an ordinary member with value 3; the zero default is HV, not NULL.
    /// </summary>
    public enum PowerSupplyType { HV = 0, MV, LV, NULL, UNIVERSAL, AC_120_230 }
    /// <summary>
    /// NONE is the no-port marker checked by the title and restored by Unset; the zero default is
    /// PROG.
    /// </summary>
    public enum PortType { 
        PROG = 0,
        RS232,
        RS485,
        RS232_485_COMBO,
        RS232_485_TELIT,
        RS422,
		XPORT_ASCII,
        XPORT_MBTCP,
        XPORT_EIP,
        XPORT_PRO,
        WIFI_GECKO,
        MBPNIO,
        NONE,
        BRIDGED
    }


    /* DO NOT CHANGE
     * Used when fetching Product Info from the product */
    public class StampProductInfo
    {
        /// <summary>
        /// These defaults are the not-set markers, and Unset and a failed parse put them back.
        /// </summary>
        public DeviceType deviceType = DeviceType.NULL;
        public PowerSupplyType powerSupply = PowerSupplyType.NULL;
        public PortType port1Type = PortType.NONE;

        public StampProductInfo(){ }
        public StampProductInfo(DeviceType deviceType, PowerSupplyType powerSupply, PortType port1Type)
        {
            this.deviceType = deviceType;
            this.powerSupply = powerSupply;
            this.port1Type = port1Type;
        }
        /// <summary>
        /// Copies the three fields, so later changes to either object leave the other alone.
        /// </summary>
        public StampProductInfo(StampProductInfo stampProductInfo)
        {
            this.deviceType = stampProductInfo.deviceType;
            this.powerSupply = stampProductInfo.powerSupply;
            this.port1Type = stampProductInfo.port1Type;
        }

        /* Resets the device to the defaults - makes sure nothing is set */
        public void Unset()
        {
            deviceType = DeviceType.NULL;
            powerSupply = PowerSupplyType.NULL;
            port1Type = PortType.NONE;
        }
    }

    /// <summary>
    /// A catalogue entry that never changes: its fields are set once in the constructor and exposed
    /// only through getters.
    /// </summary>
    public class SupportedDevice
    {
        DeviceType _type;
        string _name;
        string _productCode;
        bool _canSimulate;

        public DeviceType type { get { return _type; } }
        public string name { get { return _name; } }
        public string productCode { get { return _productCode; } }
        public bool canSimulate { get { return _canSimulate; } }

        public SupportedDevice(DeviceType type, string name, string productCode, bool canSimulate)
        {
            this._type = type;
            this._name = name;
            this._productCode = productCode;
            _canSimulate = canSimulate;
        }
    }

    public class ProductInfo
    {
        /// <summary>
        /// Brand methods overwrite these values; for an edition a brand method does not handle,
        /// softwareName keeps this initial value.
        /// </summary>
        public string softwareName = "Vantrel WorkBench";
        public string companyURL = "www.vantrel.example";
        public string groupName_TwinLink = "Twin-Link";
        public string groupName_Transmitters = "Transmitters";

        SoftwareType softwareType;
        OEM_Comp oem;

        /// <summary>
        /// Filled once by the constructor in add order; lookups return the first entry of a type,
        /// while the parser takes the last entry matching a code.
        /// </summary>
        public List<SupportedDevice> supportedDevices = new List<SupportedDevice>();

        /// <summary>
        /// Written as the first field of every stamp, and the only version ParseProductInfo
        /// accepts.
        /// </summary>
        public int productInfoVersion { get { return 1; } }


        public ProductInfo(SoftwareType softwareType, OEM_Comp oem = OEM_Comp.DEFINE)
        {
            this.softwareType = softwareType;
            this.oem = oem;

            // NONE and every OEM value without its own case get the DEFINE lists.
            switch (oem)
            {
                case OEM_Comp.DEFINE:
                    Define();
                    break;
                case OEM_Comp.GALNETIX:
                    Galnetix();
                    break;
                case OEM_Comp.IXTAVIA:
                    Ixtavia();
                    break;
                default:
                    Define();
                    break;
            }
        }

        /// <summary>
        /// Uses the display name as the product code too, so P2P_INPUT gets "P2P-I" for both.
        /// </summary>
        void AddSupportedProduct(DeviceType type, string name, bool canSimulate = true)
        { this.AddSupportedProduct(type, name, name, canSimulate); }

        void AddSupportedProduct(DeviceType type, string name, string productCode, bool canSimulate = true)
        {
            supportedDevices.Add(new SupportedDevice(type, name, productCode, canSimulate));
        }

        /// <summary>
        /// True for the four IsZenMaxi types, the two IsZenMini types, NIMBUS and IOT_BRIDGE;
        /// ZEN_RIO is in none of these sets.
        /// </summary>
        public static bool IsZen(DeviceType deviceType)
        {
            return (IsZenMaxi(deviceType) || IsZenMini(deviceType) || (deviceType == DeviceType.NIMBUS) || (deviceType == DeviceType.IOT_BRIDGE));
        }

        public static bool IsZenMaxi(DeviceType deviceType)
        {
            return (deviceType == DeviceType.ZEN_16 ||
                    deviceType == DeviceType.ZEN_LOG ||
                    deviceType == DeviceType.ZEN_RTU_U ||
                    deviceType == DeviceType.ZEN_RTU_R);
        }

        public static bool IsZenMini(DeviceType deviceType)
        {
            return (deviceType == DeviceType.ZEN_IOT || deviceType == DeviceType.ZEN_RTU_MINI);
        }

        public static bool IsZenFamilyRTU(DeviceType deviceType)
        {
            return (deviceType == DeviceType.ZEN_RTU_U ||
                    deviceType == DeviceType.ZEN_RTU_R ||
                    deviceType == DeviceType.ZEN_RTU_MINI);
        }
        public static bool ZenHasDataLogging(DeviceType deviceType)
        {
            return (deviceType == DeviceType.ZEN_16 ||
                    deviceType == DeviceType.ZEN_LOG ||
                    deviceType == DeviceType.ZEN_IOT ||
                    deviceType == DeviceType.NIMBUS ||
                    deviceType == DeviceType.IOT_BRIDGE);
        }

        public static bool IsXPort(PortType portType)
        {
            return (portType == PortType.XPORT_ASCII ||
					portType == PortType.XPORT_MBTCP ||
                    portType == PortType.XPORT_EIP ||
                    portType == PortType.XPORT_PRO);
        }
        /// <summary>
        /// Adds WIFI_GECKO to the four XPort kinds; the RS ports, PROG, MBPNIO and BRIDGED are not
        /// counted as TCP.
        /// </summary>
        public static bool IsTCP(PortType portType)
        {
            return (IsXPort(portType) || portType == PortType.WIFI_GECKO);
        }

        /// <summary>
        /// Covers the same four types as IsZenMaxi.
        /// </summary>
        public static bool ProductCodeInclPowerSupply(DeviceType deviceType)
        {
            return (deviceType == DeviceType.ZEN_16 || deviceType == DeviceType.ZEN_LOG || deviceType == DeviceType.ZEN_RTU_R || deviceType == DeviceType.ZEN_RTU_U);
        }


        /// <summary>
        /// Scans in add order and returns the first matching entry's name, or an empty string for a
        /// type this catalogue lacks.
        /// </summary>
        public string GetNameFromType(DeviceType deviceType)
        {
            foreach (SupportedDevice device in supportedDevices)
            {
                if (device.type.Equals(deviceType))
                {
                    return device.name;
                }
            }
            return "";
        }

        public string GetShortProductCode(DeviceType deviceType)
        {
            // Find returns the first match or null, so a missing type gives an empty string, which
            // DeviceSettings.title treats as the cue to try the next catalogue.
            SupportedDevice device = supportedDevices.Find(d => d.type.Equals(deviceType));
            if (device == null)
                return "";
            return device.productCode;
        }
        public string GetFullStampableProductCode_Zens(DeviceType deviceType, PowerSupplyType powerSupplyType, PortType port1Type)
        {
            // Example: ZEN_LOG, MV, XPORT_MBTCP gives "1:" + its short code + ":MV:XPORT_MBTCP";
            // enum names are written as they are so that ParseDeviceInfo_V1 can read them back.
            return productInfoVersion + ":" + GetShortProductCode(deviceType) + ":" + powerSupplyType.ToString() + ":" + port1Type.ToString();
        }
        /// <summary>
        /// Builds a readable code from the short code, the power supply or input count, a port
        /// suffix and a ZEN_16 hardware suffix.
        /// </summary>
        public string GetFullDisplayableProductCode_Zens(StampProductInfo productInfo, int inputModulesCount, bool isZen16_RTC_SD = false)
        {
            string powerSupplyStr;
            string portStr;

            string productCode = GetShortProductCode(productInfo.deviceType);

            // Mini devices show the input module count in place of the power supply: ZEN_IOT with
            // 4 inputs gives "-4", while ZEN_RTU_MINI gives "4" with no dash.
            if (IsZenMini(productInfo.deviceType))
            {
                powerSupplyStr = "";
                if(productInfo.deviceType != DeviceType.ZEN_RTU_MINI)
                {
                    powerSupplyStr = "-";   // Add extra '-' for zen Mini (but keep Zen mini RTU as it was)
                }
                powerSupplyStr += inputModulesCount.ToString();
            }
            else
            {
                // e.g. LV gives "-LV"; this covers every device that is not a mini, not just
                // ZEN_16.
                powerSupplyStr = "-" + productInfo.powerSupply.ToString();
            }
            portStr = GetDisplayablePortString(productInfo.deviceType, productInfo.port1Type);

            string extraCode_Zen16_RTC_SD = "";
            // Example: ZEN_16, HV, XPORT_MBTCP with isZen16_RTC_SD true gives short code +
            // "-HV-ETH-RTC-SD"; with false it ends in "-RTC".
            if (productInfo.deviceType == DeviceType.ZEN_16)
            {
                extraCode_Zen16_RTC_SD = "-RTC";    // only Zen 16 with this hardware
                if (isZen16_RTC_SD)
                    extraCode_Zen16_RTC_SD += "-SD";
            }

            return productCode + powerSupplyStr + portStr + extraCode_Zen16_RTC_SD;
        }

        string GetDisplayablePortString(DeviceType deviceType, PortType portType)
        {
            string portStr = "";
            // The serial RS232/RS485 kinds and MBPNIO add nothing, and neither do PROG,
            // XPORT_ASCII, NONE and BRIDGED, which have no case.
            switch (portType)
            {
                case PortType.RS232:
                case PortType.RS485:
                case PortType.RS232_485_COMBO:
                case PortType.RS232_485_TELIT:
                    break;

                case PortType.RS422:
                    portStr = "RS"; break;

                case PortType.XPORT_MBTCP:
                    // ZEN_16 shows Modbus TCP as ETH; every other device shows EMOD.
                    portStr = (deviceType == DeviceType.ZEN_16) ? "ETH" : "EMOD"; break;
                case PortType.XPORT_EIP:
                    portStr = "EIP"; break;
                case PortType.XPORT_PRO:
                    portStr = "EIOT"; break;

                case PortType.WIFI_GECKO:
                    portStr = "WIFI"; break;

                case PortType.MBPNIO:
                    break;
            }
            // An empty port text means no suffix at all, so the code gets no trailing dash.
            if (portStr == "")
                return "";
            return "-" + portStr;
        }


        public bool ParseProductInfo(string productInfo, ref StampProductInfo stampedProductInfo)
        {
            // The caller's object is first replaced by a fresh one, so on any false return it
            // holds the not-set defaults.
            stampedProductInfo = new StampProductInfo();
            // Splits only at the first colon: "1:CODE:MV:RS485" gives the version text "1" and
            // passes "CODE:MV:RS485" on.
            int separator = productInfo.IndexOf(':');
            if (separator == -1)
                return false;
            int version;
            if (!int.TryParse(productInfo.Substring(0, separator), out version))
                return false;
            string infoStr = productInfo.Substring(separator + 1, productInfo.Length - separator - 1);
            // Only version 1 is understood; any other number returns false.
            if (version == 1)
                return ParseDeviceInfo_V1(infoStr, ref stampedProductInfo);
            else
                return false;
        }

        public bool ParseDeviceInfo_V1(string productInfo, ref StampProductInfo stampedProductInfo)
        {
            try
            {
                // Fewer than three tokens throw on indexing and land in the catch; extra tokens
                // are ignored.
                string[] tokens = productInfo.Split(':');
                string productStr = tokens[0];
                string powerSupplyStr = tokens[1];
                string port1Str = tokens[2];

                // Matching is exact and case-sensitive against this catalogue's codes, with no
                // break, so the last matching entry wins; an unknown code leaves deviceType NULL
                // and still returns true if the other two fields parse.
                foreach (SupportedDevice device in supportedDevices)
                {
                    if (productStr == device.productCode)
                    {
                        stampedProductInfo.deviceType = device.type;
                    }
                }
                // Enum.Parse ignores case here and throws on an unknown name, which the catch
                // turns into Unset and false.
                stampedProductInfo.powerSupply = (PowerSupplyType)Enum.Parse(typeof(PowerSupplyType), powerSupplyStr, true);
                stampedProductInfo.port1Type = (PortType)Enum.Parse(typeof(PortType), port1Str, true);
            }
            catch (Exception)
            {
                stampedProductInfo.Unset();
                return false;
            }
            return true;
        }

        /// <summary>
        /// True if any entry has this type, using the same scan as GetNameFromType.
        /// </summary>
        public bool IsSupportedDevice(DeviceType deviceType)
        {
            foreach (SupportedDevice device in supportedDevices)
            {
                if (device.type.Equals(deviceType))
                {
                    return true;
                }
            }
            return false;
        }


        //! @brief		Returns true if all transmitters are supported.
        public bool allTransmittersSupported
        {
            get
            {
                // All five types must be in the list; e.g. a ToolBox list with XU2, XU4 and both
                // HEADMOUNT types but no JAVELIN gives false.
                DeviceType[] transmitters = new DeviceType[] { DeviceType.JAVELIN, DeviceType.XU2,
                                                        DeviceType.XU4, DeviceType.HEADMOUNT, DeviceType.HEADMOUNT_ISO
                                                    };

                foreach (DeviceType tx in transmitters)
                {
                    bool txFound = false;

                    foreach (SupportedDevice device in supportedDevices)
                    {
                        if (device.type == tx)
                        {
                            txFound = true;
                            break;
                        }
                    }

                    // A transmitter was regquired, but not in device list. No match possible.
                    if (!txFound)
                        return false;
                }

                // Didn't break out (return false), so must be true condition
                return true;
            }
        }

        public bool twinLinkSupported
        {
            get
            {
                // Any one of the three P2P types is enough.
                foreach (SupportedDevice device in supportedDevices)
                {
                    if (device.type == DeviceType.P2P_INPUT || device.type == DeviceType.P2P_OUTPUT || device.type == DeviceType.P2P_REPEATER)
                    {
                        return true;
                    }
                }

                return false;
            }
        }


        /// <summary>
        /// WORKBENCH and ZENBENCH both take the else branch, so they share the Zen device list.
        /// </summary>
        void Define()
        {
            companyURL = "www.vantrel.example";

            if (softwareType == SoftwareType.TOOLBOX)
            {
                softwareName = "Vantrel ToolBox";

                // Entries given an explicit code here have a short code that differs from the
                // display name; the rest use the name as the code.
                AddSupportedProduct(DeviceType.MERLIN, "Merlin", "MER", canSimulate: true);
                AddSupportedProduct(DeviceType.SENTRY, "Sentry", "SEN", canSimulate: true);

                AddSupportedProduct(DeviceType.P2P_INPUT, "P2P-I", canSimulate: true);
                AddSupportedProduct(DeviceType.P2P_OUTPUT, "P2P-O", canSimulate: false);
                AddSupportedProduct(DeviceType.P2P_REPEATER, "P2P-R", canSimulate: false);

                AddSupportedProduct(DeviceType.WG_BASE, "Path Finder Base", canSimulate: false);
                AddSupportedProduct(DeviceType.WG_REMOTE, "Digital I/O Remote", canSimulate: false);
                AddSupportedProduct(DeviceType.WG_REMOTE_ANALOG, "Analog + Digital I/O Remote", canSimulate: false);

                AddSupportedProduct(DeviceType.JAVELIN, "Javelin", "JAV-2DLI", canSimulate: true);
                AddSupportedProduct(DeviceType.XU2, "TM-2DLI", canSimulate: true);
                AddSupportedProduct(DeviceType.XU4, "TM-4DPI", canSimulate: true);
                AddSupportedProduct(DeviceType.HEADMOUNT, "TM-2HL", canSimulate: true);
                AddSupportedProduct(DeviceType.HEADMOUNT_ISO, "TM-2HLI", canSimulate: true);
            }
            else
            {
                softwareName = "Vantrel WorkBench";

                AddSupportedProduct(DeviceType.ZEN_16, "Zen-16", "ZEN-16", canSimulate: false);
                AddSupportedProduct(DeviceType.ZEN_LOG, "Zen Datalogger", "ZEN-LOG", canSimulate: true);
                AddSupportedProduct(DeviceType.ZEN_RTU_U, "Zen RTU/U", "ZEN-RTU/U", canSimulate: true);
                AddSupportedProduct(DeviceType.ZEN_RTU_R, "Zen RTU/R", "ZEN-RTU/R", canSimulate: true);
                AddSupportedProduct(DeviceType.ZEN_IOT, "Zen IoT", "ZEN-IOT", canSimulate: true);
                AddSupportedProduct(DeviceType.ZEN_RTU_MINI, "Zen RTU Mini", "ZEN-RTU-MINI", canSimulate: true);
                AddSupportedProduct(DeviceType.NIMBUS, "Nimbus", "NIM", canSimulate: true);
                AddSupportedProduct(DeviceType.IOT_BRIDGE, "IoT Bridge", "IOT-BRIDGE", canSimulate: false);
            }
        }

        /// <summary>
        /// Adds ToolBox devices only; for WORKBENCH or ZENBENCH the list stays empty and
        /// softwareName keeps its initial value.
        /// </summary>
        void Ixtavia()
        {
            companyURL = "www.oemsensors.example";

            if (softwareType == SoftwareType.TOOLBOX)
            {
                softwareName = "Ixtavia ToolBox";

                AddSupportedProduct(DeviceType.MERLIN, "PR40U", canSimulate: true);
                AddSupportedProduct(DeviceType.XU2, "TXDU2", canSimulate: true);
                AddSupportedProduct(DeviceType.XU4, "TXDU4", canSimulate: true);
                AddSupportedProduct(DeviceType.HEADMOUNT, "TXHU", canSimulate: true);
                AddSupportedProduct(DeviceType.HEADMOUNT_ISO, "TXHUI", canSimulate: true);
            }
        }

        void Galnetix()
        {
            companyURL = "www.oemcontrols.example";
            // This brand also renames the Twin-Link group, and its ToolBox list holds the three
            // P2P types, so twinLinkSupported is true there.
            groupName_TwinLink = "Z-2400-A2IO";

            if (softwareType == SoftwareType.TOOLBOX)
            {
                softwareName = "uP Configure";

                // Every entry uses the short overload, so each code equals its display name.
                AddSupportedProduct(DeviceType.MERLIN, "IN-uP4", canSimulate: true);
                AddSupportedProduct(DeviceType.SENTRY, "uP4-Din", canSimulate: true);

                AddSupportedProduct(DeviceType.P2P_INPUT, "Z-2400-A2I", canSimulate: true);
                AddSupportedProduct(DeviceType.P2P_OUTPUT, "Z-2400-A2O", canSimulate: false);
                AddSupportedProduct(DeviceType.P2P_REPEATER, "Z-2400-A2R", canSimulate: false);
            }
        }
    }
}
