/*
 * Holds the application's shared static state, with no instance members: the connection state
 * machine, install-relative and per-user folder paths, a fixed table of cloud provider descriptors
 * with lookup helpers, product branding, device references, channel presence flags and graphing
 * limits. Static field initialisers run in textual order, so each path field can build on one
 * declared above it, and productInfo is built from softwareType and oemComp because both precede
 * it. Other code reads and assigns these fields directly.
 */
using System;
using System.IO;
using WorkBench.DataClasses;
using WorkBench.DataClasses.Configurator;
using ZedGraph;

namespace WorkBench {
  public class Statix {
    
    #region State Machine
    /// <summary>
    /// Starts at INIT; prePauseState is only consulted while this is PAUSED.
    /// </summary>
    public static APPSTATE appState = APPSTATE.INIT;
    /// <summary>
    /// Records the state held before pausing. Its default of CONNECTED means a pause entered
    /// without setting it counts as a paused connection.
    /// </summary>
    public static APPSTATE prePauseState = APPSTATE.CONNECTED;
    /// <summary>
    /// Treats a pause that began while connected as still connected. For example, PAUSED with
    /// prePauseState CONNECTED gives true, PAUSED with any other prePauseState gives false, and
    /// CONNECTED gives true whatever prePauseState holds.
    /// </summary>
    public static bool appStateIsConnOrPausedConn {
      get {
        return ( ( appState == APPSTATE.CONNECTED ) ||
          ( ( appState == APPSTATE.PAUSED ) &&
            ( prePauseState == APPSTATE.CONNECTED ) ) );
      }
    }


    #endregion State Machine
        
    #region productInfo
    public static bool isProductionVersion = false;

    public static bool isInternalVersion = false;

    /// <summary>
    /// Every install-relative path below is built from appDir at type initialisation. appDir ends
    /// with a separator, so the subfolders are appended directly.
    /// </summary>
    public static string appDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd( '\\', '/' ) + "/";

    public static Define.ProductInfo.SoftwareType softwareType =
      Define.ProductInfo.SoftwareType.WORKBENCH;

    /// <summary>
    /// Per-user data folder, ending with a separator so filePath_DefaultDCFs and filePath_History
    /// can append names directly.
    /// </summary>
    public static string appDataDir = Environment.GetFolderPath(
      Environment.SpecialFolder.ApplicationData ) +
      "/ObmeZo/WorkBench 2/";

    public static string filePath_Help = appDir + "Help Files/";
    public static string filePath_HelpWiring = filePath_Help + "wiring/";
    public static string filePath_ToolBox = appDir + "Img/ToolBox/";
    public static string filePath_WorkBench = appDir + "Img/WorkBench/";
    public static string filePath_Gen = appDir + "Img/Gen/";
    public static string filePath_Branding = appDir + "Img/Branding/";
    public static string filePath_P2P = filePath_ToolBox + "P2P/";
    public static string filePath_RemoteIO = filePath_WorkBench + "RemIO/";
    public static string filePath_Modem = filePath_WorkBench + "Modem/";
    public static string filePath_WiFi = filePath_WorkBench + "WiFi/";
    public static string filePath_ModemWiFiGen = filePath_WorkBench + "ModemWiFi/";
    public static string filePath_Dataviewer = filePath_WorkBench + "DV/";
    /// <summary>
    /// Unlike the neighbouring folder paths, this one has no trailing separator, so a name cannot
    /// be appended to it without adding one.
    /// </summary>
    public static string filePath_MobileServProv = appDir + "GPRS_Service_Providers";
    public static string filePath_Reg = appDir + "Reg/";
    public static string filePath_Cert = appDir + "cert/";
    public static string filePath_Cmp = appDir + "cmp/";
    public static string filePath_CmpBaseCloud = filePath_Cmp + "BaseClouds/";
    /// <summary>
    /// Prefix returned by pluginFilePrefix for BaseMacro.MODEM; the WiFi and XPP prefixes below
    /// serve the other two cases.
    /// </summary>
    public static string baseCloud_ModemPrefix = "Modem ";
    public static string baseCloud_WiFiPrefix = "Wifi ";
    public static string baseCloud_XPPPrefix = "XPP ";
    public static string baseCloud_Suffix = " Alarms";

