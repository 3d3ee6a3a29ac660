/*
 * Sends each Modbus operation to RTUfunctions when conType is RTU or PROG_PORT, or to TCPfunctions
 * when it is TCP or MODEM, and returns false for any other conType. Callers set the static
 * connection fields before OpenConnections. TCPfunctions reads ipAdd, TCPport, stationID, timeout,
 * conType and isConnected directly while it retries and reconnects. TCP results come back as an
 * object from RunFunction and are cast here. Raw-byte and combo data end up in different places:
 * arrbyRTUdata on the serial path, TCPfunctions.byData on the TCP path.
 */
using System;



using Define.ModbusMaster;

using System.IO.Ports;





namespace Define.ModbusMaster

{
    /// <summary>
    /// Static front end that sends each register operation to the serial or the TCP/modem functions
    /// according to conType.
    /// </summary>
    public class TcpRtuWrap

    {



        #region Public variables



        /// <summary>
        /// Selects the branch in every dispatch method. MODEM shares the TCP path, but TCPfunctions
        /// does not drop a MODEM socket between retries.
        /// </summary>
        public static ConType conType;

        /// <summary>
        /// Used by TCPfunctions on every reconnect, so a change to the address or port takes effect
        /// the next time the link is reopened.
        /// </summary>
        public static string ipAdd;

        public static int TCPport;

        /// <summary>
        /// Setting this also sets the serial port's read and write timeouts, so RTUfunctions.sp
        /// must exist before it is assigned.
        /// </summary>
        public static int timeout { get { return _timeout; } set { RTUfunctions.sp.WriteTimeout = RTUfunctions.sp.ReadTimeout = _timeout =value; } }

        /// <summary>
        /// TCPfunctions.Con and CloseCon also write this flag. RunFunction reconnects whenever it
        /// is false.
        /// </summary>
        public static bool isConnected = false;

        public static bool baudStatic = false;

        public static string comPort = "";

        public static int baud = -1;

        public static Parity parity = Parity.None;

        /// <summary>
        /// Unit address placed in every TCP request built by TCPfunctions; defaults to 1.
        /// </summary>
        public static byte stationID = 1;

        public static StopBits stopBits = StopBits.One;

        public static int dataBits = 8;

        /// <summary>
        /// Tried in this order by AutoDetectRtuBaud; the first rate that answers wins.
        /// </summary>
        public static int[] arrBauds = new int[] { 115200, 9600,19200,230400,57600,38400,4800,2400 };

        /// <summary>
        /// This initializer bypasses the setter, so the serial port timeouts are applied only when
        /// OpenConnections copies them. TCPfunctions turns the value into 10 ms poll ticks, so the
        /// default 1000 gives 100 ticks per attempt.
        /// </summary>
        static int _timeout = 1000;

        /// <summary>
        /// Written only on the serial path by the raw read and the combo. A failed call leaves the
        /// previous contents in place.
        /// </summary>
        public static byte[] arrbyRTUdata = null;



        #endregion



        /// <summary>
        /// Returns the first working baud, or -1 if none answers.
        /// </summary>
        public static int AutoDetectRtuBaud(int testReg, bool sendPort1Escape, bool isAscii)

        {

            // This loop variable hides the static baud field, so detection never updates that
            // field; the caller must store the returned rate itself.
            foreach (int baud in arrBauds)

            {

                if (RTUfunctions.CheckBaud(baud, testReg, sendPort1Escape, isAscii))

                {

                    return baud;

                }



            }



            return -1;



        }



        /// <summary>
        /// Checks one given rate without the escape flag that AutoDetectRtuBaud can pass.
        /// </summary>
        public static bool TestRtuBaud(int testReg, int baud, bool isAscii)

        {

            return RTUfunctions.CheckBaud(baud, testReg, false,isAscii);

        }



        /// <summary>
        /// isConnected is set from the final result, so a failed test read leaves it false even
        /// when the port opened.
        /// </summary>
        public static bool OpenConnections(bool testConnection)

        {

            int testReg = 0;

            bool retVal = true;



            Logging.LogToFile("Opening connection, conType: " + conType);



            if (conType == ConType.RTU || conType == ConType.PROG_PORT)

            {

                // Copies the current timeout onto the port, so the default value is applied even
                // if timeout was never assigned.
                RTUfunctions.sp.ReadTimeout = RTUfunctions.sp.WriteTimeout = timeout;

                retVal = RTUfunctions.OpenSP();

            }

            else if (conType == ConType.TCP || conType == ConType.MODEM)

            {

                // Asynchronous mode hooks the response and exception callbacks that RunFunction's
                // wait loop depends on.
                retVal = TCPfunctions.Con(ipAdd, TCPport, false);

            }



            // The test reads register 0. On TCP it goes through RunFunction, so a silent device
            // can take up to ten timed-out attempts before this fails.
            if (retVal && testConnection)

            {

                retVal = TestConnection(testReg);

            }



            // Also overwrites the true that TCPfunctions.Con sets, so a failed test leaves the
            // link open but marked disconnected.
            isConnected = retVal;

            return retVal;





        }



