/*
 * Holds an XPort's network settings and moves them to and from the device over Modbus through
 * TcpRtuWrap. ReadPort1IPSettings fills the address, mask and gateway fields from register pairs
 * and infers whether the address is static or dynamic; the copy constructor and cidr work from
 * those fields. DisableMacros and EnableMacros toggle the base and custom macros according to the
 * shared Statix.device settings. RunXppCommand wraps one XPortProComms action between entering and
 * exiting its command line.
 */
using System;

using Define.Utilities;

namespace WorkBench.DataClasses
{
    public class XPortDataClass
    {
        /// <summary>
        /// Stays NONE until ReadPort1IPSettings sets it, and GetIPStateAsString reports NONE as
        /// "Unknown".
        /// </summary>
        public IPAssignmentType ipAssignmentType = IPAssignmentType.NONE;
        public string ipAdd = "";
        public string defaultGateway = "";
        public string subnetmask = "";
        public string mac = "";
        public bool isMaster = false;
        public string slaveIP = "";

        /// <summary>
        /// Recomputed from subnetmask on every access, so it follows any later change to the mask
        /// string.
        /// </summary>
        public int cidr { get { return Helper.MaskToCIDR(subnetmask); } }


        public XPortDataClass()
        {
        }

        /// <summary>
        /// Copies every field except mac, which keeps its initial empty value in the new object.
        /// </summary>
        public XPortDataClass(XPortDataClass xportData)
        {
            ipAssignmentType = xportData.ipAssignmentType;
            ipAdd = xportData.ipAdd;
            defaultGateway = xportData.defaultGateway;
            subnetmask = xportData.subnetmask;

            isMaster = xportData.isMaster;
            slaveIP = xportData.slaveIP;
        }

        public string GetIPStateAsString()
        {
            switch (ipAssignmentType)
            {
                case IPAssignmentType.DYNAMIC: return "Dynamic";
                case IPAssignmentType.STATIC: return "Static";
                default: break;
            }
            return "Unknown";
        }

        /// <summary>
        /// Each of the three values spans two registers, read in the order address, mask, gateway.
        /// A failed read returns false at once, leaving the fields already read updated and the
        /// rest unchanged.
        /// </summary>
        public bool ReadPort1IPSettings()
        {
            ushort[] ans = null;

            //Read the Ip Address
            if (!Define.ModbusMaster.TcpRtuWrap.ReadRegisterBlock(ref ans, WorkBench.RegMaps.RegMap_Zen16.xport_IPv4_Address, 2))
            { return false; }
            ipAdd = MyConvert.TwoU16sToIPv4String(ans);
            ipAssignmentType = (ipAdd == "0.0.0.0") ? IPAssignmentType.DYNAMIC : IPAssignmentType.STATIC;

            //Read the Ip Subnet Mask
            if (!Define.ModbusMaster.TcpRtuWrap.ReadRegisterBlock(ref ans, WorkBench.RegMaps.RegMap_Zen16.xport_IPv4_Mask, 2))
            { return false; }
            // ans is reused, and each ReadRegisterBlock call replaces it through the ref
            // parameter.
            subnetmask = MyConvert.TwoU16sToIPv4String(ans);

            //Read the Ip DefaultGateway
            if (!Define.ModbusMaster.TcpRtuWrap.ReadRegisterBlock(ref ans, WorkBench.RegMaps.RegMap_Zen16.xport_IPv4_Gateway, 2))
            { return false; }
            defaultGateway = MyConvert.TwoU16sToIPv4String(ans);

            return true;
        }

