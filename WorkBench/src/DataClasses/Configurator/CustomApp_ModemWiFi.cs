namespace WorkBench.DataClasses.Configurator
{
    /// <summary>
    /// The applications a plug-in runs when its app is CUSTOM, one bit each in the second macro
    /// aux register: bit 0 remote access, 1 SMS, 2 e-mail, 3 data log, 4 server updates.
    /// </summary>
    public class CustomApp_ModemWiFi
    {
        public bool remoteAccess = false;
        public bool sms = false;
        public bool email = false;
        public bool dataLog = false;
        public bool serverUpdates = false;

        public bool noneSelected
        {
            get { return !(remoteAccess || sms || email || dataLog || serverUpdates); }
        }

        public void SetFromRegisterValue(ushort value)
        {
            remoteAccess = (value & 0x01) != 0;
            sms = (value & 0x02) != 0;
            email = (value & 0x04) != 0;
            dataLog = (value & 0x08) != 0;
            serverUpdates = (value & 0x10) != 0;
        }

        public ushort GetRegisterValueFromSettings()
        {
            return (ushort)((remoteAccess ? 0x01 : 0) | (sms ? 0x02 : 0) | (email ? 0x04 : 0) | (dataLog ? 0x08 : 0) | (serverUpdates ? 0x10 : 0));
        }
    }
}
