using System.Collections.Generic;

namespace WorkBench.DataClasses
{
    /// <summary>
    /// What the WiFi and the XPort Pro plug-ins share on top of PluginBase: IP assignment, MAC,
    /// adapter firmware and location. Subclasses list their own properties after these.
    /// </summary>
    public abstract class WifiXPortProCommon : PluginBase
    {
        public abstract void PopulateAllProperties_WiFiXPortPro();
        public abstract void AssignSimulationValues_WiFiXPortPro();

        public DeviceProperty<IP_Mode, byte> ipMode = new DeviceProperty<IP_Mode, byte>(12277, DevicePropertyPreset.ZERO_BASED_ENUM);
        public DeviceProperty<string> mac = new DeviceProperty<string>(16920);
        public DeviceProperty<string> adapterFirmware = new DeviceProperty<string>(16922);

        // Location, in the same plug-in string registers the modem uses
        public DeviceProperty<string> latitude = new DeviceProperty<string>(16916);
        public DeviceProperty<string> longitude = new DeviceProperty<string>(16918);

        public override void PopulateAllProperties_PluginBase()
        {
            PopulateAllProperties_Base();
            allProperties.AddRange(new IDeviceProperty[] { ipMode, mac, adapterFirmware, latitude, longitude });
        }

        public override void AssignSimulationValues_PluginBase()
        {
            AssignSimulationValues_Base();
            ipMode.value = IP_Mode.DYNAMIC;
            mac.value = "";
            adapterFirmware.value = "";
            latitude.value = "";
            longitude.value = "";
        }
    }

    public class XPortProData : WifiXPortProCommon
    {
        public XPortProData()
        {
            PopulateAllProperties_WiFiXPortPro();
        }

        public override void PopulateAllProperties_WiFiXPortPro()
        {
            PopulateAllProperties_PluginBase();
        }

        public override void AssignSimulationValues_WiFiXPortPro()
        {
            AssignSimulationValues_PluginBase();
        }

        /// <summary>
        /// Resets the XPort Pro so it takes up the settings just written.
        /// </summary>
        public bool ResetXpp()
        {
            return new XPortProComms().ResetXPortPro();
        }
    }
}
