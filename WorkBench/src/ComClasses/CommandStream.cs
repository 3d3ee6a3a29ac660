using System.Linq;

namespace WorkBench.ComClasses
{
    /// <summary>
    /// Chooses how the device is polled for log data.
    /// </summary>
    public enum LogPollType
    {
        RRP,                                // Request Response Poll
        RP,                                 // Response Poll
        WP                                  // Write Poll
    };

    /// <summary>
    /// Selects which records a retrieval request returns.
    /// </summary>
    public enum RetroMethod
    {
        TIME,					// return records starting at time X, Y seconds (requested)
        SAMPLES,				// return next Y records (requested)
        REALTIME,				// start/continue realtime data
        WRAPPED,				// start/continue data, enough to fill up UI from beginning of file (if any)
        /// <summary>
        /// Used where a request expects no matching response.
        /// </summary>
        NULL                    // for basic operation without a corresponding response
    }
}
