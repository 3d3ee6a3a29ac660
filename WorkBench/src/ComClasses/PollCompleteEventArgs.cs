using System;

namespace WorkBench.ComClasses
{
    /// <summary>
    /// Completion of a log read worker: the exception it ended with, or null.
    /// </summary>
    public class PollCompleteEventArgs : EventArgs
    {
        public readonly Exception error;

        public PollCompleteEventArgs(Exception error)
        {
            this.error = error;
        }
    }
}
