using System;
using System.Windows.Forms;
using Define.ProductInfo;
using WorkBench.DataClasses;
using WorkBench.UserControls.Configurator;
using Xunit;

namespace WorkBench.Tests
{
    /// <summary>
    /// The tab screens MainUC switches to, on a simulated Zen Datalogger set up as MainUC's
    /// PerformConnection leaves it: each loads from the device's data, an edit raises EnableApply
    /// and lands in Statix.deviceAlt only, and the live values MainUC passes are shown.
    /// </summary>
    [Collection("WinForms")]
    public class TabScreenTests : IDisposable
    {
        bool applyEnabled;

        public TabScreenTests()
        {
            Statix.isSimMode = true;
            Statix.device = new Device(DeviceType.ZEN_LOG);
            Statix.device.AssignSimulationConfig();
            Statix.deviceAlt = new Device(Statix.device, false);
        }

        public void Dispose()
        {
            Statix.isSimMode = false;
            Statix.device = new Device();
            Statix.deviceAlt = new Device();
        }

        T Screen<T>() where T : BaseTabClassUC, new()
        {
            T uc = new T();
            uc.EnableApply += (s, e) => applyEnabled = true;
            return uc;
        }

        static T Get<T>(Control uc, string name) where T : Control
        {
            return (T)uc.Controls.Find(name, true)[0];
        }

        [Fact]
        public void LoggingEditIntervalAndShowPosition()
        {
            LoggingUC uc = Screen<LoggingUC>();
            Assert.True(uc.LoadData(Statix.device));
            Assert.Equal(1200m, Get<NumericUpDown>(uc, "numLogInterval").Value);

            Get<NumericUpDown>(uc, "numLogInterval").Value = 60;
            Assert.True(applyEnabled && Statix.deviceAlt.loggingSettingsAltered);
            Assert.Equal(60u, Statix.deviceAlt.logInterval);

            uc.UpdateLogPosition(5000);
            Assert.Equal("5000 of 7858811 samples", Get<Label>(uc, "lblLogPosition").Text);
        }

        [Fact]
        public void PortsEditStationID()
        {
            PortsUC uc = Screen<PortsUC>();
            Assert.True(uc.ReadAndLoadUI());
            Assert.StartsWith("Port 2:", Get<Label>(uc, "lblPort2").Text);

            Get<NumericUpDown>(uc, "numStationID2").Value = 7;
            Assert.True(applyEnabled && Statix.deviceAlt.genPortDataAltered);
            Assert.Equal(7, Statix.deviceAlt.GetPortUsingNum(2).stationID);
            Assert.Equal(1, Statix.device.GetPortUsingNum(2).stationID);
        }

        [Fact]
        public void OverviewShowsIdentityAndEditsName()
        {
            Overview_Zen16UC uc = Screen<Overview_Zen16UC>();
            uc.SetupUI(Statix.device);
            Assert.Equal("12345678", Get<Label>(uc, "lblSerial").Text);

            Get<TextBox>(uc, "txtDevName").Text = "Tank 2";
            Assert.True(applyEnabled);
            Assert.Equal("Tank 2", Statix.deviceAlt.devName);
            Assert.Equal("Demo Device", Statix.device.devName);
        }

        [Fact]
        public void RemoteIOStatus()
        {
            RemoteIO_StatusUC status = new RemoteIO_StatusUC();
            Statix.device.remIOData.arrbool_RemoteDI_16[1] = true;
            status.UpdateStatus(Statix.device.remIOData);
            Assert.StartsWith("1: OFF\n2: ON", Get<Label>(status, "lblRemoteDI").Text);
        }
    }
}
