using System;
using System.Collections.Concurrent;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Stubs;
using WorkBench.DataClasses;
using WorkBench.UserControls.Configurator.DataViewer;
using Xunit;

namespace WorkBench.Tests
{
    [Collection("TcpRtuWrap")]
    public class DataViewerTests
    {
        /// <summary>
        /// Sample i is stamped t0 plus i hours.
        /// </summary>
        static readonly DateTime t0 = new DateTime(2024, 3, 1, 12, 0, 0);
        /// <summary>
        /// Passed as both start and end of a range, this value means no limit: tests using it
        /// expect all five samples.
        /// </summary>
        static readonly DateTime noLimit = new DateTime(1900, 1, 1);

        /// <summary>
        /// A stored data source whose table holds five samples an hour apart: channel 1 = 1..5,
        /// DI 1 = 10..50.
        /// </summary>
        static DataSource SourceWithFiveSamples()
        {
            DataSource dataSource = new DataSource(900, "Logger", false, "");
            string table = DBMethods.dataTablePrefix + dataSource.dataSourceID;
            // Dropping a table left by an earlier run keeps the source at exactly five rows.
            if (DBMethods.DoesTableExist(table))
                DBMethods.DropTable(table);
            DBMethods.CreateNewDeviceDataTable(table);
            Assert.True(DBMethods.InsertDataLogCollectionIntoTable(table, Samples(0, 5)));
            return dataSource;
        }

