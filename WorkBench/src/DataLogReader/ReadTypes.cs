using WorkBench.DataClasses;

namespace WorkBench.DataLogReader
{
    /// <summary>
    /// INIT reads the newest samples and a spread over the backlog, FULL reads every sample not yet
    /// read, UPDATE reads the samples logged since the last read.
    /// </summary>
    public enum PollType { INIT, FULL, UPDATE }

    /// <summary>
    /// What DataLogHelper.Start hands to its worker.
    /// </summary>
    public class ReadArguments
    {
        public PollType pollType;
        public int maxSamples;
        public int readCount;
        public int startReadPosition;
        public int initRead;
        public int initDisplayCount;

        public ReadArguments(PollType pollType, int maxSamples, int readCount, int startReadPosition, int initRead, int initDisplayCount)
        {
            this.pollType = pollType;
            this.maxSamples = maxSamples;
            this.readCount = readCount;
            this.startReadPosition = startReadPosition;
            this.initRead = initRead;
            this.initDisplayCount = initDisplayCount;
        }
    }

    /// <summary>
    /// The result of one read, passed by DataLogHelper.Complete.
    /// </summary>
    public class ReadCompleteData
    {
        public PollType pollType;
        public int readPosition;
        public DataLogCollection dataLogCollection;
        public bool readCancelled;
        public bool readFailed;
        /// <summary>
        /// True for an initial read that skipped samples, so the backlog is still to be read.
        /// </summary>
        public bool readPartialData;

        public ReadCompleteData(PollType pollType, int readPosition, DataLogCollection dataLogCollection, bool readCancelled, bool readFailed, bool readPartialData)
        {
            this.pollType = pollType;
            this.readPosition = readPosition;
            this.dataLogCollection = dataLogCollection;
            this.readCancelled = readCancelled;
            this.readFailed = readFailed;
            this.readPartialData = readPartialData;
        }
    }

    public class ReadProgress
    {
        public int percentage;
        public string timeRemaining;

        public ReadProgress(int percentage, string timeRemaining)
        {
            this.percentage = percentage;
            this.timeRemaining = timeRemaining;
        }
    }
}
