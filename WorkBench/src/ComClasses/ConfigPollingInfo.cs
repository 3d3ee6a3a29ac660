using System.Windows.Forms;
using System.Timers;
using Define.Utilities;



namespace WorkBench.ComClasses
{
    /// <summary>
    /// ConfigPollingInfo shows config-specific polling info - device os data...
    /// </summary>
    public class ConfigPollingInfo
    {
        //internal...
        public string pcID = "";

        //user defined...
        public Tab currTab = Tab.NULL;
        public bool pnlScalingOffsetsVisible = false;
        /// <summary>
        /// Held as text, not a number. A new instance starts on channel "1".
        /// </summary>
        public string inputsChannel = "1";

        public WritePendingFlag modemWiFiDynDNSResetPending = new WritePendingFlag();
    }
}
