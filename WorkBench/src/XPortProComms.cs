/*
 * Drives the command-line interface of the module behind port 1 by bridging port 1 to port 3 and
 * trading ASCII text over the Modbus master's serial port. EnterXPortProCLI must succeed before
 * PerformAction, which enters enable mode, installs a certificate or sets IP addressing, then
 * exits. ExitXPortProCLI then removes the bridge, resets the module and re-enables macros. Every
 * exchange passes through WriteASCIIAndGetResponse.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Define.ProductInfo;
using Define.UICommon;
using System.IO;
using System.Threading;
using WorkBench.DataClasses;

namespace WorkBench
{
    public class XPortProComms
    {
        /// <summary>
        /// Default delays in milliseconds, passed by the short SendAndCompareResponse overload,
        /// SendAndCheckResponseContains, SendCR and ShowIp.
        /// </summary>
        private int postWriteDelay = 0;
        private int postReadDelay = 0;
        private int interCharDelay = 80;

        private bool connected = false;

        public XPortProComms() { }





        /// <summary>
        /// Read-modify-write of the port 1 flags register: only the reset bit is set, and the other
        /// bits keep the value just read. Returns false if either Modbus transfer fails.
        /// </summary>
        public bool ResetXPortPro()
        {
            ushort[] simpleReg = null;
            if(Define.ModbusMaster.TcpRtuWrap.ReadRegisterBlock(ref simpleReg, RegMaps.RegMap_Zen16.port1Flags, 1) == false)
                return false;

            int simpleByte = simpleReg[0];
            Define.Utilities.Helper.SetBit(RegMaps.RegMap_Zen16.bInd_ResetXPort, ref simpleByte);

            if(Define.ModbusMaster.TcpRtuWrap.WriteRegisterBlock(RegMaps.RegMap_Zen16.port1Flags, 1, new ushort[] { (ushort)simpleByte }) == false)
                return false;

            return true;
        }

        public bool EnterXPortProCLI()
        {
            // One retry is made after removing the port bridge in MACRO mode, giving at most two
            // attempts of up to ten seconds each.
            connected = AttemptXppConnection();

            if(!connected)
            {
                Console.WriteLine("XPortPro connection failed first attempt.");
                Statix.device.RemovePort1To3Bridge(DataClasses.Port.Mode.MACRO);
                connected = AttemptXppConnection();
            }
            
            if(connected)
            {
                StartListener();
            }

            return connected;
        }





        public bool ExitXPortProCLI()
        {
            // Order matters here. The bridge is removed before the reset and before macros are
            // turned back on for port 1, and a failed bridge removal returns early and skips both.
            StopListener();

            //restore port1 and port3
            if(Statix.device.RemovePort1To3Bridge(DataClasses.Port.Mode.MACRO) == false)
                return false;

            ResetXPortPro();

            Port p1 = Statix.device.GetPortUsingNum(1);


            if(p1.xportData.EnableMacros() == false)
                return false;

            
            return true;
        }



        public enum Action
        {
            CERT,
            DYNAMIC,
            STATIC,
        }

        const string promptConfig = "(config)##";
        const string promptEnable = "(enable)##";
        const string promptEth0 = "(config-if:eth0)##";



        /// <summary>
        /// Needs an open CLI session from EnterXPortProCLI. Returns false at once if enable mode
        /// isn't reached. Otherwise 'exit' is always sent, so command mode is left even when the
        /// action failed, and true needs both the action and the exit to succeed. An action value
        /// outside the three cases leaves success1 false.
        /// </summary>
        public bool PerformAction(Action action, object data)
        {
            if(SendAndCompareResponse("enable", true, true, true, promptEnable) == false)
                return false;


            bool success1 = false;
            string cert, response;

            switch(action)
            {
                case Action.CERT:
                {
                    cert = File.ReadAllText(Statix.filePath_Cert + "BaltimoreCyberTrustRoot.crt");
                    success1 = WriteCertificate(cert);
                    break;
                }
                case Action.DYNAMIC:
                case Action.STATIC:
                {
                    EnterIp();

                    if(action == Action.STATIC)
                    {
                        SetStaticIP((DataClasses.XPortDataClass)data);
                    }
                    else
                    {
                        SetDynamicIP();
                    }

                    // Saves the interface settings with 'write', expecting the eth0 prompt back,
                    // then climbs back to enable mode.
                    SendWrite(promptEth0);

                    ExitIp();

                    success1 = true;

                    break;
                }
            }


            bool success2 = SendAndCompareResponse("exit", true, true, true, "Exiting command mode.");

            
            if(success1 == false)
                return false;
            else if(success2 == false)
                return false;

            return true;
        }




        private void StartListener()
        {
        }

        private void StopListener()
        {
        }




        #region Basic Device Data Communications


        /// <summary>
        /// Prepares port 1 by reading its mode, marking it RS232 and disabling macros, then bridges
        /// it to port 3 at 9600 baud; the first step that fails ends the attempt. A ten-second
        /// handshake follows, polled every 200 ms. '!' is resent each pass until a '!' comes back,
        /// then 'xyz' with CR/LF is sent once with a 50 ms gap between characters. Returns true
        /// only if '&gt;&gt;' arrives in time.
        /// </summary>
        private bool AttemptXppConnection()
        {
            Port port1 = Statix.device.GetPortUsingNum(1);

            if(port1.ReadPortMode() == false)
                return false;

            port1.type = PortType.RS232;

            if(port1.xportData.DisableMacros() == false)
                return false;


            if(Statix.device.SetPort1To3Bridge(DataClasses.Port.Baud._9600, 100) == false)
                return false;


            bool ltsignSent = false;
            bool ltxyzResponse = false;



            DateTime start = DateTime.Now;
            TimeSpan runningTimeSpan = new TimeSpan(0, 0, 10);

            while(DateTime.Now < (start + runningTimeSpan))
            {
                if(ltsignSent == false)
                {
                    Console.WriteLine("Sending !");
                    Define.ModbusMaster.RTUfunctions.WriteRawASCII("!");
                }

                string rx2 = "";
                Define.ModbusMaster.RTUfunctions.ReadExistingRawASCII(ref rx2);

                if(ltxyzResponse == true)
                    Console.WriteLine("After xyz, received: " + rx2);

                if(ltsignSent == false && rx2.Contains("!"))
                {
                    ltsignSent = true;
                    Console.WriteLine("Found !");
                    Console.WriteLine("Sending xyz");
                    Define.ModbusMaster.RTUfunctions.WriteRawASCIIWithInterCharDelay("xyz\r\n", 50);
                }
                else if(ltsignSent == true && rx2.Contains(">>"))
                {
                    ltxyzResponse = true;
                    break;
                }

                Thread.Sleep(200);
            }
            

            return ltxyzResponse;
        }





        /// <summary>
        /// Enters ssl and then authority mode, whose prompt asks for the certificate followed by a
        /// blank line, and finally exits back to enable mode. Returns false if either entry or the
        /// final exit fails; otherwise it returns whether every chunk echoed back correctly.
        /// </summary>
        private bool WriteCertificate(string cert)
        {
            if(SendAndCompareResponse("ssl", true, true, true, "(ssl)##") == false)
                return false;

            if(SendAndCompareResponse("authority", true, true, true, "Enter SSL Certificate followed by a blank line:") == false)
                return false;


            List<string> segments = new List<string>();
            int lastSeg = 0;
            segments.Add("");

            int segmentSize = 32;

            // Splits the text into 32-character chunks. A 70-character certificate gives chunks of
            // 32, 32 and 6, and an empty one gives a single empty chunk.
            foreach(char ch in cert)
            {
                if(segments[lastSeg].Length < segmentSize)
                {
                    segments[lastSeg] += ch;
                }
                else
                {
                    lastSeg++;
                    segments.Add(ch + "");
                }
            }



            bool success = true;

            // Each chunk is sent without CR/LF or echo removal, and the expected reply is the
            // chunk itself, with 150 ms after writing for the echo to arrive. The first mismatch
            // stops sending.
            foreach(string str in segments)
            {
                //actually this success flag doesnt    really seem that useful.  everything seems to work great
                //when i respond immediately (after the post delays).  doesn't look like the match check is out of bounds
                //16 characters and i gave delay of 50 ms helps. <- might be ok for a blind send in listen mode.
                if(SendAndCompareResponse(str, false, false, false, str, 0, 150, 0) == false)
                {
                    success = false;
                    break;
                }
            }

            if(success)
            {
                // Two bare carriage returns end the certificate with the blank line the authority
                // prompt asks for.
                SendCR();
                SendCR();
            }


            if(SendAndCompareResponse("exit", true, true, true, promptEnable) == false)
                return false;

            return success;
        }




        ///////////////////////////////////////////////////////////////
        /// IP METHODS
        /// 
        /// ///////////////////////////////////////////////////////////


        private bool EnterIp()
        {
            // Walks from enable mode into config and then into interface 1, expecting the config
            // and eth0 prompts in turn; returns false at the first mismatch.
            if(SendAndCompareResponse("config", true, true, true, promptConfig) == false)
                return false;


            if(SendAndCompareResponse("if 1", true, true, true, promptEth0) == false)
                return false;


            return true;
        }


        private void ShowIp()
        {
            string show = WriteASCIIAndGetResponse("show\r\n", interCharDelay, postWriteDelay, postReadDelay);

            Console.WriteLine("Show: {0}", show);
        }


        private bool ExitIp()
        {
            if(SendAndCompareResponse("exit", true, true, true, promptConfig) == false)
                return false;

            if(SendAndCompareResponse("exit", true, true, true, promptEnable) == false)
                return false;

            return true;
        }




        private bool SetStaticIP(DataClasses.XPortDataClass xportData)
        {
            // Sends the address in ip/cidr form, then the default gateway, then turns DHCP off.
            // Each reply passes if it contains either the pending-change notice or the eth0
            // prompt, and the first failing step stops the rest.
            string ip = "ip address " + xportData.ipAdd + "/" + xportData.cidr + "\r\n";

            if(SendAndCheckResponseContains(ip, new string[] { "will take effect", promptEth0 }) == false)
                return false;


            string gateway = "default gateway " + xportData.defaultGateway + "\r\n";

            if(SendAndCheckResponseContains(gateway, new string[] { "will take effect", promptEth0 }) == false)
                return false;


            string dhcp = "dhcp disable\r\n";
            if(SendAndCheckResponseContains(dhcp, new string[] { "will take effect", promptEth0 }) == false)
                return false;

            return true;
        }

        private bool SetDynamicIP()
        {
            string dhcp = "dhcp enable\r\n";
            if(SendAndCheckResponseContains(dhcp, new string[] { "will take effect", promptEth0 }) == false)
                return false;

            return true;
        }





        private bool SendWrite(string prompt)
        {
            if(SendAndCompareResponse("write", true, true, true, prompt) == false)
                return false;

            return true;
        }







        /// <summary>
        /// Sends tx exactly as given, with no CR/LF added and no echo removal. It strips all CR/LF
        /// from the reply and from each candidate, then trims them. It succeeds on the first
        /// candidate found anywhere in the reply, so the echoed command doesn't matter; any
        /// exception counts as failure.
        /// </summary>
        private bool SendAndCheckResponseContains(string tx, string[] matchResponses)
        {
            try
            {
                string rx = WriteASCIIAndGetResponse(tx, interCharDelay, postWriteDelay, postReadDelay);

                string rxStripped = rx.Replace("\n", "").Replace("\r", "").Trim();



                foreach(var str in matchResponses)
                {
                    string matchRespStripped = str.Replace("\n", "").Replace("\r", "").Trim();

                    if(rxStripped.Contains(matchRespStripped))
                    {
                        Console.WriteLine("Matched:\ntx: " + rxStripped + "\nrx: " + matchRespStripped);
                        return true;
                    }
                }


                string errorMsg = "-----------------------\n\nFailed to Match\n\n-----------------------\n\nTx: "
                        + tx + "\n\nRx: " + rx + "\n\n";

                Console.WriteLine(errorMsg);

                return false;
            }
            catch(Exception ex)
            {
                return false;
            }

        }








        private bool SendAndCompareResponse(string tx, bool cr, bool lf, bool removeSelf, string matchResponse)
        {
            return SendAndCompareResponse(tx, cr, lf, removeSelf, matchResponse, interCharDelay, postWriteDelay, postReadDelay);
        }



        /// <summary>
        /// Appends CR and/or LF, sends, and optionally drops the echoed command from the front of
        /// the reply. The rest, stripped of CR/LF and trimmed, must equal the expected text
        /// exactly. Example: 'enable' with both flags sends 'enable\r\n' (8 characters); the reply
        /// 'enable\r\n(enable)##' loses 8 characters and leaves '(enable)##', a match.
        /// </summary>
        private bool SendAndCompareResponse(string tx, bool cr, bool lf, bool removeSelf, string matchResponse,
            int interCharDelay, int postWriteDelay, int postReadDelay)
        {
            //1.  send the command
            //2.  match the reponse
            try
            {
                string data = tx;

                if(cr)
                    data += "\r";
                if(lf)
                    data += "\n";

                string rx = WriteASCIIAndGetResponse(data, interCharDelay, postWriteDelay, postReadDelay);





                // A reply shorter than the sent text makes Remove throw, which the catch turns
                // into false without a message box.
                string rxStripped = (removeSelf) ? rx.Remove(0, data.Length) : rx;

                rxStripped = rxStripped.Replace("\n", "").Replace("\r", "").Trim();

                string mRSpaceless = matchResponse.Replace("\n", "").Replace("\r", "").Trim();




                if(rxStripped.Equals(mRSpaceless) == false)
                {

                    string ErrorMsg = "-----------------------\n\nFailed to Match\n\n-----------------------\n\nTx: "
                        + tx + "\n\nRx: " + rx + "\n\n";

                    // When tx equals the expected text, as with certificate chunks, the stripped
                    // comparison details are left out of the message.
                    if(tx != matchResponse)
                    {
                        ErrorMsg += "-----------------------\n\nMatch: " + mRSpaceless + "\n\nStripped Rx: " + rxStripped + "\n\n----------------------";
                    }

                    MyMessageBox.Show(ErrorMsg);

                    return false;
                }

                return true;
            }
            catch(Exception ex)
            {
                return false;
            }
        }
        



        private void SendCR()
        {
            WriteASCIIAndGetResponse("\r", interCharDelay, postWriteDelay, postReadDelay);
        }




        /// <summary>
        /// Clears the port buffers so leftover bytes aren't taken for this reply, writes the text
        /// as ASCII and waits postWriteDelay. It then reads byte by byte until a TimeoutException
        /// or end of stream, so the wait for a reply rests on the port's read timeout. The result
        /// is cut at the first NUL character, then postReadDelay is slept.
        /// </summary>
        private string WriteASCIIAndGetResponse(string ascii, int interCharDelay, int postWriteDelay, int postReadDelay)
        {

            Console.WriteLine("\n----------------------\n\nTx: " + ascii);


            Define.ModbusMaster.RTUfunctions.ClearSerialPortBuffers();

            var buf = System.Text.ASCIIEncoding.ASCII.GetBytes(ascii);

            Define.ModbusMaster.RTUfunctions.sp.BaseStream.Write(System.Text.ASCIIEncoding.ASCII.GetBytes(ascii), 0, ascii.Length);

            Thread.Sleep(postWriteDelay);

            string retVal = "";

            while(true)
            {
                int oneByte = -1;
                try
                {
                    oneByte = Define.ModbusMaster.RTUfunctions.sp.BaseStream.ReadByte(); 
                }
                catch(TimeoutException ex)
                {
                    break;
                }
                
                if(oneByte == -1)
                    break;


                retVal += ASCIIEncoding.ASCII.GetString(new byte[1] { (byte)oneByte });
            }

            Console.WriteLine("Rx: " + retVal);

            int xInd = retVal.IndexOf('\0');

            if(xInd > -1)
                retVal = retVal.Substring(0, xInd);

            Thread.Sleep(postReadDelay);

            return retVal;
        }




        #endregion
    }
}
