/*
 * Models the registers of a modem or WiFi plugin device: each field ties a register address to a
 * typed value, and the fields are collected into the inherited allProperties list. PluginBase
 * holds the registers that both variants share. Its PostReadProcessing and PreWriteProcessing
 * overrides convert between raw register values and the editable fields: the custom-app bit field,
 * the DynDNS enabled flag and the base64 "user:password" string. ResetDynDNS and ReadMqttStatus
 * talk to single registers directly. ModemData adds cellular, SMS and SMTP registers and builds
 * its property list in its constructor.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Define.Utilities;
using WorkBench.RegMaps;
using WorkBench.DataClasses.Configurator;

namespace WorkBench.DataClasses
{
    public abstract class PluginBase : BaseDataClass
    {
        /// <summary>
        /// The eight email contact registers are spaced two addresses apart from here, so contact i
        /// sits at 16832 + i * 2; for example, i = 3 gives 16838.
        /// </summary>
        private const int emailAddsStart = 16832;

        /// <summary>
        /// Each subclass must build its property list by calling PopulateAllProperties_Base and
        /// then appending its own registers, as ModemData does.
        /// </summary>
        public abstract void PopulateAllProperties_PluginBase();
        public abstract void AssignSimulationValues_PluginBase();

        // App (AFF_ModemWiFi_App) choice
        public DeviceProperty<ModemWiFiApp, ushort> app = new DeviceProperty<ModemWiFiApp, ushort>(RegMap_Zen16.macroAux_16bit, DevicePropertyPreset.ZERO_BASED_ENUM);
        // AFF_ModemWiFi_Custom register
        private DeviceProperty<ushort> customAppRegVal = new DeviceProperty<ushort>(RegMap_Zen16.macroAux_16bit + 1);
        // Custom app settings
        public CustomApp_ModemWiFi customApp = new CustomApp_ModemWiFi();

        // Config
        public DeviceProperty<string> companyName = new DeviceProperty<string>(16652);
        public DeviceProperty<string> siteName = new DeviceProperty<string>(16658);
        public DeviceProperty<short> devID = new DeviceProperty<short>(6125);

        // Alarm
        public DeviceProperty<byte> alarmInterval = new DeviceProperty<byte>(11245);
        public DeviceProperty<byte> alarmAttempts = new DeviceProperty<byte>(11246);
        public DeviceProperty<string> alarmText1 = new DeviceProperty<string>(16566);
        public DeviceProperty<string> alarmText2 = new DeviceProperty<string>(16568);
        public DeviceProperty<string> alarmText3 = new DeviceProperty<string>(16570);
        public DeviceProperty<string> alarmText4 = new DeviceProperty<string>(16572);
        public DeviceProperty<ushort> alarmMask1 = new DeviceProperty<ushort>(5132);
        public DeviceProperty<ushort> alarmMask2 = new DeviceProperty<ushort>(5133);
        public DeviceProperty<ushort> alarmMask3 = new DeviceProperty<ushort>(5134);
        public DeviceProperty<ushort> alarmMask4 = new DeviceProperty<ushort>(5135);
        public DeviceProperty<ushort> startOfDay = new DeviceProperty<ushort>(5143);
        public DeviceProperty<ushort> endOfDay = new DeviceProperty<ushort>(5144);

        // Email alerts, data reporting 
        public DeviceProperty<byte> emailEnabledFlags = new DeviceProperty<byte>(11265);
        /// <summary>
        /// The slots stay null until the PluginBase constructor body fills them. They are added to
        /// allProperties after the named fields.
        /// </summary>
        public DeviceProperty<string>[] emailContactAddresses = new DeviceProperty<string>[8];
        public DeviceProperty<string> emailSendToAdd = new DeviceProperty<string>(16850, 62);
        public DeviceProperty<string> emailSentFromAdd = new DeviceProperty<string>(16830, 62);
        public DeviceProperty<short> emailUpdateIntv = new DeviceProperty<short>(5120);
        public DeviceProperty<ushort> emailUpdateSampleLimit = new DeviceProperty<ushort>(5145);

        // Dynamic DNS
        public DeviceProperty<byte> dynDNSModeStatus = new DeviceProperty<byte>(12273);
        /// <summary>
        /// Not a register. It is bit 0 of dynDNSModeStatus, set after a read and written back in
        /// PreWriteProcessing only when a DynDNS reset is needed.
        /// </summary>
        public bool dynDNSEnabled = false;
        public DeviceProperty<string> dynDNSServiceProv = new DeviceProperty<string>(16648);
        public DeviceProperty<string> dynDNSHostName = new DeviceProperty<string>(16650);
        public DeviceProperty<short> dynDNSPort = new DeviceProperty<short>(6123);
        public DeviceProperty<string> dynDNSAuthString = new DeviceProperty<string>(16886, 62);
        /// <summary>
        /// Together with dynDNSPassword, this is split out of dynDNSAuthString after a read and
        /// joined back into it before a write. Neither is listed in allProperties.
        /// </summary>
        public string dynDNSUserName = "";
        public string dynDNSPassword = "";

        // IP and Server reporting
        public DeviceProperty<string> myIP = new DeviceProperty<string>(16924);
        public DeviceProperty<string> serverIP = new DeviceProperty<string>(16854, 80);
        public DeviceProperty<short> serverPort = new DeviceProperty<short>(6122);
        public DeviceProperty<string> deviceId = new DeviceProperty<string>(16858, 80);
        public DeviceProperty<string> appId = new DeviceProperty<string>(16860, 80);
        public DeviceProperty<string> appToken = new DeviceProperty<string>(16884, 80);
        public DeviceProperty<ushort> serverUpdateSampleLimit = new DeviceProperty<ushort>(4438);
        public DeviceProperty<short> serverUpdateInt = new DeviceProperty<short>(6130);
        public DeviceProperty<short> serverUpdateTime = new DeviceProperty<short>(5121);

        // MQTT status
        public DeviceProperty<short> mqttStatus = new DeviceProperty<short>(4690);
        /// <summary>
        /// These flags change only in ReadMqttStatus, so they keep their last values until that
        /// method runs again.
        /// </summary>
        private bool _mqttIsConnected = false;
        private bool _mqttIsSubscribed = false;
        public bool mqttIsConnected  { get { return _mqttIsConnected; } }
        public bool mqttIsSubscribed { get { return _mqttIsSubscribed; } }
        public DeviceProperty<MqttError, ushort> mqttError = new DeviceProperty<MqttError, ushort>(8540, DevicePropertyPreset.ZERO_BASED_ENUM);
        /// <summary>
        /// Turns the last mqttError value into text for display. NONE and any code not listed here
        /// give "-".
        /// </summary>
        public string mqttErrorMessage
        {
            get
            {
                switch (mqttError.value)
                {
                    case MqttError.PROTOCOL_VERSION:
                        return "The server does not support the level of the MQTT protocol requested by the client.";
                    case MqttError.IDENTIFIER_REJECTED:
                        return "The client identifier is correct UTF-8 but not allowed by the server.";
                    case MqttError.SERVER_UNAVAILABLE:
                        return "The network connection has been made but the MQTT service is unavailable.";
                    case MqttError.BAD_USER_OR_PASS:
                        return "Incorrect user name or password.";
                    case MqttError.NOT_AUTHORIZED:
                        return "The client is not authorized to connect.";
                    default:
                        return "-";
                }
            }
        }

        // Security
        public DeviceProperty<TLS_Type, byte> security = new DeviceProperty<TLS_Type, byte>(12283, DevicePropertyPreset.ZERO_BASED_ENUM);
        public DeviceProperty<string> maintEmail = new DeviceProperty<string>(16848, 80);

        // Signal strength
        public DeviceProperty<byte> signalStrength = new DeviceProperty<byte>(12270);

        // Private registers
        // DynDNS retry counter
        private DeviceProperty<byte> dynDNS_RetryCount = new DeviceProperty<byte>(12275);

        /// <summary>
        /// In C#, ModemData's field initializers run first, then this base constructor body. So the
        /// contact array is already filled when ModemData's constructor builds the property list.
        /// </summary>
        public PluginBase()
        {
            for (int i = 0; i < emailContactAddresses.Length; i++)
            {
                emailContactAddresses[i] = new DeviceProperty<string>(emailAddsStart + i * 2, 62);
            }
        }
        /// <summary>
        /// The order of this list matters, because PreWriteProcessing pairs allProperties[i] with
        /// allProperties_Reference[i] by index. signalStrength, mqttStatus, mqttError and
        /// dynDNS_RetryCount are not listed here; the shown code handles them only through direct
        /// assignment or their own ReadValue and WriteValue calls.
        /// </summary>
        protected override void PopulateAllProperties_Base()
        {
            allProperties.AddRange(new IDeviceProperty[] {
                app, customAppRegVal, companyName, siteName, devID,
                alarmInterval, alarmAttempts, alarmText1, alarmText2, alarmText3, alarmText4,
                alarmMask1, alarmMask2, alarmMask3, alarmMask4, startOfDay, endOfDay,
                emailEnabledFlags, emailSendToAdd, emailSentFromAdd, emailUpdateIntv, emailUpdateSampleLimit,
                dynDNSModeStatus, dynDNSServiceProv, dynDNSHostName, dynDNSPort, dynDNSAuthString,
                myIP, serverIP, serverPort, deviceId, appId, appToken, serverUpdateSampleLimit,
                serverUpdateInt, serverUpdateTime, security,
                maintEmail
            });
            allProperties.AddRange(emailContactAddresses);
        }

        /// <summary>
        /// Fills every shared setting with fixed demo values, clears contacts and credentials, and
        /// marks the data as read. It runs without any device access.
        /// </summary>
        protected void AssignSimulationValues_Base()
        {
            // Settings
            app.value = ModemWiFiApp.SMS_EMAIL_ALERTS_DATALOG;
            companyName.value = "Company Name";
            siteName.value = "Site name";
            devID.value = 1;
            alarmInterval.value = 2;
            alarmAttempts.value = 5;
            alarmText1.value = alarmText2.value = alarmText3.value = alarmText4.value = "Undefined";
            alarmMask1.value = alarmMask2.value = alarmMask3.value = alarmMask4.value = 0;
            startOfDay.value = 420;
            endOfDay.value = 960;

            emailEnabledFlags.value = 0;
            for (int i = 0; i < emailContactAddresses.Length; i++)
            {
                emailContactAddresses[i].value = "";
            }
            emailSendToAdd.value = emailSentFromAdd.value = "";
            emailUpdateIntv.value = 0;
            emailUpdateSampleLimit.value = 250;

            dynDNSModeStatus.value = 0;
            dynDNSEnabled = false;
            dynDNSServiceProv.value = dynDNSHostName.value = "";
            dynDNSPort.value = 80;
            dynDNSAuthString.value = dynDNSUserName = dynDNSPassword = "";
            
            myIP.value = "";
            serverIP.value = "";
            serverPort.value = 80;
            deviceId.value = appId.value = appToken.value = "";
            serverUpdateSampleLimit.value = 100;
            serverUpdateInt.value = 2;
            serverUpdateTime.value = 0;

            security.value = TLS_Type.NONE;

            signalStrength.value = 0;

            hasBeenRead = true;
        }

        /// <summary>
        /// Runs after registers are read. It converts raw register values into the fields the rest
        /// of the program edits.
        /// </summary>
        protected override void PostReadProcessing()
        {
            // The comparison ignores case, so "Undefined" or "UNDEFINED" also gives an empty
            // maintenance email.
            if (maintEmail.value.ToLower() == "undefined")
                maintEmail.value = "";

            customApp.SetFromRegisterValue(customAppRegVal.value);
            dynDNSEnabled = Helper.IsBitSet(0, dynDNSModeStatus.value);
            try
            {
                // If the text is not valid base64, Convert throws. The catch below swallows that
                // error and the username and password keep their previous values.
                byte[] encodedBytes = Convert.FromBase64String(dynDNSAuthString.value);
                string decodedString = Encoding.UTF8.GetString(encodedBytes);
                // The split uses at most two parts, so only the first colon separates the fields.
                // "user:pa:ss" gives user "user" and password "pa:ss". Text with no colon leaves
                // both fields unchanged.
                string[] usernamePassword = decodedString.Split(new char[] { ':' }, 2);

                if (usernamePassword.Length > 1)
                {
                    dynDNSUserName = usernamePassword[0];
                    dynDNSPassword = usernamePassword[1];
                }
            }
            catch (Exception)
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Runs before a write. allProperties_Reference holds the previously read values in the
        /// same index order as allProperties, and the loop compares the two lists to decide whether
        /// DynDNS needs a reinitialization.
        /// </summary>
        protected override void PreWriteProcessing(List<IDeviceProperty> allProperties_Reference)
        {
            // The custom app settings and the credentials are re-encoded on every write. A change
            // to the username or password therefore shows up as a changed dynDNSAuthString in the
            // loop below.
            customAppRegVal.value = customApp.GetRegisterValueFromSettings();
            string str = dynDNSUserName + ":" + dynDNSPassword;
            byte[] encodedBytes = new byte[str.Length];
            dynDNSAuthString.value = Convert.ToBase64String(Encoding.UTF8.GetBytes(str));
            bool reset = false;
            for (int i = 0; i < allProperties.Count; i++)
            {
                // Check what properties were changed and force writes as required
                if (allProperties[i] == dynDNSServiceProv && !allProperties_Reference[i].GetValue().Equals(dynDNSServiceProv.value))
                {
                    // Change to standard HTTP port for no-ip service
                    if (dynDNSServiceProv.value == "dynupdate.no-ip.com")
                    {
                        dynDNSPort.value = 80;
                        reset = true;
                    }
                }
                if (allProperties[i] == dynDNSHostName && !allProperties_Reference[i].GetValue().Equals(dynDNSHostName.value))
                {
                    reset = true;
                }
                if (allProperties[i] == dynDNSAuthString && !allProperties_Reference[i].GetValue().Equals(dynDNSAuthString.value))
                {
                    reset = true;
                }
                // The enabled flag is compared as bit 0 of the old register value, not as a whole
                // byte. Other bits of the mode status register do not cause a reset.
                if (allProperties[i] == dynDNSModeStatus)
                {
                    // The cast assumes the reference entry holds a boxed byte, which matches the
                    // type of dynDNSModeStatus.
                    byte value = (byte)allProperties_Reference[i].GetValue();
                    bool dynDNSEnabled_Reference = Helper.IsBitSet(0, value);
                    if(dynDNSEnabled != dynDNSEnabled_Reference)
                    {
                        reset = true;
                    }
                }
            }
            // Writing the mode register with forceWrite set makes it go to the device even if its
            // value matches the reference. Without it, a change that leaves the enabled flag the
            // same would not reach the device.
            if (reset)
            {
                // Do a controlled reinitialization of the DDNS service
                dynDNSModeStatus.value = dynDNSEnabled ? (byte)1 : (byte)0;
                dynDNSModeStatus.forceWrite = true;
            }
        }

        /// <summary>
        /// Writes 1 to the DynDNS mode register, reads the retry counter, then writes 0 to the
        /// counter. It returns false as soon as any step fails, so a failed read leaves the counter
        /// untouched.
        /// </summary>
        public bool ResetDynDNS()
        {
            if (!dynDNSModeStatus.WriteValue(1))
                return false;
            if (!dynDNS_RetryCount.ReadValue())
                return false;
            byte count = dynDNS_RetryCount.value;
            return dynDNS_RetryCount.WriteValue(0);
        }

        /// <summary>
        /// Reads the status register and takes the connected flag from bit 1 and the subscribed
        /// flag from bit 3. The error register is read from the device only when not connected;
        /// when connected, mqttError is set locally to NONE. A failed read returns false, and the
        /// flags stay as they were if the first read fails.
        /// </summary>
        public bool ReadMqttStatus()
        {
            if (!mqttStatus.ReadValue())
                return false;
            _mqttIsConnected   = Helper.IsBitSet(1, mqttStatus.value);
            _mqttIsSubscribed  = Helper.IsBitSet(3, mqttStatus.value);
            if (_mqttIsConnected)
            {
                mqttError.value = MqttError.NONE;
            }
            else
            {
                if (!mqttError.ReadValue())
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Blank text or "undefined" (any case, with surrounding spaces) counts as valid. Other
        /// text must parse as a decimal in the current culture, so "-33.87" passes and "abc" fails.
        /// The range is not checked.
        /// </summary>
        public static bool ValidateCoordinate(string text)
        {
            if (text.Trim() == "" || text.Trim().ToLower() == "undefined")
                return true;
            decimal coordinate;
            return decimal.TryParse(text, out coordinate);
        }
    }








    /// <summary>
    /// The cellular variant. It adds APN, phone, SMS contact, SMTP, TLS mode and location registers
    /// on top of the shared ones.
    /// </summary>
    public class ModemData : PluginBase
    {
        // Config
        public DeviceProperty<string> apn = new DeviceProperty<string>(16686);
        public DeviceProperty<string> domain = new DeviceProperty<string>(16688);
        public DeviceProperty<string> maintAPN = new DeviceProperty<string>(16690);
        public DeviceProperty<string> modemPhNum = new DeviceProperty<string>(16660);
        public DeviceProperty<string> maintPhNum = new DeviceProperty<string>(16678);

        // SMS alerts
        public DeviceProperty<byte> smsEnabledFlags = new DeviceProperty<byte>(11242);
        public DeviceProperty<string>[] smsContactNumbers = new DeviceProperty<string>[8];
        /// <summary>
        /// SMS contact i is at 16662 + i * 2, so the eighth contact (i = 7) is at 16676.
        /// </summary>
        private int smsNumsStart = 16662;

        // Security
        public DeviceProperty<TLS_Type_Modem, byte> serverSecurityMode = new DeviceProperty<TLS_Type_Modem, byte>(11273, DevicePropertyPreset.ZERO_BASED_ENUM);
        public DeviceProperty<TLS_Type_Modem, byte> emailSecurityMode = new DeviceProperty<TLS_Type_Modem, byte>(11274, DevicePropertyPreset.ZERO_BASED_ENUM);
        public DeviceProperty<string> smtpServer = new DeviceProperty<string>(16692);
        public DeviceProperty<ushort> smtpPort = new DeviceProperty<ushort>(6120);

        //IP and Server reporting
        public DeviceProperty<string> latitude = new DeviceProperty<string>(16916);
        public DeviceProperty<string> longitude = new DeviceProperty<string>(16918);

        /// <summary>
        /// The SMS slots must be created before PopulateAllProperties_PluginBase runs, because the
        /// list stores the elements themselves, and null slots would end up in allProperties.
        /// </summary>
        public ModemData()
        {
            for (int i = 0; i < smsContactNumbers.Length; i++)
            {
                smsContactNumbers[i] = new DeviceProperty<string>(smsNumsStart + i * 2);
            }
            PopulateAllProperties_PluginBase();
        }

        /// <summary>
        /// Shared registers come first and this class's registers follow, which keeps the index
        /// order PreWriteProcessing relies on.
        /// </summary>
        public override void PopulateAllProperties_PluginBase()
        {
            base.PopulateAllProperties_Base();
            allProperties.AddRange(new IDeviceProperty[] { apn, domain,
            smtpServer, smtpPort, maintAPN,
            modemPhNum, maintPhNum, smsEnabledFlags, serverSecurityMode,
            emailSecurityMode, latitude, longitude
            });
            allProperties.AddRange(smsContactNumbers);
        }
        /// <summary>
        /// Applies the shared demo values first, then resets the modem-only TLS modes and the
        /// coordinates. The other modem-only registers keep whatever values they already hold.
        /// </summary>
        public override void AssignSimulationValues_PluginBase()
        {
            AssignSimulationValues_Base();
            serverSecurityMode.value = TLS_Type_Modem.NONE;
            emailSecurityMode.value = TLS_Type_Modem.NONE;
            latitude.value = "";
            longitude.value = "";
        }
    }
}
