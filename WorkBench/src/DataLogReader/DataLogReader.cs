using System;

using Define;

using WorkBench.DataClasses;

namespace WorkBench.DataLogReader
{
    public class DataLogReader
    {
        #region reader members

        /// <summary>
        /// INIT reads the start of the data logs and FULL reads all of them. The count passed to
        /// Start applies only to INIT.
        /// </summary>
        public enum ReadType : int
        {
            /// <summary>
            /// read the init of data logs
            /// </summary>
            INIT = 0,            
            /// <summary>
            /// read all the data logs
            /// </summary>
            FULL,
        }

        /// <summary>
        /// Progress passes an int and a TimeSpan, and Complete passes a ReadCompleteData result.
        /// </summary>
        public event EventHandler<Define.Utilities.EventArgs<int, TimeSpan>> ProgressChanged;
        public event EventHandler<Define.Utilities.EventArgs<ReadCompleteData>> Complete;

        #endregion

        #region Constructors

        public DataLogReader()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Start reading method with the specified read type.
        /// </summary>
        public void Start(ReadType readType)
        {
            
        }

        /// <summary>
        /// Start the reading method with the specified read type and initial read count.
        /// </summary>
        /// <param name="readType">Select between an INIT and a FULL read.</param>
        /// <param name="initReadCount">Only when the read type is INIT.</param>
        public void Start(ReadType readType, int initReadCount)
        {
            
        }

        /// <summary>
        /// Cancels the reading method.
        /// </summary>
        public void Cancel()
        {
        }

        #endregion


    }

}
