using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Define.ProductInfo;
using Define.Utilities;
using Stubs;
using WorkBench.ComClasses;
using WorkBench.DataClasses;
using WorkBench.DataLogReader;
using WorkBench.Net;
using WorkBench.RegMaps;
using Xunit;

namespace WorkBench.Tests
{
    [Collection("TcpRtuWrap")]
    public class CommsTests
    {
        static ModbusDevice ConnectZen16()
        {
            ModbusDevice stand_in = DeviceTests.StartZen16();
            Statix.device = DeviceTests.ReadZen16();
            Statix.devSerial = Statix.device.serial;
            Statix.appState = APPSTATE.CONNECTED;
            return stand_in;
        }

        /// <summary>
        /// Closes the client side first, then stops the server it was talking to.
        /// </summary>
        static void Disconnect(ModbusDevice stand_in)
        {
            Define.ModbusMaster.TcpRtuWrap.CloseConnections();
            stand_in.Stop();
        }

        [Fact]
        public void OnePollBringsTheInputsLiveValuesAndKeepsTheConnection()
        {
            ModbusDevice stand_in = ConnectZen16();
            try
            {
                // The values asserted below are one-decimal strings such as "123.4", so the
                // decimal places are read before polling.
                Assert.True(Statix.device.ReadAllDecimalPlaces());
                ConfigPolling polling = new ConfigPolling();
                ManualResetEvent done = new ManualResetEvent(false);
                // Completed is raised when the poll finishes. The event lets the test wait for it,
                // and WaitOne's 10 s limit makes a stuck poll fail the test instead of hanging it.
                polling.Completed += (s, e) => done.Set();

                Assert.True(polling.StartPolling(new ConfigPollingInfo { pcID = "PC-7", currTab = Tab.INPUTS }));
                Assert.True(done.WaitOne(10000));

                Assert.True(polling.success);
                Assert.Equal(APPSTATE.CONNECTED, Statix.appState);
                // The fourth input is expected in SENSOR_ERROR while still showing "-10.0".
                Assert.Equal(new[] { "123.4", "21.5", "18.7", "-10.0" }, Statix.device.listIMdata.Select(im => im.currentValue));
                Assert.Equal(new[] { "NORMAL", "NORMAL", "NORMAL", "SENSOR_ERROR" }, Statix.device.listIMdata.Select(im => im.inputState.ToString()));
                Assert.Equal("40120", polling.stRawVal_IM);
                Assert.Equal(20, stand_in.registers[RegMap_Zen16.calibrationLockTimer]);
            }
            finally
            {
                Disconnect(stand_in);
            }
        }

        [Fact]
        public void TheLogIsReadIntoACollectionThatTheDatabaseStoresAndGivesBack()
        {
            ModbusDevice stand_in = ConnectZen16();
            // Ticks make the table name unique on each run, so a run never meets a table an
            // earlier run left behind. The finally block drops it even when an assertion fails.
            string table = DBMethods.dataTablePrefix + "Test" + DateTime.Now.Ticks;
            try
            {
                WorkBench.DataLogReader.DataLogHelper reader = new WorkBench.DataLogReader.DataLogHelper();
                ReadCompleteData result = null;
                ManualResetEvent done = new ManualResetEvent(false);
                reader.Complete += (s, e) => { result = e.value; done.Set(); };

                Assert.True(reader.Start(PollType.FULL));
                Assert.True(done.WaitOne(10000));

                Assert.False(result.readFailed || result.readCancelled);
                Assert.Equal(3, result.readPosition);
                List<SingleDataLogEntry> entries = result.dataLogCollection.listLogEntries;
                Assert.Equal(new[] { new DateTime(2024, 6, 15, 12, 30, 0), new DateTime(2024, 6, 15, 12, 32, 0) }, entries.Select(e => e.timestamp));
                Assert.Equal(new[] { "123.4", "21.5" }, entries[0].listLogValues.Select(v => v.value));
                Assert.Equal(new[] { "123.9", "21.8" }, entries[1].listLogValues.Select(v => v.value));

                DBMethods.CreateNewDeviceDataTable(table);
                Assert.True(DBMethods.InsertDataLogCollectionIntoTable(table, result.dataLogCollection));
                DataTable dt = null;
                Assert.True(DBMethods.GenericDBread("SELECT DateTime(TimeStamp), Ch1, Ch2, Ch3 FROM '" + table + "'", ref dt));
                // The table has a Ch3 column that the two-channel log leaves empty, so it reads
                // back as "". DateTime(TimeStamp) gives the text form compared here.
                Assert.Equal(new[] { "2024-06-15 12:30:00", "123.4", "21.5", "" }, dt.Rows[0].ItemArray.Select(o => o.ToString()));
                Assert.Equal(new[] { "2024-06-15 12:32:00", "123.9", "21.8", "" }, dt.Rows[1].ItemArray.Select(o => o.ToString()));
            }
            finally
            {
                DBMethods.DropTable(table);
                Disconnect(stand_in);
            }
        }

