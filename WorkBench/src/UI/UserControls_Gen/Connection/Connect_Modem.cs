using System.Windows.Forms;

namespace WorkBench.UI.UserControls_Gen.Connection
{
    public partial class Connect_Modem : UserControl
    {
        /// <summary>
        /// Station address is limited to 1..255 and port to 0..49151 in InitializeComponent.
        /// </summary>
        public Connect_Modem()
        {
            InitializeComponent();
        }
    }
}
