using System;
using System.Data.SQLite;
using WorkBench.DataClasses;
using WorkBench.Helpers;

namespace WorkBench.UserControls.Configurator.DataViewer
{
    /// <summary>
    /// Keeps the viewer's source table, Statix.tbSourceData_FilteredByRange, which every graph and
    /// the list read. It holds the stored samples of the chosen range and, after them, the samples
    /// just read from the device.
    /// </summary>
    public class GraphProcessing
    {
        /// <summary>
        /// Rebuilds the source table from the stored samples of the range to view: for the device,
        /// from its online settings (a fixed start, or the latest period); for a stored source, from
        /// its settings' From and To (1 January 1900 is no limit), whose table becomes
        /// Statix.tbSourceData_Full.
        /// </summary>
        public void InsertPastDBSamplesIntoSourceTable(DVSourceType sourceType, DataSource dataSource, DVSettClass settings, DVSettClass_Online settingsOnline)
        {
            DateTime dtFrom = new DateTime(1900, 1, 1);
            DateTime dtTo = DateTime.MaxValue;
            if (sourceType == DVSourceType.ONLINE)
            {
                if (settingsOnline.onlineDisplayRangeType == ConnectedDisplayRangeType.FIXED)
                    dtFrom = settingsOnline.viewFromDT;
                else if (settingsOnline.onlineDisplayRangeType == ConnectedDisplayRangeType.LATEST)
                    dtFrom = DateTime.Now - settingsOnline.viewLatestTimespan;
            }
            else
            {
                Statix.tbSourceData_Full = DBMethods.dataTablePrefix + dataSource.dataSourceID;
                if (settings.dtStart.Year > 1900)
                    dtFrom = settings.dtStart;
                if (settings.dtEnd.Year > 1900)
                    dtTo = settings.dtEnd;
            }

            // A new table numbers its rows from 1 in time order, as the list's export expects.
            if (DBMethods.DoesTableExist(Statix.tbSourceData_FilteredByRange))
                DBMethods.DropTable(Statix.tbSourceData_FilteredByRange);
            DBMethods.CreateNewDeviceDataTable(Statix.tbSourceData_FilteredByRange);

            string columns = "TimeStamp";
            string[] prefixes = { "Ch", "DI", "Tot", "Aux" };
            int[] counts = { 16, 4, 10, 16 };
            for (int p = 0; p < prefixes.Length; p++)
                for (int i = 1; i <= counts[p]; i++)
                    columns += ", " + prefixes[p] + i;

            // Time stamps are stored as Julian day text, so the limits are given in the same form.
            DBMethods.GenericNonQuery("INSERT INTO [" + Statix.tbSourceData_FilteredByRange + "] (" + columns + ") SELECT " + columns
                + " FROM [" + Statix.tbSourceData_Full + "] WHERE TimeStamp >= @from AND TimeStamp <= @to ORDER BY TimeStamp ASC",
                new SQLiteParameter("@from", StringFormatting.ToString_WithDecDot(DBMethods.ConvertToJulian(dtFrom))),
                new SQLiteParameter("@to", StringFormatting.ToString_WithDecDot(DBMethods.ConvertToJulian(dtTo))));
        }

        /// <summary>
        /// New samples are always shown. Only a complete read (every sample since the stored read
        /// position) is stored in the device's table with its read position; a partial one is read
        /// again by the full download.
        /// </summary>
        public void InsertDataLogCollectionIntoSourceTablesAndUpdateRP(bool readPartialData, DataLogCollection dataLogCollection, int readPosition)
        {
            DBMethods.InsertDataLogCollectionIntoTable(Statix.tbSourceData_FilteredByRange, dataLogCollection);
            if (readPartialData || dataLogCollection.listLogEntries.Count == 0)
                return;

            DBMethods.InsertDataLogCollectionIntoTable(Statix.tbSourceData_Full, dataLogCollection);
            SingleDataLogEntry lastEntry = dataLogCollection.listLogEntries[dataLogCollection.listLogEntries.Count - 1];
            DBMethods.WriteRPtoDatabaseWithXDate(Statix.devSerial, readPosition, lastEntry.GetTimestampAsXDate());
        }
    }
}
