/*
 * Runs Modbus TCP requests over one shared static master and turns its event-driven replies into
 * blocking calls that return a value. RunFunction sets the shared state (transaction ID, expected
 * reply count, result buffers and mode flags), sends the request, then polls every 10 ms.
 * Meanwhile the reply and exception handlers raise responseCounter or errorCounter, but only for
 * replies whose ID matches transactionIndex. A failed or timed-out attempt is retried up to
 * attemptLimit times, with forced reconnects along the way. All of this state is static, so only
 * one request may be in flight at a time, and Con must have run with isSync false so the handlers
 * are attached before any reply can be counted.
 */
using System;
using System.Collections.Generic;

using System.Text;



using System.Net;

using System.Net.NetworkInformation;

using System.Net.Sockets;





using Define.ModbusMaster;





using System.Threading;





using Define.Utilities;




namespace Define.ModbusMaster

{
    public static class TCPfunctions

    {

        /// <summary>
        /// Current master. Con replaces it, and CloseCon disposes it and sets it to null, so the
        /// Get methods below need a live connection.
        /// </summary>
        public static ModbusTCP mbMaster;

        public static int permLen = -1;

        /// <summary>
        /// Raised once per attempt and once per follow-up single write; as a ushort it wraps from
        /// 65535 to 0. Replies carrying any other ID are ignored, so late answers to an earlier
        /// attempt don't count.
        /// </summary>
        public static ushort transactionIndex = 0;

        /// <summary>
        /// Wait per attempt in 10 ms ticks, from TcpRtuWrap.timeout (ms).
        /// </summary>
        static int timeoutTicks { get { return Math.Max(1, TcpRtuWrap.timeout / 10); } }

        /// <summary>
        /// Decoded register values for numeric reads, reallocated with regCount entries on every
        /// attempt.
        /// </summary>
        public static ushort[] usData;

        static bool isText = false;

        

        

        /// <summary>
        /// True when one reply carries several registers; the handlers then credit the whole
        /// requestCount at once.
        /// </summary>
        public static bool multipleReceive = false;

        

        /// <summary>
        /// Raised by the reply handler and compared with requestCount by the polling loop in
        /// RunFunction.
        /// </summary>
        public static int responseCounter = 0;

        public static int errorCounter = 0;

        public static int requestCount = 0;

        /// <summary>
        /// Attempts per RunFunction call before it gives up, closes the connection and returns
        /// null.
        /// </summary>
        static int attemptLimit = 10;

        static string textReturned;

        static bool isByteData = false;

        /// <summary>
        /// Raw reply bytes for READ_RAW_BYTES and READ_WRITE_COMBO, sized at two bytes per
        /// register.
        /// </summary>
        public static byte[] byData;



        /// <summary>
        /// Connects a fresh master to ip:port. Any exception, such as a failed connect inside the
        /// constructor, yields false.
        /// </summary>
        public static bool Con(string ip, int port, bool isSync)

        {

            bool result = false;

            try

            {

                // A new master replaces the old one, whose socket is closed first.
                if (mbMaster != null) mbMaster.Dispose();

                if (isSync)                

                {

                    mbMaster = new ModbusTCP(ip, port, true);

                    TcpRtuWrap.isConnected = true;



                }

                else

                {

                    // Only this branch attaches the reply and exception handlers that
                    // RunFunction's polling relies on.
                    mbMaster = new ModbusTCP(ip, port);

                    mbMaster.OnResponseData += new ModbusTCP.ResponseData(MBmaster_OnResponseData);

                    mbMaster.OnException += new ModbusTCP.ExceptionData(MBmaster_OnException);

                    TcpRtuWrap.isConnected = result = true;

                }

            }

            catch (Exception)

            {

                result = false;

            }

            return result;            

        }



        /// <summary>
        /// Clears isConnected before anything else, so the next RunFunction attempt reconnects even
        /// if Dispose throws.
        /// </summary>
        public static bool CloseCon()

        {

            try

            {

                TcpRtuWrap.isConnected = false;

                if (mbMaster != null)

                {

                    mbMaster.Dispose();

                    mbMaster = null;

                }



                return true;

            }

            catch (Exception)

            {

                return false;

            }





        }



        /// <summary>
        /// Runs when the master raises a reply; it fills the buffer that matches the current mode
        /// and raises responseCounter.
        /// </summary>
        static void MBmaster_OnResponseData(int ID, byte function, byte[] values)

