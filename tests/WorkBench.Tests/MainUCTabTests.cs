/*
 * Drives MainForm's MainUC by calling its private handlers through reflection. xUnit builds a new
 * instance per test, so each test gets a fresh shown form with a simulated device. Each test opens
 * one tab, edits named controls and compares the edited copy Statix.deviceAlt with Statix.device.
 * Plug-in tabs first need the device's macro string set and the tab strip rebuilt. Dispose closes
 * the window and replaces the shared device statics.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Define.ProductInfo;
using Define.Utilities;
using WorkBench.DataClasses;
using WorkBench.UI.Configurator.ModemWiFi;
using WorkBench.UserControls;
using WorkBench.UserControls.Configurator;
using Xunit;

namespace WorkBench.Tests
{
    /// <summary>
    /// Tabs as the program opens them: MainForm's MainUC simulates a Zen Datalogger through its
    /// Simulator tab handler and switches tabs through its own tab click; edits are applied with
    /// the apply footer, which a simulated device takes as it is.
    /// </summary>
    [Collection("WinForms")]
    public class MainUCTabTests : IDisposable
    {
        /// <summary>
        /// The form is shown in the constructor because WinForms reports a control as not Visible
        /// while its form is hidden, and the tab checks assert visibility.
        /// </summary>
        readonly MainForm form = new MainForm(false);
        readonly MainUC main;

        public MainUCTabTests()
        {
            form.Show();
            main = form.mainUC;
            Call("simulationUC_SimulateClicked", null, new EventArgs<DeviceType>(DeviceType.ZEN_LOG));
        }

        public void Dispose()
        {
            Call("DisableApply");
            form.Close();
            ModemWiFiTests.EndWindowTest(main);
            form.Dispose();
            // Fresh devices keep this test's simulated device out of the next one.
            Statix.device = new Device();
            Statix.deviceAlt = new Device();
        }

        object Call(string method, params object[] args)
        {
            // A handler renamed in MainUC makes GetMethod return null and the call throw.
            return typeof(MainUC).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, args);
        }

        /// <summary>Opens the tab with MainUC's tab click and gives back its screen.</summary>
        T Open<T>(Tab tab) where T : Control
        {
            Call("TabClicked_WorkBench", tab);
            Assert.Equal(tab, main.currTab);
            // Single() fails if the content panel holds no screen of that type, or more than one.
            T uc = main.pnlContent.Controls.OfType<T>().Single();
            Assert.True(uc.Visible);
            return uc;
        }

        /// <summary>
        /// A visible apply footer means edits are pending.
        /// </summary>
        bool ApplyShown { get { return Field<Panel>(main, "pnlApplyFooter").Visible; } }

        static T Get<T>(Control uc, string name) where T : Control
        {
            // The search covers nested children. A missing name throws on the [0] index.
            return (T)uc.Controls.Find(name, true)[0];
        }

        static T Field<T>(object owner, string name)
        {
            // The field is looked up on the owner's runtime type, so it must be declared on that
            // type.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>The device as read with a plug-in: its tab strip is built again, as after a plug-in switch.</summary>
        T OpenPluginTab<T>(Tab tab, string baseMacro) where T : Control
        {
            // The macro string decides which tabs SetupZen16Tabs offers, so the check confirms the
            // tab exists before it is clicked.
            Statix.device.baseMacroRawString = baseMacro;
            main.SetupZen16Tabs();
            Assert.Contains(tab, Statix.device.GetZenTabs());
            return Open<T>(tab);
        }

        void Apply()
        {
            // Checking the footer before and after means an apply that leaves edits pending fails
            // the test.
            Assert.True(ApplyShown);
            Call("pnlApply_Click", null, EventArgs.Empty);
            Assert.False(ApplyShown);
        }

        [Fact]
        public void InputsShowTheChannelAndARangeChangeLandsInTheEditedCopy()
        {
            InputsUC uc = Open<InputsUC>(Tab.INPUTS);
            ComboBox range = Get<ComboBox>(uc, "cmbInputRange");
            Assert.Equal(new[] { "Temperature", "Thermocouple", "J type", "degC" },
                new[] { Get<ComboBox>(uc, "cmbInputMode").Text, Get<ComboBox>(uc, "cmbInputType").Text, range.Text, Get<TextBox>(uc, "txtEngUnits_IM").Text });
            Assert.False(ApplyShown);

            // Setting the Text picks the item. The change reaches only the edited copy until it is
            // applied.
            range.Text = "K type";
            Assert.True(ApplyShown && uc.currentUIaltered);
            Assert.Equal(SensorRange.K, Statix.deviceAlt.listIMdata[0].sensorRange);
            Assert.Equal(SensorRange.J, Statix.device.listIMdata[0].sensorRange);
        }

        [Fact]
        public void AVoltageFlowRateChannelKeepsItsFlowRateTickAndUnits()
        {
            InputsUC uc = Open<InputsUC>(Tab.INPUTS);
            Get<ComboBox>(uc, "cmbInputMode").Text = "VDC";
            Get<ComboBox>(uc, "cmbInputRange").Text = "0-10V";
            Get<CheckBox>(uc, "chkFlowRateInput").Checked = true;
            Apply();
            // The screen is loaded again from the applied channel.
            Assert.Equal(SensorRange.V_0to10_flowRate, Statix.device.listIMdata[0].sensorRange);
            Assert.True(Get<Panel>(uc, "pnlFlowRateInput").Visible);
            Assert.True(Get<CheckBox>(uc, "chkFlowRateInput").Checked);
            Assert.True(Get<Panel>(uc, "pnlEngUnits_FlowRate").Visible);
        }

        [Fact]
        public void RetransmissionKeepsTheRescaledOutputOfAModule()
        {
            // An analogue output module in slot 16, as the initial read lists a module of type 64.
            AODataClass ao = new AODataClass("16", Statix.device);
            ao.AssignSimulationValues_AO_Relay();
            Statix.device.listAOData.Add(ao);
            Call("PerformConnection", false);

            RetransmissionUC uc = Open<RetransmissionUC>(Tab.RETRANS);
            NumericUpDown zero = Field<NumericUpDown>(uc, "numAO_InputZero"), full = Field<NumericUpDown>(uc, "numAO_InputFull");
            // These are the simulated module's input zero and full values.
            Assert.Equal(new[] { 4000m, 20000m }, new[] { zero.Value, full.Value });

            full.Value = 16000;
            Apply();
            // The screen is read again from the device, whose offset register holds whole units.
            Assert.Equal(new[] { "4000", "16000" }, new[] { zero.Text, full.Text });
            AODataClass applied = Statix.device.listAOData.Single();
            // Span 16000 - 4000 = 12000 gives the scalar 16000/12000 ≈ 1.3333. The expected offset
            // -1333 equals 4000 - 4000 × 1.3333, cut to whole units.
            Assert.Equal(16000f / 12000f, applied.scalar_Modular.value, 4);
            Assert.Equal(-1333, applied.offset_Modular.value);
        }

        [Fact]
        public void WiFiSetupLoadsThePlugInAndTakesANewSsid()
        {
            WiFi_SetupUC uc = OpenPluginTab<WiFi_SetupUC>(Tab.WIFI, Statix.stMacroMatch_WifiBootLoader);
            TextBox ssid = Get<TextBox>(uc, "txtSSID");
            Assert.Equal("SSID", ssid.Text);
            Assert.True(Get<RadioButton>(uc, "radStationMode").Checked);

            ssid.Text = "Plant-Net";
            Apply();
            Assert.Equal("Plant-Net", Statix.deviceAlt.wifiData.ssid_StationMode.value);
            Assert.Equal("Plant-Net", ssid.Text);
        }

        [Fact]
        public void WiFiOnACloudMacroSavesTheApplicationChosenInPlaceOfAFixedOne()
        {
            // The custom macro is set before the tabs are rebuilt, so the screen loads with it.
            Statix.device.customMacroRawString = Statix.stMacroMatch_TelitCustom + " V1_0";
            WiFi_SetupUC uc = OpenPluginTab<WiFi_SetupUC>(Tab.WIFI, Statix.stMacroMatch_WifiBootLoader);
            ComboBox app = Get<ComboBox>(uc, "cmbApplication");
            Assert.Equal("Email Alerts + Data Log", app.Text);

            app.Text = "Cloud/Server Updates";
            Apply();
            Assert.Equal(ModemWiFiApp.SERVER_UPDATES, Statix.deviceAlt.wifiData.app.value);
        }

        [Fact]
        public void ModemSetupLoadsThePlugInAndTakesItsNumberAndProvider()
        {
            Modem_SetupUC uc = OpenPluginTab<Modem_SetupUC>(Tab.MODEM, Statix.stMacroMatch_TelitBootLoader);
            Assert.Equal("Site name", Field<TextBox>(uc, "txtSiteName").Text);

            Field<TextBox>(uc, "txtModemPh").Text = "+64 21 555 0199";
            // No APN is typed. The expected APN comes from the country chosen in the APN helper.
            Field<ComboBox>(Field<ModemApnAndTechPh>(uc, "apnAndTechPh"), "cmbCountry").SelectedItem = "New Zealand";
            Apply();
            ModemData applied = Statix.deviceAlt.modemData;
            Assert.Equal("+64 21 555 0199", applied.modemPhNum.value);
            Assert.Equal("internet", applied.apn.value);
        }

        [Fact]
        public void XPortProSetupTakesAStaticAddress()
        {
            // An XPort Pro on port 1, the device reached through port 3.
            Statix.device.GetPortUsingNum(1).type = PortType.XPORT_PRO;
            Statix.device.serialPortNumInUse = 3;
            XPortPro_SetupUC uc = OpenPluginTab<XPortPro_SetupUC>(Tab.XPORT_PRO, Statix.stMacroMatch_XPortProBootLoader);
            ComboBox mode = Field<ComboBox>(uc, "cmbIPMode");
            Assert.Equal("Dynamic IP Address", mode.Text);
            Assert.Equal("0.0.0.0", Field<Label>(uc, "lblDynamicIP").Text);

            mode.Text = "Static IP Address";
            Field<TextBox>(uc, "txtStaticIP").Text = "192.168.5.20";
            Apply();
            Assert.Equal(IP_Mode.STATIC, Statix.deviceAlt.xppData.ipMode.value);
            // The static address lands in port 1's XPort data rather than in xppData.
            Assert.Equal("192.168.5.20", Statix.deviceAlt.GetPortUsingNum(1).xportData.ipAdd);
        }
    }
}
