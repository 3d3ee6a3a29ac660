/*
 * Holds one data source's viewer settings and fills them from a database row that is read strictly
 * by column position. The int constructor fetches the row through DBMethods.GetDVSettRow, and the
 * DataRow constructor takes a row directly. Both hand the row to ProcessDBRowIntoClass, which
 * walks one running column index from 0 upward, so the row's column order is the contract. Any
 * failure during the walk is swallowed. Fields already read keep the row's values and the rest
 * keep their defaults.
 */
using System;
using System.Data;



namespace WorkBench
{
    public class DVSettClass
    {
        /// <summary>
        /// Stays -1 when the int constructor finds no row, because the id is only ever copied from
        /// the row.
        /// </summary>
        public int dataSourceID = -1;
        public string dataSourceName = "";

        public bool isOnlineSource = false;
        public string onlineDevSerial;

        public bool autoScroll = false;
        /// <summary>
        /// Defaults to two minutes. The row value is read as seconds, so 120 in the row gives the
        /// same two minutes.
        /// </summary>
        public TimeSpan autoScrollRange = new TimeSpan(0, 2, 0);

        public bool lineBreakEnabled = false;
        /// <summary>
        /// Read from the row as minutes, so 5 gives 00:05:00.
        /// </summary>
        public TimeSpan lineBreakRange;
        public bool showCursor = false;

        public bool[] PrefUI = new bool[16];
        public bool excludeUnderEnabled = false;
        public int excludeUnderVal = 0;
        public bool excludeOverEnabled = false;
        public int excludeOverVal = 0;

        public bool autoDownload = false;
        public bool downloadPreview = false;
        public int previewSamples = 100;

        public DateTime dtStart, dtEnd;
      
        public GraphLabels ch_Main_Labels;
        public GraphLabels ch_Dist_Labels;
        public GraphLabels[] ch_SubGraph_Labels = new GraphLabels[16];

        public GraphLabels di_Tot_Main_Labels;
        public GraphLabels di_Tot_Dist_Labels;
        public GraphLabels[] di_SubGraph_Labels = new GraphLabels[4];
        public GraphLabels[] tot_SubGraph_Labels = new GraphLabels[10];

        public GraphLabels aux_Main_Labels;
        public GraphLabels aux_Dist_Labels;
        public GraphLabels[] aux_SubGraph_Labels = new GraphLabels[16];

        public DVSettClass(int dataSourceID)
        {
            DataRow row = null;

            if (DBMethods.GetDVSettRow(dataSourceID, ref row))
            {
                ProcessDBRowIntoClass(row);
            }
        }

        public DVSettClass(DataRow row)
        {
            ProcessDBRowIntoClass(row);
        }

        public void ProcessDBRowIntoClass(DataRow row)
        {
            try
            {
                // Single cursor over the row: every read takes the current column and then
                // advances, so adding or removing a read shifts every field after it. Columns 0 to
                // 8 are the flags and ranges, 9 to 11 are skipped, 12 to 18 are the exclude and
                // download settings, 19 and 20 are the dates, and the label triples start at 21,
                // making 177 columns in all.
                int colIndex = 0;

                dataSourceID = Convert.ToInt32(row[colIndex++]);
                // Only the exact text "1" counts as true; "True", "0" or an empty value all give
                // false, and the same holds for every flag below.
                isOnlineSource = (row[colIndex++].ToString() == "1") ? true : false;
                onlineDevSerial = row[colIndex++].ToString();
                dataSourceName = row[colIndex++].ToString();

                autoScroll = (row[colIndex++].ToString() == "1") ? true : false;
                autoScrollRange = new TimeSpan(0, 0, Convert.ToInt32(row[colIndex++]));

                lineBreakEnabled = (row[colIndex++].ToString() == "1") ? true : false;
                lineBreakRange = new TimeSpan(0, Convert.ToInt32(row[colIndex++]), 0);
                showCursor = (row[colIndex++].ToString() == "1") ? true : false;

                // Steps over three columns that this method does not read, which keeps
                // excludeUnderEnabled at column 12.
                colIndex += 3;

                excludeUnderEnabled = (row[colIndex++].ToString() == "1") ? true : false;
                excludeUnderVal = Convert.ToInt32(row[colIndex++]);
                excludeOverEnabled = (row[colIndex++].ToString() == "1") ? true : false;
                excludeOverVal = Convert.ToInt32(row[colIndex++]);

                autoDownload = (row[colIndex++].ToString() == "1") ? true : false;
                downloadPreview = (row[colIndex++].ToString() == "1") ? true : false;
                previewSamples = Convert.ToInt32(row[colIndex++]);

                // 1900-01-01 is the fallback for either date that fails to convert.
                dtStart = dtEnd = new DateTime(1900, 1, 1);

                // The index is advanced before Convert runs, so a failed date still moves on one
                // column and the label reads stay aligned.
                try { dtStart = Convert.ToDateTime(row[colIndex++]); }
                catch { }
                try { dtEnd = Convert.ToDateTime(row[colIndex++]); }
                catch { }

                // C# evaluates arguments left to right, so each GraphLabels takes three
                // consecutive columns in order, here 21, 22 and 23.
                ch_Main_Labels = new GraphLabels(row[colIndex++].ToString(), row[colIndex++].ToString(), row[colIndex++].ToString());

                ch_Dist_Labels = new GraphLabels(row[colIndex++].ToString(), row[colIndex++].ToString(), row[colIndex++].ToString());

                // 16 triples fill columns 27 to 74.
                for (int i = 0; i < 16; i++)
                {
                    ch_SubGraph_Labels[i] = new GraphLabels(row[colIndex++].ToString(), row[colIndex++].ToString(), row[colIndex++].ToString());                  
                }

                di_Tot_Main_Labels = new GraphLabels(row[colIndex++].ToString(), row[colIndex++].ToString(), row[colIndex++].ToString());

                di_Tot_Dist_Labels = new GraphLabels(row[colIndex++].ToString(), row[colIndex++].ToString(), row[colIndex++].ToString());

                for (int i = 0; i < 4; i++)
                {
                    di_SubGraph_Labels[i] = new GraphLabels(row[colIndex++].ToString(), row[colIndex++].ToString(), row[colIndex++].ToString());
                }

                // Ten triples fill columns 93 to 122.
                for (int i = 0; i < 10; i++)
                {
                    tot_SubGraph_Labels[i] = new GraphLabels(row[colIndex++].ToString(), row[colIndex++].ToString(), row[colIndex++].ToString());
                }

                aux_Main_Labels = new GraphLabels(row[colIndex++].ToString(), row[colIndex++].ToString(), row[colIndex++].ToString());
             
                aux_Dist_Labels = new GraphLabels(row[colIndex++].ToString(), row[colIndex++].ToString(), row[colIndex++].ToString());

                // The last 16 triples end at column 176. A shorter row throws on the first missing
                // column, and the catch leaves every label not yet built as null.
                for (int i = 0; i < 16; i++)
                {
                    aux_SubGraph_Labels[i] = new GraphLabels(row[colIndex++].ToString(), row[colIndex++].ToString(), row[colIndex++].ToString());
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
