namespace WorkBench.UserControls.Configurator.DataLogDownload
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// First page of the wizard: changing the logged channels clears the device's data log, so it
    /// offers to download the log into the database first (Download), to clear it without a
    /// download (Discard), or to leave the channels as they are (Cancel).
    /// </summary>
    public class DataLogDownload_StartUC : UserControl
    {
        public event EventHandler CancelClicked;
        public event EventHandler DiscardClicked;
        public event EventHandler DownloadClicked;

        public DataLogDownload_StartUC()
        {
            this.BackColor = Color.FromArgb(245, 245, 245);
            this.Size = new Size(532, 326);

            Label lblTitle = new Label { Text = "Data Log", AutoSize = true, Location = new Point(17, 24) };
            lblTitle.Font = new Font(this.Font, FontStyle.Bold);
            Panel pnlTitleUnderline = new Panel { BackColor = WorkBench.UI.ColorTheme.ConfigColors.clrUnderlines, Bounds = new Rectangle(20, 47, 492, 1) };
            Label lblDesc = new Label { Location = new Point(17, 68), MaximumSize = new Size(492, 0), AutoSize = true };
            lblDesc.Text = "Changing the logged channels clears the data log in the device's memory. "
                + "Download the data log into the database first, so that you can view it later in the Data Viewer?";

            Button btnDownload = new Button { Text = "Download", Bounds = new Rectangle(269, 279, 77, 30) };
            Button btnDiscard = new Button { Text = "Discard", Bounds = new Rectangle(352, 279, 77, 30) };
            Button btnCancel = new Button { Text = "Cancel", Bounds = new Rectangle(435, 279, 77, 30) };
            btnDownload.Click += delegate { if (DownloadClicked != null) DownloadClicked(this, EventArgs.Empty); };
            btnDiscard.Click += delegate { if (DiscardClicked != null) DiscardClicked(this, EventArgs.Empty); };
            btnCancel.Click += delegate { if (CancelClicked != null) CancelClicked(this, EventArgs.Empty); };

            this.Controls.AddRange(new Control[] { lblTitle, pnlTitleUnderline, lblDesc, btnDownload, btnDiscard, btnCancel });
        }
    }
}