        {

            if (ID == transactionIndex)

            {

                int i;

                if (isText)

                {

                    textReturned = Encoding.ASCII.GetString(values);

                    if (multipleReceive)

                    {

                        // Text replies arrive as one block, so a multi-register read is credited
                        // in full at once.
                        for (i = 0; i < requestCount; i++) responseCounter++;                        

                    } else responseCounter++;

                } else if (isByteData)

                {

                    // Copies up to byData.Length bytes and adds one to responseCounter per
                    // register, at each even index. For 3 registers byData has 6 bytes, and a
                    // 6-byte reply raises the counter by 3. Since requestCount is 1 in this mode,
                    // any reply of at least one byte ends the wait.
                    for (i = 0; i < values.Length && i < byData.Length; i++)

                    {

                        byData[i] = values[i];

                        if (i % 2 == 0) responseCounter++;

                    }

                }

                else  // normal numbers

                {

                    if (multipleReceive)

                    {

                        for (i = 0; i < requestCount && i < usData.Length && (i * 2) + 1 < values.Length; i++)

                        {

                            // Each register arrives high byte first; swapping the pair lets
                            // BitConverter read it on a little-endian host. Values
                            // {0x00,0x05,0x01,0x00} give usData {5, 256}.
                            byte[] bt = new byte[2] { values[(i * 2) + 1], values[i * 2] };

                            usData[i] = BitConverter.ToUInt16(bt, 0);

                            responseCounter++;

                        }

                    }

                    else if (values.Length >= 2 && responseCounter < usData.Length)

                    {

                        // A single-register reply goes into the next free slot of usData.
                        byte[] bt = new byte[2] { values[1], values[0] };

                        usData[responseCounter] = BitConverter.ToUInt16(bt, 0);

                        responseCounter++;

                    }

            }



            }





        }



        /// <summary>
        /// Handles error replies for the current transaction by raising errorCounter, which makes
        /// RunFunction count the attempt as failed.
        /// </summary>
        static void MBmaster_OnException(int ID, byte function, byte exception)

        {



            if (exception == 254) CloseCon();// exception occurs when connection is lost



            if (ID == transactionIndex)

            {

                if (multipleReceive)

                {                    

                    // Adding the whole requestCount ends the polling loop at once instead of
                    // waiting out the timeout.
                    for (int i = 0; i < requestCount; i++) errorCounter++;

                }

                

                else errorCounter++; // mark the currently known responses

            }



        }



        /// <summary>
        /// On success result is true and the read value is returned; on failure result is false and
        /// null is returned.
        /// </summary>
        public static object RunFunction_Reads(ref bool result, MBaction mbAction, int readAdd, int readCount)

        {

            return RunFunction(ref result, mbAction, readAdd, readCount,0,0,null);

        }



        public static object RunFunction_Writes(ref bool result, MBaction mbAction, int writeAdd, int writeCount, Object writeObj)

        {

            return RunFunction(ref result, mbAction,writeAdd, writeCount,0,0, writeObj);

        }



        /// <summary>
        /// The length of writeVals sets the write count; the reply bytes come back through byData.
        /// </summary>
        public static object RunFunction_ReadWriteCombo(ref bool result, int readAdd, int readCount, int writeAdd, ushort[] writeVals)

        {

            return RunFunction(ref result, MBaction.READ_WRITE_COMBO, readAdd, readCount, writeAdd, writeVals.Length, writeVals);

        }



        /// <summary>
        /// Returns a string for READ_TEXT, a ushort[] for READ_BLOCK, a byte[] for the combo and
        /// raw modes, and null for writes; result tells whether it succeeded. Every shared counter
        /// and flag is reset before each attempt, so handler calls from an earlier attempt, which
        /// carry a stale ID, cannot leak in.
        /// </summary>
        static object RunFunction(ref bool result, MBaction mbAction, int startAdd, int regCount, int startAdd2, int regCount2, Object writeObj)

        {

            int readCount = 0;

            

            while (readCount < attemptLimit)

