using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Define.UICommon;
using Microsoft.Win32;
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
        /// <summary>Posts to the message loop of the thread that made it, modal loops included.</summary>
        class ThisThreadContext : SynchronizationContext
        {
            readonly Control target = new Control();

            public ThisThreadContext()
            {
                target.CreateControl();
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                target.BeginInvoke(d, state);
            }
        }

        const string uninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{5D0C7A1E-2B4F-4C3A-9E61-0A7B3C2D1E4F}";

        [Fact]
        public void AcceptingTheOfferAtTheStartDownloadsTheUpdateAndHandsOverToTheUpdater()
        {
            string siteDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpdateSite");
            UpdateSite site = new UpdateSite(siteDir);
            site.Start(new Uri(UpdatesCheck.updateSite).Port);
            // The installer's uninstall entry, in which the program finds its product GUID.
            using (RegistryKey entry = Registry.LocalMachine.CreateSubKey(uninstallKey))
            {
                entry.SetValue("DisplayName", Statix.softwareName);
                entry.SetValue("UninstallString", "MsiExec.exe /X{5D0C7A1E-2B4F-4C3A-9E61-0A7B3C2D1E4F}");
            }
            string dwnDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Sample Vendor", "tempUpdateDir");
            bool closed = false;
            EventHandler onClose = (s, e) => closed = true;
            MainUC.ThisClose += onClose;
            try
            {
                // The check's worker and the downloads report, in order, on this thread, whatever window thread
                // came first in the process (Mono's window context posts to that one).
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(new ThisThreadContext());
                using (MainForm form = new MainForm(false))
                {
                    var shown = ModemWiFiTests.PressOkWhenShown<MyMessageBoxInstance>("pnlYes");
                    form.Show();
                    // The program closes its window once it has started the updater.
                    Stopwatch guard = Stopwatch.StartNew();
                    while (!closed && guard.ElapsedMilliseconds < 120000)
                        Application.DoEvents();
                    ModemWiFiTests.EndWindowTest(form.mainUC);

                    Assert.Contains(shown, t => t.StartsWith("New version 2.0.0.0 is available."));
                    Assert.True(closed);
                }

                string updates = Path.Combine(siteDir, "config-data", "updates");
                Assert.Equal(File.ReadAllBytes(Path.Combine(updates, "Update Utility.exe")), File.ReadAllBytes(Path.Combine(dwnDir, "Update Utility.exe")));
                Assert.Equal(File.ReadAllBytes(Path.Combine(updates, "WorkBench.msi")), File.ReadAllBytes(Path.Combine(dwnDir, "update.msi")));
                XmlDocument updateRef = new XmlDocument();
                updateRef.Load(Path.Combine(dwnDir, "updateRef.xml"));
                XmlNode info = updateRef["UpdateInfo"];
                Assert.Equal(Statix.softwareName, info["Name"].InnerText);
                Assert.Equal("{5D0C7A1E-2B4F-4C3A-9E61-0A7B3C2D1E4F}", info["GUID"].InnerText);
                Assert.Equal(Path.GetFileName(Application.ExecutablePath), info["ExeName"].InnerText);
                Assert.Equal(Path.GetDirectoryName(Application.ExecutablePath) + Path.DirectorySeparatorChar, info["WorkingDir"].InnerText);
            }
            finally
            {
                MainUC.ThisClose -= onClose;
                WindowsFormsSynchronizationContext.AutoInstall = true;
                SynchronizationContext.SetSynchronizationContext(null);
                Registry.LocalMachine.DeleteSubKeyTree(uninstallKey);
                site.Stop();
                if (Directory.Exists(dwnDir))
                    Directory.Delete(dwnDir, true);
            }
        }
    }
}
