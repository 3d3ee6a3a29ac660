/*
 * Holds the connection settings as public fields: the selected ConType (default 0), a station ID
 * for each of the four groups, COM port names for the prog and RTU groups, a timeout for TCP, and
 * an IP and port (default 502) for the TCP and modem groups.
 */
using System.IO.Ports;
using Define.ModbusMaster;

namespace WorkBench.ComClasses
{
    class ConSettClass
    {
        #region variables

        public ConType conType = 0;

        ////////////////////////// prog
        public int statID_Prog = 1;
        public string comPort_Prog = "";

        ////////////////////////// rtu
        public int statID_RTU = 1;
        public string comPort_RTU = "";

        public int lastBaudRate = -1;

        ////////////////////////// tcp
        public int statID_TCP = 1;
        public int timeout_TCP = 1000;
        public string IP_TCP = "";
        public int port_TCP = 502;

        ////////////////////////// modem
        public int statID_Modem = 1;
        public string IP_Modem = "";
        public int port_Modem = 502;

        #endregion
    }
}