            {

                // On the fourth and last attempts the connection is dropped, so the check below
                // reconnects from scratch; a MODEM link is kept open.
                if (readCount == 3 || readCount == attemptLimit - 1)

                {

                    if (TcpRtuWrap.conType != ConType.MODEM) { CloseCon(); }

                }



                if (!TcpRtuWrap.isConnected)

                {

                    // A failed reconnect ends the call at once rather than using up the remaining
                    // attempts.
                    if (!Con(TcpRtuWrap.ipAdd, TcpRtuWrap.TCPport,false))

                    {

                        result = false;

                        return null;

                    }

                }

                

                

                try

                {

                    

                    transactionIndex++;

                    

                    // Must be set before sending so that the request carries the ID the handlers
                    // compare against.
                    mbMaster.transactionIndex = transactionIndex;

                    usData = new ushort[regCount];

                    requestCount = regCount;

                    responseCounter = 0;

                    errorCounter = 0;

                    // Defaults for the mode flags. READ_WRITE_COMBO, READ_RAW_BYTES, WRITE_MULT_BY
                    // and WRITE_MULT_SH override them below or in their helpers.
                    multipleReceive = (regCount > 1);

                    isText = (mbAction == MBaction.READ_TEXT);

                    isByteData = (mbAction == MBaction.READ_RAW_BYTES || mbAction == MBaction.READ_WRITE_COMBO);

                    byte[] arrbyData;

                    switch (mbAction)

                    {

                        case MBaction.WRITE_SINGLE:

                            MBaction_WRITE_SINGLE(startAdd, (ushort)writeObj);

                            break;

                        case MBaction.WRITE_MULT_BY:

                            MBaction_WRITE_MULT_BY(startAdd, regCount, (byte[][])writeObj);

                            break;

                        case MBaction.WRITE_MULT_SH:

                            MBaction_WRITE_MULT_SH(startAdd, regCount, (ushort[])writeObj);

                            break;

                        case MBaction.WRITE_TEXT:

                            MBaction_WRITE_TEXT(startAdd, (string)writeObj);

                            break;

                        case MBaction.READ_TEXT:

                            mbMaster.ReadHoldingRegister(TcpRtuWrap.stationID, startAdd, (byte)regCount);

                            break;

                        case MBaction.READ_BLOCK:

                            mbMaster.ReadHoldingRegister(TcpRtuWrap.stationID, startAdd, (byte)regCount);

                            break;

                        case MBaction.READ_WRITE_COMBO:

                            // The combo reply is a single block that is counted once.
                            multipleReceive = false;

                            requestCount = 1;

                            byData = new byte[2 * regCount];

                            arrbyData = ConvertUShortArrayToByteArray(regCount2, (ushort[])writeObj);

                            mbMaster.ReadWriteCombo(TcpRtuWrap.stationID, startAdd, regCount, startAdd2, regCount2, arrbyData);

                            break;

                        case MBaction.READ_RAW_BYTES:

                            multipleReceive = false;

                            requestCount = 1;

                            byData = new byte[2 * regCount];

                            mbMaster.ReadHoldingRegister(TcpRtuWrap.stationID, startAdd, (byte)regCount);

                            break;

                    }



                    int count = 0;

                    // Polls every 10 ms, up to timeoutTicks times: about TcpRtuWrap.timeout per attempt,
                    // plus time spent sleeping.
                    while (responseCounter + errorCounter < requestCount && count < timeoutTicks)

                    {

                        Thread.Sleep(10);

                        count++;

                    }



                    // The polling loop stops when count reaches timeoutTicks, so a reply seen only
                    // after the last poll still counts as a timeout. Writes return null with
                    // result true.
                    if (errorCounter == 0 && count < timeoutTicks)

                    {

                        result = true;



                        switch (mbAction)

                        {

                            case MBaction.READ_TEXT:

                                return textReturned;

                            case MBaction.READ_BLOCK:

                                return usData;

                            case MBaction.READ_WRITE_COMBO:

                            case MBaction.READ_RAW_BYTES:

                                isByteData = false;

                                result = true;

                                return byData;

                            default:

                                return null;

                        }



                    }



                    // Timeouts and error replies use up an attempt without reconnecting, except at
                    // the counts where the forced reconnect above runs.
                    readCount++;

                }

                catch (Exception)

                {

                    // When the request throws, for example on a send over a dead socket, the code
                    // waits 2 seconds and reconnects. Con disposes the old master even on MODEM
                    // links.
                    readCount++;

                    if (TcpRtuWrap.conType != ConType.MODEM) { CloseCon(); }

                    Thread.Sleep(2000);

                    if (!Con(TcpRtuWrap.ipAdd, TcpRtuWrap.TCPport, false))

                    {

                        result = false;

                        return null;

                    }

                }



            }

            // All attempts failed, so the connection is closed and the next call starts with a
            // fresh connect.
            isByteData = false;

            CloseCon();

            result = false;

            return null;



        }

        

        #region private MBaction methods        



        /// <summary>
        /// HostToNetworkOrder makes the two bytes big-endian on any host, so 0x0102 becomes {0x01,
        /// 0x02}.
        /// </summary>
        static void MBaction_WRITE_SINGLE(int startAdd, ushort usVal)

