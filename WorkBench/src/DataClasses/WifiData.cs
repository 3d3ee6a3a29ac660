/*
 * Describes the settings of a WiFi module as device properties at fixed addresses, on top of
 * WifiXPortProCommon. The constructor appends these properties to allProperties after the base
 * ones. The order of that list is what PreWriteProcessing relies on when it pairs each working
 * property with the entry at the same index in the reference list. wifiMode is a view over the low
 * four bits of the private connection-mode byte. Before a write, any change to the password, an
 * SSID, the AP channel, the mode or ipMode sets flag bits on that byte and marks it with
 * forceWrite.
 */
using System;
using System.Collections.Generic;

namespace WorkBench.DataClasses
{
    public class WifiData : WifiXPortProCommon
    {
        public Wifi_Mode wifiMode
        {
            get
            {
                // Only the low nibble selects the mode, so flag bits in the upper bits are
                // ignored: 0b10000010 masks to 0b0010, which is ACCESS_POINT.
                int value = (wifiConnectionMode.value & 0b00001111);
                switch (value)
                {
                    case 0b000:
                        return Wifi_Mode.STATION;
                    case 0b010:
                        return Wifi_Mode.ACCESS_POINT;
                    default:
                        return Wifi_Mode.NULL;
                }
            }
            // The setter replaces the whole byte, which clears any flag bits. NULL or any other
            // mode leaves the byte unchanged.
            set
            {
                if (value == Wifi_Mode.STATION)
                    wifiConnectionMode.value = 0b000;
                else if (value == Wifi_Mode.ACCESS_POINT)
                    wifiConnectionMode.value = 0b010;
            }
        }

        #region Member properties

        /// <summary>
        /// This byte is private and is reached through wifiMode, but it is still listed in
        /// allProperties so it takes part in reads and writes.
        /// </summary>
        DeviceProperty<byte> wifiConnectionMode = new DeviceProperty<byte>(0x2FF4);

        public DeviceProperty<string> commandVersion = new DeviceProperty<string>(0x4210);

        public DeviceProperty<byte> apChannel = new DeviceProperty<byte>(0x2FF8);
        public DeviceProperty<string> ssid_StationMode = new DeviceProperty<string>(0x40EE);
        public DeviceProperty<string> ssid_AccessPointMode = new DeviceProperty<string>(0x40EC);
        public DeviceProperty<string> wifiPass = new DeviceProperty<string>(0x41F8, 62);

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public WifiData()
        {
            PopulateAllProperties_WiFiXPortPro();
        }

        #endregion

        public override void PopulateAllProperties_WiFiXPortPro()
        {
            PopulateAllProperties_PluginBase();

            // The order of this list fixes each property's index, and PreWriteProcessing expects
            // the reference list to use the same order.
            allProperties.AddRange(new IDeviceProperty[]
            {
                commandVersion,
                apChannel,
                ssid_StationMode,
                ssid_AccessPointMode,
                wifiPass,
                wifiConnectionMode
            });
        }

        public override void AssignSimulationValues_WiFiXPortPro()
        {
            AssignSimulationValues_PluginBase();

            // This goes through the wifiMode setter, so the mode byte becomes 0.
            wifiMode = Wifi_Mode.STATION;
            apChannel.value = 1;
            ssid_StationMode.value = "SSID";
            ssid_AccessPointMode.value = "SSID";
            wifiPass.value = "password";
            commandVersion.value = "1.0";
        }

        #region Inherited overrides

        protected override void PostReadProcessing()
        {
            base.PostReadProcessing();
        }

        protected override void PreWriteProcessing(List<IDeviceProperty> allProperties_Reference)
        {
            base.PreWriteProcessing(allProperties_Reference);

            bool wifiChanged = false;

            // Each working property is matched to the reference entry at the same index, which
            // assumes the reference list is at least as long as allProperties.
            for (int a = 0; a < allProperties.Count; a++)
            {
                if (allProperties[a] == wifiPass)
                {
                    // A password change calls Helper.SetBit for bits 5 and 7 on the mode byte and
                    // forces the write straight away, without going through wifiChanged.
                    if (!allProperties_Reference[a].GetValue().Equals(wifiPass.value))
                    {
                        int newVal = (int)wifiConnectionMode.value;
                        Define.Utilities.Helper.SetBit(5, ref newVal);
                        Define.Utilities.Helper.SetBit(7, ref newVal);
                        wifiConnectionMode.value = (byte)newVal;
                        wifiConnectionMode.forceWrite = true;
                    }
                }

                if (allProperties[a] == ssid_AccessPointMode)
                {
                    if (!allProperties_Reference[a].GetValue().Equals(ssid_AccessPointMode.value))
                    {
                        wifiChanged = true;
                    }
                }
                if (allProperties[a] == ssid_StationMode)
                {
                    if (!allProperties_Reference[a].GetValue().Equals(ssid_StationMode.value))
                    {

                        wifiChanged = true;
                    }

                }
                if (allProperties[a] == apChannel)
                {
                    if (!allProperties_Reference[a].GetValue().Equals(apChannel.value))
                    {
                        wifiChanged = true;
                    }
                }
                if (allProperties[a] == wifiConnectionMode)
                {
                    // Only the low nibbles are compared, so flag bits set by the password branch
                    // or left over from an earlier write don't count as a mode change.
                    object wType = allProperties_Reference[a].GetValue();
                    var type = Convert.ToInt32(wType);
                    type = (type & 0b00001111); // AND the relavant bits
                    var workingType = (wifiConnectionMode.value & 0b00001111); // AND the relavant bits
                    if (type != workingType)
                    {
                        wifiChanged = true;
                    }
                }
                // ipMode comes from the base class, but a change to it still triggers the WiFi
                // flag.
                if (allProperties[a] == ipMode)
                {
                    if (!allProperties_Reference[a].GetValue().Equals(ipMode.value))
                    {
                        wifiChanged = true;
                    }
                }
            }

            // A change to either SSID, the AP channel, the mode nibble or ipMode leads to a single
            // bit-7 update here.
            if (wifiChanged)
            {
                SetB7WifiMode();
            }
        }

        /// <summary>
        /// Public, so other code can raise the same bit-7 flag on the mode byte and mark it with
        /// forceWrite.
        /// </summary>
        public void SetB7WifiMode()
        {
            int newVal = (int)wifiConnectionMode.value;
            Define.Utilities.Helper.SetBit(7, ref newVal);
            wifiConnectionMode.value = (byte)newVal;
            wifiConnectionMode.forceWrite = true;
        }
        #endregion
    }
}
