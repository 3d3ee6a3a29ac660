/*
 * Shows one discovered network device as a row: a radio button labelled with its IP address, its
 * product name when the type is known and its name when that is not empty, plus an Ethernet or
 * WiFi icon. The address, name, type and connection type are kept in public fields, and the
 * control raises Checked when its radio button becomes selected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Define.ProductInfo;

namespace WorkBench.UI.UserControls_Gen
{
    public partial class DiscoveredDevice : UserControl
    {
        #region enums
        public enum TCPType
        {
            ETHERNET,
            WIFI,
        }
        #endregion enums

        #region events
        public event EventHandler Checked;

        /// <summary>
        /// Image paths are built once from Statix.filePath_WorkBench, when the type is first used.
        /// </summary>
        private static string radioImgPrefix = Statix.filePath_WorkBench + "radio_";
        private static string radioOn =  radioImgPrefix + "On.png";
        private static string radioOff = radioImgPrefix + "Off.png";

        private static string iconEthernet = Statix.filePath_WorkBench + "icon_Ethernet.png";
        private static string iconWiFi = Statix.filePath_WorkBench + "icon_WiFi.png";

#endregion events
        #region accessors
        public bool isChecked
        {
            get { return radioButton.Checked; }
        }
        #endregion accessors

        #region global vars
        public string ip = "";
        public string name = "";

        /// <summary>
        /// this is non-zero only if we know what product type this device is
        /// (we should only use this for any special case)
        /// </summary>
        public DeviceType deviceType = DeviceType.NULL;

        public TCPType connType = TCPType.ETHERNET;

        #endregion global vars
        #region constructor

        /// <summary>
        /// The label is a leading space and the IP, then three spaces and the product name if
        /// deviceType is not NULL, then ": " and the name if it is not empty. Image.FromFile throws
        /// if the icon file is missing.
        /// </summary>
        public DiscoveredDevice(string ip, string name, DeviceType deviceType, TCPType connType)
        {
            InitializeComponent();

            this.ip = ip;
            this.name = name;
            this.deviceType = deviceType;
            this.connType = connType;

            string text = " " + ip;
            if (deviceType != DeviceType.NULL)
            {
                text += "   " + Statix.productInfo.GetNameFromType(deviceType);
            }

            if (name != "")
            {
                text += ": " + name;
            }

            radioButton.Text = text;

            // Any connection type other than ETHERNET gets the WiFi icon.
            if (connType == TCPType.ETHERNET)
            {
                pnlType.BackgroundImage = Image.FromFile(iconEthernet);
            }
            else
            {
                pnlType.BackgroundImage = Image.FromFile(iconWiFi);
            }
        }
        #endregion constructor
        #region event handlers

        /// <summary>
        /// Raises Checked only when the button becomes selected, not when it is cleared.
        /// </summary>
        void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton.Checked && Checked != null)
                Checked(this, EventArgs.Empty);
        }
        #endregion event handlers
        #region methods
        /// <summary>
        /// Clearing the button fires CheckedChanged, but the handler raises nothing for an
        /// unchecked button.
        /// </summary>
        public void Uncheck()
        {
            radioButton.Checked = false;
        }

        #endregion methods
    }
}
