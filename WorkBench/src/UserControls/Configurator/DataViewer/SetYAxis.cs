/*
 * Dialog that edits a Y axis range. The constructor shows min and max as G6 text. OK parses both
 * boxes and checks that the minimum is below the maximum, then writes them to the public min and
 * max fields and closes with OK. On Cancel the fields keep the values that were passed in.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Define.UICommon;

namespace WorkBench.Forms
{
    /// <summary>
    /// Asks for the lowest and highest value of a graph's Y axis.
    /// </summary>
    public class SetYAxis : Form
    {
        public double min, max;

        private TextBox txtMin = new TextBox();
        private TextBox txtMax = new TextBox();

        public SetYAxis(double min, double max)
        {
            this.min = min;
            this.max = max;
            this.Text = "Set Y Axis Range";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = this.MinimizeBox = false;
            this.ClientSize = new Size(230, 110);

            txtMin.Bounds = new Rectangle(80, 12, 138, 20);
            txtMax.Bounds = new Rectangle(80, 40, 138, 20);
            // G6 keeps six significant digits, so 12.3456789 shows as 12.3457. An untouched box
            // therefore parses back to the rounded value, not to the original one.
            txtMin.Text = min.ToString("G6");
            txtMax.Text = max.ToString("G6");
            Button btnOK = new Button { Text = "OK", Bounds = new Rectangle(62, 74, 75, 26) };
            Button btnCancel = new Button { Text = "Cancel", Bounds = new Rectangle(143, 74, 75, 26), DialogResult = DialogResult.Cancel };
            btnOK.Click += new EventHandler(btnOK_Click);

            this.Controls.AddRange(new Control[] { new Label { Text = "Minimum", Location = new Point(12, 15), AutoSize = true }, txtMin,
                new Label { Text = "Maximum", Location = new Point(12, 43), AutoSize = true }, txtMax, btnOK, btnCancel });
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            double newMin, newMax;
            // Parsing uses the current culture. If either text fails to parse, or the minimum is
            // not below the maximum, the dialog stays open and min and max are left unchanged.
            if (!double.TryParse(txtMin.Text, out newMin) || !double.TryParse(txtMax.Text, out newMax) || newMin >= newMax)
            {
                MyMessageBox.Show("The minimum must be a number below the maximum.", MyMessageBox.Icons.EXCLAMATION);
                return;
            }
            min = newMin;
            max = newMax;
            this.DialogResult = DialogResult.OK;
        }
    }
}
