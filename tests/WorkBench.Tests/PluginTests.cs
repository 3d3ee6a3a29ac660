using System.Reflection;
using System.Threading;
using Define.ModbusMaster;
using Define.UICommon;
using Stubs;
using WorkBench.DataClasses;
using WorkBench.UserControls;
using WorkBench.UserControls.Configurator;
using Xunit;

namespace WorkBench.Tests
{
    [Collection("TcpRtuWrap")]
    public class PluginTests
    {
        [Fact]
        public void SwitchWritesThePluginsNewestMacroAndTheDeviceReadsItBack()
        {
            // The window's start sets up the link from the saved settings: the stand-in's link is set up after it.
            MainForm form = new MainForm(false);
            ModbusDevice stand_in = DeviceTests.StartZen16();
            try
            {
                using (form)
                {
                    Statix.isSimMode = false;
                    Statix.device = DeviceTests.ReadZen16();
                    Statix.deviceAlt = new Device(Statix.device, false);
                    Statix.appState = APPSTATE.CONNECTED;
                    MainUC main = form.mainUC;
                    ManagePluginsUC plugins = (ManagePluginsUC)typeof(MainUC).GetField("managePlugins", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                    plugins.LoadUI(BaseMacro.WIFI, CustomMacro.AWS);

                    var shown = ModemWiFiTests.PressOkWhenShown<MyMessageBoxInstance>("pnlOkay");
                    // Mono's WinForms context posts to the thread that first made one, which on a test thread may be
                    // another test's: the macro writer reports on the thread pool instead.
                    SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
                    typeof(MainUC).GetMethod("pnlSwitch_MouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { null, null });
                    Assert.Empty(shown);
                }

                Device device = DeviceTests.ReadZen16();
                Assert.Equal(BaseMacro.WIFI, device.baseMacro);
                Assert.Equal(CustomMacro.AWS, device.customMacroType);
                Assert.Equal(1.0m, device.baseMacroVersion);
            }
            finally
            {
                ModemWiFiTests.EndWindowTest(form.mainUC);
                TcpRtuWrap.CloseConnections();
                stand_in.Stop();
            }
        }
    }
}
