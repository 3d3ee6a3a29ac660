namespace Define.ModbusMaster
{
    /// <summary>
    /// How TcpRtuWrap reaches the device: PROG_PORT and RTU go through RTUfunctions, TCP and MODEM through
    /// TCPfunctions. The numbers are the saved connection index and the order of the Connect tabs.
    /// </summary>
    public enum ConType
    {
        PROG_PORT = 0,
        RTU = 1,
        TCP = 2,
        MODEM = 3,
        NONE_SELECTED = 4
    }

    /// <summary>
    /// A serial port as listed for the Connect screen; isCP210x marks a Silicon Labs USB bridge (the programming port).
    /// </summary>
    public class ComPort
    {
        public string portName;
        public bool isCP210x;

        public ComPort(string portName, bool isCP210x)
        {
            this.portName = portName;
            this.isCP210x = isCP210x;
        }
    }
}