        [Fact]
        public void ApplyingWritesTheChangedSettingAndNothingUnchanged()
        {
            ModbusDevice stand_in = ConnectZen16();
            try
            {
                string err = "";
                Assert.True(Statix.device.FullRead_Zen(ref err), err);
                // deviceAlt starts as a copy of the fully read device. Only input 2's decimal
                // places are changed, so any other write would show up in the register diff below.
                Statix.deviceAlt = new Device(Statix.device, false);
                Statix.deviceAlt.listIMdata[Statix.deviceAlt.GetIndexOfChannel_AddIfItDoesntExist("2", Statix.device)].decimalPlaces = 2;
                ushort[] registers = (ushort[])stand_in.registers.Clone();
                Dictionary<int, ushort[]> texts = new Dictionary<int, ushort[]>(stand_in.texts);

                ReadWriteStatus status = new ReadWriteStatus(Statix.device, Statix.deviceAlt);
                // ShowDialog blocks until the dialog closes, and the test relies on the dialog
                // closing itself once its writes end.
                status.ShowDialog();

                Assert.True(status.success, status.err);
                int[] changed = Enumerable.Range(0, registers.Length).Where(i => registers[i] != stand_in.registers[i]).ToArray();
                // the save-flash flags of the device and of the input modules, the channel window set back to none
                // after writing input 2's decimal places
                Assert.Equal(new[] { RegMap_Gen.controlFlags, RegMap_Zen16.modules_SaveFlash, 8223, 8321 }, changed);
                Assert.Equal(2, stand_in.registers[8321]);
                Assert.Equal(texts, stand_in.texts);
            }
            finally
            {
                Disconnect(stand_in);
            }
        }

        [Fact]
        public void AWiFlyAnnouncementIsReportedOnceWithItsNameAndType()
        {
            WiFlyDiscovery discovery = new WiFlyDiscovery();
            List<EventArgs<string, string, DeviceType>> found = new List<EventArgs<string, string, DeviceType>>();
            discovery.WiFlyDiscovered += (s, e) => { lock (found) found.Add(e); };
            discovery.Start();
            using (UdpClient udp = new UdpClient())
            {
                // Expected to report the sender's address, the name after the comma ("Pump House")
                // and the product that "Zen16" maps to. The trailing NUL is part of the datagram.
                byte[] datagram = Encoding.ASCII.GetBytes("WiFly-GSX Zen16,Pump House\0");
                udp.Send(datagram, datagram.Length, "127.0.0.1", 55555);
            }
            // Gives the listener a second to take the datagram. Assert.Single then also fails if
            // the announcement was reported twice.
            Thread.Sleep(1000);
            discovery.Stop();

            EventArgs<string, string, DeviceType> wifly = Assert.Single(found);
            Assert.Equal("127.0.0.1", wifly.value1);
            Assert.Equal("Pump House", wifly.value2);
            Assert.Equal(DeviceType.ZEN_16, wifly.value3);
        }

        [Fact]
        public void TheLanScanFindsTheXPortOnThisMachine()
        {
            ModbusDevice stand_in = new ModbusDevice();
            stand_in.Seed(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "zen16.seed"));
            stand_in.Start(0);
            XPortDiscovery discovery = new XPortDiscovery();
            string mac = null;
            ManualResetEvent done = new ManualResetEvent(false);
            // The device stand-in answers on every interface of this machine; the loopback scan is the one awaited.
            discovery.DeviceDiscovered += (s, e) => { if (e.value1 == "127.0.0.1") { mac = e.value2; done.Set(); } };
            try
            {
                discovery.Start();
                Assert.True(done.WaitOne(15000));
            }
            finally
            {
                discovery.Stop();
                stand_in.Stop();
            }
            // The MAC the loopback reply is expected to carry, as seeded from zen16.seed.
            Assert.Equal("00204A34D885", mac);
        }
    }
}
