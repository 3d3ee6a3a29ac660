using System;
using uShort = System.UInt16;
using Define.Utilities;
using System.Collections.Generic;
using System.Text;

namespace Define.MacroWriter
{
    /// <summary>
    /// Contains all the info about a register address and the value(s) written/read to/from that address
    /// </summary>
    public class WriteInfo
    {
        /// <summary>
        /// the hexadecimal representation of the register address
        /// </summary>
        public string registerAddress;

        /// <summary>
        /// the type of value(s) stored at this address (or if it's a macro that needs to be decoded)
        /// </summary>
        public RegType registerType = RegType.NULL;

        /// <summary>
        /// the value(s) stored at this address
        /// </summary>
        public List<string> values = new List<string>();

        /// <summary>
        /// Initializes an instance of this class
        /// </summary>
        public WriteInfo() { }

        /// <summary>
        /// Initializes a new instance of a {@link WriteInfo}
        /// </summary>
        /// <param name="registerType">the type of data at that address</param>
        /// <param name="registerAddress">the address</param>
        /// <param name="valuesCsvCollection">the value(s) for the address, which will be parsed</param>
        public WriteInfo(RegType registerType, string registerAddress, string valuesCsvCollection)
        {
            this.registerAddress = registerAddress;

            // check to see if this is actually an octal-type value
            if (registerType == RegType.INT8)
            {
                // A leading zero on a value longer than one character marks it as octal, so "017"
                // is treated as OCTAL while "0" alone stays INT8. An empty string throws here.
                if (valuesCsvCollection.Substring(0, 1) == "0" && valuesCsvCollection.Length != 1)
                {
                    registerType = RegType.OCTAL;
                }
            }

            this.registerType = registerType;

            // MACRO values are split on commas and blank entries are dropped, so "1,,2," yields
            // two values.
            if (registerType == RegType.MACRO)
            {
                string[] valueArray = valuesCsvCollection.Split(',');
                for (int i = 0; i < valueArray.Length; i++)
                {
                    if (valueArray[i].Trim() != "")
                    {
                        this.values.Add(valueArray[i].Trim());
                    }
                }
            }
            else if (registerType == RegType.TXT)
            {
                //assuming quoted
                this.values.Add(valuesCsvCollection.Substring(1, valuesCsvCollection.Length - 2));
            }
            else
            {
                this.values.Add(valuesCsvCollection);
            }
        }

        /// <summary>
        /// Returns a list numeric values as ushorts to write to the {@link ModbusMaster}. Conversions happen, as necessary, within this method.
        /// </summary>
        /// <returns>the representation of the value(s) to write to the modbus device.</returns>
        public ushort[] GetValuesForModbusWrite()
        {
            int modbusVals_length = (this.values.Count);
            // INT24, INT32, F32 and NULL take two registers per value. NULL gets room for two
            // words but no branch fills it, so it returns zeros.
            if ((this.registerType == RegType.INT24) || this.registerType == RegType.NULL || this.registerType == RegType.F32 || this.registerType == RegType.INT32)
            {
                modbusVals_length = (this.values.Count * 2);
            }
            ushort[] modbusVals = new ushort[modbusVals_length];

            for (int i = 0; i < this.values.Count; i++)
            {
                string thisVal = this.values[i];
                if (this.registerType == RegType.MACRO)
                {
                    // MACRO values must already fit an unsigned 16-bit word, or the conversion
                    // throws.
                    modbusVals[i] = Convert.ToUInt16(thisVal);
                    continue;
                }

                if (this.registerType == RegType.INT8)
                {
                    Int16 val = Convert.ToInt16(thisVal);
                    // Negative INT8 values go through S8_to_U8; values below -128 wrap when cast
                    // to sbyte.
                    modbusVals[i] = (val < 0) ? MyConvert.S8_to_U8((sbyte)val) : (uShort)val;
                    continue;
                }

                if (this.registerType == RegType.OCTAL)
                {
                    // The octal digits are read as decimal text and left-padded to three
                    // characters. For example, "017" becomes "17", then "017", and gives
                    // (0<<6)|(1<<3)|7 = 15. More than three digits make the difference negative,
                    // so only the first three digits are kept.
                    string newVal = Convert.ToInt32(thisVal).ToString();
                    int diff = 3 - newVal.Length;
                    if (diff != 0)
                    {
                        for (int j = 0; j < diff; j++) { newVal = "0" + newVal; }
                    }
                    int first = int.Parse(newVal.Substring(0, 1));
                    int sec = int.Parse(newVal.Substring(1, 1));
                    int third = int.Parse(newVal.Substring(2, 1));

                    // The byte cast drops bits above 8, so a first digit above 3 loses its high
                    // bit.
                    byte val = (byte)((first << 6) | (sec << 3) | third);
                    modbusVals[i] = val;

                    continue;
                }

                if (this.registerType == RegType.INT16)
                {
                    long val = Convert.ToInt64(thisVal);
                    // Negative values wrap into two's complement form, for example -1 becomes
                    // 65535. Values outside the 16-bit range truncate silently.
                    uShort newVal = (val < 0) ? (uShort)(65536 - (val * -1)) : (uShort)val;
                    modbusVals[i] = newVal;

                    continue;
                }

                if (this.registerType == RegType.INT24)
                {
                    int val = Convert.ToInt32(thisVal);
                    uShort[] newVal = MyConvert.S24_to_TwoU16s(val);
                    modbusVals[(i * 2) + 0] = newVal[0];
                    modbusVals[(i * 2) + 1] = newVal[1];

                    continue;
                }

                if (this.registerType == RegType.INT32)
                {
                    long val = Convert.ToInt64(thisVal);
                    // Negative values wrap to their 32-bit two's complement form, for example -2
                    // becomes 4294967294.
                    uint newVal = (val < 0) ? (uint)(4294967296 - (val * -1)) : (uint)val;
                    // GetBytes follows the machine's byte order, so on little-endian hardware the
                    // word named MS actually holds the low 16 bits. The words are written low word
                    // first.
                    uShort val_MSRegContents = BitConverter.ToUInt16(BitConverter.GetBytes(newVal), 0);
                    uShort val_LSRegContents = BitConverter.ToUInt16(BitConverter.GetBytes(newVal), 2);
                    modbusVals[(i * 2) + 0] = val_MSRegContents;
                    modbusVals[(i * 2) + 1] = val_LSRegContents;

                    continue;
                }

                if (this.registerType == RegType.F32)
                {
                    // F32 uses the same word order as INT32: the bytes at offset 0 are written to
                    // the first register.
                    byte[] vals = BitConverter.GetBytes(Convert.ToSingle(thisVal));
                    uShort val_MSRegContents = BitConverter.ToUInt16(vals, 0);
                    uShort val_LSRegContents = BitConverter.ToUInt16(vals, 2);
                    modbusVals[(i * 2) + 0] = val_MSRegContents;
                    modbusVals[(i * 2) + 1] = val_LSRegContents;

                    continue;
                }
            }

            return modbusVals;
        }
    }
}
