using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Define.ModbusMaster;
using Define.Utilities;
using Stubs;
using WorkBench.DataClasses;
using WorkBench.UserControls;
using WorkBench.UserControls.Configurator;
using Xunit;

namespace WorkBench.Tests
{
    [Collection("WinForms")]
    public class InputsApplyTests
    {
        static object Call(MainUC main, string method, params object[] args)
        {
            return typeof(MainUC).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, args);
        }

        /// <summary>
        /// The device stand-in connected by TCP: channel 2's name and decimal places are edited on the Inputs screen
        /// and applied. The device then holds both; of the channel's registers only its scale factor changed besides,
        /// which the screen multiplies by 10 for the extra decimal place.
        /// </summary>
        [Fact]
        public void AChannelsNameAndDecimalPlacesReachTheDeviceOnApply()
        {
            // The workers' completions (polling, the write) run on this thread, from the user's timer, as the
            // program's message loop runs them.
            DataViewerTests.QueueContext context = new DataViewerTests.QueueContext();
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(context);
            MainForm form = new MainForm(false);
            ModbusDevice stand_in = DeviceTests.StartZen16();
            MainUC main = form.mainUC;
            System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 100 };
            user.Tick += (s, e) => context.RunUntil(() => false, 50);
            user.Start();
            try
            {
                // The channel window shows 4-20 mA with custom scaling, the mode whose decimal places the screen
                // offers (a thermocouple keeps one).
                stand_in.registers[3144] = 10;
                stand_in.registers[3145] = (ushort)SensorRange.mA_4to20;
                stand_in.registers[3099] = (ushort)ScaleOffsetType.CUSTOM_SPAN;
                form.Show();
                Statix.isSimMode = false;
                Statix.device = DeviceTests.ReadZen16();
                Call(main, "PerformConnection", false);
                Call(main, "TabClicked_WorkBench", Tab.INPUTS);
                Call(main, "ChannelSelected", null, new EventArgs<string>("2"));
                InputsUC uc = main.pnlContent.Controls.OfType<InputsUC>().Single();
                TextBox name = (TextBox)uc.Controls.Find("txtChanName", true)[0];
                ComboBox dp = (ComboBox)uc.Controls.Find("cmbDP_IM", true)[0];
                Assert.True(dp.Visible);
                Assert.Equal(new[] { "Inlet Temp", "1" }, new[] { name.Text, dp.Text });

                ushort[] registers = (ushort[])stand_in.registers.Clone();
                Dictionary<int, ushort[]> texts = new Dictionary<int, ushort[]>(stand_in.texts);
                name.Text = "Inlet Pressure";
                dp.SelectedItem = "2";
                Panel applyFooter = (Panel)typeof(MainUC).GetField("pnlApplyFooter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                Assert.True(applyFooter.Visible);
                Call(main, "pnlApply_Click", null, EventArgs.Empty);
                Assert.False(applyFooter.Visible);

                Assert.Equal(new[] { 16394 }, stand_in.texts.Keys.Where(k => !texts.ContainsKey(k) || !texts[k].SequenceEqual(stand_in.texts[k])));
                Assert.Equal("Inlet Pressure", new string(stand_in.texts[16394].SelectMany(w => new[] { (char)(w >> 8), (char)(w & 0xFF) }).ToArray()).TrimEnd('\0'));
                // 8321: the decimal places; 1098-1099: the scale factor, 1.0 -> 10.0; 74, 3146 and 8223: the save
                // flags and the channel window put back.
                Assert.Equal(new[] { 74, 1099, 3146, 8223, 8321 }, Enumerable.Range(0, registers.Length).Where(i => registers[i] != stand_in.registers[i]));
                Assert.Equal(2, stand_in.registers[8321]);
                Assert.Equal(10f, MyConvert.TwoU16s_to_Float(new[] { stand_in.registers[1098], stand_in.registers[1099] }));
                // The screen is read again from the device.
                Assert.Equal(new[] { "Inlet Pressure", "2" }, new[] { name.Text, dp.Text });
            }
            finally
            {
                main.TogglePolling(false);
                user.Dispose();
                WindowsFormsSynchronizationContext.AutoInstall = true;
                SynchronizationContext.SetSynchronizationContext(null);
                ModemWiFiTests.EndWindowTest(main);
                form.Dispose();
                TcpRtuWrap.CloseConnections();
                stand_in.Stop();
                Statix.device = new Device();
                Statix.deviceAlt = new Device();
            }
        }
    }
}
