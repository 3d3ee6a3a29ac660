/*
 * Static data-access layer over one SQLite database file. On first run it creates the file, the
 * settings tables and their default rows. Afterwards it reads and writes settings rows, device
 * error logs, per-source sample tables named tbData_<ID>, calibration tables and lin tables.
 * Nearly every method builds a SQL string, hands it to ExecuteQuery or ExecuteNonQuery, and reads
 * the results back by column position. Those two methods go through SetDataObjects, which calls
 * GetSqliteConnection on first use. The connection, command and adapter are static and shared, and
 * most calls open the connection for one statement and close it again afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SQLite;
using System.Threading;
using System.IO;
using System.Configuration;
using System.Windows.Forms;
using WorkBench.DataClasses;

namespace WorkBench
{
    /// <summary>
    /// Every member is static, so all callers share one connection object, one current command and
    /// one current adapter. Each statement prepared through SetDataObjects replaces the command and
    /// adapter left by the one before.
    /// </summary>
    class DBMethods
    {
        public static string dbPath = "";
        /// <summary>
        /// Per-source sample tables are named with this prefix plus the data source ID, so ID 12
        /// gives tbData_12. GetAllDataTables, DoesDataTableExist, GetAllDataSourcesWithSampleCount
        /// and GetLastEnteredTimeInDB all rely on this naming.
        /// </summary>
        public static string dataTablePrefix = "tbData_";
        /// <summary>
        /// Name of the device error log table. CheckDeviceErrorsTableExists creates it the first
        /// time it is needed, not together with the settings tables.
        /// </summary>
        public static string tbDeviceErrors = "tbDeviceErrors";
        /// <summary>
        /// Name of the table holding saved lin tables: a name column plus 32 inp and 32 out
        /// columns. EnsureLinTableDbTableExists creates it on first use.
        /// </summary>
        static private string tbLinTables = "tbLinTables";

        /// <summary>
        /// Key handed to Define.Utilities.Crypto when the LockPass value in tbGenSett is encrypted
        /// and decrypted. Text written under one key has to be read back with the same key.
        /// </summary>
        static private string lockPassKey = "<lock-pass-key>";

        /// <summary>
        /// Shared connection, replaced with a new object every time GetSqliteConnection runs.
        /// Methods open it just before use and close it in their finally blocks.
        /// </summary>
        static private SQLiteConnection connection;
        /// <summary>
        /// Transaction of the latest ExecuteNonQuery call. Each statement there runs in its own
        /// transaction, which is committed straight after execution.
        /// </summary>
        static private SQLiteTransaction trans;
        /// <summary>
        /// Command for the statement most recently prepared by SetDataObjects, and disposed by
        /// ExecuteNonQuery once that statement has run.
        /// </summary>
        static private SQLiteCommand command;
        /// <summary>
        /// Adapter wrapping the latest command. GetPageRangeForDGV fills from it without preparing
        /// a new one, so it pages through whatever query was set up last.
        /// </summary>
        static private SQLiteDataAdapter adapter;
        /// <summary>
        /// True once GetSqliteConnection has set the connection string and opened the file, and
        /// also while a new database is being built. Until then, SetDataObjects and
        /// ExecuteWithParameters call GetSqliteConnection first.
        /// </summary>
        static private bool connectionAssigned = false;

        /// <summary>
        /// doubles single quotes so a value can sit inside a quoted SQL literal
        /// </summary>
        static private string EscapeQuotes(string value)
        {
            // Example: it's becomes it''s, which SQLite reads as one quote inside '...'. A null
            // passes through as null, and string concatenation then turns it into an empty string.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// tries to select everything from a user table (which should exist)
        /// this function succeeds if the db can be read form at all
        /// </summary>
        /// <returns></returns>
        public static bool TestConnection()
        {
            DataTable dt = null;
            // Passes only when tbConSett can be selected and holds at least one row, because
            // GetEverythingFromTable also reports an empty table as failure. A fresh database
            // passes because AddDefaultSettings inserts that row.
            if (GetEverythingFromTable("tbConSett", ref dt))
                return true;

            return false;
        }

        /// <summary>
        /// creates up the db and connection string object
        /// </summary>
        /// <returns></returns>
        public static bool GetSqliteConnection()
        {
            try
            {
                // Builds a fresh connection from the SqliteConnection config entry, creating and
                // seeding the database file when it is absent. It then opens the connection once
                // to prove it works; the finally block closes it again, so callers receive a
                // closed but usable connection.
                connection = new SQLiteConnection();

                ConnectionStringSettings cs_local = ConfigurationManager.ConnectionStrings["SqliteConnection"];
                // {AppDir} in the configured string becomes the application base directory, so the
                // database path follows wherever the program is installed.
                connection.ConnectionString = cs_local.ConnectionString.Replace("{AppDir}", AppDomain.CurrentDomain.BaseDirectory);

                // The file path is the text after the first '='. For example, Data
                // Source=C:\app\wb.db gives p[1] = C:\app\wb.db, so the configured string is
                // expected to hold that single key=value pair.
                string[] p = connection.ConnectionString.Split(new char[] { '=' });

                if (!File.Exists(p[1]))
                {
                    // First run: the program creates its database with the settings tables and
                    // their default rows.
                    connectionAssigned = CreateDatabase(p[1]);
                    if (!connectionAssigned || !CreateSettingsTables())
                    {
                        // Cleared so that later data calls run GetSqliteConnection again instead
                        // of using this connection.
                        connectionAssigned = false;
                        return false;
                    }
                    // The default rows for tbConSett, tbConfigSett and tbGenSett can only go in
                    // once CreateSettingsTables has succeeded, so they are added last.
                    AddDefaultSettings();
                }

                // Opening is the real test that the file can be used. An exception anywhere above,
                // such as a missing config entry or an unopenable path, lands in the catch and
                // gives false.
                connection.Open();
                connectionAssigned = true;

                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                // Leaves the connection closed on every path; the data methods reopen it
                // themselves.
                if (connection.State == ConnectionState.Open)
                    connection.Close();
            }
        }

        /// <summary>
        /// sets the query in the private objects
        /// </summary>
        /// <param name="stQuery"></param>
        /// <returns></returns>
        static private bool SetDataObjects(string stQuery)
        {
            // The first data call of the program, or the first after a failed setup, creates the
            // connection here. If that fails, the caller reports failure without touching the
            // database.
            if (!connectionAssigned)
            {
                if (!GetSqliteConnection())
                    return false;
            }

            // Replaces the shared command and adapter. The adapter wraps the command so
            // ExecuteQuery and GetFullRangeForDGV can fill a DataSet from it.
            command = new SQLiteCommand(stQuery, connection);
            adapter = new SQLiteDataAdapter(command);

            return true;
        }

        /// <summary>
        /// fired when editing data from DB,
        /// does not return any data from select queries
        /// </summary>
        /// <param name="sqlStatement"></param>
        /// <returns></returns>
        static private bool ExecuteNonQuery(string sqlStatement, bool closeConn)
        {
            try
            {
                // Runs a statement that returns no rows on the shared connection. It returns true
                // when the commit succeeds, and false, with the statement and exception logged,
                // when setup or execution fails.
                if (!SetDataObjects(sqlStatement))
                    return false;

                // Opened only when needed, since opening an already open connection throws.
                if (connection.State != ConnectionState.Open)
                    connection.Open();

                // Each statement gets its own transaction. The affected-row count is not examined,
                // so an UPDATE that matches no rows still returns true.
                trans = connection.BeginTransaction();

                int rowsUpdated = command.ExecuteNonQuery();
                trans.Commit();

                return true;
            }
            catch (Exception ex)
            {
                Define.Logging.LogToFile("Error performing ExecuteNonQuery, sqlStatement='" + sqlStatement + "'\r\nex: " + ex.ToString());
                return false;
            }
            finally
            {
                // Every caller in this class passes closeConn true, so the connection is closed
                // after each statement. The command is disposed in either case.
                if ((closeConn) && (connection.State == ConnectionState.Open))
                    connection.Close();

                command.Dispose();
            }
        }

        /// <summary>
        /// fired when selecting data from DB
        /// </summary>
        static private DataTable ExecuteQuery(string sqlQuery, bool closeConn)
        {
            try
            {
                // Fills a new DataSet through the shared adapter and returns its first table. Any
                // failure is logged and yields null, which is why most readers test for null
                // before touching Rows.
                if (!SetDataObjects(sqlQuery))
                    return null;

                if (connection.State != ConnectionState.Open)
                    connection.Open();

                DataTable dt = new DataTable();
                DataSet ds = new DataSet();

                adapter.Fill(ds);

                // A query that matches nothing still produces a table with zero rows, so null
                // signals failure rather than an empty result.
                dt = ds.Tables[0];

                return dt;
            }
            catch (Exception ex)
            {
                Define.Logging.LogToFile("Error Executing query, sqlQuery ='" + sqlQuery + "'\r\nex: " + ex.ToString());
                return null;
            }
            finally
            {
                if ((closeConn) && (connection.State == ConnectionState.Open))
                    connection.Close();
            }
        }

        static public bool CreateDatabase(string dbPath)
        {
            try
            {
                // Creates an empty database file at the given path. The parameter hides the static
                // dbPath field, which stays as it was; any exception gives false.
                SQLiteConnection.CreateFile(dbPath);

                return true;
            }
            catch
            {
                return false;
            }
        }

        public static void PrintTableContents(DataTable dt)
        {
            // loop through rows
            for (int y = 0; y < dt.Rows.Count; y++)
            {
                string s = "row[" + y + "]: ";

                // loop through columns
                for (int x = 0; x < dt.Columns.Count; x++)
                {
                    s = s + "col[" + x + "]: " + dt.Rows[y][x].ToString() + ", ";
                }
            }
        }
        public static void PrintFirstRow(DataTable dt)
        {
            if (dt.Rows.Count > 0)
            {
                string s = "row[0]: ";
                // loop through columns
                for (int x = 0; x < dt.Columns.Count; x++)
                {
                    s = s + "col[" + x + "]: " + dt.Rows[0][x].ToString() + ", ";
                }
            }
        }
        public static int GetNumRowsInTable(string tblName)
        {
            // COUNT(*) yields one row with one cell, so Rows[0][0] is the count. SQLite accepts
            // the single-quoted table name as an identifier here.
            string stSel = "SELECT Count(*) FROM '" + tblName.ToString() + "'";

            DataTable dtX = ExecuteQuery(stSel, true);

            return Convert.ToInt32(dtX.Rows[0][0].ToString());
        }
        public static int GetNumRowsInTableFromDate(string tblName, double dubFrom)
        {
            // TimeStamp holds Julian day numbers written by InsertDataLogCollectionIntoTable. The
            // bound is formatted with a decimal dot so the literal does not depend on the current
            // culture's separator.
            string stSel = "SELECT Count(*) FROM '" + tblName.ToString() + "' WHERE TimeStamp >= '" + Helpers.StringFormatting.ToString_WithDecDot(dubFrom) + "'";

            DataTable dtX = ExecuteQuery(stSel, true);

            return Convert.ToInt32(dtX.Rows[0][0].ToString());
        }
        public static int GetNumRowsInTableToDate(string tblName, double dubTo)
        {
            // Same count with only an upper bound, which is inclusive.
            string stSel = "SELECT Count(*) FROM '" + tblName.ToString() + "' WHERE TimeStamp <= '" + Helpers.StringFormatting.ToString_WithDecDot(dubTo) + "'";

            DataTable dtX = ExecuteQuery(stSel, true);

            return Convert.ToInt32(dtX.Rows[0][0].ToString());
        }
        public static int GetNumRowsInTable(string tblName, double start, double endT)
        {
            // Counts rows with start <= TimeStamp <= endT, inclusive at both ends.
            string stSel = "SELECT Count(*) FROM '" + tblName.ToString() +
                "' WHERE TimeStamp >= '" + Helpers.StringFormatting.ToString_WithDecDot(start) + "' AND TimeStamp <= '" + Helpers.StringFormatting.ToString_WithDecDot(endT) + "'";

            DataTable dtX = ExecuteQuery(stSel, true);

            return Convert.ToInt32(dtX.Rows[0][0].ToString());
        }
        public static int GetNumRelevantSamplesInDataTable(string tblName, UserControls.Configurator.DataViewer.DVSectionType dvSectionType)
        {
            // Counts rows that have at least one non-null value among the section's columns, using
            // the OR chain from GetDVSectionFilteringWhereClause.
            string stSel = "SELECT Count(*) FROM '" + tblName.ToString() +
                "' WHERE " + DBMethods.GetDVSectionFilteringWhereClause(dvSectionType);

            DataTable dtX = ExecuteQuery(stSel, true);

            return Convert.ToInt32(dtX.Rows[0][0].ToString());
        }
        public static string GetDVSectionFilteringWhereClause(UserControls.Configurator.DataViewer.DVSectionType dvSectionType)
        {
            // Builds an OR chain over one section's columns. CHANNELS gives Ch1 IS NOT NULL OR ...
            // OR Ch16 IS NOT NULL, DI_TOT covers DI1-DI4 then Tot1-Tot10, and AUX covers
            // Aux1-Aux16. Any other value leaves the string empty.
            string stWhere = "";

            switch (dvSectionType)
            {
                case UserControls.Configurator.DataViewer.DVSectionType.CHANNELS:
                    for (int i = 0; i < 16; i++)
                    {
                        stWhere += "Ch" + (i + 1) + " IS NOT NULL";
                        // No ' OR ' after the last term, so the clause ends on a complete
                        // condition.
                        if (i < 15)
                            stWhere += " OR ";
                    }
                    break;
                case UserControls.Configurator.DataViewer.DVSectionType.DI_TOT:
                    for (int i = 0; i < 4; i++)
                    {
                        // Every DI term ends with ' OR ' because the ten Tot terms always follow
                        // it.
                        stWhere += "DI" + (i + 1) + " IS NOT NULL OR ";
                    }
                    for (int i = 0; i < 10; i++)
                    {
                        stWhere += "Tot" + (i + 1) + " IS NOT NULL";
                        if (i < 9)
                            stWhere += " OR ";
                    }
                    break;
                case UserControls.Configurator.DataViewer.DVSectionType.AUX:
                    for (int i = 0; i < 16; i++)
                    {
                        stWhere += "Aux" + (i + 1) + " IS NOT NULL";
                        if (i < 15)
                            stWhere += " OR ";
                    }
                    break;
            }

            return stWhere;
        }


        /// <summary>
        /// SELECT * FROM sqlite_master WHERE type='table' AND name LIKE '{0}';
        /// </summary>
        public static bool DoesTableExist(string tblName)
        {
            // Looks the name up in sqlite_master, where LIKE ignores the case of ASCII letters. A
            // failed query is reported the same way as a missing table.
            string stSel = "SELECT * FROM sqlite_master WHERE type='table' AND name LIKE '" + tblName + "'";

            DataTable dtX = ExecuteQuery(stSel, true);

            if (dtX == null)
                return false;

            if (dtX.Rows.Count <= 0)
                return false;

            return true;
        }

        /// <summary>
        /// creates a temp table
        /// </summary>
        public static bool CreateTempTable(string tblName, int numChannels)
        {
            // Creates a table with an auto-numbered ID, a TimeStamp and numChannels text columns
            // V1..Vn. For numChannels 3 the definition ends with [V1] NVARCHAR(50) NULL, [V2]
            // NVARCHAR(50) NULL, [V3] NVARCHAR(50) NULL);.
            string stCre = "CREATE TABLE ["
                + tblName
                + "] ([ID] INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT"                
                + ",[TimeStamp] NVARCHAR(50) NULL,";

            for (int i = 0; i < numChannels; i++)
            {
                stCre += "[V" + (i + 1) + "] NVARCHAR(50) NULL"; //reg values
                // The last V column takes no comma so the list closes cleanly. numChannels must be
                // at least 1, otherwise the list ends on the comma after TimeStamp.
                if (i != numChannels - 1)
                    stCre += ", ";
            }
            stCre += ");";

            return ExecuteNonQuery(stCre, true);
        }

        public static bool CreateTempSubTable(string tblName)
        {
            // Three-column table (ID, TimeStamp, Value) with the same auto-numbered ID as
            // CreateTempTable.
            string stCre = "CREATE TABLE ["
                + tblName
                + "] ([ID] INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT"
                + ", [TimeStamp] NVARCHAR(50) NULL"
                + ", [Value] NVARCHAR(50) NULL);";

            return ExecuteNonQuery(stCre, true);
        }

        public static bool CheckDeviceErrorsTableExists()
        {
            // Returns true if the error log table already exists or was just created, and false
            // only when the CREATE fails.
            if (DoesTableExist(tbDeviceErrors) == true)
                return true;
            else
            {
                //First time using device errors - create the device errors table
                string stCre = "CREATE TABLE [" + tbDeviceErrors
                    + "] ([DevSerial] NVARCHAR(50) NOT NULL"
                    + ", [ErrorCode] INTEGER NOT NULL"
                    + ", [Timestamp] NVARCHAR(30) NOT NULL"
                    + ", [IsReset] INTEGER NOT NULL)";

                // The rows have no key, so the same error code can be logged many times. IsReset 1
                // marks a reset entry and 0 marks an error entry.
                if (ExecuteNonQuery(stCre, true) == false)
                    return false;
                else
                    return true;
            }
        }

        public static bool LastErrorsLogIsReset(string devSerial)
        {
            // Convenience overload that loads the device's rows and applies the check below.
            // Callers that already hold the two lists can use the second overload and skip the
            // query.
            List<Database.DeviceErrorCode> errors = new List<Database.DeviceErrorCode>();
            List<Database.DeviceErrorCode> resets = new List<Database.DeviceErrorCode>();

            GetDeviceErrorsAndResets(devSerial, ref errors, ref resets);
            return LastErrorsLogIsReset(devSerial, errors, resets);
        }

        public static bool LastErrorsLogIsReset(string devSerial, List<Database.DeviceErrorCode> errors, List<Database.DeviceErrorCode> resets)
        {
            // Decides whether the device's latest error has been cleared. It returns true when
            // there are no errors and false when there are errors but no resets. Otherwise it
            // returns true only if the newest reset is strictly later than the newest error.
            if (errors.Count < 1)
            {
                //No error rows - everything is good by default
                return true;
            }
            else
            {
                //Check for resets
                if (resets.Count < 1)
                {
                    //Got error rows but no resets rows - something must be wrong
                    return false;
                }
                else
                {
                    //Got errors and got reset rowss - compare timestamps
                    DateTime newestErrorTime = errors[0].timestamp;
                    // The lists are not sorted, so the newest entry is found by a full scan that
                    // starts from the first element.
                    foreach (Database.DeviceErrorCode error in errors)
                    {
                        if (error.timestamp > newestErrorTime)
                            newestErrorTime = error.timestamp;
                    }

                    DateTime newestResetTime = resets[0].timestamp;
                    foreach (Database.DeviceErrorCode reset in resets)
                    {
                        if (reset.timestamp > newestResetTime)
                            newestResetTime = reset.timestamp;
                    }

                    // Example: errors at 10:00 and 10:05 with one reset at 10:03 compare 10:03 >
                    // 10:05, which gives false. A reset at the same instant as the newest error
                    // also gives false.
                    return (newestResetTime > newestErrorTime);
                }
            }
        }

        /// <summary>
        /// True when the last sequenceThreshold entries of errors all carry errorCode, where "last"
        /// means the end of the list in the order the rows were added. A threshold of 0 returns
        /// true without examining any entry.
        /// </summary>
        public static bool CheckForConsecutiveErrorCodes(int sequenceThreshold, int errorCode, List<Database.DeviceErrorCode> errors)
        {
            //Check if we have at least sequenceThreshold error codes
            if (errors.Count < sequenceThreshold)
                return false;

            //See if the last sequenceThreshold codes equal errorCode
            for (int i = 0; i < sequenceThreshold; i++)
            {
                // Walks back from the end. With threshold 3 and codes [5, 7, 7, 7], indexes 3, 2
                // and 1 are checked; all are 7, so errorCode 7 gives true and 5 gives false.
                if (errors[errors.Count - 1 - i].errorCode != errorCode)
                    return false;
            }

            //Last few codes were all errorCode and nothing was an exception
            return true;
        }

        public static void GetDeviceErrorsAndResets(string devSerial, ref List<Database.DeviceErrorCode> errors, ref List<Database.DeviceErrorCode> errorResets)
        {
            // Both lists are emptied first, so after the call they hold only this device's rows,
            // or nothing if the query fails. The caller's list objects are reused, not replaced.
            errors.Clear();
            errorResets.Clear();

            // No ORDER BY is given, so entries arrive in whatever order SQLite returns them.
            string stSel = "SELECT * FROM " + tbDeviceErrors + " WHERE DevSerial  = '" + EscapeQuotes(devSerial) + "'";

            DataTable dtReturn = ExecuteQuery(stSel, true);
            if (dtReturn == null || dtReturn.Rows.Count < 1)
                return;    
            
            for (int i = 0; i < dtReturn.Rows.Count; i++)
            {
                // A row whose code or timestamp fails to convert is skipped silently, and the loop
                // carries on with the next row.
                try
                {
                    DataRow row = dtReturn.Rows[i];
                    // Columns are read by position (1 ErrorCode, 2 Timestamp, 3 IsReset), matching
                    // the CREATE TABLE in CheckDeviceErrorsTableExists.
                    int errorCode = Convert.ToInt32(row[1]);
                    string timeStampString = row[2].ToString();
                    // Only the text "1" marks a reset; any other value counts as an error entry.
                    bool isReset = (row[3].ToString() == "1");

                    if (isReset)
                        errorResets.Add(new Database.DeviceErrorCode(errorCode, Convert.ToDateTime(timeStampString)));
                    else
                        errors.Add(new Database.DeviceErrorCode(errorCode, Convert.ToDateTime(timeStampString)));
                }
                catch
                {
                }
            }
        }

        public static bool EnterErrorCode(string devSerial, int errorCode, DateTime timestamp, bool isReset)
        {
            // Appends one log row. The timestamp is stored as DateTime.ToString() in the current
            // culture, the form GetDeviceErrorsAndResets parses back with Convert.ToDateTime, and
            // isReset is stored as 1 or 0.
            string stINR = "INSERT INTO " + tbDeviceErrors
                + " ('DevSerial', 'ErrorCode', 'Timestamp', 'IsReset') "
                + "VALUES ('" + EscapeQuotes(devSerial)
                + "', '" + errorCode
                + "', '" + timestamp.ToString()
                + "', '" + (isReset ? "1" : "0") + "')";

            return ExecuteNonQuery(stINR, true);
        }

        public static bool Does_tbConSett_Exist()
        {
            // Same sqlite_master lookup as DoesTableExist, with the name fixed to tbConSett.
            string stSel = "SELECT * FROM sqlite_master WHERE type='table' AND name LIKE 'tbConSett'";

            DataTable dtX = ExecuteQuery(stSel, true);
            if (dtX.Rows.Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Creates seven settings tables one after another and stops at the first failure, so a
        /// false result can leave the earlier tables in place. Column order matters because readers
        /// such as ReadConSett, GetCertificateDetails and GetChannelNamesFromDB index columns by
        /// position.
        /// </summary>
        public static bool CreateSettingsTables()
        {
            //create the General Settings table
            string stCre = "CREATE TABLE [tbGenSett] ("
                + "[InstallTime] NVARCHAR(50) NULL"
                + ", [Key] NVARCHAR(50) NULL"
                + ", [CheckUpdates] INTEGER DEFAULT '1' NULL"
                + ", [LockPass] NVARCHAR(50) NULL"
                + ", [LastDataSourceID] INTEGER DEFAULT '-1' NOT NULL)";
            
            // Only the first row of tbGenSett is ever read. CheckUpdates defaults to 1, so
            // DoCheckUpdates answers true on a new database, and LockPass starts NULL, which
            // GetViewModeStateAndPass treats as not locked.
            if (ExecuteNonQuery(stCre, true) == false)
                return false;

            //create the Device Lock Settings table
            stCre = "CREATE TABLE [tbMeterLock] ("
                + "[DevSerial] NVARCHAR(50) NOT NULL"
                + ", [Password] NVARCHAR(50) NULL)";

            // tbMeterLock holds one password per DevSerial, written by InsertDeviceLockPassword.
            if (ExecuteNonQuery(stCre, true) == false)
                return false;

            //create the Connection Settings table
            stCre = "CREATE TABLE [tbConSett] ("
                + "[StatID_Prog] INTEGER DEFAULT '1' NOT NULL"
                + ", [ComPort_Prog] NVARCHAR(8) NULL"

                + ", [StatID_RTU] INTEGER DEFAULT '1' NOT NULL"
                + ", [ComPort_RTU] NVARCHAR(8) NULL"
                + ", [LastBaud] INTEGER DEFAULT '-1' NOT NULL"

                + ", [StatID_TCP] INTEGER DEFAULT '1' NOT NULL"
                + ", [Timeout_TCP] INTEGER DEFAULT '1000' NOT NULL"
                + ", [IP_TCP] NVARCHAR(20) NULL"
                + ", [Port_TCP] INTEGER DEFAULT '502' NOT NULL"
                
                + ", [StatID_Modem] INTEGER DEFAULT '1' NOT NULL"
                + ", [IP_Modem] NVARCHAR(20) NULL"
                + ", [Port_Modem] INTEGER DEFAULT '502' NOT NULL"

                + ", [ConnectIndex] INTEGER DEFAULT '0' NOT NULL)";

            // Positions 0-12 of tbConSett, from StatID_Prog at 0 to ConnectIndex at 12, are
            // exactly the indexes ReadConSett uses, so new columns belong at the end.
            if (ExecuteNonQuery(stCre, true) == false)
                return false;

            //create the Configurator Settings table
            stCre = "CREATE TABLE [tbConfigSett] ("
                + "[CounterReset] INTEGER DEFAULT '0' NOT NULL"
                + ", [TotReset] INTEGER DEFAULT '0' NOT NULL)";

            // tbConfigSett holds a single row of two integers, which GetCounterAndTotResets reads.
            if (ExecuteNonQuery(stCre, true) == false)
                return false;            

            //create the Certificate Info Settings table
            stCre = "CREATE TABLE [tbCertInfo] ("
                + "[custName] NVARCHAR(50)  NULL"
                + ", [custPh] NVARCHAR(50)  NULL"
                + ", [custContact] NVARCHAR(50) NULL"
                + ", [custPO] NVARCHAR(50)  NULL"
                + ", [distName] NVARCHAR(50)  NULL"
                + ", [distPh] NVARCHAR(50)  NULL"
                + ", [distContact] NVARCHAR(50)  NULL"
                + ", [distInvoice] NVARCHAR(50)  NULL)";

            // The eight tbCertInfo columns map, in order, onto the fields GetCertificateDetails
            // reads at positions 0-7.
            if (ExecuteNonQuery(stCre, true) == false)
                return false;            

            //create the Data Viewer Settings table
            stCre = "CREATE TABLE [tbDVSett] ("
                + "[DataSourceID] INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT" 
                + ", [IsOnlineSource] INTEGER NOT NULL"
                + ", [OnlineDevSerial] NVARCHAR(50) NULL"
                + ", [DataSourceName] NVARCHAR(50) NOT NULL"

                + ", [AutoScroll] INTEGER DEFAULT '1' NOT NULL"
                + ", [AutoScrollRange] INTEGER DEFAULT '120' NOT NULL"

                + ", [LineBreakChecked] INTEGER DEFAULT '0' NOT NULL"
                + ", [LineBreakValue] INTEGER DEFAULT '2' NOT NULL"

                + ", [ShowCursor] INTEGER DEFAULT '1' NOT NULL"

                + ", [Ch_PrefUI] NVARCHAR(10) DEFAULT '" + uint.MaxValue + "' NOT NULL"
                + ", [DIAndTot_PrefUI] NVARCHAR(10) DEFAULT '" + uint.MaxValue + "' NOT NULL"
                + ", [Aux_PrefUI] NVARCHAR(10) DEFAULT '" + uint.MaxValue + "' NOT NULL"

                + ", [ExcludeUnderChecked] INTEGER DEFAULT '0' NOT NULL"
                + ", [ExcludeUnderValue] INTEGER DEFAULT '0' NOT NULL"

                + ", [ExcludeOverChecked] INTEGER DEFAULT '0' NOT NULL"
                + ", [ExcludeOverValue] INTEGER DEFAULT '0' NOT NULL"

                + ", [AutoDownload] INTEGER DEFAULT '0' NOT NULL"
                + ", [DownloadPreview] INTEGER DEFAULT '1' NOT NULL"
                + ", [PreviewSampleCount] INTEGER DEFAULT '100' NOT NULL"

                + ", [dtFrom] NVARCHAR(30) NULL"
                + ",  [dtTo] NVARCHAR(30) NULL"

                + ", [Ch_Main_Title] NVARCHAR(15) DEFAULT 'Master Graph' NULL"
                + ", [Ch_Main_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Ch_Main_Y] NVARCHAR(15) DEFAULT 'Value' NULL"

                + ", [Ch_Dist_Title] NVARCHAR(15) DEFAULT 'Distribution' NULL"
                + ", [Ch_Dist_X] NVARCHAR(15) DEFAULT 'Value' NULL"
                + ", [Ch_Dist_Y] NVARCHAR(15) DEFAULT 'Count' NULL"

                + ", [Ch_1_Title] NVARCHAR(15) DEFAULT '$CH_NAME' NULL"
                + ", [Ch_1_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Ch_1_Y] NVARCHAR(15) DEFAULT '$CH_UNIT' NULL"

                + ", [Ch_2_Title] NVARCHAR(15) DEFAULT '$CH_NAME' NULL"
                + ", [Ch_2_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Ch_2_Y] NVARCHAR(15) DEFAULT '$CH_UNIT' NULL"

                + ", [Ch_3_Title] NVARCHAR(15) DEFAULT '$CH_NAME' NULL"
                + ", [Ch_3_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Ch_3_Y] NVARCHAR(15) DEFAULT '$CH_UNIT' NULL"

                + ", [Ch_4_Title] NVARCHAR(15) DEFAULT '$CH_NAME' NULL"
                + ", [Ch_4_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Ch_4_Y] NVARCHAR(15) DEFAULT '$CH_UNIT' NULL"

                + ", [Ch_5_Title] NVARCHAR(15) DEFAULT '$CH_NAME' NULL"
                + ", [Ch_5_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Ch_5_Y] NVARCHAR(15) DEFAULT '$CH_UNIT' NULL"

                + ", [Ch_6_Title] NVARCHAR(15) DEFAULT '$CH_NAME' NULL"
                + ", [Ch_6_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Ch_6_Y] NVARCHAR(15) DEFAULT '$CH_UNIT' NULL"

                + ", [Ch_7_Title] NVARCHAR(15) DEFAULT '$CH_NAME' NULL"
                + ", [Ch_7_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Ch_7_Y] NVARCHAR(15) DEFAULT '$CH_UNIT' NULL"

                + ", [Ch_8_Title] NVARCHAR(15) DEFAULT '$CH_NAME' NULL"
                + ", [Ch_8_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Ch_8_Y] NVARCHAR(15) DEFAULT '$CH_UNIT' NULL"

                + ", [Ch_9_Title] NVARCHAR(15) DEFAULT '$CH_NAME' NULL"
                + ", [Ch_9_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Ch_9_Y] NVARCHAR(15) DEFAULT '$CH_UNIT' NULL"

                + ", [Ch_10_Title] NVARCHAR(15) DEFAULT '$CH_NAME' NULL"
                + ", [Ch_10_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Ch_10_Y] NVARCHAR(15) DEFAULT '$CH_UNIT' NULL"

                + ", [Ch_11_Title] NVARCHAR(15) DEFAULT '$CH_NAME' NULL"
                + ", [Ch_11_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Ch_11_Y] NVARCHAR(15) DEFAULT '$CH_UNIT' NULL"

                + ", [Ch_12_Title] NVARCHAR(15) DEFAULT '$CH_NAME' NULL"
                + ", [Ch_12_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Ch_12_Y] NVARCHAR(15) DEFAULT '$CH_UNIT' NULL"

                + ", [Ch_13_Title] NVARCHAR(15) DEFAULT '$CH_NAME' NULL"
                + ", [Ch_13_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Ch_13_Y] NVARCHAR(15) DEFAULT '$CH_UNIT' NULL"

                + ", [Ch_14_Title] NVARCHAR(15) DEFAULT '$CH_NAME' NULL"
                + ", [Ch_14_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Ch_14_Y] NVARCHAR(15) DEFAULT '$CH_UNIT' NULL"

                + ", [Ch_15_Title] NVARCHAR(15) DEFAULT '$CH_NAME' NULL"
                + ", [Ch_15_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Ch_15_Y] NVARCHAR(15) DEFAULT '$CH_UNIT' NULL"

                + ", [Ch_16_Title] NVARCHAR(15) DEFAULT '$CH_NAME' NULL"
                + ", [Ch_16_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Ch_16_Y] NVARCHAR(15) DEFAULT '$CH_UNIT' NULL"

                + ", [DI_Tot_Main_Title] NVARCHAR(15) DEFAULT 'Combined' NULL"
                + ", [DI_Tot_Main_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [DI_Tot_Main_Y] NVARCHAR(15) DEFAULT 'Value' NULL"

                + ", [DI_Tot_Dist_Title] NVARCHAR(15) DEFAULT 'Distribution' NULL"
                + ", [DI_Tot_Dist_X] NVARCHAR(15) DEFAULT 'Value' NULL"
                + ", [DI_Tot_Dist_Y] NVARCHAR(15) DEFAULT 'Count' NULL"

                + ", [DI_1_Title] NVARCHAR(15) DEFAULT '$CH_NAME' NULL"
                + ", [DI_1_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [DI_1_Y] NVARCHAR(15) DEFAULT '$CH_UNIT' NULL"

                + ", [DI_2_Title] NVARCHAR(15) DEFAULT '$CH_NAME' NULL"
                + ", [DI_2_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [DI_2_Y] NVARCHAR(15) DEFAULT '$CH_UNIT' NULL"

                + ", [DI_3_Title] NVARCHAR(15) DEFAULT '$CH_NAME' NULL"
                + ", [DI_3_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [DI_3_Y] NVARCHAR(15) DEFAULT '$CH_UNIT' NULL"

                + ", [DI_4_Title] NVARCHAR(15) DEFAULT '$CH_NAME' NULL"
                + ", [DI_4_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [DI_4_Y] NVARCHAR(15) DEFAULT '$CH_UNIT' NULL"

                + ", [Tot_1_Title] NVARCHAR(15) DEFAULT '$CH_NAME' NULL"
                + ", [Tot_1_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Tot_1_Y] NVARCHAR(15) DEFAULT '$CH_UNIT' NULL"

                + ", [Tot_2_Title] NVARCHAR(15) DEFAULT '$CH_NAME' NULL"
                + ", [Tot_2_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Tot_2_Y] NVARCHAR(15) DEFAULT '$CH_UNIT' NULL"

                + ", [Tot_3_Title] NVARCHAR(15) DEFAULT '$CH_NAME' NULL"
                + ", [Tot_3_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Tot_3_Y] NVARCHAR(15) DEFAULT '$CH_UNIT' NULL"

                + ", [Tot_4_Title] NVARCHAR(15) DEFAULT '$CH_NAME' NULL"
                + ", [Tot_4_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Tot_4_Y] NVARCHAR(15) DEFAULT '$CH_UNIT' NULL"

                + ", [Tot_5_Title] NVARCHAR(15) DEFAULT '$CH_NAME' NULL"
                + ", [Tot_5_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Tot_5_Y] NVARCHAR(15) DEFAULT '$CH_UNIT' NULL"

                + ", [Tot_6_Title] NVARCHAR(15) DEFAULT '$CH_NAME' NULL"
                + ", [Tot_6_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Tot_6_Y] NVARCHAR(15) DEFAULT '$CH_UNIT' NULL"

                + ", [Tot_7_Title] NVARCHAR(15) DEFAULT '$CH_NAME' NULL"
                + ", [Tot_7_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Tot_7_Y] NVARCHAR(15) DEFAULT '$CH_UNIT' NULL"

                + ", [Tot_8_Title] NVARCHAR(15) DEFAULT '$CH_NAME' NULL"
                + ", [Tot_8_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Tot_8_Y] NVARCHAR(15) DEFAULT '$CH_UNIT' NULL"

                + ", [Tot_9_Title] NVARCHAR(15) DEFAULT '$CH_NAME' NULL"
                + ", [Tot_9_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Tot_9_Y] NVARCHAR(15) DEFAULT '$CH_UNIT' NULL"

                + ", [Tot_10_Title] NVARCHAR(15) DEFAULT '$CH_NAME' NULL"
                + ", [Tot_10_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Tot_10_Y] NVARCHAR(15) DEFAULT '$CH_UNIT' NULL"

                + ", [Aux_Main_Title] NVARCHAR(15) DEFAULT 'Combined' NULL"
                + ", [Aux_Main_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Aux_Main_Y] NVARCHAR(15) DEFAULT 'Value' NULL"

                + ", [Aux_Dist_Title] NVARCHAR(15) DEFAULT 'Distribution' NULL"
                + ", [Aux_Dist_X] NVARCHAR(15) DEFAULT 'Value' NULL"
                + ", [Aux_Dist_Y] NVARCHAR(15) DEFAULT 'Count' NULL"

                + ", [Aux_1_Title] NVARCHAR(15) DEFAULT 'Aux 1' NULL"
                + ", [Aux_1_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Aux_1_Y] NVARCHAR(15) DEFAULT 'Value' NULL"

                + ", [Aux_2_Title] NVARCHAR(15) DEFAULT 'Aux 2' NULL"
                + ", [Aux_2_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Aux_2_Y] NVARCHAR(15) DEFAULT 'Value' NULL"

                + ", [Aux_3_Title] NVARCHAR(15) DEFAULT 'Aux 3' NULL"
                + ", [Aux_3_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Aux_3_Y] NVARCHAR(15) DEFAULT 'Value' NULL"

                + ", [Aux_4_Title] NVARCHAR(15) DEFAULT 'Aux 4' NULL"
                + ", [Aux_4_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Aux_4_Y] NVARCHAR(15) DEFAULT 'Value' NULL"

                + ", [Aux_5_Title] NVARCHAR(15) DEFAULT 'Aux 5' NULL"
                + ", [Aux_5_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Aux_5_Y] NVARCHAR(15) DEFAULT 'Value' NULL"

                + ", [Aux_6_Title] NVARCHAR(15) DEFAULT 'Aux 6' NULL"
                + ", [Aux_6_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Aux_6_Y] NVARCHAR(15) DEFAULT 'Value' NULL"

                + ", [Aux_7_Title] NVARCHAR(15) DEFAULT 'Aux 7' NULL"
                + ", [Aux_7_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Aux_7_Y] NVARCHAR(15) DEFAULT 'Value' NULL"

                + ", [Aux_8_Title] NVARCHAR(15) DEFAULT 'Aux 8' NULL"
                + ", [Aux_8_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Aux_8_Y] NVARCHAR(15) DEFAULT 'Value' NULL"

                + ", [Aux_9_Title] NVARCHAR(15) DEFAULT 'Aux 9' NULL"
                + ", [Aux_9_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Aux_9_Y] NVARCHAR(15) DEFAULT 'Value' NULL"

                + ", [Aux_10_Title] NVARCHAR(15) DEFAULT 'Aux 10' NULL"
                + ", [Aux_10_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Aux_10_Y] NVARCHAR(15) DEFAULT 'Value' NULL"

                + ", [Aux_11_Title] NVARCHAR(15) DEFAULT 'Aux 11' NULL"
                + ", [Aux_11_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Aux_11_Y] NVARCHAR(15) DEFAULT 'Value' NULL"

                + ", [Aux_12_Title] NVARCHAR(15) DEFAULT 'Aux 12' NULL"
                + ", [Aux_12_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Aux_12_Y] NVARCHAR(15) DEFAULT 'Value' NULL"

                + ", [Aux_13_Title] NVARCHAR(15) DEFAULT 'Aux 13' NULL"
                + ", [Aux_13_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Aux_13_Y] NVARCHAR(15) DEFAULT 'Value' NULL"

                + ", [Aux_14_Title] NVARCHAR(15) DEFAULT 'Aux 14' NULL"
                + ", [Aux_14_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Aux_14_Y] NVARCHAR(15) DEFAULT 'Value' NULL"

                + ", [Aux_15_Title] NVARCHAR(15) DEFAULT 'Aux 15' NULL"
                + ", [Aux_15_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Aux_15_Y] NVARCHAR(15) DEFAULT 'Value' NULL"

                + ", [Aux_16_Title] NVARCHAR(15) DEFAULT 'Aux 16' NULL"
                + ", [Aux_16_X] NVARCHAR(15) DEFAULT 'Time' NULL"
                + ", [Aux_16_Y] NVARCHAR(15) DEFAULT 'Value' NULL)";

            // In tbDVSett, SQLite assigns DataSourceID on insert, and that ID names the source's
            // tbData_<ID> table. The three PrefUI columns default to uint.MaxValue (4294967295,
            // all 32 bits set), which GetPrefUIFromDB turns into every graph shown.
            if (ExecuteNonQuery(stCre, true) == false)
                return false;

            //create the Zenith Online Settings table
            stCre = "CREATE TABLE [tbZenOnlineSett] ("
                + "[SerialNumber] NVARCHAR(20) UNIQUE NOT NULL"
                + ", [LastReadRP] INTEGER DEFAULT '0' NOT NULL"
                + ", [LastRPXDate] FLOAT NULL"

                + ", [isViewPrev] INTEGER NULL"
                + ", [viewPrevVal] INTEGER  NULL"
                + ", [viewPrevInd] INTEGER  NULL"
                + ", [viewFromDT] NVARCHAR(30) NULL"

                + ", [Ch1_Name] NVARCHAR(20) NULL"
                + ", [Ch2_Name] NVARCHAR(20) NULL"
                + ", [Ch3_Name] NVARCHAR(20) NULL"
                + ", [Ch4_Name] NVARCHAR(20) NULL"
                + ", [Ch5_Name] NVARCHAR(20) NULL"
                + ", [Ch6_Name] NVARCHAR(20) NULL"
                + ", [Ch7_Name] NVARCHAR(20) NULL"
                + ", [Ch8_Name] NVARCHAR(20) NULL"
                + ", [Ch9_Name] NVARCHAR(20) NULL"
                + ", [Ch10_Name] NVARCHAR(20) NULL"
                + ", [Ch11_Name] NVARCHAR(20) NULL"
                + ", [Ch12_Name] NVARCHAR(20) NULL"
                + ", [Ch13_Name] NVARCHAR(20) NULL"
                + ", [Ch14_Name] NVARCHAR(20) NULL"
                + ", [Ch15_Name] NVARCHAR(20) NULL"
                + ", [Ch16_Name] NVARCHAR(20) NULL"

                + ", [Ch1_Unit] NVARCHAR(20) NULL"
                + ", [Ch2_Unit] NVARCHAR(20) NULL"
                + ", [Ch3_Unit] NVARCHAR(20) NULL"
                + ", [Ch4_Unit] NVARCHAR(20) NULL"
                + ", [Ch5_Unit] NVARCHAR(20) NULL"
                + ", [Ch6_Unit] NVARCHAR(20) NULL"
                + ", [Ch7_Unit] NVARCHAR(20) NULL"
                + ", [Ch8_Unit] NVARCHAR(20) NULL"
                + ", [Ch9_Unit] NVARCHAR(20) NULL"
                + ", [Ch10_Unit] NVARCHAR(20) NULL"
                + ", [Ch11_Unit] NVARCHAR(20) NULL"
                + ", [Ch12_Unit] NVARCHAR(20) NULL"
                + ", [Ch13_Unit] NVARCHAR(20) NULL"
                + ", [Ch14_Unit] NVARCHAR(20) NULL"
                + ", [Ch15_Unit] NVARCHAR(20) NULL"
                + ", [Ch16_Unit] NVARCHAR(20) NULL"

                + ", [DI1_Name] NVARCHAR(20) NULL"
                + ", [DI2_Name] NVARCHAR(20) NULL"
                + ", [DI3_Name] NVARCHAR(20) NULL"
                + ", [DI4_Name] NVARCHAR(20) NULL"

                + ", [DI1_Unit] NVARCHAR(20) NULL"
                + ", [DI2_Unit] NVARCHAR(20) NULL"
                + ", [DI3_Unit] NVARCHAR(20) NULL"
                + ", [DI4_Unit] NVARCHAR(20) NULL"

                + ", [Tot1_Name] NVARCHAR(20) NULL"
                + ", [Tot2_Name] NVARCHAR(20) NULL"
                + ", [Tot3_Name] NVARCHAR(20) NULL"
                + ", [Tot4_Name] NVARCHAR(20) NULL"
                + ", [Tot5_Name] NVARCHAR(20) NULL"
                + ", [Tot6_Name] NVARCHAR(20) NULL"
                + ", [Tot7_Name] NVARCHAR(20) NULL"
                + ", [Tot8_Name] NVARCHAR(20) NULL"
                + ", [Tot9_Name] NVARCHAR(20) NULL"
                + ", [Tot10_Name] NVARCHAR(20) NULL"

                + ", [Tot1_Unit] NVARCHAR(20) NULL"
                + ", [Tot2_Unit] NVARCHAR(20) NULL"
                + ", [Tot3_Unit] NVARCHAR(20) NULL"
                + ", [Tot4_Unit] NVARCHAR(20) NULL"
                + ", [Tot5_Unit] NVARCHAR(20) NULL"
                + ", [Tot6_Unit] NVARCHAR(20) NULL"
                + ", [Tot7_Unit] NVARCHAR(20) NULL"
                + ", [Tot8_Unit] NVARCHAR(20) NULL"
                + ", [Tot9_Unit] NVARCHAR(20) NULL"
                + ", [Tot10_Unit] NVARCHAR(20) NULL)";

            // tbZenOnlineSett keys its rows by a UNIQUE SerialNumber. The seven leading columns
            // put Ch1_Name at index 7 and Ch1_Unit at index 23, the offsets that
            // GetChannelNamesFromDB and GetChannelUnitsFromDB rely on.
            if (ExecuteNonQuery(stCre, true) == false)
                return false;

            return true;
        }

        public static void AddDefaultSettings()
        {
            //insert the default configuration
            string stIns = "INSERT INTO tbConSett DEFAULT VALUES";
            // Inserts one all-default row into each single-row settings table. UPDATE statements
            // elsewhere, such as SaveConSett, UpdateKey and WriteCheckUpdatesFlag, have no WHERE
            // clause and only change data once this row exists. ExecuteNonQuery logs failures, but
            // they are not reported to the caller.
            ExecuteNonQuery(stIns, true);

            stIns = "INSERT INTO tbConfigSett DEFAULT VALUES";
            ExecuteNonQuery(stIns, true);

            stIns = "INSERT INTO tbGenSett DEFAULT VALUES";
            ExecuteNonQuery(stIns, true);
        }

        static public bool GetEverythingFromTable(string tblName, ref DataTable dt)
        {
            // Returns false both when the query fails and when the table is empty. dt is still set
            // to whatever ExecuteQuery returned, which may be null.
            string stQuery = "SELECT * FROM '" + tblName + "'";
            dt = ExecuteQuery(stQuery, true);

            if(dt == null || dt.Rows.Count < 1)
                return false;
            else
            {
                return true;
            }
        }

        static public ComClasses.ConSettClass ReadConSett()
        {
            // Starts from a default ConSettClass, so an empty or unreadable tbConSett yields
            // defaults instead of an error.
            ComClasses.ConSettClass conSett = new ComClasses.ConSettClass();

            DataTable dt = null;
            if (GetEverythingFromTable("tbConSett", ref dt) == false)
                return conSett;

            conSett.statID_Prog = Convert.ToInt32(dt.Rows[0][0]);
            conSett.comPort_Prog = dt.Rows[0][1].ToString();

            conSett.statID_RTU = Convert.ToInt32(dt.Rows[0][2]);
            conSett.comPort_RTU = dt.Rows[0][3].ToString();

            // LastBaud is converted only when it has text; a NULL reads as "" through ToString.
            if(dt.Rows[0][4].ToString() != "")
                conSett.lastBaudRate = Convert.ToInt32(dt.Rows[0][4]);

            conSett.statID_TCP = Convert.ToInt32(dt.Rows[0][5]);
            conSett.timeout_TCP = Convert.ToInt32(dt.Rows[0][6]);
            conSett.IP_TCP = dt.Rows[0][7].ToString();
            conSett.port_TCP = Convert.ToInt32(dt.Rows[0][8]);

            // StatID_Modem is narrowed to a byte, so a stored value above 255 makes Convert.ToByte
            // throw to the caller.
            conSett.statID_Modem = Convert.ToByte(dt.Rows[0][9]);
            conSett.IP_Modem = dt.Rows[0][10].ToString();
            conSett.port_Modem = Convert.ToInt32(dt.Rows[0][11]);

            int conType = Convert.ToInt32(dt.Rows[0][12]);
            // Only 0-3 are accepted as a ConType. Any other stored index, such as 7, leaves the
            // value set by the constructor.
            if (conType > -1 && conType < 4)
                conSett.conType = (Define.ModbusMaster.ConType)conType;

            return conSett;
        }

        static public bool SaveConSett(ComClasses.ConSettClass conSett)
        {
            // Writes the settings into every row of tbConSett, which has no WHERE and normally
            // holds the single default row. LastBaud is not part of this update.
            string stUpd = "UPDATE tbConSett SET " 
                + "StatID_Prog = '" + conSett.statID_Prog
                + "', ComPort_Prog = '" + conSett.comPort_Prog

                + "', StatID_RTU = '" + conSett.statID_RTU
                + "', ComPort_RTU = '" + conSett.comPort_RTU

                + "', StatID_TCP = '" + conSett.statID_TCP
                + "', Timeout_TCP = '" + conSett.timeout_TCP
                + "', IP_TCP = '" + conSett.IP_TCP
                + "', Port_TCP = '" + conSett.port_TCP
                
                + "', StatID_Modem = '" + conSett.statID_Modem
                + "', IP_Modem = '" + conSett.IP_Modem
                + "', Port_Modem = '" + conSett.port_Modem
                
                + "', ConnectIndex = '" + (int)conSett.conType + "'";

            return ExecuteNonQuery(stUpd, true);
        }

        static public bool SaveDVSett(DVSettClass dvSett)
        {
            // Booleans become 1 or 0, and the TimeSpans become whole units: autoScrollRange in
            // seconds, lineBreakRange in minutes. A 2-minute scroll range stores 120, and a
            // 90-second line break stores 1 because the int cast truncates 1.5.
            int autoScroll = dvSett.autoScroll? 1 : 0;
            int autoScrollRange = (int)dvSett.autoScrollRange.TotalSeconds;
            int lineBreakEnabled = dvSett.lineBreakEnabled? 1 : 0;
            int lineBreakRange = (int)dvSett.lineBreakRange.TotalMinutes;
            int showCursor = dvSett.showCursor? 1 : 0;
            int excludeUnderEnabled = dvSett.excludeUnderEnabled? 1 : 0;
            int excludeOverEnabled = dvSett.excludeOverEnabled? 1 : 0;
            int autodownload = dvSett.autoDownload? 1 : 0;
            int downloadpreview = dvSett.downloadPreview? 1 : 0;

            string stUpd = "UPDATE tbDVSett SET "
                + "AutoScroll = '" + autoScroll
                + "', AutoScrollRange = '" + autoScrollRange

                + "', LineBreakChecked = '" + lineBreakEnabled
                + "', LineBreakValue = '" + lineBreakRange

                + "', ShowCursor = '" + showCursor

                + "', ExcludeUnderChecked = '" + excludeUnderEnabled
                + "', ExcludeUnderValue = '" + dvSett.excludeUnderVal

                + "', ExcludeOverChecked = '" + excludeOverEnabled
                + "', ExcludeOverValue = '" + dvSett.excludeOverVal

                + "', AutoDownload = '" + autodownload
                + "', DownloadPreview = '" + downloadpreview
                + "', PreviewSampleCount = '" + dvSett.previewSamples

                + "', Ch_Main_Title = '" + dvSett.ch_Main_Labels.title
                + "', Ch_Main_X = '" + dvSett.ch_Main_Labels.x_axis
                + "', Ch_Main_Y = '" + dvSett.ch_Main_Labels.y_axis

                + "', Ch_Dist_Title = '" + dvSett.ch_Dist_Labels.title
                + "', Ch_Dist_X = '" + dvSett.ch_Dist_Labels.x_axis
                + "', Ch_Dist_Y = '" + dvSett.ch_Dist_Labels.y_axis

                + "', ";

            //ch sub graphs
            for (int i = 0; i < 16; i++)
            {
                // The label arrays are indexed 0-15 here, 0-3 and 0-9 for DI and Tot, and 0-15 for
                // Aux, so they must be at least that long. Column names use the 1-based ind, so i
                // = 0 writes Ch_1_Title, Ch_1_X and Ch_1_Y.
                int ind = i + 1;

                stUpd += "Ch_" + ind + "_Title = '" + dvSett.ch_SubGraph_Labels[i].title
                    + "', Ch_" + ind + "_X = '" + dvSett.ch_SubGraph_Labels[i].x_axis
                    + "', Ch_" + ind + "_Y = '" + dvSett.ch_SubGraph_Labels[i].y_axis
                    + "', ";
            }
            stUpd += "DI_Tot_Main_Title = '" + dvSett.di_Tot_Main_Labels.title
                + "', DI_Tot_Main_X = '" + dvSett.di_Tot_Main_Labels.x_axis
                + "', DI_Tot_Main_Y = '" + dvSett.di_Tot_Main_Labels.y_axis

                + "', DI_Tot_Dist_Title = '" + dvSett.di_Tot_Dist_Labels.title
                + "', DI_Tot_Dist_X = '" + dvSett.di_Tot_Dist_Labels.x_axis
                + "', DI_Tot_Dist_Y = '" + dvSett.di_Tot_Dist_Labels.y_axis

                + "', ";

            //di sub graphs
            for (int i = 0; i < 4; i++)
            {
                int ind = i + 1;

                stUpd += "DI_" + ind + "_Title = '" + dvSett.di_SubGraph_Labels[i].title
                    + "', DI_" + ind + "_X = '" + dvSett.di_SubGraph_Labels[i].x_axis
                    + "', DI_" + ind + "_Y = '" + dvSett.di_SubGraph_Labels[i].y_axis
                    + "', ";
            }
            //tot sub graphs
            for (int i = 0; i < 10; i++)
            {
                int ind = i + 1;

                stUpd += "Tot_" + ind + "_Title = '" + dvSett.tot_SubGraph_Labels[i].title
                    + "', Tot_" + ind + "_X = '" + dvSett.tot_SubGraph_Labels[i].x_axis
                    + "', Tot_" + ind + "_Y = '" + dvSett.tot_SubGraph_Labels[i].y_axis
                    + "', ";
            }

            stUpd += "Aux_Main_Title = '" + dvSett.aux_Main_Labels.title
                + "', Aux_Main_X = '" + dvSett.aux_Main_Labels.x_axis
                + "', Aux_Main_Y = '" + dvSett.aux_Main_Labels.y_axis

                + "', Aux_Dist_Title = '" + dvSett.aux_Dist_Labels.title
                + "', Aux_Dist_X = '" + dvSett.aux_Dist_Labels.x_axis
                + "', Aux_Dist_Y = '" + dvSett.aux_Dist_Labels.y_axis + "', ";

            //aux sub graphs
            for (int i = 0; i < 16; i++)
            {
                int ind = i + 1;

                stUpd += "Aux_" + ind + "_Title = '" + dvSett.aux_SubGraph_Labels[i].title
                    + "', Aux_" + ind + "_X = '" + dvSett.aux_SubGraph_Labels[i].x_axis
                    + "', Aux_" + ind + "_Y = '" + dvSett.aux_SubGraph_Labels[i].y_axis + "'";
                // The last Aux column gets no trailing comma because the WHERE clause follows.
                if (i < 15)
                    stUpd += ", ";
            }

            // Only this data source's row changes. The PrefUI bits and the dtFrom/dtTo range are
            // saved separately, by UpdatePrefUI and SaveToAndFrom_DBranges.
            stUpd += " WHERE DataSourceID = '" + dvSett.dataSourceID + "'";

            return ExecuteNonQuery(stUpd, true);
        }

        static public bool GetDVSettRow(int dataSourceID, ref DataRow row)
        {
            // row is assigned only on success, so on false the caller's row is left as it was.
            // With several matches, the first one is returned.
            string stSel = "SELECT * FROM tbDVSett WHERE DataSourceID = '" + dataSourceID + "'";
            DataTable dt = ExecuteQuery(stSel, true);

            if (dt == null || dt.Rows.Count < 1)
                return false;
            else
                row = dt.Rows[0];

            return true;
        }

        static public bool GetZenOnlineSettRow(string serial, ref DataRow row)
        {
            // Same pattern keyed by serial: row is set only when a match exists, and the UNIQUE
            // constraint allows at most one.
            string stSel = "SELECT * FROM tbZenOnlineSett WHERE SerialNumber = '" + EscapeQuotes(serial) + "'";
            DataTable dt = ExecuteQuery(stSel, true);

            if (dt == null || dt.Rows.Count < 1)
                return false;
            else
                row = dt.Rows[0];

            return true;            
        }

        static public string GetKey()
        {
            // Reads Key from the first tbGenSett row. It relies on the default row from
            // AddDefaultSettings, since Rows[0] is read directly.
            string stSel = "SELECT Key from tbGenSett;";
            DataTable dt = ExecuteQuery(stSel, true);
            return dt.Rows[0][0].ToString();
        }

        static public void UpdateKey(string key)
        {
            // Sets Key on every tbGenSett row; the outcome of the statement is not passed back.
            string stUpdate = "UPDATE tbGenSett SET Key = '" + key + "'";
            ExecuteNonQuery(stUpdate, true);
        }

        static public List<string[]> GetDeviceNameMapping()
        {
            // Each tbDevMap row becomes a two-element array of its first two columns, in table
            // order. These are the columns that AddOrUpdateDeviceNameMap writes as IPOrMac and
            // Name.
            List<string[]> deviceNameMappings = new List<string[]>();

            string stSel = "SELECT * FROM tbDevMap;";

            DataTable dt = ExecuteQuery(stSel, true);
            foreach (DataRow row in dt.Rows)
            {
                // A row that cannot be converted is skipped instead of ending the whole list.
                try
                {
                    deviceNameMappings.Add(new string[] { row[0].ToString(), row[1].ToString() });
                }
                catch
                { }
            }

            return deviceNameMappings;
        }

        static public bool AddOrUpdateDeviceNameMap(string ipMac, string name)
        {
            // Both values are escaped once, up front, because they go into the lookup and into
            // whichever statement follows.
            ipMac = EscapeQuotes(ipMac);
            name = EscapeQuotes(name);

            string stSel = "SELECT * FROM tbDevMap WHERE IPOrMac = '" + ipMac + "';";

            DataTable dt = ExecuteQuery(stSel, true);

            string stQuery = "";
            // Works as an upsert keyed on IPOrMac: an existing row gets the new Name, otherwise a
            // new row is inserted.
            if (dt.Rows.Count > 0)
                stQuery = "UPDATE tbDevMap SET Name = '" + name + "' WHERE IPOrMac = '" + ipMac + "';";
            else
                stQuery = "INSERT INTO tbDevMap (IPOrMac, Name) VALUES ('" + ipMac + "', '" + name + "');";

            return ExecuteNonQuery(stQuery, true);
        }

        static public void UpdateGraphLabels(string[] newLabels)
        {
            // Expects at least 54 labels in groups of three (title, x, y). Indexes 0-2 are MG, 3k
            // to 3k+2 are graph Gk (so G5 uses 15-17), and 51-53 are DG. Every row of tbLabels is
            // updated.
            string stUpdate = "UPDATE tbLabels SET MG_Title = '" + newLabels[0]
                + "', MG_X = '" + newLabels[1] + "', MG_Y = '" + newLabels[2]

                + "', G1_Title = '" + newLabels[3] + "', G1_X = '" + newLabels[4] + "', G1_Y = '" + newLabels[5]
                + "', G2_Title = '" + newLabels[6] + "', G2_X = '" + newLabels[7] + "', G2_Y = '" + newLabels[8]

                + "', G3_Title = '" + newLabels[9] + "', G3_X = '" + newLabels[10] + "', G3_Y = '" + newLabels[11]
                + "', G4_Title = '" + newLabels[12] + "', G4_X = '" + newLabels[13] + "', G4_Y = '" + newLabels[14]

                + "', G5_Title = '" + newLabels[15] + "', G5_X = '" + newLabels[16] + "', G5_Y = '" + newLabels[17]
                + "', G6_Title = '" + newLabels[18] + "', G6_X = '" + newLabels[19] + "', G6_Y = '" + newLabels[20]

                + "', G7_Title = '" + newLabels[21] + "', G7_X = '" + newLabels[22] + "', G7_Y = '" + newLabels[23]
                + "', G8_Title = '" + newLabels[24] + "', G8_X = '" + newLabels[25] + "', G8_Y = '" + newLabels[26]

                + "', G9_Title = '" + newLabels[27] + "', G9_X = '" + newLabels[28] + "', G9_Y = '" + newLabels[29]
                + "', G10_Title = '" + newLabels[30] + "', G10_X = '" + newLabels[31] + "', G10_Y = '" + newLabels[32]

                + "', G11_Title = '" + newLabels[33] + "', G11_X = '" + newLabels[34] + "', G11_Y = '" + newLabels[35]
                + "', G12_Title = '" + newLabels[36] + "', G12_X = '" + newLabels[37] + "', G12_Y = '" + newLabels[38]

                + "', G13_Title = '" + newLabels[39] + "', G13_X = '" + newLabels[40] + "', G13_Y = '" + newLabels[41]
                + "', G14_Title = '" + newLabels[42] + "', G14_X = '" + newLabels[43] + "', G14_Y = '" + newLabels[44]

                + "', G15_Title = '" + newLabels[45] + "', G15_X = '" + newLabels[46] + "', G15_Y = '" + newLabels[47]
                + "', G16_Title = '" + newLabels[48] + "', G16_X = '" + newLabels[49] + "', G16_Y = '" + newLabels[50]

                + "', DG_Title = '" + newLabels[51] + "', DG_X = '" + newLabels[52] + "', DG_Y = '" + newLabels[53] + "'";

            ExecuteNonQuery(stUpdate, true);
        }

        /// <summary>
        /// SELECT * FROM tbLabels
        /// </summary>
        static public string[] GetGraphLabelsFromDB()
        {
            // Returns every column of the first tbLabels row as text, in table column order.
            string stSel = "SELECT * from tbLabels";
            DataTable dt = ExecuteQuery(stSel, true);
            string[] labels = new string[dt.Columns.Count];

            for (int i = 0; i < dt.Columns.Count; i++)
                labels[i] = dt.Rows[0][i].ToString();

            return labels;
        }

        static public string ReadInstallTimeFromDB()
        {
            // Reads InstallTime from the first tbGenSett row; a NULL comes back as an empty
            // string.
            string stSel = "SELECT InstallTime FROM tbGenSett";
            DataTable dt = ExecuteQuery(stSel, true);
            return dt.Rows[0][0].ToString();
        }

        static public bool InsertInstallTimeToDB(string installTime)
        {
            // Writes InstallTime into every tbGenSett row.
            string stIns = "UPDATE tbGenSett SET InstallTime = '" + installTime + "';";
            return ExecuteNonQuery(stIns, true);
        }

        static public void ClearEverythingBackToInit()
        {
            //find all user tables (table name begins with 'tb') and remove them one by one
            string stSel = "SELECT * FROM sqlite_master WHERE type = 'table' AND name LIKE 'tb%'";
            // Column 1 of a sqlite_master row is the table name. Every table matching tb% is
            // dropped one by one, including the settings tables and every tbData_ table, and a
            // failed drop does not stop the loop.
            DataTable dtStandardTables = ExecuteQuery(stSel, true);
            for (int i = 0; i < dtStandardTables.Rows.Count; i++)
            {
                DropTable(dtStandardTables.Rows[i][1].ToString());
            }
        }

        static public void DropTable(string tbName)
        {
            // Drops the named table; the outcome is only logged on failure, not returned.
            string stDrp = "DROP TABLE '" + tbName + "'";
            ExecuteNonQuery(stDrp, true);
        }

        static public void RemoveFromDVSettTable(int dataSourceID)
        {
            // Deletes a data source's settings row; its tbData_<ID> table is left in place.
            string stDelete = "DELETE FROM tbDVSett WHERE DataSourceID = '" + dataSourceID + "'";
            ExecuteNonQuery(stDelete, true);
        }

        static public void ClearTable(string tbName)
        {
            // Deletes every row but keeps the table. The AUTOINCREMENT counter keeps counting
            // unless ResetAutoIncrement is called too.
            string stQuery = "DELETE FROM '" + tbName + "'";
            ExecuteNonQuery(stQuery, true);
        }
        static public void ResetAutoIncrement(string tbName)
        {
            // Removing the table's entry from sqlite_sequence makes SQLite restart AUTOINCREMENT
            // from the largest ID still present, so after ClearTable new rows start again at ID 1.
            string stQuery = "DELETE FROM sqlite_sequence WHERE name='" + tbName + "'";
            ExecuteNonQuery(stQuery, true);
        }

        static public void RenameTable(string oldName, string newName)
        {
            // Renames in place; the outcome is not passed back.
            string stQuery = "ALTER TABLE '" + oldName + "' RENAME TO '" + newName + "'";
            ExecuteNonQuery(stQuery, true);
        }

        static public DataTable GetAllOnlineDevices()
        {
            string stSel = "SELECT * FROM tbZenOnlineSett;";
            // Returns the whole tbZenOnlineSett table, or null when the query fails.
            return ExecuteQuery(stSel, true);
        }

        static public List<DataSource> GetAllDataSources()
        {
            List<DataSource> allDataSources = new List<DataSource>();

            // Builds one DataSource per tbDVSett row, in table order. An empty table or a failed
            // query gives an empty list rather than null.
            DataTable dt = ExecuteQuery("SELECT DataSourceID, isOnlineSource, OnlineDevSerial, DataSourceName FROM tbDVSett", true);
            if (dt == null || dt.Rows.Count < 1)
                return allDataSources;            

            foreach (DataRow row in dt.Rows)
            {
                int dataSourceID = Convert.ToInt32(row[0].ToString());
                // isOnlineSource is true only for the stored text "1".
                bool isOnlineSource = row[1].ToString() == "1" ? true : false;
                string onlineDevSerial = row[2].ToString();
                string name = row[3].ToString();

                allDataSources.Add(new DataSource(dataSourceID, name, isOnlineSource, onlineDevSerial));
            }

            return allDataSources;
        }

        static public List<DataSource> GetAllDataSourcesWithSampleCount()
        {
            List<DataSource> allDataSources = GetAllDataSources();

            foreach (DataSource curDataSource in allDataSources)
            {
                // Adds one COUNT(*) per source on the table named dataTablePrefix plus the ID, so
                // ID 4 counts tbData_4. Each source is expected to have that table.
                curDataSource.sampleCount = DBMethods.GetNumRowsInTable(DBMethods.dataTablePrefix + curDataSource.dataSourceID);
            }

            return allDataSources;
        }

        static private bool EnsureLinTableDbTableExists()
        {
            // Creates the lin table store on first use; every read and write below calls this
            // first.
            if (DoesTableExist(tbLinTables))
                return true;

            //Create the lin tables table
            string stCre = "CREATE TABLE [" + tbLinTables + "] (";
            // The column layout is name, then inp1-inp32, then out1-out32 (65 columns).
            // WriteLinTableToDB fills them in that order, and GetLinTableFromDB reads positions
            // 1-64.
            stCre += "[name] NVARCHAR(50)  NOT NULL, ";

            //Create the input columns
            for (int i = 0; i < 32; i++)
            {
                stCre += "[inp" + (i + 1) + "] NVARCHAR(15) NULL, ";
            }

            //Create the output columns
            for (int i = 0; i < 32; i++)
            {
                stCre += "[out" + (i + 1) + "] NVARCHAR(15) NULL";
                // The 32nd output column closes the column list instead of taking a comma.
                if (i < 31)
                    stCre += ", ";
                else
                    stCre += ")";
            }

            return ExecuteNonQuery(stCre, true);
        }

        static public bool WriteLinTableToDB(string name, short[] values)
        {
            // The name is escaped before use; the values are written unquoted, as numbers.
            name = EscapeQuotes(name);
            if (!EnsureLinTableDbTableExists())
                return false;

            // The column list names 64 value columns. values must therefore hold exactly 64
            // entries, 32 inputs followed by 32 outputs, or the column and value counts disagree
            // and the insert fails.
            string stQ = "INSERT INTO " + tbLinTables + " (name, inp1, inp2, inp3, inp4, inp5, inp6, inp7, inp8, inp9, inp10, inp11, inp12, inp13, inp14, inp15, inp16, inp17, inp18, inp19, inp20, inp21, inp22, inp23, inp24, inp25, inp26, inp27, inp28, inp29, inp30, inp31, inp32, out1, out2, out3, out4, out5, out6, out7, out8, out9, out10, out11, out12, out13, out14, out15, out16, out17, out18, out19, out20, out21, out22, out23, out24, out25, out26, out27, out28, out29, out30, out31, out32) VALUES ('" + name.ToString() + "'";

            // Each short is appended as a bare number after the quoted name, so { 0, 100, ... }
            // gives VALUES ('name', 0, 100, ...).
            for (int i = 0; i < values.Length; i++)
            {
                stQ += ", " + values[i].ToString();
            }

            stQ += ")";

            return ExecuteNonQuery(stQ, true);
        }

        static public bool GetLinTableNamesFromDB(ref string[] names)
        {
            if (!EnsureLinTableDbTableExists())
                return false;

            string stSelect = "SELECT name FROM " + tbLinTables;
            DataTable dt = ExecuteQuery(stSelect, true);
            if (dt == null)
                return false;
            
            // names is replaced with an array sized to the result, in table order. An empty store
            // gives a zero-length array and true.
            names = new string[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                names[i] = dt.Rows[i][0].ToString();
            }           

            return true;
        }

        static public bool GetLinTableFromDB(string stSelectedName, ref short[] linTable)
        {
            if (!EnsureLinTableDbTableExists())
                return false;

            string stSelect = "SELECT * FROM " + tbLinTables + " where name = '" + EscapeQuotes(stSelectedName) + "';";
            DataTable dt = ExecuteQuery(stSelect, true);
            if (dt == null)
                return false;

            // No matching row makes Rows[0] throw, which lands in the catch and returns false. If
            // several rows share the name, the first one is used.
            try
            {
                // linTable is replaced before reading, so after a failed read it holds a zeroed
                // 64-entry array. Column 0 is the name, so the values come from positions 1-64.
                linTable = new short[64];
                for (int i = 0; i < 64; i++)
                {
                    linTable[i] = Convert.ToInt16(dt.Rows[0][i + 1].ToString());
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        public static bool CheckSerialExistsInCalibTable(uint serial)
        {
            // True when tbIMcalib has at least one row for the serial's decimal text.
            string stSelect = "SELECT * FROM tbIMcalib WHERE serial = '" + serial.ToString() + "'";
            DataTable dt = ExecuteQuery(stSelect, true);

            if (dt.Rows.Count == 0)
                return false;
            else
                return true;
        }

        public static bool UpdateCalibDataForIM(uint IMserial, DataTable dt)
        {
            // Each row of dt is one column to set: [0] is the column name and [1] the value. Rows
            // (Gain, 1.2) and (Offset, 0) give UPDATE tbIMcalib SET 'Gain' = '1.2', 'Offset' = '0'
            // WHERE serial = '<serial>'.
            string stQuery = "UPDATE tbIMcalib SET ";

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string stCol = EscapeQuotes(dt.Rows[i][0].ToString());
                string stVal = EscapeQuotes(dt.Rows[i][1].ToString());

                stQuery += "'" + stCol + "' = '" + stVal;
                // A closing quote and a comma go between pairs, and only a closing quote after the
                // last one, so dt needs at least one row for the SET list to be valid.
                stQuery += i < dt.Rows.Count - 1 ? "', " : "'";
            }

            stQuery += " WHERE serial = '" + IMserial + "'";

            return ExecuteNonQuery(stQuery, true);
        }

        public static bool InsertCalibDataForIM(uint IMserial, DataTable dt)
        {
            // Same name/value rows as UpdateCalibDataForIM, written as one INSERT. The column
            // names follow 'serial' and the values follow the serial, both in row order so that
            // they line up.
            string stInsert = "INSERT INTO tbIMcalib ('serial', ";

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                stInsert += "'" + EscapeQuotes(dt.Rows[i][0].ToString());
                stInsert += i < dt.Rows.Count - 1 ? "', " : "'";
            }
            stInsert += ") VALUES ('" + IMserial + "', ";

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                stInsert += "'" + EscapeQuotes(dt.Rows[i][1].ToString());
                stInsert += i < dt.Rows.Count - 1 ? "', " : "'";
            }
            stInsert += ")";

            return ExecuteNonQuery(stInsert, true);
        }

        public static DataTable GetCalibDataForIM(uint serial)
        {
            string stSelect = "SELECT * FROM tbIMcalib WHERE serial = '" + serial.ToString() + "'";
            // Returns all columns of the matching rows, or null on failure.
            return ExecuteQuery(stSelect, true);
        }

        public static bool DoesDataTableExist(int dataSourceID)
        {
            DataTable dt = GetAllDataTables();

            bool dataTableExists = false;
            if (dt != null)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Data tables are named tbData_<ID>, so splitting tbData_7 on '_' gives
                    // ["tbData", "7"]. The second part is compared as text with the ID.
                    string[] splitTableName = dt.Rows[i][1].ToString().Split(new char[] { '_' });
                    string dataTableId_string = splitTableName[1];

                    // The loop does not stop at a match, so every data table is checked.
                    if (dataTableId_string == dataSourceID.ToString())
                        dataTableExists = true;
                }
            }

            return dataTableExists;
        }

        /// <summary>
        /// SELECT * FROM sqlite_master WHERE type='table' AND name LIKE 'tbData_%';
        /// </summary>
        public static DataTable GetAllDataTables()
        {
            // Lists the sqlite_master rows whose name starts with the data table prefix; column 1
            // of each row is the table name.
            string stSel = "SELECT * FROM sqlite_master WHERE type='table' AND (name LIKE '" + dataTablePrefix + "%')";
            return ExecuteQuery(stSel, true);
        }

        public static bool CheckIfDeviceExistsInOnlineTable(string serialNumber)
        {
            // COUNT(*) returns one row, so Rows[0][0] is the number of rows with this serial,
            // which the UNIQUE constraint keeps at 0 or 1.
            string stSel = "SELECT COUNT(*) FROM tbZenOnlineSett WHERE SerialNumber = '" + EscapeQuotes(serialNumber) + "'";
            DataTable dt = ExecuteQuery(stSel, true);
            if (dt.Rows.Count > 0)
            {
                int numberOfDevices = Convert.ToInt32(dt.Rows[0][0]);
                if (numberOfDevices > 0)
                    return true;
            }

            return false;
        }

        public static void InsertNewDeviceIntoOnlineSettingsTable(string serialNumber,
            string [] chanNames, string [] chanUnits, string [] diTotNames, string [] diTotUnits)
        {
            //strip all the strings for the names and units from "'" and replace with "''" as the 
            //database does not insert correctly otherwise; a channel the device lacks has no name (null)
            for (int j = 0; j < 16; j++)
            {
                // The caller's arrays are changed in place: nulls become "" and quotes are
                // doubled, so after the call they hold the escaped text.
                chanNames[j] = (chanNames[j] ?? "").Replace("'", "''");
                chanUnits[j] = (chanUnits[j] ?? "").Replace("'", "''");
            }
            // diTotNames and diTotUnits carry 14 entries: indexes 0-3 for DI1-DI4 and 4-13 for
            // Tot1-Tot10.
            for (int j = 0; j < 14; j++)
            {
                diTotNames[j] = (diTotNames[j] ?? "").Replace("'", "''");
                diTotUnits[j] = (diTotUnits[j] ?? "").Replace("'", "''");
            }

            //insert a new column for the new device
            string stIns = "INSERT INTO tbZenOnlineSett ("
                + "SerialNumber, LastReadRP, isViewPrev, viewPrevVal, viewPrevInd, ";

            //INPUTS
            for (int i = 0; i < 16; i++)
            {
                // Column names and values are built by two sets of loops in the same order (Ch,
                // DI, Tot, each as Name then Unit), so both must change together to stay aligned.
                stIns += "Ch" + (i + 1) + "_Name, " + "Ch" + (i + 1) + "_Unit, ";
            }
            //DI's
            for (int i = 0; i < 4; i++)
            {
                stIns += "DI" + (i + 1) + "_Name, " + "DI" + (i + 1) + "_Unit, ";
            }
            //TOT's
            for (int i = 0; i < 10; i++)
            {
                stIns += "Tot" + (i + 1) + "_Name, " + "Tot" + (i + 1) + "_Unit";
                if (i != 9)
                    stIns += ", ";
            }

            // A new device starts with LastReadRP -1, isViewPrev 1, viewPrevVal 2 and viewPrevInd
            // 1. ReadRPFromDB turns that -1 into a false result.
            stIns +=
                ") VALUES(" +
                "'" + EscapeQuotes(serialNumber) + "', -1, 1, 2, 1, ";

            //INPUTS
            for (int i = 0; i < 16; i++)
            {
                stIns += "'" + chanNames[i] + "', " + "'" + chanUnits[i] + "', ";
            }

            // diTot runs 0-13 across both loops: the DI loop leaves it at 4, where the Tot loop
            // starts.
            int diTot = 0;
            //DI's
            for (int i = 0; i < 4; i++)
            {
                stIns += "'" + diTotNames[diTot] + "', " + "'" + diTotUnits[diTot] + "', ";
                diTot++;
            }
            //TOT's
            for (int i = 0; i < 10; i++)
            {
                stIns += "'" + diTotNames[diTot] + "', " + "'" + diTotUnits[diTot] + "'";
                diTot++;
                if (i != 9)
                    stIns += ", ";
            }

            stIns += ")";
            // SerialNumber is UNIQUE, so inserting a serial already present fails. ExecuteNonQuery
            // logs the failure, and the result is discarded here.
            ExecuteNonQuery(stIns, true);
        }

        public static bool CheckIfDeviceExistsInDataViewerSettingsTable(string serialNumber)
        {
            // Counts online-source rows in tbDVSett for this serial; one or more gives true.
            string stSel = "SELECT COUNT(*) FROM tbDVSett WHERE IsOnlineSource = '1' AND OnlineDevSerial = '" + EscapeQuotes(serialNumber) + "'";
            DataTable dt = ExecuteQuery(stSel, true);
            if (dt.Rows.Count > 0)
            {
                int numberOfDevices = Convert.ToInt32(dt.Rows[0][0]);
                if (numberOfDevices > 0)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Adds a tbDVSett row with explicit values for every column except DataSourceID, which
        /// SQLite assigns. GetDataSourceIDForOnlineDevice or GetDataSourceIDForSDCard find that ID
        /// afterwards.
        /// </summary>
        public static bool InsertNewRowIntoDataViewerSettingsTable(bool isOnlineDev, string devSerial, string dataSourceName)
        {
            //insert a new column for the new device
            string stIns = "INSERT INTO tbDVSett ("
                + "IsOnlineSource, OnlineDevSerial, DataSourceName"

                + ", AutoScroll, AutoScrollRange"
                + ", LineBreakChecked, LineBreakValue"

                + ", ShowCursor"

                + ", Ch_PrefUI, DIAndTot_PrefUI, Aux_PrefUI"

                + ", ExcludeUnderChecked, ExcludeUnderValue"
                + ", ExcludeOverChecked, ExcludeOverValue"

                + ", AutoDownload, DownloadPreview, PreviewSampleCount"

                + ", Ch_Main_Title, Ch_Main_X, Ch_Main_Y"
                + ", Ch_Dist_Title, Ch_Dist_X, Ch_Dist_Y"

                + ", ";

            //ch subgraphs
            for (int i = 0; i < 16; i++)
            {
                // The column list follows the same order as the values further down: Ch, DI_Tot
                // main and dist, DI, Tot, Aux main and dist, Aux. Both halves must change
                // together.
                stIns += "Ch_" + (i + 1) + "_Title, Ch_" + (i + 1) + "_X, Ch_" + (i + 1) + "_Y, ";
            }

            stIns += "DI_Tot_Main_Title, DI_Tot_Main_X, DI_Tot_Main_Y"
                + ", DI_Tot_Dist_Title, DI_Tot_Dist_X, DI_Tot_Dist_Y"
                + ", ";

            //di subgraphs
            for (int i = 0; i < 4; i++)
            {
                stIns += "DI_" + (i + 1) + "_Title, DI_" + (i + 1) + "_X, DI_" + (i + 1) + "_Y, ";
            }
            //tot subgraphs
            for (int i = 0; i < 10; i++)
            {
                stIns += "Tot_" + (i + 1) + "_Title, Tot_" + (i + 1) + "_X, Tot_" + (i + 1) + "_Y, ";
            }

            stIns += "Aux_Main_Title, Aux_Main_X, Aux_Main_Y"
                + ", Aux_Dist_Title, Aux_Dist_X, Aux_Dist_Y"
                + ", ";

            //aux subgraphs
            for (int i = 0; i < 16; i++)
            {
                stIns += "Aux_" + (i + 1) + "_Title, Aux_" + (i + 1) + "_X, Aux_" + (i + 1) + "_Y";
                if (i != 15)
                    stIns += ", ";
            }

            // isOnlineDev picks the label style. Online sources get '$CH_NAME'/'$CH_UNIT'
            // placeholders for Ch, DI and Tot sub graphs, while other sources get fixed text such
            // as 'Ch 3', 'Time', 'Value'.
            string stIsOnlineDev = isOnlineDev ? "1" : "0";

            // devSerial goes through EscapeQuotes, and dataSourceName gets the same quote doubling
            // inline. The uint.MaxValue PrefUI values switch every graph on.
            stIns += ") VALUES("
                + "'" + stIsOnlineDev + "', '" + EscapeQuotes(devSerial) + "', '" + dataSourceName.Replace("'","''") + "'" //isOnline, devSerial, Name

                + ", '1', '120'" //autoScroll, autoScrollRange
                + ", '0', '2'" //lineBreakChecked, lineBreakValue

                + ", '1'" //showCursor

                + ", '" + uint.MaxValue + "', '" + uint.MaxValue + "', '" + uint.MaxValue + "'" //Ch_PrefUI, DIAndTot_PrefUI, Aux_PrefUI

                + ", '0', '0'" //excludeUnderChecked, excludeUnderValue
                + ", '0', '0'" //excludeOverChecked, excludeOverValue

                + ", '0', '1', '100'" //autoDownload, downloadPreview, previewSampleCount

                //hard coded subgraph labels for mainGraphs
                + ", 'Master Graph', 'Time', 'Value'"
                + ", 'Distribution', 'Value', 'Count', ";

            //ch subgraphs
            for (int i = 0; i < 16; i++)
            {                
                // For i = 2, an offline source writes 'Ch 3', 'Time', 'Value', and an online one
                // writes the placeholder trio.
                stIns += isOnlineDev ? "'$CH_NAME', 'Time', '$CH_UNIT', " : "'Ch " + (i + 1) + "', 'Time', 'Value', ";
            }

            //hard coded subgraph labels for mainGraphs
            stIns += "'Master Graph', 'Time', 'Value'"
                + ", 'Distribution', 'Value', 'Count', ";

            //di subgraphs
            for (int i = 0; i < 4; i++)
            {
                stIns += isOnlineDev ? "'$CH_NAME', 'Time', '$CH_UNIT', " : "'DI " + (i + 1) + "', 'Time', 'Value', ";
            }
            //tot subgraphs
            for (int i = 0; i < 10; i++)
            {
                stIns += isOnlineDev ? "'$CH_NAME', 'Time', '$CH_UNIT', " : "'Tot " + (i + 1) + "', 'Time', 'Value', ";
            }

            //hard coded subgraph labels for mainGraphs
            stIns += "'Master Graph', 'Time', 'Value'"
                + ", 'Distribution', 'Value', 'Count', ";

            //aux subgraphs
            for (int i = 0; i < 16; i++)
            {
                // Aux labels are the same for both kinds of source, running from 'Aux 1' to 'Aux
                // 16'.
                stIns += "'Aux " + (i + 1) + "', 'Time', 'Value'";
                if (i != 15)
                    stIns += ", ";
            }

            stIns += ")";
            return ExecuteNonQuery(stIns, true);
        }

        public static void GetOnlineNamesAndUnitsForDev(string serialNumber,
            ref string[] chanNames, ref string[] chanUnits, ref string[] diTotNames, ref string[] diTotUnits)
        {
            //INPUTS
            string stSel = "SELECT ";
            // Selects the 60 name/unit columns interleaved (Ch1_Name, Ch1_Unit, Ch2_Name, ...), so
            // the reader below can alternate name and unit with one running index.
            for (int i = 0; i < 16; i++)
            {
                stSel += "Ch" + (i + 1) + "_Name, Ch" + (i + 1) + "_Unit, ";
            }
            //DI's
            for (int i = 0; i < 4; i++)
            {
                stSel += "DI" + (i + 1) + "_Name, DI" + (i + 1) + "_Unit, ";
            }
            //TOT's
            for (int i = 0; i < 10; i++)
            {
                stSel += "Tot" + (i + 1) + "_Name, Tot" + (i + 1) + "_Unit";
                if (i != 9)
                    stSel += ", ";
            }

            stSel += " FROM tbZenOnlineSett WHERE SerialNumber = '" + EscapeQuotes(serialNumber) + "'";

            //request data from db
            DataTable dt = ExecuteQuery(stSel, true);

            //populate arrays
            if (dt != null && dt.Rows.Count > 0)
            {
                // ind advances by two per channel: Ch1 at 0 and 1, Ch16 at 30 and 31, DI1 at 32
                // and 33, Tot10 at 58 and 59. The arrays must already be sized 16, 16, 14 and 14,
                // and they are left untouched when no row matches.
                int ind = 0;
                for (int j = 0; j < 16; j++)
                {
                    chanNames[j] = dt.Rows[0][ind++].ToString();
                    chanUnits[j] = dt.Rows[0][ind++].ToString();
                }
                for (int j = 0; j < 14; j++)
                {
                    diTotNames[j] = dt.Rows[0][ind++].ToString();
                    diTotUnits[j] = dt.Rows[0][ind++].ToString();
                }
            }
        }

        public static void UpdateNameInDVSettTable(int dataSourceID, string newName)
        {
            // Renames a data source; the outcome is not passed back.
            string stUpdate = "UPDATE tbDVSett SET DataSourceName = '" + EscapeQuotes(newName) + "' WHERE DataSourceID = '" + dataSourceID + "'";
            ExecuteNonQuery(stUpdate, true);
        }

        public static bool GetDataSourceIDForOnlineDevice(string devSerial, ref int dataSourceID)
        {
            // Finds the source ID of an online device's row. With no row, a failed query or an
            // unparsable value, dataSourceID becomes -1 and the method returns false; if several
            // rows match, the first wins.
            string stSel = "SELECT DataSourceID FROM tbDVSett WHERE isOnlineSource = '1' AND OnlineDevSerial = '" + EscapeQuotes(devSerial) + "'";
            DataTable dt = ExecuteQuery(stSel, true);

            //there must have been an error somewhere in the logic
            if (dt == null || dt.Rows.Count < 1)
            {
                dataSourceID = -1;
                return false;
            }
            else
            {
                try
                {
                    dataSourceID = Convert.ToInt32(dt.Rows[0][0].ToString());
                }
                catch
                {
                    dataSourceID = -1;
                    return false;
                }
            }

            return true;
        }

        public static bool GetDataSourceIDForSDCard(string dataSourceName, ref int dataSourceID)
        {
            // Same lookup for an offline source, matched by DataSourceName among rows with
            // isOnlineSource 0.
            string stSel = "SELECT DataSourceID FROM tbDVSett WHERE isOnlineSource = '0' AND DataSourceName = '" + EscapeQuotes(dataSourceName) + "'";
            DataTable dt = ExecuteQuery(stSel, true);

            //there must have been an error somewhere in the logic
            if (dt == null || dt.Rows.Count < 1)
            {
                dataSourceID = -1;
                return false;
            }
            else
            {
                try
                {
                    dataSourceID = Convert.ToInt32(dt.Rows[0][0].ToString());
                }
                catch
                {
                    dataSourceID = -1;
                    return false;
                }
            }

            return true;
        }

        public static void CreateNewDeviceDataTable(string tblName)
        {
            // Creates a sample table with ID, TimeStamp and 46 value columns: Ch1-16, DI1-4,
            // Tot1-10 and Aux1-16. These are the names InsertDataLogCollectionIntoTable generates
            // and GetDVSectionFilteringWhereClause filters on.
            string stCre = "CREATE TABLE ["
               + tblName
               + "] ([ID] INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, [TimeStamp] NVARCHAR(50) NULL, ";

            for (int i = 0; i < 16; i++)
            {
                stCre += "[Ch" + (i + 1) + "] NVARCHAR(50) NULL, "; //reg values
            }
            for (int i = 0; i < 4; i++)
            {
                stCre += "[DI" + (i + 1) + "] NVARCHAR(50) NULL, "; //reg values
            }
            for (int i = 0; i < 10; i++)
            {
                stCre += "[Tot" + (i + 1) + "] NVARCHAR(50) NULL, "; //reg values
            }
            for (int i = 0; i < 16; i++)
            {
                stCre += "[Aux" + (i + 1) + "] NVARCHAR(50) NULL"; //reg values
                // Aux16 is the last column, so it takes no comma before the closing parenthesis.
                if (i != 15)
                    stCre += ", ";
            }
            stCre += ");";

            ExecuteNonQuery(stCre, true);
        }

        public static string GetDeviceNameBySerial(string serialNumber)
        {
            string stSel = "SELECT DeviceName FROM tbZenOnlineSett WHERE SerialNumber = '" + EscapeQuotes(serialNumber) + "'";
            DataTable dt = ExecuteQuery(stSel, true);
            // Returns "" when the query fails or finds no row.
            if (dt == null || dt.Rows.Count < 1)
                return "";
            else
                return dt.Rows[0][0].ToString();
        }

        public static bool GetLastEnteredTimeInDB(string devID, ref DateTime dt)
        {
            try
            {
                // Reads the TimeStamp of the row with the highest ID, which is the one inserted
                // last, from tbData_<devID>.
                string stSel = "SELECT TimeStamp FROM '" + EscapeQuotes(dataTablePrefix + devID) + "' WHERE ID = (SELECT MAX(ID) FROM '" + EscapeQuotes(dataTablePrefix + devID) + "')";
                DataTable dtLastTimeStamp = ExecuteQuery(stSel, true);

                // TimeStamp holds a Julian day number, so it is converted to a ZedGraph XL date
                // and then to a DateTime. An empty table or failed query throws inside the try and
                // gives false.
                double julianTime = Convert.ToDouble(dtLastTimeStamp.Rows[0][0]);
                ZedGraph.XDate timeXDate = new ZedGraph.XDate(ZedGraph.XDate.JulianDayToXLDate(julianTime));
                dt = timeXDate.DateTime;

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool ReadRPFromDB(string serialNumber, ref int RP)
        {
            string stSel = "SELECT LastReadRP FROM tbZenOnlineSett WHERE SerialNumber = '" + EscapeQuotes(serialNumber) + "'";
            DataTable dt = ExecuteQuery(stSel, true);
            if (dt != null)
            {
                try
                {
                    // The value is parsed as unsigned and then cast to int. A stored -1, the
                    // starting value for a new device, or a missing row throws here, so RP becomes
                    // -1 and the method returns false.
                    RP = (int)Convert.ToUInt32(dt.Rows[0][0].ToString());
                    return true;
                }
                catch
                {
                    RP = -1;
                    return false;
                }
            }
            else
            {
                RP = -1;
                return false;
            }
        }

        public static double ReadRPTimeFromDB(string serialNumber)
        {
            string stSel = "SELECT LastRPXDate FROM tbZenOnlineSett WHERE SerialNumber = '" + EscapeQuotes(serialNumber) + "'";
            DataTable dt = ExecuteQuery(stSel, true);
            // Returns LastRPXDate as a double. It expects the row to exist and the value to have
            // been written by WriteRPtoDatabaseWithXDate.
            return Convert.ToDouble(dt.Rows[0][0].ToString());
        }
        public static void WriteRPtoDatabaseWithXDate(string serialNumber, int RP, double xd)
        {
            Define.Logging.LogToFile("WriteRPtoDatabaseWithXDate() entry, serialNumber=" + serialNumber + ", RP=" + RP);

            // An empty serial skips the update. xd is written with a decimal dot so it parses back
            // as a number whatever the culture.
            if (serialNumber != "")
            {
                string stRead = "UPDATE tbZenOnlineSett"
                    + " SET LastReadRP = '" + RP.ToString()
                    + "', LastRPXDate = '" + Helpers.StringFormatting.ToString_WithDecDot(xd)
                    + "' WHERE SerialNumber = '" + EscapeQuotes(serialNumber) + "'";

                ExecuteNonQuery(stRead, true);
            }
        }

        public static string[] GetChannelNamesFromDB(string serialNumber)
        {
            string[] chanNames = new string[16];
            try
            {
                string stSel = "SELECT * FROM tbZenOnlineSett WHERE SerialNumber = '" + EscapeQuotes(serialNumber) + "'";

                DataTable dt = ExecuteQuery(stSel, true);

                // Ch1_Name sits at column 7 of tbZenOnlineSett, after SerialNumber, LastReadRP,
                // LastRPXDate and the four view columns, so channel i is at i + 7. On any failure
                // the remaining entries stay null.
                for (int i = 0; i < 16; i++)
                    chanNames[i] = dt.Rows[0][i + 7].ToString();
            }
            catch (Exception)
            {
            }
            // ExecuteQuery has already closed the connection, and closing a closed connection does
            // nothing.
            connection.Close();

            return chanNames;
        }

        public static string[] GetChannelUnitsFromDB(string serialNumber)
        {
            string[] chanUnits = new string[16];
            try
            {
                string stSel = "SELECT * FROM tbZenOnlineSett WHERE SerialNumber = '" + EscapeQuotes(serialNumber) + "'";

                DataTable dt = ExecuteQuery(stSel, true);

                // The units follow the 16 names, so Ch1_Unit is at column 23 and channel i at i +
                // 23.
                for (int i = 0; i < 16; i++)
                    chanUnits[i] = dt.Rows[0][i + 23].ToString();
            }
            catch (Exception)
            {
            }
            connection.Close();

            return chanUnits;
        }

        public static bool UpdateDevNameChannelNamesAndUnits(string serialNumber,
            string[] chanNames, string[] chanUnits, string[] diTotNames, string[] diTotUnits)
        {
            //strip all the strings for the names and units from "'" and replace with "''" as the 
            //database does not insert correctly otherwise; a channel the device lacks has no name (null)
            for (int i = 0; i < 16; i++)
            {
                // As in InsertNewDeviceIntoOnlineSettingsTable, the caller's arrays are escaped in
                // place and nulls become "".
                chanNames[i] = (chanNames[i] ?? "").Replace("'", "''");
                chanUnits[i] = (chanUnits[i] ?? "").Replace("'", "''");
            }
            for (int i = 0; i < 14; i++)
            {
                diTotNames[i] = (diTotNames[i] ?? "").Replace("'", "''");
                diTotUnits[i] = (diTotUnits[i] ?? "").Replace("'", "''");
            }

            string stUpd = "UPDATE tbZenOnlineSett SET ";

            //inputs
            for (int i = 0; i < 16; i++)
            {
                stUpd += "'Ch" + (i + 1) + "_Name' = '" + chanNames[i]
                    + "', 'Ch" + (i + 1) + "_Unit' = '" + chanUnits[i] + "', ";
            }

            // Same 0-13 walk through diTotNames as the insert: DI1-DI4 come from 0-3 and
            // Tot1-Tot10 from 4-13.
            int diTot = 0;
            //DI's
            for (int i = 0; i < 4; i++)
            {
                stUpd += "'DI" + (i + 1) + "_Name' = '" + diTotNames[diTot]
                    + "', 'DI" + (i + 1) + "_Unit' = '" + diTotUnits[diTot] + "', ";
                diTot++;
            }
            //TOT's
            for (int i = 0; i < 10; i++)
            {
                stUpd += "'Tot" + (i + 1) + "_Name' = '" + diTotNames[diTot]
                    + "', 'Tot" + (i + 1) + "_Unit' = '" + diTotUnits[diTot] + "'";
                diTot++;
                if (i != 9)
                    stUpd += ", ";
            }

            //where serial
            stUpd += " WHERE SerialNumber = '" + EscapeQuotes(serialNumber) + "'";

            // Returns false when the update fails. A serial with no row still returns true, since
            // the affected-row count is not examined.
            return ExecuteNonQuery(stUpd, true);
        }

        public static void GetPrefUIFromDB(int dataSourceID, 
            ref bool[] chMain, ref bool[] chSub,
            ref bool[] diTotMain, ref bool[] diTotSub,
            ref bool[] auxMain, ref bool[] auxSub)
        {
            // Reads the three PrefUI bit fields of one source and spreads them over the six
            // arrays, which must already be sized 16, 16, 14, 14, 16 and 16.
            string stSel = "SELECT Ch_PrefUI, DIAndTot_PrefUI, Aux_PrefUI FROM tbDVSett WHERE DataSourceID = '" + dataSourceID + "'";

            DataTable dt = ExecuteQuery(stSel, true);

            UInt32 chPrefUI;
            UInt32 diAndTotPrefUI;
            UInt32 auxPrefUI;

            try
            {
                chPrefUI = Convert.ToUInt32(dt.Rows[0][0].ToString());
                diAndTotPrefUI = Convert.ToUInt32(dt.Rows[0][1].ToString());
                auxPrefUI = Convert.ToUInt32(dt.Rows[0][2].ToString());

                for (int i = 0; i < 16; i++)
                {
                    // For Ch and Aux, bits 0-15 are the main-graph flags and bits 16-31 the
                    // sub-graph flags. For example, chPrefUI 0x00010003 sets chMain[0], chMain[1]
                    // and chSub[0], and leaves every other flag false.
                    chMain[i] = Define.Utilities.Helper.IsBitSet(i, chPrefUI);
                    chSub[i] = Define.Utilities.Helper.IsBitSet(i + 16, chPrefUI);

                    // DI/Tot has 14 channels, so its sub-graph flags start at bit 14 and run to
                    // bit 27.
                    if (i < 14)
                    {
                        diTotMain[i] = Define.Utilities.Helper.IsBitSet(i, diAndTotPrefUI);
                        diTotSub[i] = Define.Utilities.Helper.IsBitSet(i + 14, diAndTotPrefUI);
                    }

                    auxMain[i] = Define.Utilities.Helper.IsBitSet(i, auxPrefUI);
                    auxSub[i] = Define.Utilities.Helper.IsBitSet(i + 16, auxPrefUI);
                }
            }
            catch
            {
                //fall back to everything enabled
                for (int i = 0; i < 16; i++)
                {
                    // A missing row, failed query or non-numeric value ends up here and turns
                    // every flag on, the same result the uint.MaxValue default gives.
                    chMain[i] = chSub[i] = auxMain[i] = auxSub[i] = true;

                    if (i < 14)
                        diTotMain[i] = diTotSub[i] = true;
                }
            }
        }

        public static void UpdatePrefUI(int dataSourceID,
            bool[] chMain, bool[] chSub,
            bool[] diTotMain, bool[] diTotSub,
            bool[] auxMain, bool[] auxSub)
        {
            // Inverse of GetPrefUIFromDB. It starts from 0 and sets one bit per true flag with the
            // same layout, so the bits no flag covers (28-31 of DI/Tot) stay 0.
            UInt32 chPrefUI = 0;
            UInt32 diAndTotPrefUI = 0;
            UInt32 auxPrefUI = 0;

            //build bit fields
            for (int i = 0; i < 16; i++)
            {
                if (chMain[i])
                    Define.Utilities.Helper.SetBit(i, ref chPrefUI);
                if (chSub[i])
                    Define.Utilities.Helper.SetBit(i + 16, ref chPrefUI);

                if (i < 14)
                {
                    if (diTotMain[i])
                        Define.Utilities.Helper.SetBit(i, ref diAndTotPrefUI);
                    if (diTotSub[i])
                        Define.Utilities.Helper.SetBit(i + 14, ref diAndTotPrefUI);
                }

                if (auxMain[i])
                    Define.Utilities.Helper.SetBit(i, ref auxPrefUI);
                if (auxSub[i])
                    Define.Utilities.Helper.SetBit(i + 16, ref auxPrefUI);
            }

            // Only this source's row is updated; the outcome is not passed back.
            string stUpd = "UPDATE tbDVSett SET "
                + "Ch_PrefUI = '" + chPrefUI + "'"
                + ", DIAndTot_PrefUI = '" + diAndTotPrefUI + "'"
                + ", Aux_PrefUI = '" + auxPrefUI
                + "' WHERE DataSourceID = '" + dataSourceID + "'";

            ExecuteNonQuery(stUpd, true);
        }

        public static void WriteShowCursorToDB(int val)
        {
            // Sets ShowCursor on every tbDVSett row, since there is no WHERE clause.
            string stUpd = "UPDATE tbDVSett SET ShowCursor = '" + val.ToString() + "'";
            ExecuteNonQuery(stUpd, true);
        }

        /// <summary>
        /// fire general update statement (if you know the statement is safe)
        /// </summary>
        public static void GenericUpdate(string tblName, string columnName, string stVal)
        {
            // Changes the column in every row of the table; the table, column and value are
            // inserted exactly as given.
            string stUpdate = "UPDATE " + tblName + " SET '" + columnName + "' = '" + stVal + "'";
            ExecuteNonQuery(stUpdate, true);
        }

        /// <summary>
        /// fire generic select statement (if you know the statement is safe)
        /// </summary>
        public static bool GenericSelect(string tblName, string columnName, ref string stVal)
        {
            // Returns the first row's first column. It returns false only when the query fails.
            string stSel = "SELECT " + columnName + " FROM " + tblName;
            DataTable dt = ExecuteQuery(stSel, true);

            if (dt != null)
            {
                stVal = dt.Rows[0][0].ToString();
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool GenericDBread(string sqlQuery, ref DataTable dt)
        {
            // Runs any query through the shared adapter; dt is null when it fails.
            dt = ExecuteQuery(sqlQuery, true);
            if (dt == null)
                return false;
            else
                return true;
        }

        public static bool GenericNonQuery(string sqlStatement)
        {
            // Runs any statement through ExecuteNonQuery's one-statement transaction.
            return ExecuteNonQuery(sqlStatement, true);
        }

        /// <summary>
        /// GenericNonQuery and GenericDBread with the statement's values passed as parameters (@name
        /// in the SQL).
        /// </summary>
        public static bool GenericNonQuery(string sqlStatement, params SQLiteParameter[] parameters)
        {
            // dt is needed only to match the shared helper's signature; nothing fills it for a
            // non-query.
            DataTable dt = null;
            return ExecuteWithParameters(sqlStatement, parameters, false, ref dt);
        }

        public static bool GenericDBread(string sqlQuery, ref DataTable dt, params SQLiteParameter[] parameters)
        {
            return ExecuteWithParameters(sqlQuery, parameters, true, ref dt);
        }

        static private bool ExecuteWithParameters(string sql, SQLiteParameter[] parameters, bool isQuery, ref DataTable dt)
        {
            // Works outside the shared command and adapter: it builds its own command, binds the
            // parameters, and then either fills a fresh DataTable or executes, with no explicit
            // transaction. Example: GenericDBread("SELECT Password FROM tbMeterLock WHERE
            // DevSerial = @s", ref dt, new SQLiteParameter("@s", serial)).
            if (!connectionAssigned && !GetSqliteConnection())
                return false;

            try
            {
                if (connection.State != ConnectionState.Open)
                    connection.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(sql, connection))
                {
                    cmd.Parameters.AddRange(parameters);
                    if (isQuery)
                    {
                        dt = new DataTable();
                        // Fills dt directly rather than a DataSet, so the caller's table is the
                        // result.
                        new SQLiteDataAdapter(cmd).Fill(dt);
                    }
                    else
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Define.Logging.LogToFile("Error in ExecuteWithParameters, sql='" + sql + "'\r\nex: " + ex.ToString());
                return false;
            }
            finally
            {
                // Closes the connection on every path, success or failure.
                if (connection.State == ConnectionState.Open)
                    connection.Close();
            }
        }

        public static bool GetCounterAndTotResets(ref int[] counterTotResets)
        {
            string stSel = "SELECT CounterReset, TotReset FROM tbConfigSett;";

            DataTable dt = ExecuteQuery(stSel, true);
            // Reads CounterReset and TotReset from the single tbConfigSett row into a new
            // two-element array. Conversion errors throw to the caller, and true is returned
            // whenever the method completes.
            counterTotResets = new int[] { Convert.ToInt32(dt.Rows[0][0].ToString()), Convert.ToInt32(dt.Rows[0][1].ToString()) };

            return true;
        }

        public static bool SaveCounterResetValueToDatabase(decimal counterResetValue)
        {
            // Updates every tbConfigSett row, writing the decimal with ToString() in the current
            // culture.
            string stUpd = "UPDATE tbConfigSett SET CounterReset = '" + counterResetValue.ToString() + "'";
            return ExecuteNonQuery(stUpd, true);
        }

        public static bool SaveTotalizerResetValueToDatabase(decimal totResetValue)
        {
            // Same as the counter reset above, for TotReset.
            string stUpd = "UPDATE tbConfigSett SET TotReset = '" + totResetValue.ToString() + "'";
            return ExecuteNonQuery(stUpd, true);
        }

        public static bool GetFullRangeForDGV(string sqlQuery, ref DataTable dtReturn)
        {
            try
            {
                DataSet ds = new DataSet();

                // Prepares the shared command and adapter with sqlQuery, fills a DataSet and
                // rewrites column 1 of each row as a display time stamp. The adapter stays set
                // afterwards, which GetPageRangeForDGV depends on.
                if (!SetDataObjects(sqlQuery))
                    return false;

                // Opened unconditionally, because the other methods leave the connection closed.
                connection.Open();
                adapter.Fill(ds);
                dtReturn = ds.Tables[0];

                //print header row
                if (dtReturn.Rows.Count > 0)
                {
                    string s = "";
                    // loop through columns
                    for (int x = 0; x < dtReturn.Columns.Count; x++)
                    {
                        s = s + "col[" + x + "]: " + dtReturn.Rows[0][x].ToString() + ", ";
                    }
                }

                //reformat date time
                for (int x = 0; x < dtReturn.Rows.Count; x++)
                {
                    // Column 1 is parsed as a date/time and replaced with HH:mm:ss, three spaces
                    // and the short date of the current culture.
                    DateTime dt = Convert.ToDateTime(dtReturn.Rows[x][1].ToString());
                    dtReturn.Rows[x][1] = dt.ToString("HH:mm:ss") + "   " + dt.Date.ToShortDateString();
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including the fill itself, is logged and surfaces as an
                // OutOfMemoryException, so the caller sees an exception rather than false.
                Define.Logging.LogToFile("Error in GetFullRangeForDGV, sqlQuery: " + sqlQuery + "\r\nex: " + ex.ToString());
                throw new OutOfMemoryException("Out of memory");
            }
            finally
            {
                connection.Close();
            }
        }

        public static bool GetPageRangeForDGV(string tableName, ref DataTable dtReturn,
            int startRecord, int numOfRecords)
        {
            try
            {
                DataSet ds = new DataSet();

                connection.Open();
                // Fills one page from the adapter left by the last SetDataObjects call.
                // startRecord rows are skipped and at most numOfRecords are added under tableName,
                // so start 200 with count 100 gives the 201st to 300th rows.
                adapter.Fill(ds, startRecord, numOfRecords, tableName);

                dtReturn = ds.Tables[tableName];

                for (int x = 0; x < dtReturn.Rows.Count; x++)
                {
                    DateTime dt = Convert.ToDateTime(dtReturn.Rows[x][1].ToString());
                    // Column 2 is appended to the seconds as a two-digit fraction after a dot, so
                    // 14:05:09 with 7 becomes 14:05:09.07, followed by the date.
                    dtReturn.Rows[x][1] = dt.ToString("HH:mm:ss") + "." + dtReturn.Rows[x][2].ToString().PadLeft(2, '0') + "   " + dt.Date.ToShortDateString();
                }

                return true;
            }
            catch (Exception ex)
            {
                Define.Logging.LogToFile("Error in GetPageRangeForDGV\r\n" + ex.ToString());
                // Unlike GetFullRangeForDGV, failures here return false.
                return false;
            }
            finally
            {
                connection.Close();
            }
        }

        #region Calibration Settings
        /// <summary>
        /// SELECT * FROM sqlite_master WHERE type='table' AND name LIKE 'tbCalib_<device>';
        /// </summary>
        public static bool DoesCalibTableExist(string stDevice)
        {
            // Checks for the calibration table tbCalib_<stDevice> by exact name, with LIKE
            // ignoring ASCII case.
            string stSel = "SELECT * FROM sqlite_master WHERE type='table' AND name LIKE 'tbCalib_" + stDevice + "';";

            DataTable dtX = ExecuteQuery(stSel, true);

            if (dtX.Rows.Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Creates a new database table that will house all calibration data for a device.
        /// </summary>
        public static bool CreateCalibTable(string stDevice, List<string[]> regInfo)
        {
            // Creates tbCalib_<stDevice> with a UNIQUE serial and one text column per regInfo
            // entry, named by element [2].
            string stCre = "CREATE TABLE ["
                + "tbCalib_" + stDevice
                + "] ([serial] NVARCHAR(30) UNIQUE NOT NULL, ";

            // Every entry but the last takes a trailing comma and the last one closes the list, so
            // regInfo needs at least one entry; three entries give serial plus three columns.
            for (int i = 0; i < regInfo.Count - 1; i++)
            {
                stCre += "[" + regInfo[i][2].ToString() + "] NVARCHAR(30) NULL,"; //reg values
            }
            stCre += "[" + regInfo[regInfo.Count - 1][2].ToString() + "] NVARCHAR(30) NULL)"; //reg values, no comma for last col

            return ExecuteNonQuery(stCre, true);
        }
        public static bool CheckColumnsExistElseCreateThem(string stDevice, List<string[]> regInfo)
        {
            // Brings an existing table up to date with regInfo. It reads the current column names,
            // collects each regInfo name not yet present, and adds those with ALTER TABLE,
            // stopping at the first failed ALTER and keeping the columns already added.
            string stSel = "SELECT * FROM tbCalib_" + stDevice + ";";

            DataTable dtCurrentTable = ExecuteQuery(stSel, true);

            if (dtCurrentTable == null)
                return false;

            List<string> listCurrentColNames = new List<string>();

            for (int i = 0; i < dtCurrentTable.Columns.Count; i++)
                listCurrentColNames.Add(dtCurrentTable.Columns[i].ColumnName);

            List<string> listColNamesToAdd = new List<string>();
            for (int i = 0; i < regInfo.Count; i++)
            {
                string stDesiredCol = regInfo[i][2].ToString();
                bool contains = false;
                foreach (string stCurCol in listCurrentColNames)
                {
                    // Exact, case-sensitive comparison against the DataTable's column names.
                    if (stCurCol == stDesiredCol)
                    {
                        contains = true;
                        break;
                    }
                }
                if(!contains)
                    listColNamesToAdd.Add(stDesiredCol);
            }

            foreach (string stCol in listColNamesToAdd)
            {
                string stUp = "ALTER TABLE 'tbCalib_" + stDevice + "' ADD COLUMN '" + stCol + "' NVARCHAR(30) NULL";

                if (ExecuteNonQuery(stUp, true) == false)
                    return false;
            }            

            return true;
        }

        /// <summary>
        /// SELECT * FROM tbCalib_[ device ] WHERE serial = '{0}'
        /// </summary>
        public static bool DoesSerialExistInCalibTable(string stDevice, string stSerial)
        {
            // True when at least one row of tbCalib_<stDevice> has this serial.
            string stSel = "SELECT * FROM tbCalib_" + stDevice
                + " WHERE serial = '" + EscapeQuotes(stSerial) + "'";

            DataTable dtGet = ExecuteQuery(stSel, true);

            if (dtGet.Rows.Count == 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// INSERT INTO 'tbCalib_[ device ]' ('serial', '{col}', ...) VALUES ('{serial}', '{value}', ...)
        /// </summary>
        public static bool InsertCalibData(string stDevice, string stSerial, DataTable dtCalibData)
        {
            // Each row of dtCalibData is [0] a column name and [1] a value. The names follow
            // 'serial' and the values follow the serial, both in row order so they pair up.
            string stIns = "INSERT INTO 'tbCalib_" + stDevice + "' ('serial', ";

            //first time don't include the row header
            for (int i = 0; i < dtCalibData.Rows.Count; i++)
            {
                stIns += "'" + EscapeQuotes(dtCalibData.Rows[i][0].ToString());
                // A quote and comma go between entries and only a closing quote after the last
                // one, so two rows give ('serial', 'A', 'B') VALUES ('<serial>', '1', '2').
                stIns += i < dtCalibData.Rows.Count - 1 ? "', " : "'";
            }

            stIns += ") VALUES ('" + EscapeQuotes(stSerial) + "', ";

            //second time only include values
            for (int i = 0; i < dtCalibData.Rows.Count; i++)
            {
                stIns += "'" + EscapeQuotes(dtCalibData.Rows[i][1].ToString());
                stIns += i < dtCalibData.Rows.Count - 1 ? "', " : "'";
            }

            stIns += ")";

            return ExecuteNonQuery(stIns, true);
        }

        /// <summary>
        /// UPDATE tbCalib_[ device ] SET '{col}' = '{value}', ... WHERE serial = '{0}'
        /// </summary>
        public static bool UpdateCalibData(string stDevice, string stSerial, DataTable dtCalibData)
        {
            // Writes the same name/value rows as SET 'name' = 'value' pairs for the row with this
            // serial; dtCalibData must have at least one row.
            string stUpd = "UPDATE tbCalib_" + stDevice + " SET ";

            for (int i = 0; i < dtCalibData.Rows.Count; i++)
            {
                string stCol = EscapeQuotes(dtCalibData.Rows[i][0].ToString());
                string stVal = EscapeQuotes(dtCalibData.Rows[i][1].ToString());

                stUpd += "'" + stCol + "' = '" + stVal;
                stUpd += i < dtCalibData.Rows.Count - 1 ? "', " : "'";
            }

            stUpd += " WHERE serial = '" + EscapeQuotes(stSerial) + "'";

            return ExecuteNonQuery(stUpd, true);
        }

        /// <summary>
        /// SELECT * FROM tbCalib_[ device ] WHERE serial = '{0}'
        /// </summary>
        public static bool ReadCalibData(string stDevice, string stSerial, ref List<string[]> listData)
        {
            string stSel = "SELECT * FROM tbCalib_" + stDevice + " WHERE serial = '" + EscapeQuotes(stSerial) + "'";
            DataTable dt = ExecuteQuery(stSel, true);

            // Fails when there is no row or the table holds only the serial column.
            if (dt == null || dt.Rows.Count < 1 || dt.Columns.Count < 2)
                return false;

            listData = new List<string[]>();
            // Starts at column 1 to skip serial, so listData gets one [column name, value] pair
            // per calibration column. That is the same shape InsertCalibData and UpdateCalibData
            // take as rows.
            for (int i = 1; i < dt.Columns.Count; i++)
            {
                listData.Add(new string[] 
                {
                    dt.Columns[i].ColumnName.ToString(), 
                    dt.Rows[0][i].ToString()
                });
            }

            return true;
        }
        #endregion
        
        /// <summary>
        /// clones a table with the specified name, sorting by timestamp for the DVSources
        /// </summary>
        public static bool CloneTableSortingByTimeStamp(string sourceTbl, string destTbl)
        {
            /*INSERT INTO destTbl (
             * TimeStamp,Trigger,V1,V2,V3,V4,V5,V6,V7,V8,V9,V10,V11,V12,V13,V14,V15,V16) 
             * SELECT TimeStamp,Trigger,V1,V2,V3,V4,V5,V6,V7,V8,V9,V10,V11,V12,V13,V14,V15,V16 FROM sourceTable ORDER BY TimeStamp ASC*/

            string stIns = "INSERT INTO '" + destTbl + "' ("
                + "TimeStamp,Trigger,";

            // Both tables need TimeStamp, Trigger and V1-V16 columns. The loops add V1-V15 with
            // commas and V16 closes each list, giving two identical column lists.
            for (int i = 1; i < 16; i++)
            {
                stIns += "V" + i + ",";
            }

            stIns += "V16) SELECT TimeStamp,Trigger,";

            for (int i = 1; i < 16; i++)
            {
                stIns += "V" + i + ",";
            }

            // Rows are copied in ascending TimeStamp order, so a destination with an AUTOINCREMENT
            // ID numbers them in time order.
            stIns += "V16 FROM '" + sourceTbl + "' ORDER BY TimeStamp ASC;";

            return DBMethods.GenericNonQuery(stIns);
        }

        public static double ConvertToJulian(DateTime dt)
        {
            // Converts to a Julian day number at whole-second precision; milliseconds are dropped.
            return ZedGraph.XDate.CalendarDateToJulianDay(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
        }
        /// <summary>
        /// pushes the contents of a dataLogCollection into the DB
        /// this method uses transactions for maximum performance
        /// </summary>
        public static bool InsertDataLogCollectionIntoTable(string tblName, DataLogCollection dataLogCollection)
        {
            // Writes every entry as its own INSERT, all inside one transaction, so the rows are
            // committed together or, on an exception, rolled back together.
            Define.Logging.LogToFile("InsertDataLogCollectionIntoTable() entry, tblName: " + tblName);

            SQLiteTransaction sqlTransaction;
            SQLiteCommand command = new SQLiteCommand();

            // Replaces the shared connection with a new one, which comes back closed, and then
            // opens it for the whole batch.
            GetSqliteConnection();
            command.Connection = connection;
            connection.Open();
            sqlTransaction = connection.BeginTransaction();
            command.Transaction = sqlTransaction;

            string sql = "";
            try
            {
                for (int i = 0; i < dataLogCollection.listLogEntries.Count; i++)
                {
                    SingleDataLogEntry curRow = dataLogCollection.listLogEntries[i];
                    // The entry's time stamp becomes a Julian day number at whole-second
                    // precision, the form GetLastEnteredTimeInDB converts back.
                    double xDate = ZedGraph.XDate.CalendarDateToJulianDay(curRow.timestamp.Year,
                            curRow.timestamp.Month, curRow.timestamp.Day, curRow.timestamp.Hour,
                            curRow.timestamp.Minute, curRow.timestamp.Second);

                    //build header names first
                    sql = "INSERT INTO '" + tblName + "' (TimeStamp, ";

                    for (int j = 0; j < curRow.listLogValues.Count; j++)
                    {
                        string type = "";
                        //types available for now: Ch, DI, Tot, Aux
                        switch (curRow.listLogValues[j].dataLogTypeInfo.dataLogType)
                        {
                            // Each value's type and channel number form its column name, so INPUT
                            // channel 3 gives Ch3 and TOT channel 10 gives Tot10, matching
                            // CreateNewDeviceDataTable.
                            case DataLogType.INPUT:
                                type = "Ch";
                                break;
                            case DataLogType.DI:
                                type = "DI";
                                break;
                            case DataLogType.TOT:
                                type = "Tot";
                                break;
                            case DataLogType.AUX:
                                type = "Aux";
                                break;
                            default:
                                // A type outside the four known ones ends the method with false
                                // straight away.
                                return false;
                        }

                        sql += type + curRow.listLogValues[j].dataLogTypeInfo.channelNumber.ToString();
                        if(j < curRow.listLogValues.Count - 1)
                            sql += ", ";
                    }

                    //values time stamp first
                    sql += ") VALUES ('" + Helpers.StringFormatting.ToString_WithDecDot(xDate) + "', ";
                    // The values follow the same order as the column names, so an entry with
                    // columns TimeStamp, Ch3 and DI1 gives VALUES ('<julian>', '<v1>', '<v2>').
                    // Each value is converted to text and quote-escaped.
                    for (int j = 0; j < curRow.listLogValues.Count; j++)
                    {
                        sql += "'" + EscapeQuotes(Convert.ToString(curRow.listLogValues[j].value)) + "'";
                        if (j < curRow.listLogValues.Count - 1)
                            sql += ", ";
                    }

                    sql += ")";

                    //create an sql command and pass it the connection and the sql statement
                    command = new SQLiteCommand();
                    // Each row gets a new command bound to the one batch transaction, so every
                    // insert belongs to it.
                    command.CommandText = sql;
                    command.Connection = connection;
                    command.Transaction = sqlTransaction;
                    
                    command.ExecuteNonQuery();
                }
                // The commit makes the whole collection visible at once.
                sqlTransaction.Commit();
                connection.Close();
                command.Dispose();

                return true;
            }
            catch (Exception ex)
            {
                // On any exception the whole batch is rolled back and the failing statement is
                // logged.
                sqlTransaction.Rollback();
                Define.Logging.LogToFile("Error in InsertDataLogCollectionIntoTable, sqlStatement='" + sql + "''\r\nex: " + ex);

                if (connection.State == ConnectionState.Open)
                    connection.Close();
                command.Dispose();

                return false;
            }
        }

        /// <summary>
        /// Used to save the prehistoric selection dropdown menu selection in the Zenith view
        /// </summary>
        public static bool GetDBrange_From(string serialNumber, 
            ref bool isViewPrev, ref int viewPrevVal, ref int viewPrevInd, ref DateTime viewFromDT)
        {
            // Reads an online device's saved view-range choice: isViewPrev, viewPrevVal,
            // viewPrevInd and viewFromDT.
            string stSel = "SELECT isViewPrev"
                + ", viewPrevVal"
                + ", viewPrevInd"
                + ", viewFromDT"
                + " FROM tbZenOnlineSett WHERE SerialNumber = '" + EscapeQuotes(serialNumber) + "'";

            DataTable dt = ExecuteQuery(stSel, true);

            if (dt == null || dt.Rows.Count < 1)
                return false;

            try
            {
                //any of these empty then something is wrong
                if (dt.Rows[0][0].ToString() == "" ||
                    dt.Rows[0][1].ToString() == "" && dt.Rows[0][2].ToString() == "")
                {
                    // && binds tighter than ||, so this rejects the row when isViewPrev is empty,
                    // or when viewPrevVal and viewPrevInd are both empty. Either of those two
                    // being empty on its own is accepted.
                    return false;
                }

                isViewPrev = dt.Rows[0][0].ToString() == "1" ? true : false;

                // Each ref is written only when its column has text, so empty columns keep the
                // caller's values.
                if (dt.Rows[0][1].ToString() != "")
                    viewPrevVal = Convert.ToInt32(dt.Rows[0][1]);

                if (dt.Rows[0][2].ToString() != "")
                    viewPrevInd = Convert.ToInt32(dt.Rows[0][2]);

                if (dt.Rows[0][3].ToString() != "")
                    viewFromDT = Convert.ToDateTime(dt.Rows[0][3]);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public static bool SavePrehistoricRange_Online(string serialNumber, bool isViewPrev, int viewPrevVal, int viewPrevInd, DateTime viewFromDT)
        {
            int intPrev = isViewPrev ? 1 : 0;

            // isViewPrev is stored as 1 or 0. viewFromDT goes in as DateTime.ToString(), which
            // GetDBrange_From reads back through Convert.ToDateTime.
            string stUpd = "UPDATE tbZenOnlineSett SET "
                + "isViewPrev = '" + intPrev
                + "', viewPrevVal = '" + viewPrevVal
                + "', viewPrevInd = '" + viewPrevInd
                + "', viewFromDT = '" + viewFromDT.ToString()

                + "' WHERE SerialNumber = '" + EscapeQuotes(serialNumber) + "'";

            return ExecuteNonQuery(stUpd, true);
        }

        /// <summary>
        /// Gets the DB's FROM and TO DateTimes
        /// </summary>
        public static bool GetToAndFrom_DBranges(int dataSourceID, ref DateTime dtFrom, ref DateTime dtTo)
        {
            // Both dtFrom and dtTo need text. If either is empty, the refs stay unchanged and
            // false is returned.
            string stSel = "SELECT dtFrom, dtTo FROM tbDVSett WHERE DataSourceID = '" + dataSourceID + "'";

            DataTable dt = ExecuteQuery(stSel, true);

            if (dt == null || dt.Rows.Count < 1)
                return false;

            try
            {
                string stFrom = dt.Rows[0][0].ToString();
                string stTo = dt.Rows[0][1].ToString();

                if (stFrom == "" || stTo == "")
                    return false;

                dtFrom = Convert.ToDateTime(stFrom);
                dtTo = Convert.ToDateTime(stTo);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Save view mode FROM and TO range
        /// </summary>
        public static bool SaveToAndFrom_DBranges(int dataSourceID, DateTime dtFrom, DateTime dtTo)
        {
            // The DateTimes are concatenated in their default ToString() form, the text
            // GetToAndFrom_DBranges parses with Convert.ToDateTime.
            string stUpd = "UPDATE tbDVSett SET dtFrom = '" + dtFrom + "', dtTo = '" + dtTo + "' WHERE DataSourceID = '" + dataSourceID + "'";
            return ExecuteNonQuery(stUpd, true);
        }

        /// <summary>
        /// Saves certificate table to DB
        /// </summary>
        public static bool SaveCertificateDetails(CertificateDetails certDets)
        {
            string stSel = "SELECT * FROM tbCertInfo";
            DataTable dt = ExecuteQuery(stSel, true);

            string stQuery;            
            // tbCertInfo is kept to one row. If any row exists, all rows are updated because there
            // is no WHERE; otherwise one row is inserted.
            if (dt != null && dt.Rows.Count >= 1)
            {
                stQuery = "UPDATE tbCertInfo SET custName = '"
                    + EscapeQuotes(certDets.custName) + "', custPh = '" + EscapeQuotes(certDets.custPh)
                    + "', custContact = '" + EscapeQuotes(certDets.custContact) + "', custPO = '"
                    + EscapeQuotes(certDets.custPO) + "', distName = '" + EscapeQuotes(certDets.distName)
                    + "', distPh = '" + EscapeQuotes(certDets.distPh) + "', distContact = '"
                    + EscapeQuotes(certDets.distContact) + "', distInvoice = '" + EscapeQuotes(certDets.distInv)
                    + "'";
            }
            else
            {
                stQuery = "INSERT INTO tbCertInfo (custName, custPh, custContact, custPO, distName, distPh, "
                    + "distContact, distInvoice) VALUES ('" + EscapeQuotes(certDets.custName) + "', '" + EscapeQuotes(certDets.custPh) + "', '"
                    + EscapeQuotes(certDets.custContact) + "', '" + EscapeQuotes(certDets.custPO) + "', '" + EscapeQuotes(certDets.distName) + "', '"
                    + EscapeQuotes(certDets.distPh) + "', '" + EscapeQuotes(certDets.distContact) + "', '" + EscapeQuotes(certDets.distInv) + "')";
            }

            return ExecuteNonQuery(stQuery, true);
        }

        /// <summary>
        /// Gets certificate table from DB        
        /// </summary>
        public static bool GetCertificateDetails(ref CertificateDetails certDets)
        {
            string stSel = "SELECT * FROM tbCertInfo";
            DataTable dt = ExecuteQuery(stSel, true);

            if (dt == null || dt.Rows.Count < 1)
                return false;

            try
            {
                // Read by position in the column order of CREATE TABLE tbCertInfo; only the first
                // row is used.
                certDets.custName = dt.Rows[0][0].ToString();
                certDets.custPh = dt.Rows[0][1].ToString();
                certDets.custContact = dt.Rows[0][2].ToString();
                certDets.custPO = dt.Rows[0][3].ToString();

                certDets.distName = dt.Rows[0][4].ToString();
                certDets.distPh = dt.Rows[0][5].ToString();
                certDets.distContact = dt.Rows[0][6].ToString();
                certDets.distInv = dt.Rows[0][7].ToString();

            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks if automatic check updates is checked in settings
        /// </summary>        
        public static bool DoCheckUpdates()
        {
            // False when the row is missing, when the value is not an integer, or when it is
            // anything other than 1. A new database holds the default 1.
            string stSelect = "SELECT CheckUpdates FROM tbGenSett";
            DataTable dt = ExecuteQuery(stSelect, true);
            if (dt == null || dt.Rows.Count < 1)
                return false;

            try
            {                
                int chk = Convert.ToInt32(dt.Rows[0][0]);
                return chk == 1 ? true : false;
            }
            catch (Exception)
            {
                return false;
            }            
        }

        /// <summary>
        /// Updates database check updates flag
        /// </summary>
        public static bool WriteCheckUpdatesFlag(bool checkUpdates)
        {
            int chk = checkUpdates ? 1 : 0;
            string stUpd = "UPDATE tbGenSett SET CheckUpdates = '" + chk + "'";
            return ExecuteNonQuery(stUpd, true);
        }

        public static bool UpdateViewModeStateAndPass(bool isViewMode, string pass)
        {
            // The stored text is '1' or '0', a dash, then the password, so view mode with password
            // abc gives 1-abc. That text is encrypted with lockPassKey before it is saved.
            string lockPassString = isViewMode ? "1" : "0";
            lockPassString += "-" + pass;

            lockPassString = Define.Utilities.Crypto.PasswordEncryptString(lockPassString, lockPassKey);
            string stUpd = "UPDATE tbGenSett SET LockPass = '" + lockPassString + "'";
            return ExecuteNonQuery(stUpd, true);
        }

        public static bool GetViewModeStateAndPass(ref bool isViewMode, ref string pass)
        {
            string stSelect = "SELECT LockPass FROM tbGenSett";
            DataTable dt = ExecuteQuery(stSelect, true);
            if (dt == null || dt.Rows.Count < 1)
                return false;

            try
            {
                string lockPassString = dt.Rows[0][0].ToString();

                // An empty LockPass, as in a new database where the column is NULL, means not
                // locked and no password.
                if (lockPassString == "")
                {
                    isViewMode = false;
                    pass = "";

                    return true;
                }

                lockPassString = Define.Utilities.Crypto.PasswordDecryptString(lockPassString, lockPassKey);

                // The password is taken as the second dash-separated piece, so passwords are
                // expected not to contain '-'.
                string[] splittedString = lockPassString.Split(new char[] { '-' });

                isViewMode = splittedString[0] == "1";

                if (splittedString.Length > 1)
                    pass = splittedString[1];
                else
                    pass = "";
            }
            catch (Exception)
            {
                // A failed decrypt returns false and leaves both refs unchanged.
                return false;
            }

            return true;
        }

        public static string GetDGVSectionQuery(int numChannels, UserControls.Configurator.DataViewer.DVSectionType dvSectionType)
        {            
            // Builds the grid query for one section. It selects ID as 'Index', TimeStamp through
            // SQLite's DateTime() (which reads a number as a Julian day), and one aliased column
            // per channel, from the range-filtered table and limited to rows where the section has
            // any value.
            string stSel = "SELECT ID as 'Index', DateTime(TimeStamp) as 'Time Stamp'";            
            for (int i = 0; i < numChannels; i++)
            {
                string stInitialText = Helpers.DVHelper.GetChannelInitialTextInDatabase(dvSectionType, i + 1);
                int chanIndTextTemp = i + 1;
                // For DI_TOT the first four columns are DI1-DI4 and the rest restart at 1 for the
                // Tot columns: i = 4 gives index 1 and alias 'Tot-1', and i = 13 gives 10 and
                // 'Tot-10'. CHANNELS and AUX aliases are plain numbers, such as '3'.
                if (dvSectionType == UserControls.Configurator.DataViewer.DVSectionType.DI_TOT)
                {
                    if (i >= 4)
                        chanIndTextTemp = i - 4 + 1;
                }

                string chanIndText = "";
                if (dvSectionType == UserControls.Configurator.DataViewer.DVSectionType.DI_TOT)
                {
                    if (i < 4)
                        chanIndText = "DI-" + chanIndTextTemp;
                    else
                        chanIndText = "Tot-" + chanIndTextTemp;
                }
                else
                    chanIndText = chanIndTextTemp.ToString();

                // The source column name is the helper's text for the section followed by the
                // channel index, aliased to the display label.
                stSel += ", " + stInitialText + chanIndTextTemp + " as '" + chanIndText + "'";
            }

            stSel += " FROM '" + Statix.tbSourceData_FilteredByRange + "' WHERE (" + GetDVSectionFilteringWhereClause(dvSectionType) + ")";

            return stSel;
        }

        public static bool GetDeviceLockPassword(string devSerial, ref string pass)
        {
            // pass is set only when a row exists; no row or a failed query returns false.
            string stSel = "SELECT Password FROM tbMeterLock WHERE DevSerial = '" + EscapeQuotes(devSerial) + "'";
            DataTable dt = ExecuteQuery(stSel, true);
            if (dt == null || dt.Rows.Count < 1)
                return false;

            try
            {
                pass = dt.Rows[0][0].ToString();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool InsertDeviceLockPassword(string devSerial, string pass)
        {
            string stQuery = "";

            string prevRecorded = "";
            // Upsert keyed on DevSerial: an existing password row is updated, otherwise a new one
            // is inserted.
            if (GetDeviceLockPassword(devSerial, ref prevRecorded))
                stQuery = "UPDATE tbMeterLock SET Password = '" + EscapeQuotes(pass) + "' WHERE DevSerial = '" + EscapeQuotes(devSerial) + "'";
            else
                stQuery = "INSERT INTO tbMeterLock ('DevSerial', 'Password') VALUES ('" + EscapeQuotes(devSerial) + "', '" + EscapeQuotes(pass) + "')";

            return ExecuteNonQuery(stQuery, true);
        }

    }
}
