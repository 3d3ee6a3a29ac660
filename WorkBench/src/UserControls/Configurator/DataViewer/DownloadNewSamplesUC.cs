/*
 * Shows how many samples on the device are still to be downloaded and offers a Get button.
 * LoadWithSampleCount sets the label's text, and a click on Get is passed on as GetClicked with
 * this control as sender.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WorkBench.UserControls.Configurator.DataViewer
{
    /// <summary>
    /// Tells how many samples on the device are not yet downloaded and offers to get them.
    /// </summary>
    public class DownloadNewSamplesUC : UserControl
    {
        public event EventHandler GetClicked;

        private Label lblSamples = new Label();

        public DownloadNewSamplesUC()
        {
            lblSamples.AutoSize = false;
            lblSamples.TextAlign = ContentAlignment.MiddleRight;
            // The label is right-aligned and ends at x 220, so its text sits just left of the
            // button at x 226.
            lblSamples.Bounds = new Rectangle(0, 9, 220, 24);
            Button btnGet = new Button { Text = "Get", Bounds = new Rectangle(226, 9, 60, 24) };
            // GetClicked is raised only when a handler is attached, so a click with none attached
            // does nothing.
            btnGet.Click += delegate { if (GetClicked != null) GetClicked(this, EventArgs.Empty); };
            this.Controls.Add(lblSamples);
            this.Controls.Add(btnGet);
            this.Size = new Size(292, 42);
        }

        public void LoadWithSampleCount(int sampleCount)
        {
            // "{0:n0}" groups thousands by the current culture and drops decimals; 12345 gives
            // "12,345" in an English culture.
            lblSamples.Text = string.Format("{0:n0}", sampleCount) + " samples on the device to download";
        }
    }
}
