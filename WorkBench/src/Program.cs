/*
 * Starts the application. It opens the log file, reads the user's culture on a fresh thread and
 * records date order and country in Statix. It then logs the version and number separators, and
 * uses a named mutex so that only the first running instance opens MainForm. When the first
 * argument is "postUpdate", it copies the install timestamp from updateRef.xml into the app
 * settings and deletes the temporary update folder. WORKBENCH runs with fatal-exception logging
 * hooked in, while ZENBENCH passes a flag taken from the arguments to MainForm.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Configuration;
using System.IO;
using System.Reflection;

using ZedGraph;

using Define;

using System.Data;

namespace WorkBench
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {           
            Logging.SetupLogFile(Statix.appDataDir + "wb.dlog");

            // Clearing cached data makes the culture reflect the current system settings rather
            // than values cached earlier.
            Thread.CurrentThread.CurrentCulture.ClearCachedData();

            // A new thread reads its default CurrentCulture, not one that may have been set on
            // this thread. State carries the result back, and Join makes sure it is set before it
            // is read.
            var thread = new Thread((object s) => ((State)s).Result = Thread.CurrentThread.CurrentCulture);
            State state = new State();
            thread.Start(state);
            thread.Join();
            System.Globalization.CultureInfo ci = state.Result;

            string dt = ci.DateTimeFormat.ShortDatePattern;

            // For example, "dd/MM/yyyy" gives true and "M/d/yyyy" gives false; an empty pattern
            // gives false.
            Statix.dateFormatHasDayFirst = (dt.Length > 0 && dt.Substring(0, 1).ToLower() == "d");

            // The first matching name wins, and a culture with no match leaves Statix.country
            // unchanged.
            if (ci.DisplayName.Contains("Australia"))
                Statix.country = Country.AUS;
            else if (ci.DisplayName.Contains("New Zealand"))
                Statix.country = Country.NZ;
            else if (ci.DisplayName.Contains("United Kingdom"))
                Statix.country = Country.UK;
            else if (ci.DisplayName.Contains("United States"))
                Statix.country = Country.USA;
            else if (ci.DisplayName.Contains("South Africa"))
                Statix.country = Country.SA;

            string gpSep = ci.NumberFormat.NumberGroupSeparator;
            var utf8EncBytes = System.Text.Encoding.UTF8.GetBytes(gpSep);
            // The bytes C2 A0 are the UTF-8 form of a non-breaking space, which is replaced with a
            // plain space. The result is only used in the log line below.
            if (utf8EncBytes.Length == 2)
                if (utf8EncBytes[0] == 0xC2 && utf8EncBytes[1] == 0xA0)
                    gpSep = " ";

            Logging.LogToFile("\r\n\r\n");
            Logging.LogToFile("#######   Application has opened   ##########\n");

            string infoStr = "### " + Statix.softwareType.ToString() + 
                " v" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() + " ###";
            Console.WriteLine(infoStr);
            Logging.LogToFile(infoStr);

            Logging.LogToFile("Region: " + ci.DisplayName);
            Logging.LogToFile("Number decimal seperator: \"" + ci.NumberFormat.NumberDecimalSeparator + "\"");
            Logging.LogToFile("Number group seperator: \"" + gpSep + "\"");

            try
            {
                string appKey = "";
                appKey = "WorkBench2";

                #region check whether multiple instances through mutex
                bool createsNew = true;
                // createsNew comes back false when another process already holds this name; in
                // that case nothing runs and Main returns. The using block keeps the mutex alive
                // until Application.Run returns.
                using (System.Threading.Mutex mutex = new System.Threading.Mutex(true, appKey, out createsNew))
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);

                    if (createsNew)
                    {
                        if (args.Length > 0)
                        {
                            // Only the first argument is checked here, so "postUpdate" also sets
                            // isProductionVersion to false.
                            Statix.isProductionVersion = (args[0] == "prod");

                            if (args[0] == "postUpdate")
                            {
                                try
                                {
                                    //Read the updateRef.xml into memory
                                    string appDataFolder = Environment.GetFolderPath(
                                        Environment.SpecialFolder.ApplicationData);

                                    appDataFolder += "\\Sample Vendor\\";

                                    string tempUpdateDir = appDataFolder + "tempUpdateDir\\";

                                    string updateRef_Path = tempUpdateDir + "updateRef.xml";

                                    string[] updateRef_Lines = System.IO.File.ReadAllLines(updateRef_Path);

                                    string update_Ref = "";
                                    // The lines are joined with no separator between them before
                                    // the XML is parsed.
                                    for (int l = 0; l < updateRef_Lines.Length; l++)
                                    {
                                        update_Ref += updateRef_Lines[l];
                                    }

                                    System.Xml.XmlDocument updateReferenceDoc = new System.Xml.XmlDocument();
                                    // A null XmlResolver stops the document from resolving
                                    // external DTDs or entities.
                                    updateReferenceDoc.XmlResolver = null;
                                    updateReferenceDoc.LoadXml(update_Ref);

                                    // This matches a root element named UpdateInfo. If it matched
                                    // several, the last InstallTime would win. A missing
                                    // InstallTime throws and is caught below, so the folder is not
                                    // deleted.
                                    System.Xml.XmlNodeList updateReferenceDocNodes =
                                        updateReferenceDoc.SelectNodes("UpdateInfo");

                                    string latestUpdateTimeStamp = "";

                                    //traverse all folders with the same name
                                    foreach (System.Xml.XmlNode item in updateReferenceDocNodes)
                                    {
                                        //get the timestamp
                                        latestUpdateTimeStamp = item["InstallTime"].InnerText;
                                    }

                                    Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                                    // The setting key must already exist in the config file.
                                    // Otherwise the indexer yields null, the exception is caught,
                                    // and the temporary folder is kept.
                                    config.AppSettings.Settings["08xx2"].Value = latestUpdateTimeStamp;
                                    config.Save(ConfigurationSaveMode.Modified);

                                    // The refresh makes later ConfigurationManager reads see the
                                    // saved value instead of the cached section.
                                    ConfigurationManager.RefreshSection("appSettings");

                                    //Delete tempUpdateDir
                                    Directory.Delete(tempUpdateDir, true);
                                }
                                catch (Exception ex)
                                {
                                }
                            }
                        }

                        if (Statix.softwareType == Define.ProductInfo.SoftwareType.WORKBENCH)
                        {
                            try
                            {
                                // The handlers are attached before Run, so exceptions on any
                                // thread and on the UI thread both end up in FatalExceptionObject.
                                AppDomain.CurrentDomain.UnhandledException += (sender, e) => FatalExceptionObject(e.ExceptionObject);
                                Application.ThreadException += (sender, e) => FatalExceptionObject(e.Exception);
                                Application.Run(new MainForm(false));
                            }
                            catch (System.UnauthorizedAccessException)
                            {
                            }
                            catch (Exception ex)
                            {
                                // Other exceptions that escape Run are logged, while
                                // UnauthorizedAccessException is dropped without a log entry.
                                FatalExceptionObject(ex);
                            }
                        }
                        else if (Statix.softwareType == Define.ProductInfo.SoftwareType.ZENBENCH)
                        {
                            bool cl = false;

                            // An argument equal to "true" in any position turns the flag on.
                            for (int i = 0; i < args.Length; i++)
                            {
                                if (args[i] == "true")
                                {
                                    cl = true;
                                    break;
                                }
                            }
                            Application.Run(new MainForm(cl));
                        }
                    }
                }
                #endregion
            }
            catch (Exception er)
            {
            }
        }

        /// <summary>
        /// Objects that are not Exceptions are wrapped in a NotSupportedException so they can be
        /// logged in the same format.
        /// </summary>
        static void FatalExceptionObject(object exceptionObject)
        {
            Exception ex = exceptionObject as Exception;

            if (ex == null)
                ex = new NotSupportedException("Unhandled exception doesn't derive from System.Exception: " + exceptionObject.ToString());

            Logging.LogToFile(Logging.GetExceptionAsLogString(ex));
            Console.Error.WriteLine(ex.ToString());
        }

        /// <summary>
        /// Mutable holder that lets the culture-probe thread pass its result back to Main.
        /// </summary>
        class State
        {
            public State()
            { }

            private System.Globalization.CultureInfo result;

            public System.Globalization.CultureInfo Result
            {
                get { return result; }
                set { result = value; }
            }
        }
    }
}
