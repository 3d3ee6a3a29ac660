/*
 * Appends timestamped lines to a log file, but only once logging is switched on. SetupLogFile can
 * change the target path, and each LogToFile call opens, appends to and closes the file by itself.
 */
using System;
using System.Text;
using System.IO;

namespace Define
{
    public static class Logging
    {
        public static bool loggingEnabled
        {
            get { return _loggingEnabled; }
            set { _loggingEnabled = value; }
        }

        public static void SetupLogFile(string logFile)
        {
	        Logging.logFile = logFile;
        }

        public static void LogToFile(string logMessage)
        {
            if (!loggingEnabled)
                return;

            using (FileStream fs = new FileStream(logFile, FileMode.Append))
            {
                DateTime t = DateTime.Now;
                // The hour has no leading zero while the other fields are padded, so 9h 5m 3s 7ms
                // gives "9:05:03.007 --> " after the date.
                logMessage = t.ToString("dd/MM/yyyy") + " " + t.Hour.ToString("0") + ":" + t.Minute.ToString("00") + ":" + t.Second.ToString("00") + "." + t.Millisecond.ToString("000") + " --> " + logMessage + "\r\n";

                // Encoding.ASCII turns any non-ASCII character into '?'.
                byte[] bytes = Encoding.ASCII.GetBytes(logMessage);
                // This is on by default, and it adds one to every byte, so a reader must subtract
                // one from each byte to get the text back.
                if (encodeLogging)
                    for (long i = 0; i < bytes.Length; ++i)
                        bytes[i]++;
                fs.Write(bytes, 0, bytes.Length);
                fs.Flush();
                fs.Close();
            }
        }

	    public static string GetExceptionAsLogString (Exception ex)
	    {
		    return (ex.GetType() + " \"" + ex.Message + "\"");
	    }

        static bool encodeLogging = true;
        static bool _loggingEnabled = false;

        /// <summary>
        /// This is a relative path, so it is resolved against the process's current directory.
        /// </summary>
        static string logFile = "wb.dlog";
    }
}
