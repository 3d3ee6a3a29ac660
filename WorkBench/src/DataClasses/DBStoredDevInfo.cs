/*
 * Holds a device's serial number, MAC address, name and device type in private fields that the
 * constructor sets once, with no accessors in this class.
 */
using WorkBench.Database;

namespace WorkBench.DataClasses
{
    public class DBStoredDevInfo
    {
        private string serialNumber = null;
        private string macAddress = null;
        private string name = null;
        private Define.ProductInfo.DeviceType type = Define.ProductInfo.DeviceType.NULL;

        public DBStoredDevInfo(string serialNumber, string macAddress, string name, Define.ProductInfo.DeviceType type)
        {
            this.serialNumber = serialNumber;
            this.macAddress = macAddress;
            this.name = name;
            this.type = type;
        }
    }
}
