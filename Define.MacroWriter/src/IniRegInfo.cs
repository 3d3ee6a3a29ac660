using System;
using System.Collections.Generic;
using System.IO;

namespace Define.MacroWriter
{
    /// <summary>
    /// Stores (in a Plain Old C# Object way ie no behavior or complex setters) the information (address and type) of ini map registers.
    /// </summary>
    public class IniRegInfo
    {
        /// <summary>
        /// the type of register (not the same as the macro upload type RegType).
        /// </summary>
        public IniRegType regType;

        /// <summary>
        /// Adam map reference.
        /// </summary>
        public string asciiAddress = "";

        /// <summary>
        /// Modbus address.
        /// </summary>
        public string modbusAddress = "";

        /// <summary>
        /// Some ini file registers are read only, this boolean reveals this.
        /// </summary>
        public bool isReadOnly = false;

        /// <summary>
        /// Some ini file registers are write only, this boolean reveals this.
        /// </summary>
        public bool isWriteOnly = false;

        /// <summary>
        /// create an instance of this object.
        /// </summary>
        public IniRegInfo() { }

        /// <summary>
        /// Loads a file with the provided path and on success, returns a List of IniRegInfo classes. 
        /// Comments are ignored. Lines are expected to be tab delimited; lines that cannot be parsed are skipped.
        /// Register types starting with B are ignored.
        /// _R following an enum value indicates isReadOnly = true.
        /// _W following an enum value indicates isWriteOnly = true.
        /// </summary>
        /// <param name="path">the location of the ini file.</param>
        /// <returns></returns>
        public static List<IniRegInfo> ProcessFile(string path)
        {
            // A missing or unreadable file is swallowed and produces an empty list rather than an
            // exception.
            List<IniRegInfo> ret = new List<IniRegInfo>();
            var lines = new string[] { };
            try
            {
                lines = File.ReadAllLines(path);
            }
            catch { }

            foreach (string line in lines)
            {
                try
                {
                    var trimmedLine = line.Trim();
                    if (trimmedLine.Length < 1) { continue; }
                    var firstChar = trimmedLine[0];
                    // Lines starting with '#' are comments.
                    if (firstChar == '#') { continue; }
                    var splits = trimmedLine.Split('\t');
                    // Lines without a tab yield a single field and are skipped. Space-delimited
                    // lines therefore drop out here or later fail in Enum.Parse.
                    if (splits.Length < 2) { continue; }

                    IniRegInfo thisReg = new IniRegInfo();
                    // Both addresses start out equal; AlterWithAsciiToModbusMap may later replace
                    // the Modbus address.
                    thisReg.asciiAddress = thisReg.modbusAddress = splits[0].Trim();
                    var regType = splits[1].Trim();
                    // A lone "B" is not skipped by this check; it goes on to Enum.Parse.
                    if (regType.Length > 1 && regType[0] == 'B') { continue; } //there are many, unhandled b types
                    // The suffix is only checked on names longer than three characters, so a short
                    // name such as "U_R" keeps its suffix.
                    if (regType.Length > 3)
                    {
                        var postFix = regType.Substring(regType.Length - 2, 2);
                        bool postFixProcessed = false;
                        if (postFix == "_R") { postFixProcessed = true; thisReg.isReadOnly = true; }
                        else if (postFix == "_W") { postFixProcessed = true; thisReg.isWriteOnly = true; }
                        if (postFixProcessed)
                        {
                            regType = regType.Substring(0, regType.Length - 2); //remove postFix
                        }
                    }

                    // Parsing ignores case. An unknown name throws, and the catch below drops that
                    // line.
                    thisReg.regType = (IniRegType)Enum.Parse(
                        typeof(IniRegType),
                        regType,
                        true);
                    // Duplicate addresses are all kept; nothing removes repeats.
                    ret.Add(thisReg);
                }
                catch (Exception)
                {
                } //throws an error when the line is space delimited
            }

            return ret;
        }

        /// <summary>
        /// Some ini file registers can have more than one macro register types. This is an attempt to map it to one of Macro upload types.
        /// </summary>
        /// <param name="iniRegType"></param>
        /// <returns></returns>
        public static RegType GetMacroRegTypeFromIniRegType(IniRegType iniRegType)
        {
            switch (iniRegType)
            {
                case IniRegType.U_8: return RegType.INT8;
                case IniRegType.S_8: return RegType.INT8;
                case IniRegType.O_8: return RegType.OCTAL;

                case IniRegType.U_16: return RegType.INT16;
                case IniRegType.S_16: return RegType.INT16;

                case IniRegType.S_24: return RegType.INT24;

                case IniRegType.U_32: return RegType.INT32;
                case IniRegType.S_32: return RegType.INT32;

                case IniRegType.F_32: return RegType.F32;

                case IniRegType.L_8_T: return RegType.TXT;
                case IniRegType.L_32_T: return RegType.TXT;
            }

            // Any type not listed above maps to NULL, which GetValuesForModbusWrite sizes as two
            // words per value but never fills.
            return RegType.NULL;
        }

        /// <summary>
        /// The contents of an ini map file do not always have the same relationship between Adam reference registers and Modbus registers. 
        /// This reads a tab delimited map file and replaces the Modbus address of each register whose Adam reference is listed there.
        /// </summary>
        /// <param name="asciiToModbusMapFilePath"></param>
        /// <param name="allIniRegInfo"></param>
        public static void AlterWithAsciiToModbusMap(string asciiToModbusMapFilePath, ref List<IniRegInfo> allIniRegInfo)
        {
            // With an empty list the map file is never opened.
            if (allIniRegInfo.Count < 1) { return; }
            var lines = new string[] { };
            try
            {
                // A missing or unreadable map file leaves every address unchanged.
                lines = File.ReadAllLines(asciiToModbusMapFilePath);
            }
            catch { }

            foreach (string line in lines)
            {
                try
                {
                    var trimmedLine = line.Trim();
                    if (trimmedLine.Length < 1) { continue; }
                    var firstChar = trimmedLine[0];
                    if (firstChar == '#') { continue; }
                    var splits = trimmedLine.Split('\t');
                    if (splits.Length < 2) { continue; }

                    var asciiAddress = splits[0].Trim();
                    var modbusAddress = splits[1].Trim();

                    // Only the first entry with a matching Adam reference is updated. If the map
                    // lists the same reference more than once, the later line wins.
                    for (int i = 0; i < allIniRegInfo.Count; i++)
                    {
                        var thisInfo = allIniRegInfo[i];
                        if (thisInfo.asciiAddress == asciiAddress)
                        {
                            thisInfo.modbusAddress = modbusAddress;
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
