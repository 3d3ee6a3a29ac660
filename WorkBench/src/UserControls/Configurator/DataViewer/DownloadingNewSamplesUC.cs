/*
 * Shows the progress of the backlog download: a progress bar and a time-remaining label that the
 * owner updates, and a Cancel button. A click on Cancel is passed on as CancelClicked with this
 * control as sender. The control keeps no download state of its own and only displays what it is
 * given.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WorkBench.UserControls.Configurator.DataViewer
{
    /// <summary>
    /// Progress of the backlog download, with the time it still needs and a Cancel button.
    /// </summary>
    public class DownloadingNewSamplesUC : UserControl
    {
        public event EventHandler CancelClicked;

        private ProgressBar pbar = new ProgressBar();
        private Label lblTimeRemaining = new Label();

        public DownloadingNewSamplesUC()
        {
            pbar.Bounds = new Rectangle(4, 6, 150, 16);
            lblTimeRemaining.Bounds = new Rectangle(4, 24, 150, 16);
            Button btnCancel = new Button { Text = "Cancel", Bounds = new Rectangle(160, 9, 60, 24) };
            btnCancel.Click += delegate { if (CancelClicked != null) CancelClicked(this, EventArgs.Empty); };
            this.Controls.Add(pbar);
            this.Controls.Add(lblTimeRemaining);
            this.Controls.Add(btnCancel);
            this.Size = new Size(226, 42);
        }

        public void UpdateProgressBarPercentage(int percentage)
        {
            // ProgressBar.Value throws ArgumentOutOfRangeException outside Minimum to Maximum, so
            // the percentage is clamped first; with the default range 0 to 100, 130 becomes 100
            // and -5 becomes 0.
            pbar.Value = Math.Max(pbar.Minimum, Math.Min(pbar.Maximum, percentage));
        }

        public void UpdateTimeRemaining(string timeRemaining)
        {
            // The text is shown exactly as passed, so the caller formats the remaining time.
            lblTimeRemaining.Text = timeRemaining;
        }
    }
}
