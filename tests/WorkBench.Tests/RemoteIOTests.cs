using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Define.ModbusMaster;
using Define.UICommon;
using Stubs;
using WorkBench.DataClasses;
using WorkBench.UserControls;
using WorkBench.UserControls.Configurator;
using WorkBench.UserControls.Configurator.RemoteIO.ConfigureLink;
using Xunit;

namespace WorkBench.Tests
{
    /// <summary>
    /// A Zen running the Remote IO Master macro, reached by TCP through its port 3 (the stand-in seeded with
    /// zen16_remoteio.seed), as the main window shows it.
    /// </summary>
    [Collection("WinForms")]
    public class RemoteIOTests
    {
        /// <summary>
        /// Exceptions thrown by the invoked method arrive wrapped in TargetInvocationException, and
        /// a misspelt name makes GetMethod return null, so Invoke fails with
        /// NullReferenceException.
        /// </summary>
        static object Call(MainUC main, string method, params object[] args)
        {
            return typeof(MainUC).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, args);
        }

        /// <summary>
        /// Calling the protected OnClick runs the Click handlers synchronously on this thread
        /// without the control needing focus or a mouse event.
        /// </summary>
        static void Click(Control c)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }

        static T Get<T>(Control uc, string name) where T : Control
        {
            // The search covers the whole child tree; when no control has the name, indexing the
            // empty array throws, and when several do, the first is used.
            return (T)uc.Controls.Find(name, true)[0];
        }

        /// <summary>Posts to the window's thread, which runs the posts from its message loop.</summary>
        class WindowContext : SynchronizationContext
        {
            readonly Control window;

            public WindowContext(Control window)
            {
                this.window = window;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                // Only Post is overridden, so Send keeps the base behaviour. BeginInvoke needs the
                // window's handle, which is why each test shows its form before installing this
                // context.
                window.BeginInvoke(d, state);
            }
        }

        [Fact]
        public void ThePortsLinkRunsTheWiredLinkWizardOnBothUnitsAndTheStatusShowsTheFieldUnit()
        {
            // With AutoInstall off, creating the form does not replace the context installed below
            // with a WindowsFormsSynchronizationContext.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            MainForm form = new MainForm(false);
            MainUC main = form.mainUC;
            ModbusDevice control = DeviceTests.StartZen16("zen16_remoteio.seed");
            // The port is kept here so that the user timer can point the connection back at the
            // control unit after visiting the field unit.
            int controlPort = TcpRtuWrap.TCPport;
            // The field unit: the same kind of unit with another serial number, at the other end of the cable.
            ModbusDevice field = new ModbusDevice();
            field.Seed(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "zen16.seed"));
            field.Seed(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "zen16_remoteio.seed"));
            field.registers[540]++;
            // Port 0 lets the system choose a free port; the port actually listened on is
            // returned.
            int fieldPort = field.Start(0);
            // Declared outside the try so that the finally block can dispose the wizard even when
            // an assertion fails.
            Form wizard = null;
            try
            {
                form.Show();
                // The workers' completions run on the window's thread from its message loop, as on Windows.
                SynchronizationContext.SetSynchronizationContext(new WindowContext(form));
                Statix.isSimMode = false;
                Statix.device = DeviceTests.ReadZen16();
                Call(main, "PerformConnection", false);

                Call(main, "TabClicked_WorkBench", Tab.PORTS);
                PortsUC ports = main.pnlContent.Controls.OfType<PortsUC>().Single();
                LinkLabel link = Get<LinkLabel>(ports, "lnkConfigureLink");
                Assert.True(link.Visible);

                // The user takes the wizard: port 2 at 19200 baud, the field unit updated too; moving the programming
                // cable points the connection at the other unit.
                List<string> shown = ModemWiFiTests.PressOkWhenShown<MyMessageBoxInstance>("pnlOkay");
                System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 100 };
                // Ticks come through this thread's message loop, which keeps pumping while the
                // link click below is running, so each tick answers whatever page is current.
                user.Tick += (s, e) =>
                {
                    FormContainer open = Application.OpenForms.OfType<FormContainer>().FirstOrDefault(f => f.Visible);
                    // When no wizard is visible yet, or it has already closed, the tick does
                    // nothing and waits for the next one.
                    if (open == null) return;
                    wizard = open;
                    // Single throws unless the wizard holds exactly one page at this moment.
                    Control page = wizard.Controls.Find("ConfigureLinkUC", true).Single().Controls.Cast<Control>().Single();
                    if (page is ModbusSetup)
                    {
                        Get<ComboBox>(page, "cmbBaud").Text = "19200";
                        Click(Get<Button>(page, "btnNext"));
                    }
                    else if (page is ConnectFieldYesNo)
                    {
                        ((ConnectFieldYesNo)page).radUpdateField_Yes.Checked = true;
                        Click(Get<Button>(page, "btnNext"));
                    }
                    else if (page is ConnectFieldPrompt)
                    {
                        // Switching TCPport according to which unit the prompt asks for stands for
                        // moving the programming cable.
                        TcpRtuWrap.TCPport = ((ConnectFieldPrompt)page).isControlZEN16 ? controlPort : fieldPort;
                        Click(Get<Button>(page, "btnConnect"));
                    }
                };
                user.Start();
                typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
                // The timer is stopped as soon as the click returns, so later ticks cannot drive
                // other windows.
                user.Stop();

                Assert.Empty(shown);
                Assert.NotNull(wizard);
                // The finished wizard lets go of its pages' static events.
                Assert.Null(typeof(ModbusSetup).GetField("NextClicked", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
                Assert.Equal(Tab.REMOTEIO, main.currTab);
                Assert.True(main.pnlContent.Controls.OfType<RemoteIO_SetupUC>().Single().Visible);
                // Port 2 of both units takes the settings, the field unit answers there as station 1 with the slave macro.
                Port expected = new Port(2) { baud = Port.Baud._19200 };
                // Both units must hold the same packed settings value in register 8201.
                Assert.Equal(expected.GetSettingsByte(), control.registers[8201]);
                Assert.Equal(expected.GetSettingsByte(), field.registers[8201]);
                Assert.Equal(1, field.registers[8206]);
                // Each text word holds two ASCII characters, high byte first, and the trailing NUL
                // padding is trimmed.
                Assert.Equal("Remote IO Slave - Port 2", System.Text.Encoding.ASCII.GetString(field.texts[16604].SelectMany(w => new[] { (byte)(w >> 8), (byte)w }).ToArray()).TrimEnd('\0'));

                // The status screen shows the field unit's inputs and relays once the next poll has read them.
                Click(main.Controls.Find("btnIOStatus", true).Single());
                RemoteIO_StatusUC status = main.pnlContent.Controls.OfType<RemoteIO_StatusUC>().Single();
                Label remoteDI = Get<Label>(status, "lblRemoteDI");
                DateTime end = DateTime.Now.AddSeconds(10);
                while (remoteDI.Text == "" && DateTime.Now < end) Application.DoEvents();
                Assert.Equal("1: ON\n2: OFF\n3: ON\n4: OFF\n", remoteDI.Text);
                Assert.Equal("1: OFF\n2: ON\n", Get<Label>(status, "lblRemoteRelays").Text);
                Assert.Equal("Connected", Get<Label>(main.pnlContent.Controls.OfType<RemoteIO_SetupUC>().Single(), "lblLinkStatus").Text);
            }
            finally
            {
                main.TogglePolling(false);
                if (wizard != null) wizard.Dispose();
                form.Close();
                ModemWiFiTests.EndWindowTest(main);
                form.Dispose();
                // These statics are restored for later tests in the collection.
                WindowsFormsSynchronizationContext.AutoInstall = true;
                SynchronizationContext.SetSynchronizationContext(null);
                TcpRtuWrap.CloseConnections();
                control.Stop();
                field.Stop();
                // Fresh devices keep this unit's configuration from leaking into later tests.
                Statix.device = new Device();
                Statix.deviceAlt = new Device();
            }
        }

        [Fact]
        public void AControlUnitThatTakesNoWriteIsShownAndTheWizardGoesBackAPage()
        {
            Statix.isSimMode = false;
            Statix.device = new Device(Define.ProductInfo.DeviceType.ZEN_16);
            // The wizard gets a configuration to load without any unit being read.
            Statix.device.AssignSimulationConfig();
            // Nothing answers: the connection is closed and points at a port no one listens on.
            TcpRtuWrap.CloseConnections();
            TcpRtuWrap.conType = ConType.TCP;
            TcpRtuWrap.ipAdd = "127.0.0.1";
            // Port 1 on loopback has no listener, so every connection attempt fails.
            TcpRtuWrap.TCPport = 1;
            ConfigureLinkUC wizard = new ConfigureLinkUC { linkType = RemIO_LinkType.RS485 };
            wizard.LoadWired(Statix.device);
            FormContainer form = new FormContainer(wizard, false);
            try
            {
                form.Show();
                // The worker's completion runs on this thread from its message loop, as on Windows.
                SynchronizationContext.SetSynchronizationContext(new WindowContext(form));
                List<string> shown = ModemWiFiTests.PressOkWhenShown<MyMessageBoxInstance>("pnlOkay");
                Click(Get<Button>(wizard, "btnNext"));
                // After the first Next, the wizard holds exactly the following page.
                Control page = wizard.Controls.Cast<Control>().Single();
                Assert.IsType<ConnectFieldYesNo>(page);
                Click(Get<Button>(page, "btnNext"));
                // The 20 seconds leave room for the failed connection attempt; the loop ends as
                // soon as a message box text is recorded.
                DateTime end = DateTime.Now.AddSeconds(20);
                while (shown.Count == 0 && DateTime.Now < end) Application.DoEvents();

                Assert.Contains("Error: Unsuccessful write to the Control Room " + Statix.device.modelName, shown);
                Assert.True(form.Visible);
                Assert.IsType<ConnectFieldYesNo>(wizard.Controls.Cast<Control>().Single());
            }
            finally
            {
                form.Dispose();
                ModemWiFiTests.EndWindowTest(form);
                SynchronizationContext.SetSynchronizationContext(null);
                // The test's ZEN 16 device is replaced so that later tests start from a blank one.
                Statix.device = new Device();
            }
        }
    }
}
