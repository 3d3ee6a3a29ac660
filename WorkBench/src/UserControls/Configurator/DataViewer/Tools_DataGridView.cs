/*
 * Tool bar for a paged sample list. AddControl lays the controls out left to right, moving a
 * running x along, and Raise forwards each button click or combo change as an event with no data.
 * The host fills the bar with LoadSamplesPerPageCombo and LoadPageJump and enables the page
 * buttons through the Toggle methods. numPageJump is public, and the Go event carries no page
 * number.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WorkBench.UserControls.Configurator.DataViewer
{
    /// <summary>
    /// Tool bar of the list view: samples per page, page jump, first/previous/next/last page and
    /// CSV export. isLoading is set while the viewer fills it, so its changes are not taken as the
    /// user's.
    /// </summary>
    public class Tools_DataGridView : UserControl
    {
        public event EventHandler SamplesPerPageChanged;
        public event EventHandler JumpToPageClicked;
        public event EventHandler FirstClicked;
        public event EventHandler PrevClicked;
        public event EventHandler NextClicked;
        public event EventHandler LastClicked;
        public event EventHandler ExportCSVClicked;

        public bool isLoading = false;
        public ComboBox cmbSamplesPg = new ComboBox();
        public NumericUpDown numPageJump = new NumericUpDown();

        private Label lblPages = new Label();
        private Button btnFirst, btnPrev, btnNext, btnLast;

        public Tools_DataGridView()
        {
            int x = 4;
            AddControl(new Label { Text = "Samples/page", AutoSize = true, Top = 13 }, ref x);
            cmbSamplesPg.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbSamplesPg.Width = 60;
            cmbSamplesPg.Items.AddRange(new object[] { 50, 100, 500, 1000 });
            // This also fires for selections made in code, such as the one in
            // LoadSamplesPerPageCombo.
            cmbSamplesPg.SelectedIndexChanged += delegate { Raise(SamplesPerPageChanged); };
            AddControl(cmbSamplesPg, ref x);
            btnFirst = AddButton("|<", delegate { Raise(FirstClicked); }, ref x);
            btnPrev = AddButton("<", delegate { Raise(PrevClicked); }, ref x);
            AddControl(new Label { Text = "Page", AutoSize = true, Top = 13 }, ref x);
            numPageJump.Width = 60;
            AddControl(numPageJump, ref x);
            lblPages.Width = 50;
            lblPages.Top = 13;
            AddControl(lblPages, ref x);
            AddButton("Go", delegate { Raise(JumpToPageClicked); }, ref x);
            btnNext = AddButton(">", delegate { Raise(NextClicked); }, ref x);
            btnLast = AddButton(">|", delegate { Raise(LastClicked); }, ref x);
            // The button is widened to 80 only after it has been placed, so x counted it as 32
            // wide. The extra 80 in the bar's width below covers it.
            AddButton("Export CSV", delegate { Raise(ExportCSVClicked); }, ref x).Width = 80;
            // Width is the laid-out controls plus 80 pixels. The height of 42 fits the 24-pixel
            // buttons placed at top 9.
            this.Size = new Size(x + 80, 42);
        }

        /// <summary>
        /// Handlers get this tool bar as sender and no data.
        /// </summary>
        private void Raise(EventHandler handler)
        {
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void AddControl(Control c, ref int x)
        {
            c.Left = x;
            // Top 0 means not set, and such controls go to 9. Labels given Top 13 keep it, so
            // their text lines up with the buttons.
            if (c.Top == 0)
                c.Top = 9;
            this.Controls.Add(c);
            // The next control starts 4 pixels after this one's width, so Width must be set before
            // the call.
            x += c.Width + 4;
        }

        private Button AddButton(string text, EventHandler click, ref int x)
        {
            Button btn = new Button { Text = text, Width = 32, Height = 24 };
            btn.Click += click;
            AddControl(btn, ref x);
            return btn;
        }

        public void LoadSamplesPerPageCombo(int samplesPerPage)
        {
            // A value outside the default list (50, 100, 500, 1000) is appended so that it can be
            // selected. The list is not sorted again.
            if (!cmbSamplesPg.Items.Contains(samplesPerPage))
                cmbSamplesPg.Items.Add(samplesPerPage);
            // This raises SamplesPerPageChanged when the selection changes.
            cmbSamplesPg.SelectedItem = samplesPerPage;
        }

        public void LoadPageJump(int currentPage, int totalPages)
        {
            numPageJump.Minimum = 1;
            // At least 1, so zero pages still gives a valid range.
            numPageJump.Maximum = Math.Max(1, totalPages);
            // Value must lie inside Minimum and Maximum, so those are set first. currentPage is
            // clamped, so page 9 of 4 shows 4 and page 0 shows 1.
            numPageJump.Value = Math.Min(Math.Max(1, currentPage), numPageJump.Maximum);
            // The label shows the raw total, so zero pages reads "of 0" while the box shows 1.
            lblPages.Text = "of " + totalPages;
        }

        public void ToggleFirst(bool enabled) { btnFirst.Enabled = enabled; }
        public void TogglePrev(bool enabled) { btnPrev.Enabled = enabled; }
        public void ToggleNext(bool enabled) { btnNext.Enabled = enabled; }
        public void ToggleLast(bool enabled) { btnLast.Enabled = enabled; }
    }
}
