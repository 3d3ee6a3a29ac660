/*
 * Loads the online-mode view settings for one device serial number from a database row into three
 * public fields. The constructor asks DBMethods.GetZenOnlineSettRow for the row and parses it only
 * when that call returns true. ProcessDBRowIntoClass then reads the columns in a fixed order
 * starting at index 3. If there is no row, or parsing stops early, the fields keep their defaults:
 * NULL range type, zero timespan and the default DateTime.
 */
using System;

using System.Data;

using Define;

namespace WorkBench
{
    /// <summary>
    /// Dataview Settings Class for Online Mode
    /// </summary>
    public class DVSettClass_Online
    {
        #region Members

        public DateTime viewFromDT;
        public TimeSpan viewLatestTimespan;
        public ConnectedDisplayRangeType onlineDisplayRangeType = ConnectedDisplayRangeType.NULL;

        #endregion

        #region Constructor

        public DVSettClass_Online(string serialNumber)
        {
            DataRow row = null;
            // The row is handed in by reference, and only a true result leads to parsing.
            if (DBMethods.GetZenOnlineSettRow(serialNumber, ref row))
            {
                ProcessDBRowIntoClass(row);
            }
        }
        #endregion

        #region Methods

        public void ProcessDBRowIntoClass(DataRow row)
        {
            try
            {
                // Each read advances ind, so the reads must match the column order: range type at
                // 3, latest value at 4, period type at 5 and start date at 6.
                int ind = 3; // reflects DB start
                // Only a stored 1 gives FIXED; any other number, including 0, gives LATEST.
                onlineDisplayRangeType = ((Convert.ToInt32(row[ind++]) == 1) ? ConnectedDisplayRangeType.FIXED : ConnectedDisplayRangeType.LATEST);

                int viewLatestValue = Convert.ToInt32(row[ind++]);
                {
                    int viewLatestType = Convert.ToInt32(row[ind++]);
                    // A period type that matches no case leaves viewLatestTimespan as it was.
                    switch (viewLatestType)
                    {
                        case (int)PeriodType.MINUTE:
                            viewLatestTimespan = new TimeSpan(0, viewLatestValue, 0);
                            break;
                        case (int)PeriodType.HOUR:
                            viewLatestTimespan = new TimeSpan(viewLatestValue, 0, 0);
                            break;
                        case (int)PeriodType.DAY:
                            viewLatestTimespan = new TimeSpan(viewLatestValue, 0, 0, 0);
                            break;
                        case (int)PeriodType.WEEK:
                            viewLatestTimespan = new TimeSpan(viewLatestValue * 7, 0, 0, 0);
                            break;
                        case (int)PeriodType.MONTH:
                            // A month counts as 31 days, so a value of 2 gives 62 days.
                            viewLatestTimespan = new TimeSpan(viewLatestValue * 31, 0, 0, 0);
                            break;
                        case (int)PeriodType.YEAR:
                            // A year counts as 365 days, so a value of 2 gives 730 days.
                            viewLatestTimespan = new TimeSpan(viewLatestValue * 365, 0, 0, 0);
                            break;
                    }
                }

                // This inner try lets a failed date conversion, such as Convert.ToDateTime on
                // DBNull, leave viewFromDT unchanged while keeping the range fields already
                // parsed.
                try // possibility of DBNull and throws null exception for bools
                {
                    {
                        viewFromDT = Convert.ToDateTime(row[ind++]);
                    }
                }
                catch { } // not required

            }
            catch (Exception)
            {
            }
        }

        #endregion

    }
}
