/*
 * Wait screen for a data-log download: it sets its text, stacks the labels and progress bar under
 * the wrapped text, and raises CancelClicked when the cancel image panel is clicked. pbar and
 * lblTimeRemaining are public so the owning code can update progress.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WorkBench.UI.ColorTheme;

namespace WorkBench.UserControls.Configurator.DataLogDownload
{
    public partial class DataLogDownloadingUC : UserControl
    {
        public event EventHandler CancelClicked;

        public DataLogDownloadingUC()
        {
            this.InitializeComponent();

            this.BackColor = Color.FromArgb(245, 245, 245);

            pnlTitleUnderline.BackColor = ConfigColors.clrUnderlines;

            lblBold.Text = "Please wait while WorkBench downloads your data log from the ZEN-16's internal memory.";
            lblDesc.Text = "You can view this data afterwards by setting your data source to 'Database/SD Card' in the Data Viewer's 'Data Source' settings panel";

            // A height limit of 0 lets both labels wrap at the underline's width and grow
            // downward. Their heights then drive the stacking below.
            lblBold.MaximumSize = lblDesc.MaximumSize = new Size(pnlTitleUnderline.Width, 0);
            int interControlMargin = 10;

            lblDesc.Location = new Point(lblDesc.Location.X, lblBold.Location.Y + lblBold.Height + interControlMargin);
            pbar.Location = new Point(pbar.Location.X, lblDesc.Location.Y + lblDesc.Height + interControlMargin);
            // Kept closer than the other gaps so the time label sits just under the bar.
            lblTimeRemaining.Location = new Point(lblTimeRemaining.Location.X, pbar.Location.Y + pbar.Height + 2);
            lblTimeRemaining.Text = "";
        }

        private void pnlCancel_Click(object sender, EventArgs e)
        {
            // With no subscribers, clicking cancel does nothing.
            if (CancelClicked != null)
                CancelClicked(this, EventArgs.Empty);
        }
    }
}
