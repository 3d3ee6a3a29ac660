using WorkBench.DataClasses;

namespace WorkBench.UI.Configurator.ModemWiFi
{
    /// <summary>
    /// The Remote Access sub-tab. ModemWiFi_TopNavUC never shows its tab, so it holds no settings:
    /// the remote access settings (dynamic DNS) are set through the application.
    /// </summary>
    public class ModemWiFi_RemoteUC : BaseTabClassUC
    {
        public void CustomizeHTML()
        {
        }
    }
}
