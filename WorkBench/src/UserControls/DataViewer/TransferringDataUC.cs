using System;
using System.Drawing;
using System.Windows.Forms;

namespace WorkBench.UserControls.DataViewer
{
    /// <summary>
    /// Shown in place of the data viewer while it reads the device's log (with progress) and then
    /// while it processes the samples.
    /// </summary>
    public class TransferringDataUC : UserControl
    {
        private Label lblTitle = new Label();
        private ProgressBar pbar = new ProgressBar();
        private Label lblTimeRemaining = new Label();

        public TransferringDataUC(bool processing)
        {
            lblTitle.AutoSize = true;
            lblTitle.Font = new Font(this.Font.FontFamily, 12f);
            lblTitle.Top = 100;
            pbar.Size = new Size(300, 20);
            pbar.Top = 140;
            lblTimeRemaining.AutoSize = true;
            lblTimeRemaining.Top = 166;
            this.Controls.Add(lblTitle);
            this.Controls.Add(pbar);
            this.Controls.Add(lblTimeRemaining);
            this.BackColor = Color.White;
            this.Size = new Size(826, 472);

            lblTitle.Text = "Downloading data from the device...";
            if (processing)
                ShowProcessing();
        }

        public void ShowProcessing()
        {
            lblTitle.Text = "Processing data...";
            pbar.Style = ProgressBarStyle.Marquee;
            lblTimeRemaining.Visible = false;
            CenterGraphics();
        }

        public void UpdateProgress(int percentage, string timeRemaining)
        {
            pbar.Value = Math.Max(pbar.Minimum, Math.Min(pbar.Maximum, percentage));
            lblTimeRemaining.Text = timeRemaining;
            CenterGraphics();
        }

        /// <summary>
        /// Centres the title, the bar and the time left across the control.
        /// </summary>
        public void CenterGraphics()
        {
            foreach (Control c in this.Controls)
                c.Left = (this.Width - c.Width) / 2;
        }
    }
}
