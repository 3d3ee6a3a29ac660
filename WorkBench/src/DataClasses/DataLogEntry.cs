using System;
using System.Collections.Generic;
using ZedGraph;                         // needed for XDate conversion

namespace WorkBench.DataClasses
{
    /// <summary>
    /// Holds log entries in the order they were added; duplicates and null are accepted as given.
    /// </summary>
    public class DataLogCollection
    {
        public List<SingleDataLogEntry> listLogEntries = new List<SingleDataLogEntry>();

        public DataLogCollection()
        {

        }

        public void ClearList()
        {
            this.listLogEntries.Clear();
        }

        public void AddLog(SingleDataLogEntry logEntry)
        {
            this.listLogEntries.Add(logEntry);
        }

        /// <summary>
        /// Keeps only samples the device logged for a supported trigger (23, 24 or 26).
        /// </summary>
        public void AddLogIfTriggerIsSupported(SingleDataLogEntry logEntry)
        {
            if (logEntry.trigger == 23 || logEntry.trigger == 24 || logEntry.trigger == 26)
                this.listLogEntries.Add(logEntry);
        }

    }

    public class SingleDataLogEntry
    {
        public DateTime timestamp;
        public int trigger;
        /// <summary>
        /// Log position the entry was read from.
        /// </summary>
        public int readPosition;
        /// <summary>
        /// Starts empty; each value carries its own type info, so entries may differ in which
        /// channels they hold.
        /// </summary>
        public List<DataLogValue> listLogValues = new List<DataLogValue>();

        public SingleDataLogEntry()
        {
        }

        public SingleDataLogEntry(int readPosition)
        {
            this.readPosition = readPosition;
        }

        public double GetTimestampAsXDate()
        {
            // Round-trips through text, so sub-second precision is lost and parsing uses the
            // current culture; an XDate is an OLE-style day number for ZedGraph axes.
            XDate date = new XDate(DateTime.Parse(this.timestamp.ToString()));
            // Explicit cast gives the double ZedGraph plots, e.g. noon on a day becomes that day's
            // number plus 0.5.
            return (double)date;
        }

    }

    // This is one data value, how it's used, etc.
    public class DataLogValue
    {
        public DataLogTypeInfo dataLogTypeInfo;
        /// <summary>
        /// Stored already formatted, so charting code must parse it back to a number.
        /// </summary>
        public string value;            // formatted for display purposes

        public DataLogValue()
        {

        }
        public DataLogValue(DataLogTypeInfo dataLogTypeInfo, string value)
        {
            this.dataLogTypeInfo = dataLogTypeInfo;
            this.value = value;
        }

    }

    // each of possibly many data items we write to the log
    public class DataLogTypeInfo
    {
        public DataLogType dataLogType;
        public int channelNumber;       // which channel e.g. input 1 (pin or register number when this is used in a register)
        public string displayFormat;    // printf-style text; take into account the "type" e.g. HEX, DECIMAL on input 1
        public RegType regType;         // data type: NULL, U8 (unsigned int 8), S8, U16, S16, U32, S32, ASCII, F32 (float 32), U24, S24
        
        public DataLogTypeInfo()
        {

        }

        /// <summary>
        /// Leaves displayFormat null and regType at NULL, the enum's default.
        /// </summary>
        public DataLogTypeInfo(DataLogType dataLogType, int channelNumber)
        {
            this.dataLogType = dataLogType;
            this.channelNumber = channelNumber;
        }

        public DataLogTypeInfo(DataLogType dataLogType, int channelNumber, string displayFormat, RegType regType)
        {
            this.dataLogType = dataLogType;
            this.channelNumber = channelNumber;
            this.displayFormat = displayFormat;
            this.regType = regType;
        }

    }
}
