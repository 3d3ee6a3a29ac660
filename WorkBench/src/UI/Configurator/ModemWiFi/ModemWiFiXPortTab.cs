namespace WorkBench.UI.Configurator.ModemWiFi
{
    /// <summary>
    /// The sub-tabs of the modem, WiFi and XPort Pro (Ethernet) tabs. NONE is 0: no sub-tab is
    /// selected.
    /// </summary>
    public enum ModemWiFiXPortTab { NONE, MODEM, WIFI, XPORT_PRO, REMOTE_ACCESS, CONTACTS, ALARMS, DATALOG, SERVER_UPDATE, XIVELY }
}
