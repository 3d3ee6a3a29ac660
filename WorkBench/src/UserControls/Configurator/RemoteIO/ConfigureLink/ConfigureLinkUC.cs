/*
 * Runs a wizard that sets up the remote I/O link between a Control Room unit and a Field unit. The
 * wired (RS485) path goes from LoadWired through the Modbus page to the Yes/No page. The LAN path
 * goes from LoadLAN through a background read of the control's XPort settings and the LAN settings
 * page to the same Yes/No page. Both paths then write the control unit in bgwWriteControl. If a
 * field update was chosen, the control's serial number is saved and the user moves the programming
 * cable to the field unit, which is checked and written in bgwWriteField. The user then moves the
 * cable back, and the wizard closes only if the serial number matches the control's. The worker
 * threads and the page handlers share linkType, portSett, updateField, the two XPortDataClass
 * objects and the saved serial numbers. UndoRemoteIOConfig uses a second instance, shown in a
 * modal dialog, to put a LAN-linked control back into Modbus slave mode.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using WorkBench.DataClasses;
using System.ComponentModel;
using Define.ModbusMaster;
using System.Threading;
using Define.ProductInfo;
using Define.UICommon;
using Define.Utilities;

namespace WorkBench.UserControls.Configurator.RemoteIO.ConfigureLink
{
    public partial class ConfigureLinkUC : UserControl
    {
        /// <summary>
        /// Set only in UndoRemoteIOConfig, to the second instance shown in the restore dialog;
        /// bgwRestoreLAN_RunWorkerCompleted closes that instance's container, not this one's.
        /// </summary>
        ConfigureLinkUC configureLink; //Used to store the object reference of myself so that I can call methods from the events
        /// <summary>
        /// RS485 selects the wired path; any other value takes the LAN path in the Back handler and
        /// both write workers. Set it before calling SetupTitleImages or starting either path.
        /// </summary>
        public RemIO_LinkType linkType = RemIO_LinkType.NULL; //specified at UI creation

        public ReadingWriting readingWriting = new ReadingWriting();
        ConnectFieldPrompt connectFieldPrompt = new ConnectFieldPrompt();
        ConnectFieldYesNo connectFieldYesNo = new ConnectFieldYesNo();
        ModbusSetup modbusSetup = new ModbusSetup();
        CloudLANSettings cloudLANSettings = new CloudLANSettings();

        /// <summary>
        /// xportData_Control is filled by bgwReadControl, edited on the LAN page and written back
        /// to the control; xportData_Field is built from it in the Connect handler before the field
        /// write.
        /// </summary>
        XPortDataClass xportData_Control = new XPortDataClass(), xportData_Field = new XPortDataClass();
        /// <summary>
        /// Filled from the Modbus page on Next; the RS485 branches of both write workers write it
        /// to port 2.
        /// </summary>
        byte portSett = 0;
        /// <summary>
        /// Copied from the Yes radio button when Next is clicked; after a good control write it
        /// decides between moving on to the field unit and closing.
        /// </summary>
        bool updateField = false;

        /// <summary>
        /// Each DoWork talks to the device off the UI thread; each RunWorkerCompleted handler
        /// changes pages once the device work is done.
        /// </summary>
        BackgroundWorker bgwReadControl = new BackgroundWorker(), bgwWriteControl = new BackgroundWorker(), bgwWriteField = new BackgroundWorker(), bgwRestoreLAN = new BackgroundWorker();

        public bool badControlReconnection = false;//used when restoring LAN settings to the control module

        /// <summary>
        /// Adds handlers to the page types' static events; Dispose removes the same handlers, so
        /// every live instance receives page clicks until it is disposed.
        /// </summary>
        public ConfigureLinkUC()
        {
            InitializeComponent();

            ModbusSetup.NextClicked += new EventHandler(ModbusSetup_NextClicked);
            ModbusSetup.CancelClicked += new EventHandler(CancelClicked_Close);

            CloudLANSettings.NextClicked += new EventHandler(CloudLANSettings_NextClicked);
            CloudLANSettings.CancelClicked += new EventHandler(CancelClicked_Close);

            ConnectFieldYesNo.NextClicked += new EventHandler(ConnectFieldYesNo_NextClicked);
            ConnectFieldYesNo.BackClicked += new EventHandler(ConnectFieldYesNo_BackClicked);
            ConnectFieldYesNo.CancelClicked += new EventHandler(CancelClicked_Close);

            ConnectFieldPrompt.ConnectClicked += new EventHandler(ConnectFieldPrompt_ConnectClicked);
            ConnectFieldPrompt.CancelClicked += new EventHandler(ConnectFieldPrompt_CancelClicked);


            bgwReadControl.DoWork += new DoWorkEventHandler(bgwReadControl_DoWork);
            bgwReadControl.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwReadControl_RunWorkerCompleted);

            bgwWriteControl.DoWork += new DoWorkEventHandler(bgwWriteControl_DoWork);
            bgwWriteControl.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwWriteControl_RunWorkerCompleted);

            bgwWriteField.DoWork += new DoWorkEventHandler(bgwWriteField_DoWork);
            bgwWriteField.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwWriteField_RunWorkerCompleted);

            bgwRestoreLAN.DoWork += new DoWorkEventHandler(bgwRestoreLAN_DoWork);
            bgwRestoreLAN.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwRestoreLAN_RunWorkerCompleted);

        }

        /// <summary>
        /// Cancel on the cable-swap prompt still checks whether the unit now connected is the
        /// original control, so the caller can tell from badControlReconnection whether the link
        /// back to the control is good.
        /// </summary>
        void ConnectFieldPrompt_CancelClicked(object sender, EventArgs e)
        {
            badControlReconnection = false;

            //Check to make sure connection to ZEN16 is established
            if (!ValidateConnectionToZen16("Field " + Statix.device.modelName)) badControlReconnection = true;

            //Compare serial number
            string serialNumber = "";
            if (!badControlReconnection)
            {
                Device.ReadSerialNumber(ref serialNumber);
            }
            // If the connection check failed, serialNumber stays empty. Unless controlSerialNumber
            // is also empty, this comparison leaves the flag true.
            if (serialNumber != controlSerialNumber)
            {
                badControlReconnection = true;
            }

            // The control is expected to sit two levels below a FormContainer; the cast throws
            // InvalidCastException if it does not.
            FormContainer parentForm = (FormContainer)this.Parent.Parent;
            parentForm.Close();
        }

        /// <summary>
        /// Back returns to whichever page came before the Yes/No page: the Modbus page for RS485,
        /// the LAN settings page for both LAN types.
        /// </summary>
        void ConnectFieldYesNo_BackClicked(object sender, EventArgs e)
        {
            if (linkType == RemIO_LinkType.RS485)
                UIHelper.GenLoadUCWithUC(modbusSetup, false, this);
            else
                UIHelper.GenLoadUCWithUC(cloudLANSettings, false, this);
        }

        void CancelClicked_Close(object sender, EventArgs e)
        {
            FormContainer parentForm = (FormContainer)this.Parent.Parent;
            parentForm.Close();
        }

        /// <summary>
        /// Call after linkType is set. The Modbus page's title is not changed here.
        /// </summary>
        public void SetupTitleImages()
        {
            //Set the global title dialog
            string titlePicName = "";
            switch (linkType)
            {
                case RemIO_LinkType.RS485:
                    titlePicName = "title_Dialog_Wired.png";
                    break;
                case RemIO_LinkType.CLOUD_LAN:
                    titlePicName = "title_Dialog_CloudLAN.png";
                    break;
                case RemIO_LinkType.WIRELESS_LAN:
                    titlePicName = "title_Dialog_Wireless.png";
                    break;
            }
            // NULL, or any type not listed above, leaves the titles as they are.
            if (titlePicName == "")
                return;
            Panel pnlTop1 = cloudLANSettings.pnlTitle, pnlTop3 = connectFieldPrompt.pnlTitle, pnlTop4 = connectFieldYesNo.pnlTitle;
            // One Image is loaded from disk and shared by all four panels. Image.FromFile throws
            // if the file is missing.
            readingWriting.pnlTitle.BackgroundImage = pnlTop1.BackgroundImage = pnlTop3.BackgroundImage = pnlTop4.BackgroundImage = System.Drawing.Image.FromFile(Statix.filePath_RemoteIO + titlePicName);
        }

        #region Wired
        public void LoadWired(Device configData)
        {
            badControlReconnection = false;

            modbusSetup.LoadUI(configData);

            UIHelper.GenLoadUCWithUC(modbusSetup, false, this);
        }

        void ModbusSetup_NextClicked(object sender, EventArgs e)
        {
            // portSett is taken now so that the write worker and the field write use the value the
            // user confirmed.
            modbusSetup.GetSettFromUI(ref portSett);

            // The choice is reset to No on each visit, so the field step runs only if Yes is
            // picked on this pass.
            connectFieldYesNo.radUpdateField_No.Checked = true;
            connectFieldYesNo.UpdateLabels_Wired();
            UIHelper.GenLoadUCWithUC(connectFieldYesNo, false, this);
        }

        void ConnectFieldYesNo_NextClicked(object sender, EventArgs e)
        {
            updateField = connectFieldYesNo.radUpdateField_Yes.Checked;


            readingWriting.UpdateDescription("Updating Control " + Statix.device.modelName + "... Please wait.");
            UIHelper.GenLoadUCWithUC(readingWriting, false, this);
            bgwWriteControl.RunWorkerAsync();
        }
        #endregion


        #region LAN
        /// <summary>
        /// LAN entry point: the control is read first so the settings page opens on its current
        /// values.
        /// </summary>
        public void LoadLAN()
        {
            badControlReconnection = false;

            readingWriting.UpdateDescription("Reading your current configuration... Please wait.");
            UIHelper.GenLoadUCWithUC(readingWriting, false, this);
            bgwReadControl.RunWorkerAsync();
        }

        void bgwReadControl_DoWork(object sender, DoWorkEventArgs e)
        {
            // A fresh object on each read keeps values from an earlier run from carrying over. If
            // bridging or Connect fails, the page opens on default values.
            xportData_Control = new XPortDataClass();

            //fill xportData and portSett
            if (Statix.device.SetXPortBridging() && Statix.device.Connect())
            {
                Statix.device.ReadRTU(ref xportData_Control, true);
            }

            // The bridge is removed even when bridging or Connect failed. The control side passes
            // master mode here and in the write, while the field write and the restore pass slave
            // mode.
            Statix.device.RemovePort1To3Bridge(Port.Mode.MB_RTU_MASTER);
        }

        void bgwReadControl_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //LoadUI
            cloudLANSettings.LoadUIFromDataClass(xportData_Control);

            UIHelper.GenLoadUCWithUC(cloudLANSettings, false, this);
        }

        void CloudLANSettings_NextClicked(object sender, EventArgs e)
        {
            // ContainerControl.Validate raises the validation events of the focused control; false
            // keeps the user on the settings page.
            if (Validate())
            {
                //Save UI
                cloudLANSettings.SaveUIToDataClass(ref xportData_Control);

                connectFieldYesNo.radUpdateField_No.Checked = true;
                // This slaveIP later becomes the field unit's static address.
                connectFieldYesNo.UpdateLabels_LAN(xportData_Control.slaveIP);
                UIHelper.GenLoadUCWithUC(connectFieldYesNo, false, this);
            }
        }

        void bgwWriteControl_DoWork(object sender, DoWorkEventArgs e)
        {

            // RS485 writes portSett to port 2. LAN writes through the XPort bridge, and && stops
            // at the first failing step while the bridge is still removed.
            if (linkType == RemIO_LinkType.RS485)
            {
                //write modbus master/slave settings
                e.Result = Statix.device.GetPortUsingNum(2).WritePortSettings(portSett);
            }
            else
            {
                //WRITE XPORT SETTINGS TO CONTROL UNIT
                e.Result = Statix.device.SetXPortBridging() && Statix.device.Connect() && Statix.device.Write_RTU(xportData_Control, true);
                Statix.device.RemovePort1To3Bridge(Port.Mode.MB_RTU_MASTER);
            }


            // The fixed pause runs on the worker thread, so the UI stays responsive while the unit
            // settles.
            Thread.Sleep(2000);//reset
        }

        /// <summary>
        /// controlSerialNumber is read after a good control write when a field update is chosen.
        /// All three checks against it rely on that read.
        /// </summary>
        string controlSerialNumber = "", fieldSerialNumber = "";
        void bgwWriteControl_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A failed write goes back to the page before it, whose Next tries again.
            if (e.Error != null || !(bool)e.Result)
            {
                MyMessageBox.Show("Error: Unsuccessful write to the Control Room " + Statix.device.modelName, MyMessageBox.Icons.CROSS);
                UIHelper.GenLoadUCWithUC(connectFieldYesNo, false, this);
            }
            else if (updateField)
            {
                //Read in serial number from Control
                Device.ReadSerialNumber(ref controlSerialNumber);

                // Closed so the cable can be moved; ValidateConnectionToZen16 opens the link again
                // on Connect.
                TcpRtuWrap.CloseConnections();


                // False makes the next Connect take the field-unit branch.
                connectFieldPrompt.isControlZEN16 = false;
                connectFieldPrompt.UpdateDescription("Unplug the programming cable from the Control Room " + Statix.device.modelName +
                    " and connect it to the Field " + Statix.device.modelName + ".\n\nThen click 'Connect'.");
                UIHelper.GenLoadUCWithUC(connectFieldPrompt, false, this);
            }
            else
            {
                FormContainer parentForm = (FormContainer)this.Parent.Parent;
                parentForm.Close();
            }
        }


        /// <summary>
        /// isControlZEN16 selects the step: true means the cable should be back on the control,
        /// false means it should be on the field unit.
        /// </summary>
        void ConnectFieldPrompt_ConnectClicked(object sender, EventArgs e)
        {
            if (connectFieldPrompt.isControlZEN16)//Reverting back to original LAN settings
            {
                //Check to make sure connection to ZEN16 is established
                if (!ValidateConnectionToZen16("Control Room " + Statix.device.modelName)) return;

                //Compare serial number
                string serialNumber = "";
                Device.ReadSerialNumber(ref serialNumber);
                // On a mismatch the prompt stays, so the user can plug in the right unit and press
                // Connect again.
                if (serialNumber != controlSerialNumber)
                {
                    MyMessageBox.Show("Error: The discovered device's serial number does not match the original Control Room " + Statix.device.modelName, MyMessageBox.Icons.CROSS);
                }
                else
                {
                    FormContainer parentForm = (FormContainer)this.Parent.Parent;
                    parentForm.Close();
                }
            }
            else//Final step of link configuration
            {

                //Check to make sure connection to ZEN16 is established
                if (!ValidateConnectionToZen16("Field " + Statix.device.modelName)) return;

                //Serial number of the field unit does not match
                Device.ReadSerialNumber(ref fieldSerialNumber);
                // A serial number equal to the control's means the cable was not moved; the prompt
                // stays for another try.
                if (fieldSerialNumber == controlSerialNumber)
                {
                    MyMessageBox.Show("Error: The discovered device's serial number is the same as the Control Room " + Statix.device.modelName, MyMessageBox.Icons.CROSS);
                }
                else
                {
                    readingWriting.UpdateDescription("Updating Field " + Statix.device.modelName + "... Please wait.");
                    UIHelper.GenLoadUCWithUC(readingWriting, false, this);

                    if (linkType != RemIO_LinkType.RS485)
                    {
                        //Assign static ip and turn off DHCP
                        xportData_Field.ipAssignmentType = IPAssignmentType.STATIC;

                        //Assign ip
                        xportData_Field.ipAdd = xportData_Control.slaveIP;

                        //if control was static IP, copy default gateway and subnet mask
                        if (xportData_Control.ipAssignmentType == IPAssignmentType.STATIC)
                        {
                            xportData_Field.defaultGateway = xportData_Control.defaultGateway;
                            xportData_Field.subnetmask = xportData_Control.subnetmask;
                        }
                        //if control was DHCP, set default gateway and subnet mask to 0.0.0.0 and 255.255.255.0
                        else
                        {
                            xportData_Field.defaultGateway = "0.0.0.0";
                            xportData_Field.subnetmask = "255.255.255.0";
                        }

                        xportData_Field.isMaster = false;//Turn off master mode so that slaveListUC settings are saved on reset
                    }

                    // For RS485 the XPort data is not used; the worker writes portSett instead.
                    bgwWriteField.RunWorkerAsync();
                }
            }
        }



        /// <summary>
        /// Checks the connection to the Zen16 controller
        /// </summary>
        /// <returns></returns>
        bool ValidateConnectionToZen16(string name)
        {
            // The device passes only if the link opens (a baud check for RTU or programming-port
            // links, a TCP/RTU open otherwise), it answers as a WorkBench device, and its type is
            // a Zen. Each failure shows an error naming the unit and returns false.
            StampProductInfo productInfo = new StampProductInfo();

            //Check to make sure connection to ZEN16 is established
            if (!((TcpRtuWrap.conType == ConType.RTU || TcpRtuWrap.conType == ConType.PROG_PORT) ? RTUfunctions.CheckBaud(TcpRtuWrap.baud, 222, true, false) : TcpRtuWrap.OpenConnections(false)) || !WorkBench.ComClasses.Config_ReadWrites.TestForWorkBenchDevices(ref productInfo) || !Define.ProductInfo.ProductInfo.IsZen(productInfo.deviceType))
            {
                MyMessageBox.Show("Error: Unsuccessful connection to the " + name, MyMessageBox.Icons.CROSS);
                return false;
            }
            else
            {
                int portNum = 0;
                Device.ReadConnectedPort(ref portNum);
                // The device must report port 3, the programming port named in the message; any
                // other port fails the check.
                if (portNum != 3)
                {
                    MyMessageBox.Show("Error: Connection has not been made through the programming port", MyMessageBox.Icons.CROSS);

                    return false;
                }
                else
                    return true;
            }
        }

        /// <summary>
        /// Example: RS485 uses port 2, so the macro file name ends in " - Port 2"; a LAN link uses
        /// port 1.
        /// </summary>
        void bgwWriteField_DoWork(object sender, DoWorkEventArgs e)
        {
            //Port 2 for wired data networks
            //Port 1 for LAN data networks
            int portNum = linkType == RemIO_LinkType.RS485 ? 2 : 1;

            // &= on bool does not short-circuit, so every later write is still tried after one
            // fails, and the result is true only if all succeed.
            bool written = Statix.device.GetPortUsingNum(portNum).WriteStationIDForPort(1);

            //Macros
            string macroFileName = Statix.stMacroMatch_RemIOField + " - " + "Port " + portNum;
            written &= TcpRtuWrap.WriteTextRegisters(macroFileName, WorkBench.RegMaps.RegMap_Zen16.customMacro);

            if (linkType == RemIO_LinkType.RS485)
            {
                written &= Statix.device.GetPortUsingNum(portNum).WritePortSettings(portSett);
                Thread.Sleep(1500); //delay needed to make sure that the port register is written (Win7 bottleneck issue)
            }
            else
            {
                //WRITE XPORT SETTINGS TO FIELD UNIT
                if (Statix.device.SetXPortBridging() && Statix.device.Connect())
                {
                    // The field write passes false where the control write passed true, and uses
                    // the Field data object.
                    written &= Statix.device.Write_RTU(xportData_Field, false);
                    // Unlike the control read, the bridge is removed here only when bridging and
                    // Connect succeeded.
                    Statix.device.RemovePort1To3Bridge(Port.Mode.MB_RTU_SLAVE);
                    Thread.Sleep(2000);
                }
                else
                    written = false;
            }
            e.Result = written;
        }

        void bgwWriteField_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Closed on success and on failure, because either way the next step asks the user to
            // move the cable.
            TcpRtuWrap.CloseConnections();

            // A failed write leaves the prompt for the field unit, whose Connect tries again.
            if (e.Error != null || !(bool)e.Result)
            {
                MyMessageBox.Show("Error: Unsuccessful write to the Field " + Statix.device.modelName, MyMessageBox.Icons.CROSS);
                UIHelper.GenLoadUCWithUC(connectFieldPrompt, false, this);
                return;
            }

            // True makes the next Connect check for the original control's serial number before
            // the wizard closes.
            connectFieldPrompt.isControlZEN16 = true;
            connectFieldPrompt.UpdateDescription("Unplug the programming cable from the Field " + Statix.device.modelName +
                " and connect it to the Control Room " + Statix.device.modelName + ".\n\nThen click 'Finish' to complete link setup and reestablish connection the Control Room " + Statix.device.modelName + ".");
            UIHelper.GenLoadUCWithUC(connectFieldPrompt, false, this);
        }
        #endregion


        #region Reset To Default LAN
        /// <summary>
        /// Sets the control back to Modbus slave through the bridge. No result is reported, and the
        /// completion handler closes the dialog either way.
        /// </summary>
        void bgwRestoreLAN_DoWork(object sender, DoWorkEventArgs e)
        {
            //WRITE XPORT SETTINGS TO CONTROL UNIT
            if (Statix.device.SetXPortBridging() && Statix.device.Connect())
            {
                Statix.device.SetToModbusSlave();
            }
            Statix.device.RemovePort1To3Bridge(Port.Mode.MB_RTU_SLAVE);
        }

        void bgwRestoreLAN_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the outer instance, whose FormShown handler started the worker;
            // configureLink is the inner instance, so this closes the restore dialog.
            FormContainer parentForm = (FormContainer)configureLink.Parent.Parent;
            parentForm.Close();
        }

        private void RestoreLANSettings()
        {
            //Connect to the control module through COM
            bgwRestoreLAN.RunWorkerAsync();
        }
        #endregion

        /// <summary>
        /// Uses the link type stored on the device, not this control's linkType. For LAN types,
        /// ShowDialog blocks while the dialog's shown event starts the restore and its completion
        /// closes the dialog.
        /// </summary>
        public void UndoRemoteIOConfig()
        {
            //Only change the settings back if the data was originally a LAN configuration
            RemIO_LinkType linkTypeLast = Statix.device.remIOData.linkType;
            if (linkTypeLast == RemIO_LinkType.CLOUD_LAN || linkTypeLast == RemIO_LinkType.WIRELESS_LAN)
            {
                configureLink = new ConfigureLinkUC();

                //Load the form to the progress bar
                string picName = "";
                switch (linkTypeLast)
                {
                    case RemIO_LinkType.RS485:
                        picName = "title_Dialog_Wired.png";
                        break;
                    case RemIO_LinkType.CLOUD_LAN:
                        picName = "title_Dialog_CloudLAN.png";
                        break;
                    case RemIO_LinkType.WIRELESS_LAN:
                        picName = "title_Dialog_Wireless.png";
                        break;
                }
                if (picName != "")
                {
                    configureLink.readingWriting.pnlTitle.BackgroundImage = System.Drawing.Image.FromFile(Statix.filePath_RemoteIO + picName);
                }
                // The progress page goes into the new instance before the container is built
                // around it.
                UIHelper.GenLoadUCWithUC(configureLink.readingWriting, false, configureLink);

                FormContainer form = new FormContainer(configureLink, false);
                form.FormShown += new EventHandler(FormContainer_FormShown);
                form.UpdateTitle("Restoring Settings");

                configureLink.readingWriting.UpdateDescription("Restoring LAN settings back to default");



                form.ShowDialog();
                form.Dispose();
            }

            // Example: CLOUD_LAN or WIRELESS_LAN gives port 1, RS485 gives port 2, and NULL keeps
            // -1, which skips the rewrite.
            int portNum = -1;//store the unwired port number in this for resending station ID and link mode at the end
            if (linkTypeLast == RemIO_LinkType.RS485)
                portNum = 2;
            else if (linkTypeLast == RemIO_LinkType.CLOUD_LAN)
                portNum = 1;
            else if (linkTypeLast == RemIO_LinkType.WIRELESS_LAN)
                portNum = 1;
            if (portNum != -1)
            {
                //Need to rewrite these because their setting write has been restored
                Port port = Statix.device.GetPortUsingNum(portNum);
                // Station ID 1 and slave mode are written again after any restore, including for
                // RS485, which has no dialog step.
                port.WriteStationIDForPort(1);
                port.WritePortMode(Port.Mode.MB_RTU_SLAVE);
            }
        }

        void FormContainer_FormShown(object sender, EventArgs e)
        {
            RestoreLANSettings();
        }

        public bool wiredModbusSetupAltered = false;
    }
}
