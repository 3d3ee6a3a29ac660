using System;

using Define.ModbusMaster;
using Define.Utilities;

namespace WorkBench.DataClasses
{
    /// <summary>
    /// Converts from the normal dataType to a System.Converted that the console understands.  
    /// Then passed the data off to modbus for writing.    
    /// Is a hidden layer that facilitates converting from one data type to another and then trying to write.
    /// </summary>
    public class DeviceProperty_Underlying<T>
    {
        /// <summary>
        /// Typed cache of one device register value; ReadValue fills it from the device and
        /// WriteValue sends it back.
        /// </summary>
        public T value;                                     //local copy of the data stored at the modbus address
        private int registerAddress = -1;                   //cached version of the modbus registerAddress
        public int regAdd { get { return registerAddress; } }
        public int stringLength = 0;                        //The length of the string held in the property  (user entered)

        /// <summary>
        /// Constructor for non-string properties
        /// </summary>
        /// <param name="registerAddress">Modbus address</param>
        public DeviceProperty_Underlying(int registerAddress) 
        {
            this.registerAddress = registerAddress;
        }
        /// <summary>
        /// Constructor for string properties
        /// </summary>
        /// <param name="registerAddress">Modbus address</param>
        /// <param name="stringLength">String length of this property</param>
        public DeviceProperty_Underlying(int registerAddress, int stringLength)
        {
            this.registerAddress = registerAddress;
            this.stringLength = stringLength;
        }

        /// <summary>
        /// This should really be called convert and assign.  
        /// Used by the ReadValue() function.
        /// </summary>
        private void SetValue(object val)   { this.value = (T)(System.Convert.ChangeType(val, typeof(T))); }
        /// <summary>
        /// Returns false on a failed read and leaves value as it was. Types outside the handled
        /// list are still read, but value does not change.
        /// </summary>
        public bool ReadValue()
        {
            ushort[] regVal = null;

            if (typeof(T) == typeof(string))
            {
                string str = "";
                // stringLength is given in characters and halved to get a register count, e.g. 16
                // characters read 8 registers. An odd length rounds down.
                if (!TcpRtuWrap.ReadTextRegisters(registerAddress, stringLength / 2, ref str))
                { return false; }
                SetValue(str);
            }
            else //Everything else
            {
                int regLength = 1;  //The length of the register block

                // 32-bit types take two consecutive registers; all the other types take one.
                if (typeof(T) == typeof(uint) || typeof(T) == typeof(int) || typeof(T) == typeof(float))
                {
                    regLength = 2;
                }

                if (!TcpRtuWrap.ReadRegisterBlock(ref regVal, registerAddress, regLength))
                {
                    return false;
                }

                if (typeof(T) == typeof(byte))          //1Byte unsigned
                {
                    // Keeps only the low byte of the register.
                    SetValue((byte)regVal[0]);
                }
                else if (typeof(T) == typeof(sbyte))    //1Byte   signed
                {
                    // The low byte is reinterpreted as signed, e.g. a register value of 0xFF gives
                    // -1.
                    SetValue(MyConvert.U8_to_S8((byte)regVal[0]));            
                }
                else if (typeof(T) == typeof(ushort))   //2Byte unsigned
                {
                    SetValue(regVal[0]);                
                }
                else if (typeof(T) == typeof(short))    //2Byte   signed
                {
                    SetValue(MyConvert.U16_to_S16(regVal[0]));           
                }
                else if (typeof(T) == typeof(uint))     //4Byte unsigned
                {
                    SetValue(MyConvert.TwoU16s_to_U32(regVal));        
                }
                else if (typeof(T) == typeof(int))      //4Byte   signed
                {
                    SetValue(MyConvert.TwoU16s_to_S32(regVal));         
                }
                else if (typeof(T) == typeof(float))    //4Byte floating point
                {
                    SetValue(MyConvert.TwoU16s_to_Float(regVal));
                }
            }

            return true;
        }
        public bool WriteValue()
        {
            // Strings are written with their current length, not stringLength.
            if (typeof(T) == typeof(string))
            {
                if (!TcpRtuWrap.WriteTextRegisters(value.ToString(), registerAddress))
                { return false; }
            }
            else
            {
                ushort[] regVal = null;

                if (typeof(T) == typeof(byte))              //1Byte unsigned
                { regVal = new ushort[1] { System.Convert.ToByte(value) }; }
                else if (typeof(T) == typeof(sbyte))        //1Byte   signed
                { regVal = new ushort[1] { MyConvert.S8_to_U8(System.Convert.ToSByte(value)) }; }
                else if (typeof(T) == typeof(ushort))       //2Byte unsigned
                { regVal = new ushort[1] { System.Convert.ToUInt16(value) }; }
                else if (typeof(T) == typeof(short))        //2Byte   signed
                { regVal = new ushort[1] { MyConvert.S16_to_U16(System.Convert.ToInt16(value)) }; }
                else if (typeof(T) == typeof(uint))         //4Byte unsigned
                { regVal = MyConvert.U32_to_TwoU16s(System.Convert.ToUInt32(value)); }
                else if (typeof(T) == typeof(int))          //4Byte   signed
                { regVal = MyConvert.S32_to_TwoU16s(System.Convert.ToInt32(value)); }
                else if (typeof(T) == typeof(float))        //4Byte floating point
                { regVal = MyConvert.Float_to_TwoU16s(System.Convert.ToSingle(value)); }

                // Types outside the handled list leave regVal null, so nothing is written but true
                // is still returned.
                if (regVal != null)
                {
                    if (!TcpRtuWrap.WriteRegisterBlock(registerAddress, regVal.Length, regVal))
                    { return false; }
                }
            }

            return true;
        }

    }
}
