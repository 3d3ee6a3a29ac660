/*
 * Opens the real MainForm as the start would and drives it through private members by reflection.
 * One test checks the first tab, the tab strip and the help pane. The other selects the
 * Programming Port tab, clears its COM choice and presses Connect while a simulated ZEN-16 from
 * DeviceTests runs. It then expects an error box and no connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Define.ModbusMaster;
using Define.UICommon;
using Stubs;
using WorkBench.UI.UserControls_Gen;
using WorkBench.UserControls;
using Xunit;

namespace WorkBench.Tests
{
    /// <summary>
    /// The start: the window Program.Main opens for WorkBench, before any device is connected.
    /// </summary>
    [Collection("WinForms")]
    public class StartTests
    {
        [Fact]
        public void MainFormOpensOnConnectTabWithDisconnectedTabStrip()
        {
            using (MainForm form = new MainForm(false))
            {
                form.Show();
                // DoEvents lets the messages queued by Show run, so the load and layout are done
                // before the state is read.
                Application.DoEvents();

                MainUC main = form.mainUC;
                Assert.Equal(Statix.softwareName, form.Text);
                Assert.Equal(Tab.CONNECT, main.currTab);
                Assert.True(main.pnlContent.Controls.OfType<Connect_WorkBenchUC>().Single().Visible);

                // tabClickCoords is private; the first element of each row is a Tab, and the row
                // order is the tab order asserted next.
                var strip = (List<object[]>)typeof(MainUC).GetField("tabClickCoords", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                Assert.Equal(new[] { Tab.CONNECT, Tab.SIMULATOR, Tab.DATAVIEWER, Tab.ABOUT }, strip.Select(row => (Tab)row[0]).ToArray());

                // The help pane shows the connect page of the connection type in use.
                Assert.StartsWith("connect_", System.IO.Path.GetFileName(main.browser.Url.LocalPath));
                // Finding the "top" element proves the help page was actually loaded into the
                // document, not just that a URL was set.
                Assert.NotNull(main.browser.Document.GetElementById("top"));
                ModemWiFiTests.EndWindowTest(main);
            }
        }

        [Fact]
        public void ConnectWithNoProgrammingPortChosenMakesNoConnection()
        {
            // A TCP session with the device stand-in, then Disconnect; the window's start reads the saved settings first.
            MainForm form = new MainForm(false);
            ModbusDevice stand_in = DeviceTests.StartZen16();
            // Drops any TCP connection open at this point, so the Connect attempt starts with
            // none.
            TcpRtuWrap.CloseConnections();
            try
            {
                using (form)
                {
                    form.Show();
                    MainUC main = form.mainUC;
                    Connect_WorkBenchUC connect = main.pnlContent.Controls.OfType<Connect_WorkBenchUC>().Single();
                    BindingFlags own = BindingFlags.NonPublic | BindingFlags.Instance;
                    // The user clicks the Programming Port tab, whose list has no port chosen, then Connect.
                    object[] progTab = ((List<object[]>)typeof(Connect_WorkBenchUC).GetField("tabBoundaries", own).GetValue(connect)).Single(t => (ConType)t[0] == ConType.PROG_PORT);
                    // The private click handler is called directly with a null sender and
                    // synthetic mouse arguments, as the tab strip would raise it.
                    typeof(Connect_WorkBenchUC).GetMethod("custPB_TopNavTabs_MouseClick", own).Invoke(connect, new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, (int)progTab[1] + 1, (int)progTab[3] + 1, 0) });
                    Assert.Equal(ConType.PROG_PORT, connect.selectedConType);
                    ((UI.UserControls_Gen.Connection.Connect_Prog)typeof(Connect_WorkBenchUC).GetField("prog", own).GetValue(connect)).cmbCOM.SelectedIndex = -1;

                    // Armed before the Connect click so the message box raised inside the handler
                    // is answered; shown collects the texts of the boxes it answered.
                    var shown = ModemWiFiTests.PressOkWhenShown<MyMessageBoxInstance>("pnlOkay");
                    typeof(Connect_WorkBenchUC).GetMethod("pnlConnect_Click", own).Invoke(connect, new object[] { null, EventArgs.Empty });

                    Assert.Contains("Error connecting to device", shown);
                    // The hidden connection label and the unchanged CONNECT tab together show that
                    // no connection was made.
                    Assert.False(((Label)typeof(MainUC).GetField("lblConnectionInfo", own).GetValue(main)).Visible);
                    Assert.Equal(Tab.CONNECT, main.currTab);
                }
            }
            finally
            {
                // Runs even when an assert fails, so the window, the TCP sessions and the
                // simulated device are released before the next test.
                ModemWiFiTests.EndWindowTest(form.mainUC);
                TcpRtuWrap.CloseConnections();
                stand_in.Stop();
            }
        }
    }
}