    #region CloudProviders

    /// <summary>
    /// Each descriptor pairs a CustomMacro with a display name, three field labels and three flags.
    /// An empty label marks a field the provider does not use, as in the second and third labels of
    /// the entry after this one.
    /// </summary>
    public static CloudProvider cloudProvider_DeviceWise = new CloudProvider(
      CustomMacro.DEVICEWISE,
      "DeviceWise",
      "Thing Key",
      "App Token",
      "App ID",
      false,
      false,
      false );

    public static CloudProvider cloudProvider_AWS = new CloudProvider(
      CustomMacro.AWS,
      "AWS",
      "Thing Name",
      "",
      "",
      true,
      true,
      true );

    public static CloudProvider cloudProvider_IoTStream = new CloudProvider(
      CustomMacro.IOT_STREAM,
      "IoTStream",
      "Device ID",
      "Stream Key",
      "API Key",
      false,
      false,
      false );

    public static CloudProvider cloudProvider_Watson = new CloudProvider(
      CustomMacro.WATSON,
      "Watson",
      "Device ID",
      "Device Auth Token",
      "",
      false,
      false,
      false );

    public static CloudProvider cloudProvider_Xively = new CloudProvider(
      CustomMacro.XIVELY,
      "Xively",
      "Device ID",
      "Device Secret",
      "Account ID",
      false,
      false,
      false );

    public static CloudProvider cloudProvider_Azure = new CloudProvider(
      CustomMacro.AZURE,
      "Azure",
      "Device ID",
      "SAS &sig=",
      "SAS &se=",
      false,
      false,
      false );

    public static CloudProvider cloudProvider_ThingWorx = new CloudProvider(
      CustomMacro.THING_WORX,
      "ThingWorx",
      "Thing Key",
      "Thing Token",
      "Thing Name",
      false,
      false,
      false );

    public static CloudProvider cloudProvider_Cayenne = new CloudProvider(
      CustomMacro.CAYENNE,
      "Cayenne",
      "Client ID",
      "Password",
      "Username",
      false,
      false,
      false );

    /// <summary>
    /// Search list for GetCloudProviderFromCustomMacro; a descriptor left out of this array can
    /// never be returned by it.
    /// </summary>
    public static CloudProvider[] cloudProviders = {
      cloudProvider_DeviceWise,
      cloudProvider_AWS,
      cloudProvider_IoTStream,
      cloudProvider_Watson,
      cloudProvider_Xively,
      cloudProvider_Azure,
      cloudProvider_ThingWorx,
      cloudProvider_Cayenne };

    /// <summary>
    /// Scans cloudProviders in array order and returns the first entry whose customMacro matches.
    /// Returns null when nothing matches, so callers must check the result.
    /// </summary>
    public static CloudProvider GetCloudProviderFromCustomMacro( CustomMacro customMacro ) {
      foreach ( CloudProvider cloudProvider in cloudProviders ) {
        if ( cloudProvider.customMacro == customMacro ) {
          return cloudProvider;
        }
      }
      return null;
    }

    /// <summary>
    /// Any BaseMacro other than MODEM, WIFI or XPORT_PRO yields an empty string, so the name gets
    /// no prefix instead of causing an error.
    /// </summary>
    public static string pluginFilePrefix( BaseMacro baseMacro ) {
      switch ( baseMacro ) {
        case BaseMacro.MODEM:
          return baseCloud_ModemPrefix;
        case BaseMacro.WIFI:
          return baseCloud_WiFiPrefix;
        case BaseMacro.XPORT_PRO:
          return baseCloud_XPPPrefix;
        default:
          return "";
      }
    }

    #endregion CloudProviders

