using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Define.ModbusMaster;
using Define.ProductInfo;
using Define.UICommon;
using Define.Utilities;
using Stubs;
using WorkBench.DataClasses;
using WorkBench.RegMaps;
using WorkBench.UI.Configurator.ModemWiFi;
using WorkBench.UserControls;
using Xunit;

namespace WorkBench.Tests
{
    [Collection("TcpRtuWrap")]
    public class ModemWiFiTests
    {
        const int xivelyPort = 18474;   // the port of the Xively addresses in App.config

        static T Field<T>(object owner, string name)
        {
            // Looks the field up on the owner's runtime type, public or not, and casts its value
            // to T.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        static void Click(Control c)
        {
            // Invoking the protected OnClick raises Click just as a user's click would, even when
            // the control isn't shown on screen.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }

        /// <summary>Presses OK on the first form of type T shown within 30 s (after edit, if given), and keeps the texts it showed.</summary>
        internal static List<string> PressOkWhenShown<T>(string okKey, Action<T> edit = null) where T : Form
        {
            // The list is filled only when the timer finds the form, so callers read it after the
            // action that shows the form has returned.
            var texts = new List<string>();
            Timer timer = new Timer { Interval = 50 };
            // Registering the timer lets EndWindowTest dispose it if the form never appears.
            pressing.Add(timer);
            int ticks = 0;
            timer.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.OfType<T>().FirstOrDefault(form => form.Visible);
                if (f == null)
                {
                    // 600 ticks of 50 ms give up after about 30 s.
                    if (++ticks > 600)
                        timer.Dispose();
                    return;
                }
                // The timer is disposed before the form is handled, so the form is pressed at most
                // once.
                timer.Dispose();
                if (edit != null) edit((T)f);
                // Flattens the form's controls and their direct children only; the OK control must
                // be found within these two levels.
                Control[] all = f.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.Cast<Control>())).ToArray();
                texts.AddRange(all.Select(c => c.Text));
                // The OK control is matched by its name or by its text, so either a panel's name
                // or a button's caption works as okKey.
                Click(all.First(c => c.Name == okKey || c.Text == okKey));
            };
            timer.Start();
            return texts;
        }

        /// <summary>
        /// Holds the timers that tests start, so that EndWindowTest can dispose all of them at
        /// once.
        /// </summary>
        static readonly List<Timer> pressing = new List<Timer>();

