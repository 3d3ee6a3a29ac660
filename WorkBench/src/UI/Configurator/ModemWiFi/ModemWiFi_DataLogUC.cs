using WorkBench.DataClasses;

namespace WorkBench.UI.Configurator.ModemWiFi
{
    /// <summary>
    /// The Data Log sub-tab. ModemWiFi_TopNavUC never shows its tab, so it holds no settings:
    /// the data log e-mail is set through the application.
    /// </summary>
    public class ModemWiFi_DataLogUC : BaseTabClassUC
    {
        public void CustomizeHTML()
        {
        }
    }
}
