/*
 * A form that collects a printer, a page orientation and an action; the caller reads
 * thisSelection, thisOrientation and thisPrinter once it closes. Every button goes through Choose,
 * which records all three choices and then closes the form. Closing from the title bar skips
 * Choose, so thisSelection stays CANCEL and thisPrinter stays null.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace WorkBench.UserControls.Configurator.DataViewer
{
    /// <summary>
    /// Asks for the printer and the page orientation of a data viewer print, and whether to print
    /// or preview first.
    /// </summary>
    public class PrintDialog : Form
    {
        public enum selection { CANCEL, PRINT, PRINT_PREVIEW }
        public enum orientation { PORTRAIT, LANDSCAPE }

        public selection thisSelection = selection.CANCEL;
        public orientation thisOrientation = orientation.LANDSCAPE;
        public string thisPrinter;

        private ComboBox cmbPrinter = new ComboBox();
        private RadioButton rbPortrait = new RadioButton();
        private RadioButton rbLandscape = new RadioButton();

        public PrintDialog(string printerName)
        {
            this.Text = "Print";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = this.MinimizeBox = false;
            this.ClientSize = new Size(330, 130);

            cmbPrinter.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbPrinter.Bounds = new Rectangle(70, 12, 248, 21);
            foreach (string printer in PrinterSettings.InstalledPrinters)
                cmbPrinter.Items.Add(printer);
            // If printerName is null or not installed, SelectedIndex stays -1 and the first
            // installed printer is picked instead. With no printers installed, nothing is selected
            // and thisPrinter ends up null.
            cmbPrinter.SelectedItem = printerName;
            if (cmbPrinter.SelectedIndex < 0 && cmbPrinter.Items.Count > 0)
                cmbPrinter.SelectedIndex = 0;

            rbPortrait.Text = "Portrait";
            rbPortrait.Bounds = new Rectangle(70, 44, 90, 20);
            rbLandscape.Text = "Landscape";
            rbLandscape.Bounds = new Rectangle(170, 44, 100, 20);
            // Landscape is checked by default to match thisOrientation's initial value. Both radio
            // buttons share the form as their container, so checking one clears the other.
            rbLandscape.Checked = true;

            Button btnPrint = new Button { Text = "Print", Bounds = new Rectangle(78, 92, 75, 26) };
            Button btnPreview = new Button { Text = "Preview", Bounds = new Rectangle(160, 92, 75, 26) };
            Button btnCancel = new Button { Text = "Cancel", Bounds = new Rectangle(243, 92, 75, 26) };
            btnPrint.Click += delegate { Choose(selection.PRINT); };
            btnPreview.Click += delegate { Choose(selection.PRINT_PREVIEW); };
            btnCancel.Click += delegate { Choose(selection.CANCEL); };

            this.Controls.AddRange(new Control[] { new Label { Text = "Printer", Location = new Point(12, 15), AutoSize = true },
                cmbPrinter, rbPortrait, rbLandscape, btnPrint, btnPreview, btnCancel });
            // Esc clicks btnCancel, so it also runs Choose and records the current printer and
            // orientation.
            this.CancelButton = btnCancel;
        }

        private void Choose(selection choice)
        {
            thisSelection = choice;
            thisOrientation = rbPortrait.Checked ? orientation.PORTRAIT : orientation.LANDSCAPE;
            thisPrinter = (string)cmbPrinter.SelectedItem;
            this.Close();
        }
    }
}
