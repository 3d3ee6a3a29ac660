/*
 * Shows the current device plugin's MQTT connection and subscription state, plus a tinted error
 * panel when an MQTT error is set outside sim mode. SetMqttStatus fills the labels, sizes the
 * panel to the wrapped error text, and resizes the control to end 10 pixels below its lowest
 * visible element, raising HeightChanged only when the height actually changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WorkBench.DataClasses;

namespace WorkBench.UI.Configurator.ModemWiFi
{
    public partial class MqttStatus : UserControl
    {
        public event EventHandler HeightChanged;

        public MqttStatus()
        {
            InitializeComponent();

            pnlError.BackColor = Color.FromArgb(242, 222, 222);
            lblError.ForeColor = Color.FromArgb(185, 109, 108);

            // This caps the label width so that error text wraps inside the panel with a 5-pixel
            // right margin; at designer sizes that is 439 - 102 - 5 = 332.
            lblError.MaximumSize = new Size(pnlError.Width - lblError.Location.X - 5, 0);
        }

        public void SetMqttStatus()
        {
            PluginBase plugin = Statix.device.pluginBase;
            if (plugin == null) { return; }

            //from info about mqtt status, update the values
            lblStatus_Value.Text = plugin.mqttIsConnected ? "Connected" : "Disconnected";
            lblSubscribed_Value.Text = plugin.mqttIsSubscribed ? "True" : "False";

            //set and display errors if any
            bool isShowErrorPnl = !Statix.isSimMode && plugin.mqttError.value != MqttError.NONE;
            if (isShowErrorPnl)
            {
                lblError.Text = plugin.mqttErrorMessage;
                // The panel's height is set to the wrapped label's bottom plus 6 pixels.
                pnlError.Size = new Size(pnlError.Width, lblError.Location.Y + lblError.Height + 6);
            }
            pnlError.Visible = isShowErrorPnl;

            //determine new height
            const int padding_bottom = 10;
            int newHeight = isShowErrorPnl ?
                pnlError.Location.Y + pnlError.Height + padding_bottom :
                lblSubscribed_Value.Location.Y + lblSubscribed_Value.Height + padding_bottom;
            //update height and trigger event
            bool isHeightChanged = this.Height != newHeight;
            // If the height is unchanged, no resize happens and no event is raised.
            if (isHeightChanged)
            {
                this.Size = new Size(this.Width, newHeight);
                if (HeightChanged != null)
                {
                    HeightChanged(this, new EventArgs());
                }
            }
        }
    }
}
