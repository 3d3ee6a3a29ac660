/*
 * Shows a small wait dialog while one of two long database jobs runs on a BackgroundWorker, then
 * closes itself. The export constructor writes a query's rows into a CSV file in ID-range chunks.
 * The query constructor loads the full result into g_dtFull and then a first page into g_dtPage.
 * Nothing starts until the Shown event, which repaints the labels and launches the worker that
 * thisTask selects. Outcomes are left in DialogResult, the public tables and gEx.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using DataViewer = WorkBench.UserControls.Configurator.DataViewer;

namespace WorkBench
{
    public class LengthyDGV : Form
    {
        #region private members
        //use this version for export to .csv
        //constructor requires:
        //  save path
        //  num samples
        //  num channels

        //use this verion for To DataGridView
        //constructor requires:
        //  entire query
        //  number of samples
        private DataGridView g_DGV = new DataGridView();
        public enum Task { Export, Query };

        private string g_savePath;
        /// <summary>
        /// Shown in the label and compared against the chunk size to decide between one read and
        /// several ID-range reads.
        /// </summary>
        private int numSamples;
        private int numChannels;
        private DataViewer.DVSectionType dvSectionType;

        public DataTable g_tb;


        private BackgroundWorker bwExportData = new BackgroundWorker();
        #endregion

        #region public constructors
        public LengthyDGV(string savePath, int numSamples, int numChannels, DataViewer.DVSectionType dvSectionType)
        {
            InitializeComponent();
            g_savePath = savePath;
            this.numSamples = numSamples;
            this.numChannels = numChannels;
            this.dvSectionType = dvSectionType;

            thisTask = Task.Export;

            lblDisplaying.Text = "Exporting " + string.Format("{0:n0}", numSamples) + " samples from the database";

            bwExportData.DoWork += new DoWorkEventHandler(bwExportData_DoWork);
            bwExportData.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwExportData_RunWorkerCompleted);
        }

        private void bwExportData_DoWork(object sender, DoWorkEventArgs e)
        {
            // Emptying an existing file matters because AppendFile only appends; otherwise the new
            // rows would follow the old export.
            if (File.Exists(g_savePath))
                File.WriteAllText(g_savePath, String.Empty);
            // The chunk branch appends AND ID conditions to this text, so the base query must end
            // in a condition that AND can extend.
            string stQuery1 = DBMethods.GetDGVSectionQuery(numChannels, dvSectionType);

            // Rows per read. Example: 250000 samples gives Ceiling(2.5) = 3 reads: ID 1 to 100000,
            // ID 100001 to 200000, and ID from 200001 with no upper bound.
            int segment = 100000;
            try
            {                
                if (numSamples <= segment)
                {
                    stQuery1 += " ORDER BY TimeStamp ASC";
                    DataTable dt = null;
                    if (!DBMethods.GenericDBread(stQuery1, ref dt))
                    {
                        DialogResult = DialogResult.Abort;
                        return;
                    }

                    AppendFile(dt);                    
                }
                else
                {
                    // The decimal casts keep the fraction; integer division of 250000 by 100000
                    // would give 2 and drop the last 50000 rows.
                    int times = (int)Math.Ceiling((decimal)numSamples / (decimal)segment);
                    int idStart = 1;

                    for (int i = 0; i < times; i++)
                    {
                        string stQuery2 = "";
                        // The last chunk has no upper ID bound, so rows with IDs beyond numSamples
                        // are still exported.
                        if (i == times - 1)
                            stQuery2 = stQuery1 + " AND ID >= " + (idStart);
                        else
                            stQuery2 = stQuery1 + " AND ID >= " + (idStart) + " AND ID < " + (idStart + segment);
                        stQuery2 += " ORDER BY TimeStamp ASC";
                        DataTable dt = null;
                        // If this read leaves dt null, AppendFile throws on dt.Rows and the catch
                        // below ends the export with Abort.
                        DBMethods.GenericDBread(stQuery2, ref dt);

                        //Reset idStart
                        idStart += segment;

                        AppendFile(dt);
                    }
                }
                DialogResult = DialogResult.OK;
            }
            catch (Exception)
            {
                DialogResult = DialogResult.Abort;
                return;
            }
        }

        /// <summary>
        /// Runs after DoWork on either outcome, so the dialog always closes, and the DialogResult
        /// set in DoWork tells the caller how it went.
        /// </summary>
        private void bwExportData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Writes each row as one CSV line, with every value in double quotes followed by a comma,
        /// so 5 and abc become "5","abc", with a trailing comma; no header line is written.
        /// </summary>
        private void AppendFile(DataTable dt)
        {
            int rows = dt.Rows.Count;

            //print first row out to make sure not error
            DBMethods.PrintFirstRow(dt);
            
            using (StreamWriter sw = File.AppendText(g_savePath))
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string stLine = "";

                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        stLine += "\"" + dt.Rows[i][j].ToString() + "\",";
                    }
                    sw.WriteLine(stLine);
                }
                sw.Flush();
                sw.Close();
            }
        }
        #endregion







        #region designer generated
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LengthyDGV));
            this.lblDisplaying = new System.Windows.Forms.Label();
            this.lblSubMessage = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDisplaying
            // 
            this.lblDisplaying.AutoSize = true;
            this.lblDisplaying.ForeColor = System.Drawing.Color.Black;
            this.lblDisplaying.Location = new System.Drawing.Point(57, 9);
            this.lblDisplaying.Name = "lblDisplaying";
            this.lblDisplaying.Size = new System.Drawing.Size(217, 13);
            this.lblDisplaying.TabIndex = 0;
            this.lblDisplaying.Text = "Displaying xxxxxx samples from the database";
            // 
            // lblSubMessage
            // 
            this.lblSubMessage.AutoSize = true;
            this.lblSubMessage.ForeColor = System.Drawing.Color.Black;
            this.lblSubMessage.Location = new System.Drawing.Point(89, 27);
            this.lblSubMessage.Name = "lblSubMessage";
            this.lblSubMessage.Size = new System.Drawing.Size(150, 13);
            this.lblSubMessage.TabIndex = 1;
            this.lblSubMessage.Text = "This may take a few minutes...";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(7, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(40, 40);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // LengthyDGV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(302, 51);
            this.ControlBox = false;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblSubMessage);
            this.Controls.Add(this.lblDisplaying);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "LengthyDGV";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Shown += new System.EventHandler(this.LengthyDGV_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private IContainer components = null;
        private PictureBox pictureBox1;
        private Label lblDisplaying;
        private Label lblSubMessage;
        #endregion






        #region use this version for To DataGridView

        //use this verion for To DataGridView
        //constructor requires:
        //  entire query
        //  number of samples
        public System.Data.DataTable g_dtFull;
        /// <summary>
        /// Filled by bwDisplay_DoWork through GetPageRangeForDGV with start 0 and g_recordsPerPage.
        /// </summary>
        public System.Data.DataTable g_dtPage;
        object g_stQuery;
        DataGridView g_dgv;
        int g_recordsPerPage;

        private BackgroundWorker bwQuery = new BackgroundWorker();
        private BackgroundWorker bwDisplay = new BackgroundWorker();
        private Task thisTask;

        #region public constructors
        /// <summary>
        /// Query constructor. After its text is replaced, the sub message moves 38 pixels right,
        /// from the designer's X of 89 to 127.
        /// </summary>
        public LengthyDGV(int samples, string stQuery, int recordsPerPage, ref DataGridView dgv)
        {
            InitializeComponent();

            thisTask = Task.Query;

            lblDisplaying.Text = "Retrieving " + string.Format("{0:n0}", samples) + " samples from the database";
            lblSubMessage.Text = "Please wait...";
            //move over
            int position = lblSubMessage.Location.X + 38;
            lblSubMessage.Location = new Point(position, lblSubMessage.Location.Y);

            g_stQuery = stQuery;
            g_dgv = dgv;
            g_recordsPerPage = recordsPerPage;

            bwQuery.DoWork += new DoWorkEventHandler(bwQuery_DoWork);
            bwQuery.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwQuery_RunWorkerCompleted);

            bwDisplay.DoWork += new DoWorkEventHandler(bwDisplay_DoWork);
            bwDisplay.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwDisplay_RunWorkerCompleted);
        }
        #endregion

        /// <summary>
        /// Starts whichever worker the constructor chose; Shown fires only on the first display, so
        /// each instance runs its job once.
        /// </summary>
        private void LengthyDGV_Shown(object sender, EventArgs e)
        {
            //Must refresh prior to asking to Refresh (query & display) on the BW thread 
            //to make sure these were displayed prior to bigger task.
            this.Refresh();

            if (thisTask == Task.Query)
                bwQuery.RunWorkerAsync(g_stQuery);
            else if (thisTask == Task.Export)
                bwExportData.RunWorkerAsync();
        }


        #region query
        /// <summary>
        /// Set when the full-range read throws, checked on completion, and never reset.
        /// </summary>
        public Exception gEx = null;
        private void bwQuery_DoWork(object sender, DoWorkEventArgs e)
        {
            string s1 = (string)e.Argument;

            try
            {
                // The exception is stored instead of rethrown, so the completed handler, back on
                // the UI thread, can choose Abort.
                DBMethods.GetFullRangeForDGV(s1, ref g_dtFull);
            }
            catch (Exception ex)
            {
                gEx = ex;
            }
        }
        private void bwQuery_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On success the label shows the page size and moves 45 pixels right (X 57 to 102)
            // before the page read starts. On failure the dialog closes with Abort and no page is
            // read.
            if (gEx == null)
            {
                lblDisplaying.Text = "Displaying " + string.Format("{0:n0}", g_recordsPerPage) + " samples";
                //move over
                int position = lblDisplaying.Location.X + 45;
                lblDisplaying.Location = new Point(position, lblDisplaying.Location.Y);
                this.Refresh();

                bwDisplay.RunWorkerAsync(); //go grab first page and display it
            }
            else
            {
                DialogResult = DialogResult.Abort;
                Close();
            }
        }
        private void bwDisplay_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Errors in the page read are swallowed so the form still closes; g_dtPage then
                // holds whatever GetPageRangeForDGV left in it.
                DBMethods.GetPageRangeForDGV("tb_data", ref g_dtPage, 0, g_recordsPerPage);
            }
            catch (Exception)
            { }
        }
        private void bwDisplay_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Close();
        }
        #endregion
        #endregion

        
    }
}
