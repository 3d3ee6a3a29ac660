/*
 * Reads a device's sample log over Modbus (RTU, programming port or TCP through TcpRtuWrap) on a
 * BackgroundWorker and reports the results through the ProgressChanged and Complete events. Start
 * first works out where to begin and how many samples to read, using the device write pointer, the
 * wrap and SD-card status registers, and the read position and timestamp stored in the database
 * from an earlier poll. The worker then reads either a sparse overview of a long range or every
 * new sample. Each ReadLog call writes a read position, reads one raw record, and decodes it
 * against the record layout that ReadInfoRegister parsed from the device. Fields such as
 * gMaxSamples, gCurrentRp, the per-channel decimal-place arrays and _cancelRead are shared between
 * the caller's thread and the worker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Define.Utilities;
using Define.ModbusMaster;
using WorkBench;
using System.ComponentModel;
using System.Collections;
using WorkBench.ComClasses;
using WorkBench.DataClasses;
using WorkBench.Helpers;
using Define;

namespace WorkBench.DataLogReader
{
    public partial class DataLogHelper
    {
        #region Events
        /// <summary>
        /// Raised from the worker's progress handler with a null sender. It carries the percentage
        /// and the last time-remaining text.
        /// </summary>
        public event EventHandler<EventArgs<ReadProgress>> ProgressChanged;
        /// <summary>
        /// Raised once per read when the worker completes, with a null sender. It carries the
        /// ReadCompleteData built at the end of bwRead_DoWork, including whether the read was
        /// cancelled or failed.
        /// </summary>
        public event EventHandler<EventArgs<ReadCompleteData>> Complete;

        #endregion

        #region Property Members

        /// <summary>
        /// Decimal places per input channel, digital input, totaliser and aux source.
        /// ProcessLogData indexes them by channelNumber - 1, so a descriptor's channel number must
        /// fall within the array's size.
        /// </summary>
        private int[] dp_Channels = new int[16];
        private int[] dp_DI = new int[4];
        private int[] dp_Tot = new int[10];
        private int[] dp_Aux = new int[16];
        /// <summary>
        /// Set by CancelRead on the caller's thread and polled by the worker loops. bwRead_DoWork
        /// clears it after building the result, so one cancel affects only the read in progress.
        /// </summary>
        private bool _cancelRead = false;
        public bool eventHandlersLinked = false;

        private int sampleSize = 0;
        /// <summary>
        /// Cleared by GenInit so that the next ReadLog call reparses the record layout from the
        /// device before decoding any sample.
        /// </summary>
        private bool dataInfoHasBeenRead = false;
        private int timeFormat;
        /// <summary>
        /// Record length in 16-bit registers once ProcessInfoResponse has finished. During parsing
        /// it briefly holds a byte count.
        /// </summary>
        private int logDataReadLength = 0;
        List<DataLogTypeInfo> listDataLogTypeInfo = new List<DataLogTypeInfo>();
        /// <summary>
        /// Log capacity in samples, read from the device in GenInit. Every wrap calculation in this
        /// class uses it as the ring-buffer size.
        /// </summary>
        private int gMaxSamples = 0;
        private string firmwareVersion = string.Empty;

        /// <summary>
        /// Position after the last sample read by a completed, uncancelled poll. An UPDATE poll
        /// resumes from here.
        /// </summary>
        private int gCurrentRp = 0;
        /// <summary>
        /// Read position loaded from the database for this device serial. A value of -1 makes a
        /// wrapped INIT poll treat the stored position as lost.
        /// </summary>
        private int gDbRp = 0;

        private int _readCount;
        public int gReadCount { get { return _readCount; } }

        /// <summary>
        /// Set only after a full INIT read of every sample finishes without cancellation. An INIT
        /// read that takes the sparse path leaves it false.
        /// </summary>
        private bool _hasCaughtUp = false;
        public bool gHasCaughtUp { get { return _hasCaughtUp; } }

        private string timeRemaining = string.Empty;
        private DateTime gLastTimeUpdate = new DateTime();
        #endregion

        #region Members
        /// <summary>
        /// Device register addresses of the pointers that AssignPointerWithValue can write. Each
        /// pointer spans two registers holding an unsigned 32-bit value.
        /// </summary>
        readonly int regAdd_RRP = 484;
        readonly int regAdd_WP = 488;
        readonly int regAdd_RP = 490;
        /// <summary>
        /// Start address of the record that each ReadLog call reads after writing the read position
        /// to regAdd_RP.
        /// </summary>
        readonly ushort pollAdd = 16552;
        /// <summary>
        /// Margin in samples kept clear of the write pointer when the whole ring has to be read.
        /// The oldest slots next to the write pointer are skipped so that entries being overwritten
        /// during the read are not included.
        /// </summary>
        readonly int overWrittenReadCountProtection = 10;
        #endregion

        /// <summary>
        /// Wires the worker handlers once per instance. Cancellation is signalled only through the
        /// _cancelRead flag, which the poll loops check.
        /// </summary>
        public DataLogHelper()
        {
            bwRead.WorkerReportsProgress = true;
            bwRead.WorkerSupportsCancellation = true;
            bwRead.DoWork += new DoWorkEventHandler(bwRead_DoWork);
            bwRead.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwRead_RunWorkerCompleted);
            bwRead.ProgressChanged += new ProgressChangedEventHandler(bwRead_ProgressChanged);
        }

        /// <summary>
        /// Prepares an INIT poll. It loads capacity, channel presence and decimal places, and
        /// forces the record layout to be reread. It returns false as soon as a capacity or
        /// presence read fails.
        /// </summary>
        private bool GenInit()
        {
            Logging.LogToFile("DataLogHelpers.GenInit() entry");

            dataInfoHasBeenRead = false;
            _hasCaughtUp = false;

            bool res = ComClasses.Config_ReadWrites.GetLoggingCapacity(ref gMaxSamples);
            if (!res) { return false; }
            Logging.LogToFile("maxSamples: " + gMaxSamples);

            Logging.LogToFile("Detecting present channels: ");
            ushort[] data = null;
            // Presence is rebuilt on each call. Statix.firstPresentChannel is only assigned while
            // it is -1, so a value set by an earlier call stays.
            Statix.channelIsPresent = new bool[16];

            List<int> presentChannels = new List<int>();
            res = TcpRtuWrap.ReadRegisterBlock(ref data, 4591, 16);
            if (!res)
                return false;

            for (int i = 0; i < 16; i++)
            {
                // Only the low byte of each register is examined. A channel counts as present when
                // bit 2 is clear.
                byte b = (byte)data[i];
                BitArray nBits = new BitArray(new byte[] { b });
                Statix.channelIsPresent[i] = !nBits[2];
                Logging.LogToFile(string.Format("Channel {0} present: {1}", i + 1, Statix.channelIsPresent[i]));
                if (Statix.channelIsPresent[i])
                {
                    presentChannels.Add(i + 1);
                    if (Statix.firstPresentChannel == -1)
                        Statix.firstPresentChannel = i + 1;
                }
            }

            for (int i = 0; i < 16; i++)
                IMDataClass.ReadChannelDP(i + 1, ref dp_Channels[i]);
            for (int i = 0; i < 4; i++)
                DIDataClass.ReadDI_DP(i + 1, ref dp_DI[i]);
            for (int i = 0; i < 10; i++)
                TotDataClass.ReadTotDP(i + 1, ref dp_Tot[i]);
            // Aux values are always formatted with zero decimal places.
            for (int i = 0; i < 16; i++)
                dp_Aux[i] = 0;
            return true;
        }

        #region Polling control
        private bool _isReading = false;
        public bool isReading { get { return _isReading; } }

        BackgroundWorker bwRead = new BackgroundWorker();

        public bool Start(PollType pollType)
        {
            return Start(pollType, 100, 10);
        }

        /// <summary>
        /// Wraps _Start so that any failure, including a thrown MissingSDCard_Ex caught inside,
        /// clears _isReading. On success the flag stays set until bwRead_RunWorkerCompleted runs.
        /// </summary>
        public bool Start(PollType pollType, int initRead, int initDisplayCount)
        {
            bool res = _Start(pollType, initRead, initDisplayCount);
            if (!res)
                _isReading = false;
            return res;
        }

        /// <summary>
        /// Computes startReadPosition and _readCount for the chosen poll type, then hands them to
        /// the worker. An UPDATE poll reads from gCurrentRp up to the current write pointer. An
        /// INIT poll reads from slot 0 if the log has never wrapped. If it has wrapped, it resumes
        /// from the database position, or reads almost the whole ring when that position is gone.
        /// </summary>
        private bool _Start(PollType pollType, int initRead, int initDisplayCount)
        {
            Logging.LogToFile("Start() entry");
            // Set before any device access so callers see a read in progress. Start resets it if
            // this method returns false.
            _isReading = true;

            try
            {
                ushort[] readback = null;
                // Throws MissingSDCard_Ex when the SD status is not ready. The catch below turns
                // that into a false return.
                ValidateConnection();
                bool hasWrappedAtLeastOnce = false;
                bool hasOverwritten = false;

                //set up log
                int writePointer = -1;
                int startReadPosition = -1; //start point to start reading, taking into account 'lazy read'

                if (pollType == PollType.UPDATE)
                {
                    //get write pointer
                    bool res = GetWritePointerFromDevice(ref writePointer);
                    if (!res)
                        return false;
                    Logging.LogToFile("writePointer: " + writePointer);

                    startReadPosition = gCurrentRp;

                    //count
                    _readCount = writePointer - gCurrentRp;
                }
                else
                {
                    if (!GenInit())
                        return false;

                    //read last display update rp from database (set in previous poll)
                    DBMethods.ReadRPFromDB(Statix.devSerial, ref gDbRp);
                    Logging.LogToFile("dbRp: " + gDbRp);

                    //have we wrapped? read sd card status register
                    SD_STATUS stSDStatus = SD_STATUS.NULL;
                    bool res = GetSDCardStatus(ref stSDStatus, ref hasWrappedAtLeastOnce);
                    if (!res)
                        return false;

                    //since internal doesnt update bit3, ill 'manually' check if it has wrapped
                    if (stSDStatus == SD_STATUS.INTERNAL_ONLY)
                    {
                        res = TcpRtuWrap.ReadRegisterBlock(ref readback, 8424, 1);
                        if (!res)
                            return false;

                        hasWrappedAtLeastOnce = Helper.IsBitSet(3, readback[0]);
                    }
                    else
                    {
                        // For SD-backed logging only the success of this read is checked, and the
                        // wrap flag from GetSDCardStatus is kept.
                        res = TcpRtuWrap.ReadRegisterBlock(ref readback, 8427, 1);
                        if (!res)
                            return false;
                    }
                    Logging.LogToFile("hasWrappedAtLeastOnce: " + hasWrappedAtLeastOnce);

                    //get write pointer
                    res = GetWritePointerFromDevice(ref writePointer);
                    if (!res)
                        return false;
                    Logging.LogToFile("writePointer: " + writePointer);

                    if (!hasWrappedAtLeastOnce)
                    {
                        _readCount = writePointer;
                        startReadPosition = 0;
                    }
                    else
                    {
                        //has display update readposition (stored database) been overwritten? ---------------------------
                        if (gDbRp == -1)
                        {
                            hasOverwritten = true;
                        }
                        else if (!HasDbRpBeenOverwritten(gDbRp, ref hasOverwritten))
                        {
                            return false;
                        }

                        Logging.LogToFile("hasOverwritten: " + hasOverwritten);

                        if (hasOverwritten)
                        {
                            // With a ring of 1000 and a write pointer of 300, this reads 990
                            // samples starting at slot 310 and ending just before slot 300.
                            _readCount = gMaxSamples - overWrittenReadCountProtection;
                            startReadPosition = AdjustReadPositionIfWrapped(writePointer + overWrittenReadCountProtection);
                        }
                        else
                        {
                            _readCount = writePointer - gDbRp;
                            startReadPosition = gDbRp;
                        }
                    }
                }

                Logging.LogToFile("startReadPosition: " + startReadPosition);

                if (_readCount < 0)
                    _readCount = gMaxSamples - startReadPosition + writePointer;

                Logging.LogToFile("readCount=" + _readCount);

                ReadArguments readArgs =
                    new ReadArguments(pollType, gMaxSamples, _readCount, startReadPosition, initRead, initDisplayCount);
                // Throws if the worker is already busy. The catch then returns false.
                bwRead.RunWorkerAsync(readArgs);

            }
            catch (Exception ex)
            {
                Logging.LogToFile("Error in InitPoll: " + ex);
                return false;
            }
            Logging.LogToFile("Start() exit");
            return true;
        }

        public void CancelRead()
        {
            _cancelRead = true;
        }
        #endregion

        #region bwRead actions
        /// <summary>
        /// Runs on the worker thread. It chooses the sparse overview or a full read, stores where
        /// reading stopped and builds the result for Complete, including on failure.
        /// </summary>
        private void bwRead_DoWork(object sender, DoWorkEventArgs e)
        {
            ReadArguments readArgs = (ReadArguments)e.Argument;

            DataLogCollection dataLogCollection = null;

            int readPosition = readArgs.startReadPosition;

            bool cond1 = readArgs.pollType == PollType.INIT;
            // The sparse path is taken only for INIT polls with at least initRead +
            // initDisplayCount samples to read. With the defaults of 100 and 10, a count of 5000
            // takes it and a count of 80 does not.
            bool cond2 = !(readArgs.readCount < (readArgs.initRead + readArgs.initDisplayCount));
            bool isInitialRead = cond1 && cond2;
            bool res = false; //false = bad poll
            
            try
            {
                if (isInitialRead)
                {
                    res = PollInitialDisplay(readArgs, ref readPosition, ref dataLogCollection);
                }
                else
                {
                    // An UPDATE poll never sets _hasCaughtUp. Only a non-UPDATE read that covered
                    // every sample sets it.
                    res = PollEveryNewSample(readArgs.readCount, ref readPosition, ref dataLogCollection);
                    if (res && readArgs.pollType != PollType.UPDATE && !_cancelRead)
                        _hasCaughtUp = true;
                }
            }
            catch (Exception ex)
            {
                Logging.LogToFile("Error in bwRead_DoWork: " + ex);
                res = false;
            }

            if (res)
            {
                if (!_cancelRead)
                {
                    // A cancelled read leaves gCurrentRp unchanged, so the next UPDATE poll starts
                    // where the last complete poll stopped.
                    gCurrentRp = AdjustReadPositionIfWrapped(readPosition);
                }

                //make sure logs logged are correct on hard roll over
                List<SingleDataLogEntry> logs = new List<SingleDataLogEntry>();
                if (dataLogCollection.listLogEntries.Count > 1)
                {
                    SingleDataLogEntry firstLog = dataLogCollection.listLogEntries[0];
                    SingleDataLogEntry lastLog = dataLogCollection.listLogEntries[dataLogCollection.listLogEntries.Count - 1];
                    logs.Add(firstLog);
                    logs.Add(lastLog);

                    TimeSpan ts = lastLog.timestamp - firstLog.timestamp;
                }

                int index = -1;
                for (int i = 0; i < dataLogCollection.listLogEntries.Count; i++)
                {
                    // Finds the entry stored for the slot five before the end of the ring. It then
                    // collects up to 11 entries from there so that samples on both sides of the
                    // wrap point reach OutputLogs.
                    if (dataLogCollection.listLogEntries[i].readPosition == gMaxSamples - 5)
                        index = i;
                }
                if (index != -1)
                {
                    for (int i = index; i < index + 11; i++)
                    {
                        if (i < dataLogCollection.listLogEntries.Count)
                        {
                            logs.Add(dataLogCollection.listLogEntries[i]);
                        }
                    }
                }
                OutputLogs(logs);

                bwRead.ReportProgress(100); //show all loading done at end
            }

            // This result is built even when res is false. In that case dataLogCollection may
            // still be null.
            e.Result = new ReadCompleteData(readArgs.pollType, readPosition, dataLogCollection, _cancelRead, !res, isInitialRead);
            _cancelRead = false;
        }

        private void OutputLogs(List<SingleDataLogEntry> logs)
        {
            foreach (SingleDataLogEntry log in logs)
            {
            }
        }

        /// <summary>
        /// Wraps a position at most one ring length past the end back into range. With capacity
        /// 1000, position 1003 becomes 3, and 999 stays 999.
        /// </summary>
        private int AdjustReadPositionIfWrapped(int readPosition)
        {
            if (readPosition >= gMaxSamples)
                readPosition -= gMaxSamples;
            return readPosition;
        }

        private void bwRead_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _isReading = false;

            ReadCompleteData readCompleteData = (ReadCompleteData)e.Result;
            

            if (Complete != null)
                Complete(null, new EventArgs<ReadCompleteData>(readCompleteData));
        }

        /// <summary>
        /// Estimates the remaining time from the average ticks per sample so far multiplied by the
        /// samples left. It stores the estimate in timeRemaining, which the progress handler reads.
        /// Callers pass a counter of at least 1. For example, 3725 seconds left gives "1h 2m 5s",
        /// 65 gives "1m 5s" and 9 gives "9s".
        /// </summary>
        private void UpdateTimeRemainingFromProgress(int pCounter, int pTotalSamples, DateTime startTime)
        {
            TimeSpan timeElapsed = DateTime.Now - startTime;

            long pollsPerTick = timeElapsed.Ticks / pCounter;

            int currentCounter = pTotalSamples - pCounter;
            long ticksRemaining = pollsPerTick * currentCounter;
            TimeSpan timeRemainingLeft = new TimeSpan(ticksRemaining);
            // The estimate is rounded up, so a final fraction of a second shows as 1s rather than
            // 0s.
            int secondsRemaining = Convert.ToInt32(Math.Ceiling(timeRemainingLeft.TotalSeconds));
            int minutesRemaining = 0;
            int hoursRemaining = 0;

            //  Format time for display
            while (secondsRemaining > 59)
            {
                secondsRemaining -= 60;
                minutesRemaining++;
            }
            while (minutesRemaining > 59)
            {
                minutesRemaining -= 60;
                hoursRemaining++;
            }

            timeRemaining = "";
            if (hoursRemaining > 0)
                timeRemaining += hoursRemaining + "h ";
            if (hoursRemaining > 0 || minutesRemaining > 0)
                timeRemaining += minutesRemaining + "m ";
            timeRemaining += secondsRemaining + "s";

        }

        /// <summary>
        /// Throttled through gLastTimeUpdate to at most one report per second. This also limits how
        /// often the time estimate is recalculated. Sample 37 of 110 gives 33.6, which is floored
        /// to 33 percent and clamped to 0 to 100.
        /// </summary>
        private void ReportProgressPolling(int counter, int totalSamples, DateTime startTime)
        {
            if ((DateTime.Now - gLastTimeUpdate).TotalSeconds <= 1) //update only once per second
                return;
            gLastTimeUpdate = DateTime.Now;

            UpdateTimeRemainingFromProgress(counter, totalSamples, startTime);

            try
            {
                double progress = (double)counter / (double)totalSamples * 100.0;
                progress = Math.Floor(progress);
                if (progress > 100)
                    progress = 100;
                if (progress < 0)
                    progress = 0;
                int intProg = Convert.ToInt32(progress);
                bwRead.ReportProgress(intProg);
            }
            catch (Exception) { }
        }

        private void bwRead_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (ProgressChanged != null)
            {
                ReadProgress readProgress = new ReadProgress(e.ProgressPercentage, timeRemaining);
                ProgressChanged(null, new EventArgs<ReadProgress>(readProgress));
            }
        }
        #endregion

        #region Polling Methods
        /// <summary>
        /// First reads initRead consecutive samples from the start position. It then reads
        /// initDisplayCount samples spread evenly over the rest of the range, so a long log can be
        /// shown without reading every entry. Progress is measured against initRead +
        /// initDisplayCount reads, not against readCount.
        /// </summary>
        private bool PollInitialDisplay(ReadArguments readArgs, ref int readPosition, ref DataLogCollection dataLogCollection)
        {
            int readCount = readArgs.readCount;
            int maxSamples = readArgs.maxSamples;
            int initRead = readArgs.initRead;
            int initDisplayCount = readArgs.initDisplayCount;

            DateTime startTime = DateTime.Now;

            dataLogCollection = new DataLogCollection();

            //poll the latest initRead samples always
            for (int i = 0; i < initRead; i++)
            {
                SingleDataLogEntry singleDataLogEntry = null;
                if (!ReadLog(ref readPosition, ref singleDataLogEntry))
                    return false;
                dataLogCollection.AddLogIfTriggerIsSupported(singleDataLogEntry);
                ReportProgressPolling(i + 1, initRead + initDisplayCount, startTime);
                if (_cancelRead) { return true; }
            }

            // Spacing of the sparse samples. With readCount 5100, initRead 100 and
            // initDisplayCount 10, this gives (5100 - 100) / 10 = 500.
            decimal exactDivisor = ((decimal)readCount - (decimal)initRead) / (decimal)initDisplayCount;
            int divisor = (int)Math.Floor(exactDivisor);
            for (int i = 0; i < initDisplayCount; i++)
            {
                // ReadLog itself advances one slot, so adding divisor - 1 here makes each sparse
                // read land divisor slots after the previous one.
                readPosition += (divisor - 1);
                readPosition = AdjustReadPositionIfWrapped(readPosition);

                SingleDataLogEntry singleDataLogEntry = null;
                if (!ReadLog(ref readPosition, ref singleDataLogEntry))
                    return false;
                dataLogCollection.AddLogIfTriggerIsSupported(singleDataLogEntry);
                ReportProgressPolling(initRead + i + 1, initRead + initDisplayCount, startTime);
                if (_cancelRead) { return true; }
            }
            return true;
        }


        /// <summary>
        /// Reads readCount consecutive samples and adds those whose trigger the collection
        /// supports. A cancel returns true with the samples read so far.
        /// </summary>
        private bool PollEveryNewSample(int readCount, ref int readPosition, ref DataLogCollection dataLogCollection)
        {
            DateTime startTime = DateTime.Now;
            dataLogCollection = new DataLogCollection();
            // Rechecks SD status before reading. This throws MissingSDCard_Ex if the card is not
            // ready, and bwRead_DoWork catches it as a failed poll.
            ValidateConnection();

            for (int i = 0; i < readCount; i++)
            {
                if (_cancelRead) { return true; }

                SingleDataLogEntry singleDataLogEntry = null;
                if (!ReadLog(ref readPosition, ref singleDataLogEntry))
                    return false;
                dataLogCollection.AddLogIfTriggerIsSupported(singleDataLogEntry);
                ReportProgressPolling(i + 1, readCount, startTime);
            }
            return true;
        }

        /// <summary>
        /// Sets endLogsAreBad to false when the slot ten before the end of the ring can be read. It
        /// sets it to true when only slot 0 can be read, and returns false when neither read
        /// succeeds.
        /// </summary>
        private bool EndLogsAreBad(int maxSamples, ref bool endLogsAreBad)
        {
            int readPosition = maxSamples - 10;
            SingleDataLogEntry singleDataLogEntry = null;
            if (ReadLog(ref readPosition, ref singleDataLogEntry))
            {
                endLogsAreBad = false;
                return true;
            }

            readPosition = 0;
            singleDataLogEntry = null;
            if (!ReadLog(ref readPosition, ref singleDataLogEntry))
                return false;
            endLogsAreBad = true;
            return true;
        }

        /// <summary>
        /// Reads the entry just before dbRp and compares its timestamp with the time saved in the
        /// database for this serial. Any difference of a second or more counts as overwritten. A
        /// dbRp of 0 gives -1, which ReadLog wraps to the last slot.
        /// </summary>
        private bool HasDbRpBeenOverwritten(int dbRp, ref bool hasBeenOverwritten)
        {
            int rpPlusOne = dbRp - 1;
            SingleDataLogEntry log = null;
            bool res = ReadLog(ref rpPlusOne, ref log);
            if (!res)
            {
                return false;
            }

            DateTime rplogTime = log.timestamp;

            double rpXTimeFromDB = DBMethods.ReadRPTimeFromDB(Statix.devSerial);
            DateTime rpdbLogTime = DVHelper.XDate_to_DateTime(rpXTimeFromDB);

            TimeSpan tss = new TimeSpan(0, 0, 1); //one second
            // Both bounds are exclusive, so exactly one second apart does not match.
            bool timesMatch = (rplogTime < (rpdbLogTime + tss)) && (rplogTime > (rpdbLogTime - tss));
            hasBeenOverwritten = !timesMatch;

            return true;
        }

        #endregion

        /// <summary>
        /// Reads the record-layout block in two passes. First it reads one register and takes the
        /// block's byte count from the first raw byte. Then it reads the whole block and parses it.
        /// On success it sets dataInfoHasBeenRead so that later ReadLog calls skip this step.
        /// </summary>
        private bool ReadInfoRegister()
        {
            int infoRegAdd = 16550;
            //read just first info register to get size
            bool res = TcpRtuWrap.ReadRegistersAndReturnRawBytesIncludingHeaders(infoRegAdd, 1);
            int infoRegSize;
            byte[] infoData;
            if (res)
            {
                if (TcpRtuWrap.conType == ConType.RTU || TcpRtuWrap.conType == ConType.PROG_PORT)
                    infoRegSize = TcpRtuWrap.arrbyRTUdata[0];
                else
                {
                    infoData = Define.ModbusMaster.TCPfunctions.GetLastReceivedData();
                    infoRegSize = (int)infoData[0];
                }
            }
            else //failed
            {
                return false;
            }

            // Converts the byte count into registers, rounding up. For example, 45 bytes becomes
            // 46, which is 23 registers.
            if (infoRegSize % 2 != 0)
                infoRegSize++;
            infoRegSize /= 2;

            //Now we have the size of the register
            res = TcpRtuWrap.ReadRegistersAndReturnRawBytesIncludingHeaders(infoRegAdd, infoRegSize);
            if (res)
            {
                if (TcpRtuWrap.conType == ConType.RTU || TcpRtuWrap.conType == ConType.PROG_PORT)
                    infoData = TcpRtuWrap.arrbyRTUdata;
                else
                    infoData = Define.ModbusMaster.TCPfunctions.GetLastReceivedData();

                if (ProcessInfoResponse(infoData))
                {
                    dataInfoHasBeenRead = true;
                    return true;
                }
                return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Parses the record layout. Byte 1 is the sample size, bytes 2 and 3 the encoded firmware
        /// number, and byte 5 the time format. From byte 6 on there are 5-byte field descriptors,
        /// of which at most 32 are read. It rebuilds listDataLogTypeInfo and computes
        /// logDataReadLength. It returns false if a source register is not recognised, and in that
        /// case the list keeps the fields parsed so far.
        /// </summary>
        public bool ProcessInfoResponse(byte[] data) //reg 17 is size of record
        {
            string temp = "";
            for (int j = 0; j < data.Length; j++)
            {
                temp += data[j];
                if (j < (data.Length - 1))
                    temp += "\r\n";
            }

            listDataLogTypeInfo.Clear();

            sampleSize = (int)data[1];

            string swCoded = (data[2] * 256 + data[3]).ToString();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < swCoded.Length; i++)
            {
                sb.Append(swCoded[i]);
                // Inserts dots after the first and third digits. For example, a code of 1234
                // becomes "1.23.4".
                if (i == 2 || i == 0)
                    sb.Append(".");
            }
            firmwareVersion = sb.ToString();

            timeFormat = (int)data[5];

            // The record length is counted in bytes from here on. Each descriptor adds its field
            // size, and an unknown type code adds nothing.
            logDataReadLength = 7; //7 = timestamp + timeFormat

            int numLogs = 0;
            for (int i = 6; i < data.Length; i += 5)
            {
                if (numLogs >= 32) //not sure of size of device register info
                {
                    break;
                }
                try
                {
                    // Descriptor layout: a big-endian source register in the first two bytes, a
                    // type code in the third and a display format in the fourth. The fifth byte is
                    // not read.
                    int sourceReg = data[i] * 256 + data[i + 1];
                    int iRegType = (int)data[i + 2];
                    RegType regType = RegType.NULL;
                    switch (iRegType)
                    {
                        case 0:
                            regType = RegType.U8;
                            logDataReadLength++;
                            break;
                        case 16:
                            regType = RegType.S8;
                            logDataReadLength++;
                            break;
                        case 32:
                            regType = RegType.U16;
                            logDataReadLength += 2;
                            break;
                        case 48:
                            regType = RegType.S16;
                            logDataReadLength += 2;
                            break;
                        case 64:
                            regType = RegType.U32;
                            logDataReadLength += 4;
                            break;
                        case 80:
                            regType = RegType.S32;
                            logDataReadLength += 4;
                            break;
                        case 96:
                            regType = RegType.ASCII;
                            if (sourceReg == 16543) //date//time, 32 char
                                logDataReadLength += 62;
                            else if ((sourceReg >= 16567 && sourceReg <= 16693)
                                || (sourceReg >= 16897 && sourceReg <= 16911)) //date strings, 15 char
                                logDataReadLength += 30;
                            else
                                logDataReadLength += 8;
                            break;
                        case 112:
                            regType = RegType.F32;
                            logDataReadLength += 4;
                            break;
                        case 128:
                            regType = RegType.U24;
                            logDataReadLength += 3;
                            break;
                        case 144:
                            regType = RegType.S24;
                            logDataReadLength += 3;
                            break;
                    }

                    int iDformat = (int)data[i + 3];
                    // The display format byte is written in base 8 and left-padded to three
                    // digits. For example, 9 becomes "11" and then "011".
                    string displayFormat = MyConvert.Decimal_to_Base(iDformat, 8);
                    //add leading 0's
                    if (displayFormat.Length == 1)
                    {
                        StringBuilder sb1 = new StringBuilder();
                        sb1.Append("0");
                        sb1.Append("0");
                        sb1.Append(displayFormat);
                        displayFormat = sb1.ToString();
                    }
                    else if (displayFormat.Length == 2)
                    {
                        StringBuilder sb1 = new StringBuilder();
                        sb1.Append("0");
                        sb1.Append(displayFormat);
                        displayFormat = sb1.ToString();
                    }

                    DataLogType dataLogType = DataLogType.NULL;
                    int channelNumber = -1;

                    if (!DataLogHelper.GetDataLogTypeAndChannelNumberFromSourceReg(sourceReg, ref dataLogType, ref channelNumber))
                    {
                        return false;
                    }

                    DataLogTypeInfo dataLogInfo = new DataLogTypeInfo(dataLogType, channelNumber, displayFormat, regType);
                    listDataLogTypeInfo.Add(dataLogInfo);
                    string outStr = "listDataLogTypeInfo[" + (listDataLogTypeInfo.Count - 1) +
                        "]:\r\nchannelNumber: " + dataLogInfo.channelNumber + "\r\nregType: " + dataLogInfo.regType +
                        "\r\ndisplayFormat: " + dataLogInfo.displayFormat + "\r\ndataLogType: " + dataLogInfo.dataLogType;
                }
                catch (Exception) { } //out of range probably, just leave remaining with default val

                numLogs++;
            }

            // Converts bytes to registers, rounding up. Seven header bytes plus an S32 and an F32
            // field give 15 bytes, which becomes 16 bytes or 8 registers.
            if ((logDataReadLength % 2) != 0)
                logDataReadLength++;
            logDataReadLength /= 2;

            return true;
        }


        #region Methods
        /// <summary>
        /// Reads one sample at readPosition and advances readPosition by one, wrapping at the ring
        /// end. It makes up to errorThreshold + 1 = 4 attempts, and either a failed transfer or a
        /// failed decode uses up an attempt. readPosition is changed only on success. A negative
        /// position is first moved into range by adding the capacity once.
        /// </summary>
        private bool ReadLog(ref int readPosition, ref SingleDataLogEntry singleDataLogEntry)
        {
            int failures = 0;

            int errorThreshold = 3;

            if (readPosition < 0)
                readPosition += gMaxSamples;

            if (!dataInfoHasBeenRead)
            {
                if (!ReadInfoRegister())
                    return false;
            }

            while (failures < (errorThreshold + 1))
            {
                failures++;

                // The position is written to the RP register and the record is read in the same
                // call, so every read depends on the pointer this write sets.
                if (!TcpRtuWrap.ReadWriteCombo(pollAdd, logDataReadLength, regAdd_RP,
                    MyConvert.S32_to_TwoU16s(readPosition)))
                {
                    continue;
                }

                byte[] data;
                if (TcpRtuWrap.conType == ConType.RTU || TcpRtuWrap.conType == ConType.PROG_PORT)
                    data = TcpRtuWrap.arrbyRTUdata;
                else
                    data = Define.ModbusMaster.TCPfunctions.GetLastReceivedData();

                // The entry is stored with the position one past the slot just read.
                if (ProcessLogData(data, TransferMethod.COM, readPosition + 1, ref singleDataLogEntry))
                {
                    readPosition = AdjustReadPositionIfWrapped(readPosition + 1);
                    return true;
                }
            }
            return false;
        }

        public enum PollResult
        {
            NULL = 0,
            SUCCESS = 1,
            BAD_TRIGGER
        }

        /// <summary>
        /// Decodes one raw record into an entry. Byte 0 is the trigger, bytes 1 to 3 are day, month
        /// and year, and bytes 4 to 6 are a 24-bit time of day in hundredths of a second. Field
        /// values start at byte 7 in listDataLogTypeInfo order. It returns false on an invalid date
        /// or any decode exception.
        /// </summary>
        public bool ProcessLogData(byte[] data, TransferMethod transferMethod, int readPosition, ref SingleDataLogEntry singleLogDataEntry)
        {
            try
            {
                singleLogDataEntry = new SingleDataLogEntry(readPosition);
                singleLogDataEntry.trigger = (int)data[0];
                int day = (int)data[1];
                int month = (int)data[2];
                string year = data[3].ToString();
                // A year byte below 100 gets "20" prepended before it is parsed.
                if (year.Length < 3) //single digit
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("20");
                    sb.Append(year);
                    year = sb.ToString();
                }
                int yearInt = Convert.ToInt32(year);
                // Integer division drops the hundredths. For example, bytes 1, 95 and 144 give
                // 90000, which becomes 900 seconds, a time of 00:15:00.
                double totalSeconds = ((data[4] * 65536) + (data[5] * 256) + data[6]) / 100;
                decimal dec1 = (decimal)data[4] * 65536;
                decimal dec2 = (decimal)data[5] * 256;
                decimal dec3 = (decimal)data[6] / 1;

                decimal dectotsecs = (dec1 + dec2 + dec3) / 100;
                decimal decmillis = (dec1 + dec2 + dec3) % 100;

                TimeSpan t = TimeSpan.FromSeconds(totalSeconds);
                try
                {
                    singleLogDataEntry.timestamp = new DateTime(yearInt, month, day, t.Hours, t.Minutes, t.Seconds);
                }
                catch (Exception)
                {
                    return false;
                }

                int arrayIndex = 7; //next is packed data
                foreach (DataLogTypeInfo infoObject in listDataLogTypeInfo)
                {
                    int dp = 0;
                    switch (infoObject.dataLogType)
                    {
                        case DataLogType.INPUT:
                            dp = dp_Channels[infoObject.channelNumber - 1];
                            break;
                        case DataLogType.DI:
                            dp = dp_DI[infoObject.channelNumber - 1];
                            break;
                        case DataLogType.TOT:
                            dp = dp_Tot[infoObject.channelNumber - 1];
                            break;
                        case DataLogType.AUX:
                            dp = dp_Aux[infoObject.channelNumber - 1];
                            break;
                    }

                    byte[] convert = new byte[4];
                    string val = string.Empty;
                    switch (infoObject.regType)
                    {
                        case RegType.S32:
                            convert[0] = data[arrayIndex];
                            convert[1] = data[arrayIndex + 1];
                            convert[2] = data[arrayIndex + 2];
                            convert[3] = data[arrayIndex + 3];
                            arrayIndex += 4;

                            // Each pair of bytes is read as a big-endian 16-bit word, and the
                            // words are passed to TwoU16s_to_S32 with the second word first.
                            UInt16 tempLoInt = (UInt16)(convert[1] | convert[0] << 8);
                            UInt16 tempHiInt = (UInt16)(convert[3] | convert[2] << 8);
                            int tempInt = MyConvert.TwoU16s_to_S32(new UInt16[] { tempHiInt, tempLoInt });

                            val = FormatToCorrectDP(tempInt, dp);
                            break;
                        case RegType.F32:
                            // The four bytes are reversed into the array, so BitConverter on a
                            // little-endian host reads them as a big-endian float.
                            convert[3] = data[arrayIndex];
                            convert[2] = data[arrayIndex + 1];
                            convert[1] = data[arrayIndex + 2];
                            convert[0] = data[arrayIndex + 3];
                            arrayIndex += 4;
                            float tempFloat = BitConverter.ToSingle(convert, 0);
                            val = FormatToCorrectDP((decimal)tempFloat, dp);
                            break;
                    }
                    singleLogDataEntry.listLogValues.Add(new DataLogValue(infoObject, val));



                }

                return true;
            }
            catch (Exception ex)
            {
                //debug string
                string inexDebug = "Error in ProcessLogData():\r\n";
                for (int i = 0; i < data.Length; i++)
                {
                    inexDebug += "data[" + i + "]: " + data[i] + "\r\n";
                }
                inexDebug += "ex: " + ex;
                return false;
            }
        }

        /// <summary>
        /// Packs the bytes big-endian into one short. For example, {0x12, 0x34} gives 0x1234, and
        /// with more than two bytes only the last two stay in the result.
        /// </summary>
        private short[] ByteArrayConvertor(byte[] arr)
        {
            short[] total = new short[1];
            for (int i = 0; i < arr.Length; i++)
            {
                total[0] += (short)arr[i];
                if (i != arr.Length - 1)
                    total[0] = (short)(total[0] << 8);
            }
            return total;
        }

        /// <summary>
        /// Scales a raw integer by 10^dp before formatting. For example, 12345 with dp 2 becomes
        /// 123.45 and then "123.45".
        /// </summary>
        private string FormatToCorrectDP(int intVal, int dp)
        {
            decimal decVal = (decimal)intVal;
            decimal divisor = (decimal)Math.Pow(10, dp);
            decVal /= divisor;

            return FormatToCorrectDP(decVal, dp);
        }

        /// <summary>
        /// Builds a format with exactly dp decimals, such as "#0.000" for dp 3. With dp 0 the
        /// format is "#0", so the value is rounded to a whole number.
        /// </summary>
        private string FormatToCorrectDP(decimal decVal, int dp)
        {
            string format = "#0";
            if (dp > 0)
                format += ".";
            for (int i = 0; i < dp; i++)
            {
                format += "0";
            }
            return decVal.ToString(format);
        }

        public static double ExtractNumbers(string Expression)
        {
            string blank = null;
            char curchar;

            for (int index = 0; index < Expression.Length; index++)
            {
                curchar = Convert.ToChar(Expression.Substring(index, 1));
                if (char.IsNumber(curchar) || curchar == '.' || curchar == ',' || curchar == '-')
                {
                    blank += curchar.ToString();
                }
            }
            return Convert.ToDouble(blank);
        }

        #endregion

        #region LoggingControl

        /// <summary>
        /// Sets the device write pointer to 0. It then stores -1 as this serial's read position,
        /// which makes a later wrapped INIT poll read the whole ring. The database is not touched
        /// if the device write fails.
        /// </summary>
        public bool ResetLoggedData(string devSerial)
        {
            //reg 487 = logging enabled
            //reg 488 = write pointer
            bool res = AssignPointerWithValue(LogPollType.WP, 0);
            if (!res)
            {
                return false;
            }

            DBMethods.WriteRPtoDatabaseWithXDate(devSerial, -1, 0);

            return true;
        }

        public enum TransferMethod
        {
            COM,
            SD_CARD
        }

        #region Read Write Pointers
        public enum SD_STATUS
        {
            NULL = 0,
            INTERNAL_ONLY = 1,
            SD_REMOVED,
            SD_TRANSFERRING,
            SD_GOOD
        }
        
        /// <summary>
        /// Writes value as an unsigned 32-bit number across the two registers of the chosen
        /// pointer. A pointer type not in the switch leaves reg at -1.
        /// </summary>
        private bool AssignPointerWithValue(LogPollType pointerType, int value)
        {
            int reg = -1;
            switch (pointerType)
            {
                case LogPollType.RRP:
                    reg = regAdd_RRP;
                    break;
                case LogPollType.WP:
                    reg = regAdd_WP;
                    break;
                case LogPollType.RP:
                    reg = regAdd_RP;
                    break;
            }
            return TcpRtuWrap.WriteRegisterBlock(reg, 2, MyConvert.U32_to_TwoU16s((UInt32)value));
        }

        /// <summary>
        /// Combines the two registers at regAdd_WP into one unsigned value. This is the slot the
        /// device will write next and the end of every read range.
        /// </summary>
        public bool GetWritePointerFromDevice(ref int wp)
        {
            ushort[] readback = null;
            if (!TcpRtuWrap.ReadRegisterBlock(ref readback, regAdd_WP, 2))
                return false;
            else
            {
                wp = (int)MyConvert.TwoU16s_to_U32(readback);
                return true;
            }
        }
        #endregion

        /// <summary>
        /// Reads bit 3 of register 8426 as the wrap flag before deciding the status, so hasWrapped
        /// is set on every successful return. When bit 0 is set and bit 7 is clear, the card counts
        /// as removed. When bit 0 is clear, logging uses internal memory. Otherwise register 8431
        /// decides between transferring and good.
        /// </summary>
        private bool GetSDCardStatus(ref SD_STATUS stStatus, ref bool hasWrapped)
        {
            stStatus = SD_STATUS.NULL;

            ushort[] readback = null;
            //info register: settings and status, reg 8426
            if (!TcpRtuWrap.ReadRegisterBlock(ref readback, 8426, 1))
                return false;

            hasWrapped = Helper.IsBitSet(3, readback[0]);

            //check Unit Settings and Status register where Bit 0 is the SD/Internal bit.
            if (Helper.IsBitSet(0, readback[0]))
            {
                //check that the SD_CARD is OK
                if (!Helper.IsBitSet(7, readback[0])) //bit 7 = sd card ok/error
                {
                    stStatus = SD_STATUS.SD_REMOVED;
                    return true;
                }
            }
            else
            {
                //logging is configured for internal memory, read directly from internal memory
                stStatus = SD_STATUS.INTERNAL_ONLY;
                return true;
            }

            //Check SD type Transfer progress register, reg 8431
            ushort[] readbackTransProg = null;
            if (!TcpRtuWrap.ReadRegisterBlock(ref readbackTransProg, 8431, 1))
            {
                return false;
            }

            if (readbackTransProg[0] == 0)
            {
                //0 (updated on first transfer after poweron) - only bit 4 will be valid until someone starts a transfer
                //let's not do anything and return a not OK status
                stStatus = SD_STATUS.SD_TRANSFERRING;
                return true; //not good enough
            }
            else
            {
                //SD card OK, logging is good
                stStatus = SD_STATUS.SD_GOOD;
                return true;
            }
        }
        /// <summary>
        /// Shows a message and returns false for a read failure, a transfer in progress or a
        /// removed card. INTERNAL_ONLY and SD_GOOD both pass.
        /// </summary>
        public bool ValidateSDCardStatusIsReady()
        {
            SD_STATUS stStatus = SD_STATUS.NULL;
            bool hasWrapped = false;
            bool res = GetSDCardStatus(ref stStatus, ref hasWrapped);
            if (!res || stStatus == SD_STATUS.NULL)
            {
                Define.UICommon.MyMessageBox.Show("Error reading from device", Define.UICommon.MyMessageBox.Icons.CROSS);
                return false;
            }
            else if (stStatus == SD_STATUS.SD_TRANSFERRING)
            {
                Define.UICommon.MyMessageBox.Show("Data is currently being transferred from internal storage onto the SD card.\nPlease try again later", Define.UICommon.MyMessageBox.Icons.INFORMATION);
                return false;
            }
            else if (stStatus == SD_STATUS.SD_REMOVED)
            {
                Define.UICommon.MyMessageBox.Show("SD Card not found.\nPlease insert SD Card into device and try again.", Define.UICommon.MyMessageBox.Icons.CROSS);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Turns a not-ready status into a MissingSDCard_Ex exception. _Start and the polling code
        /// rely on their catch blocks to turn it into a failed read.
        /// </summary>
        public void ValidateConnection()
        {
            if (!ValidateSDCardStatusIsReady())
            {
                throw new MissingSDCard_Ex();
            }
        }

        #endregion
    }
}
