/*
 * Builds a configuration certificate for the device in Statix.device as HTML lines and matching
 * CSV rows, held in two instance lists. ComposeFiles resets the HTML, writes the document head,
 * calls the section builders in a fixed order chosen by the device flags, and closes the document.
 * Most builders append through small private helpers that add HTML and, when asked, a CSV row
 * together; others fill a CertificateSection of SectionTables and copy its HTML and CSV out at the
 * end. ExportCSV writes the rows to a file, while ViewPDF writes the HTML, runs an external
 * converter and opens the PDF.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using WorkBench.Helpers;
using WorkBench.DataClasses;
using WorkBench.HTML;
using Define.ProductInfo;

namespace WorkBench
{
    /// <summary>
    /// An instance owns the HTML and CSV lists, so it composes one certificate at a time. Both
    /// public entry points fill the lists through ComposeFiles before writing anything. The public
    /// static helpers touch neither list: they fill a SectionTable passed to them.
    /// </summary>
    public class ConfigCert
    {
        /// <summary>
        /// Set once when the instance is created, so a later change to Statix.appDataDir does not
        /// reach these image URLs. Backslashes become forward slashes so the path can go straight
        /// into the url('...') values of the HTML. Wiring images are named by file under this
        /// folder.
        /// </summary>
        string wiringDir = Statix.appDataDir.Replace('\\', '/') + "wiring/";

        /// <summary>
        /// One string per HTML source line. ViewPDF writes them in order with File.WriteAllLines,
        /// so builders must append in document order and close every tag they open.
        /// </summary>
        List<string> htmlLines = new List<string>();
        /// <summary>
        /// Each entry is one CSV row and each array element one field. ExportCSV quotes every field
        /// and joins them with commas, so a one-element array becomes a one-field row, such as a
        /// section title or a blank separator.
        /// </summary>
        List<string[]> csvLines = new List<string[]>();
        List<string[]> historyFile = new List<string[]>();

        /// <summary>
        /// File name only. ComposeFiles joins it to the config-cert/branding/ folder under
        /// Statix.appDataDir to form the logo's background image.
        /// </summary>
        const string logo = "logo_cc.jpg";



        /// <summary>
        /// Returns false on any failure, including a failed write of savePath; the CSV is built
        /// with blank certificate details and no wiring (WiringTypes.NULL for each input), and
        /// the wiring sections add to the HTML only.
        /// </summary>
        public bool ExportCSV(string savePath)
        {
            // Composition and the file write share one try. An exception from any section builder,
            // for example a counter mode string that does not parse, therefore ends as false
            // instead of reaching the caller.
            try
            {
                // The wiring array is sized to the input count so InputsSection can read
                // wiringTypes[n] for each input n. The CertificateDetails object is newly
                // constructed, so the sale-detail rows carry whatever defaults it holds.
                ComposeFiles(new CertificateDetails(), new WiringTypes[Statix.device.listIMdata.Count]);

                // This StreamWriter constructor creates the file or overwrites an existing one and
                // writes UTF-8.
                StreamWriter sw = new StreamWriter(savePath);

                foreach (string[] theLine in csvLines)
                {
                    // Each field is wrapped in double quotes, with a comma between fields but not
                    // after the last. Example: {"Phone", "123", "456"} is written as
                    // "Phone","123","456".
                    string lineString = "";

                    for (int n = 0; n < theLine.Length; n++)
                    {
                        lineString += "\"" + theLine[n] + "\"";

                        if (n < (theLine.Length - 1))
                        {
                            lineString += ",";
                        }
                    }

                    sw.WriteLine(lineString);
                }

                // Closing flushes the buffered text to disk. Until then the file may hold only
                // part of the rows.
                sw.Close();
            }
            catch
            {
                // Every failure, whether in composing or in opening or writing savePath, is
                // reported only through this false result. The exception itself is dropped.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes the HTML with a per-second name, runs the converter to make the PDF, and then
        /// opens the PDF with the shell's default viewer. False when no PDF was made.
        /// </summary>
        public bool ViewPDF(CertificateDetails certDets, WiringTypes[] wiringTypes)
        {
            // The outer try turns any failure into false, including one from composing the
            // sections or writing the HTML.
            try
            {
                ComposeFiles(certDets, wiringTypes);

                // Files are named by seconds since local midnight, so two certificates made in the
                // same second share a name and the later overwrites the earlier. Example: at
                // 13:05:30 the count is 47130, giving config-cert47130.html and
                // config-cert47130.pdf. Convert.ToInt32 rounds TotalSeconds to the nearest whole
                // number, so no fraction appears in the name.
                DateTime now = DateTime.Now;
                DateTime startOfDay = new DateTime(now.Year, now.Month, now.Day);
                TimeSpan secondsCount = now - startOfDay;
                int seconds = Convert.ToInt32(secondsCount.TotalSeconds);

                // Forward slashes serve Windows and the converter on Linux alike.
                string folder = Statix.appDataDir.Replace('\\', '/') + "config-cert/";
                string path = folder + "config-cert" + seconds;
                string htmlPath = path + ".html";
                string pdfPath = path + ".pdf";

                // CreateDirectory does nothing when the folder already exists, so the call is
                // needed only the first time.
                Directory.CreateDirectory(folder);
                // Written before the converter starts, because the converter takes this path as
                // its first argument and reads the file from disk. The stylesheet, logo and images
                // use paths built from Statix.appDataDir rather than paths relative to the HTML
                // file.
                File.WriteAllLines(htmlPath, htmlLines.ToArray());

                // The converter runs with no window. UseShellExecute must be false for standard
                // output to be redirected. Both paths are quoted so a space in the app data folder
                // still leaves each one a single argument.
                ProcessStartInfo info = new ProcessStartInfo();
                info.CreateNoWindow = true;
                info.UseShellExecute = false;
                info.FileName = Statix.appDir + "conv/conv.exe";
                info.WindowStyle = ProcessWindowStyle.Hidden;
                info.Arguments = "\"" + htmlPath + "\"" + " " + "\"" + pdfPath + "\"";
                info.RedirectStandardOutput = true;

                // Errors from starting or reading the converter are swallowed by the empty catch.
                // Whether a certificate was made is judged later, by whether the PDF exists.
                try
                {
                    using (Process process = Process.Start(info))
                    {
                        using (StreamReader reader = process.StandardOutput)
                        {
                            // ReadLine returns null only once the converter closes its output,
                            // which normally happens when it exits, so this loop waits for the PDF
                            // before the viewer opens. Draining the pipe also keeps the converter
                            // from blocking on a full output buffer. The lines read are discarded.
                            string result = reader.ReadLine();

                            while (result != null)
                            {
                                result = reader.ReadLine();
                            }

                            reader.Close();
                        }
                    }
                }
                catch { }

                ProcessStartInfo viewPDFinfo = new ProcessStartInfo(pdfPath);
                // Opening a .pdf path relies on UseShellExecute being true, which is the default
                // for this constructor in .NET Framework. Without a viewer the certificate is
                // still made when the converter wrote the PDF.
                try { Process.Start(viewPDFinfo); }
                catch (Exception) { if (!File.Exists(pdfPath)) throw; }
            }
            catch (Exception)
            {
                // False means composing or writing the HTML failed, or the viewer could not be
                // started and no PDF exists at pdfPath.
                return false;
            }

            return true;
        }

        /// <summary>
        /// The order of calls here is the order of sections in the document: head and logo,
        /// certificate details, sale details (not isZen), Zen register and port tables, inputs, Zen
        /// digital inputs and totalizers, retransmission, setpoints, logging, Merlin or Sentry
        /// wiring, then the closing tags. Each section builder must leave its own divs and tables
        /// closed, so that the final lines close only the container, the body and the html element.
        /// </summary>
        private void ComposeFiles(CertificateDetails certDets, WiringTypes[] wiringTypes)
        {
            htmlLines.Clear();
            // The head links the stylesheet. The body starts with the logo div and opens the
            // container div, which stays open until the closing block at the end of this method,
            // so every section is nested inside it.
            htmlLines.AddRange(new string[]
            {
                "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">",
                "<html xmlns=\"http://www.w3.org/1999/xhtml\">",
                    "<head>",
                        "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />",
                        "<link href=\"" + Statix.appDataDir.Replace('\\', '/') + "config-cert/scripts/config-cert.css\" rel=\"stylesheet\" type=\"text/css\" />",
                    "</head>",

                    "<body>",
                        "<div id=\"logo\" style=\"background-image:url('" + Statix.appDataDir.Replace('\\', '/') + "config-cert/branding/" + logo + "')\"></div>",
                        "<div id=\"container\">"
             });

            // Intro
            IntroAndCertDets();

            // Sales Details
            if (!Statix.device.isZen)
            {	// N/A for Zen
                SalesDetails(certDets);
            }

            // Zen devices of the RTU family get the register map tables first, and every Zen
            // device then gets the port table. Non-Zen devices skip this block entirely.
            if (Statix.device.isZen)
            {
                if (Statix.device.isZenFamilyRTU)
                {
                    InputRegisters_S32();
                    InputRegisters_Float();
                    DigitalInputRegisters();
                    TotalizerRegisters();
                    AuxRegistersSection();
                }
                PortsSection();
            }


            // Inputs
            InputsSection(wiringTypes);
            if (Statix.device.isZen)
            {
                DigitalInputsSection();
                TotalizersSection();
            }

            // Retransmission
            if (Statix.device.isZen)
            {
                // On Zen, only non-RTU devices reach ZenRetransmissionSection. Every non-Zen
                // device goes to RetransmissionSection, which returns early when there is no
                // output to list.
                if (!Statix.device.isZenFamilyRTU)
                {
                    ZenRetransmissionSection();
                }
            }
            else
            {	// Not zen
                RetransmissionSection();
            }

            // Setpoints
            if (!Statix.device.isZenFamilyRTU)
            {
                // Skipped only for the Zen RTU family. SetpointsSection itself returns early when
                // there are no setpoints, or when an isMerlinSentry unit has no relays.
                SetpointsSection();
            }

            // Logging
            if (Statix.device.isZen && !Statix.device.isZenFamilyRTU)
            {
                // N/A for Zen RTU
                LoggingSection();
            }

            // Wiring
            if (Statix.device.deviceType == Define.ProductInfo.DeviceType.MERLIN)
            {
                // Both wiring diagrams use only the first input and its wiring type, so for these
                // device types listIMdata and wiringTypes must each hold at least one element.
                Wiring_Merlin(Statix.device.listIMdata[0], wiringTypes[0], Statix.device.merlinSentryHardware);
            }
            if (Statix.device.deviceType == Define.ProductInfo.DeviceType.SENTRY)
            {
                Wiring_Sentry(Statix.device.listIMdata[0], wiringTypes[0]);
            }

            // Closes the container div opened in the head block, then the body and the html
            // element.
            htmlLines.AddRange(new string[]
             {
						"</div>",
					"</body>",
				"</html>"
             });
        }

        // INTRO
        private void IntroAndCertDets()
        {
            // The main title goes to the HTML only, and the section title and rows go to both
            // outputs. The date is the exception: its HTML row skips the CSV, and the CSV gets its
            // own row keyed Date rather than Certificate Date.
            OpenDiv(true);

            MainTitle("Configuration Certificate", false);

            SectionTitle("Certificate Details", true);
            OpenTable(false);
            {
                // DateTime.Now.ToString() uses the current culture, so the date format differs
                // between machines. The HTML row and the CSV row use the same string.
                string theDate = DateTime.Now.ToString();
                TableRow("Certificate Date", theDate, false);
                csvLines.Add(new string[] { "Date", theDate });

                if (Statix.device.isZen)
                {
                    TableRow("Name", Statix.device.devName, true);
                }
                TableRow("Product Code", GetDeviceModel(), true);

                // For isMerlinSentry, two hardware lines follow the product code under a blank
                // key: the power supply range, left out for one OEM_Comp value, and the relay and
                // analogue output summary.
                if (Statix.device.isMerlinSentry)
                {
                    if (Statix.oemComp != OEM_Comp.JALNENIA)
                    {
                        TableRow("&nbsp;", GetPowerSupp_MerlinSentry(), true);
                    }
                    TableRow("&nbsp;", GetRelayAndAOInfo_MerlinSentry(), true);
                }

                // The serial number is shown only for these three device families. The Mesh ID row
                // appears only for isZigbeeInput.
                if (Statix.device.isZen || Statix.device.isMerlinSentry || Statix.device.isTransmitter)
                {
                    TableRow("Serial Number", Statix.device.serial, true);
                }

                if (Statix.device.isZigbeeInput)
                {
                    TableRow("Mesh ID", Statix.device.meshIDString, true);
                }

                TableRow("Firmware", GetFirmware(), true);
            }
            CloseTable();

            CloseDiv();

            // Adds a one-field empty row, so the CSV has a blank line between sections.
            AddBlankLine_CSV();
        }

        private void SalesDetails(CertificateDetails certDets)
        {
            OpenDiv(true);


            // Each row puts the distributor value in the first column and the customer value in
            // the second. In the CSV the header row starts with an empty field, so the two
            // headings line up over the value columns.
            OpenTableFullWidth();
            {
                SectionTitle("Sale Details", true);
                TableRow_2Vals_Header("Distributor", "Customer", true);
                TableRow_2Vals("Company Name", certDets.distName, certDets.custName, true);
                TableRow_2Vals("Phone", certDets.distPh, certDets.custPh, true);
                TableRow_2Vals("Contact Person", certDets.distContact, certDets.custContact, true);
                TableRow_2Vals("Purchase Ref", certDets.distInv, certDets.custPO, true);
            }
            CloseTable();

            CloseDiv();

            AddBlankLine_CSV();
        }

        // INPUTS
        private void InputsSection(WiringTypes[] wiringTypes)
        {
            // Returns with no output when the device has no inputs. Otherwise the title takes a
            // plural when there is more than one input: 1 input gives Input, 3 give Inputs.
            int inputCount = Statix.device.listIMdata.Count;

            if (inputCount < 1)
            {
                return;
            }

            string secTitle = "Input";
            if (inputCount > 1)
            {
                secTitle += "s";
            }

            CertificateSection sec = new CertificateSection(secTitle);
            for (int n = 0; n < inputCount; n++)
            {
                IMDataClass imData = Statix.device.listIMdata[n];

                // Each table is titled with the input's channel property, not its position in the
                // list.
                SectionTable table = new SectionTable("Input " + imData.channel);
                sec.AddTable(table);

                AddInputToTable(imData, true, ref table);

                // Wiring diagrams are attached only for transmitters and isZigbeeInput devices,
                // and the transmitter form wins when both flags are set. wiringTypes is read at
                // the same index n as the input, so it must be at least as long as listIMdata.
                if (Statix.device.isTransmitter || Statix.device.isZigbeeInput)
                {
                    WiringTypes thisWiringType = wiringTypes[n];
                    if (Statix.device.isTransmitter)
                    {
                        table.AddAdditionalHtml(Wiring_Transmitters(imData, thisWiringType), false);
                    }
                    else
                    {	// P2P Input
                        table.AddAdditionalHtml(Wiring_P2P(imData, thisWiringType), false);
                    }
                }
            }
            // The HTML and CSV of the whole section are appended in one step, after every input
            // has been added to its table.
            htmlLines.AddRange(sec.GetHTML());
            csvLines.AddRange(sec.GetCSV());
        }

        public static void AddInputToTable(IMDataClass imData, bool htmlDegreeSymbol, ref SectionTable table)
        {
            // Divisor for values stored as scaled integers. With decimalPlaces 2 it is 100, so an
            // offsetTrim of 150 is shown as 1.5.
            decimal theDivider = (decimal)Math.Pow(10, imData.decimalPlaces);

            table.AddRow("Input Mode", GetInputTypeString(imData));

            if (imData.sensorType == SensorType.TC ||
                imData.sensorType == SensorType.RTD ||
                imData.sensorType == SensorType.NTC)
            {
                // Only TC, RTD and NTC inputs get a temperature scale row. htmlDegreeSymbol
                // chooses between the HTML entity &deg; and the plain text Deg, giving for example
                // &deg;C or Deg F.
                string scaleSym = htmlDegreeSymbol == true ? "&deg;" : "Deg ";

                if (imData.tempScaleIsCelcius)
                {
                    scaleSym += "C";
                }
                else
                {
                    scaleSym += "F";
                }

                table.AddRow("Temperature Scale", scaleSym);
            }

            // Offset trim applies to the sensor types listed here; filter time applies to the same
            // list plus PULSE. Current and Atten inputs get neither row.
            if (imData.sensorType == SensorType.TC ||
                 imData.sensorType == SensorType.RTD ||
                 imData.sensorType == SensorType.NTC ||
                 imData.sensorType == SensorType.mA ||
                 imData.sensorType == SensorType.V ||
                 imData.sensorType == SensorType.POT)
            {
                decimal offset = (decimal)imData.offsetTrim / theDivider;
                table.AddRow("Offset Trim", offset.ToString());
            }

            if (imData.sensorType == SensorType.TC ||
                imData.sensorType == SensorType.RTD ||
                imData.sensorType == SensorType.NTC ||
                imData.sensorType == SensorType.mA ||
                imData.sensorType == SensorType.V ||
                imData.sensorType == SensorType.PULSE ||
                imData.sensorType == SensorType.POT)
            {
                // Filter time is shown as stored, with the singular only for exactly 1: 0 seconds,
                // 1 second, 5 seconds.
                string secString = imData.filterTime == 1 ? "second" : "seconds";
                table.AddRow("Filter Time", imData.filterTime + " " + secString);
            }

            // Linearization is reported for mA and V inputs, except on the mV_0to200 range.
            if ((imData.sensorType == SensorType.mA ||
                imData.sensorType == SensorType.V) &&
                imData.sensorRange != SensorRange.mV_0to200)
            {
                string linTableString = imData.linTableActive ? "Enabled" : "Disabled";
                table.AddRow("Linearization", linTableString);
            }

            // The jump range follows the Current sensor range: the 100, 150 and 200 variants map
            // to None, Mid and High, whether the output is 0-10 V or 4-20 mA. An unlisted range
            // gives an empty value.
            if (imData.sensorType == SensorType.Current)
            {
                string jumpResult = "";
                if (imData.sensorRange == SensorRange.Current_010_100 ||
                    imData.sensorRange == SensorRange.Current_420_100)
                {
                    jumpResult = "None (0-100A)";
                }
                else if (imData.sensorRange == SensorRange.Current_010_150 ||
                    imData.sensorRange == SensorRange.Current_420_150)
                {
                    jumpResult = "Mid (0-150A)";
                }
                else if (imData.sensorRange == SensorRange.Current_010_200 ||
                    imData.sensorRange == SensorRange.Current_420_200)
                {
                    jumpResult = "High (0-200A)";
                }

                table.AddRow("Jump Range", jumpResult);
            }

            // Scaling rows come last, for every sensor type.
            AddDisplayScalingToTable(imData, ref table);
        }

        public static void AddDisplayScalingToTable(IMDataClass imData, ref SectionTable table)
        {
            WorkBench.DataClasses.ScaleOffsetType scaleOffType = imData.scaleOffsetType;

            // DEFAULT and CUSTOM_INIT both count as unscaled and give the fixed 1:1 text. Only
            // other scale types show stored values.
            if (scaleOffType == WorkBench.DataClasses.ScaleOffsetType.DEFAULT || scaleOffType == WorkBench.DataClasses.ScaleOffsetType.CUSTOM_INIT)
            {
                // Default
                table.AddRow("Input Scaling", "Default (1:1)");
            }
            else
            {	// We have custom values
                // Counter, flow and RPM ranges store one factor (or a scalar and offset) instead
                // of two points, so each gets a single descriptive row. All other ranges fall
                // through to the two-point form below.
                if (imData.sensorRange == SensorRange.CountFast || imData.sensorRange == SensorRange.CountDebounced)
                {
                    table.AddRow("Input Scaling", "Scalar: " + imData.scalar + ", Offset: " + imData.offset);
                }
                else if (imData.sensorRange == SensorRange.FlowCount)
                {
                    table.AddRow("Input Scaling", "K-Factor: " + imData.flowCountRate_Kfactor_RPM);
                }
                else if (imData.sensorRange == SensorRange.FlowRate)
                {
                    string engUnits = imData.GetFlowRate_outputUnitsString();
                    table.AddRow("Input Scaling", "K-Factor: " + imData.flowCountRate_Kfactor_RPM + ", Output Units: " + engUnits);
                }
                else if (imData.sensorRange == SensorRange.RPM)
                {
                    table.AddRow("Input Scaling", "Pulses Per Revolution: " + imData.flowCountRate_Kfactor_RPM);
                }
                else
                {	// Normal 2 point input
                    // Two-point scaling. Input points use the decimal places implied by the sensor
                    // configuration, and output points use the display decimal places. Example:
                    // with scalingDP 2, a zeroPt1_In of 400 becomes 4; with decimalPlaces 1, a
                    // spanPt2_Out of 1000 becomes 100.
                    int scalingDP		= imData.GetScalingDPinputFromSensorConfig();
                    decimal inputDP		= (decimal)Math.Pow(10, scalingDP);
                    decimal outputDP	= (decimal)Math.Pow(10, imData.decimalPlaces);

                    decimal inLow	= imData.zeroPt1_In / inputDP;
                    decimal inHigh	= imData.spanPt2_In / inputDP;
                    decimal outLow	= imData.zeroPt1_Out / outputDP;
                    decimal outHigh	= imData.spanPt2_Out / outputDP;

                    table.AddRow("Input Scaling Low", "Input value of " + inLow + " = display value of " + outLow);

                    table.AddRow("Input Scaling High", "Input value of " + inHigh + " = display value of " + outHigh);
                }
            }
        }

        // RETRANSMISSION
        public static List<KeyValue> GetRetransmission_KeyValues(Device device, IMDataClass imData)
        {
            // Returns rows as key-value pairs, and the caller decides where they go. The
            // device-type checks read Statix.device, while the fail state and the isMerlinSentry
            // scaling values come from the device argument; Retransmission passes Statix.device
            // for it.
            List<KeyValue> KVs = new List<KeyValue>();

            // These defaults cover devices outside the isMerlinSentry and XU4 cases, and any
            // output mode the switch does not list, such as mA_4to20_and_V_0to10.
            string mode = "4-20mA";
            string theUnits = "mA";
            if (Statix.device.isMerlinSentry ||
                Statix.device.deviceType == DeviceType.XU4)
            {
                switch (imData.outputMode)
                {
                    case AOMode.mA_0to20:
                        mode = "0-20mA";
                        theUnits = "mA";
                        break;

                    case AOMode.mA_4to20:
                        mode = "4-20mA";
                        theUnits = "mA";
                        break;

                    case AOMode.V_0to10:
                        mode = "0-10V";
                        theUnits = "V";
                        break;

                    case AOMode.V_neg10to10:
                        mode = "-10 to 10V";
                        theUnits = "V";
                        break;
                }
            }

            KVs.Add(new KeyValue("Output Mode", mode));

            // The fail state row appears only for isSentryOrMerlinV2Plus. Its text comes from the
            // device, using the current output mode and the aoFailHigh flag.
            if (Statix.device.isSentryOrMerlinV2Plus)
            {
                string failStateText = device.GetFailStateDisplayString(imData.outputMode, device.aoFailHigh);
                KVs.Add(new KeyValue("Fail State", failStateText));
            }

            // Builds a format string with one zero per decimal place after the point:
            // decimalPlaces 0 gives "0", 3 gives "0.000".
            string dpFormatter = "0";
            if (imData.decimalPlaces > 0)
            {
                dpFormatter += ".";
            }

            for (int n = 0; n < imData.decimalPlaces; n++)
            {
                dpFormatter += "0";
            }

            // The output defaults 4.000 and 20.000 are overwritten on every path below, so they
            // never reach the text.
            string lowInString = "";
            string lowOutString = "4.000";
            string highInString = "";
            string highOutString = "20.000";

            decimal theDivider = (decimal)Math.Pow(10, imData.decimalPlaces);

            // isMerlinSentry units keep scaling on the device in separate mA and mV sets. The mA
            // set is used for the two mA modes and the mV set for every other mode. Input values
            // are divided by 10^decimalPlaces and output values by 1000, so an outputZeroAO_mA of
            // 4000 prints as 4.000.
            if (Statix.device.isMerlinSentry)
            {
                if (imData.outputMode == AOMode.mA_4to20 ||
                imData.outputMode == AOMode.mA_0to20)
                {
                    lowInString = ((decimal)device.inputZeroAO_mA / theDivider).ToString(dpFormatter);
                    lowOutString = ((decimal)device.outputZeroAO_mA / 1000).ToString("0.000");

                    highInString = ((decimal)device.inputFullAO_mA / theDivider).ToString(dpFormatter);
                    highOutString = ((decimal)device.outputFullAO_mA / 1000).ToString("0.000");
                }
                else
                {
                    lowInString = ((decimal)device.inputZeroAO_mV / theDivider).ToString(dpFormatter);
                    lowOutString = ((decimal)device.outputZeroAO_mV / 1000).ToString("0.000");

                    highInString = ((decimal)device.inputFullAO_mV / theDivider).ToString(dpFormatter);
                    highOutString = ((decimal)device.outputFullAO_mV / 1000).ToString("0.000");
                }
            }
            else
            {
                // Other devices keep scaling on the input as floats, formatted with the same
                // decimal-place pattern; 12.5 with two places prints as 12.50.
                float lowIn = imData.output_zeroIn;
                float highIn = imData.output_fullIn;

                lowInString = lowIn.ToString(dpFormatter);
                highInString = highIn.ToString(dpFormatter);

                lowOutString = imData.output_zeroOut.ToString("0.000");
                highOutString = imData.output_fullOut.ToString("0.000");
            }

            // Example: Display value of 0.00 = 4.000 mA output.
            string lowStr = "Display value of " + lowInString + " = " + lowOutString +  " " + theUnits + " output";
            KVs.Add(new KeyValue("Output Scaling Low", lowStr));

            string highStr = "Display value of " + highInString + " = " + highOutString + " " + theUnits + " output";
            KVs.Add(new KeyValue("Output Scaling High", highStr));

            return KVs;
        }

        private void Retransmission(Device device, IMDataClass imData)
        {

            // Writes each pair as an HTML row plus a CSV row, in the order they were returned. The
            // caller opens and closes the table around these rows.
            List<KeyValue> KVs = GetRetransmission_KeyValues(device, imData);

            foreach (KeyValue KV in KVs)
            {
                TableRow(KV.key, KV.value, true);
            }
        }

        private string[] Wiring_P2P(IMDataClass imData, WiringTypes wiringType)
        {
            // The helper returns an image name without an extension, so .png is added here. The
            // image becomes the background of a div whose id carries the channel, e.g. input2 for
            // channel 2.
            string str_wiring_img = HTMLHelper.GetHTML_Wiring_Img_P2P(imData, wiringType) + ".png";
            return new string[]
                {
                    "<tr>",
                        "<td colspan=\"2\">",
                            "<div id=\"p2p-input" + imData.channel + "\" class=\"\">",
                        "<div id=\"input" + imData.channel + "\" style=\"background-image:url('" + wiringDir + str_wiring_img + "')\"></div>",
                        "</div>",
                        "</td>",
                    "</tr>"
                };

        }

        private string[] Wiring_Transmitters(IMDataClass imData, WiringTypes wiringType)
        {
            // Builds the rows returned to the caller, wrapping the input diagram in a background
            // div. The div's id depends on the device type and, for the head-mount types, on
            // isHeadMountNewCase. A device type matching no branch gets an empty cell.
            string str_wiring_img = HTMLHelper.GetHTML_Wiring_Img_Transmitters(imData, wiringType) + ".png";

            List<string> lines = new List<string>();
            {
                TableTitle("Wiring", false);
                lines.AddRange(new string[]
                {
                    "<tr>",
                        "<td colspan=\"2\" class=\"nopadding\">"
                });

                if (Statix.device.deviceType == DeviceType.JAVELIN)
                {
                    lines.AddRange(new string[] {
                    "<div id=\"bg-jav\" class=\"\">",
                        "<div id=\"input-jav\" style=\"background-image:url('" + wiringDir + str_wiring_img + "');\"></div>",
                    "</div>"});
                }
                else if (Statix.device.deviceType == DeviceType.XU2)
                {
                    lines.AddRange(new string[] {
                    "<div id=\"bg-2wire\" class=\"\">",
                        "<div id=\"input-2wire\" style=\"background-image:url('" + wiringDir + str_wiring_img + "');\"></div>",
                    "</div>"});
                }
                else if (Statix.device.deviceType == DeviceType.XU4)
                {
                    // XU4 adds a second image for the output, chosen from the output mode.
                    string outputWiring = "";
                    if (imData.outputMode == AOMode.mA_4to20)
                    {
                        outputWiring = "tm-4wire-output_mA_4to20.png";
                    }
                    else if (imData.outputMode == AOMode.V_0to10)
                    {
                        outputWiring = "tm-4wire-output_V_0to10_DC.png";
                    }
                    else if (imData.outputMode == AOMode.V_neg10to10)
                    {
                        outputWiring = "tm-4wire-output_V_neg10to10_DC.png";
                    }

                    lines.AddRange(new string[] {
                    "<div id=\"bg-4wire\" class=\"\">",
                        "<div id=\"input-4wire\" style=\"background-image:url('" + wiringDir + str_wiring_img + "');\"></div>",
                        "<div id=\"output-4wire\" style=\"background-image:url('" + wiringDir + outputWiring + "');\"></div>",
                    "</div>"});
                }
                else if (Statix.device.deviceType == DeviceType.HEADMOUNT && !Statix.device.isHeadMountNewCase)
                {
                    lines.AddRange(new string[] {
                    "<div id=\"bg-hm-non\" class=\"\">",
                        "<div id=\"input-hm-non\" style=\"background-image:url('" + wiringDir + str_wiring_img + "');\"></div>",
                    "</div>"});
                }
                else if (Statix.device.deviceType == DeviceType.HEADMOUNT_ISO && !Statix.device.isHeadMountNewCase)
                {
                    lines.AddRange(new string[] {
                    "<div id=\"bg-hm-iso\" class=\"\">",
                        "<div id=\"input-hm-iso\" style=\"background-image:url('" + wiringDir + str_wiring_img + "');\"></div>",
                    "</div>"});
                }
                else if (Statix.device.deviceType == DeviceType.HEADMOUNT && Statix.device.isHeadMountNewCase)
                {
                    lines.AddRange(new string[] {
                    "<div id=\"bg-hm-non-new\" class=\"\">",
                        "<div id=\"input-hm-non-new\" style=\"background-image:url('" + wiringDir + str_wiring_img + "');\"></div>",
                    "</div>"});
                }
                else if (Statix.device.deviceType == DeviceType.HEADMOUNT_ISO && Statix.device.isHeadMountNewCase)
                {
                    lines.AddRange(new string[] {
                    "<div id=\"bg-hm-iso-new\" class=\"\">",
                        "<div id=\"input-hm-iso-new\" style=\"background-image:url('" + wiringDir + str_wiring_img + "');\"></div>",
                    "</div>"});
                }

                // The closing cell and row are added for every device type, matching the opening
                // added above.
                lines.AddRange(new string[] {
                        "</td>",
                    "</tr>"});
            }

            return lines.ToArray();
        }

        /// <summary>
        /// Adds the rows for one setpoint. The on and off values are formatted by the setpoint
        /// using the input's decimal places, then labeled by mode and alarm function. OFF mode, and
        /// any mode other than CONTROL or ALARM, gets only the Mode row.
        /// </summary>
        public static void AddSetpointToTable(SPDataClass spData, int inputDP, ref SectionTable table)
        {
                string onVal = spData.OnValueString(inputDP);
                string offVal = spData.OffValueString(inputDP);

            // Delays are stored in tenths, so a makeDelay of 25 is shown as 2.5. They are listed
            // only for alarm setpoints.
            decimal makeDelay = (decimal)spData.makeDelay/10;
            decimal breakDelay = (decimal)spData.breakDelay/10;

            table.AddRow("Mode", GetModeString(spData));

                if (spData.spMode == SPmode.CONTROL)
                {   // Control
                    table.AddRow("On", onVal);
                    table.AddRow("Off", offVal);
                }
                else if (spData.spMode == SPmode.ALARM)
                {   // Alarm
                    // The two stored values change meaning with the function: a trip value alone,
                    // a trip value with hysteresis, or the two points of a band for BETWEEN,
                    // OUTSIDE and any other function.
                    if (spData.spAlarmFunc == SPalarmFunction.ABOVE ||
                        spData.spAlarmFunc == SPalarmFunction.BELOW)
                    {   // Above / Below
                        table.AddRow("Trip Value", onVal);
                    }
                    else if (spData.spAlarmFunc == SPalarmFunction.ABOVE_HYST ||
                             spData.spAlarmFunc == SPalarmFunction.BELOW_HYST)
                    {   // Above / Below + Hysteresis
                        table.AddRow("Trip Value", onVal);
                        table.AddRow("Hysteresis", offVal);
                    }
                    else
                    {   // Outside / Between
                        table.AddRow("Point 1", onVal);
                        table.AddRow("Point 2", offVal);
                    }

                    string enabled = spData.startupInhibit == true ? "Enabled" : "Disabled";
                    table.AddRow("Make Delay", makeDelay.ToString());
                    table.AddRow("Break Delay", breakDelay.ToString());
                    table.AddRow("Startup Inhibit", enabled);

                    string enabled2 = spData.manualReset == true ? "Enabled" : "Disabled";
                    table.AddRow("Manual Reset", enabled2);
                    // Latching is listed only for plain ABOVE and BELOW alarms, after the delay,
                    // inhibit and reset rows that every alarm gets.
                    if (spData.spAlarmFunc == SPalarmFunction.ABOVE ||
                        spData.spAlarmFunc == SPalarmFunction.BELOW)
                    {   // Only for standard above/below alarms
                        string enabled3 = spData.latching == true ? "Enabled" : "Disabled";
                        table.AddRow("Latching", enabled3);
                    }
                }
        }

        /// <summary>
        /// Shows two paired setpoints in one table. The mode comes from the first. Labels read
        /// Heat/Cool for HEAT_COOL and Main/Backup otherwise, with the first setpoint's values on
        /// the Heat or Main rows and the second's on the Cool or Backup rows. No delay or alarm
        /// rows are added.
        /// </summary>
        public static void AddSetpointToTable_DualModes(SPDataClass spDataFirst, SPDataClass spDataSecond, int inputDP, ref SectionTable table)
        {
            string modeString = GetModeString(spDataFirst);
            table.AddRow("Mode", modeString);

            string onString = "";
            string offString = "";
            string altOnString = "";
            string altOffString = "";
            if (spDataFirst.spControlFunc == SPcontrolFunction.HEAT_COOL)
            {
                onString = "Heat On";
                offString = "Heat Off";
                altOnString = "Cool On";
                altOffString = "Cool Off";
            }
            else
            {
                onString = "Main On Value";
                offString = "Main Off Value";
                altOnString = "Backup On Value";
                altOffString = "Backup Off Value";
            }

            table.AddRow(onString, spDataFirst.OnValueString(inputDP));
            table.AddRow(offString, spDataFirst.OffValueString(inputDP));
            table.AddRow(altOnString, spDataSecond.OnValueString(inputDP));
            table.AddRow(altOffString, spDataSecond.OffValueString(inputDP));
        }

        public static string GetInputTypeString(IMDataClass imData)
        {
            string ret = "";

            // A known type with an unlisted range leaves the inner switch and returns ret. That is
            // the prefix for RTD, NTC and POT (e.g. "RTD, ") and empty for the other types. TC
            // uses the range enum's own name, so its text follows that enum.
            switch (imData.sensorType)
	        {
                case SensorType.TC:
                    return "Thermocouple, " + imData.sensorRange.ToString() + " type";

                case SensorType.RTD:
                    ret = "RTD, ";
                    switch (imData.sensorRange)
                    {
                        case SensorRange.PT100_1dp:
                            return ret + "PT100 (0.1 resolution)";

                        case SensorRange.PT100_1dp_DIN:
                            return ret + "PT100 DIN (0.1 resolution)";

                        case SensorRange.PT100_1dp_JIS:
                            return ret + "PT100 JIS (0.1 resolution)";

                        case SensorRange.PT100_1dp_CN10:
                            return ret + "CU10 (0.1 resolution)";

                        case SensorRange.PT1000_1dp:
                            return ret + "PT1000 (0.1 resolution)";

                        case SensorRange.PT1000_1dp_DIN:
                            return ret + "PT1000 DIN (0.1 resolution)";

                        case SensorRange.PT1000_1dp_JIS:
                            return ret + "PT1000 JIS (0.1 resolution)";

                        case SensorRange.PT100_2dp:
                            return ret + "PT100 (0.01 resolution)";

                        case SensorRange.PT1000_2dp:
                            return ret + "PT1000 (0.01 resolution)";
                    }
                    break;

                case SensorType.NTC:
                    ret = "NTC, ";
                    switch (imData.sensorRange)
                    {
                        case SensorRange.NTC_1:
                            return ret + "10K (Beta 3984)";

                        case SensorRange.NTC_2:
                            return ret + "10K (Beta 3435)";

                        case SensorRange.NTC_SHS_A5:
                            return ret + "SHS-A5";
                    }
                    break;

                case SensorType.mA:
                    switch (imData.sensorRange)
                    {
                        case SensorRange.mA_0to20:
                            return "0-20 mA";

                        case SensorRange.mA_4to20:
                            return "4-20 mA";

                        case SensorRange.mA_0to20_flowRate:
                            return "0-20 mA (Flow Rate)";

                        case SensorRange.mA_4to20_flowRate:
                            return "4-20 mA (Flow Rate)";
                    }
                    break;

                case SensorType.V:
                    switch (imData.sensorRange)
                    {
                        case SensorRange.V_0to100mV:
                            return "0-100mV";

                        case SensorRange.mV_0to200:
                            return "+/- 200mV DC";

                        case SensorRange.V_0to1:
                            return "-200mV DC to 1V DC";

                        case SensorRange.V_0to10:
                            return "0-10V DC";

                        case SensorRange.V_0to10_flowRate:
                            return "0-10V DC (Flow Rate)";

                        case SensorRange.V_0to18:
                            return "0-18V DC";

                        case SensorRange.V_300_AC:
                            return "0-300V AC";

                        case SensorRange.V_300_DC:
                            return "0-300V DC";

                        case SensorRange.V_neg10to10_DC:
                            return "+/- 10V DC";

                        case SensorRange.V_neg10to30_DC:
                            return "-10 to 30V DC";
                    }
                    break;

                case SensorType.PULSE:
                    switch (imData.sensorRange)
                    {
                        case SensorRange.CountDebounced:
                            return "Debounced Counter";

                        case SensorRange.CountFast:
                            return "Fast Counter";

                        case SensorRange.FreqGen:
                            return "General Frequency";

                        case SensorRange.FlowCount:
                            return "Flow Count";

                        case SensorRange.FlowRate:
                            return "Flow Rate";

                        case SensorRange.RPM:
                            return "RPM";
                    }
                    break;

                case SensorType.Current:

                    switch (imData.sensorRange)
                        {
                            case SensorRange.Current_010_100:
                            case SensorRange.Current_010_150:
                            case SensorRange.Current_010_200:
                                return "Current Sensor, 0-10 V Output";

                            case SensorRange.Current_420_100:
                            case SensorRange.Current_420_150:
                            case SensorRange.Current_420_200:
                                return "Current Sensor, 4-20 mA Output";

                        }

                    break;

                case SensorType.Atten:
                    return "Attenuator";

                case SensorType.POT:
                    ret = "Potentiometer, ";
                    switch (imData.sensorRange)
                    {
                        case SensorRange.POT_0to1:
                            return ret + "<2kOhm";

                        // The same POT_0to18 range reads <1MOhm on transmitters and >2kOhm on
                        // other devices.
                        case SensorRange.POT_0to18:
                            if (Statix.device.isTransmitter)
                            {
                                return ret + "<1MOhm";
                            }
                            else
                            {
                                return ret + ">2kOhm";
                            }

                        case SensorRange.POT_MODE_1:
                            return ret + "4-20kOhms";

                        case SensorRange.POT_MODE_2:
                            return ret + "1-4kOhm";

                        case SensorRange.POT_MODE_3:
                            return ret + "<1kOhm";
                    }
                    break;

                default:
                    {
                        return ret;
                    }
	        }

            return ret;
        }

        // WIRING
        private string WiringString_MerlinSentry(IMDataClass imData, WiringTypes wiringType)
        {
            // The helper picks the image name from sensor type, range and wiring type. An empty
            // name is returned as it is, without the .png extension.
            string wiring = HTMLHelper.GetWiringImageFromSensorInfo(imData.sensorType, imData.sensorRange, wiringType);
            if (wiring == "")
            {
                return "";
            }

            // For the frequency, flow-rate and RPM pulse ranges, the helper's name is discarded
            // and rebuilt from the range and wiring type. Example: FlowRate with PNP gives
            // input_FlowRate_PNP.png. Any wiring type other than the three listed falls back to
            // _NPN.
            if (imData.sensorType == SensorType.PULSE &&
                (imData.sensorRange == SensorRange.FreqGen || imData.sensorRange == SensorRange.FlowRate || imData.sensorRange == SensorRange.RPM))
            {   // Freq, Flow, RPM
                wiring = "input_";
                if (imData.sensorRange == SensorRange.FreqGen)
                {
                    wiring += "FreqGen";
                }
                else if (imData.sensorRange == SensorRange.FlowRate)
                {
                    wiring += "FlowRate";
                }
                else if (imData.sensorRange == SensorRange.RPM)
                {
                    wiring += "RPM";
                }

                switch (wiringType)
                {
                    case WiringTypes.NPN:
                        wiring += "_NPN";
                        break;

                    case WiringTypes.PNP:
                        wiring += "_PNP";
                        break;

                    case WiringTypes.NPN_EXC:
                        wiring += "_NPNwithEXC";
                        break;

                    default:
                        wiring += "_NPN";
                        break;
                }

            }

            // Callers put mer- in front, so the file looked up under wiringDir is, for example,
            // mer-input_RPM_NPN.png.
            return wiring += ".png";
        }

        #region Html
        /// <summary>
        /// Each helper in this region appends the fragment from HTMLComponents to htmlLines and,
        /// when addToCSV is true, adds the matching CSV row, keeping the two outputs in step.
        /// Titles and notes become one-field rows.
        /// </summary>
        private void MainTitle(string title, bool addToCSV)
        {
            htmlLines.AddRange(HTMLComponents.MainTitle(title));
            if (addToCSV == true)
            {
                csvLines.Add(new string[] { title });
            }

        }

        private void SectionTitle(string title, bool addToCSV)
        {
            htmlLines.AddRange(HTMLComponents.SectionTitle(title));
            if (addToCSV == true)
            {
                csvLines.Add(new string[] { title });
            }
        }

        private void TableTitle(string title, bool addToCSV)
        {
            htmlLines.AddRange(HTMLComponents.TableTitle(title));
            if (addToCSV == true)
            {
                csvLines.Add(new string[] { title });
            }
        }

        private void Note(string text, bool addToCSV)
        {
            htmlLines.AddRange(HTMLComponents.Note(text));
            if (addToCSV == true)
            {
                csvLines.Add(new string[] { text });
            }
        }

        /// <summary>
        /// Key and value become a two-field CSV row.
        /// </summary>
        private void TableRow(string key, string value, bool addToCSV)
        {
            htmlLines.AddRange(HTMLComponents.TableRow(key, value));
            if (addToCSV == true)
            {
                csvLines.Add(new string[] { key, value });
            }
        }

        /// <summary>
        /// The CSV form of the header starts with an empty field, so the two headings sit above the
        /// value columns of the TableRow_2Vals rows.
        /// </summary>
        private void TableRow_2Vals_Header(string value1, string value2, bool addToCSV)
        {
            htmlLines.AddRange(HTMLComponents.TableRow_2Vals_Header(value1, value2));
            if (addToCSV == true)
            {
                csvLines.Add(new string[] { "", value1, value2 });
            }
        }

        /// <summary>
        /// Even without a key, the CSV row starts with an empty field, so the value columns stay
        /// aligned.
        /// </summary>
        private void TableRow_2Vals(string value1, string value2, bool addToCSV)
        {
            htmlLines.AddRange(HTMLComponents.TableRow_2Vals(value1, value2));
            if (addToCSV == true)
            {
                csvLines.Add(new string[] { "", value1, value2 });
            }
        }

        private void TableRow_2Vals(string key, string value1, string value2, bool addToCSV)
        {
            htmlLines.AddRange(HTMLComponents.TableRow_2Vals(key, value1, value2));
            if (addToCSV == true)
            {
                csvLines.Add(new string[] { key, value1, value2 });
            }
        }

        /// <summary>
        /// The structural helpers below affect only the HTML. The CSV has no tables or divs and
        /// separates its sections with blank rows instead.
        /// </summary>
        private void OpenTableFullWidth()
        {
            htmlLines.AddRange(HTMLComponents.OpenTableFullWidth());
        }

        private void OpenTable(bool noBreak)
        {
            htmlLines.AddRange(HTMLComponents.OpenTable(noBreak));
        }

        private void CloseTable()
        {
            htmlLines.AddRange(HTMLComponents.CloseTable());
        }

        private void OpenDiv(bool noBreak)
        {
            htmlLines.AddRange(HTMLComponents.OpenDiv(noBreak));
        }

        private void CloseDiv()
        {
            htmlLines.AddRange(HTMLComponents.CloseDiv());
        }
        #endregion

        private void AddBlankLine_CSV()
        {
            // ExportCSV writes this row as a pair of quotes on a line of its own.
            csvLines.Add(new string[] { "" });
        }

        // SETPOINTS
        private void SetpointsSection()
        {
            // Returns with no output when there are no setpoints, or when an isMerlinSentry unit
            // has no relays even though setpoint data exists.
            int spCount = Statix.device.listSPdata.Count;
            if (spCount < 1 ||
                (Statix.device.isMerlinSentry && Statix.device.merlinSentryHardware.relays < 1))
            {
                return;
            }

            // isZigbeeInput devices get no single section title; groups are opened further down at
            // channels 1 and 3. Other devices open one div holding the section title, and it is
            // closed again after the channel 1 table.
            if (!Statix.device.isZigbeeInput)
            {
                OpenDiv(true);

                string secTitle = "Setpoint";
                if (spCount > 1)
                {
                    secTitle += "s";
                }

                SectionTitle(secTitle, true);
            }

            // The loop bound is read on every pass, and n can advance twice in one pass for a
            // dual-mode pair.
            for (int n = 0; n < Statix.device.listSPdata.Count; n++)
            {
                SPDataClass spData = Statix.device.listSPdata[n];
                SPDataClass spDataOther = null;

                if (Statix.device.isZigbeeInput && (spData.channelAsInt == 1 || spData.channelAsInt == 3))
                {	// P2P groups relay and digital output setpoints
                    OpenDiv(true);

                    // Channel 1 opens the relay group and channel 3 the digital output group. Each
                    // gets its own section title and an empty div whose id names the group.
                    string groupTitle = spData.channelAsInt == 1 ? "Relay Output Setpoints" : "Digital Output Setpoints";
                    string groupDivID = spData.channelAsInt == 1 ? "p2p-relays" : "p2p-dos";

                    SectionTitle(groupTitle, true);
                    htmlLines.AddRange(new string[]
                    {
                        "<tr>",
                            "<td colspan=\"2\">",
                                "<div id=\"" + groupDivID + "\" class=\"\"></div>",
                            "</td>",
                        "</tr>"
                    });
                }

                if (spData.isDualMode)
                {	// The paired channel is shown in the same table
                    spDataOther = Statix.device.GetOtherDualModeChannel(spData);
                    // Skips the next list entry, which the code takes to be the paired channel
                    // already shown. This relies on the two channels of a pair sitting next to
                    // each other in listSPdata.
                    n++;
                }

                OpenDiv(true);
                // A table gets a title for a dual pair (e.g. Setpoints 1 & 2), or for a single
                // setpoint when there is more than one. A lone setpoint shows only the section
                // title.
                if (spData.isDualMode)
                {
                    TableTitle("Setpoints " + spData.channel + " & " + spDataOther.channel, true);
                }
                else if (spCount > 1)
                {
                    TableTitle("Setpoint " + spData.channel, true);
                }

                OpenTable(false);
                {
                    // Channels 1 and 2 take decimal places from the first input, and channel 3 and
                    // above from the second. A device with setpoints on channel 3 or higher
                    // therefore needs at least two inputs.
                    IMDataClass imData = spData.channelAsInt < 3 ? Statix.device.listIMdata[0] : Statix.device.listIMdata[1];

                    SectionTable table = new SectionTable();
                    if (spData.isDualMode)
                    {
                        AddSetpointToTable_DualModes(spData, spDataOther, imData.decimalPlaces, ref table);
                    }
                    else
                    {
                        AddSetpointToTable(spData, imData.decimalPlaces, ref table);
                    }

                    // The static helpers fill a separate SectionTable. Its pairs are then written
                    // as rows inside the table opened above, each added to the CSV too.
                    foreach (KeyValue KV in table.keyValuePairs)
                    {
                        TableRow(KV.key, KV.value, true);
                    }
                }
                CloseTable();

                CloseDiv();

                // After channel 1 this closes the div opened before the section title, or on
                // isZigbeeInput the relay group div. On isZigbeeInput, channel 3 closes the
                // digital output group. Each such div wraps its title and the first table only.
                if (spData.channelAsInt == 1 || (Statix.device.isZigbeeInput && spData.channelAsInt == 3))
                {
                    CloseDiv();
                }
            }
        }

        // LOGGING
        private void LoggingSection()
        {
            // Devices without data logging get no section.
            if (!Statix.device.hasDataLogging)
            {
                return;
            }

            CertificateSection sec = new CertificateSection("Logging");
            SectionTable table = new SectionTable();
            sec.AddTable(table);

            table.AddRow("Data Logging", Statix.device.loggingEnabled ? "Enabled" : "Disabled");
            table.AddRow("Sample Capacity", Statix.device.maxSamples.ToString());

            if (Statix.device.loggingEnabled)
            {
                int hours = 0;
                int minutes = 0;
                // The interval is stored in tenths of a second and split by repeated subtraction.
                // Example: 37215 gives 3721.5 s, which splits into 1 hour, 2 minutes and 1.5
                // seconds and prints as 1 hour   2 minutes   1.5 seconds, with three spaces after
                // each part. The interval row appears only while logging is enabled.
                decimal seconds = (decimal)Statix.device.logInterval / 10;

                while (seconds >= 3600)
                {
                    seconds -= 3600;
                    hours++;
                }

                while (seconds >= 60)
                {
                    seconds -= 60;
                    minutes++;
                }

                string intervalString = "";
                if (hours > 0)
                {
                    intervalString += hours > 1 ? hours + " hours   " : hours + " hour   ";
                }

                if (minutes > 0)
                {
                    intervalString += minutes > 1 ? minutes + " minutes   " : minutes + " minute   ";
                }

                if (seconds > 0)
                {
                    intervalString += seconds > 1 ? seconds + " seconds   " : seconds + " second   ";
                }

                if (intervalString == "")
                {
                    // A zero interval leaves every part out, so this fixed text is used instead.
                    intervalString = "0 hours   0 minutes   0 seconds";
                }

                table.AddRow("Logging Interval", intervalString);
            }

            htmlLines.AddRange(sec.GetHTML());
            csvLines.AddRange(sec.GetCSV());
        }

        #region Zen


        private void PortsSection()
        {
            // This section has no early return, so an empty port list still yields a section
            // titled Port with no tables.
            int portsCount = Statix.device.listPorts.Count;

            string secTitle = "Port";
            if (portsCount > 1)
            {
                secTitle += "s";
            }

            CertificateSection sec = new CertificateSection(secTitle);

            for (int n = 0; n < portsCount; n++)
            {
                Port port = Statix.device.listPorts[n];

                SectionTable table = new SectionTable("Port " + port.portNum);
                sec.AddTable(table);

                table.AddRow("Type", port.GetTypeAsString());
                table.AddRow("Mode", port.GetModeAsString());
                table.AddRow("Station ID", port.stationID.ToString());

                // Ports for which ProductInfo.IsXPort is true show IP settings only when
                // isZenVersionAtLeast806 is set; otherwise they get just type, mode and station
                // ID. The IP address is listed only for STATIC assignment. Serial ports show their
                // line settings instead.
                if (Define.ProductInfo.ProductInfo.IsXPort(port.type))
                {   // IP specific
                    if (Statix.device.isZenVersionAtLeast806)
                    {
                        table.AddRow("IP Assignment Type", port.xportData.GetIPStateAsString());

                        if (port.xportData.ipAssignmentType == IPAssignmentType.STATIC)
                        {
                            table.AddRow("IP Address", port.xportData.ipAdd);
                        }

                        if (port.xportData.subnetmask != "0.0.0.0")
                        {	// Don't show if 0.0.0.0
                            table.AddRow("Subnet Mask", port.xportData.subnetmask);
                        }

                        if (port.xportData.defaultGateway != "0.0.0.0")
                        {	// Don't show if 0.0.0.0
                            table.AddRow("Default Gateway", port.xportData.defaultGateway);

                        }
                    }
                }
                else
                {	// Serial port specific
                    table.AddRow("Baud Rate", port.GetBaudAsString());
                    table.AddRow("Data Bits", port.GetDataBitsAsString());
                    table.AddRow("Parity", port.GetParityAsString());
                    table.AddRow("Transmit Delay", port.GetTxDelayAsString());
                }
            }

            htmlLines.AddRange(sec.GetHTML());
            csvLines.AddRange(sec.GetCSV());
        }

        private void DigitalInputsSection()
        {
            int diCount = Statix.device.listDIdata.Count;
            if (diCount < 1)
            {
                return;
            }

            string secTitle = "Digital Input";
            if (diCount > 1)
            {
                secTitle += "s";
            }

            CertificateSection sec = new CertificateSection(secTitle);

            foreach (DIDataClass diData in Statix.device.listDIdata)
            {
                SectionTable table = new SectionTable("Digital Input " + diData.channel);
                sec.AddTable(table);

                // Each digital input gets a name and a mode. A STATUS input stops there; other
                // types add units, decimal places, mode-specific rows, and the scalar and offset.
                table.AddRow("Channel Name", diData.name.value);

                table.AddRow("Input Mode",  GetSensorTypeText_DI(diData.sensorTypeDI));

                if (diData.sensorTypeDI != SensorTypeDI.STATUS)
                {
                    table.AddRow("Engineering Units", diData.engUnits.value);
                    table.AddRow("Decimal Places", diData.decimalPlaces.ToString());

                    if (diData.sensorTypeDI == SensorTypeDI.GENCOUNTER ||
                        diData.sensorTypeDI == SensorTypeDI.FLOW_COUNT)
                    {
                        // counterMode must have at least four characters, with digits at positions
                        // 1 to 3. A shorter string or a non-digit throws, and the public entry
                        // points turn that into false. Position 1 selects the power-up text and
                        // position 3 the pulse type. Example: "0104" gives Reset Value to 0 and
                        // Debounced Up Counter.
                        string[] bitPositionsStr = new string[] { diData.counterMode.Substring(1, 1), diData.counterMode.Substring(2, 1), diData.counterMode.Substring(3, 1) };
                        int[] bitPositions = new int[] { Convert.ToInt32(bitPositionsStr[0]), Convert.ToInt32(bitPositionsStr[1]), Convert.ToInt32(bitPositionsStr[2]) };

                        string atPowerDown = bitPositions[0] == 0 ? "Restore Value at Power Down" : "Reset Value to 0";
                        string pulseType = "";
                        // Values 3 and 7, and any value outside 0 to 7, leave the pulse type
                        // empty.
                        switch (bitPositions[2])
                        {
                            case 0:
                                pulseType = "Up Counter";
                                break;
                            case 1:
                                pulseType = "Up/Down Counter";
                                break;
                            case 2:
                                pulseType = "Gated Up Counter";
                                break;
                            case 3:
                                break;
                            case 4:
                                pulseType = "Debounced Up Counter";
                                break;
                            case 5:
                                pulseType = "Debounced Up/Down Counter";
                                break;
                            case 6:
                                pulseType = "Debounced Gated Up Counter";
                                break;
                            case 7:
                                break;   
                        }

                        table.AddRow("Pulse Type", pulseType);
                        table.AddRow("On Power Up", atPowerDown);
                    }
                    else
                    {
                        // Non-counter modes show averaging settings instead.
                        string aveSamples = diData.aveSamples.ToString();
                        table.AddRow("Averaging Samples", aveSamples);

                        string aveWindow = diData.aveWindow.ToString();
                        table.AddRow("Averaging Window", aveWindow);
                    }

                    table.AddRow("Scaling", diData.scalar.ToString());
                    table.AddRow("Offset", diData.offset.ToString());
                }
            }

            htmlLines.AddRange(sec.GetHTML());
            csvLines.AddRange(sec.GetCSV());
        }

        private void TotalizersSection()
        {
            int totCount = Statix.device.listTotData.Count;
            if (totCount < 1)
            {
                return;
            }

            string secTitle = "Totalizer";
            if (totCount > 1)
            {
                secTitle += "s";
            }

            CertificateSection sec = new CertificateSection(secTitle);

            foreach (TotDataClass totData in Statix.device.listTotData)
            {
                SectionTable table = new SectionTable("Totalizer " + totData.channel);
                sec.AddTable(table);

                table.AddRow("Channel Name", totData.name.value);

                // Maps the stored source code to a number. Codes 645 to 675 in steps of 2 give
                // Inputs 1 to 16 (value 1 to 16), codes 525 to 531 give Digital Inputs 1 to 4
                // (value 17 to 20), and 0 or any other code gives value 0. Example: 651 gives
                // Input 4.
                string totInputStr = "";
                int totInputVal = 0;
                switch (totData.inputSource)
                {
                    case 0:
                        totInputVal = 0;
                        totInputStr = "None (disabled)";
                        break;

                    case 645:
                        totInputVal = 1;
                        totInputStr = "Input 1";
                        break;

                    case 647:
                        totInputVal = 2;
                        totInputStr = "Input 2";
                        break;

                    case 649:
                        totInputVal = 3;
                        totInputStr = "Input 3";
                        break;

                    case 651:
                        totInputVal = 4;
                        totInputStr = "Input 4";
                        break;

                    case 653:
                        totInputVal = 5;
                        totInputStr = "Input 5";
                        break;

                    case 655:
                        totInputVal = 6;
                        totInputStr = "Input 6";
                        break;

                    case 657:
                        totInputVal = 7;
                        totInputStr = "Input 7";
                        break;

                    case 659:
                        totInputVal = 8;
                        totInputStr = "Input 8";
                        break;

                    case 661:
                        totInputVal = 9;
                        totInputStr = "Input 9";
                        break;

                    case 663:
                        totInputVal = 10;
                        totInputStr = "Input 10";
                        break;

                    case 665:
                        totInputVal = 11;
                        totInputStr = "Input 11";
                        break;

                    case 667:
                        totInputVal = 12;
                        totInputStr = "Input 12";
                        break;

                    case 669:
                        totInputVal = 13;
                        totInputStr = "Input 13";
                        break;

                    case 671:
                        totInputVal = 14;
                        totInputStr = "Input 14";
                        break;

                    case 673:
                        totInputVal = 15;
                        totInputStr = "Input 15";
                        break;

                    case 675:
                        totInputVal = 16;
                        totInputStr = "Input 16";
                        break;

                    case 525:
                        totInputVal = 17;
                        totInputStr = "Digital Input 1";
                        break;

                    case 527:
                        totInputVal = 18;
                        totInputStr = "Digital Input 2";
                        break;

                    case 529:
                        totInputVal = 19;
                        totInputStr = "Digital Input 3";
                        break;

                    case 531:
                        totInputVal = 20;
                        totInputStr = "Digital Input 4";
                        break;

                    default:
                        totInputVal = 0;
                        totInputStr = "None";
                        break;
                }
                table.AddRow("Input Source", totInputStr);

                // Unit and decimal-place rows appear only for a recognized source. The input rows
                // take units and decimal places from the source channel; the output rows take them
                // from the totalizer.
                if (totInputVal > 0)
                {
                    string inDPString = "";
                    string inUnitsString = "";
                    // Values 1 to 16 are inputs and 17 to 20 digital inputs 1 to 4, whatever the
                    // input count; an input above the count leaves both strings empty.
                    if (totInputVal < Statix.device.listIMdata.Count + 1)
                    {
                        int index = totInputVal - 1;
                        inDPString = Statix.device.listIMdata[index].decimalPlaces.ToString();
                        inUnitsString = Statix.device.listIMdata[index].engUnits.value;
                    }
                    else if (totInputVal > 16)
                    {
                        // Example: value 18 reads listDIdata[1].
                        int index = totInputVal - 17;
                        inDPString = Statix.device.listDIdata[index].decimalPlaces.ToString();
                        inUnitsString = Statix.device.listDIdata[index].engUnits.value;
                    }

                    table.AddRow("Input Units", inUnitsString);
                    table.AddRow("Input Decimal Places", inDPString);
                    table.AddRow("Output Units", totData.engUnits.value);
                    table.AddRow("Output Decimal Places", totData.decimalPlaces.ToString());
                }
            }

            htmlLines.AddRange(sec.GetHTML());
            csvLines.AddRange(sec.GetCSV());
        }

        private void ZenRetransmissionSection()
        {
        }

        private void InputRegisters_S32()
        {
            // Channel numbers from 1 upward are mapped to a register by ConfigHelper, which is
            // shown in two addressing forms: Modicon adds 40000, direct subtracts one. Example:
            // register 1001 shows as 41,001 and 1,000.
            OpenDiv(true);

            OpenTableFullWidth();
            SectionTitle("Input Registers (Integer)", true);
            Note("All registers are little endian 32-bit signed integers", true);
            TableRow_2Vals_Header("Modicon Address", "Direct Address", true);

            int inCount = Statix.device.listIMdata.Count;

            for (int n = 0; n < inCount; n++)
            {
                string chanNum = (n + 1).ToString();

                ushort dataSource = 0;
                ConfigHelper.GetDataSourceRegFromChannelInfo(chanNum, CHANNEL_TYPE.INPUT, ref dataSource);

                int modAdd = dataSource + 40000;
                int dirAdd = dataSource - 1;

                // #,# groups thousands with the current culture's separator.
                TableRow_2Vals("Input " + chanNum, modAdd.ToString("#,#"), dirAdd.ToString("#,#"), true);
            }


            CloseTable();

            CloseDiv();

            AddBlankLine_CSV();
        }

        private void InputRegisters_Float()
        {
            OpenDiv(true);

            OpenTableFullWidth();
            SectionTitle("Input Registers (Floating Point)", true);
            Note("All registers are little endian 32-bit floating point", true);
            TableRow_2Vals_Header("Modicon Address", "Direct Address", true);

            int inCount = Statix.device.listIMdata.Count;
            for (int n = 0; n < inCount; n++)
            {
                int chanNum = n + 1;
                // Float registers are computed, not looked up: two registers per channel, starting
                // at 1193 for channel 1. Channel 3 gives 1197, shown as 41,197 and 1,196.
                int dataSource = 1191 + (chanNum * 2);
                int modAdd = dataSource + 40000;
                int dirAdd = dataSource - 1;

                TableRow_2Vals("Input " + chanNum.ToString(), modAdd.ToString("#,#"), dirAdd.ToString("#,#"), true);
            }

            CloseTable();

            CloseDiv();

            AddBlankLine_CSV();
        }

        private void DigitalInputRegisters()
        {
            RegistersSection_Gen("Digital Input", CHANNEL_TYPE.DIGITAL_INPUT, Statix.device.listDIdata.Count);
        }

        private void TotalizerRegisters()
        {
            RegistersSection_Gen("Totalizer", CHANNEL_TYPE.TOTALIZER, Statix.device.listTotData.Count);
        }

        private void AuxRegistersSection()
        {
            RegistersSection_Gen("Auxiliary", CHANNEL_TYPE.AUX, 16);
        }

        /// <summary>
        /// Shared by the digital input, totalizer and auxiliary register tables. Channel n maps
        /// through ConfigHelper to a register shown in both forms, with the row labeled by the
        /// title, e.g. Totalizer 2. The auxiliary table lists a fixed 16 channels; the others list
        /// one per configured item.
        /// </summary>
        private void RegistersSection_Gen(string title, CHANNEL_TYPE chanType, int count)
        {
            OpenDiv(true);

            OpenTableFullWidth();
            SectionTitle(title + " Registers", true);
            Note("All registers are little endian 32-bit signed integers", true);
            TableRow_2Vals_Header("Modicon Address", "Direct Address", true);

            for (int n = 0; n < count; n++)
            {
                string chanNum = (n + 1).ToString();

                ushort dataSource = 0;
                ConfigHelper.GetDataSourceRegFromChannelInfo(chanNum, chanType, ref dataSource);

                int modAdd = dataSource + 40000;
                int dirAdd = dataSource - 1;

                TableRow_2Vals(title + " " + chanNum, modAdd.ToString("#,#"), dirAdd.ToString("#,#"), true);
            }

            CloseTable();

            CloseDiv();
            AddBlankLine_CSV();
        }


        #endregion

        #region Merlin
        private void RetransmissionSection()
        {
            // One retransmission output is listed per input in listIMdata. Devices with no inputs,
            // and isMerlinSentry units whose hardware has no analogue output, get no section.
            int aoPortCount = Statix.device.listIMdata.Count;
            if (aoPortCount < 1 ||
                (Statix.device.isMerlinSentry && Statix.device.merlinSentryHardware.aoType == AOMode.NONE))
            {
                return;
            }

            OpenDiv(true);

            SectionTitle("Retransmission", true);

            for (int n = 0; n < aoPortCount; n++)
            {	// Go through all outputs
                IMDataClass imData = Statix.device.listIMdata[n];

                OpenDiv(true);
                if (aoPortCount > 1)
                {	// Only add table title if there are more than one AO outputs	
                    TableTitle("Output " + imData.channel, true);
                }

                OpenTable(false);
                {	// Go through the parameters
                    Retransmission(Statix.device, imData);
                }
                CloseTable();

                CloseDiv();

                // After the first output this closes the div opened before the section title, so
                // the title shares a div with the first output only, as in SetpointsSection for
                // channel 1.
                if (n == 0)
                {
                    CloseDiv();
                }
            }

        }

        private void Wiring_Merlin(IMDataClass imData, WiringTypes wiringType, DataClasses.MerlinSentry_Hardware merlinSentryHardware)
        {
            string inputToggleOff = "";
            string outputWiring = "";

            // pwr_lv.png is used only for LV supplies; every other type, including UV and UNKNOWN,
            // uses pwr_hv.png.
            string pwrSuppString = merlinSentryHardware.powSuppType == PowSuppType.LV ? "pwr_lv.png" : "pwr_hv.png";

            // With no relays and no analogue output, the top terminal block gets the hidden class
            // and the meter-top image switches to the no-output variant.
            if (merlinSentryHardware.relays == 0 && merlinSentryHardware.aoType == DataClasses.AOMode.NONE)
            {
                inputToggleOff = "hidden";
                outputWiring = "top_no-op.png";
            }
            else
            {
                inputToggleOff = "";
                outputWiring = "top.png";
            }

            // Every image name in this block is prefixed mer- and looked up under wiringDir; the
            // input image comes from the shared helper.
            string inWiringStr = WiringString_MerlinSentry(imData, wiringType);

            // The section title goes to the HTML only, and this table is opened with noBreak true,
            // unlike the tables in the other sections.
            OpenTable(true);
            SectionTitle("Wiring", false);
            htmlLines.AddRange(new string[]
             {
                "<tr>",
                        "<td colspan=\"2\">",
                    "<div id=\"outline-wrng\">",
                    "<div id=\"merlin\" class=\"\">",
                    "<div id=\"wrng-top\" class=\"" + inputToggleOff + "\">",
                    "<div id=\"sp\" style=\"background-image:url('" + wiringDir + "mer-sp_2_reset.png')\"></div>",
                    "<div id=\"ao\" style=\"background-image:url('" + wiringDir + "mer-ao.png')\"></div>",
                    "</div>",
                    "<div id=\"meter-top\" style=\"background-image:url('" + wiringDir + "mer-" + outputWiring + "')\"></div>",
                    "<div id=\"wrng-btm\">",
                    "<div id=\"input\" style=\"background-image:url('" + wiringDir + "mer-" + inWiringStr + "')\"></div>",
                    "<div id=\"pwr\" style=\"background-image:url('" + wiringDir + "mer-" + pwrSuppString + "')\"></div>",

                    "<div id=\"meter-btm\" style=\"background-image:url('" + wiringDir + "mer-btm.png')\"></div>",


                "</div>",
                    "</div>",
                    "</div>",

                    "</td>",
                "</tr>",
            });

            CloseTable();
        }

        #endregion

        #region Sentry
        private void Wiring_Sentry(IMDataClass imData, WiringTypes wiringType)
        {
            // Uses the same input image as Wiring_Merlin, over a fixed top image. Nothing from
            // this section reaches the CSV.
            string inWiringStr = WiringString_MerlinSentry(imData, wiringType);

            OpenTable(true);
            SectionTitle("Wiring", false);
            htmlLines.AddRange(new string[]
             {
                "<tr>",
                        "<td colspan=\"2\" class=\"nopadding\"><div id=\"outline-wrng\">",

                            "<div id=\"bg-sen-btm\" class=\"\">",
                                "<div id=\"input-sen\" style=\"background-image:url('" + wiringDir + "mer-" + inWiringStr + "')\"></div>",
                            "</div>",

                             "<div id=\"bg-sen-top\" style=\"background-image:url('" + wiringDir + "sen-top_R2A.png')\"></div>",
                        "</div></td>",
                "</tr>",
            });

            CloseTable();
        }
        #endregion

        #region Setup File - General
        /// <summary>
        /// Text for the Mode row: Off, Control or Alarm, followed by the function. An unlisted
        /// control function returns an empty string without the Control prefix. An unlisted alarm
        /// function, or any mode other than OFF, CONTROL and ALARM, also returns an empty string.
        /// </summary>
        private static string GetModeString(SPDataClass spData)
        {
            string ret = "";

            if (spData.spMode == SPmode.OFF)
            {
                ret = "Off";
                return ret;
            }

            if (spData.spMode == SPmode.CONTROL)
            {	// Control
                ret += "Control, ";
                switch (spData.spControlFunc)
                {
                    case SPcontrolFunction.ON_OFF_ABOVE:
                        return ret + "On/Off - Energised Above";

                    case SPcontrolFunction.ON_OFF_BELOW:
                        return ret + "On/Off - Energised Below";

                    case SPcontrolFunction.PUMP_ALT_FILL:
                        return ret + "Pump Alternation Fill Mode";

                    case SPcontrolFunction.PUMP_ALT_DRAIN:
                        return ret + "Pump Alternation Drain Mode";

                    case SPcontrolFunction.PUMP_ALT_BACKUP_FILL:
                        return ret + "Pump Alternation with Backup Fill Mode";

                    case SPcontrolFunction.PUMP_ALT_BACKUP_DRAIN:
                        return ret + "Pump Alternation with Backup Drain Mode";

                    case SPcontrolFunction.HEAT_COOL:
                        return ret + "Heat/Cool";

                    default:
                        return "";
                }
            }

            if (spData.spMode == SPmode.ALARM)
            {	// Alarm
                ret += "Alarm, ";
                switch (spData.spAlarmFunc)
                {
                    case SPalarmFunction.ABOVE:
                        return ret + "Above Alarm Value";

                    case SPalarmFunction.BELOW:
                        return ret + "Below Alarm Value";

                    case SPalarmFunction.ABOVE_HYST:
                        return ret + "Above With Hysteresis";

                    case SPalarmFunction.BELOW_HYST:
                        return ret + "Below With Hysteresis";

                    case SPalarmFunction.BETWEEN:
                        return ret + "Between";

                    case SPalarmFunction.OUTSIDE:
                        return ret + "Outside";
                }
            }

            return "";
        }

        /// <summary>
        /// Returns firmware string with version and phase with appropriate formatting.
        /// </summary>
        /// <returns></returns>
        public static string GetFirmware()
        {
            // For isMerlinSentry the display firmware is appended after " - ". Other devices
            // return the firmware string unchanged.
            string retFirmware = Statix.device.firmware;
            if (Statix.device.isMerlinSentry)
            {
                retFirmware += " - ";
                retFirmware += Statix.device.merlinDisplayFirmware;
            }

            return retFirmware;
        }

        /// <summary>
        /// Returns device model as string
        /// </summary>
        /// <returns></returns>
        public static string GetDeviceModel()
        {
            // Product codes of isMerlinSentry units gain suffixes for supply, outputs and display.
            // Example: with an OEM_Comp value neither test below singles out, product code P1, an
            // LV supply, 2 relays, an analogue output and no display give P1-LV-R2A-ND.
            string retModel = Statix.device.productCode;

            if (Statix.device.isMerlinSentry)
            {
                // The supply suffix is the enum name of powSuppType. It is left out for one
                // OEM_Comp value, and for OEM_2 only when the supply is UV.
                if (Statix.oemComp != OEM_Comp.JALNENIA &&
                    (Statix.oemComp != OEM_Comp.OEM_2 || Statix.device.merlinSentryHardware.powSuppType != PowSuppType.UV))
                {
                    retModel += "-" + Statix.device.merlinSentryHardware.powSuppType.ToString();
                }

                if (Statix.device.merlinSentryHardware.relays > 0 || Statix.device.merlinSentryHardware.aoType != AOMode.NONE)
                {
                    // For the same OEM_Comp value, a device with relays gets a bare R, with no
                    // count and no A even when an analogue output exists. Otherwise a dash is
                    // followed by R and the relay count, A, or both.
                    if (Statix.oemComp == OEM_Comp.JALNENIA && Statix.device.merlinSentryHardware.relays > 0)
                    {
                        retModel += "R";
                    }
                    else
                    {
                        string outputs = "-";
                        if (Statix.device.merlinSentryHardware.relays > 0)
                        {
                            outputs += "R" + Statix.device.merlinSentryHardware.relays;
                        }

                        if (Statix.device.merlinSentryHardware.aoType != AOMode.NONE)
                        {
                            outputs += "A";
                        }

                        retModel += outputs;
                    }
                               
                }

                if (Statix.device.merlinSentryHardware.displayType == DisplayType.NONE)
                {
                    retModel += "-ND";
                }
            }

            return retModel;
        }

        private string GetPowerSupp_MerlinSentry()
        {
            string str = "";
            // Supply range text for the certificate. A supply type not listed returns an empty
            // string.
            switch (Statix.device.merlinSentryHardware.powSuppType)
            {
                case PowSuppType.UNKNOWN:
                    str = "Unknown";
                    break;
                case PowSuppType.HV:
                    str = "85-265V AC / 100-300V DC";
                    break;
                case PowSuppType.LV:
                    str = "10-30V DC";
                    break;
                case PowSuppType.UV:	
                    str = "24-250V AC, 19.5-250V DC";
                    break;
            }
            return str;
        }

        private string GetRelayAndAOInfo_MerlinSentry()
        {
            string str = "";
            // Example: 2 relays and a mA_4to20 output give Relay Output x2, Analogue Output x1
            // (4-20mA). The comma appears only after a relay part. AO types other than the three
            // listed keep the trailing space and get no range.
            if (Statix.device.merlinSentryHardware.relays > 0)
            {
                str += "Relay Output x" + Statix.device.merlinSentryHardware.relays;
            }

            if (Statix.device.merlinSentryHardware.aoType != AOMode.NONE)
            {
                if (str != "") { str += ", "; }
                str += "Analogue Output x1 ";
                if (Statix.device.merlinSentryHardware.aoType == AOMode.mA_4to20)
                {
                    str += "(4-20mA)";
                }
                else if (Statix.device.merlinSentryHardware.aoType == AOMode.V_0to10)
                {
                    str += "(0-10VDC)";
                }
                else if (Statix.device.merlinSentryHardware.aoType == AOMode.mA_4to20_and_V_0to10)
                {
                    str += "(0/4-20mA and 0-10VDC)";
                }
            }

            return str;
        }

        #endregion

        #region Setup File - Input Specific
        private string GetSensorRangeDescText_IM(SensorType sensorType)
        {
            // Label for the range row by sensor type. NTC and any type not listed fall to the
            // default empty string.
            switch (sensorType)
            {
                case SensorType.TC:
                    return "Sensor Type";

                case SensorType.RTD:
                    return "Sensor Type";

                case SensorType.mA:
                    return "Input Range";

                case SensorType.V:
                    return "Input Range";

                case SensorType.PULSE:
                    return "Input Type";

                case SensorType.POT:
                    return "Input Range";

                case SensorType.Current:
                    return "Sensor Type";

                case SensorType.Atten:
                    return "Input Range";

                default:
                    {
                        return "";
                    }
            }
        }

        private string GetSensorTypeText_DI(SensorTypeDI sensorTypeDI)
        {

            // An unlisted digital input type reads Unknown rather than an empty string.
            switch (sensorTypeDI)
            {
                case SensorTypeDI.STATUS:
                    {
                        return "Status Input";
                    }
                case SensorTypeDI.GENCOUNTER:
                    {
                        return "General Counter";
                    }
                case SensorTypeDI.GENFREQ:
                    {
                        return "General Frequency";
                    }
                case SensorTypeDI.FLOW_COUNT:
                    {
                        return "Flow Count";
                    }
                case SensorTypeDI.FLOW_RATE:
                    {
                        return "Flow Rate";
                    }
                case SensorTypeDI.RPM:
                    {
                        return "RPM";
                    }

                default:
                    {
                        return "Unknown";
                    }
            }
        }

        private string GetChannelTypeString(IMtype imType)
        {
            // Only the isolated and non-isolated input types have text; all others read Unknown.
            switch (imType)
            {
                case IMtype.IN_ISO:
                    {
                        return "Isolated Input";
                    }
                case IMtype.IN_NONISO:
                    {
                        return "Non-isolated Input";
                    }

                default:
                    {
                        return "Unknown";
                    }
            }
        }

        #endregion

        #region Setup File - Transmit Specific
        private string GetRelaySourceFromRegister(int sourceReg)
        {
            // Maps a source register to text: 0 is Disabled, 32769 to 32772 become Digital Input 1
            // to 4, 113 to 128 become Setpoint 1 to 16, and anything else is Unknown. Example: 115
            // gives Setpoint 3.
            if (sourceReg == 0)
            {
                return "Disabled";
            }
            else if (sourceReg >= 32769 && sourceReg <= 32772)
            {
                int sourceInt = sourceReg - 32768;
                return "Digital Input " + sourceInt;
            }
            else if (sourceReg >= 113 && sourceReg <= 128)
            {
                int sourceInt = sourceReg - 112;
                return "Setpoint " + sourceInt;
            }

            return "Unknown";
        }

        #endregion

        #region Setup File - Output Specific
        private string GetAOModuleSourceText(int chanNum, CHANNEL_TYPE chanType)
        {
            // -1 marks an unknown channel. Other numbers are joined to the channel type's label,
            // and NULL or unlisted types give Unknown.
            if (chanNum == -1)
            {
                return "Unknown";
            }

            switch (chanType)
            {
                case CHANNEL_TYPE.INPUT:
                    return "Input " + chanNum;

                case CHANNEL_TYPE.DIGITAL_INPUT:
                    return "Digital Input " + chanNum;

                case CHANNEL_TYPE.TOTALIZER:
                    return "Totalizer " + chanNum;

                case CHANNEL_TYPE.AUX:
                    return "Auxiliary " + chanNum;

            }

            return "Unknown";
        }

        #endregion

        #region Setup File - Totaliser and Alarm Specific
        private string GetDataSourceText(int dataSource)
        {
            string chanNum = "";
            CHANNEL_TYPE chanType = CHANNEL_TYPE.NULL;

            // Looks up the channel from the register through ConfigHelper. When no channel or type
            // is found the source reads None (disabled); otherwise it reads the type's label
            // followed by the channel number.
            ConfigHelper.GetChannelFromDataSourceReg(dataSource, ref chanNum, ref chanType);

            if (chanNum == "" || chanType == CHANNEL_TYPE.NULL)
            {
                return "None (disabled)";
            }

            return ConfigHelper.GetChannelTypeText(chanType) + " " + chanNum;
        }

        /// <summary>
        /// Enter the data source register to get the decimal place
        /// </summary>
        /// <param name="dataSourceReg"></param>
        /// <returns></returns>
        private int GetDataSourceDP(int dataSourceReg)
        {
            // Decimal places default to 0. They stay 0 when the register maps to no channel, to an
            // auxiliary or other unlisted type, or to a channel number the device's lists do not
            // hold (index -1).
            int dp = 0;

            string chanNum = "";
            CHANNEL_TYPE chanType = CHANNEL_TYPE.NULL;

            ConfigHelper.GetChannelFromDataSourceReg(dataSourceReg, ref chanNum, ref chanType);

            if (chanNum != "")
            {
                int index = -1;
                if (chanType == CHANNEL_TYPE.INPUT)
                {
                    index = Statix.device.GetIMdataIndexUsingChanNum(chanNum);
                    if (index != -1)
                    {
                        dp = Statix.device.listIMdata[index].decimalPlaces;	
                    }
                }
                else if (chanType == CHANNEL_TYPE.DIGITAL_INPUT)
                {
                    index = Statix.device.GetDIdataIndexUsingDInum(chanNum);
                    if (index != -1)
                    {
                        dp = Statix.device.listDIdata[index].decimalPlaces;
                    }
                }
                else if (chanType == CHANNEL_TYPE.TOTALIZER)
                {
                    index = Statix.device.GetTotDataIndexUsingTotNum(chanNum);
                    if (index != -1)
                    {
                        dp = Statix.device.listTotData[index].decimalPlaces;
                    }
                }
            }


            return dp;
        }
        #endregion
    }
}
