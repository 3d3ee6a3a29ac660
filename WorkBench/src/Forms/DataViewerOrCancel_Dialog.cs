/*
 * Modal prompt shown when another instance is using the device's configuration. It returns
 * DialogResult.OK when the user picks the Data Viewer and Cancel when they pick disconnect. The
 * constructor restacks the controls under the wrapped description and shrinks the window to fit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WorkBench.Forms
{
    public partial class DataViewerOrCancel_Dialog : Form
    {
        int interControlMargin = 10;

        public DataViewerOrCancel_Dialog()
        {
            InitializeComponent();
            lblDesc.Text = "Another instance of " + Statix.softwareName + " is currently accessing this device's configuration.";
            // A height limit of 0 means unlimited, so the auto-sized label wraps at the question's
            // width and grows taller. The positions below use that height.
            lblDesc.MaximumSize = new Size(lblQuestion.Width, 0);

            lblQuestion.Location = new Point(lblDesc.Location.X, lblDesc.Location.Y + lblDesc.Height + interControlMargin);

            int yOffset = lblQuestion.Location.Y + lblQuestion.Height + interControlMargin;
            btnDataViewer.Location = new Point(btnDataViewer.Location.X, yOffset);
            btnDisconnect.Location = new Point(btnDisconnect.Location.X, yOffset);

            Size size = ClientSize;
            ClientSize = new Size(size.Width, btnDisconnect.Location.Y + btnDisconnect.Height + interControlMargin);
            // Pins the outer size to the recalculated one so the dialog cannot be resized.
            this.MaximumSize = this.MinimumSize = size = this.Size;
        }

        private void btnDataViewer_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnDisconnect_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
