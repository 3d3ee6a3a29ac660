/*
 * Keeps a copy of device register values for the local and remote sides and moves them through
 * TcpRtuWrap register-block calls. Eight DeviceProperty fields go into the base class's
 * allProperties list. application, linkType, linkStatus and the bool arrays are handled by
 * separate register calls. ReadAllData reads the properties, writes and reads back a 16-entry
 * table, then loads application and link type. WriteDataIfAltered compares this instance with a
 * reference copy, writes what differs, and reconfigures serial ports when the port choice changes.
 * ReadRemoteIO_LinkStatus and ReadRemoteIO_Status are separate polls, and each method returns
 * false at the first failed call with earlier steps already done.
 */
using System.Collections.Generic;
using System.Linq;
using Define.ModbusMaster;
using Define.Utilities;
using WorkBench.RegMaps;

namespace WorkBench.DataClasses
{
    public class RemIOData : BaseDataClass
    {
        /// <summary>
        /// Value read from device during the read (non blocking) stage.
        /// </summary>
        public int linkStatus = 0;

        /// <summary>
        /// Value read from device during the read (blocking) stage and also updated when user configures it.
        /// </summary>
        public int application = 1;
        /// <summary>
        /// Stays NULL until ReadAllData loads it from the second macro-aux register;
        /// WriteDataIfAltered writes it back as that same second register.
        /// </summary>
        public RemIO_LinkType linkType = RemIO_LinkType.NULL;
        /// <summary>
        /// These six short properties and the two byte properties below are the only entries this
        /// class adds to allProperties, so base-class property reads and writes cover just these
        /// eight.
        /// </summary>
        public DeviceProperty<short> localAux = new DeviceProperty<short>(5120);
        public DeviceProperty<short> local_R1toR2 = new DeviceProperty<short>(5122);
        public DeviceProperty<short> local_R1toR16 = new DeviceProperty<short>(5123);

        public DeviceProperty<short> remoteAux = new DeviceProperty<short>(5121);
        public DeviceProperty<short> remote_R1toR2 = new DeviceProperty<short>(5131);
        public DeviceProperty<short> remote_R1toR16 = new DeviceProperty<short>(5132);

        /// <summary>
        /// Its value is compared against the reference copy in WriteDataIfAltered and passed to
        /// GetPortUsingNum to pick the port that becomes the RTU master.
        /// </summary>
        public DeviceProperty<byte> serialPort = new DeviceProperty<byte>(11240);

        public DeviceProperty<byte> remoteStationID = new DeviceProperty<byte>(11239);

        /// <summary>
        /// Array lengths match the bit positions ReadRemoteIO_Status tests: 4 and 2 for the _16
        /// arrays, 16 for the _RIO arrays.
        /// </summary>
        public bool[] arrbool_LocalDI_16 = new bool[4];
        public bool[] arrbool_LocalRelay_16 = new bool[2];

        public bool[] arrbool_LocalDI_RIO = new bool[16];
        public bool[] arrbool_LocalRelay_RIO = new bool[16];

        public bool[] arrbool_RemoteDI_16 = new bool[4];
        public bool[] arrbool_RemoteRelay_16 = new bool[2];

        public bool[] arrbool_RemoteDI_RIO = new bool[16];
        public bool[] arrbool_RemoteRelay_RIO = new bool[16];

        /////////////////////////////////////////////////

        public RemIOData() : base()
        {
            PopulateAllProperties_Base();
        }

        protected override void PopulateAllProperties_Base()
        {
            // Both the local and remote groups are added here, so a reference copy's list lines up
            // with this one in the same order.
            allProperties.AddRange(new IDeviceProperty[] { localAux, local_R1toR2, local_R1toR16,
                                                           remoteAux, remote_R1toR2, remote_R1toR16,
                                                           serialPort, remoteStationID });
        }

