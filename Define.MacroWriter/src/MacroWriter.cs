/*
 * Loads macro files made of "address: value" lines and writes them to a meter through the static
 * TcpRtuWrap connection, over Modbus RTU or TCP, with raw ASCII serial commands for Series 320
 * text registers. Callers open a connection, may call ValidateCodegen or SetCodegenIs320 to set
 * is320, and then call WriteMacro or WriteMacros. StartWrite reads one file, and bgwSort sorts its
 * lines into three write lists. bgwWrite erases the device if asked, sets the modal register and
 * performs the writes, and its completion handler starts the next path or raises Completed. The
 * lists, flags and error field are instance state shared by the three workers and reset by Init on
 * each run.
 */
using System;
using Define.ModbusMaster;
using Define.Utilities;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;

namespace Define.MacroWriter
{
    public class MacroWriter
    {
        /// <summary>
        /// Folder of the register-map ini files, next to the running assembly, with a trailing
        /// separator so file names can be appended directly.
        /// </summary>
        private static readonly string iniDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ini") + Path.DirectorySeparatorChar;//should be found in the same directory
        private static readonly string asciiToModbusIniPath = iniDir + @"320_ASCII_to_Modbus_register_map.ini";

        /// <summary>
        /// These three events are raised from the BackgroundWorker ProgressChanged and
        /// RunWorkerCompleted handlers, so subscribers run wherever BackgroundWorker delivers those
        /// callbacks, not on the DoWork thread.
        /// </summary>
        public event EventHandler<EventArgs<ERRORS>> ErrorEvent;
        public event EventHandler<EventArgs<int>> PercentageChanged;
        public event EventHandler<EventArgs<bool>> Completed;

        /// <summary>
        /// Chooses which sorted lines are written. MACRO keeps macro-range registers, CONFIG keeps
        /// the other register types, and BOTH keeps all of them; bgwSort_DoWork also lets the macro
        /// name and OEM byte through in any mode.
        /// </summary>
        public ApplyMode applyMode = ApplyMode.BOTH;
        public SyncTimeZone timeZone = SyncTimeZone.NULL;
        /// <summary>
        /// Error state shared by the sort and write workers and the completion handlers. It is
        /// cleared by WriteMacros, so a chained StartWrite keeps the NULL value the previous run
        /// finished with.
        /// </summary>
        public ERRORS error = ERRORS.NULL;

        //do all macrowriting functions asynchronously
        private BackgroundWorker bgwSort = new BackgroundWorker();
        private BackgroundWorker bgwWrite = new BackgroundWorker();
        private BackgroundWorker bgwErase = new BackgroundWorker();

        /// <summary>
        /// Non-320 register classification ranges, inclusive. Together they cover 1–1023,
        /// 1025–2047, 2049–20479 and 32769–65535. Addresses 1024, 2048, 20480–32768 and 0 fit none
        /// of them, and bgwSort_DoWork turns such a line into PARSING_FILE.
        /// </summary>
        private MinMax<UInt16> int32Range = new MinMax<UInt16>(1, 1023);
        private MinMax<UInt16> f32Range = new MinMax<UInt16>(1025, 2047);
        private MinMax<UInt16> int24Range = new MinMax<UInt16>(2049, 4095);
        private MinMax<UInt16> int16Range = new MinMax<UInt16>(4097, 8192);
        private MinMax<UInt16> int8Range = new MinMax<UInt16>(8193, 16384);
        private MinMax<UInt16> txtRange = new MinMax<UInt16>(16385, 20479);
        private MinMax<UInt16> macroRange = new MinMax<UInt16>(32769, 65535);
        /// <summary>
        /// Used only when is320 is set. It overlaps the int24 and int16 ranges, which apply only to
        /// other meters.
        /// </summary>
        private MinMax<UInt16> macroRange320 = new MinMax<UInt16>(2049, 8192);

        /// <summary>
        /// Filled by bgwSort_DoWork and drained in this order by PerformWrites: macro writes, then
        /// config writes, then, only when is320 is set, 320 text writes sent as ASCII commands.
        /// </summary>
        private List<WriteInfo> macroWrites = new List<WriteInfo>();
        private List<WriteInfo> configWrites = new List<WriteInfo>();
        private List<WriteInfo> configWrites_320Text = new List<WriteInfo>();

        private List<IniRegInfo> allIniRegInfo = new List<IniRegInfo>();
        /// <summary>
        /// Per-model ini maps. WriteMacro(DeviceModel, ...) picks one by SeriesType to translate
        /// 320 ASCII addresses into Modbus addresses.
        /// </summary>
        private Series320IniMap _320IniMap_Gen320 = new Series320IniMap(DeviceModel.GEN_320, iniDir + @"Series320.ini");
        private Series320IniMap _320IniMap_SC320 = new Series320IniMap(DeviceModel.SC320, iniDir + @"SC320.ini");
        private Series320IniMap _320IniMap_Safeway = new Series320IniMap(DeviceModel.SAFEWAY, iniDir + @"Safeway.ini");
        private Series320IniMap _320IniMap_GS100 = new Series320IniMap(DeviceModel.GS100, iniDir + @"AWE100.ini");
        /// <summary>
        /// Filled in the constructor, because a field initializer cannot reference the other
        /// instance fields above.
        /// </summary>
        private Series320IniMap[] allIniMaps = null;

        public static readonly int codegen320 = 2;

