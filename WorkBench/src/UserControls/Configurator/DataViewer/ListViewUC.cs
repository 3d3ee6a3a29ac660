using System;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using Define.UICommon;

namespace WorkBench.UserControls.Configurator.DataViewer
{
    /// <summary>
    /// The section's samples as a table, one page at a time, from the filtered source table, with
    /// their export to a CSV file.
    /// </summary>
    public class ListViewUC : UserControl
    {
        public int samplesPerPage = 100;
        /// <summary>
        /// Position (1-based, in time order) of the first sample on the page.
        /// </summary>
        public int currentIndex = 1;
        public int currentPage = 1;
        public int totalPages = 1;
        public int totalSamples = 0;
        public bool firstEnabled, prevEnabled, nextEnabled, lastEnabled;

        private DVSectionType dvSectionType;
        private int numChannels;
        private DataGridView dgv = new DataGridView();

        public ListViewUC(DVSectionType dvSectionType, int numChannels)
        {
            this.dvSectionType = dvSectionType;
            this.numChannels = numChannels;

            dgv.Dock = DockStyle.Fill;
            dgv.ReadOnly = true;
            dgv.AllowUserToAddRows = dgv.AllowUserToDeleteRows = false;
            dgv.RowHeadersVisible = false;
            dgv.BackgroundColor = System.Drawing.Color.White;
            this.Controls.Add(dgv);
            this.Size = new System.Drawing.Size(826, 369);
            this.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Shows count samples from position startIndex on and works out the page and which page
        /// buttons apply.
        /// </summary>
        public void LoadDGVpageFromDB(int startIndex, int count)
        {
            if (startIndex < 1)
                startIndex = 1;
            totalSamples = DBMethods.GetNumRelevantSamplesInDataTable(Statix.tbSourceData_FilteredByRange, dvSectionType);

            DataTable dt = null;
            string query = DBMethods.GetDGVSectionQuery(numChannels, dvSectionType) + " ORDER BY TimeStamp ASC LIMIT @count OFFSET @offset";
            DBMethods.GenericDBread(query, ref dt, new SQLiteParameter("@count", count), new SQLiteParameter("@offset", startIndex - 1));
            dgv.DataSource = dt;

            currentIndex = startIndex;
            currentPage = (startIndex - 1) / samplesPerPage + 1;
            totalPages = Math.Max(1, (int)Math.Ceiling(totalSamples / (double)samplesPerPage));
            firstEnabled = prevEnabled = startIndex > 1;
            nextEnabled = lastEnabled = startIndex + count - 1 < totalSamples;
        }

        /// <summary>
        /// Asks for a file and writes all the section's samples to it, one quoted row a sample.
        /// </summary>
        public void ExportCSV()
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "CSV files (*.csv)|*.csv";
            dlg.FileName = dvSectionType.ToString() + ".csv";
            if (dlg.ShowDialog() != DialogResult.OK)
                return;

            totalSamples = DBMethods.GetNumRelevantSamplesInDataTable(Statix.tbSourceData_FilteredByRange, dvSectionType);
            LengthyDGV export = new LengthyDGV(dlg.FileName, totalSamples, numChannels, dvSectionType);
            if (export.ShowDialog() == DialogResult.Abort)
                MyMessageBox.Show("Error exporting the samples", MyMessageBox.Icons.CROSS);
        }
    }
}
