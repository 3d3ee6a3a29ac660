using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Define.ModbusMaster;
using Define.UICommon;
using Stubs;
using WorkBench.ComClasses;
using WorkBench.DataClasses;
using WorkBench.UserControls;
using WorkBench.UserControls.Configurator;
using WorkBench.UserControls.Configurator.DataLogDownload;
using WorkBench.UserControls.Configurator.DataViewer;
using Xunit;

namespace WorkBench.Tests
{
    [Collection("TcpRtuWrap")]
    public class DataLogDownloadTests
    {
        [Fact]
        public void AChannelPickedOnTheLoggingScreenIsAppliedThroughTheDownloadWizard()
        {
            // The workers' completions run on this thread, from the user's timer, as the program's message loop runs them.
            DataViewerTests.QueueContext context = new DataViewerTests.QueueContext();
            // With AutoInstall off, creating MainUC and its controls does not install a
            // WindowsFormsSynchronizationContext over the QueueContext set just after.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(context);
            MainUC main = new MainUC();
            ModbusDevice stand_in = DeviceTests.StartZen16();
            // Cleared so the finally block only drops a table that this run's download named.
            Statix.tbSourceData_Full = null;
            try
            {
                Statix.device = DeviceTests.ReadZen16();
                string err = "";
                Assert.True(Statix.device.FullRead_Zen(ref err), err);
                Statix.deviceAlt = new Device(Statix.device, false);
                Statix.appState = APPSTATE.CONNECTED;
                int sourceID = -1;
                // Drops any table an earlier run left for this serial, so the rows checked below
                // come only from this download.
                if (DBMethods.GetDataSourceIDForOnlineDevice(Statix.device.serial, ref sourceID) && DBMethods.DoesTableExist(DBMethods.dataTablePrefix + sourceID))
                    DBMethods.DropTable(DBMethods.dataTablePrefix + sourceID);
                // loggingUC is a private field of MainUC, so it is read through reflection.
                LoggingUC logging = (LoggingUC)typeof(MainUC).GetField("loggingUC", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                bool applyEnabled = false;
                logging.EnableApply += (s, e) => applyEnabled = true;
                Assert.True(logging.LoadData(Statix.device));

                CheckedListBox channels = (CheckedListBox)logging.Controls.Find("clbLogChannels", true)[0];
                Assert.Equal("Input 3", channels.Items[2]);
                channels.SetItemChecked(2, true);
                // Checking "Input 3" must both raise EnableApply and mark deviceAlt as altered.
                // Only deviceAlt gains the third logging entry until the apply is done.
                Assert.True(applyEnabled && Statix.deviceAlt.loggingChannelsAltered);
                Assert.Equal(3, Statix.deviceAlt.listLogging.Count);
                Assert.Equal(2, Statix.device.listLogging.Count);

                // The wizard as the user takes it: Download, then Finish once the log is stored and the channels written.
                System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 100 };
                user.Tick += (s, e) =>
                {
                    // Runs the completions the workers have queued on the QueueContext, then looks
                    // for the wizard window.
                    context.RunUntil(() => false, 50);
                    FormContainer wizard = Application.OpenForms.OfType<FormContainer>().FirstOrDefault();
                    if (wizard == null) return;
                    Control pages = wizard.Controls.Find("DataLogDownload_Container", true).Single();
                    Control start = pages.Controls.OfType<DataLogDownload_StartUC>().Single(), success = pages.Controls.OfType<DataLogDownload_SuccessUC>().Single();
                    // The start page's Download button is its first Button.
                    if (start.Visible) start.Controls.OfType<Button>().First().PerformClick();
                    // Finish is a panel rather than a button, so its Click is raised by invoking
                    // OnClick through reflection.
                    if (success.Visible) typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(success.Controls.Find("pnlFinish", true).Single(), new object[] { EventArgs.Empty });
                };
                user.Start();
                // The timer only ticks while a message loop runs. This call is therefore expected
                // to show the wizard modally and return once Finish closes it.
                typeof(MainUC).GetMethod("pnlApply_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { null, EventArgs.Empty });
                user.Stop();

                DataTable dt = null;
                Assert.True(DBMethods.GenericDBread("SELECT Ch1 FROM '" + Statix.tbSourceData_Full + "'", ref dt));
                Assert.Equal(new[] { "123.4", "123.9" }, dt.Rows.Cast<DataRow>().Select(r => r[0].ToString()));
                Assert.Equal(0, stand_in.registers[488]);
                for (int i = 0; i < 4; i++)
                {
                    DataLogType type = DataLogType.NULL;
                    int channel = -1;
                    // Decodes the four logging source registers starting at 4274. Inputs 1 to 3
                    // are expected in the first three, and the fourth is left NULL with channel
                    // -1.
                    WorkBench.DataLogReader.DataLogHelper.GetDataLogTypeAndChannelNumberFromSourceReg(stand_in.registers[4274 + i], ref type, ref channel);
                    Assert.Equal(i < 3 ? "INPUT " + (i + 1) : "NULL -1", type + " " + channel);
                }
                Assert.Equal(1191 + 2 * 1, stand_in.registers[4274]);
                Assert.Equal(3, Statix.device.listLogging.Count);
            }
            finally
            {
                main.TogglePolling(false);
                ModemWiFiTests.EndWindowTest(main);
                WindowsFormsSynchronizationContext.AutoInstall = true;
                SynchronizationContext.SetSynchronizationContext(null);
                if (Statix.tbSourceData_Full != null) DBMethods.DropTable(Statix.tbSourceData_Full);
                TcpRtuWrap.CloseConnections();
                stand_in.Stop();
            }
        }
    }
}
