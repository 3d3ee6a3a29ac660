using System;
using System.Collections.Generic;
using Define.ModbusMaster;
using WorkBench.DataClasses;
using WorkBench.UI.Configurator.ModemWiFi;

namespace WorkBench.HTML
{
    /// <summary>
    /// Names of the help pages under Help Files and of the wiring images under Help Files/wiring.
    /// Page names are relative to urlDir; image names come without ".png".
    /// </summary>
    public static class HTMLHelper
    {
        /// <summary>
        /// The help folder as a file URL ending in "/", so a page name can be appended.
        /// </summary>
        public static string urlDir = new Uri(Statix.filePath_Help).AbsoluteUri;

        #region Pages
        public static string urlConnect_ProgPort = "connect_ProgPort.html";
        public static string urlConnect_RTU = "connect_RTU.html";
        public static string urlConnect_TCP = "connect_TCP.html";
        public static string urlConnect_Modem = "connect_Modem.html";
        public static string urlSimulator = "simulator.html";
        public static string urlOverview_Zen = "overview_Zen.html";
        public static string urlPorts = "ports.html";
        public static string urlInput_Zen = "input_Zen.html";
        public static string urlInput_P2P = "input_P2P.html";
        public static string urlInput_Transmitters = "input_Transmitters.html";
        public static string urlInput_Sentry = "input_Sentry.html";
        public static string urlInput_Merlin = "input_Merlin.html";
        public static string urlControlOutputs = "control_Outputs.html";
        public static string urlDigitalInputs = "digital_Inputs.html";
        public static string urlTotalisers = "totalisers.html";
        public static string urlRetransmission = "retransmission.html";
        public static string urlSetpoints = "setpoints.html";
        public static string urlRelays = "relays.html";
        public static string urlLogging = "logging.html";
        public static string urlPlugins = "plugins.html";
        public static string urlRemoteIO = "remote_IO.html";
        public static string urlModem = "modem.html";
        public static string urlWiFi = "wifi.html";
        public static string urlEthernet = "ethernet.html";
        public static string urlRemoteAccess = "remote_Access.html";
        public static string urlContacts = "contacts.html";
        public static string urlAlarms = "alarms.html";
        public static string urlDataLog = "data_Log.html";
        public static string urlServerUpdate = "server_Update.html";
        public static string urlXively = "xively.html";
        #endregion Pages

        #region Wiring ids
        public static string id_Input_POT_0to1 = "input_POT_0to1";
        public static string id_Input_POT_0to18 = "input_POT_0to18";
        public static string id_Input_POT_0to18_Transmitters = "input_POT_0to18_TM";
        #endregion Wiring ids

        /// <summary>
        /// "" when the tab has no help page (the data viewer and the About dialog); the browser is
        /// then hidden. The connect tab has one page per connection type.
        /// </summary>
        public static string GetHelpPage_WorkBench(Tab tab, ConType conType)
        {
            switch (tab)
            {
                case Tab.CONNECT:
                    switch (conType)
                    {
                        case ConType.RTU: return urlConnect_RTU;
                        case ConType.TCP: return urlConnect_TCP;
                        case ConType.MODEM: return urlConnect_Modem;
                        default: return urlConnect_ProgPort;
                    }
                case Tab.SIMULATOR: return urlSimulator;
                case Tab.OVERVIEW: return urlOverview_Zen;
                case Tab.PORTS: return urlPorts;
                case Tab.INPUTS:
                case Tab.FIELD_INPUTS: return urlInput_Zen;
                case Tab.CONTROL_OUTPUTS: return urlControlOutputs;
                case Tab.DI: return urlDigitalInputs;
                case Tab.TOT: return urlTotalisers;
                case Tab.RETRANS: return urlRetransmission;
                case Tab.SETPOINTS: return urlSetpoints;
                case Tab.RELAYS: return urlRelays;
                case Tab.LOGGING: return urlLogging;
                case Tab.PLUGINS: return urlPlugins;
                case Tab.REMOTEIO: return urlRemoteIO;
                case Tab.MODEM: return urlModem;
                case Tab.WIFI: return urlWiFi;
                case Tab.XPORT_PRO: return urlEthernet;
                default: return "";
            }
        }

        /// <summary>
        /// The pages of the modem, WiFi and Ethernet sub-tabs; "" for none.
        /// </summary>
        public static string GetHelpPage_ModemWiFi(ModemWiFiXPortTab modemWiFiXPortTab)
        {
            switch (modemWiFiXPortTab)
            {
                case ModemWiFiXPortTab.MODEM: return urlModem;
                case ModemWiFiXPortTab.WIFI: return urlWiFi;
                case ModemWiFiXPortTab.XPORT_PRO: return urlEthernet;
                case ModemWiFiXPortTab.REMOTE_ACCESS: return urlRemoteAccess;
                case ModemWiFiXPortTab.CONTACTS: return urlContacts;
                case ModemWiFiXPortTab.ALARMS: return urlAlarms;
                case ModemWiFiXPortTab.DATALOG: return urlDataLog;
                case ModemWiFiXPortTab.SERVER_UPDATE: return urlServerUpdate;
                case ModemWiFiXPortTab.XIVELY: return urlXively;
                default: return "";
            }
        }