        public static bool CloseConnections()

        {

            // For any other conType nothing is closed, the method returns false and isConnected is
            // left as it was.
            bool retVal = false;



            if (conType == ConType.RTU || conType == ConType.PROG_PORT)

            {

                retVal = RTUfunctions.CloseSP();

            }

            else if (conType == ConType.TCP || conType == ConType.MODEM)

            {

                retVal = TCPfunctions.CloseCon();

            }



            // isConnected is cleared only when the close succeeded.
            if (retVal)

            {

                isConnected = false;

            }



            return retVal;





        }



        public static bool TestConnection(int testReg)

        {

            ushort[] arrData = new ushort[1];

            if (conType == ConType.RTU || conType == ConType.PROG_PORT)

            {

                // The value read is discarded; only success matters for the test.
                return RTUfunctions.ReadRegisters(ref arrData, testReg, 1);

            }

            else if (conType == ConType.TCP || conType == ConType.MODEM)

            {

                bool retVal = false;

                // The read data is discarded; retVal carries the outcome. Casting a null result on
                // failure does not throw.
                arrData = (ushort[])TCPfunctions.RunFunction_Reads(ref retVal, TCPfunctions.MBaction.READ_BLOCK, testReg, 1);

                return retVal;



            }

            else

            {

                return false;

            }

        }



        /// <summary>
        /// Returns false when opening fails or when a read of register 222 on the link fails.
        /// </summary>
        public static bool AttemptConnection()

        {

            // If isConnected is already true, no open is attempted and only the read of register
            // 222 decides the result.
            if (isConnected || OpenConnections(false))

            {

                if (!TestConnection(222))

                {

                    return false;

                }



            }
            else
            {
                return false;
            }

            return true;

        }





        #region Read Write and Openconnection



        public static bool ReadRegisterBlock(ref ushort[] arrUS, int regAdd, int regCount)

        {

            if (conType == ConType.RTU || conType == ConType.PROG_PORT)

            {

                return RTUfunctions.ReadRegisters(ref arrUS, regAdd, regCount);

            }

            else if (conType == ConType.TCP || conType == ConType.MODEM)

            {

                bool retVal = false;

                // On failure RunFunction returns null, so the caller's array is replaced with null
                // rather than left unchanged. On success it is a new array of regCount values.
                arrUS = (ushort[])TCPfunctions.RunFunction_Reads(ref retVal, TCPfunctions.MBaction.READ_BLOCK, regAdd, regCount);

                return retVal;



            }

            else

            {

                return false;

            }

        }



        public static bool ReadTextRegisters(int regAdd, int regCount, ref string stText)

        {

            bool retVal = false;



            if (conType == ConType.RTU || conType == ConType.PROG_PORT)

            {

                retVal = RTUfunctions.ReadTextRegisters(regAdd, regCount, ref stText);

            }

            else if (conType == ConType.TCP || conType == ConType.MODEM)

            {

                // On failure stText becomes null. On success it holds the ASCII decoding of the
                // reply bytes.
                stText = (string)TCPfunctions.RunFunction_Reads(ref retVal, TCPfunctions.MBaction.READ_TEXT, regAdd, regCount);

            }

            else

            {

                return false;

            }



            // Text registers are zero-padded, so trailing nulls are stripped. This runs only on
            // success, because stText may be null otherwise.
            if (retVal) { stText = stText.Replace("\0", ""); }



            return retVal;

        }



        public static bool ReadRegistersAndReturnRawBytesIncludingHeaders(int regAdd, int regCount)