        /// <summary>
        /// Both are compared as decimal strings against the target address of each line. After 320
        /// translation, that is the mapped Modbus address.
        /// </summary>
        private const int macroNameRegister = 16821;
        private const int oemByteRegister = 8513;
        private bool erasePartition = false;
        private bool isOemMacro = false;
        private bool is320 = false;
        private DeviceModel _320Type = DeviceModel.NONE;

        /// <summary>
        /// Set when the serial open step had to switch the meter out of its ASCII serial mode.
        /// bgwWrite_DoWork then restores origAsciiSerialMode after a successful write.
        /// </summary>
        private bool originallyInAscii = false;
        private string origAsciiSerialMode = "";

        /// <summary>
        /// Wires each worker to its handlers. The sort worker reports no progress. The erase worker
        /// cannot be cancelled. Only the write worker both reports progress and supports
        /// cancellation.
        /// </summary>
        public MacroWriter()
        {
            allIniMaps = new Series320IniMap[] { _320IniMap_Gen320, _320IniMap_SC320, _320IniMap_Safeway, _320IniMap_GS100 };
            bgwSort.DoWork += new DoWorkEventHandler(bgwSort_DoWork);
            bgwSort.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwSort_RunWorkerCompleted);
            bgwSort.WorkerSupportsCancellation = true;

            bgwErase.DoWork += new DoWorkEventHandler(bgwErase_DoWork);
            bgwErase.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwErase_RunWorkerCompleted);
            bgwErase.ProgressChanged += new ProgressChangedEventHandler(bgwErase_ProgressChanged);
            bgwErase.WorkerReportsProgress = true;