        /// <summary>
        /// Disable the XPort Macro for devices that have one.
        /// </summary>
        /// <returns>True if the writes are successful</returns>
        public bool DisableMacros()
        {
            ushort[] regVal = null;

            //Disable base macro
            if (Statix.device.baseMacro == BaseMacro.XPORT_PRO)
            {
                // Writing 0xAA to macroDisable turns the base macro off; EnableMacros writes 0 to
                // the same register.
                if (!Define.ModbusMaster.TcpRtuWrap.WriteRegisterBlock(RegMaps.RegMap_Zen16.macroDisable, 1, new ushort[1] { 0xAA }))
                {
                    return false;
                }
            }

            //Disable custome macro (ex. mega connector with nodelink on chip)
            if (Statix.device.customMacroType != CustomMacro.NONE)
            {
                // A custom macro is switched by a read-modify-write of modelRegister, so only bit
                // 4 changes and the other bits are written back as read.
                if (!Define.ModbusMaster.TcpRtuWrap.ReadRegisterBlock(ref regVal, RegMaps.RegMap_Zen16.modelRegister, 1))
                {
                    return false;
                }
                // Setting bit 4 disables the custom macro; EnableMacros clears the same bit. For
                // example, 0x0003 becomes 0x0013.
                Helper.SetBit(4, ref regVal[0]);
                if (!Define.ModbusMaster.TcpRtuWrap.WriteRegisterBlock(RegMaps.RegMap_Zen16.modelRegister, 1, regVal))
                {
                    return false;
                }
            }

            // If the custom-macro step fails, the base-macro write may already have taken effect,
            // because neither step is undone.
            return true;
        }

        /// <summary>
        /// Enable the XPort Macro for devices that have one.
        /// </summary>
        /// <returns>True if the writes are successful</returns>
        public bool EnableMacros()
        {
            ushort[] regVal = null;

            //Enable base macro
            if (Statix.device.baseMacro == BaseMacro.XPORT_PRO)
            {
                // 0xAA in the register disables the base macro (DisableMacros); 0 lifts it.
                if (!Define.ModbusMaster.TcpRtuWrap.WriteRegisterBlock(RegMaps.RegMap_Zen16.macroDisable, 1, new ushort[1] { 0 }))
                {
                    return false;
                }
            }

            //Enable custome macro (ex. mega connector with nodelink on chip)
            if (Statix.device.customMacroType != CustomMacro.NONE)
            {
                if (!Define.ModbusMaster.TcpRtuWrap.ReadRegisterBlock(ref regVal, RegMaps.RegMap_Zen16.modelRegister, 1))
                {
                    return false;
                }
                // Clears only bit 4 and keeps the other bits; for example, 0x0013 becomes 0x0003.
                Helper.ClearBit(4, ref regVal[0]);
                if (!Define.ModbusMaster.TcpRtuWrap.WriteRegisterBlock(RegMaps.RegMap_Zen16.modelRegister, 1, regVal))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Run an XPort Pro command.  Works for Certificate, static and dynamic IPs.
        /// </summary>
        /// <param name="action">IPAcion to perform</param>
        /// <param name="data">Data needed by the action being performed</param>
        public bool RunXppCommand(XPortProComms.Action action, object data = null)
        {
            XPortProComms xppComms = new XPortProComms();
            // If the command line cannot be entered, no action runs and ExitXPortProCLI is not
            // called.
            if (!xppComms.EnterXPortProCLI())
            {
                Console.WriteLine("Error entering xport pro cli");
                return false;
            }

            bool CommandSuccessful = xppComms.PerformAction(action, data);
            // Runs whether or not the action succeeded, and its outcome does not affect the
            // returned value.
            xppComms.ExitXPortProCLI();

            return CommandSuccessful;
        }

        private string GetErrorMessageFromAction(XPortProComms.Action action)
        {
            switch (action)
            {
                case XPortProComms.Action.CERT: return "Error writing certificate.";
                case XPortProComms.Action.DYNAMIC: return "Error setting dynamic IP.";
                case XPortProComms.Action.STATIC: return "Error setting static IP.";
            }
            // Actions not listed above fall back to a generic setup error.
            return "Error setting up XPort Pro.";
        }
        private string GetSuccessMessageFromAction(XPortProComms.Action action)
        {
            switch (action)
            {
                case XPortProComms.Action.CERT: return "Certificate successfully written.";
                case XPortProComms.Action.DYNAMIC: return "Dynamic IP successfully set.";
                // STATIC reports the general setup message rather than one that names the static
                // IP.
                case XPortProComms.Action.STATIC: return "Successfully set up XPort Pro";
            }
            return "Error: Unknown action.";
        }
    }
}
