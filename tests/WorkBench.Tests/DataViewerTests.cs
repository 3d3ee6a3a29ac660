using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using WorkBench.DataClasses;
using WorkBench.UserControls.Configurator.DataViewer;
using Xunit;

namespace WorkBench.Tests
{
    public class DataViewerTests
    {
        static readonly DateTime t0 = new DateTime(2024, 3, 1, 12, 0, 0);

        /// <summary>
        /// A fresh database with the program's settings tables and a data source whose table holds
        /// five samples an hour apart: channel 1 = 1..5, DI 1 = 10..50.
        /// </summary>
        static DataSource NewDatabaseWithFiveSamples()
        {
            string dbPath = AppDomain.CurrentDomain.BaseDirectory + "WorkBench.Tests.db";
            File.Delete(dbPath);
            Assert.True(DBMethods.CreateDatabase(dbPath));
            Assert.True(DBMethods.CreateSettingsTables());
            DBMethods.AddDefaultSettings();

            DataSource dataSource = new DataSource(1, "Logger", false, "");
            DBMethods.CreateNewDeviceDataTable(DBMethods.dataTablePrefix + dataSource.dataSourceID);
            Assert.True(DBMethods.InsertDataLogCollectionIntoTable(DBMethods.dataTablePrefix + dataSource.dataSourceID, Samples(0, 5)));
            return dataSource;
        }

        static DataLogCollection Samples(int first, int count)
        {
            DataLogCollection collection = new DataLogCollection();
            for (int i = first; i < first + count; i++)
            {
                SingleDataLogEntry entry = new SingleDataLogEntry();
                entry.timestamp = t0.AddHours(i);
                entry.listLogValues.Add(new DataLogValue(new DataLogTypeInfo(DataLogType.INPUT, 1), (i + 1).ToString()));
                entry.listLogValues.Add(new DataLogValue(new DataLogTypeInfo(DataLogType.DI, 1), ((i + 1) * 10).ToString()));
                collection.AddLog(entry);
            }
            return collection;
        }

        static DVSettClass Range(DateTime from, DateTime to)
        {
            DVSettClass settings = new DVSettClass(-1);
            settings.dtStart = from;
            settings.dtEnd = to;
            return settings;
        }

        [Fact]
        public void AStoredSourceShowsTheSamplesOfItsRangeInTheListPageByPage()
        {
            DataSource dataSource = NewDatabaseWithFiveSamples();

            new GraphProcessing().InsertPastDBSamplesIntoSourceTable(DVSourceType.OFFLINE, dataSource, Range(t0.AddHours(1), t0.AddHours(3)), null);

            ListViewUC list = new ListViewUC(DVSectionType.CHANNELS, 16);
            list.samplesPerPage = 2;
            list.LoadDGVpageFromDB(3, 2);
            Assert.Equal(3, list.totalSamples);
            Assert.Equal(2, list.totalPages);
            Assert.Equal(2, list.currentPage);
            Assert.True(list.prevEnabled);
            Assert.False(list.nextEnabled);
            DataTable page = (DataTable)((DataGridView)list.Controls[0]).DataSource;
            Assert.Equal(1, page.Rows.Count);
            Assert.Equal("4", page.Rows[0]["1"].ToString());

            // Without limits the whole table is shown.
            new GraphProcessing().InsertPastDBSamplesIntoSourceTable(DVSourceType.OFFLINE, dataSource, Range(new DateTime(1900, 1, 1), new DateTime(1900, 1, 1)), null);
            Assert.Equal(5, DBMethods.GetNumRelevantSamplesInDataTable(Statix.tbSourceData_FilteredByRange, DVSectionType.DI_TOT));
        }

        [Fact]
        public void TheExportWritesOneQuotedRowPerSampleOfTheSection()
        {
            DataSource dataSource = NewDatabaseWithFiveSamples();
            new GraphProcessing().InsertPastDBSamplesIntoSourceTable(DVSourceType.OFFLINE, dataSource, Range(new DateTime(1900, 1, 1), new DateTime(1900, 1, 1)), null);
            string csvPath = Path.Combine(Path.GetTempPath(), "dv-export.csv");

            LengthyDGV export = new LengthyDGV(csvPath, 5, 14, DVSectionType.DI_TOT);
            export.ShowDialog();

            string[] lines = File.ReadAllLines(csvPath);
            Assert.Equal(5, lines.Length);
            Assert.StartsWith("\"1\",\"2024-03-01 12:00:00\",\"10\",", lines[0]);
            Assert.StartsWith("\"5\",\"2024-03-01 16:00:00\",\"50\",", lines[4]);
        }

        [Fact]
        public void OnlyACompleteReadIsStoredWithItsReadPosition()
        {
            DataSource dataSource = NewDatabaseWithFiveSamples();
            Statix.devSerial = "ZEN-TEST-1";
            string[] names = new string[16], units = new string[16], diTotNames = new string[14], diTotUnits = new string[14];
            foreach (string[] a in new string[][] { names, units, diTotNames, diTotUnits })
                for (int i = 0; i < a.Length; i++) a[i] = "";
            DBMethods.InsertNewDeviceIntoOnlineSettingsTable(Statix.devSerial, names, units, diTotNames, diTotUnits);
            GraphProcessing processing = new GraphProcessing();
            processing.InsertPastDBSamplesIntoSourceTable(DVSourceType.OFFLINE, dataSource, Range(new DateTime(1900, 1, 1), new DateTime(1900, 1, 1)), null);
            int rp = -1;

            // A partial read is shown but not stored, and the read position stays.
            processing.InsertDataLogCollectionIntoSourceTablesAndUpdateRP(true, Samples(5, 2), 70);
            Assert.Equal(7, DBMethods.GetNumRowsInTable(Statix.tbSourceData_FilteredByRange));
            Assert.Equal(5, DBMethods.GetNumRowsInTable(Statix.tbSourceData_Full));
            DBMethods.ReadRPFromDB(Statix.devSerial, ref rp);
            Assert.NotEqual(70, rp);

            processing.InsertDataLogCollectionIntoSourceTablesAndUpdateRP(false, Samples(5, 2), 70);
            Assert.Equal(7, DBMethods.GetNumRowsInTable(Statix.tbSourceData_Full));
            Assert.True(DBMethods.ReadRPFromDB(Statix.devSerial, ref rp));
            Assert.Equal(70, rp);
        }
    }
}
