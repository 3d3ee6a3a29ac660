/*
 * User control that shows a signal-strength bar image and keeps a coarse signal bucket.
 * UpdateSignalStrength reads the current device's plugin strength, halves it with integer division
 * and caps it at 16. It swaps in the matching image only when it differs and sets currAppSignal;
 * lastAppSignal is not changed here.
 */
using System.Windows.Forms;
using WorkBench.DataClasses;
using WorkBench.UI.Configurator.ModemWiFi;

namespace WorkBench.UI.Configurator.ModemWiFi
{
    public partial class SignalStrength : UserControl
    {
        public SignalStrength()
        {
            InitializeComponent();
        }


        public AppSignal currAppSignal = AppSignal.HIDDEN;
        public AppSignal lastAppSignal = AppSignal.HIDDEN;


        public void UpdateSignalStrength( )
        {
            PluginBase plugin = Statix.device.pluginBase;

            int signalStrength = plugin.signalStrength.value / 2;
            if(signalStrength > 16)
                signalStrength = 16;

            // A halved value below zero leaves the image and currAppSignal unchanged. Example: raw
            // 13 halves to 6, which loads signalStrength_6.png and picks the 5-to-6 bucket.
            if(signalStrength > -1 && signalStrength < 17)
            {
                string st = "signalStrength_" + signalStrength + ".png";

                Define.Utilities.UIHelper.AssignBGImageIfDifferent(pnlSignalStrength, Statix.filePath_ModemWiFiGen + st, true);
                

                if(signalStrength <= 2)
                {
                    currAppSignal = AppSignal._0to2;
                }
                else if(signalStrength <= 4)
                {
                    currAppSignal = AppSignal._3to4;
                }
                else if(signalStrength <= 6)
                {
                    currAppSignal = AppSignal._5to6;
                }
                else if(signalStrength <= 8)
                {
                    currAppSignal = AppSignal._7to8;
                }
                else
                {
                    currAppSignal = AppSignal._9to16;
                }
            }
        }

    }
}