        {

            byte[] bt = BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)usVal));

            mbMaster.WriteSingleRegister(TcpRtuWrap.stationID, startAdd, bt);



        }



        /// <summary>
        /// Writes one register per request and waits until responseCounter rises before sending the
        /// next. Each follow-up gets a new transaction ID so its reply matches. The loop gives up
        /// when an error reply arrives or a reply takes longer than the timeout.
        /// </summary>
        static void MBaction_WRITE_MULT_BY(int startAdd, int regCount, byte[][] arrbyVals)

        {

            // Each register write gets its own reply, so the handler's single-reply branch raises
            // responseCounter by one each time.
            multipleReceive = false; 

            int count = startAdd;

            int countEnd = startAdd + regCount;

            int i=0;

            int tempResponseCounter = 0;

            int waitCount = 0;

            do

            {

                // Sends the first register right away and each later one only after the previous
                // write was answered.
                if (i == 0 || responseCounter > tempResponseCounter)

                {

                    if (i != 0)

                    {

                        transactionIndex++;

                        mbMaster.transactionIndex = transactionIndex;

                    }



                    tempResponseCounter = responseCounter;

                    waitCount = 0;

                    

                    mbMaster.WriteSingleRegister(TcpRtuWrap.stationID, count, arrbyVals[i]);

                    count++;

                    i++;

                    Thread.Sleep(10);

                }

                else

                {

                    // If the loop breaks early, RunFunction's wait still expects regCount replies
                    // and times out, so the attempt fails.
                    if (errorCounter > 0 || ++waitCount >= timeoutTicks) break;

                    Thread.Sleep(10);

                }



            }while (count < countEnd);







        }



        /// <summary>
        /// Sends all registers in one request, so one reply is expected; requestCount is forced to
        /// 1 to match.
        /// </summary>
        static void MBaction_WRITE_MULT_SH(int startAdd, int regCount, ushort[] arrusVals)

        {

            multipleReceive = false;

            requestCount = 1;

            byte[] bt = ConvertUShortArrayToByteArray(regCount, arrusVals);



            mbMaster.WriteMultipleRegister(TcpRtuWrap.stationID, startAdd, regCount, bt);





        }



        static void MBaction_WRITE_TEXT(int startAdd, string stText)

        {

            // The register list from Text_to_Int is copied into an array and written as a block.
            List<ushort> textRegs = MyConvert.Text_to_Int(stText);

            ushort[] arrusData = new ushort[textRegs.Count];

            for (int i = 0; i < textRegs.Count; i++)

            {

                arrusData[i] = textRegs[i];

            }



            MBaction_WRITE_MULT_SH(startAdd, arrusData.Length, arrusData);



        }

       

        #endregion





        #region Datatype conversions



        /// <summary>
        /// Packs each value high byte first. HostToNetworkOrder of the widened int puts the low 16
        /// bits in bytes 2 and 3, so 0x1234 gives {0x12, 0x34}. arrusVals must hold no more than
        /// usCount values; fewer leave zero bytes at the end.
        /// </summary>
        static byte[] ConvertUShortArrayToByteArray(int usCount, ushort[] arrusVals)

        {

            byte[] arrbyData = new byte[usCount * 2];



            for (int i = 0; i < arrusVals.Length; i++)

            {

                byte[] bt = BitConverter.GetBytes(IPAddress.HostToNetworkOrder((int)arrusVals[i]));

                arrbyData[i * 2] = bt[2];

                arrbyData[i * 2 + 1] = bt[3];



            }

            

            return arrbyData;

        }



        /// <summary>
        /// Pings up to three public hosts with a 300 ms timeout each and returns true at the first
        /// success. Any exception, such as a name that doesn't resolve, ends the check with false
        /// even if a later host would answer.
        /// </summary>
        public static bool TestInternetConnection()

        {

            WebClient client = new WebClient();

            string[] ips = new string[]

            { 

                "www.google.com", "www.yahoo.com", "www.msn.com" 

            };



            bool retVal = false;



            try

            {



                using (Ping myPing = new Ping())

                {

                    foreach (string ip in ips)

                    {

                        PingReply reply = myPing.Send(ip, 300);

                        if (reply.Status == IPStatus.Success)

                        {

                            retVal = true;

                            break;

                        }

                    }

                }



            }

            catch (Exception )

            {

                

            }

            

            return retVal;

        }





        #endregion





        /// <summary>
        /// Reads the socket state of mbMaster, which is null after CloseCon, so call this only
        /// while a master exists.
        /// </summary>
        public static bool GetConnectedState()

        {

            return mbMaster.tcpAsyClient.Connected;

        }



        public static byte[] GetLastReceivedBuffer()

        {

            return mbMaster.lastReceivedBuffer;

        }



        public static byte[] GetLastReceivedData()

        {

            return mbMaster.lastReceivedData;

        }



        /// <summary>
        /// Selects the request that RunFunction builds and the type it returns.
        /// </summary>
        public enum MBaction

        {

            WRITE_SINGLE, WRITE_MULT_BY, WRITE_MULT_SH, WRITE_TEXT, READ_TEXT, READ_BLOCK, READ_WRITE_COMBO, READ_RAW_BYTES

        }



    }



}