        static DataLogCollection Samples(int first, int count)
        {
            DataLogCollection collection = new DataLogCollection();
            // Sample i carries channel 1 = i+1 and DI 1 = (i+1)*10. For example, Samples(5, 2)
            // gives 6 and 7 (DI 60 and 70) at t0+5h and t0+6h, continuing the five stored samples.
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
        public void AStoredSourceIsGraphedAndListedForTheChosenRange()
        {
            // The range t0+1h to t0+3h takes samples 2, 3 and 4, so both ends are inclusive.
            DVSettClass settings = Range(t0.AddHours(1), t0.AddHours(3));
            new GraphProcessing().InsertPastDBSamplesIntoSourceTable(DVSourceType.OFFLINE, SourceWithFiveSamples(), settings, null);

            DataViewerSection section = new DataViewerSection(DVSectionType.CHANNELS);
            section.GraphMasterAndTiled(settings, true);
            Assert.Equal(new[] { 2.0, 3.0, 4.0 }, section.arrPPL_AllChan_Master[0].Select(p => p.Y));
            Assert.Equal(new[] { 2.0, 3.0, 4.0 }, section.arrPPL_AllChan_Tiled[0].Select(p => p.Y));
            // Graph X values are ZedGraph XDate values, so they are cast back to DateTime. The
            // third point falling on t0+3h confirms the inclusive end.
            Assert.Equal(t0.AddHours(3), ((ZedGraph.XDate)section.arrPPL_AllChan_Master[0][2].X).DateTime);

            // Two samples per page over the three samples in range make two pages. The load leaves
            // page 2 current, so only "previous" is enabled, and the grid holds the one remaining
            // sample, whose column "1" is channel 1's value 4.
            section.listViewUC.samplesPerPage = 2;
            section.listViewUC.LoadDGVpageFromDB(3, 2);
            Assert.Equal(3, section.listViewUC.totalSamples);
            Assert.Equal(new[] { 2, 2 }, new[] { section.listViewUC.currentPage, section.listViewUC.totalPages });
            Assert.True(section.listViewUC.prevEnabled);
            Assert.False(section.listViewUC.nextEnabled);
            DataTable page = (DataTable)((DataGridView)section.listViewUC.Controls[0]).DataSource;
            Assert.Equal(new[] { "4" }, page.Rows.Cast<DataRow>().Select(r => r["1"].ToString()));
        }

        [Fact]
        public void TheExportWritesOneQuotedRowPerSampleOfTheSection()
        {
            new GraphProcessing().InsertPastDBSamplesIntoSourceTable(DVSourceType.OFFLINE, SourceWithFiveSamples(), Range(noLimit, noLimit), null);
            string csvPath = Path.Combine(Path.GetTempPath(), "dv-export.csv");

            // The dialog performs the export and writes one line per stored sample.
            new LengthyDGV(csvPath, 5, 14, DVSectionType.DI_TOT).ShowDialog();

            string[] lines = File.ReadAllLines(csvPath);
            Assert.Equal(5, lines.Length);
            // Each line starts with the quoted sample number, its timestamp and the DI value: the
            // first is sample 1 at t0 with 10, the last is sample 5 at t0+4h with 50.
            Assert.StartsWith("\"1\",\"2024-03-01 12:00:00\",\"10\",", lines[0]);
            Assert.StartsWith("\"5\",\"2024-03-01 16:00:00\",\"50\",", lines[4]);
        }

        [Fact]
        public void OnlyACompleteReadIsStoredWithItsReadPosition()
        {
            DataSource dataSource = SourceWithFiveSamples();
            // A serial built from ticks is new on each run, so no settings row or read position
            // from an earlier run applies.
            Statix.devSerial = "ZEN-TEST-" + DateTime.Now.Ticks;
            string[] names = Enumerable.Repeat("", 16).ToArray(), diTotNames = Enumerable.Repeat("", 14).ToArray();
            DBMethods.InsertNewDeviceIntoOnlineSettingsTable(Statix.devSerial, names, (string[])names.Clone(), diTotNames, (string[])diTotNames.Clone());
            GraphProcessing processing = new GraphProcessing();
            processing.InsertPastDBSamplesIntoSourceTable(DVSourceType.OFFLINE, dataSource, Range(noLimit, noLimit), null);
            int rp = -1;

            // A partial read is shown but not stored, and the read position stays.
            processing.InsertDataLogCollectionIntoSourceTablesAndUpdateRP(true, Samples(5, 2), 70);
            // The filtered table shows them (5 + 2 = 7 rows), while the full table keeps only the
            // five stored ones.
            Assert.Equal(7, DBMethods.GetNumRowsInTable(Statix.tbSourceData_FilteredByRange));
            Assert.Equal(5, DBMethods.GetNumRowsInTable(Statix.tbSourceData_Full));
            DBMethods.ReadRPFromDB(Statix.devSerial, ref rp);
            Assert.NotEqual(70, rp);

            // The same samples as a complete read are stored (7 rows), and 70 becomes the stored
            // read position.
            processing.InsertDataLogCollectionIntoSourceTablesAndUpdateRP(false, Samples(5, 2), 70);
            Assert.Equal(7, DBMethods.GetNumRowsInTable(Statix.tbSourceData_Full));
            Assert.True(DBMethods.ReadRPFromDB(Statix.devSerial, ref rp));
            Assert.Equal(70, rp);
        }

        [Fact]
        public void SamplesFromADateAreCountedUnderACommaDecimalCulture()
        {
            string table = DBMethods.dataTablePrefix + SourceWithFiveSamples().dataSourceID;
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // Under a comma-decimal culture the Julian-day double must still be usable in the
                // query. The expected 3 counts the samples from t0+2h onward, inclusive.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                Assert.Equal(3, DBMethods.GetNumRowsInTableFromDate(table, ZedGraph.XDate.CalendarDateToJulianDay(2024, 3, 1, 14, 0, 0)));
            }
            finally
            {
                // Restoring the culture keeps later tests on this thread in the default format.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void TheOnlineSettingsGiveBackTheStoredChannelNamesAndUnits()
        {
            string serial = "ZEN-NAMES-" + DateTime.Now.Ticks;
            string[] names = Enumerable.Range(1, 16).Select(i => "Name " + i).ToArray(), units = Enumerable.Range(1, 16).Select(i => "Unit " + i).ToArray();
            string[] diTot = Enumerable.Repeat("", 14).ToArray();
            DBMethods.InsertNewDeviceIntoOnlineSettingsTable(serial, names, units, diTot, (string[])diTot.Clone());

            // Names and units are stored separately and must come back in channel order.
            Assert.Equal(names, DBMethods.GetChannelNamesFromDB(serial));
            Assert.Equal(units, DBMethods.GetChannelUnitsFromDB(serial));
        }

        [Fact]
        public void TheOnlineViewerGraphsAndStoresTheDevicesLog()
        {
            ModbusDevice stand_in = DeviceTests.StartZen16();
            DataViewerUC viewer = null;
            try
            {
                Statix.device = DeviceTests.ReadZen16();
                Statix.deviceAlt = new Device(Statix.device, true);
                Statix.appState = APPSTATE.CONNECTED;
                // The device starts with nothing stored from an earlier run.
                int dataSourceID = -1;
                if (DBMethods.GetDataSourceIDForOnlineDevice(Statix.device.serial, ref dataSourceID) && DBMethods.DoesTableExist(DBMethods.dataTablePrefix + dataSourceID))
                    DBMethods.DropTable(DBMethods.dataTablePrefix + dataSourceID);
                DBMethods.WriteRPtoDatabaseWithXDate(Statix.device.serial, -1, 0);

                // The viewer's workers report to this thread through the queue it runs, as they
                // would to the program's window thread.
                QueueContext context = new QueueContext();
                // With AutoInstall off, controls created below do not replace QueueContext with a
                // WinForms context, so posts keep reaching the queue.
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(context);
                viewer = new DataViewerUC(DVSourceType.ONLINE);
                // The queue is pumped for up to 20 s until polling starts. PausePoll then stops
                // further polls, so the checks see a settled state.
                context.RunUntil(() => viewer.isRealTimePolling, 20000);
                viewer.PausePoll();

                Assert.Equal(DVState.ONLINE_DISPLAYING_UPTODATE, viewer.dvState);
                Assert.Equal(new[] { 123.4, 123.9 }, viewer.dvSection_Ch.arrPPL_AllChan_Master[0].Select(p => p.Y));
                Assert.Equal(2, DBMethods.GetNumRowsInTable(Statix.tbSourceData_Full));
                int rp = -1;
                Assert.True(DBMethods.ReadRPFromDB(Statix.devSerial, ref rp));
                Assert.Equal(3, rp);

                // A backlog download that the user cancels leaves the samples pending and polls again.
                typeof(DataViewerUC).GetMethod("DataLogReader_Complete", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(viewer, new object[] { null,
                    new Define.Utilities.EventArgs<WorkBench.DataLogReader.ReadCompleteData>(new WorkBench.DataLogReader.ReadCompleteData(WorkBench.DataLogReader.PollType.FULL, 3, null, true, false, false)) });
                Assert.Equal(DVState.ONLINE_DISPLAYING_PENDING_BACKLOG, viewer.dvState);
                // An enabled poll timer shows polling resumed. It is paused again so nothing runs
                // after the test.
                Assert.True(((System.Windows.Forms.Timer)typeof(DataViewerUC).GetField("timerPoll", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(viewer)).Enabled);
                viewer.PausePoll();
            }
            finally
            {
                WindowsFormsSynchronizationContext.AutoInstall = true;
                SynchronizationContext.SetSynchronizationContext(null);
                Define.ModbusMaster.TcpRtuWrap.CloseConnections();
                stand_in.Stop();
            }
        }

        /// <summary>
        /// A synchronization context whose posts wait in a queue until RunUntil runs them on the
        /// calling thread.
        /// </summary>
        internal class QueueContext : SynchronizationContext
        {
            /// <summary>
            /// Workers post from other threads, so the queue must be thread-safe. Send is not
            /// overridden and runs on the caller.
            /// </summary>
            readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

            public override void Post(SendOrPostCallback d, object state)
            {
                queue.Add(() => d(state));
            }

            /// <summary>Runs the posts waiting now, without waiting for more.</summary>
            public void RunWaiting()
            {
                Action action;
                // TryTake without a timeout stops once the queue is empty. Posts added by an
                // action being run are still taken in the same loop.
                while (queue.TryTake(out action))
                    action();
            }

            /// <summary>
            /// Completion is checked before each take. The 50 ms wait rechecks done and the
            /// deadline even when nothing is posted. A timeout returns without failing, so the
            /// caller must assert.
            /// </summary>
            public void RunUntil(Func<bool> done, int timeoutMs)
            {
                DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
                Action action;
                while (!done() && DateTime.Now < end)
                {
                    if (queue.TryTake(out action, 50))
                        action();
                }
            }
        }
    }
}
