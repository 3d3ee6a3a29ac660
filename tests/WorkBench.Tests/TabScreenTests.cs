/*
 * Each test builds one configurator screen through Screen<T>, loads a channel or the whole device
 * into it and edits one control. It then checks that EnableApply fired, that the edit reached
 * Statix.deviceAlt and that Statix.device kept its simulated value. xUnit runs the constructor
 * before each test and Dispose after it, so every test starts from the same static Statix state.
 * The WinForms collection keeps these tests from running in parallel with others that share those
 * statics.
 */
using System;
using System.Linq;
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
        /// <summary>
        /// Set only by the EnableApply handler attached in Screen&lt;T&gt;; each test's fresh
        /// instance starts it false.
        /// </summary>
        bool applyEnabled;

        public TabScreenTests()
        {
            Statix.isSimMode = true;
            Statix.device = new Device(DeviceType.ZEN_LOG);
            // Gives the device the known values asserted below, such as DI_B, Tot_3, setpoint 1 in
            // Alarm mode and serial 12345678.
            Statix.device.AssignSimulationConfig();
            // deviceAlt is built from device, so the two start equal; the tests then show that
            // edits change deviceAlt alone.
            Statix.deviceAlt = new Device(Statix.device, false);
        }

        public void Dispose()
        {
            Statix.isSimMode = false;
            // Empty devices replace the simulated ones, so no later test sees this test's state.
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
            // Find also searches nested children; indexing [0] throws when no control has the
            // name, so the test fails at the lookup.
            return (T)uc.Controls.Find(name, true)[0];
        }

        [Fact]
        public void DigitalInputsEditNameAndShowState()
        {
            DigitalInputsUC uc = Screen<DigitalInputsUC>();
            Assert.True(uc.LoadChannel("B"));
            Assert.Equal("DI_B", Get<TextBox>(uc, "txtName").Text);
            // Loading must not raise EnableApply; only an edit made afterwards may.
            Assert.False(applyEnabled);

            // Setting Text fires TextChanged just as typing would, and that drives the copy into
            // deviceAlt.
            Get<TextBox>(uc, "txtName").Text = "Door";
            Assert.True(applyEnabled && uc.currentUIaltered);
            Assert.Equal("Door", Statix.deviceAlt.GetDIData("B").name.value);
            Assert.Equal("DI_B", Statix.device.GetDIData("B").name.value);

            uc.ToggleCurrentState(true);
            Assert.Equal("ON", Get<Label>(uc, "lblCurrentValue").Text);
        }

        [Fact]
        public void TotalizersEditCutoffAndShowValue()
        {
            TotalizersUC uc = Screen<TotalizersUC>();
            Assert.True(uc.LoadChannel("3"));
            Assert.Equal("Tot_3", Get<TextBox>(uc, "txtName").Text);

            // The Value setter raises ValueChanged, which stands in for the user changing the
            // spinner.
            Get<NumericUpDown>(uc, "numCutoff").Value = 25;
            Assert.True(applyEnabled);
            Assert.Equal(25, Statix.deviceAlt.GetTotData("3").cutoff);

            uc.UpdateValueText("1234.5");
            Assert.Equal("1234.5", Get<Label>(uc, "lblCurrentValue").Text);
        }

        [Fact]
        public void SetpointsSwitchToControlMode()
        {
            SetpointsUC uc = Screen<SetpointsUC>();
            Assert.True(uc.LoadChannel("1"));
            Assert.Equal("Alarm", Get<ComboBox>(uc, "cmbMode").Text);
            // The literal is decimal because NumericUpDown.Value is a decimal.
            Assert.Equal(100m, Get<NumericUpDown>(uc, "numOnValue").Value);

            Get<ComboBox>(uc, "cmbMode").Text = "Control";
            Get<ComboBox>(uc, "cmbControlFunction").Text = "Heat/Cool";
            Assert.True(applyEnabled);
            SPDataClass spAlt = Statix.deviceAlt.listSPdata[Statix.deviceAlt.GetSPdataIndexUsingSPnum("1")];
            Assert.Equal(SPmode.CONTROL, spAlt.spMode);
            Assert.Equal(SPcontrolFunction.HEAT_COOL, spAlt.spControlFunc);
            // The original device's first setpoint is still in ALARM mode, so the mode change
            // reached only deviceAlt.
            Assert.Equal(SPmode.ALARM, Statix.device.listSPdata[0].spMode);
        }

        [Fact]
        public void RelayTakesAFreeSetpointMask()
        {
            RelaysUC uc = Screen<RelaysUC>();
            Assert.True(uc.LoadChannel("A"));

            // Checking list item 2 is expected to set bit 2 of the relay's OR mask: 1 << 2 = 4.
            Get<CheckedListBox>(uc, "clbSetpoints").SetItemChecked(2, true);
            Assert.True(applyEnabled);
            Relay relayAlt = Statix.deviceAlt.listRelayData[Statix.deviceAlt.GetRelayDataIndexUsingChannelString("A")];
            // The relay's data-source register leads to its mask slot; -1 would mean the relay got
            // no slot.
            int mask = Statix.deviceAlt.GetSetpointMaskIndexFromRegisterNumber(relayAlt.dataSourceReg.value);
            Assert.NotEqual(-1, mask);
            Assert.Equal(1 << 2, Statix.deviceAlt.arrusSetpointLogicalORs[mask]);
            // The same slot in device is still 0, so the slot was free and the edit claimed it in
            // deviceAlt only.
            Assert.Equal(0, Statix.device.arrusSetpointLogicalORs[mask]);
        }

        [Fact]
        public void ControlOutputRescalesAModule()
        {
            AODataClass ao = new AODataClass("1", Statix.device);
            ao.AssignSimulationValues_AO_Relay();
            Statix.device.listAOData.Add(ao);

            OutputUC uc = Screen<OutputUC>();
            Assert.True(uc.LoadChannel("1"));
            Assert.Equal(4000m, Get<NumericUpDown>(uc, "numZero").Value);

            // With zero at 4000 and full raised to 16000, the span is 12000; the expected scalar
            // is 16000/12000 ≈ 1.3333, compared to 4 decimal places, and the expected offset is
            // -1333.
            Get<NumericUpDown>(uc, "numFull").Value = 16000;
            AODataClass aoAlt = Statix.deviceAlt.listAOData[Statix.deviceAlt.GetAODataIndexUsingChannelString("1")];
            Assert.True(applyEnabled);
            Assert.Equal(16000f / 12000f, aoAlt.scalar_Modular.value, 4);
            Assert.Equal(-1333, aoAlt.offset_Modular.value);
        }

        [Fact]
        public void LoggingEditIntervalAndShowPosition()
        {
            LoggingUC uc = Screen<LoggingUC>();
            Assert.True(uc.LoadData(Statix.device));
            // The device's interval is in tenths of a second: 1200 is shown as 120 seconds.
            Assert.Equal(1200u, Statix.device.logInterval);
            Assert.Equal(120m, Get<NumericUpDown>(uc, "numLogInterval").Value);

            Get<NumericUpDown>(uc, "numLogInterval").Value = 60;
            Assert.True(applyEnabled && Statix.deviceAlt.loggingSettingsAltered);
            // 60 seconds entered become 600 tenths of a second in deviceAlt.
            Assert.Equal(600u, Statix.deviceAlt.logInterval);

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
            // Port 2's simulated station ID of 1 is unchanged in device; only deviceAlt holds 7.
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
        public void OverviewOpensTheConfigurationCertificate()
        {
            Overview_Zen16UC uc = Screen<Overview_Zen16UC>();
            uc.SetupUI(Statix.device);
            SaveConfigCert opened = null;
            // The timer ticks on the UI message loop, so it can find and close the SaveConfigCert
            // form opened by the click; opened stays null if no tick found one.
            Timer close = new Timer { Interval = 200 };
            close.Tick += (s, e) => { opened = Application.OpenForms.OfType<SaveConfigCert>().FirstOrDefault(); if (opened != null) opened.Close(); };
            using (Form host = new Form())
            {
                // Gives the screen a shown parent form before the button is clicked.
                uc.Parent = host;
                host.Show();
                close.Start();
                Get<Button>(uc, "btnConfigCert").PerformClick();
                close.Stop();
            }
            Assert.NotNull(opened);
        }

        [Fact]
        public void RemoteIOSetupAndStatus()
        {
            RemoteIO_SetupUC setup = Screen<RemoteIO_SetupUC>();
            Assert.True(setup.LoadRemoteIOData());
            Get<ComboBox>(setup, "cmbLinkType").Text = "Wired (RS485)";
            Assert.True(applyEnabled && Statix.deviceAlt.pluginAltered);
            Assert.Equal(RemIO_LinkType.RS485, Statix.deviceAlt.remIOData.linkType);

            RemoteIO_StatusUC status = new RemoteIO_StatusUC();
            Statix.device.remIOData.arrbool_RemoteDI_16[1] = true;
            status.UpdateStatus(Statix.device.remIOData);
            // Array index 1 is the second remote input, which the label lists one-based as "2:
            // ON"; index 0 stays false and shows as "1: OFF".
            Assert.StartsWith("1: OFF\n2: ON", Get<Label>(status, "lblRemoteDI").Text);
        }
    }
}
