namespace WorkBench.UI.Configurator.ModemWiFi
{
    /// <summary>
    /// One mobile service provider as read from its .bas file: the settings a modem needs for it.
    /// The SMTP port stays as the file's text until it is saved.
    /// </summary>
    public class ModemServiceProvider
    {
        public string title;
        public string apn;
        public string domain;
        public string smtpServer;
        public string smtpPort;
        public string maintAPN;

        public ModemServiceProvider(string title, string apn, string domain, string smtpServer, string smtpPort, string maintAPN)
        {
            this.title = title;
            this.apn = apn;
            this.domain = domain;
            this.smtpServer = smtpServer;
            this.smtpPort = smtpPort;
            this.maintAPN = maintAPN;
        }
    }
}
