using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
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
                Application.DoEvents();

                MainUC main = form.mainUC;
                Assert.Equal(Statix.softwareName, form.Text);
                Assert.Equal(Tab.CONNECT, main.currTab);
                Assert.True(main.pnlContent.Controls.OfType<Connect_WorkBenchUC>().Single().Visible);

                var strip = (List<object[]>)typeof(MainUC).GetField("tabClickCoords", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                Assert.Equal(new[] { Tab.CONNECT, Tab.SIMULATOR, Tab.DATAVIEWER, Tab.ABOUT }, strip.Select(row => (Tab)row[0]).ToArray());

                // The help pane shows the connect page of the connection type in use.
                Assert.StartsWith("connect_", System.IO.Path.GetFileName(main.browser.Url.LocalPath));
                Assert.NotNull(main.browser.Document.GetElementById("top"));
                ModemWiFiTests.EndWindowTest(main);
            }
        }
    }
}
