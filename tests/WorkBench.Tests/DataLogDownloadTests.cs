using System;
using System.Collections.Generic;
using System.IO;
using Define.ModbusMaster;
using Stubs;
using WorkBench.ComClasses;
using WorkBench.DataClasses;
using Xunit;

namespace WorkBench.Tests
{
    [Collection("TcpRtuWrap")]
    public class DataLogDownloadTests
    {
        [Fact]
        public void TheNewLoggedChannelsAreWrittenInTheSlotsTheDeviceReadsBack()
        {
            ModbusDevice stand_in = new ModbusDevice();
            stand_in.Seed(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "zen16.seed"));
            TcpRtuWrap.conType = ConType.TCP;
            TcpRtuWrap.ipAdd = "127.0.0.1";
            TcpRtuWrap.TCPport = stand_in.Start(0);
            TcpRtuWrap.stationID = 1;
            try
            {
                Assert.True(TcpRtuWrap.OpenConnections(true));
                List<DataLogTypeInfo> logging = new List<DataLogTypeInfo>
                {
                    new DataLogTypeInfo(DataLogType.INPUT, 2),
                    new DataLogTypeInfo(DataLogType.DI, 1, "", RegType.S32),
                    new DataLogTypeInfo(DataLogType.TOT, 10)
                };

                Assert.True(Config_ReadWrites.WriteLoggingChannels(logging));

                for (int i = 0; i < 32; i++)
                {
                    DataLogType type = DataLogType.NULL;
                    int channel = -1;
                    bool used = WorkBench.DataLogReader.DataLogHelper.GetDataLogTypeAndChannelNumberFromSourceReg(stand_in.registers[4274 + i], ref type, ref channel);
                    Assert.Equal(i < logging.Count, used);
                    if (used)
                        Assert.Equal(logging[i].dataLogType + " " + logging[i].channelNumber, type + " " + channel);
                }
                Assert.Equal(1191 + 2 * 2, stand_in.registers[4274]);
            }
            finally
            {
                TcpRtuWrap.CloseConnections();
                stand_in.Stop();
            }
        }
    }
}