        #region Wiring images

        /// <summary>
        /// The wiring image of an input, which is also the id of its wiring section on the input
        /// pages: "" when the sensor type and range give none. RTD images carry the wire count when
        /// it is known; the NPN/PNP forms of the pulse images are added by the callers.
        /// </summary>
        public static string GetWiringImageFromSensorInfo(SensorType sensorType, SensorRange sensorRange, WiringTypes wiringType)
        {
            string range = sensorRange.ToString().Replace("_flowRate", "");

            switch (sensorType)
            {
                case SensorType.TC:
                    return "input_TC";
                case SensorType.RTD:
                    if (wiringType == WiringTypes._2wire || wiringType == WiringTypes._3wire || wiringType == WiringTypes._4wire)
                    {
                        return "input_RTD" + wiringType.ToString();
                    }
                    return "input_RTD";
                case SensorType.NTC:
                    return "input_NTC";
                case SensorType.mA:
                    return range.StartsWith("mA_") ? "input_" + range : "";
                case SensorType.V:
                    return range.StartsWith("V_") || range.StartsWith("mV_") ? "input_" + range : "";
                case SensorType.PULSE:
                    if (sensorRange == SensorRange.FreqGen || sensorRange == SensorRange.FlowRate || sensorRange == SensorRange.RPM)
                    {
                        return "input_" + range;
                    }
                    return "input_Pulse";
                case SensorType.POT:
                    if (sensorRange == SensorRange.POT_0to1) return id_Input_POT_0to1;
                    if (sensorRange == SensorRange.POT_0to18) return id_Input_POT_0to18;
                    return "input_Potentiometer";
                case SensorType.Current:
                    return "input_ACCS";
                case SensorType.Atten:
                    return "input_Atten";
                default:
                    return "";
            }
        }

        /// <summary>
        /// A Nimbus channel's input is fixed by its module, so the image names the channel and the
        /// kind of input, e.g. "nimbus-input2_mA".
        /// </summary>
        public static string GetWiringImageFromSensorInfo_Nimbus(int channel, SensorType sensorType)
        {
            return "nimbus-input" + channel + "_" + sensorType.ToString();
        }

        public static string GetHTML_Wiring_Img_P2P(IMDataClass imData, WiringTypes wiringType)
        {
            return "p2p-" + GetWiringImageWithType(imData, wiringType);
        }

        /// <summary>
        /// The transmitter's prefix is that of its case, as on the transmitter input page.
        /// </summary>
        public static string GetHTML_Wiring_Img_Transmitters(IMDataClass imData, WiringTypes wiringType)
        {
            string dev = "";
            switch (Statix.device.deviceType)
            {
                case Define.ProductInfo.DeviceType.JAVELIN: dev = "tm-jav-"; break;
                case Define.ProductInfo.DeviceType.XU2: dev = "tm-2wire-"; break;
                case Define.ProductInfo.DeviceType.XU4: dev = "tm-4wire-"; break;
                case Define.ProductInfo.DeviceType.HEADMOUNT:
                case Define.ProductInfo.DeviceType.HEADMOUNT_ISO:
                    dev = Statix.device.isHeadMountNewCase ? "tm-hmNew-" : "tm-hm-";
                    break;
            }
            string img = GetWiringImageWithType(imData, wiringType);
            if (imData.sensorType == SensorType.POT && imData.sensorRange == SensorRange.POT_0to18)
            {
                img = id_Input_POT_0to18_Transmitters;
            }
            return dev + img;
        }

        /// <summary>
        /// The pulse images come in NPN, PNP and NPN-with-excitation forms.
        /// </summary>
        private static string GetWiringImageWithType(IMDataClass imData, WiringTypes wiringType)
        {
            string img = GetWiringImageFromSensorInfo(imData.sensorType, imData.sensorRange, wiringType);
            if (img == "input_RPM" || img == "input_FreqGen" || img == "input_FlowRate")
            {
                if (wiringType == WiringTypes.NPN) img += "_NPN";
                else if (wiringType == WiringTypes.PNP) img += "_PNP";
                else if (wiringType == WiringTypes.NPN_EXC) img += "_NPNwithEXC";
            }
            return img;
        }
        #endregion Wiring images
    }

    public static class InputHtmlIds
    {
        /// <summary>
        /// The ids of the wiring sections on the input pages: every image GetWiringImageFromSensorInfo
        /// gives for an input, and the one section all potentiometer ranges share.
        /// </summary>
        public static string[] GetInputIds()
        {
            List<string> ids = new List<string>();
            foreach (SensorType sensorType in Enum.GetValues(typeof(SensorType)))
            {
                foreach (SensorRange sensorRange in Enum.GetValues(typeof(SensorRange)))
                {
                    string id = HTMLHelper.GetWiringImageFromSensorInfo(sensorType, sensorRange, WiringTypes.NULL);
                    if (id != "" && !ids.Contains(id)) ids.Add(id);
                }
            }
            return ids.ToArray();
        }
    }
}
