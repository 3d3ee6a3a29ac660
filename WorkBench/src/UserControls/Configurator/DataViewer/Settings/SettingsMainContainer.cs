/*
 * Settings page for one data source's viewer options. The constructor loads a DVSettClass for the
 * given ID. It lays out four check box rows and a 3 × 3 grid of boxes for the main graphs' title,
 * X axis and Y axis labels, then fills them all from the settings. OK copies every control back
 * into that settings object, including the label texts, saves it with DBMethods.SaveDVSett and
 * closes the host form with OK. Cancel closes the form without writing anything back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WorkBench.UserControls.Configurator.DataViewer.Settings
{
    /// <summary>
    /// The data viewer's settings of one data source: auto-scroll, auto-download, the values left
    /// off the graphs and the master graphs' labels. OK saves them and closes the dialog with OK.
    /// </summary>
    public class SettingsMainContainer : UserControl
    {
        public DVSettClass settings;

        private CheckBox chkAutoScroll = new CheckBox { Text = "Auto-scroll on start, showing the last (seconds)", AutoSize = true };
        /// <summary>
        /// The range runs from 1 second to 365 days (31,536,000 seconds).
        /// </summary>
        private NumericUpDown numAutoScrollRange = new NumericUpDown { Minimum = 1, Maximum = 31536000, Width = 80 };
        private CheckBox chkAutoDownload = new CheckBox { Text = "Download samples waiting on the device automatically", AutoSize = true };
        private CheckBox chkExcludeUnder = new CheckBox { Text = "Leave out values under", AutoSize = true };
        /// <summary>
        /// Covers the whole int range, so the cast back to int on OK cannot overflow.
        /// </summary>
        private NumericUpDown numExcludeUnder = new NumericUpDown { Minimum = int.MinValue, Maximum = int.MaxValue, Width = 80 };
        private CheckBox chkExcludeOver = new CheckBox { Text = "Leave out values over", AutoSize = true };
        private NumericUpDown numExcludeOver = new NumericUpDown { Minimum = int.MinValue, Maximum = int.MaxValue, Width = 80 };
        /// <summary>
        /// Rows are Channels, DI / Tot and Aux. Columns are title, X axis and Y axis, in this order
        /// in both the constructor and OK.
        /// </summary>
        private TextBox[][] txtMainLabels = new TextBox[3][];

        public SettingsMainContainer(int dataSourceID)
        {
            settings = new DVSettClass(dataSourceID);
            this.Size = new Size(460, 330);
            this.BackColor = Color.White;

            AddRow(chkAutoScroll, numAutoScrollRange, 12);
            AddRow(chkAutoDownload, null, 40);
            AddRow(chkExcludeUnder, numExcludeUnder, 68);
            AddRow(chkExcludeOver, numExcludeOver, 96);

            chkAutoScroll.Checked = settings.autoScroll;
            // Because the control's minimum is 1, any range under one second, including zero,
            // shows as 1. TotalSeconds is truncated by the cast, so 90.7 seconds shows as 90.
            numAutoScrollRange.Value = Math.Max(1, (int)settings.autoScrollRange.TotalSeconds);
            chkAutoDownload.Checked = settings.autoDownload;
            chkExcludeUnder.Checked = settings.excludeUnderEnabled;
            numExcludeUnder.Value = settings.excludeUnderVal;
            chkExcludeOver.Checked = settings.excludeOverEnabled;
            numExcludeOver.Value = settings.excludeOverVal;

            string[] sections = { "Channels", "DI / Tot", "Aux" };
            GraphLabels[] labels = { settings.ch_Main_Labels, settings.di_Tot_Main_Labels, settings.aux_Main_Labels };
            string[] heads = { "Master graph", "Title", "X axis", "Y axis" };
            for (int col = 0; col < heads.Length; col++)
                this.Controls.Add(new Label { Text = heads[col], Location = new Point(12 + col * 110, 136), AutoSize = true });
            for (int row = 0; row < 3; row++)
            {
                this.Controls.Add(new Label { Text = sections[row], Location = new Point(12, 163 + row * 28), AutoSize = true });
                txtMainLabels[row] = new TextBox[3];
                string[] values = { labels[row].title, labels[row].x_axis, labels[row].y_axis };
                for (int col = 0; col < 3; col++)
                {
                    // The box at (row, col) sits at x = 122 + 110·col, y = 160 + 28·row. For
                    // example, Aux's Y axis box is at (342, 216).
                    txtMainLabels[row][col] = new TextBox { Text = values[col], Bounds = new Rectangle(122 + col * 110, 160 + row * 28, 104, 20) };
                    this.Controls.Add(txtMainLabels[row][col]);
                }
            }

            Button btnOK = new Button { Text = "OK", Bounds = new Rectangle(290, 292, 75, 26) };
            Button btnCancel = new Button { Text = "Cancel", Bounds = new Rectangle(373, 292, 75, 26) };
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Click += delegate { CloseForm(DialogResult.Cancel); };
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
        }

        /// <summary>
        /// Puts a check box at the left of row y and, when one is given, its value control at x
        /// 368, 2 pixels higher so the two line up.
        /// </summary>
        private void AddRow(CheckBox chk, Control value, int y)
        {
            chk.Location = new Point(12, y);
            this.Controls.Add(chk);
            if (value != null)
            {
                value.Location = new Point(368, y - 2);
                this.Controls.Add(value);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            settings.autoScroll = chkAutoScroll.Checked;
            // The control's value is a number of seconds.
            settings.autoScrollRange = TimeSpan.FromSeconds((double)numAutoScrollRange.Value);
            settings.autoDownload = chkAutoDownload.Checked;
            settings.excludeUnderEnabled = chkExcludeUnder.Checked;
            settings.excludeUnderVal = (int)numExcludeUnder.Value;
            settings.excludeOverEnabled = chkExcludeOver.Checked;
            settings.excludeOverVal = (int)numExcludeOver.Value;
            // Uses the same row order as the constructor's grid, so each row of boxes goes back to
            // the labels it was filled from.
            GraphLabels[] labels = { settings.ch_Main_Labels, settings.di_Tot_Main_Labels, settings.aux_Main_Labels };
            for (int row = 0; row < 3; row++)
            {
                labels[row].title = txtMainLabels[row][0].Text;
                labels[row].x_axis = txtMainLabels[row][1].Text;
                labels[row].y_axis = txtMainLabels[row][2].Text;
            }

            // Saved before the form closes. settings was loaded for this data source in the
            // constructor, so the same source is written back.
            DBMethods.SaveDVSett(settings);
            CloseForm(DialogResult.OK);
        }

        private void CloseForm(DialogResult result)
        {
            Form form = this.FindForm();
            form.DialogResult = result;
            form.Close();
        }
    }
}
