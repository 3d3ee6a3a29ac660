namespace WorkBench.DataClasses.Configurator
{
    /// <summary>
    /// CloudProvider is used in RelayConfigurator, MeterConfigurator, IOPinConfigurator. It provides an easy means to indicate what UI elements should be visible,
    /// and what macro should be    created in the event that the user chooses "Connect".
    /// </summary>
    public class CloudProvider
    {
        /// <summary>
        /// Defaults to NONE, so a provider built without the constructor creates no macro on
        /// Connect.
        /// </summary>
        public CustomMacro customMacro = CustomMacro.NONE;
        public string baseCloudSymbol = "";
        public string deviceIdText = "Device Id";
        public string appTokenText = "App Token";
        public string appIdText = "App Id";

        /// <summary>
        /// Visibility follows the label text, so an empty appTokenText hides the App Token field;
        /// there is no separate flag for it.
        /// </summary>
        public bool showAppToken
        {
            get
            {
                // Only an exact empty string hides the field; a null label compares unequal to ""
                // and still reports true.
                return appTokenText != "";
            }
        }

        /// <summary>
        /// Same rule as showAppToken: an empty appIdText is the only way to hide the App Id field.
        /// </summary>
        public bool showAppId
        {
            get
            {
                return appIdText != "";
            }
        }

        /// <summary>
        /// Unlike the text fields, certificate fields are hidden unless explicitly turned on, here
        /// and in the constructor defaults.
        /// </summary>
        public bool showCaRootCert = false;
        public bool showDeviceCert = false;
        public bool showPrivateKey = false;

        /// <summary>
        /// For Relay Configurator, MCM, IO pin configurator, we create one of these for each supported Cloud Provide (AWS IoT, GCP, and Xively)
        /// 
        /// This is neccessary because the UX for each Cloud Provider differs slightly (AWS IoT has an "Account Information" header, while the other 
        /// two providers don't. Also, Xively doesn't require certs.
        /// </summary>
        /// <param name="customMacro">The custom macro to create once the user presses connect.</param>
        /// <param name="baseCloudSymbol">The baseCloudSymbol is the base UDF name for the given cloud provider to find the Cloud Connect function in the Main.cs minMML file.</param>
        /// <param name="deviceIdText">User interface text for Device ID. Note, "" will cause Device ID to be not visible. AWS IoT is usually "Device ID", Xively is usually "Feed ID"</param>
        /// <param name="appTokenText">User interface text for App Token. Note, "" will cause Device ID to be not visible. AWS IoT does not require an App Token. Xively calls it "Api Key"</param>
        /// <param name="appIdText">User interface text for App Id. "" will result in specified UI element not being visible. AWS IoT has not text for App Id, Xively calls it "Feed Pub/Sub Key".</param>
        /// <param name="showCaRootCert">If true, Ca Root Cert UI element will be visible. Xively does not require certs.</param>
        /// <param name="showDeviceCert">If true, Device Cert UI element will be visible. Xively does not require certs.</param>
        /// <param name="showPrivateKey">If true, Device Cert UI element will be visible. Xively does not require certs.</param>
        public CloudProvider(CustomMacro customMacro, string baseCloudSymbol, string deviceIdText, string appTokenText, string appIdText, bool showCaRootCert = false, bool showDeviceCert = false, bool showPrivateKey = false)
        {
            // Every field is overwritten, so the "Device Id", "App Token" and "App Id" defaults
            // above apply only to instances made without this constructor.
            this.customMacro = customMacro;
            this.baseCloudSymbol = baseCloudSymbol;
            this.deviceIdText = deviceIdText;
            this.appTokenText = appTokenText;
            this.appIdText = appIdText;
            this.showCaRootCert = showCaRootCert;
            this.showDeviceCert = showDeviceCert;
            this.showPrivateKey = showPrivateKey;
        }
    }
}
