using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Reflection;
using System.Windows.Forms;
using Define.UICommon;
using Stubs;
using WorkBench.UserControls;
using Xunit;

namespace WorkBench.Tests
{
    /// <summary>
    /// The update check MainUC starts shortly after the start, against the update site stand-in on the port the
    /// tests' App.config names.
    /// </summary>
    [Collection("WinForms")]
    public class UpdatesTests
    {
        [Fact]
        public void TheCheckAtTheStartOffersTheSitesNewerVersionWhoseFilesThenDownload()
        {
            string siteDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpdateSite");
            UpdateSite site = new UpdateSite(siteDir);
            site.Start(new Uri(UpdatesCheck.updateSite).Port);
            string dwnDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dwnDir);
            try
            {
                UpdatesCheck upCheck;
                // The check's worker reports on the thread pool (under Mono the window context posts to the first
                // window thread of the process, which may be another test's).
                SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
                using (MainForm form = new MainForm(false))
                {
                    var shown = ModemWiFiTests.PressOkWhenShown<MyMessageBoxInstance>("pnlNo");
                    form.Show();
                    Stopwatch wait = Stopwatch.StartNew();
                    while (shown.Count == 0 && wait.ElapsedMilliseconds < 15000)
                        Application.DoEvents();

                    Assert.Contains(shown, t => t.StartsWith("New version 2.0.0.0 is available."));
                    upCheck = (UpdatesCheck)typeof(MainUC).GetField("upCheck", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form.mainUC);
                    ModemWiFiTests.EndWindowTest(form.mainUC);
                }

                // Asked to install, MainUC downloads the updater and the installer from the site into its folder.
                UpdatesCheck download = new UpdatesCheck(new Uri(UpdatesCheck.updateSite + upCheck.updaterName),
                    new Uri(UpdatesCheck.updateSite + upCheck.fileName), upCheck.gLatestVersion, AppDomain.CurrentDomain.BaseDirectory, dwnDir);
                Assert.Equal(DialogResult.Yes, download.ShowDialog());
                string updates = Path.Combine(siteDir, "config-data", "updates");
                Assert.Equal(File.ReadAllBytes(Path.Combine(updates, "Update Utility.exe")), File.ReadAllBytes(Path.Combine(dwnDir, "Update Utility.exe")));
                Assert.Equal(File.ReadAllBytes(Path.Combine(updates, "WorkBench.msi")), File.ReadAllBytes(Path.Combine(dwnDir, "update.msi")));
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(null);
                site.Stop();
                Directory.Delete(dwnDir, true);
            }
        }
    }
}
