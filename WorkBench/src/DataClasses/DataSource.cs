/*
 * Holds one data source as a plain record: a numeric ID, a display name, whether it is an online
 * source and that source's device serial, plus a sample count that the constructor leaves at zero.
 */
using System.Data.SqlClient;

using WorkBench.DataClasses;
using System.Windows.Forms;

namespace WorkBench.DataClasses
{
    public class DataSource
    {
        //properties...
        public int dataSourceID;
        public string dataSourceName;
        public bool isOnlineSource;
        public string onlineDevSerial;
        public int sampleCount;

        //constructor...
        public DataSource(int dataSourceID, string dataSourceName, bool isOnlineSource, string onlineDevSerial)
        {
            this.dataSourceID = dataSourceID;
            this.dataSourceName = dataSourceName;
            this.isOnlineSource = isOnlineSource;
            this.onlineDevSerial = onlineDevSerial;
        }
    }
}
