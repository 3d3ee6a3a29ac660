/*
 * Dialog that edits the time range of a graph's X axis. The constructor keeps the given range in
 * dtMinAlt and dtMaxAlt, lays out two pickers and the buttons, and pulls any start or end earlier
 * than the pickers allow up to their minimum. OK checks that the start comes first, sets
 * xAxisAltered when either picker differs from the given time, and copies both picker values into
 * the Alt fields. After the dialog closes, the caller reads xAxisAltered and the Alt fields.
 * followCP only makes the dialog taller and shows the note about auto-scroll.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Define.UICommon;
using WorkBench.UserControls.Configurator.DataViewer;

namespace WorkBench.UI.Forms_Gen
{
    /// <summary>
    /// Asks for the first and last time shown on a graph's X axis. While the viewer follows the
    /// latest samples, a new range stops the following.
    /// </summary>
    public class SetXAxis : Form
    {
        public DVSettClass settings;
        /// <summary>
        /// Set only by OK, and only when the chosen range differs from the one passed in. It stays
        /// false on Cancel.
        /// </summary>
        public bool xAxisAltered = false;
        /// <summary>
        /// These start as the constructor's range and OK overwrites them with the picker values, so
        /// after Cancel they still hold the range that was given.
        /// </summary>
        public DateTime dtMinAlt, dtMaxAlt;

        private DateTimePicker dtpMin = new DateTimePicker();
        private DateTimePicker dtpMax = new DateTimePicker();

        public SetXAxis(DVSourceType sourceType, int dataSourceID, bool followCP, DateTime dtMin, DateTime dtMax)
        {
            settings = new DVSettClass(dataSourceID);
            dtMinAlt = dtMin;
            dtMaxAlt = dtMax;

            this.Text = "Set X Axis Range";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = this.MinimizeBox = false;
            // The extra 20 pixels leave room for the auto-scroll note when followCP is set. The
            // button row below is placed from this height.
            this.ClientSize = new Size(260, followCP ? 130 : 110);

            foreach (DateTimePicker dtp in new DateTimePicker[] { dtpMin, dtpMax })
            {
                dtp.Format = DateTimePickerFormat.Custom;
                dtp.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            }
            dtpMin.Bounds = new Rectangle(60, 12, 188, 20);
            dtpMax.Bounds = new Rectangle(60, 40, 188, 20);
            // An empty graph's axis starts at XDate 0 (1899), before the earliest date a picker takes.
            dtpMin.Value = (dtMin < DateTimePicker.MinimumDateTime) ? DateTimePicker.MinimumDateTime : dtMin;
            dtpMax.Value = (dtMax < DateTimePicker.MinimumDateTime) ? DateTimePicker.MinimumDateTime : dtMax;
            Label lblFollow = new Label { Text = "Auto-scroll will be turned off.", Location = new Point(12, 68), AutoSize = true, Visible = followCP };
            // The buttons sit 36 pixels above the bottom edge: y 94 with followCP and y 74
            // without.
            int yButtons = this.ClientSize.Height - 36;
            Button btnOK = new Button { Text = "OK", Bounds = new Rectangle(92, yButtons, 75, 26) };
            // Its DialogResult closes the dialog without running any handler, so xAxisAltered and
            // the Alt fields keep their starting values.
            Button btnCancel = new Button { Text = "Cancel", Bounds = new Rectangle(173, yButtons, 75, 26), DialogResult = DialogResult.Cancel };
            btnOK.Click += new EventHandler(btnOK_Click);

            this.Controls.AddRange(new Control[] { new Label { Text = "From", Location = new Point(12, 15), AutoSize = true }, dtpMin,
                new Label { Text = "To", Location = new Point(12, 43), AutoSize = true }, dtpMax, lblFollow, btnOK, btnCancel });
            // Enter runs btnOK_Click and Escape clicks Cancel.
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Equal times are refused as well as a reversed range, and the dialog stays open.
            if (dtpMin.Value >= dtpMax.Value)
            {
                MyMessageBox.Show("The start must be before the end.", MyMessageBox.Icons.EXCLAMATION);
                return;
            }
            // An untouched picker keeps the time it was given, so an unchanged range is not altered.
            xAxisAltered = dtpMin.Value != dtMinAlt || dtpMax.Value != dtMaxAlt;
            // A start that the constructor raised to the picker minimum counts as altered, because
            // the picker's value no longer equals the time that was passed in.
            dtMinAlt = dtpMin.Value;
            dtMaxAlt = dtpMax.Value;
            // Setting DialogResult on a modal form closes it.
            this.DialogResult = DialogResult.OK;
        }
    }
}