        /// <summary>
        /// A failure at any stage returns false at once; properties read or registers written
        /// before that point are not rolled back.
        /// </summary>
        public bool ReadAllData()
        {
            //////////////////////////////////////// all properties
            if( !ReadAllProperties() ) {
                return false;
            }

            //////////////////////////////////////// relay register table to user entries

            int currReg_Macro_Relay = 315;

            ushort[] ushortarr_Macro_Relay_State = new ushort[16];

            // Fills the table with odd register numbers two apart: i = 0 gives 315, i = 1 gives
            // 317, and i = 15 gives 345.
            for (int i = 0; i < 16; i++)
            {
                ushortarr_Macro_Relay_State[i] = (ushort)currReg_Macro_Relay;

                ///////////////////////////////////

                currReg_Macro_Relay += 2;
            }

            // write block of 16 values
            if( !TcpRtuWrap.WriteRegisterBlock(4631, 16, ushortarr_Macro_Relay_State) ) {
                return false;
            }

            // read block of 16 values back
            ushort[] ushortarr_UserEntry = null;

            if( !TcpRtuWrap.ReadRegisterBlock(ref ushortarr_UserEntry, 4631, 16) ) {
                return false;
            }

            //////////////////////////////////////// application and link type

            ushort[] ushortarr_MacroAux = null;

            // Reads two registers: element 0 becomes application and element 1 becomes linkType,
            // the same order WriteDataIfAltered writes them in.
            if( !TcpRtuWrap.ReadRegisterBlock(ref ushortarr_MacroAux, RegMap_Zen16.macroAux_16bit, 2) ) {
                return false;
            }

            application = (int)ushortarr_MacroAux[0];
            // A C# enum cast does not check its value, so a register value with no matching
            // RemIO_LinkType member is still stored.
            linkType = (RemIO_LinkType)ushortarr_MacroAux[1];

            return true;
        }

        protected override void PostReadProcessing()
        {
        }

        /// <param name="remIO_Reference">data in user entry tool</param>
        public bool WriteDataIfAltered(RemIOData remIO_Reference, Device configData)
        {
            //////////////////////////////////////// application and link type, no properties

            if( ( ( remIO_Reference.application != application ) ||
                  ( remIO_Reference.linkType != linkType ) ) &&
                !TcpRtuWrap.WriteRegisterBlock(RegMap_Zen16.macroAux_16bit, 2, new ushort[] { (ushort)application, (ushort)linkType }) ) {

                // Reached only when application or linkType differs from the reference and the
                // two-register write fails; short-circuit && skips the write when both match.
                return false;
            }

            //////////////////////////////////////// specific property logic

            if( remIO_Reference.serialPort.value != serialPort.value ) {

                //////////////////////////////////// set new port to master

                Port newMasterPort = configData.GetPortUsingNum(serialPort.value);

                // The new port is made RTU master with station ID 100 before the old port is
                // touched, so a failure here leaves the old port and all properties unwritten.
                if( !newMasterPort.WritePortMode(Port.Mode.MB_RTU_MASTER) ) {
                    return false;
                }
                
                if( !newMasterPort.WriteStationIDForPort(100) ) {
                    return false;
                }

                //////////////////////////////////// set old port to slave

                int oldMasterPortNum = remIO_Reference.serialPort.value;

                // Only a previous port number of 1 or 2 is set back to RTU slave with station ID
                // 1; any other previous value skips this step.
                if( oldMasterPortNum == 1 || oldMasterPortNum == 2)
                {
                    Port oldMasterPort = configData.GetPortUsingNum(oldMasterPortNum);

                    if (!oldMasterPort.WritePortMode(Port.Mode.MB_RTU_SLAVE))
                    {
                        return false;
                    }

                    if (!oldMasterPort.WriteStationIDForPort(1))
                    {
                        return false;
                    }
                }
            }

            // Runs whether or not the port changed; its result becomes the method's result once
            // the hand-written steps above have succeeded.
            return WritePropertiesIfDifferentOrForced(remIO_Reference.allProperties);
        }

        protected override void PreWriteProcessing(List<IDeviceProperty> allProperties_Reference)
        {
        }

        /////////////////////////////////////////////////

        public bool ReadRemoteIO_LinkStatus()
        {
            ushort[] ushortarr_LinkStatus = null;

            // Reads the single register 11339; on failure linkStatus keeps its previous value.
            if( !TcpRtuWrap.ReadRegisterBlock(ref ushortarr_LinkStatus, 11339, 1) ) {
                return false;
            }
            linkStatus = ushortarr_LinkStatus[0];

            return true;
        }