            bgwWrite.DoWork += new DoWorkEventHandler(bgwWrite_DoWork);
            bgwWrite.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwWrite_RunWorkerCompleted);
            bgwWrite.ProgressChanged += new ProgressChangedEventHandler(bgwWrite_ProgressChanged);
            bgwWrite.WorkerSupportsCancellation = true;
            bgwWrite.WorkerReportsProgress = true;
        }

        #region Connection
        public bool OpenConnection_Serial(string com, byte stationId, int timeout)
        {
            // A baud of -1 asks the overload below to auto-detect the baud rate instead of testing
            // a fixed one.
            return OpenConnection_Serial(com, -1, stationId, timeout);
        }
        /// <summary>
        /// Returns true only when a baud was found and OpenConnections succeeded. A staticBaud is
        /// tested in Modbus first and then with the last TestRtuBaud argument set to true, the same
        /// pattern the auto-detect branch uses.
        /// </summary>
        public bool OpenConnection_Serial(string com, int staticBaud, byte stationId, int timeout)
        {

            // Reset so that a previous connection's ASCII state is not restored after this one.
            originallyInAscii = false;
            origAsciiSerialMode = "";

            bool performAutoDetect = (staticBaud == -1);

            // Set global connection vars
            TcpRtuWrap.baud = -1;
            TcpRtuWrap.conType = ConType.RTU;
            TcpRtuWrap.comPort = com;
            TcpRtuWrap.stationID = stationId;
            TcpRtuWrap.timeout = timeout;

            if (performAutoDetect)
            {
                // First check if we can detect the baud rate in Modbus mode
                TcpRtuWrap.baud = TcpRtuWrap.AutoDetectRtuBaud(0, false, false);

                // If that failed, put the meter into Modbus mode and then check for baud
                if (TcpRtuWrap.baud == -1)
                {
                    // The comment above says the last argument switches the meter into Modbus
                    // mode. A detected baud here means the meter started in ASCII mode, so its
                    // original mode is saved for later restore.
                    TcpRtuWrap.baud = TcpRtuWrap.AutoDetectRtuBaud(0, false, true);
                    if (TcpRtuWrap.baud != -1)
                    {
                        SetAsciiToModbusAndSaveSerialMode();
                    }
                }
            }
            else
            {
                // First attempt the exact baud we were told to use, and see if the meter responds
                if (TcpRtuWrap.TestRtuBaud(0, staticBaud, false))
                {
                    TcpRtuWrap.baud = staticBaud;
                }
                else if (TcpRtuWrap.TestRtuBaud(0, staticBaud, true))
                {
                    TcpRtuWrap.baud = staticBaud;
                    SetAsciiToModbusAndSaveSerialMode();
                }
            }

            // After leaving ASCII mode the meter must still answer at the chosen baud in Modbus.
            // If it does not, it is put back in its saved mode and baud becomes -1, so this method
            // returns false.
            if (originallyInAscii)
            {
                // Ensure that the meter responds to our baud, in Modbus mode
                if (!TcpRtuWrap.TestRtuBaud(0, TcpRtuWrap.baud, false))
                {
                    // This isn't what we want to set the Modbus mode back to. Put back in Ascii serial mode and close connections
                    SetSerialBackToOriginalMode();
                    TcpRtuWrap.CloseConnections();
                    TcpRtuWrap.baud = -1;
                }
            }

            // Now we know baud, so open connection in anticipation of write
            if (TcpRtuWrap.baud != -1 && !TcpRtuWrap.OpenConnections(true))
            {
                return false;
            }

            return TcpRtuWrap.baud != -1;
        }

        /// <summary>
        /// Sends a read command for field 132 and waits 200 ms for the reply. It keeps the trimmed
        /// reply as the mode to restore, then writes 1 to the same field. The sleep gives the reply
        /// time to arrive before the buffered text is read.
        /// </summary>
        private void SetAsciiToModbusAndSaveSerialMode()
        {
            RTUfunctions.WriteRawASCII("SR132*");
            System.Threading.Thread.Sleep(200);
            RTUfunctions.ReadExistingRawASCII(ref origAsciiSerialMode);
            origAsciiSerialMode = origAsciiSerialMode.Trim();
            originallyInAscii = true;
            RTUfunctions.WriteRawASCII("SW132,1*");
        }

        /// <summary>
        /// Writes back the value captured by SetAsciiToModbusAndSaveSerialMode. If no value was
        /// captured, origAsciiSerialMode is the empty string.
        /// </summary>
        private void SetSerialBackToOriginalMode()
        {
            RTUfunctions.WriteRawASCII("SW132," + origAsciiSerialMode + "*");
        }


        /// <summary>
        /// The serial ASCII state is cleared, because ASCII restore only applies to serial links.
        /// Unlike the serial path, no baud detection happens: the result is just OpenConnections.
        /// </summary>
        public bool OpenConnection_TCP(string ip, int port, byte stationId, int timeout)
        {
            originallyInAscii = false;

            // Set global connection vars
            TcpRtuWrap.conType = ConType.TCP;
            TcpRtuWrap.ipAdd = ip;
            TcpRtuWrap.TCPport = port;
            TcpRtuWrap.stationID = stationId;
            TcpRtuWrap.timeout = timeout;

            return TcpRtuWrap.OpenConnections(true);
        }
        public bool CloseConnection()
        {
            return TcpRtuWrap.CloseConnections();
        }
        #endregion

        #region Writer
        /// <summary>
        /// Tracks where bgwSort_DoWork is in a macro file. Only START matters: lines before the
        /// first marker are skipped, and MACRO and CONFIG lines are treated alike.
        /// </summary>
        enum FileSection
        {
            START,
            MACRO,
            CONFIG
        }
        public void WriteMacro(string macroPath, bool erasePartition)
        {
            WriteMacros(new List<string> { macroPath }, erasePartition);
        }

        /// <summary>
        /// Depends on is320 being set first by ValidateCodegen or SetCodegenIs320. Otherwise no ini
        /// map is loaded and allIniRegInfo keeps its previous contents. If no map matches _320Type,
        /// iniPath stays empty when it is passed to ProcessFile.
        /// </summary>
        public void WriteMacro(DeviceModel _320Type, string macroPath, bool erasePartition)
        {
            this._320Type = _320Type;

            string iniPath = "";

            if (is320)
            {
                foreach (Series320IniMap iniMap in allIniMaps)
                {
                    if (_320Type == iniMap.SeriesType)
                    {
                        iniPath = iniMap.filePath;
                        break;
                    }
                }

                // Loads the model's register map and then applies the shared ASCII-to-Modbus map
                // to it. bgwSort_DoWork uses the result to translate non-macro 320 addresses.
                allIniRegInfo = IniRegInfo.ProcessFile(iniPath);
                IniRegInfo.AlterWithAsciiToModbusMap(asciiToModbusIniPath, ref allIniRegInfo);
            }

            WriteMacros(new List<string> { macroPath }, erasePartition);
        }

        /// <summary>
        /// The list is consumed in place: StartWrite removes each path as it is read, so the
        /// caller's list is emptied over the chain of writes.
        /// </summary>
        public void WriteMacros(List<string> macroPaths, bool erasePartition)
        {
            error = ERRORS.NULL;
            this.erasePartition = erasePartition;
            StartWrite(macroPaths);
        }
        public void EraseMacro()
        {
            Init();

            bgwErase.RunWorkerAsync();
        }

        /// <summary>
        /// The timeout is raised to 10 s, presumably because erase commands take longer. Between
        /// the two erase commands, the loop reports 0–99 over about 6 s (100 steps of 60 ms). The
        /// results of both text writes are not checked, and the completed handler always reports
        /// success.
        /// </summary>
        private void bgwErase_DoWork(object sender, DoWorkEventArgs e)
        {
            int oldTimeout = TcpRtuWrap.timeout;
            TcpRtuWrap.timeout = 10000;

            TcpRtuWrap.WriteTextRegisters("ERASE OEM", 16558);

            for (int i = 0; i < 100; i++)
            {
                bgwErase.ReportProgress(i);
                System.Threading.Thread.Sleep(60);
            }

            TcpRtuWrap.WriteTextRegisters("ERASE MACRO", 16558);

            TcpRtuWrap.timeout = oldTimeout;
        }
        private void bgwErase_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Complete(true);
        }
        private void bgwErase_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            EmitPercentage(e.ProgressPercentage);
        }

        public ERRORS SetCodegenIs320(string macro)
        {
            // Clears error first, so only a failure of this call is returned.
            error = ERRORS.NULL;
            is320 = GetCodegen(macro, ref error) == codegen320;
            return error;
        }

        /// <summary>
        /// Reads the number after the first colon of the file's first line. For example, "Codegen:
        /// 5" gives 5. A missing file, an empty file, a line with no colon or a non-numeric value
        /// sets LOADING_FILE and returns -1. error is only ever set, never cleared, so callers must
        /// reset it first.
        /// </summary>
        public static int GetCodegen(string macroPath, ref ERRORS error)
        {
            try
            {
                if (!File.Exists(macroPath))
                {
                    error = ERRORS.LOADING_FILE;
                    return -1;
                }

                string[] fileLines = File.ReadAllLines(macroPath);
                string firstLine = fileLines[0];
                string[] parts = firstLine.Split(':');
                return Convert.ToInt32(parts[1].Trim());
            }
            catch (Exception)
            {
                error = ERRORS.LOADING_FILE;
                return -1;
            }
        }

        /// <summary>
        /// Codegen 2 marks a Series 320 macro and needs no device check. Codegens 3 and 5 need an
        /// open connection to read the device ID. Any other codegen fails with BAD_CODEGEN.
        /// validateError must start as NULL, because a prior value is read as a failure.
        /// </summary>
        public bool ValidateCodegen(string macroPath, ref ERRORS validateError)
        {
            int codegen = GetCodegen(macroPath, ref validateError);

            if (validateError != ERRORS.NULL)
            {
                return false;
            }

            if (codegen == codegen320)
            {
                is320 = true;
                return true;
            }

            is320 = false;

            if (codegen == 3 || codegen == 5)
            {
                string deviceId = "";
                // Reads 4 registers of text at 16564. The text is cut at its first null, so
                // padding after the ID does not break the exact matches below.
                if (!TcpRtuWrap.ReadTextRegisters(16564, 4, ref deviceId))
                {
                    validateError = ERRORS.CONNECTION;
                    return false;
                }

                int nullIndex = deviceId.IndexOf("\0");
                if (nullIndex != -1)
                    deviceId = deviceId.Substring(0, nullIndex);

                switch (codegen)
                {
                    case 3:
                        switch (deviceId)
                        {
                            case "WMIV":
                            case "ICC400":
                                break;
                            default:

                                string firstTwo = "";
                                string firstFour = "";

                                // For IDs shorter than four characters the second Substring
                                // throws. firstTwo keeps its value, so "DI1" still passes, while a
                                // one-character ID leaves both strings empty and is rejected.
                                try
                                {
                                    firstTwo = deviceId.Substring(0, 2);
                                    firstFour = deviceId.Substring(0, 4);
                                }
                                catch
                                {
                                }

                                if (firstTwo != "DI" && firstFour != "WMIV")
                                {
                                    validateError = ERRORS.INCOMPATABILITY;
                                    return false;
                                }

                                break;
                        }
                        break;
                    case 5:
                        // Codegen 5 accepts only these exact IDs. For example, "GS1200" would be
                        // rejected even though it begins with "GS120".
                        switch (deviceId)
                        {
                            case "ICC402":
                            case "GS120":
                            case "GS1650":
                            case "A16":
                            case "Zen16":
                            case "Zen Mini":
                            case "GS600":
                            case "iFan":
                            case "Nimbus":
                            case "IoT Brid":
                                break;
                            default:
                                validateError = ERRORS.INCOMPATABILITY;
                                return false;
                        }
                        break;
                }
            }
            else
            {
                validateError = ERRORS.BAD_CODEGEN;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Scans every line, regardless of file section, for one whose address text is exactly
        /// "8513". The check is on the address only, so the value does not matter. A missing file
        /// sets LOADING_FILE and returns false.
        /// </summary>
        public static bool IsMacroAnOem(string macroPath, ref ERRORS error)
        {
            if (!File.Exists(macroPath))
            {
                error = ERRORS.LOADING_FILE;
                return false;
            }

            string[] macroLines = File.ReadAllLines(macroPath);

            foreach (string macroLine in macroLines)
            {
                int colon = macroLine.IndexOf(':');

                if (colon == -1)
                    continue;

                string addressStr = macroLine.Substring(0, colon).Trim();

                if (addressStr == "")
                    continue;

                if (addressStr == oemByteRegister.ToString())
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Picks the .cmp file in directory whose name contains matchString and has the highest
        /// version. For example, "Meter_V1_2.cmp" is cut to "Meter_V1_2" and gives version 1.2. The
        /// strict &gt; keeps the first file found on a tie. Names whose version fails to parse are
        /// skipped, either by continue or by the empty catch.
        /// </summary>
        public static bool GetLatestVersionOfMacro(string directory, string matchString, ref string latestMacroFileName, ref string latestMacroPath)
        {
            latestMacroFileName = "";
            latestMacroPath = "";
            decimal latestVersion = -1;

            string[] files = Directory.GetFiles(directory);

            foreach (string filePath in files)
            {
                try
                {
                    // The name is the part after the last backslash or slash.
                    string[] dirSegments = filePath.Split(@"\/".ToCharArray());
                    string fileName = dirSegments[dirSegments.Length - 1];

                    if (fileName.Contains(matchString) && fileName.Contains(".cmp"))
                    {
                        int indexOfCmp = fileName.IndexOf(".cmp");
                        decimal version = 0;

                        fileName = fileName.Substring(0, indexOfCmp);
                        if (!ExtractVersionFromMacroString(fileName, ref version))
                            continue;

                        if (version > latestVersion)
                        {
                            latestMacroFileName = fileName;
                            latestMacroPath = filePath;
                            latestVersion = version;
                        }
                    }
                }
                catch
                {
                }
            }

            // With no match, both outputs stay empty and the result is false.
            return latestMacroFileName != "" && latestMacroPath != "";

        }
        /// <summary>
        /// Takes the text after the last uppercase 'V' and turns underscores into decimal points.
        /// For example, "X_V2_05" gives 2.05. Convert.ToDecimal throws on text that is not a
        /// number, so callers must catch.
        /// </summary>
        public static bool ExtractVersionFromMacroString(string macroString, ref decimal version)
        {
            int lastV = macroString.LastIndexOf('V');
            if (lastV == -1)
            {
                return false;
            }

            string versionString = macroString.Substring(lastV + 1, macroString.Length - lastV - 1);
            versionString = versionString.Replace('_', '.');
            version = Convert.ToDecimal(versionString);

            return true;

        }

        /// <summary>
        /// The default branch covers NULL and any value not listed.
        /// </summary>
        public static string GetErrorMessage(ERRORS error)
        {
            switch (error)
            {
                case ERRORS.LOADING_FILE:
                    return "Error loading file";
                case ERRORS.PARSING_FILE:
                    return "Error processing file";
                case ERRORS.ERASING_MACRO:
                    return "Error erasing macro";
                case ERRORS.CONNECTION:
                    return "Error during connection";
                case ERRORS.COMMUNICATION:
                    return "Error communicating with device";
                case ERRORS.SETTING_MODAL:
                    return "Error setting modal byte";
                case ERRORS.BAD_CODEGEN:
                    return "Only codegens 2, 3, & 5 are supported";
                case ERRORS.INCOMPATABILITY:
                    return "Macro is not compatible with this meter";
                case ERRORS.SETTING_TIME:
                    return "Error setting the time";
                default:
                    return "Error writing macro file";
            }
        }

        /// <summary>
        /// Clears the results of the previous sort so that a run starts with empty write lists and
        /// the OEM flag unset. is320, applyMode and allIniRegInfo are left as they are.
        /// </summary>
        private void Init()
        {
            macroWrites.Clear();
            configWrites.Clear();
            configWrites_320Text.Clear();
            isOemMacro = false;
        }

        private void EmitPercentage(int newPerc)
        {
            if (null != PercentageChanged)
            {
                PercentageChanged(this, new EventArgs<int>(newPerc));
            }
        }
        private void EmitError(ERRORS error)
        {
            if (null != ErrorEvent)
            {
                ErrorEvent(this, new EventArgs<ERRORS>(error));
            }
        }
        private void Complete(bool success)
        {
            if (null != Completed)
            {
                Completed(this, new EventArgs<bool>(success));
            }
        }

        private string[] macroFileLines;
        /// <summary>
        /// Reads the first remaining path on the calling thread, so macroFileLines is fully loaded
        /// before bgwSort starts on another thread. A load failure raises ErrorEvent and stops the
        /// chain without a Completed event.
        /// </summary>
        private void StartWrite(List<string> macroPaths)
        {
            try
            {
                Init();
                macroFileLines = File.ReadAllLines(macroPaths[0]);
                macroPaths.RemoveAt(0);
            }
            catch
            {
                EmitError(ERRORS.LOADING_FILE);
                return;
            }

            // The paths still to write travel as the worker argument and come back through
            // e.Result to bgwWrite and then to its completion handler, which continues the chain.
            bgwSort.RunWorkerAsync(macroPaths);

        }

        private void bgwSort_DoWork(object sender, DoWorkEventArgs e)
        {
            //worker args is the list of macro paths still to write
            e.Result = e.Argument;

            FileSection section = FileSection.START;

            foreach (string line in macroFileLines)
            {
                // The marker lines only change the section and are never parsed as data.
                if (line.Contains("// Macro Code"))
                {
                    section = FileSection.MACRO;
                    continue;
                }
                else if (line.Contains("// Macro memory table"))
                {
                    section = FileSection.CONFIG;
                    continue;
                }

                if (section == FileSection.START)
                {
                    continue;
                }

                int colon = line.IndexOf(':');

                if (colon == -1)
                    continue;

                // Every data line is "address: value". Lines without a colon, or with nothing
                // before it, are skipped. The value is everything after the first colon, trimmed.
                string addressStr = line.Substring(0, colon).Trim();

                if (addressStr == "")
                    continue;

                string valueStr = line.Substring(colon + 1, line.Length - colon - 1).Trim();

                RegType type = RegType.NULL;

                string address = addressStr;

                // For 320 meters, a numeric address in 2049–8192 is a macro register and keeps its
                // address. Any other address is looked up by its ASCII form in allIniRegInfo,
                // which supplies both the register type and the Modbus address to write. An
                // address with no ini match stays NULL and ends the sort with PARSING_FILE.
                if (is320)
                {
                    // use the ini file to convert ascii to modbus
                    // generic 320s use 4 digit addresses that start with 2049

                    UInt16 addressNum;
                    if (UInt16.TryParse(addressStr, out addressNum))
                    {
                        if (addressNum >= macroRange320.min && addressNum <= macroRange320.max)
                        {
                            type = RegType.MACRO;
                        }
                    }

                    if (type == RegType.NULL)
                    {
                        foreach (IniRegInfo iniRegInfo in allIniRegInfo)
                        {
                            if (iniRegInfo.asciiAddress != addressStr)
                                continue;

                            type = IniRegInfo.GetMacroRegTypeFromIniRegType(iniRegInfo.regType);

                            address = iniRegInfo.modbusAddress;
                            break;
                        }
                    }
                }
                else
                {
                    // for all the other meters, determine the RegType from the register number
                    UInt16 addressNum;
                    if (!UInt16.TryParse(addressStr, out addressNum)) // if we can't parse the address to a number, there's something wrong
                    {
                        error = ERRORS.PARSING_FILE;
                        break;
                    }
                    // The ranges do not overlap, so the order of these checks does not change the
                    // result. For example, 4100 gives INT16, 16500 gives TXT and 40000 gives
                    // MACRO. Any address that fits no range stays NULL and fails below.
                    if (addressNum >= int8Range.min && addressNum <= int8Range.max)
                    {
                        type = RegType.INT8;
                    }
                    else if (addressNum >= int16Range.min && addressNum <= int16Range.max)
                    {
                        type = RegType.INT16;
                    }
                    else if (addressNum >= int24Range.min && addressNum <= int24Range.max)
                    {
                        type = RegType.INT24;
                    }
                    else if (addressNum >= int32Range.min && addressNum <= int32Range.max)
                    {
                        type = RegType.INT32;
                    }
                    else if (addressNum >= f32Range.min && addressNum <= f32Range.max)
                    {
                        type = RegType.F32;
                    }
                    else if (addressNum >= txtRange.min && addressNum <= txtRange.max)
                    {
                        type = RegType.TXT;
                    }
                    else if (addressNum >= macroRange.min && addressNum <= macroRange.max)
                    {
                        type = RegType.MACRO;
                    }
                }

                // The break stops sorting at the first bad line. Lists already filled are not
                // written, because the completed handler sees the error and does not start
                // bgwWrite.
                if (type == RegType.NULL) // must be between 4 and 5 digit
                {
                    error = ERRORS.PARSING_FILE;
                    break;
                }

                bool alwaysWrite = false;

                if (address == macroNameRegister.ToString())
                {
                    alwaysWrite = true;
                }

                // On non-320 meters, 8513 falls in the int8 range, so the OEM byte goes to
                // configWrites. Setting isOemMacro here also changes bgwWrite_DoWork: it erases
                // with ERASE OEM as well, and skips the final modal update.
                if (address == oemByteRegister.ToString())
                {
                    isOemMacro = true;

                    // This is never written in config. It's written in overwrite
                    // and does expect some kind of erase before writing
                    if (applyMode == ApplyMode.CONFIG)
                        continue;

                    alwaysWrite = true;
                }

                if (type == RegType.MACRO)
                {
                    // Macro-range registers are written in MACRO and BOTH modes. The macro
                    // name and OEM byte are written in every mode, except that the OEM byte is
                    // dropped in CONFIG mode.
                    if (alwaysWrite || applyMode == ApplyMode.MACRO || applyMode == ApplyMode.BOTH)
                    {
                        macroWrites.Add(new WriteInfo(type, address, valueStr));
                    }
                }
                else
                {
                    switch (type)
                    {
                        case RegType.NULL: break;
                        case RegType.MACRO: break;
                        default:
                            // Non-macro types are written in CONFIG and BOTH modes, or in MACRO
                            // mode only when alwaysWrite is set. For example, the macro name at
                            // 16821 is TXT on other meters and is kept in MACRO mode.
                            if (!alwaysWrite && applyMode != ApplyMode.CONFIG && applyMode != ApplyMode.BOTH)
                            {
                                break;
                            }

                            // 320 text registers are kept apart because PerformWrites sends them
                            // as ASCII commands with read-back, not as Modbus writes.
                            if (is320 && type == RegType.TXT)
                            {
                                configWrites_320Text.Add(new WriteInfo(type, address, valueStr));
                            }
                            else
                            {
                                configWrites.Add(new WriteInfo(type, address, valueStr));
                            }
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// bgwWrite starts only if the sort set no error, and it receives the remaining paths from
        /// e.Result.
        /// </summary>
        private void bgwSort_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (error != ERRORS.NULL)
            {
                if (null != ErrorEvent)
                {
                    ErrorEvent(this, new EventArgs<ERRORS>(error));
                }
            }
            else
            {
                bgwWrite.RunWorkerAsync(e.Result);
            }
        }

        /// <summary>
        /// Steps in order: report 9%. Unless in CONFIG mode, erase if asked and write 16 to the
        /// modal register (159 on 320 meters, 8436 otherwise). Report 10% and perform all writes.
        /// Then update the modal register and restore an original ASCII serial mode. Every failure
        /// sets error and e.Cancel before returning.
        /// </summary>
        private void bgwWrite_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = e.Argument;

            bgwWrite.ReportProgress(9);

            UInt16 modalAddr = (UInt16)(is320 ? 159 : 8436);

            //first we set the modal byte (also protects config)
            //bypasses the guard to let us write config registers again

            if (applyMode != ApplyMode.CONFIG)
            {
                if (erasePartition)
                {
                    int oldTimeout = TcpRtuWrap.timeout;
                    TcpRtuWrap.timeout = 10000;

                    bool success = true;

                    // On 320 meters the erase writes 0 to register 131 and then sends the erase
                    // command as ASCII. The 2-unit read only drains the reply and is ignored. Then
                    // it writes 1 to field 132. success stays true on this path.
                    if (is320)
                    {
                        int addr = 131;
                        int len = 1;
                        ushort[] vals = new ushort[1] { 0 };
                        //device wont respond so we wont check for success
                        if (TcpRtuWrap.WriteRegisterBlock(addr, len, vals))
                        {
                            RTUfunctions.WriteRawASCII("S1W1999 ERASE MACRO*");
                            string ignore = "";
                            RTUfunctions.ReadRawASCII(2, ref ignore);

                            RTUfunctions.WriteRawASCII("S1W132,1*");
                        }
                    }
                    else if (isOemMacro)
                    {
                        // The 100 ms pause separates the two erase commands, and ERASE MACRO is
                        // sent only if ERASE OEM succeeded.
                        success = TcpRtuWrap.WriteTextRegisters("ERASE OEM", 16558);
                        System.Threading.Thread.Sleep(100);
                        if (success)
                        {
                            success = TcpRtuWrap.WriteTextRegisters("ERASE MACRO", 16558);
                        }
                    }
                    else
                    {
                        success = TcpRtuWrap.WriteTextRegisters("ERASE MACRO", 16558);
                    }

                    TcpRtuWrap.timeout = oldTimeout;

                    if (!success)
                    {
                        error = ERRORS.ERASING_MACRO;
                        e.Cancel = true;
                        return;
                    }
                }

                // In CONFIG mode this whole block is skipped, so neither the erase nor the modal
                // write happens.
                if (!TcpRtuWrap.WriteSingleRegister(modalAddr, 16))
                {
                    error = ERRORS.SETTING_MODAL;
                    e.Cancel = true;
                    return;
                }
            }

            int overallPerc = 10;
            bgwWrite.ReportProgress(overallPerc);
            if (!PerformWrites(overallPerc))
            {
                error = ERRORS.COMMUNICATION;
                e.Cancel = true;
            }
            else
            {
                //when done we set unsigned modal byte
                //doesnt redo bit 0 in oem mode (required to erase instead of writing new info)
                if (!isOemMacro && applyMode != ApplyMode.CONFIG)
                {
                    // Read-modify-write: the current modal value is read, Helper.SetBit is applied
                    // with 1 and Helper.ClearBit with 4, and the value is written back. Other bits
                    // are kept.
                    ushort[] bytes = null;

                    if (!TcpRtuWrap.ReadRegisterBlock(ref bytes, modalAddr, 1))
                    {
                        error = ERRORS.SETTING_MODAL;
                        e.Cancel = true;
                        return;
                    }

                    ushort b = bytes[0];
                    Helper.SetBit(1, ref b);
                    Helper.ClearBit(4, ref b);

                    if (!TcpRtuWrap.WriteSingleRegister(modalAddr, b))
                    {
                        error = ERRORS.SETTING_MODAL;
                        e.Cancel = true;
                        return;
                    }
                }

                // Writes 0 to register 131 first, then sends the saved mode back through ASCII. If
                // the register write fails, the meter is left in Modbus mode and COMMUNICATION is
                // reported.
                if (originallyInAscii)
                {
                    int address = 131;
                    int length = 1;
                    ushort[] vals = new ushort[1] { 0 };
                    if (!TcpRtuWrap.WriteRegisterBlock(address, length, vals))
                    {
                        error = ERRORS.COMMUNICATION;
                        e.Cancel = true;
                    }
                    else
                    {
                        SetSerialBackToOriginalMode();
                    }
                }

            }
        }
        /// <summary>
        /// overallWriteIndex is shared across all three lists, so progress keeps climbing across
        /// them instead of restarting. The first failed write stops everything and returns false.
        /// </summary>
        private bool PerformWrites(int startWritePerc)
        {
            int overallWriteIndex = 0;
            if (macroWrites.Count > 0)
            {
                if (!WriteList(macroWrites, false, startWritePerc, ref overallWriteIndex))
                {
                    return false;
                }
            }

            if (configWrites.Count > 0)
            {
                if (!WriteList(configWrites, false, startWritePerc, ref overallWriteIndex))
                {
                    return false;
                }
            }

            if (is320 && configWrites_320Text.Count > 0)
            {
                ushort[] bytes = null;

                if (!TcpRtuWrap.ReadRegisterBlock(ref bytes, 131, 1))
                {
                    return false;
                }

                // The masking keeps the upper bits of register 131 and clears the low three. For
                // example, 0x0F becomes 0x08. The original bytes[0] is kept for the restore
                // command below.
                ushort b = (ushort)(bytes[0] & 0xF8);

                int address = 131;
                int length = 1;
                ushort[] vals = new ushort[1] { b };
                if (!TcpRtuWrap.WriteRegisterBlock(address, length, vals))
                {
                    return false;
                }

                if (!WriteList(configWrites_320Text, /*isAscii*/ true, startWritePerc, ref overallWriteIndex))
                {
                    return false;
                }

                // re-set it back to what it was
                RTUfunctions.WriteRawASCII("S1W132," + bytes[0].ToString() + "*");

            }

            return true;
        }
        /// <summary>
        /// In ASCII mode each value is written with an SW command. After 100 ms, the buffered input
        /// is read to clear the reply. The value is then read back with SR, and the write fails
        /// unless the check accepts the reply. Modbus writes use the address minus 1 and depend
        /// only on the library's success result.
        /// </summary>
        private bool WriteList(List<WriteInfo> writes, bool isAscii, int startWritePerc, ref int overallWriteIndex)
        {
            foreach (WriteInfo iWrite in writes)
            {
                bool success = false;

                if (isAscii)
                {
                    string valToWrite = iWrite.values[0];
                    RTUfunctions.WriteRawASCII("SW" + iWrite.registerAddress + "," + valToWrite + "*");
                    System.Threading.Thread.Sleep(100);

                    // Read back to check
                    string readVal = "";
                    RTUfunctions.ReadExistingRawASCII(ref readVal);
                    RTUfunctions.WriteRawASCII("SR" + iWrite.registerAddress + "*");
                    System.Threading.Thread.Sleep(100);
                    RTUfunctions.ReadRawAsciiUntilTerminator(6, ref readVal);
                    readVal = readVal.Trim();
                    readVal = readVal.Replace("\0", "");
                    // Match rules, tried in order: the written text contains the reply. If the
                    // reply has a decimal point, both must be equal as decimals, for example
                    // "1.50" against "1.5". If the written text starts with '0', one zero is
                    // dropped and it is padded to three digits, for example "07" becomes "007".
                    bool match = valToWrite.Contains(readVal);
                    if (!match && readVal.Contains("."))
                    {
                        // evaluate as decimal numbers, ignoring leading zeroes
                        try
                        {
                            decimal d1 = Convert.ToDecimal(valToWrite);
                            decimal d2 = Convert.ToDecimal(readVal);
                            match = d1.Equals(d2);
                        }
                        catch
                        {
                        }
                    }
                    if (!match && valToWrite.Length > 1 && valToWrite[0] == '0')
                    {
                        // maybe the leading zeroes were stripped off.
                        string zeroLessVal = valToWrite.Substring(1, valToWrite.Length - 1);
                        while (zeroLessVal.Length < 3)
                        {
                            zeroLessVal = "0" + zeroLessVal;
                        }
                        match = readVal == zeroLessVal;
                    }
                    if (!match)
                    {
                        return false;
                    }
                }
                else
                {
                    UInt16 regAddress = 0; // WE USE 0 BASED ADDRESS
                    if (!UInt16.TryParse(iWrite.registerAddress, out regAddress))
                        return false;

                    if (iWrite.registerType == RegType.TXT)
                    {
                        // Text values go to WriteTextRegisters. Other types are first turned into
                        // register words by GetValuesForModbusWrite and written as one block.
                        success = TcpRtuWrap.WriteTextRegisters(iWrite.values[0], regAddress - 1);
                    }
                    else
                    {
                        UInt16[] bytes = iWrite.GetValuesForModbusWrite();
                        success = TcpRtuWrap.WriteRegisterBlock(regAddress - 1, bytes.Length, bytes);
                    }
                    if (!success)
                    {
                        return false;
                    }
                }

                int totalRegs = macroWrites.Count + configWrites.Count + configWrites_320Text.Count;
                // Worked example: with startWritePerc 10, overallWriteIndex 5 and 20 macro plus
                // config writes, 5/20 × 90 + 10 = 32.5, rounded up to 33. The index is read before
                // it is incremented, so the first write reports exactly startWritePerc. The total
                // also counts the 320 text writes. The clamp below holds the value at 100.
                decimal overallPerc = (decimal)overallWriteIndex++ / (decimal)totalRegs;
                overallPerc *= (100 - startWritePerc);
                overallPerc += startWritePerc;
                int newPerc = (int)Math.Ceiling(overallPerc);

                if (newPerc > 100)
                {
                    newPerc = 100;
                }
                if (newPerc < startWritePerc)
                {
                    newPerc = startWritePerc;
                }

                bgwWrite.ReportProgress(newPerc);
            }

            return true;
        }

        private void bgwWrite_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            EmitPercentage(e.ProgressPercentage);
        }
        /// <summary>
        /// An exception thrown inside DoWork reaches here as e.Error and is reported as
        /// PARSING_FILE, unless a more specific error was already set.
        /// </summary>
        private void bgwWrite_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null && error == ERRORS.NULL)
            {
                error = ERRORS.PARSING_FILE;
            }
            if (error != ERRORS.NULL)
            {
                EmitError(error);
            }
            else
            {
                // e.Result is read only when no error is set. Every cancel path in bgwWrite_DoWork
                // sets error, and RunWorkerCompletedEventArgs.Result throws when the work was
                // cancelled.
                List<string> morePaths = (List<string>)e.Result;

                //start again with more macros to write
                if (morePaths.Count >= 1)
                {
                    StartWrite(morePaths);
                }
                else
                {
                    Complete(!e.Cancelled);
                }
            }
        }

        /// <summary>
        /// Writes seven registers from 8237 in the order seconds, minutes, hours, day of week, day
        /// of month, month, year. DayOfWeek counts from Sunday as 0, and the year is stored as an
        /// offset from 2000, so 2024 becomes 24.
        /// </summary>
        private bool SyncTime(DateTime dt)
        {
            int address = 8237;

            UInt16 sec = (UInt16)dt.Second;
            UInt16 min = (UInt16)dt.Minute;
            UInt16 hour = (UInt16)dt.Hour;
            UInt16 day = (UInt16)dt.Day;
            UInt16 dayweek = ((UInt16)dt.DayOfWeek);
            UInt16 month = (UInt16)dt.Month;
            UInt16 year = (UInt16)dt.Year;

            //convert to dumb metering time
            year -= 2000;

            UInt16[] toWrite = {sec, 
                                min, 
                                hour, 
                                dayweek, 
                                day, 
                                month,
                                year};

            return TcpRtuWrap.WriteRegisterBlock(address, 7, toWrite);
        }

        /// <summary>
        /// Turns local time into UTC by subtracting the local offset, then adds a fixed offset for
        /// the chosen zone: Auckland +12 h, Sydney +10 h, Perth +8 h. No daylight-saving shift is
        /// applied. Any other timeZone value, including NULL, returns the default DateTime.
        /// </summary>
        private DateTime GetTime()
        {
            DateTime now = DateTime.Now;

            TimeZone localZone = TimeZone.CurrentTimeZone;
            TimeSpan currentOffset = localZone.GetUtcOffset(now);
            DateTime utc = now - currentOffset;

            DateTime newTimeZone = new DateTime();
            switch (timeZone)
            {
                case SyncTimeZone.AUCKLAND:
                    newTimeZone = utc + (new TimeSpan(12, 0, 0));
                    break;
                case SyncTimeZone.SYDNEY:
                    newTimeZone = utc + (new TimeSpan(10, 0, 0));
                    break;
                case SyncTimeZone.PERTH:
                    newTimeZone = utc + (new TimeSpan(8, 0, 0));
                    break;
            }

            return newTimeZone;
        }
        #endregion

    }
}
