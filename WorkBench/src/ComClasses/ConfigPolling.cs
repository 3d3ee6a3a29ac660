/*
 * Polls a connected device for live values on a BackgroundWorker and keeps the results in public
 * fields and graph lists for the UI to read. StartPolling stops any running pass and starts a new
 * one; DoWork checks the application state, re-checks or re-discovers the device through
 * ConnectionIsValid, then runs WorkBenchPolling, which reads only the sections for the current tab
 * except on a full read. Each completed pass advances curValReadIndex through 0 to 5, and a pass
 * that starts at 5 reads every section, so one pass in six is full. CancelBGWandWaitForExit sets
 * abortBW, which the polling steps check between reads to stop a pass early. Statix.device,
 * Statix.appState and other Statix members are read and replaced here as shared global state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;

using Define.ModbusMaster;
using Define.ProductInfo;
using Define.Utilities;
using Define.UICommon;

using WorkBench.DataClasses;
using WorkBench.DataLogReader;
using WorkBench.RegMaps;

namespace WorkBench.ComClasses
{
    public class ConfigPolling
    {
        #region global variables

        /// <summary>
        /// Result of the last pass: DoWork sets it to false when the connection check fails and to
        /// the WorkBenchPolling result otherwise, and leaves it unchanged when the app is neither
        /// connected nor searching.
        /// </summary>
        public bool success = true;

        /// <summary>
        /// Reads the device log's write pointer into logPosition on logging-tab or full-read
        /// passes.
        /// </summary>
        private WorkBench.DataLogReader.DataLogHelper dataLogHelper = new WorkBench.DataLogReader.DataLogHelper();

        /// <summary>
        /// Runs one polling pass per RunWorkerAsync call; its handlers are hooked up in the
        /// constructor.
        /// </summary>
        private BackgroundWorker bwPoll = new BackgroundWorker();
        /// <summary>
        /// Set while CancelBGWandWaitForExit waits and cleared once the wait ends; the polling
        /// steps check it between reads to end a pass early.
        /// </summary>
        private bool abortBW = false;
        /// <summary>
        /// Pass counter advanced in RunWorkerCompleted; any pass that starts with it above
        /// fullReadThreshold reads every section regardless of the tab.
        /// </summary>
        private int curValReadIndex = 0;
        /// <summary>
        /// With 4, the counter runs 0,1,2,3,4,5 and then wraps, so the full read happens at 5, once
        /// every six passes.
        /// </summary>
        private int fullReadThreshold = 4;

        /// <summary>
        /// Graph history caps: each value list is trimmed from the front to at most 50 entries, so
        /// the oldest values are dropped first.
        /// </summary>
        private const int inputGraphCountLimit = 50;
        private const int retransGraphCountLimit = 50;

        /// <summary>
        /// Write pointer of the device log, read by the logging step of WorkBenchPolling.
        /// </summary>
        public int logPosition = 0;

        /// <summary>
        /// Raw reading for the selected input channel, filled by whichever read path runs for the
        /// device family.
        /// </summary>
        public string stRawVal_IM = "";
        /// <summary>
        /// Filled only by the transmitter read path.
        /// </summary>
        public bool noLoopPower = false;
        /// <summary>
        /// The DP and character arrays are filled by the Merlin Sentry reads and by
        /// AssignSimulatorValues; ResetValues replaces them with new arrays, so a caller holding an
        /// old reference keeps the old contents.
        /// </summary>
        public bool[] newDP = new bool[4];
        public bool[] curAssignedDP = new bool[4];
        public string[] arrstNewChars = new string[4];
        public string[] arrstAssignedChars = new string[4];
        public bool[] spActive_MerlinSentry = new bool[2];
        public string stProcVal = "";
        /// <summary>
        /// Integer reading from the device divided by 1000; for example, 12345 becomes 12.345.
        /// </summary>
        public decimal analogOutputVal = 0;
        public string newDeviceSerial = "";
        /// <summary>
        /// Cleared at the start of every ConnectionIsValid call and set only when the device probe
        /// finds a different type or serial.
        /// </summary>
        public bool newDeviceDiscovered = false;
        /// <summary>
        /// Graph histories: every device path uses the Ch1 lists, and only the P2P path fills the
        /// Ch2 lists.
        /// </summary>
        public List<decimal> listdecInputVals_Ch1 = new List<decimal>();
        public List<decimal> listdecInputVals_Ch2 = new List<decimal>();
        public List<decimal> listdecOutputVals_Ch1 = new List<decimal>();
        public List<decimal> listdecOutputVals_Ch2 = new List<decimal>();

        //CONFIG LOCK RESETTING
        private ushort configLockTimeInSec = 20;
        /// <summary>
        /// Time of the last keep-alive write; null until the first one, which makes the first
        /// keep-alive also write the PC ID.
        /// </summary>
        private DateTime? dtLastTimeConfigLockWasReset = null;
        #endregion global variables

        #region constructor/destructor

        /// <summary>
        /// Cancellation support is enabled because CancelAsync throws without it; ResetValues then
        /// clears the graph lists and arrays.
        /// </summary>
        public ConfigPolling()
        {
            bwPoll.DoWork += new DoWorkEventHandler(bwPollCurVals_DoWork);
            bwPoll.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwPollCurVals_RunWorkerCompleted);
            bwPoll.WorkerSupportsCancellation = true;

            ResetValues();
        }
        #endregion constructor/destructor

        #region methods
        /// <summary>
        /// Clears the graph histories and display state; analogOutputVal, stProcVal, logPosition,
        /// newDeviceSerial and the setpoint flags keep their values.
        /// </summary>
        public void ResetValues()
        {
            listdecInputVals_Ch1.Clear();
            listdecInputVals_Ch2.Clear();
            listdecOutputVals_Ch1.Clear();
            listdecOutputVals_Ch2.Clear();

            stRawVal_IM = "";
            noLoopPower = false;
            newDP = new bool[4];
            curAssignedDP = new bool[4];
            arrstNewChars = new string[4];
            arrstAssignedChars = new string[4];
        }

        /// <summary>
        /// Fills the display fields with fixed values in place of device reads. For Merlin Sentry,
        /// the decimal-point flag index is 3 minus inputDP after clamping it to 4: inputDP 1 sets
        /// newDP[2], 3 sets newDP[0], and 0 or 4 leaves all flags false.
        /// </summary>
        public void AssignSimulatorValues(int inputDP)
        {
            if (Statix.device.isMerlinSentry)
            {
                newDP = new bool[4];
                if (inputDP != 0)
                {
                    if (inputDP > 4)
                        inputDP = 4;

                    int stmDp = 4 - inputDP - 1;
                    for (int i = 0; i < 4; i++)
                        newDP[i] = (i == stmDp);
                }
                arrstNewChars = new string[] { "1", "2", "3", "4" };
            }

            // Scale 3 makes this 5678 / 1000 = 5.678, the same thousandths scaling the live output
            // reads apply.
            analogOutputVal = new decimal(5678, 0, 0, false, 3);
        }
        #endregion methods

        #region events

        // Declare the event using EventHandler<T>
        public event EventHandler<EventArgs<bool>> Completed;

        /// <summary>
        /// In simulator mode this returns true without starting a pass. Otherwise it first waits
        /// for any running pass to stop, because RunWorkerAsync throws while the worker is busy;
        /// any exception gives false.
        /// </summary>
        public bool StartPolling(ConfigPollingInfo configPollingInfo)
        {
            if (Statix.isSimMode)
                return true;

            try
            {
                if (!CancelBGWandWaitForExit())
                    return false;

                bwPoll.RunWorkerAsync(configPollingInfo);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uses the same cancel-and-wait that StartPolling runs before each start.
        /// </summary>
        public bool CancelPolling()
        {
            return CancelBGWandWaitForExit();
        }

        /// <summary>
        /// True from RunWorkerAsync until the worker's completion has been processed.
        /// </summary>
        public bool isBusy
        {
            get
            {
                return bwPoll.IsBusy;
            }
        }

        /// <summary>
        /// Sets abortBW, requests cancellation, then waits up to 500 × 50 ms, about 25 s, for the
        /// worker to go idle. When the worker was started from the UI thread, IsBusy clears only
        /// once its posted completion runs on that thread, so Application.DoEvents keeps the
        /// message loop moving during the wait. abortBW is cleared afterwards so the next pass runs
        /// in full.
        /// </summary>
        private bool CancelBGWandWaitForExit()
        {
            try
            {
                abortBW = true;
                bwPoll.CancelAsync();

                int timeout = 0;
                while (bwPoll.IsBusy && (timeout < 500))
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                    timeout++;
                }
                abortBW = false;
                if (timeout < 500)
                    return true;

                
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion events

        #region background worker
        /// <summary>
        /// Runs on the worker thread. It polls only in the CONNECTED or SEARCHING state, and on
        /// success it returns the same info object as e.Result.
        /// </summary>
        private void bwPollCurVals_DoWork(object sender, DoWorkEventArgs e)
        {
            ConfigPollingInfo info = (ConfigPollingInfo) e.Argument;

            if (Statix.appState != APPSTATE.CONNECTED && Statix.appState != APPSTATE.SEARCHING)
            { /* do nothing */ }
            else
            {
                //make sure the connection is still valid
                if (!ConnectionIsValid())
                {
                    success = false;
                }
                else
                {
                    bool cancel = false;
                    // The cancel flag is local to this call; an early stop reaches the caller only
                    // as a true result.
                    success = WorkBenchPolling(info, ref cancel);
                    e.Result = info;
                }
            }
        }

        /// <summary>
        /// Runs after every pass, including failed or skipped ones, so the full-read counter
        /// advances even when nothing was read.
        /// </summary>
        private void bwPollCurVals_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (curValReadIndex > fullReadThreshold)
                curValReadIndex = 0;
            else
                curValReadIndex++;

            if (Completed != null)
                Completed(this, new EventArgs<bool>(e.Cancelled));
        }

        #endregion background worker

        #region connection methods
        /// <summary>
        /// Returns whether the device can be polled, updating Statix.appState and possibly
        /// Statix.device on the way. A connected device that stops answering drops to SEARCHING.
        /// While searching, or when a complete re-read is forced, the device is probed and its
        /// serial is read into newDeviceSerial. Statix.device is replaced and InitialRead runs only
        /// when the re-read is forced or a different device was found; otherwise the existing
        /// object is kept and the probe object is discarded.
        /// </summary>
        private bool ConnectionIsValid()
        {
            //default to false as new 
            newDeviceDiscovered = false;
            if (Statix.appState == APPSTATE.CONNECTED)
            {
                //test to see if we are still connected to Device
                if (!Statix.device.TestConnectionIsStillActive())
                {
                    Statix.appState = APPSTATE.SEARCHING;
                    return false;
                }
            }

            if (Statix.device.forceCompleteReread || Statix.appState == APPSTATE.SEARCHING)
            {
                //
                // Check if we found a different device from before
                //
                DeviceType prevDeviceType = Statix.device.deviceType;

                //prepare to start the device creation process
                WorkBench.DataClasses.Device tempDevice = null;
                StampProductInfo prodInfo = new StampProductInfo();

                // If no device answers the probe, the state is left as it was, so a search goes on
                // at the next pass.
                if (!Config_ReadWrites.TestForWorkBenchDevices(ref prodInfo))
                {
                    return false;
                }

                tempDevice = new WorkBench.DataClasses.Device(prodInfo);

                if (!tempDevice.GetSerialNumberFromDevice(ref newDeviceSerial))
                {
                    Statix.appState = APPSTATE.SEARCHING;
                    return false;
                }

                //check to see if we discovered a different device type with the same serial number, or a device with a new serial number
                if (prevDeviceType != tempDevice.deviceType ||
                    (Statix.device.isP2P && newDeviceSerial != Statix.device.meshIDString) ||
                    (newDeviceSerial != Statix.device.serial))
                {
                    // Any one of these counts as a new device: a changed type, a P2P device whose
                    // serial differs from its mesh ID string, or a serial that differs from the
                    // stored one.
                    newDeviceDiscovered = true;
                }

                //data to be populated by the InitialRead
                if (Statix.device.forceCompleteReread || newDeviceDiscovered)
                {
                    // Copies the forced-reread flag onto the replacement, because the next line
                    // discards the old object that holds it.
                    tempDevice.forceCompleteReread = Statix.device.forceCompleteReread;

                    Statix.device = tempDevice;

                    string readMessage = "";
                    // A failed initial read drops back to SEARCHING, so the next pass probes
                    // again.
                    if (!Statix.device.InitialRead(ref readMessage))
                    {
                        Statix.appState = APPSTATE.SEARCHING;
                        return false;
                    }
                }

                // Also reached when a search finds the same device again; then only the state
                // changes.
                Statix.appState = APPSTATE.CONNECTED;
                //success
                return true;
            }

            // Reached when the device is connected, the connection test passed and no re-read is
            // forced.
            return Statix.appState == APPSTATE.CONNECTED;
        }
        #endregion connection methods

        #region toolbox polling methods
        /// <summary>
        /// Sends a pass to the Merlin Sentry, transmitter or P2P read path by device family,
        /// checked in that order; other devices read nothing and return true. abortBW sets cancel
        /// only after the chosen path has finished.
        /// </summary>
        private bool ToolBoxPolling(ConfigPollingInfo info, ref bool cancel)
        {
            DateTime dtStart = DateTime.Now;

            if (Statix.device.isMerlinSentry)
            {
                if (!Polling_MerlinSentry(info)) return false;
            }
            else if (Statix.device.isTransmitter)
            {
                if (!Polling_Transmitters(info)) return false;
            }
            else if (Statix.device.isP2P)
            {
                if (!Polling_P2P(info)) return false;
            }

            if (abortBW)
                cancel = true;

            TimeSpan ts = DateTime.Now - dtStart;

            return true;
        }

        /// <summary>
        /// Reads the display value, decimal-point flags, characters and setpoint flags in one call,
        /// then divides the value by 10 to the first channel's decimal places; for example, "1234"
        /// with 2 places becomes 12.34. A value that does not parse is left out of the graph and
        /// does not fail the pass.
        /// </summary>
        private bool Polling_MerlinSentry(ConfigPollingInfo info)
        {
            // read the card registers
            string inputVal = "";
            if (!Config_ReadWrites.ReadDispValue_MerlinSentry(ref inputVal, ref newDP,
                ref arrstNewChars, ref spActive_MerlinSentry))
                return false;

            decimal decInputVal = 0;
            if (decimal.TryParse(inputVal, out decInputVal))
            {
                int dp = Statix.device.listIMdata[0].decimalPlaces;
                var scalar = (decimal)Math.Pow(10, dp);
                decInputVal = decInputVal / scalar;
                listdecInputVals_Ch1.Add(decInputVal);
            }

            // The extra read of the current, process and raw values runs only when the scaling
            // panel is shown and the channel uses two-point scaling. It overwrites inputVal, which
            // has already been used.
            if (info.pnlScalingOffsetsVisible)
            {
                IMDataClass imData = DataClassHelper.GetMostRecentIMdata(info.inputsChannel, Statix.device, Statix.deviceAlt);
                if (imData.scaleOffsetType == ScaleOffsetType.TWOPOINT_CUSTOM ||
                    imData.scaleOffsetType == ScaleOffsetType.TWOPOINT_INIT)
                {
                    if (!Config_ReadWrites.ReadCurVals_MerlinSentry(ref inputVal, ref stProcVal, ref stRawVal_IM))
                        return false;
                }
            }

            int outputValInt = 0;
            if (!Config_ReadWrites.ReadAO_MerlinSentry(ref outputValInt))
                return false;

            analogOutputVal = (decimal)outputValInt / 1000;
            listdecOutputVals_Ch1.Add(analogOutputVal);

            while (listdecInputVals_Ch1.Count > inputGraphCountLimit)
                listdecInputVals_Ch1.RemoveAt(0);

            while (listdecOutputVals_Ch1.Count > inputGraphCountLimit)
                listdecOutputVals_Ch1.RemoveAt(0);

            return true;
        }

        /// <summary>
        /// Reads the result values and the loop-power flag, then rewrites the first channel's
        /// currentValue in place as a scaled, formatted string. The default decimal places come
        /// from the sensor type and range: with 2, a reading of 1234 becomes 12.34 and is formatted
        /// with "0.00".
        /// </summary>
        private bool Polling_Transmitters(ConfigPollingInfo info)
        {
            //normal read
            if (!Config_ReadWrites.ReadResultVal_Transmitters(ref Statix.device.listIMdata) ||
                !Config_ReadWrites.ReadStatusFlagsForLoopPower(ref noLoopPower))
                return false;

            //shift the decimal point
            int defaultDP = 0;
            IMDataClass.GetDefaultDPFromSensorTypeAndRange(Statix.device,
                Statix.device.listIMdata[0].sensorType,
                Statix.device.listIMdata[0].sensorRange, ref defaultDP);

            var scalar = (decimal)Math.Pow(10, defaultDP);
            var curVal = Convert.ToDecimal(Statix.device.listIMdata[0].currentValue);
            curVal = curVal / scalar;

            string formatStr = "0";
            if (defaultDP > 0)
                formatStr += ".";
            for (int j = 0; j < defaultDP; j++)
                formatStr += "0";
            
            // For TC and RTD sensors the code treats the read value as Fahrenheit and converts it
            // when the channel is set to Celsius, so the graph and the string both hold the
            // converted value.
            if (Statix.device.listIMdata[0].sensorType == SensorType.TC ||
                Statix.device.listIMdata[0].sensorType == SensorType.RTD)
            {
                if (Statix.device.listIMdata[0].tempScaleIsCelcius)
                    curVal = MyConvert.FahrenheitToCelcius(curVal);
            }

            // Because currentValue is overwritten, later steps, including the stRawVal_IM copy
            // below, see the scaled value.
            Statix.device.listIMdata[0].currentValue = curVal.ToString(formatStr);

            listdecInputVals_Ch1.Add(curVal);

            int outputValInt = 0;
            // The output reading depends on the first channel's output mode.
            if (!Config_ReadWrites.ReadAO_Transmitters(ref outputValInt, Statix.device.listIMdata[0].outputMode))
                return false;

            analogOutputVal = (decimal)outputValInt / 1000;
            listdecOutputVals_Ch1.Add(analogOutputVal);

            // Remove data from graph if the list size is to large
            while (listdecInputVals_Ch1.Count > inputGraphCountLimit)
                listdecInputVals_Ch1.RemoveAt(0);

            while (listdecOutputVals_Ch1.Count > retransGraphCountLimit)
                listdecOutputVals_Ch1.RemoveAt(0);

            // An unknown channel number returns -1 and leaves stRawVal_IM unchanged.
            int imIndex = Statix.device.GetIMdataIndexUsingChanNum(info.inputsChannel);
            if (imIndex != -1)
                stRawVal_IM = Statix.device.listIMdata[imIndex].currentValue;

            return true;
        }

        /// <summary>
        /// Reads the raw display values for all channels, keeps the selected channel's unscaled
        /// string, and updates the cold junction values. Each channel then gets a scaled value and
        /// a 4000–20000 output value. When channels 0 and 1 both produce an output, the two are
        /// graphed and written back to the device as one register block.
        /// </summary>
        private bool Polling_P2P(ConfigPollingInfo info)
        {
            //normal read
            if (!Config_ReadWrites.ReadRawDisp_P2P(ref Statix.device.listIMdata))
                return false;

            // Taken before the loop below rewrites currentValue, so it holds the unscaled string.
            int imIndex = Statix.device.GetIMdataIndexUsingChanNum(info.inputsChannel);
            if (imIndex != -1)
                stRawVal_IM = Statix.device.listIMdata[imIndex].currentValue;

            if (!Config_ReadWrites.ReadAndWriteColdJunction_P2P(Statix.device.listIMdata))
                return false;

            //data
            var datamA = new ushort[Statix.device.listIMdata.Count];
            for (int i = 0; i < Statix.device.listIMdata.Count; i++)
            {
                IMDataClass im = Statix.device.listIMdata[i];

                // A channel with no reading is skipped and keeps an output of 0, which later stops
                // the write.
                if (im.currentValue == string.Empty)
                    continue;

                //shift the decimal place based on number of places IM devices currently allow
                decimal currentValue_asDisplayed = Convert.ToDecimal(im.currentValue);
                // Two forms are kept: currentValue_TRUE, with the channel's decimal places
                // applied, for display and the graph, and currentValue_asDisplayed, without them,
                // for the output mapping.
                decimal currentValue_TRUE = Convert.ToDecimal(Helper.FormatValStringWithDP(im.currentValue, im.decimalPlaces));

                //the Slope and Offset on BE1's are now done on the Input side.
                currentValue_TRUE *= (decimal)im.scalar;
                currentValue_asDisplayed *= (decimal)im.scalar;

                // The offset is stored without its decimal point, so the true value gets it
                // divided by 10^places and the unshifted value gets it whole; with 1 place, an
                // offset of 5 adds 0.5 and 5.
                decimal decOffset = (decimal)im.offset / (decimal)Math.Pow(10, im.decimalPlaces);
                currentValue_TRUE += decOffset;
                currentValue_asDisplayed += (decimal)im.offset;

                // With 2 places the format is "0.00"; with 0 places it is "0".
                string formatStr = "0";
                if (im.decimalPlaces > 0)
                {
                    formatStr += ".";
                    for (int j = 0; j < im.decimalPlaces; j++)
                        formatStr += "0";
                }
                im.currentValue = currentValue_TRUE.ToString(formatStr);

                // Only the first two channels are graphed.
                if (i == 0)
                {
                    listdecInputVals_Ch1.Add(currentValue_TRUE);
                    while (listdecInputVals_Ch1.Count > inputGraphCountLimit)
                        listdecInputVals_Ch1.RemoveAt(0);
                }
                else if (i == 1)
                {
                    listdecInputVals_Ch2.Add(currentValue_TRUE);
                    while (listdecInputVals_Ch2.Count > inputGraphCountLimit)
                        listdecInputVals_Ch2.RemoveAt(0);
                }

                //use the values as they are expected to be displayed to output back as mA
                int zeroOut_confNum = 4000;
                int fullOut_confNum = 20000;

                // The input range ends are shifted by the same decimal places so they match
                // currentValue_asDisplayed; for example, 100.0 with 1 place becomes 1000.
                int zeroIn_confNum = (int)((decimal)im.output_zeroIn * (decimal)Math.Pow(10, im.decimalPlaces));
                int fullIn_confNum = (int)((decimal)im.output_fullIn * (decimal)Math.Pow(10, im.decimalPlaces));

                // An empty input range would divide by zero, so that channel's output stays 0.
                if (zeroIn_confNum != fullIn_confNum)
                {
                    //scale the math before scaling the unshifted decimal point
                    decimal scale = (decimal)(fullOut_confNum - zeroOut_confNum) / (fullIn_confNum - zeroIn_confNum);

                    //value returned
                    int intercept = (int)Math.Ceiling(fullOut_confNum - ((decimal)fullIn_confNum * scale));

                    //value giving
                    var y = currentValue_asDisplayed * scale;
                    // Maps the input range linearly onto 4000–20000. With confNums 0 and 1000,
                    // scale is 16000 / 1000 = 16 and the intercept is ceil(20000 − 16000) = 4000,
                    // so a value of 500 gives 500 × 16 + 4000 = 12000.
                    y += intercept;

                    //make sure they never get over the max or under the min, decouple them from each other
                    if (y > 20000) y = 20000;
                    if (y < 4000) y = 4000;

                    // Convert.ToUInt16 rounds the decimal to the nearest whole number.
                    datamA[i] = Convert.ToUInt16(y);
                }
            }
            
            //now we should have output_fullInOut and output_zeroInOut filled, so display them somewhere!!
            if (datamA[0] != 0 && datamA[1] != 0)
            {
                // Divided by 1000 for the graph, so 12000 becomes 12.000.
                decimal datamA1 = (decimal)(datamA[0]) / 1000.0m;
                decimal datamA2 = (decimal)(datamA[1]) / 1000.0m;

                listdecOutputVals_Ch1.Add(datamA1);
                while (listdecOutputVals_Ch1.Count > retransGraphCountLimit)
                    listdecOutputVals_Ch1.RemoveAt(0);

                listdecOutputVals_Ch2.Add(datamA2);
                while (listdecOutputVals_Ch2.Count > retransGraphCountLimit)
                    listdecOutputVals_Ch2.RemoveAt(0);

                // analogOutputVal follows the selected channel; any other channel string leaves it
                // unchanged.
                if (info.inputsChannel == "1")
                    analogOutputVal = datamA1;
                else if (info.inputsChannel == "2")
                    analogOutputVal = datamA2;

                // The station ID is set on the shared wrapper and is not restored in this method.
                TcpRtuWrap.stationID = 201;
                int addr = 3020;
                int numRegs = 4;

                //add both channel values
                ushort[] data = new ushort[numRegs];
                // In the four-register block at 3020, register 0 holds the second channel's output
                // and register 2 holds the first channel's; registers 1 and 3 are written as 0.
                data[2] = datamA[0];
                ushort value = datamA[1];
                data[0] = value;
                if (!TcpRtuWrap.WriteRegisterBlock(addr, numRegs, data))
                    return false;
            }

            return true;
        }
        #endregion toolbox polling methods

        #region workbench polling method
        /// <summary>
        /// Reads the current tab's section, or every section when curValReadIndex is above the
        /// threshold, in a fixed order: config lock keep-alive, pending writes, Dynamic DNS reset,
        /// log pointer, inputs, DI, TOT, RETRANS, setpoints, relays, remote I/O, then modem and
        /// WiFi. A failed read ends the pass with false. A set abortBW ends it with cancel set and
        /// a true result, keeping whatever was already read.
        /// </summary>
        private bool WorkBenchPolling(ConfigPollingInfo info, ref bool cancel)
        {
            DateTime dtStart = DateTime.Now;

            #region CONFIG LOCK RESETTING

            //if we are on the data viewer page we don't need to keep the config lock alive.
            //if we are not on the dataviewer page, then keep the config lock alive.
            // only if Zen device is at least version 8.06
            if (info.currTab != Tab.DATAVIEWER && Statix.device.isZenVersionAtLeast806)
            {
                // reset the config lock timer
                if (!TcpRtuWrap.WriteRegisterBlock(RegMap_Zen16.calibrationLockTimer, 1, new ushort[] { configLockTimeInSec }))
                {
                    return false;
                }

                // fyi:
                // we need to avoid incrementing the local revision number until there is a reason.  (ie. write data)
                // but the 9200 will return a valid pcid here and it will cause us to increment
                if ((dtLastTimeConfigLockWasReset == null ||
                    DateTime.Now > ((DateTime)dtLastTimeConfigLockWasReset + new TimeSpan(0, 0, configLockTimeInSec))))
                {
                    // The PC ID is written on the first keep-alive, or when more than
                    // configLockTimeInSec passed since the previous one. The time is updated on
                    // every pass, so steady polling writes it only once.
                    if (!TcpRtuWrap.WriteTextRegisters(info.pcID, RegMap_Zen16.lastCalibratedPCID))
                    {
                        return false;
                    }

                }

                dtLastTimeConfigLockWasReset = DateTime.Now;
            }
            #endregion

            //SET PENDING VALUES FOR ALL TAGS
            if (!Statix.device.SetPendingValues())
                MyMessageBox.Show("Error setting value", MyMessageBox.Icons.CROSS);

            //RESET THE DDNS STATE IF THIS FLAG HAS BEEN SET
            if (info.modemWiFiDynDNSResetPending.flag)
            {
                // The flag is cleared before the reset is tried, so a failed reset is reported but
                // not retried.
                info.modemWiFiDynDNSResetPending.flag = false;
                WorkBench.DataClasses.PluginBase plugin = Statix.device.pluginBase;
                if (!plugin.ResetDynDNS())
                {
                    MyMessageBox.Show("Error resetting Dynamic DNS State", MyMessageBox.Icons.CROSS);
                }
            }

            #region DATA LOGGING

            //read the write pointer for every read so we may calculate the logging frequency as time goes by.
            if (info.currTab == Tab.LOGGING ||
                curValReadIndex > fullReadThreshold)
            {
                if (!dataLogHelper.GetWritePointerFromDevice(ref logPosition)) return false;

                Statix.device.ReadTimeAndSetDiff();
            }
            #endregion

            #region INPUTS

            if (info.currTab == Tab.INPUTS ||
                info.currTab == Tab.FIELD_INPUTS ||
                curValReadIndex > fullReadThreshold)
            {
                // On the field inputs tab, the values are read into Statix.fieldDevice's list
                // instead of the main device's.
                Device deviceSource = (info.currTab == Tab.FIELD_INPUTS) ? Statix.fieldDevice : Statix.device;

                if (!Config_ReadWrites.ReadCurrentDisplayForAllIM(ref deviceSource.listIMdata))
                    return false;

                if (abortBW) { cancel = true; return true; }

                // The raw value is read for the channel number parsed from info.inputsChannel.
                if (!Config_ReadWrites.ReadRaw_AtoD_ValueFromIM(ref stRawVal_IM, Convert.ToInt32(info.inputsChannel)))
                    return false;
            }
            
            //sometimes we get cancelled between reads, check again before reading any more values
            if (abortBW)
            {
                cancel = true;
                return true;
            }

            #endregion inputs

            #region DI
            if (info.currTab == Tab.DI ||
                curValReadIndex > fullReadThreshold)
            {
                if (!Config_ReadWrites.ReadCurrentVal_AllDI(ref Statix.device.listDIdata))
                    return false;

                if (abortBW) { cancel = true; return true; }

                byte statusByte = 0;
                if (!Config_ReadWrites.ReadDIstatusByte(ref statusByte))
                    return false;

                // Entry i takes the state Helper.IsBitSet reports for position i of the status
                // byte, so the list order has to match the bit map below.
                for (int i = 0; i < Statix.device.listDIdata.Count; i++)
                {
                    //Status Byte bit mapping:
                    //7 : RELAY 8 status
                    //6 : RELAY 7 status
                    //5 : RELAY 6 status
                    //4 : RELAY 5 status
                    //3 : DI 4 status
                    //2 : DI 3 status
                    //1 : DI 2 status
                    //0 : DI 1 status
                    Statix.device.listDIdata[i].currentState = (Helper.IsBitSet(i, statusByte));
                }


                if (abortBW) { cancel = true; return true; }
            }
            #endregion DI

            #region TOT

            if (info.currTab == Tab.TOT ||
                curValReadIndex > fullReadThreshold)
            {
                if (!Config_ReadWrites.ReadCurrentVal_AllTot(ref Statix.device.listTotData))
                    return false;
            }
            #endregion TOT

            if (abortBW) { cancel = true; return true; }

            #region RETRANS

            if (info.currTab == Tab.RETRANS ||
                curValReadIndex > fullReadThreshold)
            {
                if (!Config_ReadWrites.ReadCurrentVal_AllAO(ref Statix.device.listAOData))
                    return false;
            }
            #endregion RETRANS

            if (abortBW) { cancel = true; return true; }

            if (info.currTab == Tab.SETPOINTS ||
                curValReadIndex > fullReadThreshold)
            {
                    if (!Config_ReadWrites.ReadCurrentVal_SPs(ref Statix.device.listSPdata))
                        return false;
            }

            if (abortBW)
            {
                cancel = true;
                return true;
            }

            // Relays are read only on devices that pass the version check, even on a full read.
            if (Statix.device.isZenVersionAtLeast806 &&
                (info.currTab == Tab.RELAYS || curValReadIndex > fullReadThreshold))
            {
                if (!Statix.device.ReadAllCurVal_Relays())
                    return false;
            }

            if (abortBW)
            {
                cancel = true;
                return true;
            }

            #region RemoteIO

            //READ THE LINK STATUS
            if (Statix.device.customMacroType == CustomMacro.REMOTEIO_CONTROL &&
                (info.currTab == Tab.REMOTEIO || curValReadIndex > fullReadThreshold))
            {
                if (!Statix.device.remIOData.ReadRemoteIO_Status())
                    return false;
            }

            if (abortBW)
            {
                cancel = true;
                return true;
            }

            //READ THE CONNECTED STATUS OF ALL DEVICES
            if (Statix.device.customMacroType == CustomMacro.REMOTEIO_CONTROL)
            {
                // Link status is read on every pass for remote I/O devices, not only on that tab
                // or on a full read.
                if (!Statix.device.remIOData.ReadRemoteIO_LinkStatus())
                    return false;
            }
            #endregion RemoteIO

            #region Modem & Wifi stuff
            // periodically read modem/wifi stuff
            if (Statix.device.baseMacro == BaseMacro.MODEM ||
                Statix.device.baseMacro == BaseMacro.WIFI ||
                Statix.device.baseMacro == BaseMacro.XPORT_PRO)
            {
                // Modem and WiFi devices also read signal strength; all three kinds read the
                // Dynamic DNS mode and the MQTT status.
                PluginBase plugin = Statix.device.pluginBase;

                if (Statix.device.baseMacro == BaseMacro.MODEM ||
                    Statix.device.baseMacro == BaseMacro.WIFI)
                {
                    if (!plugin.signalStrength.ReadValue())
                        return false;
                }

                if (!plugin.dynDNSModeStatus.ReadValue())
                    return false;

                if (!plugin.ReadMqttStatus())
                    return false;

                // Port 1 IP settings are read for XPORT_PRO, or for WiFi with a dynamic IP mode; a
                // missing port or missing port data fails the pass.
                if (Statix.device.baseMacro == BaseMacro.XPORT_PRO ||
                    (Statix.device.baseMacro == BaseMacro.WIFI && Statix.device.wifiData.ipMode.value == IP_Mode.DYNAMIC))
                {
                    //get the port from the list
                    Port port = Statix.device.GetPortUsingNum(1);

                    //get reg addresses and read from the device
                    if (port == null || port.xportData == null || !port.xportData.ReadPort1IPSettings())
                        return false;
                }
            }

            #endregion Modem & Wifi stuff

            //mark the end of this polling request
            TimeSpan ts = DateTime.Now - dtStart;

            return true;
        }
        #endregion wb polling method
    }

    
}