        /// <summary>
        /// Reads four local and four remote single registers, then unpacks bits from each into the
        /// bool arrays.
        /// </summary>
        public bool ReadRemoteIO_Status()
        {
            // macro
            int currReg_Macro_DI_16 = 4107;
            int currReg_Macro_Relay_16 = 8204;
            int currReg_Macro_DI_RIO = 4102;
            int currReg_Macro_Relay_RIO = 4098;

            // remote reading macro
            int currReg_RemoteReadMacro_DI_R1 = 5140;
            int currReg_RemoteReadMacro_Relay_R1 = 5149;
            int currReg_RemoteReadMacro_DI_Rio = 5141;
            int currReg_RemoteReadMacro_Relay_Rio = 5150;

            // New arrays are assigned before any read, so references a caller already holds keep
            // the old values. Unpacking starts only after all eight reads succeed, so a failed
            // read leaves every array all false.
            arrbool_LocalDI_16 = new bool[4];
            arrbool_LocalRelay_16 = new bool[2];

            arrbool_LocalDI_RIO = new bool[16];
            arrbool_LocalRelay_RIO = new bool[16];

            arrbool_RemoteDI_16 = new bool[4];
            arrbool_RemoteRelay_16 = new bool[2];

            arrbool_RemoteDI_RIO = new bool[16];
            arrbool_RemoteRelay_RIO = new bool[16];

            //////////////////////////////////////// read all statuses from Modbus

            ushort[] ushortarr_Macro_DI_16Status = null;
            ushort[] ushortarr_Macro_RelayStatus_16 = null;

            ushort[] ushortarr_Macro_DIStatus = null;
            ushort[] ushortarr_Macro_RelayStatus = null;

            ushort[] ushortarr_RemoteRead_DI_16Status = null;
            ushort[] ushortarr_RemoteRead_RelayStatus_16 = null;
            ushort[] ushortarr_RemoteRead_DIStatus = null;
            ushort[] ushortarr_RemoteRead_RelayStatus = null;

            // macro
            if (!TcpRtuWrap.ReadRegisterBlock(ref ushortarr_Macro_DI_16Status, currReg_Macro_DI_16, 1))
            {
                return false;
            }

            if (!TcpRtuWrap.ReadRegisterBlock(ref ushortarr_Macro_RelayStatus_16, currReg_Macro_Relay_16, 1))
            {
                return false;
            }

            if (!TcpRtuWrap.ReadRegisterBlock(ref ushortarr_Macro_DIStatus, currReg_Macro_DI_RIO, 1))
            {
                return false;
            }

            if (!TcpRtuWrap.ReadRegisterBlock(ref ushortarr_Macro_RelayStatus, currReg_Macro_Relay_RIO, 1))
            {
                return false;
            }

            // remote
            if (!TcpRtuWrap.ReadRegisterBlock(ref ushortarr_RemoteRead_DI_16Status, currReg_RemoteReadMacro_DI_R1, 1))
            {
                return false;
            }

            if (!TcpRtuWrap.ReadRegisterBlock(ref ushortarr_RemoteRead_RelayStatus_16, currReg_RemoteReadMacro_Relay_R1, 1))
            {
                return false;
            }

            if (!TcpRtuWrap.ReadRegisterBlock(ref ushortarr_RemoteRead_DIStatus, currReg_RemoteReadMacro_DI_Rio, 1))
            {
                return false;
            }

            if (!TcpRtuWrap.ReadRegisterBlock(ref ushortarr_RemoteRead_RelayStatus, currReg_RemoteReadMacro_Relay_Rio, 1))
            {
                return false;
            }

            //////////////////////////////////////// populate bool arrays
            for (int i = 0; i < 4; i++)
            {
                // Only positions 0 to 3 are tested for this register, and 0 to 1 for the relay
                // register below, so any higher bits are ignored for the _16 arrays.
                arrbool_LocalDI_16[i] = Helper.IsBitSet(i, (uint)ushortarr_Macro_DI_16Status[0]);
            }

            for (int i = 0; i < 2; i++)
            {
                arrbool_LocalRelay_16[i] = Helper.IsBitSet(i, (uint)ushortarr_Macro_RelayStatus_16[0]);
            }

            for (int i = 0; i < 16; i++)
            {
                // The _RIO arrays test all 16 positions of their register.
                arrbool_LocalDI_RIO[i] = Helper.IsBitSet(i, (uint)ushortarr_Macro_DIStatus[0]);
            }

            for (int i = 0; i < 16; i++)
            {
                arrbool_LocalRelay_RIO[i] = Helper.IsBitSet(i, (uint)ushortarr_Macro_RelayStatus[0]);
            }

            /////////////////////

            for (int i = 0; i < 4; i++)
            {
                // The remote arrays use the same layout as the local ones, taken from registers
                // 5140, 5149, 5141 and 5150.
                arrbool_RemoteDI_16[i] = Helper.IsBitSet(i, (uint)ushortarr_RemoteRead_DI_16Status[0]);
            }

            for (int i = 0; i < 2; i++)
            {
                arrbool_RemoteRelay_16[i] = Helper.IsBitSet(i, (uint)ushortarr_RemoteRead_RelayStatus_16[0]);
            }

            for (int i = 0; i < 16; i++)
            {
                arrbool_RemoteDI_RIO[i] = Helper.IsBitSet(i, (uint)ushortarr_RemoteRead_DIStatus[0]);
            }

            for (int i = 0; i < 16; i++)
            {
                arrbool_RemoteRelay_RIO[i] = Helper.IsBitSet(i, (uint)ushortarr_RemoteRead_RelayStatus[0]);
            }

            return true;
        }
    } // end class
}