        /// <summary>
        /// After a test that opened the main window: its box-pressing timers stop, and the static events of the
        /// program's classes (DataViewerUC, ScalingOffsetUC...) let go of the window's screens, so that other tests'
        /// boxes and screens don't reach them.
        /// </summary>
        internal static void EndWindowTest(Control main)
        {
            foreach (Timer t in pressing) t.Dispose();
            pressing.Clear();
            // Scans every type of the program's assembly for static delegate fields, such as event
            // backing fields. Fields of open generic types are skipped, since they can't be read
            // without type arguments.
            foreach (FieldInfo f in typeof(Statix).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)).Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType) && !f.FieldType.ContainsGenericParameters && !f.DeclaringType.ContainsGenericParameters))
            {
                Delegate d = (Delegate)f.GetValue(null);
                // Rebuilds each invocation list without handlers on the window, on controls inside
                // it, or on disposed controls. Combining an empty array gives null, which clears
                // the event.
                if (d != null) f.SetValue(null, Delegate.Combine(d.GetInvocationList().Where(h => !(h.Target is Control c && (c == main || main.Contains(c) || c.IsDisposed))).ToArray()));
            }
        }

        /// <summary>A simulated Zen 16 with the WiFi plug-in and the Xively macro, its copy in deviceAlt.</summary>
        static void WiFiXivelyDevice()
        {
            // Sets up the simulated device's configuration and WiFi values, then sets its base and
            // custom macro texts to the match strings with a version appended.
            Statix.isSimMode = false;
            Statix.device = new Device(DeviceType.ZEN_16);
            Statix.device.AssignSimulationConfig();
            Statix.device.baseMacroRawString = Statix.stMacroMatch_WifiBootLoader + " V1_0";
            Statix.device.customMacroRawString = Statix.stMacroMatch_WifiXively + " V1_0";
            Statix.device.wifiData.AssignSimulationValues_WiFiXPortPro();
            Statix.deviceAlt = new Device(Statix.device, false);
        }

        [Fact]
        public void XivelyLoginAddsTheDeviceAndWritesItsMqttCredentials()
        {
            // The fake cloud listens on the port of the configured Xively addresses, so the
            // screen's requests reach it; the account has no template yet.
            XivelyServer cloud = new XivelyServer();
            cloud.AddAccount("acc-7", "tech@example.com", "s3cret");
            cloud.Start(xivelyPort);
            ModbusDevice zen = new ModbusDevice();
            try
            {
                TcpRtuWrap.conType = ConType.TCP;
                TcpRtuWrap.ipAdd = "127.0.0.1";
                TcpRtuWrap.TCPport = zen.Start(0);
                TcpRtuWrap.stationID = 1;
                TcpRtuWrap.timeout = 1000;
                Assert.True(TcpRtuWrap.OpenConnections(true));
                WiFiXivelyDevice();

                Xively ui = new Xively();
                ui.LoadUI();
                Field<TextBox>(ui, "txtAccountId").Text = "acc-7";
                Field<TextBox>(ui, "txtEmail").Text = "tech@example.com";
                Field<TextBox>(ui, "txtPass").Text = "s3cret";
                // The login creates the missing template on the account, but adds no device.
                Click(Field<Panel>(ui, "pnlLogin"));

                // The account had no template: it is made with its custom fields and channels.
                Assert.Equal("WB-GEN-V1", (string)cloud.templates.Single()["name"]);
                Assert.Equal(9, cloud.templates.Single()["customFields"].Count());
                Assert.Equal(4, cloud.templates.Single()["channels"].Count());
                Assert.Empty(cloud.devices);

                // The dialog opens during the Add Device click, so its OK press is armed first.
                PressOkWhenShown<XivelyCustomFields>("OK");
                Click(Field<Panel>(ui, "pnlAddDevice"));

                var device = cloud.devices.Single();
                // The serial number is the short product code of the device type with the suffix
                // shown.
                Assert.Equal(Statix.productInfo.GetShortProductCode(DeviceType.ZEN_16) + "-12345678", (string)device["serialNumber"]);
                Assert.Equal("Site name", (string)device["Site Name"]);
                PluginBase written = Statix.deviceAlt.pluginBase;
                Assert.Equal((string)device["mqttSecret"], written.appToken.value);
                Assert.Equal((string)device["id"], written.deviceId.value);
                Assert.Equal("acc-7", written.appId.value);
                DeviceProperty<string> token = new DeviceProperty<string>(16884, 80);
                Assert.True(token.ReadValue());
                Assert.Equal(written.appToken.value, token.value);
            }
            finally
            {
                TcpRtuWrap.CloseConnections();
                zen.Stop();
                cloud.Stop();
            }
        }

        [Fact]
        public void XivelyLoginWithAWrongPasswordShowsTheLoginError()
        {
            XivelyServer cloud = new XivelyServer();
            cloud.AddAccount("acc-7", "tech@example.com", "s3cret");
            cloud.Start(xivelyPort);
            try
            {
                WiFiXivelyDevice();
                Xively ui = new Xively();
                ui.LoadUI();
                Field<TextBox>(ui, "txtAccountId").Text = "acc-7";
                Field<TextBox>(ui, "txtEmail").Text = "tech@example.com";
                Field<TextBox>(ui, "txtPass").Text = "wrong";

                // The message box opens during the login click, so its pressing timer is armed
                // first and collects the texts it showed.
                var shown = PressOkWhenShown<MyMessageBoxInstance>("pnlOkay");
                Click(Field<Panel>(ui, "pnlLogin"));

                Assert.Contains("Error logging into Xively account", shown);
                // A failed login stops before any template is made.
                Assert.Empty(cloud.templates);
            }
            finally { cloud.Stop(); }
        }

        /// <summary>
        /// MainForm's MainUC connected to the device stand-in, a Zen 16 with the plug-in of the base and custom macros
        /// given, as the connect leaves it, on the plug-in's tab. The workers' completions run on this thread from a
        /// timer of the window's message loop, as they would on the program's window thread.
        /// </summary>
        static MainUC ConnectPluginZen16(MainForm form, string baseMacro, string customMacro, Tab tab, DataViewerTests.QueueContext context)
        {
            Assert.True(TcpRtuWrap.WriteTextRegisters(baseMacro, RegMap_Zen16.baseMacro));
            Assert.True(TcpRtuWrap.WriteTextRegisters(customMacro, RegMap_Zen16.customMacro));
            // This timer pumps the queue context so that worker completions run on this thread;
            // EndWindowTest disposes it with the pressing timers.
            Timer completions = new Timer { Interval = 50 };
            pressing.Add(completions);
            completions.Tick += (s, e) => context.RunWaiting();
            completions.Start();
            Statix.isSimMode = false;
            Statix.device = DeviceTests.ReadZen16();
            form.Show();
            MainUC main = form.mainUC;
            // Connects as the window would, then selects the tab; the assertion checks that the
            // connect left the screen on it.
            typeof(MainUC).GetMethod("PerformConnection", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { false });
            typeof(MainUC).GetMethod("TabClicked_WorkBench", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { tab });
            Assert.Equal(tab, main.currTab);
            return main;
        }

        /// <summary>Handles the window's messages and the workers' completions until done, for 30 s at most.</summary>
        static void RunUntil(DataViewerTests.QueueContext context, Func<bool> done)
        {
            // DoEvents runs the window's messages and timers on each pass, including the
            // completion pump; the wait ends when done returns true or after 30000 ms.
            context.RunUntil(() => { Application.DoEvents(); return done(); }, 30000);
        }

        [Fact]
        public void XivelyWritesAnEditedSiteNameToTheDeviceAndAddsTheDeviceWithIt()
        {
            XivelyServer cloud = new XivelyServer();
            cloud.AddAccount("acc-7", "tech@example.com", "s3cret");
            cloud.Start(xivelyPort);
            DataViewerTests.QueueContext context = new DataViewerTests.QueueContext();
            // With AutoInstall off, creating the window's controls doesn't replace the queue
            // context with a WinForms one.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            System.Threading.SynchronizationContext.SetSynchronizationContext(context);
            MainForm form = new MainForm(false);
            ModbusDevice zen = DeviceTests.StartZen16();
            MainUC main = null;
            try
            {
                main = ConnectPluginZen16(form, Statix.stMacroMatch_WifiBootLoader + " V1_0", Statix.stMacroMatch_WifiXively + " V1_0", Tab.WIFI, context);
                // Switches the WiFi screen to its Xively page, which makes the xivelyUC visible.
                typeof(MainUC).GetMethod("modemWiFi_TopNavUC_Tab_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { null, new EventArgs<ModemWiFiXPortTab>(ModemWiFiXPortTab.XIVELY) });
                Xively ui = main.xivelyUC;
                Assert.True(ui.Visible);
                Field<TextBox>(ui, "txtAccountId").Text = "acc-7";
                Field<TextBox>(ui, "txtEmail").Text = "tech@example.com";
                Field<TextBox>(ui, "txtPass").Text = "s3cret";
                Click(Field<Panel>(ui, "pnlLogin"));

                // The edit hook sets the site name in the dialog before OK is pressed, so the
                // edited name is both sent to the cloud and written to the device.
                PressOkWhenShown<XivelyCustomFields>("OK", dialog => Field<TextBox>(dialog, "txtSiteName").Text = "Harbour Pump 2");
                Click(Field<Panel>(ui, "pnlAddDevice"));

                var device = cloud.devices.Single();
                Assert.Equal("Harbour Pump 2", (string)device["Site Name"]);
                Assert.Equal((string)device["id"], Statix.device.pluginBase.deviceId.value);
                // Polling stops before the direct read, so its requests don't share the link with
                // this one.
                main.TogglePolling(false);
                DeviceProperty<string> siteName = new DeviceProperty<string>(16658);
                Assert.True(siteName.ReadValue());
                Assert.Equal("Harbour Pump 2", siteName.value);
            }
            finally
            {
                if (main != null) main.TogglePolling(false);
                EndWindowTest(form.mainUC);
                form.Dispose();
                WindowsFormsSynchronizationContext.AutoInstall = true;
                System.Threading.SynchronizationContext.SetSynchronizationContext(null);
                TcpRtuWrap.CloseConnections();
                zen.Stop();
                cloud.Stop();
            }
        }

        [Fact]
        public void DnsRetryResetsTheDevicesDynamicDnsOnTheNextPoll()
        {
            DataViewerTests.QueueContext context = new DataViewerTests.QueueContext();
            WindowsFormsSynchronizationContext.AutoInstall = false;
            System.Threading.SynchronizationContext.SetSynchronizationContext(context);
            MainForm form = new MainForm(false);
            ModbusDevice zen = DeviceTests.StartZen16();
            MainUC main = null;
            try
            {
                // A modem set up for remote access, whose dynamic DNS failed (state 5) after 4 retries.
                zen.registers[RegMap_Zen16.macroAux_16bit] = (ushort)ModemWiFiApp.REMOTE_ACCESS;
                zen.registers[12273] = 5;
                zen.registers[12275] = 4;
                main = ConnectPluginZen16(form, Statix.stMacroMatch_TelitBootLoader + " V1_0", Statix.stMacroMatch_TelitCustom + " V1_0", Tab.MODEM, context);
                Modem_SetupUC modem = Field<Modem_SetupUC>(main, "modemSetupUC");
                PictureBox retry = Field<PictureBox>(Field<ApplicationBox>(modem, "applicationBox"), "pbDNSRetry");
                RunUntil(context, () => retry.Visible);
                Assert.True(retry.Visible);

                Click(retry);
                // The click only marks the reset as pending; the registers are written on the next
                // poll.
                Assert.True(modem.dynDNSResetPending.flag);
                RunUntil(context, () => !retry.Visible);

                // After that poll the flag is cleared, the state register holds 1 and the retry
                // count is back to 0.
                Assert.False(modem.dynDNSResetPending.flag);
                Assert.Equal(1, zen.registers[12273]);
                Assert.Equal(0, zen.registers[12275]);
            }
            finally
            {
                if (main != null) main.TogglePolling(false);
                EndWindowTest(form.mainUC);
                form.Dispose();
                WindowsFormsSynchronizationContext.AutoInstall = true;
                System.Threading.SynchronizationContext.SetSynchronizationContext(null);
                TcpRtuWrap.CloseConnections();
                zen.Stop();
            }
        }

        [Fact]
        public void ProviderChosenForTheCountryFillsTheModemApn()
        {
            Statix.device = new Device(DeviceType.ZEN_16);
            Statix.device.AssignSimulationConfig();
            Statix.deviceAlt = new Device(Statix.device, false);
            ModemApnAndTechPh picker = new ModemApnAndTechPh();
            // No connection is used here; the picker loads from the simulated device's maintenance
            // number.
            picker.LoadInfo("", Statix.device.modemData.maintPhNum);
            ComboBox countries = Field<ComboBox>(picker, "cmbCountry");
            // The list is sorted before comparing, so the test doesn't depend on the order of the
            // items.
            Assert.Equal(new[] { "Australia", "New Zealand", "South Africa", "United Kingdom", "United States" },
                countries.Items.Cast<string>().OrderBy(c => c));

            countries.SelectedItem = "New Zealand";
            // Choosing a country selects that country's generic provider.
            Assert.Equal("Generic New Zealand Mobile", Field<ComboBox>(picker, "cmbServiceProviders").SelectedItem);
            Field<TextBox>(picker, "txtMaintPh").Text = "+64 21 555 0100";
            ModemData modemAlt = Statix.deviceAlt.modemData;
            // SaveInfo writes the chosen provider's settings and the phone number into the modem
            // data passed by reference.
            Assert.True(picker.SaveInfo(ref modemAlt));

            Assert.Equal("internet", modemAlt.apn.value);
            Assert.Equal("mobile.nz.example.net", modemAlt.domain.value);
            Assert.Equal((ushort)25, modemAlt.smtpPort.value);
            Assert.Equal("+64 21 555 0100", modemAlt.maintPhNum.value);
            // The edit goes only to deviceAlt's copy; the device's own modem data keeps its APN.
            Assert.NotEqual("internet", Statix.device.modemData.apn.value);
        }
    }
}
