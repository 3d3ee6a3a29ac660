using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Define.ModbusMaster;
using Define.ProductInfo;
using Stubs;
using WorkBench.ComClasses;
using WorkBench.DataClasses;
using Xunit;

namespace WorkBench.Tests
{
    [Collection("TcpRtuWrap")]
    public class DeviceTests
    {
        /// <summary>
        /// Applies zen16.seed first, then any overlay seeds in the order given. Start(0) binds a
        /// free port and returns it, and that port is handed to TcpRtuWrap before the connection
        /// opens.
        /// </summary>
        internal static ModbusDevice StartZen16(params string[] overlays)
        {
            ModbusDevice stand_in = new ModbusDevice();
            foreach (string seed in new[] { "zen16.seed" }.Concat(overlays))
                stand_in.Seed(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, seed));
            TcpRtuWrap.conType = ConType.TCP;
            TcpRtuWrap.ipAdd = "127.0.0.1";
            TcpRtuWrap.TCPport = stand_in.Start(0);
            TcpRtuWrap.stationID = 1;
            TcpRtuWrap.timeout = 1000;
            Assert.True(TcpRtuWrap.OpenConnections(true));
            return stand_in;
        }

        /// <summary>
        /// Needs the connection StartZen16 opened. The stamp filled by TestForWorkBenchDevices
        /// chooses how the Device is built before its initial read, and the read's error text
        /// becomes the assertion message.
        /// </summary>
        internal static Device ReadZen16()
        {
            StampProductInfo stamp = new StampProductInfo();
            Assert.True(Config_ReadWrites.TestForWorkBenchDevices(ref stamp));
            Device device = new Device(stamp);
            string err = "";
            Assert.True(device.InitialRead(ref err), err);
            return device;
        }

        [Fact]
        public void EverySimulatedProductGetsChannelsAndValues()
        {
            // Each product marked canSimulate must come out of AssignSimulationConfig with the
            // same demo layout: three ports, 16 setpoints, default channel and relay names, and an
            // XPort on port 1.
            foreach (SupportedDevice product in Statix.productInfo.supportedDevices.Where(d => d.canSimulate))
            {
                Device device = new Device(product.type);
                device.AssignSimulationConfig();

                Assert.True(device.listIMdata.Count > 0, product.name);
                Assert.All(device.listIMdata, im => Assert.Equal("CH_" + im.channel, im.name.value));
                Assert.All(device.listIMdata, im => Assert.NotEqual(SensorType.NULL, im.sensorType));
                Assert.Equal(3, device.listPorts.Count);
                Assert.Equal(16, device.listSPdata.Count);
                Assert.All(device.listRelayData, r => Assert.Equal("Relay_" + r.channel, r.name.value));
                Assert.Equal("Demo Device", device.devName);
                Assert.True(device.isZenVersionAtLeast806);
                Assert.NotNull(device.GetPortUsingNum(1).xportData);
            }
        }

        [Fact]
        public void InitialReadIdentifiesTheZen16AndReadsItsChannels()
        {
            ModbusDevice stand_in = StartZen16();
            try
            {
                Device device = ReadZen16();
                Assert.Equal(DeviceType.ZEN_16, device.deviceType);
                Assert.Equal(PortType.XPORT_MBTCP, device.port1Type);
                Assert.Equal("20240517", device.serial);
                Assert.Equal("Pump Station 3", device.devName);
                Assert.Equal("2.0.6", device.firmware);
                Assert.True(device.hasDataLogging && device.hasRTC && device.daylightSavingsEnabled);
                Assert.Equal(100000, device.maxSamples);
                Assert.Equal("192.168.1.50", device.GetPortUsingNum(1).xportData.ipAdd);
                Assert.Equal(Port.Mode.MB_RTU_SLAVE, device.GetPortUsingNum(3).mode);
                Assert.Equal(new[] { "1", "2", "3", "4" }, device.listIMdata.Select(im => im.channel));
                Assert.Equal(new[] { "A", "B" }, device.listRelayData.Select(r => r.channel));
                Assert.Equal(2, device.listLogging.Count);

                // The names and engineering units are read into alt, not into device, so the
                // asserts look at alt.
                Device alt = new Device(device, true);
                Assert.True(device.ReadAllNames(ref alt));
                Assert.True(device.ReadAllEngUnits(ref alt));
                Assert.Equal(new[] { "Tank Level", "Inlet Temp", "Outlet Temp", "Ambient" }, alt.listIMdata.Select(im => im.name.value));
                Assert.Equal("degC", alt.listIMdata[1].engUnits.value);

                string err = "";
                Assert.True(device.FullRead_Zen(ref err));
                Assert.All(device.listIMdata, im => Assert.Equal(SensorRange.K, im.sensorRange));
                Assert.True(device.listIMdata[0].tempScaleIsCelcius);
                Assert.Equal("Pump A", device.listRelayData[0].name.value);
            }
            finally
            {
                TcpRtuWrap.CloseConnections();
                stand_in.Stop();
            }
        }

        [Fact]
        public void AChangedRelayPropertyIsWrittenAndNothingElse()
        {
            ModbusDevice stand_in = StartZen16();
            try
            {
                Device device = ReadZen16();
                string err = "";
                Assert.True(device.FullRead_Zen(ref err));
                Device alt = new Device(device, true);
                alt.listRelayData[1].name.value = "Mixer";
                // The relay's source is moved to the first free setpoint mask register, and
                // RelaySourceMappedToSetpointMask is expected to see it after the write.
                alt.listRelayData[1].dataSourceReg.value = (ushort)alt.GetTheFirstFreeSetpointMaskRegister();

                ushort[] registers = (ushort[])stand_in.registers.Clone();
                Dictionary<int, ushort[]> texts = new Dictionary<int, ushort[]>(stand_in.texts);
                // device's properties are the baseline here, so only the changed name and source
                // should be written: one register, 4657, and one text block, 16810.
                Assert.True(alt.listRelayData[1].WritePropertiesIfDifferentOrForced(device.listRelayData[1].allProperties));

                int[] changedRegs = Enumerable.Range(0, registers.Length).Where(i => registers[i] != stand_in.registers[i]).ToArray();
                Assert.Equal(new[] { 4657 }, changedRegs);
                Assert.Equal(4128, stand_in.registers[4657]);
                Assert.True(alt.listRelayData[1].RelaySourceMappedToSetpointMask());
                int[] changedTexts = stand_in.texts.Keys.Where(k => !texts.ContainsKey(k) || texts[k] != stand_in.texts[k]).ToArray();
                Assert.Equal(new[] { 16810 }, changedTexts);
                Assert.True(device.listRelayData[1].name.ReadValue());
                // The name read back is NUL-padded, so it is trimmed before comparing.
                Assert.Equal("Mixer", device.listRelayData[1].name.value.TrimEnd('\0'));
            }
            finally
            {
                TcpRtuWrap.CloseConnections();
                stand_in.Stop();
            }
        }
    }
}
