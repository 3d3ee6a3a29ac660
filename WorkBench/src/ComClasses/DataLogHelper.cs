/*
 * Reads a device's circular data log over Modbus and turns each entry into a timestamped list of
 * formatted values. GenInit and ReadInfoRegister gather the per-channel decimal places and the
 * field layout that ProcessLogData needs. InitPoll compares the device pointers with the read
 * pointer saved in the database to work out how many new entries there are and whether the log has
 * wrapped. Four background workers then fetch entries through PollLogData, which moves the shared
 * currentRP and fills the shared dataLogCollection, while progress and time remaining are
 * published through fields and events. Static helpers read and write the RRP, WP and RP pointer
 * registers, map source registers to channels and check SD card state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Data.SQLite;
using System.Windows.Forms;

using WorkBench.DataClasses;
using WorkBench.DataLogReader;
using Define.UICommon;
using WorkBench.Helpers;
using Helper = Define.Utilities.Helper;
using WorkBench.ComClasses;
using System.Xml.Serialization;
using System.Diagnostics;

namespace WorkBench.ComClasses
{
    /// <summary>
    /// Holds the polling state that every worker reads and writes: currentRP, readCount, the field
    /// layout and the collected entries. Two workers running at once on one instance would share
    /// these same fields.
    /// </summary>
    public class DataLogHelper
    {
        #region Enums
        public enum PollResult
        {
            NULL,
            SUCCESS,
            BAD_TRIGGER
        }
        #endregion

        #region Public Variables
        #region Init

        /// <summary>
        /// Last progress percentage, kept within 0 to 100 by the progress handlers. Listeners of
        /// the progress events read it here, together with timeRemaining, rather than from event
        /// arguments.
        /// </summary>
        public int progPerc = 0;
        /// <summary>
        /// Text such as "1h 2m 5s", rebuilt by UpdateTimeRemainingFromProgress after each
        /// successful read.
        /// </summary>
        public string timeRemaining;
        #endregion

        /// <summary>
        /// Number of evenly spaced entries sampled when the backlog is large. The same value is the
        /// 100 % cap in the progress handlers and the divisor applied to the three-byte time field
        /// in ProcessLogData.
        /// </summary>
        public const int initDisplayCount = 100;
        /// <summary>
        /// Number of consecutive entries read first in PollInitialDisplay. It is also the distance
        /// below samplesMax probed by HasDeviceWrapped, the retry bound in GetRP_RC and the number
        /// of totaliser decimal places read by GenInit.
        /// </summary>
        public const int initRead = 10;

        /// <summary>
        /// Checked after each read by PollInitialDisplay, PollEveryNewSample and RPpoll, which
        /// return early once it is true. RPpoll also sets it when the SD card check fails.
        /// </summary>
        public bool cancelPoll = false;

        /// <summary>
        /// Set only by PollEveryNewSample, and only after it has gone through every pending entry
        /// without being cancelled.
        /// </summary>
        public bool hasCaughtUp = false;
        /// <summary>
        /// Result of HasDeviceWrapped from the last InitPoll; it stays false on a first connection
        /// because no wrap check runs then.
        /// </summary>
        public bool hasWrapped = false;

        #endregion

        #region Private/Protected Variables
        private DateTime dtAtStartOfPoll = DateTime.Now;

        public double oldestDateFromDev = 0;
        private int sampleSize;
        private int timeFormat;
        /// <summary>
        /// Becomes true after a successful ReadInfoRegister. PollLogData and HasDeviceWrapped read
        /// the info register only while it is false, so the layout is fetched once per helper
        /// unless this is reset.
        /// </summary>
        public bool dataInfoHasBeenRead = false;
        /// <summary>
        /// Size of one log entry in 16-bit registers, computed by ProcessInfoResponse.
        /// ReadSingleLogData requests exactly this many registers, so it must be set before any
        /// entry is read.
        /// </summary>
        public int logDataReadLength = 0;
        /// <summary>
        /// Field layout in entry order. ProcessLogData decodes values in exactly this order,
        /// starting at byte 7 of each entry.
        /// </summary>
        private List<DataLogTypeInfo> listDataLogTypeInfo = new List<DataLogTypeInfo>();
        /// <summary>
        /// Entries from the current polling pass. Every pass clears it first, so it only ever holds
        /// the latest pass.
        /// </summary>
        public DataLogCollection dataLogCollection = new DataLogCollection();
        public double lastReadXDate = 0;

        /// <summary>
        /// Local copy of the read pointer. PollLogData moves it one slot after each successful
        /// read, and the workers write it back to the device RP register when the two differ.
        /// </summary>
        public int currentRP;
        public int RPAtEndOfInitPoll;
        /// <summary>
        /// Number of entries still to read. InitPoll, GetRP_RC and bw_RP_Wrapped_DoWork set it, and
        /// the polling loops consume it.
        /// </summary>
        public int readCount;
        /// <summary>
        /// Read pointer saved in the database for this device serial. A stored -1 means no saved
        /// pointer; InitPoll turns it into 0 and treats the session as a first connection.
        /// </summary>
        public int RP_fromDatabaseAtLaunch;
        #endregion
        #region Custom Variables


        /// <summary>
        /// Decimal places per input channel, indexed by channel number minus one. ProcessLogData
        /// picks from this array or one of the three below, according to each field's type.
        /// </summary>
        public int[] dp_Channels = new int[16];
        public int[] dp_DI = new int[4];
        public int[] dp_Tot = new int[10];
        public int[] dp_Aux = new int[16];

        string firmwareVersion = string.Empty;
        #endregion
        #region My Variables

        public DateTime RRPsilentStartTime = new DateTime();
        public double minJulianRequiredDB = 0;
        public int remaining_RRP_readCount = 0;

        public RetroMethod thisRetroMethod = RetroMethod.NULL;
        /// <summary>
        /// Number of slots in the circular log: 31775 until GetLoggingCapacity supplies the device
        /// value. PollInitialDisplay and HasDeviceWrapped treat samplesMax - 1 as the last slot.
        /// </summary>
        public int samplesMax = 31775;
        public DateTime lastTimeUpdate = new DateTime();

        public bool RP_movedToCorrectPosition = false;
        public bool newDataAdded = false;

        public bool eventHandlersLinked = false;
        #endregion

        #region BGW Vars
        /// <summary>
        /// Runs bwInitPoll_DoWork. InitPoll must already have set readCount and
        /// RP_fromDatabaseAtLaunch, because this worker starts from them.
        /// </summary>
        public BackgroundWorker bwInitPoll = new BackgroundWorker();

        /// <summary>
        /// Raised with a null sender and empty arguments, after progPerc has been updated, for the
        /// three workers that share ProgressChangedGeneric.
        /// </summary>
        public event EventHandler Event_ProgressChanged_Generic;

        public event EventHandler Event_BW_InitPoll_RunWorkerCompleted;

        /// <summary>
        /// Reads the whole backlog counted by InitPoll, entry by entry, starting from the saved
        /// read pointer.
        /// </summary>
        public BackgroundWorker bw_BackLog = new BackgroundWorker();

        public event EventHandler Event_BW_BackLog_RunWorkerCompleted;

        /// <summary>
        /// Reads all but four slots of the log, starting four slots past WP.
        /// </summary>
        public BackgroundWorker bw_RP_Wrapped = new BackgroundWorker();

        public event EventHandler Event_BW_RP_Wrapped_RunWorkerCompleted;

        /// <summary>
        /// Reads readCount entries from currentRP. It is the only worker whose loop checks
        /// CancellationPending.
        /// </summary>
        public BackgroundWorker bw_RP_Poll = new BackgroundWorker();

        public event EventHandler Event_BW_RP_Poll_RunWorkerCompleted;

        public event EventHandler Event_BW_RP_Poll_ProgressChanged;
        #endregion
        #region Constructor
        /// <summary>
        /// Wires each worker to its DoWork and completion handler and enables progress reports and
        /// cancellation. The init, backlog and wrapped workers share ProgressChangedGeneric, while
        /// the RP poll worker has its own progress handler, which raises a separate event.
        /// </summary>
        public DataLogHelper()
        {
            bwInitPoll.DoWork += new DoWorkEventHandler(bwInitPoll_DoWork);
            bwInitPoll.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwInitPoll_RunWorkerCompleted);
            bwInitPoll.WorkerReportsProgress = true;
            bwInitPoll.ProgressChanged += new ProgressChangedEventHandler(ProgressChangedGeneric);
            bwInitPoll.WorkerSupportsCancellation = true;

            bw_BackLog.DoWork += new DoWorkEventHandler(bw_BackLog_DoWork);
            bw_BackLog.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_BackLog_RunWorkerCompleted);
            bw_BackLog.WorkerReportsProgress = true;
            bw_BackLog.ProgressChanged += new ProgressChangedEventHandler(ProgressChangedGeneric);
            bw_BackLog.WorkerSupportsCancellation = true;

            bw_RP_Wrapped.DoWork += new DoWorkEventHandler(bw_RP_Wrapped_DoWork);
            bw_RP_Wrapped.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RP_Wrapped_RunWorkerCompleted);
            bw_RP_Wrapped.WorkerReportsProgress = true;
            bw_RP_Wrapped.ProgressChanged += new ProgressChangedEventHandler(ProgressChangedGeneric);
            bw_RP_Wrapped.WorkerSupportsCancellation = true;

            bw_RP_Poll.DoWork += new DoWorkEventHandler(bw_RP_Poll_DoWork);
            bw_RP_Poll.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RP_Poll_RunWorkerCompleted);
            bw_RP_Poll.WorkerReportsProgress = true;
            bw_RP_Poll.ProgressChanged += new ProgressChangedEventHandler(bw_RP_Poll_ProgressChanged);
            bw_RP_Poll.WorkerSupportsCancellation = true;
        }
        #endregion



        #region Methods
        public static double ExtractNumbers(string Expression)
        {
            string numbers = null;
            for (int i = 0; i < Expression.Length; i++)
            {
                char character = Convert.ToChar(Expression.Substring(i, 1));
                if (char.IsNumber(character) || character == '.' || character == ',' || character == '-')
                {
                    numbers += character.ToString();
                }
            }
            return Convert.ToDouble(numbers);
        }

        /// <summary>
        /// Asks Config_ReadWrites for the logging capacity into samplesMax and reports whether it
        /// is above zero. The updated samplesMax stays in the field and is used by the later wrap
        /// arithmetic.
        /// </summary>
        public bool HasDataLogging()
        {
            Config_ReadWrites.GetLoggingCapacity(ref samplesMax);
            if (samplesMax > 0)
                return true;
            else
                return false;
        }

        #region Polling Methods
        /// <summary>
        /// Gathers the per-channel data that ProcessLogData needs: which of the 16 channels are
        /// present and the decimal places for inputs, digital inputs and totalisers. It returns
        /// false only when the presence block at 4591 cannot be read.
        /// </summary>
        public bool GenInit()
        {
            Define.Logging.LogToFile("DataLogHelpers.GenInit() entry");

            //////////////////////
            /// Setup poll

            RP_movedToCorrectPosition = newDataAdded = false;

            ////////////////////////////////////////////////////////////////////////
            /// Get processing data, ie dp

            ushort[] res = null;

            //Get the register which tells which channels are present or not
            if (!Define.ModbusMaster.TcpRtuWrap.ReadRegisterBlock(ref res, 4591, 16))
            {
                return false;
            }

            Define.Logging.LogToFile("Detecting present channels: ");
            Statix.channelIsPresent = new bool[16];
            List<int> presentChannelNumbers = new List<int>();
            // For each channel, bit 2 of the received byte is set when the channel is absent
            for (int i = 0; i < 16; i++)
            {
                // Only the low byte of each register is tested. A register of 0x0004 has bit 2 set
                // and marks the channel absent; 0x0000 marks it present.
                byte databyte = (byte)res[i];
                BitArray b = new BitArray(new byte[] { databyte });

                Statix.channelIsPresent[i] = !b[2];

                Define.Logging.LogToFile("Channel " + (i + 1) + " present: " + Statix.channelIsPresent[i].ToString());

                if (Statix.channelIsPresent[i] == true)
                {
                    presentChannelNumbers.Add(i + 1);
                    // firstPresentChannel is set only while it still holds -1, so a value already
                    // held in Statix is kept.
                    if (Statix.firstPresentChannel == -1)
                    {
                        Statix.firstPresentChannel = (i + 1);
                    }
                }

            }

            // Read channel decimal points
            for (int i = 0; i < 16; i++)
            {
                // The data classes take 1-based channel numbers, while the arrays are indexed from
                // 0.
                DataClasses.IMDataClass.ReadChannelDP(i + 1, ref dp_Channels[i]);
            }

            // Check digital 
            for (int i = 0; i < 4; i++)
            {
                DataClasses.DIDataClass.ReadDI_DP(i + 1, ref dp_DI[i]);
            }

            // Check totaliser 
            for (int i = 0; i < DataLogHelper.initRead; i++)
            {
                // Runs initRead (10) times, which matches the ten slots of dp_Tot.
                DataClasses.TotDataClass.ReadTotDP(i + 1, ref dp_Tot[i]);
            }

            for (int i = 0; i < 16; i++)
            {
                // Auxiliary values always get zero decimal places.
                dp_Aux[i] = 0;
            }
            /// End Get processing details
            //////////////////////////////////////////////////////////////////

            return true;
        }

        /// <summary>
        /// Counts the entries logged since the read pointer saved in the database. It reads the
        /// capacity and the three device pointers, loads the saved pointer, runs the wrap check
        /// when a saved pointer exists, then sets readCount from WP minus the saved pointer,
        /// corrected for wrap. It must run before bwInitPoll or bw_BackLog. Exceptions are logged
        /// and swallowed, and a failed pointer read returns early, leaving readCount as it was.
        /// </summary>
        public void InitPoll()
        {
            Define.Logging.LogToFile("InitPoll() entry");
            try
            {
                ////////////////////////////////////////////////////////////////////
                /// Get Logging Info

                Config_ReadWrites.GetLoggingCapacity(ref samplesMax);
                Define.Logging.LogToFile("Logging capacity: " + samplesMax);

                int rrp = -1, wp = -1, rp = -1;
                if (!GetPointersFromDevice(ref rrp, ref wp, ref rp))
                    return;

                Define.Logging.LogToFile("Log Pointers: RRP=" + rrp + ", WP= " + wp + ", RP=" + rp);

                // start current RP at device current RP value
                this.currentRP = rp;

                bool firstTimeConnect = false;

                /////////////////////////////////////////////////
                // Determine where to start last polled value //
                /////////////////////////////////////////////////
                DBMethods.ReadRPFromDB(Statix.devSerial, ref this.RP_fromDatabaseAtLaunch);
                Define.Logging.LogToFile("RP_fromDatabaseAtLaunch: " + RP_fromDatabaseAtLaunch);
                // ResetLoggedData stores -1, so a reset device is read here as a first connection,
                // starting from slot 0.
                if (RP_fromDatabaseAtLaunch == -1)
                {
                    RP_fromDatabaseAtLaunch = 0;
                    firstTimeConnect = true;
                    Define.Logging.LogToFile("As RP_fromDatabaseAtLaunch=-1, setting firstTimeConnect=true");
                }
                // Any other negative value is also clamped to 0, but without marking a first
                // connection.
                if (RP_fromDatabaseAtLaunch < 0)
                    RP_fromDatabaseAtLaunch = 0;

                /////////////////////
                // Detect wrap-around

                hasWrapped = false;

                // The wrap check needs the saved pointer's timestamp, which does not exist on a
                // first connection.
                if (!firstTimeConnect)
                {
                    Define.Logging.LogToFile("Detecting wrap-around:");
                    double RP_fromDBAtLaunchTime = DBMethods.ReadRPTimeFromDB(Statix.devSerial);
                    hasWrapped = HasDeviceWrapped(RP_fromDatabaseAtLaunch, RP_fromDBAtLaunchTime);
                    Define.Logging.LogToFile("hasWrapped: " + hasWrapped);
                }

                // Without wrap, wp = 250 and a saved pointer of 100 give 150, which is decremented
                // below to 149.
                readCount = wp - RP_fromDatabaseAtLaunch;
                Define.Logging.LogToFile("readCount(" + readCount + ") = wp(" + wp + ") - RP_fromDatabaseAtLaunch(" + RP_fromDatabaseAtLaunch + ")");

                // Check if RP has wrapped and device catchup is required
                if (readCount < 0)
                {
                    // example: wp = 50, RP_fromDatabaseAtLaunch = 100, max = 299
                    // readCount = 299 + 1 - 100 + 50 = 250
                    readCount = samplesMax + 1 - RP_fromDatabaseAtLaunch + wp;
                }

                // Logging pointer ranges from 0 - 299, so there are 300 slots in total
                // If there 300 new logs, then the read count would be 300
                // But assume RP_fromDatabaseAtLaunch		= 0, this is an actual reading.
                // wp									= 299, this is an actual reading.
                // because of RP_fromDBAtLaunch == 0, there are only 299 new logs, because 0
                // is a last log.
                // Therefore need to decrement if readCount != 0
                if (readCount != 0)
                {
                    readCount--;
                }
                Define.Logging.LogToFile("After decrementing, readCount=" + readCount);
            }
            catch (Exception ex)
            {
                Define.Logging.LogToFile("Error in InitPoll: " + ex);
            }

            Define.Logging.LogToFile("InitPoll() exit");
        }



        private int EstimateTotalSamples(int pCounter, TimeSpan pPrefTS, double first, double latest)
        {
            DateTime earlyDate = DVHelper.XDate_to_DateTime(first);
            DateTime lateDate = DVHelper.XDate_to_DateTime(latest);
            TimeSpan deltaTS = earlyDate - lateDate;

            double proportion = deltaTS.TotalSeconds / pPrefTS.TotalSeconds;

            if (proportion > 0.01)
                return Convert.ToInt32((double)pCounter / proportion);
            else
                return -1;
        }

        /// <summary>
        /// Estimates the time left by linear extrapolation: elapsed ticks divided by pCounter gives
        /// the average time per read, which is multiplied by the reads remaining. For example, 10
        /// reads in 5 s with 110 to do leaves 100 × 0.5 s = 50 s, shown as "50s". pCounter must be
        /// at least 1; every caller passes a loop index plus one.
        /// </summary>
        public void UpdateTimeRemainingFromProgress(int pCounter, int pTotalSamples, DateTime pDTatStartOfPoll)
        {
            TimeSpan deltaTime = DateTime.Now - pDTatStartOfPoll;
            long averageTimePerLog = deltaTime.Ticks / pCounter;
            int numRemaining = pTotalSamples - pCounter;
            long totalTimeForRemaining = averageTimePerLog * numRemaining;

            TimeSpan ts = new TimeSpan(totalTimeForRemaining);
            int secondsRemaining = Convert.ToInt32(Math.Ceiling(ts.TotalSeconds));
            int mins = 0;
            int hours = 0;
            // Splits the seconds into minutes and hours by repeated subtraction, so 3725 s becomes
            // 1 h 2 m 5 s, written "1h 2m 5s".
            while (secondsRemaining > 59)
            {
                secondsRemaining -= 60;
                mins++;
            }
            while (mins > 59)
            {
                mins -= 60;
                hours++;
            }
            timeRemaining = "";
            if (hours > 0)
            {
                timeRemaining += hours + "h ";
            }
            // Minutes are written whenever hours are, so 3605 s reads "1h 0m 5s".
            if (hours > 0 || mins > 0)
            {
                timeRemaining += mins + "m ";
            }
            timeRemaining += secondsRemaining + "s";
        }
        /// <summary>
        /// Turns a count into a whole percentage, rounded down and kept within 0 to 100, and
        /// reports it on the given worker. For example, 37 of 110 is 33.6 and is reported as 33.
        /// Any exception from the conversion or the report is dropped, so a progress problem does
        /// not end the poll.
        /// </summary>
        public void ReportProgressPolling(BackgroundWorker pBGW, int pCounter, int totalSamples)
        {
            try
            {
                double percDoubleComplete = (double)pCounter / (double)totalSamples * 100;
                percDoubleComplete = Math.Floor(percDoubleComplete);
                if (percDoubleComplete > 100) percDoubleComplete = 100;
                if (percDoubleComplete < 0) percDoubleComplete = 0;

                int percComplete = Convert.ToInt32(percDoubleComplete);

                pBGW.ReportProgress(percComplete);
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Stores the clamped percentage in progPerc before raising Event_ProgressChanged_Generic.
        /// The event carries no data, so listeners read progPerc and timeRemaining directly.
        /// </summary>
        public void ProgressChangedGeneric(object sender, ProgressChangedEventArgs e)
        {
            progPerc = e.ProgressPercentage;
            if (progPerc > initDisplayCount)
                progPerc = initDisplayCount;
            if (progPerc < 0)
                progPerc = 0;

            if (Event_ProgressChanged_Generic != null)
                Event_ProgressChanged_Generic(null, EventArgs.Empty);
        }
        #region RPPoll's private functions
        /// <summary>
        /// Used when the backlog is large. It reads initRead consecutive entries from currentRP,
        /// then initDisplayCount entries spread evenly across the rest of the backlog, so the
        /// display gets 110 entries instead of all of them. Progress is reported against 110, the
        /// sum of the two counts, and cancelPoll is checked after each read.
        /// </summary>
        private void PollInitialDisplay()
        {
            dataLogCollection.ClearList();
            Define.Logging.LogToFile("Reading for initRead(" + initRead + ") to protect overwrite");
            for (int i = 0; i < DataLogHelper.initRead; i++)
            {
                SingleDataLogEntry dl = new SingleDataLogEntry();

                if (PollLogData(LogPollType.RP, ref currentRP, ref dl))
                {
                    dataLogCollection.AddLog(dl);
                    UpdateTimeRemainingFromProgress(i + 1, 110, dtAtStartOfPoll);
                    ReportProgressPolling(bwInitPoll, i + 1, 110);
                }

                if (cancelPoll)
                {
                    return;
                }
            }

            // The pointers are read here only to compare the device RP with currentRP. If this
            // read fails, the sampled pass is abandoned.
            int device_RRP = -1, device_WP = -1, device_RP = -1;
            if (!GetPointersFromDevice(ref device_RRP, ref device_WP, ref device_RP))
                return;

            // First read will be taken using received pointer value
            // The next however needs to start the first init display value,
            // Which should be initRead readings before the device RP val
            if (device_RP != currentRP)
            {
                AssignPointerWithValue(LogPollType.RP, currentRP);
            }

            // stepSize is the gap between sampled entries: a readCount of 1010 gives floor(1000 /
            // 100) = 10, and a readCount from 110 to 209 gives 1, which reads consecutive slots.
            decimal decimalStepSize = Convert.ToDecimal(readCount - DataLogHelper.initRead) / initDisplayCount;
            int stepSize = Convert.ToInt32(Math.Floor(decimalStepSize));

            // Poll initDisplayCount number of times
            for (int i = 0; i < initDisplayCount; i++)
            {
                // PollLogData already moves currentRP on by one after each successful read, so
                // adding stepSize - 1 here places successive reads stepSize slots apart.
                currentRP = currentRP + stepSize - 1;

                // With samplesMax 300, a pointer of 305 wraps to 5.
                if (currentRP > samplesMax - 1)
                {
                    // if exceed maximum, wrap around.
                    currentRP = currentRP - samplesMax;
                }
                if (currentRP < 0)
                    currentRP = 0;

                AssignPointerWithValue(LogPollType.RP, currentRP);

                SingleDataLogEntry dl = new SingleDataLogEntry();

                if (PollLogData(LogPollType.RP, ref currentRP, ref dl))
                {
                    dataLogCollection.AddLog(dl);
                    UpdateTimeRemainingFromProgress(DataLogHelper.initRead + i + 1, 110, dtAtStartOfPoll);
                    ReportProgressPolling(bwInitPoll, DataLogHelper.initRead + i + 1, 110);
                }

                if (cancelPoll)
                {
                    return;
                }
            }
        }
        /// <summary>
        /// Used when the backlog is under 110. It reads each of the readCount entries in order from
        /// currentRP and reports progress on bwInitPoll against readCount. A failed read still uses
        /// up one of the readCount turns but does not move currentRP.
        /// </summary>
        private void PollEveryNewSample()
        {
            dataLogCollection.ClearList();

            for (int i = 0; i < readCount; i++)
            {
                SingleDataLogEntry dl = new SingleDataLogEntry();

                if (PollLogData(LogPollType.RP, ref currentRP, ref dl))
                {
                    dataLogCollection.AddLog(dl);

                    UpdateTimeRemainingFromProgress(i + 1, readCount, dtAtStartOfPoll);
                    ReportProgressPolling(bwInitPoll, i + 1, readCount);
                }

                if (cancelPoll)
                {
                    return;
                }
            }

            Define.Logging.LogToFile("setting hasCaughtUp=true");
            hasCaughtUp = true;
        }

        /// <summary>
        /// Reads pReadCount entries in order from currentRP on the given worker, timing from the
        /// call. When a read fails it checks SD card readiness. If that check fails, cancelPoll is
        /// set and MissingSDCard_Ex leaves DoWork, so the worker completes with it as its error,
        /// which the backlog completion handler passes on in PollCompleteEventArgs.
        /// </summary>
        public void RPpoll(int pReadCount, BackgroundWorker bgw)
        {
            dataLogCollection.ClearList();
            DateTime dt = DateTime.Now;
            for (int i = 0; i < pReadCount; i++)
            {
                SingleDataLogEntry dl = new SingleDataLogEntry();

                if (PollLogData(LogPollType.RP, ref currentRP, ref dl))
                {
                    dataLogCollection.AddLog(dl);
                    UpdateTimeRemainingFromProgress(i + 1, pReadCount, dt);
                    ReportProgressPolling(bgw, i + 1, pReadCount);
                }
                else
                {
                    try
                    {
                        ValidateConnection();
                    }
                    catch (MissingSDCard_Ex)
                    {
                        cancelPoll = true;
                        throw new MissingSDCard_Ex();
                    }

                }


                if (cancelPoll)
                {
                    return;
                }
            }

            // Reached only when the loop was not cancelled; it reports 99 rather than 100, even
            // when pReadCount is 0.
            bgw.ReportProgress(99);
        }
        #endregion
        #region bwInitPoll
        /// <summary>
        /// Writes the saved pointer to the device RP, then chooses PollEveryNewSample or
        /// PollInitialDisplay depending on whether readCount is under initRead + initDisplayCount
        /// (110). Afterwards it reports 100 and, if the device RP differs from currentRP, writes
        /// currentRP back so that the next poll continues one slot past the last successful read.
        /// </summary>
        public void bwInitPoll_DoWork(object sender, DoWorkEventArgs e)
        {
            Define.Logging.LogToFile("bwInitPoll_DoWork() entry");

            // Assign RP to read logging from where it last left off.
            AssignPointerWithValue(LogPollType.RP, RP_fromDatabaseAtLaunch);
            currentRP = RP_fromDatabaseAtLaunch;

            /////////////////////////
            if (readCount < (initRead + initDisplayCount))
            {
                Define.Logging.LogToFile("readCount(" + readCount + ") < initRead(" + initRead + ") + initDisplayCount(" + initDisplayCount + ") so polling every new sample");
                PollEveryNewSample();
            }
            else
            {
                // Poll initRead amount of logs, to avoid overwriting memory.
                Define.Logging.LogToFile("readCount(" + readCount + ") >= initRead(" + initRead + ") + initDisplayCount(" + initDisplayCount + ") so polling only initial display");
                PollInitialDisplay();
            }


            this.bwInitPoll.ReportProgress(initDisplayCount);


            int rrp = -1, wp = -1, rp = -1;
            if (!GetPointersFromDevice(ref rrp, ref wp, ref rp))
                return;
            if (rp != currentRP)
            {
                Define.Logging.LogToFile("RP != currentRP, so assiging RP to currentRP");
                AssignPointerWithValue(LogPollType.RP, currentRP);
            }
        }
        /// <summary>
        /// Raised with a null sender and empty arguments. Unlike the backlog and RP poll
        /// completions, it passes no error to listeners.
        /// </summary>
        public void bwInitPoll_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (Event_BW_InitPoll_RunWorkerCompleted != null)
                Event_BW_InitPoll_RunWorkerCompleted(null, EventArgs.Empty);
        }
        #endregion

        #region bw_BackLog
        /// <summary>
        /// Restarts from the saved pointer and reads every entry counted by InitPoll, without the
        /// sampling that bwInitPoll uses.
        /// </summary>
        public void bw_BackLog_DoWork(object sender, DoWorkEventArgs e)
        {
            AssignPointerWithValue(LogPollType.RP, RP_fromDatabaseAtLaunch);
            currentRP = RP_fromDatabaseAtLaunch;
            RPpoll(readCount, bw_BackLog);
        }
        /// <summary>
        /// Passes any exception from DoWork, such as MissingSDCard_Ex from RPpoll, to listeners
        /// through PollCompleteEventArgs.
        /// </summary>
        public void bw_BackLog_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (Event_BW_BackLog_RunWorkerCompleted != null)
                Event_BW_BackLog_RunWorkerCompleted(null, new PollCompleteEventArgs(e.Error));
        }
        #endregion

        #region bw_RP_Wrapped
        /// <summary>
        /// Reads the pointers, starts four slots past WP and reads samplesMax - 4 entries. With
        /// samplesMax 300 and WP 50, that is 296 entries starting at slot 54. If the pointer read
        /// fails, the worker ends without reading anything.
        /// </summary>
        public void bw_RP_Wrapped_DoWork(object sender, DoWorkEventArgs e)
        {
            int rrp = -1, wp = -1, rp = -1;
            if (!GetPointersFromDevice(ref rrp, ref wp, ref rp))
                return;

            currentRP = wp + 4;
            AssignPointerWithValue(LogPollType.RP, currentRP);

            readCount = samplesMax - 4;

            RPpoll(readCount, bw_RP_Wrapped);
        }
        public void bw_RP_Wrapped_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (Event_BW_RP_Wrapped_RunWorkerCompleted != null)
                Event_BW_RP_Wrapped_RunWorkerCompleted(null, EventArgs.Empty);
        }
        #endregion
        #region bw_RP_Poll
        /// <summary>
        /// Reads readCount entries from currentRP. The caller sets readCount beforehand, for
        /// example through GetRP_RC. SD readiness is checked once, before the loop, and a failure
        /// throws MissingSDCard_Ex out of DoWork. CancellationPending is checked before the loop
        /// and before each read; when it is set, e.Cancel is set and the method returns. Unlike
        /// RPpoll, a failed read is skipped without a further SD check.
        /// </summary>
        public void bw_RP_Poll_DoWork(object sender, DoWorkEventArgs e)
        {
            Define.Logging.LogToFile("bw_RP_Poll_DoWork() Entry, readCount: " + readCount);
            if (bw_RP_Poll.CancellationPending)
            {
                e.Cancel = true;
            }
            else
            {
                ValidateConnection();
                dataLogCollection.ClearList();
                DateTime dt = DateTime.Now;
                for (int i = 0; i < readCount; i++)
                {
                    if (bw_RP_Poll.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }

                    SingleDataLogEntry dl = new SingleDataLogEntry();

                    if (PollLogData(LogPollType.RP, ref currentRP, ref dl))
                    {
                        dataLogCollection.AddLog(dl);
                        UpdateTimeRemainingFromProgress(i + 1, readCount, dt);
                        ReportProgressPolling(bw_RP_Poll, i + 1, readCount);
                    }
                }
                // 99 is reported only when no cancellation is pending.
                if (!bw_RP_Poll.CancellationPending)
                {
                    bw_RP_Poll.ReportProgress(99);
                }
            }
        }
        /// <summary>
        /// Clamps the percentage in the same way as ProgressChangedGeneric, but raises
        /// Event_BW_RP_Poll_ProgressChanged instead.
        /// </summary>
        public void bw_RP_Poll_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progPerc = e.ProgressPercentage;
            if (progPerc > initDisplayCount)
                progPerc = initDisplayCount;
            if (progPerc < 0)
                progPerc = 0;

            if (Event_BW_RP_Poll_ProgressChanged != null)
                Event_BW_RP_Poll_ProgressChanged(null, EventArgs.Empty);
        }
        public void bw_RP_Poll_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (Event_BW_RP_Poll_RunWorkerCompleted != null)
                Event_BW_RP_Poll_RunWorkerCompleted(null, new PollCompleteEventArgs(e.Error));
        }
        #endregion
        #region Polling Utilities
        /// <summary>
        /// Turns a failed SD readiness check into MissingSDCard_Ex; the check has already shown the
        /// user a message. Every status except INTERNAL_ONLY and SD_GOOD fails, including a failed
        /// register read.
        /// </summary>
        public void ValidateConnection()
        {
            if (!ValidateSDCardStatusIsReady())
            {
                throw new MissingSDCard_Ex();
            }
        }
        /// <summary>
        /// Sets readCount to the number of entries between currentRP and the device WP, reopening
        /// the connection first if it is closed. Returns false when the reconnect fails, when the
        /// pointer read fails or on any exception, including MissingSDCard_Ex from
        /// ValidateConnection, which is caught and logged here.
        /// </summary>
        public bool GetRP_RC()
        {
            if (!Define.ModbusMaster.TcpRtuWrap.isConnected)
            {
                Define.Logging.LogToFile("Inside GetRP_RC and !Statix.isConnected");

                if (!Define.ModbusMaster.TcpRtuWrap.OpenConnections(true))
                {
                    // reopenning connection failed, return
                    Define.Logging.LogToFile("Could not reopen connection, returning false");
                    return false;
                }
            }


            try
            {
                bool isRPwrapped = false;
                int maxIndex = DataLogHelper.initRead;
                int index = 0;

                int RRP = -1, WP = -1, RP = -1;

                // readCount = WP (Device) - currentRP
                // check if WP < currentRP, this is when value has wrapped
                do
                {
                    RRP = -1;
                    WP = -1;
                    RP = -1;

                    if (!GetPointersFromDevice(ref RRP, ref WP, ref RP))
                    {
                        return false;
                    }
                    ValidateConnection();

                    readCount = WP - currentRP;

                    if (readCount < 0)
                    {
                        // example: currentRP = 99, WP = 2;
                        // readCount = 2 - 99 = -97;

                        // But its not really -97, since the pointer has wrapped around.
                        readCount = (samplesMax - 1 - currentRP) + WP;

                        // With samplesMax 300, currentRP 290 and WP 5, the count above is 299 -
                        // 290 + 5 = 14.
                        isRPwrapped = true;
                    }
                    else
                    {
                        isRPwrapped = false;
                    }

                    Define.Logging.LogToFile("readCount=" + readCount + ", index=" + index);
                    // While the count comes out wrapped, the pointers are read again, at most
                    // initRead + 1 (11) times in all. readCount keeps the value from the last
                    // pass.
                    index++;

                } while (isRPwrapped == true && index <= maxIndex);

                Define.Logging.LogToFile("GetRP_RC() exit as successful");
                return true;

            }
            catch (Exception ex)
            {
                Define.Logging.LogToFile("Error in GetRP_RC\r\n ex: " + ex.ToString());
                return false;
            }
        }
        /// <summary>
        /// Decides by timestamp whether the log has been overwritten since the saved pointer. It
        /// first probes slot samplesMax - initRead up to three times; if that never reads but slot
        /// 0 does, the log is taken as not wrapped. Otherwise it reads the slot before the saved
        /// pointer up to five times and returns false as soon as that entry's time is within a
        /// second of the saved time. If none match or none read, it returns true. It moves both the
        /// device RP and currentRP.
        /// </summary>
        private bool HasDeviceWrapped(int RP_DB, double RP_Time)
        {
            if (!dataInfoHasBeenRead)
            {
                if (ReadInfoRegister())
                    dataInfoHasBeenRead = true;
            }

            bool success = false;
            // Check at max - initRead, just incase some new logs have been added.
            for (int i = 0; i < 3; i++)
            {
                AssignPointerWithValue(LogPollType.RP, this.samplesMax - initRead);
                currentRP = samplesMax - initRead;

                SingleDataLogEntry newDataLogLine = new SingleDataLogEntry();

                if (ReadSingleLogData(currentRP, 0x40A8, ref newDataLogLine))
                {
                    success = true;
                    break;
                }
            }

            if (!success)
            {
                AssignPointerWithValue(LogPollType.RP, 0);
                currentRP = 0;

                SingleDataLogEntry newDataLogLine2 = new SingleDataLogEntry();

                if (ReadSingleLogData(currentRP, 0x40A8, ref newDataLogLine2))
                {
                    return false;
                }
            }
            
            for (int i = 0; i < 5; i++)
            {
                // Read data based on db
                int pointer = RP_DB - 1;
                // The slot before slot 0 is the last slot of the circular log.
                if (pointer < 0)
                    pointer = samplesMax - 1;
                AssignPointerWithValue(LogPollType.RP, pointer);

                currentRP = pointer;

                SingleDataLogEntry newDataLogLine = new SingleDataLogEntry();

                if (!ReadSingleLogData(currentRP, 0x40A8, ref newDataLogLine))
                    continue;

                DateTime dateDB = DateTime.Parse(newDataLogLine.timestamp.ToString());

                DateTime dateTime_RP_Time = DVHelper.XDate_to_DateTime(RP_Time);

                TimeSpan tsAccuracy = new TimeSpan(0, 0, 1);

                // The match window is strictly inside one second either side of the saved time, so
                // an entry exactly one second off does not match.
                if ( (dateDB < (dateTime_RP_Time + tsAccuracy)) && (dateDB > (dateTime_RP_Time - tsAccuracy)) )
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Writes a 32-bit pointer to the register pair for the chosen type (RRP at 0x01E4, WP at
        /// 0x01E8, RP at 0x01EA), low word first. On a little-endian host, 70000 (0x00011170) is
        /// written as 0x1170 then 0x0001. Returns the result of the Modbus write.
        /// </summary>
        public bool AssignPointerWithValue(LogPollType pLogPollType, int writeVal)
        {
            Define.Logging.LogToFile("Assigning " + pLogPollType + " value: " + writeVal);
            int pointerRegToWrite = -1;
            switch (pLogPollType)
            {
                case LogPollType.RRP:
                    pointerRegToWrite = 0x01E4;
                    break;
                case LogPollType.WP:
                    pointerRegToWrite = 0x01E8;
                    break;
                case LogPollType.RP:
                    pointerRegToWrite = 0x01EA;
                    break;
            }

            byte[] arrayToWrite_lowVal = BitConverter.GetBytes(writeVal);

            ushort regToWrite_lowVal = BitConverter.ToUInt16(arrayToWrite_lowVal, 0);
            ushort regToWrite_highVal = BitConverter.ToUInt16(arrayToWrite_lowVal, 2);

            return Define.ModbusMaster.TcpRtuWrap.WriteRegisterBlock(pointerRegToWrite, 2, new ushort[] { regToWrite_lowVal, regToWrite_highVal });
        }
        #endregion
        #region FunctionRead [Info Register]
        /// <summary>
        /// Reads the info block at 0x40A6 in two steps. The first step reads one register and takes
        /// its first byte as the block length in bytes. The second reads the whole block, rounded
        /// up to whole registers: 13 bytes become 7 registers. The raw bytes come from the RTU
        /// buffer for RTU and programming-port connections, or from the last TCP reply otherwise,
        /// and ProcessInfoResponse parses them into the layout used by every later entry read.
        /// </summary>
        public bool ReadInfoRegister()
        {
            Define.Logging.LogToFile("ReadInfoRegister() entry");
            int firstInfoAddress = 0x40A6;

            ///////////////////////////////////////////
            // Read first register
            byte numChInfo = 0;
            bool success = Define.ModbusMaster.TcpRtuWrap.ReadRegistersAndReturnRawBytesIncludingHeaders(firstInfoAddress, 1);
            if (success)
            {
                if (Define.ModbusMaster.TcpRtuWrap.conType == Define.ModbusMaster.ConType.RTU || Define.ModbusMaster.TcpRtuWrap.conType == Define.ModbusMaster.ConType.PROG_PORT)
                {
                    numChInfo = Define.ModbusMaster.TcpRtuWrap.arrbyRTUdata[0];
                }
                else
                {
                    byte[] lastData = Define.ModbusMaster.TCPfunctions.GetLastReceivedData();
                    numChInfo = lastData[0];
                }
            }
            else
            {
                Define.Logging.LogToFile("Error reading info register for initial single register, returning false");
                return false;
            }


            Define.Logging.LogToFile("chFormatLength: " + numChInfo);
            // Read entire info register
            int numRegToRead = numChInfo;
            if (numRegToRead % 2 != 0) numRegToRead++;
            numRegToRead /= 2;

            if (Define.ModbusMaster.TcpRtuWrap.ReadRegistersAndReturnRawBytesIncludingHeaders(firstInfoAddress, numRegToRead))
            {
                byte[] data = null;
                if (Define.ModbusMaster.TcpRtuWrap.conType == Define.ModbusMaster.ConType.RTU || Define.ModbusMaster.TcpRtuWrap.conType == Define.ModbusMaster.ConType.PROG_PORT)
                    data = Define.ModbusMaster.TcpRtuWrap.arrbyRTUdata;
                else
                    data = Define.ModbusMaster.TCPfunctions.GetLastReceivedData();

                return ProcessInfoResponse(data);
            }
            else
            {
                Define.Logging.LogToFile("Error reading full info register for numRegToRead(" + numRegToRead + ") regs, returning false");
                return false;
            }
        }
        /// <summary>
        /// Parses the info block. Byte 1 is the sample size, bytes 2 and 3 the firmware number,
        /// byte 5 the time format, and from byte 6 come up to 32 five-byte field records, each with
        /// a big-endian source register, a type code and a display-format byte. It rebuilds
        /// listDataLogTypeInfo in record order and adds each field's byte size to the 7-byte entry
        /// header to get logDataReadLength. It returns false when a source register maps to no
        /// channel, leaving the list partly filled.
        /// </summary>
        public bool ProcessInfoResponse(byte[] data)
        {
            Define.Logging.LogToFile("ProcessInfoResponse() entry");

            string logStr = "";
            for (int i = 0; i < data.Length; i++)
            {
                logStr += data[i];
                if (i < data.Length - 1)
                {
                    logStr += "\r\n";
                }
            }
            Define.Logging.LogToFile("Logging info bytes:\r\n" + logStr);

            // Cleared so that a repeated read replaces the layout rather than adding to it.
            listDataLogTypeInfo.Clear();

            sampleSize = data[1];

            // #################
            Define.Logging.LogToFile("Info Register:");
            Define.Logging.LogToFile("sampleSize: " + sampleSize);

            // Firmware Version
            string defaultFWString = (data[2] * 256 + data[3]).ToString();
            // Inserts dots after the first and third digits, so 1234 (data[2] = 4, data[3] = 210)
            // becomes "1.23.4".
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < defaultFWString.Length; i++)
            {
                sb.Append(defaultFWString[i]);
                if (i == 2 || i == 0)
                    sb.Append(".");
            }
            firmwareVersion = sb.ToString();
            Define.Logging.LogToFile("firmwareVersion: " + firmwareVersion);

            // timeFormat
            timeFormat = data[5];
            Define.Logging.LogToFile("timeFormat: " + timeFormat);
            // #################



            // next process the log's number values
            logDataReadLength = 7;
            int c = 0;
            // c caps the record count at 32, and j stops once a record would start past the end of
            // the data. A record cut short by the end of the data throws inside the try, is
            // skipped, and still counts toward c.
            for (int j = 6; j < data.Length && c < 32; j += 5)
            {
                try
                {
                    int addr = data[j] * 256 + data[j + 1];
                    int numDataType = data[j + 2];

                    DataClasses.RegType regType = DataClasses.RegType.NULL;
                    // Each type code adds its byte size to the total, and ASCII sizes depend on
                    // the source address. An unknown code leaves regType as NULL and adds nothing.
                    switch (numDataType)
                    {
                        case 0x00:
                            regType = DataClasses.RegType.U8;
                            logDataReadLength++;
                            break;
                        case 0x10:
                            regType = DataClasses.RegType.S8;
                            logDataReadLength++;
                            break;
                        case 0x20:
                            regType = DataClasses.RegType.U16;
                            logDataReadLength += 2;
                            break;
                        case 0x30:
                            regType = DataClasses.RegType.S16;
                            logDataReadLength += 2;
                            break;
                        case 0x40:
                            regType = DataClasses.RegType.U32;
                            logDataReadLength += 4;
                            break;
                        case 0x50:
                            regType = DataClasses.RegType.S32;
                            logDataReadLength += 4;
                            break;
                        case 0x60:
                            regType = DataClasses.RegType.ASCII;
                            if (addr == 0x409F)
                                logDataReadLength += 62;
                            else if (addr >= 0x40B7 && addr <= 0x4135 || addr >= 0x4201 && addr <= 0x420F)
                                logDataReadLength += 30;
                            else
                                logDataReadLength += 8;
                            break;
                        case 0x70:
                            regType = DataClasses.RegType.F32;
                            logDataReadLength += 4;
                            break;
                        case 0x80:
                            regType = DataClasses.RegType.U24;
                            logDataReadLength += 3;
                            break;
                        case 0x90:
                            regType = DataClasses.RegType.S24;
                            logDataReadLength += 3;
                            break;
                    }

                    // Convert display format to octal, padded to three digits
                    int numTrailing = data[j + 3];
                    string displayFormat = Define.Utilities.MyConvert.Decimal_to_Base(numTrailing, 8);
                    // Pads one- or two-character results to three with leading zeros; results of
                    // three or more characters are kept as they are.
                    if (displayFormat.Length == 1)
                    {
                        // convert to 001
                        StringBuilder sb2 = new StringBuilder();
                        sb2.Append("0");
                        sb2.Append("0");
                        sb2.Append(displayFormat);
                        displayFormat = sb2.ToString();
                    }
                    else if (displayFormat.Length == 2)
                    {
                        // convert to 010
                        StringBuilder sb2 = new StringBuilder();
                        sb2.Append("0");
                        sb2.Append(displayFormat);
                        displayFormat = sb2.ToString();
                    }

                    DataLogType logType = DataLogType.NULL;

                    int chNumber = -1;
                    // A source register outside every known range stops the whole parse with
                    // false.
                    if (!GetDataLogTypeAndChannelNumberFromSourceReg(addr, ref logType, ref chNumber))
                    {
                        return false;
                    }

                    DataLogTypeInfo newLogTypeInfo = new DataLogTypeInfo(logType, chNumber, displayFormat, regType);
                    listDataLogTypeInfo.Add(newLogTypeInfo);

                    string logMsg = "listDataLogTypeInfo[" + (listDataLogTypeInfo.Count - 1) + "]:" +
                                    "\r\nchannelNumber: " + newLogTypeInfo.channelNumber +
                                    "\r\nregType: " + newLogTypeInfo.regType +
                                    "\r\ndisplayFormat: " + newLogTypeInfo.displayFormat +
                                    "\r\ndataLogType: " + newLogTypeInfo.dataLogType;

                    Define.Logging.LogToFile(logMsg);
                }
                catch (Exception)
                {

                }

                c++;
            }
            // Rounds the byte total up to whole 16-bit registers: two F32 fields give 7 + 4 + 4 =
            // 15 bytes, rounded to 16, which is 8 registers.
            if (logDataReadLength % 2 != 0) logDataReadLength++;
            logDataReadLength /= 2;



            Define.Logging.LogToFile("logDataReadLength: " + logDataReadLength);
            Define.Logging.LogToFile("ProcessInfoResponse() exit");
            return true;
        }
        /// <summary>
        /// Maps a source register to its field type and 1-based channel number by range, halving
        /// the distance from the register just below the range. For example 0x0011 gives input 1,
        /// and 0x002F gives (0x2F - 0x0F) / 2 = 16. Input ranges give channels 1–16, digital ranges
        /// 1–4, totaliser ranges 1–10 and auxiliary ranges 1–16, matching the sizes of the
        /// decimal-place arrays. The digital, totaliser and auxiliary ranges shifted by dpOffset
        /// (1280) map to the same channels.
        /// </summary>
        public static bool GetDataLogTypeAndChannelNumberFromSourceReg(int sourceRegister, ref DataLogType type, ref int channelNumber)
        {
            type = DataLogType.NULL;

            int dpOffset = 1280;

            // find out the type
            // and adjust address for formulas (addr + 1)/2
            if (sourceRegister >= 0x0011 && sourceRegister <= 0x002F)
            {
                type = DataLogType.INPUT;
                channelNumber = (sourceRegister - 0x0F) / 2;
            }
            else if (sourceRegister >= 0x04A9 && sourceRegister <= 0x04C7)
            {
                type = DataLogType.INPUT;
                channelNumber = (sourceRegister - 0x04A7) / 2;
            }
            else if (sourceRegister >= 0x0285 && sourceRegister <= 0x02A3)
            {
                type = DataLogType.INPUT;
                channelNumber = (sourceRegister - 0x0283) / 2;
            }
            else if (sourceRegister >= 0x0171 && sourceRegister <= 0x0177)
            {
                type = DataLogType.DI;
                channelNumber = (sourceRegister - 0x016F) / 2;
            }
            else if (sourceRegister >= 0x020D && sourceRegister <= 0x0213)
            {
                type = DataLogType.DI;
                channelNumber = (sourceRegister - 0x020B) / 2;
            }
            else if (sourceRegister >= 0x020D + dpOffset && sourceRegister <= 0x0213 + dpOffset)
            {
                type = DataLogType.DI;
                channelNumber = (sourceRegister - 0x020B - dpOffset) / 2;
            }
            else if (sourceRegister >= 0x0121 && sourceRegister <= 0x0133)
            {
                type = DataLogType.TOT;
                channelNumber = (sourceRegister - 0x011F) / 2;
            }
            else if (sourceRegister >= 0x0121 + dpOffset && sourceRegister <= 0x0133 + dpOffset)
            {
                type = DataLogType.TOT;
                channelNumber = (sourceRegister - 0x011F - dpOffset) / 2;
            }
            else if (sourceRegister >= 0x013B && sourceRegister <= 0x0159)
            {
                type = DataLogType.AUX;
                channelNumber = (sourceRegister - 0x0139) / 2;
            }
            else if (sourceRegister >= 0x013B + dpOffset && sourceRegister <= 0x0159 + dpOffset)
            {
                type = DataLogType.AUX;
                channelNumber = (sourceRegister - 0x0139 - dpOffset) / 2;
            }
            else
            {
                return false;
            }

            if (type == DataLogType.NULL || (channelNumber == -1))
            {
                return false;
            }
            else
                return true;
        }
        /// <summary>
        /// Builds the source register for a channel, the reverse of
        /// GetDataLogTypeAndChannelNumberFromSourceReg, for S32 and F32 fields only; other types
        /// return false. Input 1 gives 1193 (0x04A9) as F32 or 645 (0x0285) as S32. Digital,
        /// totaliser and auxiliary F32 registers are their S32 registers plus 1280, so digital 1 is
        /// 525 (0x020D) or 1805.
        /// </summary>
        public static bool GetDataLogSourceReg(RegType regType, DataLogType type, int channelNumber, ref int sourceRegister)
        {
            sourceRegister = -1;

            if (regType != RegType.F32 && regType != RegType.S32)
            {
                return false;
            }

            int dpOffset = 1280;

            if (type == DataLogType.INPUT)
            {
                if (regType == RegType.F32)
                {
                    sourceRegister = channelNumber * 2 + 1191;
                }
                else if (regType == RegType.S32)
                {
                    sourceRegister = channelNumber * 2 + 643;
                }
            }
            else if (type == DataLogType.DI)
            {
                sourceRegister = channelNumber * 2 + 523;
                if (regType == RegType.F32)
                {
                    sourceRegister += dpOffset;
                }

            }
            else if (type == DataLogType.TOT)
            {
                sourceRegister = channelNumber * 2 + 287;
                if (regType == RegType.F32)
                {
                    sourceRegister += dpOffset;
                }
            }
            else if (type == DataLogType.AUX)
            {
                sourceRegister = channelNumber * 2 + 313;
                if (regType == RegType.F32)
                {
                    sourceRegister += dpOffset;
                }
            }
            else
            {
                return false;
            }

            return true;
        }
        #endregion

        /// <returns>True if logData has been read successfully, false otherwise.</returns>
        public bool PollLogData(LogPollType pLogPollType, ref int currentPointer, ref SingleDataLogEntry singleDataLogEntry)
        {
            // Reads the entry at currentPointer with up to three attempts, reading the info
            // register first if that has not been done. After a successful read the pointer moves
            // one slot, forward for RP and back for RRP, before the trigger is checked. An entry
            // whose trigger is not 23, 24 or 26 therefore returns false but is still passed over.
            // After a failed attempt the pointer register is rewritten with currentPointer; after
            // three failures the method returns false with the pointer unchanged.
            ushort startAdrs = 0;
            switch (pLogPollType)
            {
                case LogPollType.RRP:
                    startAdrs = 0x40A4;
                    break;
                case LogPollType.WP:

                    break;
                case LogPollType.RP:
                    startAdrs = 0x40A8;
                    break;
            }
            bool read = false;
            int j = 0;
            int tryTimes = 3;
            if (!dataInfoHasBeenRead && ReadInfoRegister())
            {
                dataInfoHasBeenRead = true;
            }
            while (!read && j < tryTimes)
            {
                singleDataLogEntry = new SingleDataLogEntry();
                read = ReadSingleLogData(currentPointer, startAdrs, ref singleDataLogEntry);
                j++;

                if (read == true)
                {
                    // Read succeeded, move the local pointer on
                    switch (pLogPollType)
                    {
                        case LogPollType.RRP:
                            currentPointer -= 1;
                            break;
                        case LogPollType.WP:
                            MyMessageBox.Show("Still to be implemented", MyMessageBox.Icons.EXCLAMATION);
                            break;
                        case LogPollType.RP:
                            currentPointer += 1;
                            break;
                    }

                    if (singleDataLogEntry.trigger == 23 || singleDataLogEntry.trigger == 24 || singleDataLogEntry.trigger == 26)
                    {
                        // trigger successful, return
                        return true;
                    }
                    else
                    {
                        Define.Logging.LogToFile("Unsupported trigger found, trigger=" + singleDataLogEntry.trigger);
                        // Invalid trigger, return unsuccessfully
                        return false;
                    }
                }

                // if poll unsuccessful, reassign pointer.
                int rrp = -1, wp = -1, rp = -1;
                GetPointersFromDevice(ref rrp, ref wp, ref rp);
                switch (pLogPollType)
                {
                    case LogPollType.RRP:
                        AssignPointerWithValue(LogPollType.RRP, currentPointer);
                        break;
                    case LogPollType.WP:
                        MyMessageBox.Show("Still to be implemented", MyMessageBox.Icons.EXCLAMATION);
                        break;
                    case LogPollType.RP:
                        AssignPointerWithValue(LogPollType.RP, currentPointer);
                        break;
                }
            }
            return false;
            
        }

        /// <summary>
        /// Sends one combined request that writes readPointer into register 0x01EA, the RP
        /// register, and reads logDataReadLength registers from startAdrs. The reply is then
        /// decoded by ProcessLogData. The read size comes from the info register, so that register
        /// must have been read first.
        /// </summary>
        public bool ReadSingleLogData(int readPointer, ushort startAdrs, ref SingleDataLogEntry singleLogDataEntry)
        {
            ushort[] wpToWrite = Define.Utilities.MyConvert.S32_to_TwoU16s(readPointer);
            if (!Define.ModbusMaster.TcpRtuWrap.ReadWriteCombo(startAdrs, logDataReadLength, 0x01EA, wpToWrite))
            {
                Define.Logging.LogToFile("Inside ReadSingleLogData(), ReadWriteCombo returned false");
                return false;
            }

            byte[] data = null;

            if (Define.ModbusMaster.TcpRtuWrap.conType == Define.ModbusMaster.ConType.RTU || Define.ModbusMaster.TcpRtuWrap.conType == Define.ModbusMaster.ConType.PROG_PORT)
            {
                data = Define.ModbusMaster.TcpRtuWrap.arrbyRTUdata;
            }
            else
            {
                data = Define.ModbusMaster.TCPfunctions.GetLastReceivedData();
            }


            return ProcessLogData(data, TransferMethod.COM, ref singleLogDataEntry);
        }

        public enum TransferMethod { COM, SD_CARD }
        /// <summary>
        /// Decodes one entry. Byte 0 is the trigger, bytes 1 to 3 the day, month and year, and
        /// bytes 4 to 6 a big-endian time count that is divided by 100 into whole seconds. The
        /// fields listed in listDataLogTypeInfo follow from byte 7 on. An impossible date, or any
        /// exception, returns false; on the exception path every data byte is logged.
        /// </summary>
        public bool ProcessLogData(byte[] data, TransferMethod transferMethod, ref SingleDataLogEntry singleLogDataEntry)
        {
            try
            {
                singleLogDataEntry = new SingleDataLogEntry();

                singleLogDataEntry.trigger = data[0];

                int day = data[1];
                int month = data[2];
                string strDate = data[3].ToString();
                // A year of two digits gets "20" in front, so 24 becomes 2024.
                if (strDate.Length < 3)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("20");
                    sb.Append(strDate);
                    strDate = sb.ToString();
                }
                int year = Convert.ToInt32(strDate);

                // This is integer division: bytes 0x00, 0x8C and 0xA0 give 36000 / 100 = 360 s, a
                // time of 00:06:00.
                double secondsAtTimestamp = (data[4] * 65536 + data[5] * 256 + data[6]) / initDisplayCount;

                TimeSpan ts = TimeSpan.FromSeconds(secondsAtTimestamp);

                try
                {
                    singleLogDataEntry.timestamp = new DateTime(year, month, day, ts.Hours, ts.Minutes, ts.Seconds);
                }
                catch (Exception)
                {
                    return false;
                }

                // Process other log values:
                int i = 7;
                // i walks through the data in layout order, so listDataLogTypeInfo must describe
                // the fields in the order the device stores them.
                foreach (DataLogTypeInfo logInfo in listDataLogTypeInfo)
                {
                    int dp = 0;

                    // Get Decimal Point
                    switch (logInfo.dataLogType)
                    {
                        case DataLogType.INPUT:

                            // Channel numbers are 1-based, while the decimal-place arrays are
                            // indexed from 0.
                            dp = dp_Channels[logInfo.channelNumber - 1];
                            break;
                        case DataLogType.DI:
                            dp = dp_DI[logInfo.channelNumber - 1];
                            break;
                        case DataLogType.TOT:
                            dp = dp_Tot[logInfo.channelNumber - 1];
                            break;
                        case DataLogType.AUX:
                            dp = dp_Aux[logInfo.channelNumber - 1];
                            break;
                        default:
                            break;
                    }

                    // Check record type to determine how many bytes to read
                    byte[] arrayVal = new byte[4];
                    string sampleValString = string.Empty;
                    switch (logInfo.regType)
                    {
                        case RegType.S32:

                            arrayVal[0] = data[i];
                            arrayVal[1] = data[i + 1];
                            arrayVal[2] = data[i + 2];
                            arrayVal[3] = data[i + 3];
                            i += 4;
                            // ib1 is the first 16-bit word and ib2 the second, each read high byte
                            // first; they are passed to TwoU16s_to_S32 with the second word first.
                            UInt16 ib1 = (UInt16)(arrayVal[1] | (arrayVal[0] << 8));
                            UInt16 ib2 = (UInt16)(arrayVal[3] | (arrayVal[2] << 8));

                            int sampleValInt = Define.Utilities.MyConvert.TwoU16s_to_S32(new ushort[] { ib2, ib1 });
                            sampleValString = FormatToCorrectDP(sampleValInt, dp);

                            break;
                        case RegType.F32:
                            // The four bytes are reversed so that BitConverter, on a little-endian
                            // host, reads the big-endian float stored in the entry.
                            arrayVal[3] = data[i];
                            arrayVal[2] = data[i + 1];
                            arrayVal[1] = data[i + 2];
                            arrayVal[0] = data[i + 3];
                            i += 4;
                            float sampleValFloat = BitConverter.ToSingle(arrayVal, 0);
                            // A float too large for decimal throws OverflowException here, which
                            // the outer catch turns into false.
                            sampleValString = FormatToCorrectDP((decimal)sampleValFloat, dp);
                            break;
                    }

                    singleLogDataEntry.listLogValues.Add(new DataLogValue(logInfo, sampleValString));


                }

                return true;
            }
            catch (Exception ex)
            {
                string sExLog = "Error in ProcessLogData():\r\n";

                for (int i = 0; i < data.Length; i++)
                {
                    sExLog = sExLog + "data[" + i + "]: " + data[i] + "\r\n";
                }

                sExLog = sExLog + "ex: " + ex;
                Define.Logging.LogToFile(sExLog);

                return false;
            }
        }

        private short[] ByteArrayConvertor(byte[] arr)
        {
            short[] retValue = new short[1];

            for (int i = 0; i < arr.Length; i++)
            {
                retValue[0] += arr[i];

                if (i != arr.Length - 1) retValue[0] <<= 8;
            }

            return retValue;
        }
        /// <summary>
        /// Scales the raw integer down by 10^dp before formatting, so 12345 with dp 2 becomes
        /// 123.45 and is shown as "123.45".
        /// </summary>
        private string FormatToCorrectDP(int intVal, int dp)
        {
            decimal decVal = (decimal)intVal;
            decimal dpMult = (decimal)Math.Pow(10, dp);

            decVal = (decVal) / dpMult;

            return FormatToCorrectDP(decVal, dp);
        }
        /// <summary>
        /// Builds the format "#0" plus dp zeros after a point: dp 2 gives "#0.00" and dp 0 gives
        /// "#0". The value is rounded to dp places and always shows at least one integer digit.
        /// </summary>
        private string FormatToCorrectDP(decimal decVal, int dp)
        {
            // result to return
            string returnStr = "#0";
            if (dp > 0) returnStr += ".";

            for (int i = 0; i < dp; i++)
            {
                returnStr += "0";
            }

            return decVal.ToString(returnStr);
        }
        private string GetDisplayFormat(int intVal, string displayFormat, bool hasAlphaChar)
        {
            return intVal.ToString();
        }

        /// <summary>
        /// Turns the first three characters of a settings code into display text for the buffer
        /// type, the time-stamp style and the print trigger. A character with no matching case
        /// leaves that output unchanged, and a code shorter than three characters throws
        /// IndexOutOfRangeException.
        /// </summary>
        public void GetDataLoggingSetting(string timeCode, ref string dataLogBufferType, ref string DateTimeStamp, ref string LogPrintTrigger)
        {
            // Data Logging
            switch (timeCode[0])
            {
                case '0':
                    dataLogBufferType = "No Data Logging";
                    break;
                case '1':
                    dataLogBufferType = "Cyclic Buffer";
                    break;
                case '2':
                    dataLogBufferType = "Linear FIFO Buffer";
                    break;
                case '3':
                    dataLogBufferType = "Reset Buffer Number to 0";
                    break;
            }

            // Printer Time Stamp
            switch (timeCode[1])
            {
                case '0':
                    DateTimeStamp = "Printer No Time Stamp";
                    break;
                case '1':
                    DateTimeStamp = "Printer mm-dd-yy hrs:mins:sec";
                    break;
                case '2':
                    DateTimeStamp = "Printer dd-mm-yy hrs:mins:sec";
                    break;
                case '3':
                    DateTimeStamp = "Printer hrs:mins:sec";
                    break;
                case '4':
                    DateTimeStamp = "Spreadsheet No Time Stamp";
                    break;
                case '5':
                    DateTimeStamp = "Spreadsheet mm-dd-yy hrs:mins:sec";
                    break;
                case '6':
                    DateTimeStamp = "Spreadsheet dd-mm-yy hrs:mins:sec";
                    break;
                case '7':
                    DateTimeStamp = "Spreadsheet hrs:mins:sec";
                    break;
            }

            // Log Print Trigger
            switch (timeCode[2])
            {
                case '0':
                    LogPrintTrigger = "No Trigger";
                    break;
                case '1':
                    LogPrintTrigger = "PROGRAM";
                    break;
                case '2':
                    LogPrintTrigger = "F1 BUTTON";
                    break;
                case '3':
                    LogPrintTrigger = "F2 BUTTOM";
                    break;
                case '4':
                    LogPrintTrigger = "HOLD PIN";
                    break;
                case '5':
                    LogPrintTrigger = "LOCK PIN";
                    break;
            }
        }


        /// <summary>
        /// Resets WP memory location to 0 in device memory.
        /// </summary>
        /// <returns></returns>
        public static bool ResetLoggedData(string devSerial)
        {
            // The saved read pointer is set to -1 only when this write succeeds; InitPoll later
            // treats that -1 as a first connection.
            bool done = ResetPointer(0x01E8);

            if (done)
                DBMethods.WriteRPtoDatabaseWithXDate(devSerial, -1, 0);

            return done;
        }

        /// <summary>
        /// Writes 20 source register addresses into the block at 0x10B2: the sixteen input
        /// registers 0x11 to 0x2F and the four digital registers 0x20D to 0x213, all of which
        /// GetDataLogTypeAndChannelNumberFromSourceReg maps to channels. Any exception becomes
        /// false.
        /// </summary>
        public bool WriteLogPointersToDevice()
        {

            try
            {
                ushort[] regToWrite = { 0x11, 0x13, 0x15, 0x17, 0x19, 0x1B, 0x1D, 0x1F, 0x21, 0x23, 0x25, 0x27, 0x29, 0x2B, 0x2D, 0x2F,
                                        0x20D, 0x20F, 0x211, 0x213};

                return Define.ModbusMaster.TcpRtuWrap.WriteRegisterBlock(0x10B2, 20, regToWrite);
            }
            catch (Exception)
            {
                return false;
            }



        }
        /// <summary>
        /// Reads 32 registers from the same block at 0x10B2 into pointers; returns false on a
        /// failed read or an exception.
        /// </summary>
        public bool GetLogPointersFromDevice(ref ushort[] pointers)
        {
            try
            {
                return Define.ModbusMaster.TcpRtuWrap.ReadRegisterBlock(ref pointers, 0x10B2, 32);

            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Reads RRP, WP and RP in one block. RRP comes from offsets 0–1, WP from 4–5 and RP from
        /// 6–7, each joined into an unsigned 32-bit value and cast to int. These are the same
        /// register pairs that AssignPointerWithValue writes at 0x01E4, 0x01E8 and 0x01EA.
        /// </summary>
        public static bool GetPointersFromDevice(ref int rrp, ref int wp, ref int rp)
        {
            ushort[] registers = null;

            int rrpReg = 484;
            int wpReg = 488;
            int rpReg = 490;

            int minReg = rrpReg;
            int maxReg = rpReg;

            Define.Utilities.Helper.GetMinMax(new int[] { rrpReg, wpReg, rpReg }, ref minReg, ref maxReg);

            // The +2 takes in the second register of the highest pointer: (490 - 484) + 2 = 8
            // registers.
            int numRegToRead = (maxReg - minReg) + 2;

            try
            {
                if (!Define.ModbusMaster.TcpRtuWrap.ReadRegisterBlock(ref registers, minReg, numRegToRead))
                {
                    return false;
                }

                rrp = (int)Define.Utilities.MyConvert.TwoU16s_to_U32(new ushort[] { registers[rrpReg - minReg], registers[rrpReg - minReg + 1] });
                wp = (int)Define.Utilities.MyConvert.TwoU16s_to_U32(new ushort[] { registers[wpReg - minReg], registers[wpReg - minReg + 1] });
                rp = (int)Define.Utilities.MyConvert.TwoU16s_to_U32(new ushort[] { registers[rpReg - minReg], registers[rpReg - minReg + 1] });

                Define.Logging.LogToFile("Pointers have been read: RRP=" + rrp + ", WP=" + wp + ", RP=" + rp);
                return true;
            }
            catch (Exception ex)
            {
                Define.Logging.LogToFile("Error in GetPointersFromDevice, ex: " + Define.Logging.GetExceptionAsLogString(ex));
                return false;
            }

        }

        /// <summary>
        /// Writes 0 to both registers of the pointer pair that starts at reg.
        /// </summary>
        public static bool ResetPointer(int reg)
        {
            int val = 0;
            byte[] arrayVal = BitConverter.GetBytes(val);
            ushort regVal1 = BitConverter.ToUInt16(arrayVal, 0);
            ushort regVal2 = BitConverter.ToUInt16(arrayVal, 2);

            return Define.ModbusMaster.TcpRtuWrap.WriteRegisterBlock(reg, 2, new ushort[] { regVal1, regVal2 });
        }

        /// <summary>
        /// Reads status register 0x20EA. Bit 0 clear means internal storage only; bit 0 set with
        /// bit 7 clear means the card is removed. Otherwise it reads 0x20EF and reports
        /// SD_TRANSFERRING when that register is 0 and SD_GOOD when it is not. It returns false
        /// only when a register read fails, leaving stStatus as NULL.
        /// </summary>
        public static bool GetSDCardStatus(ref SD_STATUS stStatus)
        {
            stStatus = SD_STATUS.NULL;
            ushort[] res = null;
            if (!Define.ModbusMaster.TcpRtuWrap.ReadRegisterBlock(ref res, 0x20EA, 1))
            {
                return false;
            }

            // Check if internal storage
            if (Define.Utilities.Helper.IsBitSet(0, res[0]))
            {
                // Only check mount status if reading SD card
                if (!Define.Utilities.Helper.IsBitSet(7, res[0]))
                {
                    // Not mounted, return status
                    stStatus = SD_STATUS.SD_REMOVED;
                    return true;
                }
            }
            else
            {
                // internal only
                stStatus = SD_STATUS.INTERNAL_ONLY;
                return true;
            }

            // Read the scan number register
            ushort[] scanNumber = null;
            if (!Define.ModbusMaster.TcpRtuWrap.ReadRegisterBlock(ref scanNumber, 0x20EF, 1))
            {
                return false;
            }

            // if 0 then SD card is currently transferring
            if (scanNumber[0] == 0)
            {
                stStatus = SD_STATUS.SD_TRANSFERRING;
            }
            else
            {
                stStatus = SD_STATUS.SD_GOOD;
            }

            return true;
        }
        public enum SD_STATUS
        {
            NULL,
            INTERNAL_ONLY,
            SD_REMOVED,
            SD_TRANSFERRING,
            SD_GOOD,
        }

        /// <summary>
        /// Shows a message box and returns false for a failed read, an ongoing transfer or a
        /// removed card. INTERNAL_ONLY and SD_GOOD pass without a message.
        /// </summary>
        public static bool ValidateSDCardStatusIsReady()
        {
            SD_STATUS stStatus = SD_STATUS.NULL;
            if (!GetSDCardStatus(ref stStatus) || stStatus == SD_STATUS.NULL)
            {
                MyMessageBox.Show("Error reading from device", MyMessageBox.Icons.CROSS);
                return false;
            }
            else if (stStatus == SD_STATUS.SD_TRANSFERRING)
            {
                MyMessageBox.Show("Data is currently being transferred from internal storage onto the SD card.\n" +
                                    "Please try again later", MyMessageBox.Icons.INFORMATION);
                return false;
            }
            else if (stStatus == SD_STATUS.SD_REMOVED)
            {
                MyMessageBox.Show("SD Card not found.\n" +
                    "Please insert SD Card into device and try again.", MyMessageBox.Icons.CROSS);
                return false;
            }

            return true;
        }
        #endregion
        #endregion
    }
}