        {

            if (conType == ConType.RTU || conType == ConType.PROG_PORT)

            {

                byte[] arrbyData = new byte[1];

                if (!RTUfunctions.ReadAndReturnRawBytesIncludingHeaders(ref arrbyData, regAdd, regCount))

                {

                    return false;

                }

                else //Remove header and CRC

                {

                    // An RTU frame is 3 header bytes (address, function, byte count), then the
                    // data, then a 2-byte CRC, so the data length is the frame length minus 5. The
                    // result is kept in arrbyRTUdata.
                    arrbyRTUdata = new byte[arrbyData.Length - 5];

                    for (int index = 3; index < arrbyData.Length - 2; index++)

                    {

                        arrbyRTUdata[index - 3] = arrbyData[index];

                    }

                }



            }

            else if (conType == ConType.TCP || conType == ConType.MODEM)

            {

                bool retVal = false;

                // For TCP the bytes stay in TCPfunctions.byData, not in arrbyRTUdata.
                TCPfunctions.RunFunction_Reads(ref retVal, TCPfunctions.MBaction.READ_RAW_BYTES, regAdd, regCount);

                if (!retVal)

                {

                    return false;

                }

            }

            else

            {

                return false;

            }



            return true;

        }



        public static bool WriteSingleRegister(int regAdd, ushort val)

        {

            if (conType == ConType.RTU || conType == ConType.PROG_PORT)

            {

                return RTUfunctions.WriteSingleRegister(regAdd, val);

            }

            else if (conType == ConType.TCP || conType == ConType.MODEM)

            {

                bool retVal = false;

                // val is boxed here and unboxed as ushort in RunFunction. With a count of 1, a
                // single reply completes the write.
                TCPfunctions.RunFunction_Writes(ref retVal, TCPfunctions.MBaction.WRITE_SINGLE, regAdd, 1, val);

                return retVal;

            }

            else

            {

                return false;

            }

        }



        public static bool WriteRegisterBlock(int regAdd, int regCount, ushort[] arrusVals)

        {

            if (conType == ConType.RTU || conType == ConType.PROG_PORT)

            {

                return RTUfunctions.WriteMultipleRegisters(regAdd, regCount, arrusVals);

            }

            else if (conType == ConType.TCP || conType == ConType.MODEM)

            {

                bool retVal = false;

                // A regCount above 1 first sets multipleReceive, but the WRITE_MULT_SH path resets
                // it and sets requestCount to 1, because the whole block is acknowledged by one
                // reply.
                TCPfunctions.RunFunction_Writes(ref retVal, TCPfunctions.MBaction.WRITE_MULT_SH, regAdd, regCount, arrusVals);

                return retVal;

            }

            else

            {

                return false;

            }

        }



        public static bool WriteTextRegisters(string text, int regAdd)

        {

            //tack on the end of statement indicator

           text += "\0";



            if (conType == ConType.RTU || conType == ConType.PROG_PORT)

            {

                return RTUfunctions.WriteTextRegisters(text, regAdd);

            }

            else if (conType == ConType.TCP || conType == ConType.MODEM)

            {

                bool retVal = false;

                // The count of 1 is only what RunFunction waits for. The register count actually
                // written comes from splitting the text, including the appended terminator, inside
                // MBaction_WRITE_TEXT.
                TCPfunctions.RunFunction_Writes(ref retVal, TCPfunctions.MBaction.WRITE_TEXT, regAdd, 1, text);

                return retVal;

            }

            else

            {

                return false;

            }

        }







        public static bool ReadWriteCombo(int readAdd, int readCount, int writeAdd, ushort[] writeVals)

        {

            if (conType == ConType.RTU || conType == ConType.PROG_PORT)

            {

                byte[] arrbyData = new byte[1];

                if (!RTUfunctions.ReadWriteDualCommand(ref arrbyData, readAdd, readCount, writeAdd, writeVals))

                {

                    return false;

                }

                else //Remove header and CRC

                {

                    // Same 3-byte header and 2-byte CRC stripping as the raw read, so arrbyRTUdata
                    // holds only the read registers' bytes. For example, a 4-register read gives a
                    // 13-byte frame and 8 data bytes.
                    arrbyRTUdata = new byte[arrbyData.Length - 5];

                    for (int index = 3; index < arrbyData.Length - 2; index++)

                    {

                        arrbyRTUdata[index - 3] = arrbyData[index];

                    }

                }



            }

            else if (conType == ConType.TCP || conType == ConType.MODEM)

            {

                bool retVal = false;

                // The read bytes stay in TCPfunctions.byData, sized 2 × readCount. Only the
                // success flag is used here.
                TCPfunctions.RunFunction_ReadWriteCombo(ref retVal, readAdd, readCount, writeAdd, writeVals);

                if (!retVal)

                {

                    return false;

                }

            }

            else

            {

                return false;

            }



            // True only reports success; the data must be fetched from arrbyRTUdata or
            // TCPfunctions.byData, depending on conType.
            return true;

        }



        #endregion

    }

}