    public static string stMacroMatch_WifiBootLoader = "Silabs Boot Loader";
    public static string stMacroMatch_WifiXively = "Silabs Xively Alarms";
    public static string stMacroMatch_TelitBootLoader = "Telit Boot Loader";
    public static string stMacroMatch_TelitXively = "Telit Xively Alarms";
    public static string stMacroMatch_TelitCustom = "Telit SMS Alarms";
    public static string stMacroMatch_XPortProBootLoader = "XportPro Boot Loader";
    public static string stMacroMatch_XPortProXively = "XP Xively Alarms";

    public static string stMacroMatch_RemIOField = "Remote IO Slave";
    public static string stMacroMatch_RemIOControl = "Remote IO Master";

    /// <summary>
    /// Lives under the per-user data folder rather than appDir.
    /// </summary>
    public static string filePath_DefaultDCFs = appDataDir + "DefaultDCF/";

    #region old

    public static string filePath_TopDisplay = "file:///" +
      appDir.Replace( '\\', '/' ) + "Img/ToolBox/MerlinSentry/";

    public static string filePath_History = appDataDir + "history.txt";

    #endregion old

    #region ConfiguratorSpecific

    #region Regional
    public static
      Country country = Country.UNKNOWN;
    public static bool dateFormatHasDayFirst = true;
    #endregion Regional

    public static Define.ProductInfo.OEM_Comp oemComp =
      Define.ProductInfo.OEM_Comp.DEFINE;

    /// <summary>
    /// Built once at type initialisation. Assigning softwareType or oemComp later does not rebuild
    /// it, so softwareName and companyURL keep the initial values unless productInfo itself is
    /// reassigned.
    /// </summary>
    public static Define.ProductInfo.ProductInfo productInfo =
      new Define.ProductInfo.ProductInfo( softwareType, oemComp );

    public static string softwareName {
      get {
        return productInfo.softwareName;
      }
    }

    public static string companyURL {
      get {
        return productInfo.companyURL;
      }
    }
    #endregion ConfiguratorSpecific

    #endregion productInfo

    public static bool isViewMode = false;
    public static bool isSimMode = false;

    #region Password
    public static string lockPass = "";
    public static string globalLockPass = "GLOBAL_LOCK_PASSWORD";
    #endregion Password
    
    #region Present Channel
    /// <summary>
    /// Sixteen flags, indexed 0 to 15, all false by default. firstPresentChannel starts at -1, so
    /// code reading it must treat -1 as meaning no channel is present.
    /// </summary>
    public static bool[] channelIsPresent = new bool[ 16 ];
    public static int firstPresentChannel = -1;
    #endregion Present Channel

    #region ShowCoord
    public  static bool showCoord = true;
    #endregion ShowCoord
    
    #region Pointers
    /// <summary>
    /// All four devices start as empty instances rather than null, so writeHistory's null check
    /// passes unless a caller assigns null.
    /// </summary>
    public static Device device = new Device();
    public static Device deviceAlt = new Device();

    public static Device fieldDevice = new Device();
    public static Device fieldDeviceAlt = new Device();

    public static string devSerial = "";
    public static string devName = "";

    public static string tbSourceData_Full = "";
    public static string tbSourceData_FilteredByRange = "tbSourceData_FilteredByRange";
    #endregion Pointers

    /// <summary>
    /// True only when device is non-null and is either a transmitter or a MerlinSentry; any other
    /// device, or null, gives false.
    /// </summary>
    public static bool writeHistory {
      get {
        return ( ( device != null ) &&
          ( ( device.isTransmitter ) || ( device.isMerlinSentry ) ) );
      }
    }

    #region Dataviewer
    public static int graphingMaxSamples = 400000;
    /// <summary>
    /// Margins are fractions, so 0.1 means 10% on the X axis and 0.08 means 8% on the Y axis.
    /// </summary>
    public static float marginPercX = 0.1f;
    public static float marginPercY = 0.08f;
    #endregion Dataviewer
  }
}
