using System;
using System.Collections.Generic;
using System.Text;

namespace Define.Utilities
{
    /// <summary>
    /// Conversions between device register words and values. A 32-bit value takes two registers,
    /// the low word first ([0] = low, [1] = high).
    /// </summary>
    public static class MyConvert
    {
        public static short U16_to_S16(ushort value) { return unchecked((short)value); }
        public static ushort S16_to_U16(short value) { return unchecked((ushort)value); }
        public static sbyte U8_to_S8(byte value) { return unchecked((sbyte)value); }
        public static byte S8_to_U8(sbyte value) { return unchecked((byte)value); }

        public static uint TwoU16s_to_U32(ushort[] words)
        {
            return (uint)words[0] | ((uint)words[1] << 16);
        }

        public static int TwoU16s_to_S32(ushort[] words)
        {
            return unchecked((int)TwoU16s_to_U32(words));
        }

        public static float TwoU16s_to_Float(ushort[] words)
        {
            return BitConverter.ToSingle(BitConverter.GetBytes(TwoU16s_to_U32(words)), 0);
        }

        public static ushort[] U32_to_TwoU16s(uint value)
        {
            return new ushort[] { (ushort)(value & 0xFFFF), (ushort)(value >> 16) };
        }

        public static ushort[] S32_to_TwoU16s(int value)
        {
            return U32_to_TwoU16s(unchecked((uint)value));
        }

        public static ushort[] Float_to_TwoU16s(float value)
        {
            return U32_to_TwoU16s(BitConverter.ToUInt32(BitConverter.GetBytes(value), 0));
        }

        /// <summary>
        /// A signed 24-bit value: the low word holds bits 0-15, the high word bits 16-23.
        /// </summary>
        public static ushort[] S24_to_TwoU16s(int value)
        {
            uint u = unchecked((uint)value) & 0xFFFFFF;
            return new ushort[] { (ushort)(u & 0xFFFF), (ushort)(u >> 16) };
        }

        /// <summary>
        /// Two characters a register, the first in the high byte; an odd length pads the last low byte with 0.
        /// </summary>
        public static List<ushort> Text_to_Int(string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text ?? "");
            List<ushort> regs = new List<ushort>();
            for (int i = 0; i < bytes.Length; i += 2)
                regs.Add((ushort)((bytes[i] << 8) | (i + 1 < bytes.Length ? bytes[i + 1] : 0)));
            return regs;
        }

        /// <summary>
        /// "a.b.c.d" into two registers, the first holding a.b (a in the high byte). False when the text is no IPv4 address.
        /// </summary>
        public static bool IPv4StringToTwoU16s(string ip, ref ushort[] words)
        {
            string[] parts = (ip ?? "").Split('.');
            byte[] b = new byte[4];
            if (parts.Length != 4)
                return false;
            for (int i = 0; i < 4; i++)
                if (!byte.TryParse(parts[i], out b[i]))
                    return false;
            words = new ushort[] { (ushort)((b[0] << 8) | b[1]), (ushort)((b[2] << 8) | b[3]) };
            return true;
        }

        public static string TwoU16sToIPv4String(ushort[] words)
        {
            return (words[0] >> 8) + "." + (words[0] & 0xFF) + "." + (words[1] >> 8) + "." + (words[1] & 0xFF);
        }

        /// <summary>
        /// 'A' (or 'a') is 1, 'B' is 2 ... 'Z' is 26.
        /// </summary>
        public static int LetterToNumber(char letter)
        {
            return char.ToUpperInvariant(letter) - 'A' + 1;
        }

        /// <summary>
        /// 1 is "A", 26 is "Z", 27 is "AA".
        /// </summary>
        public static string NumberToLetters(int number)
        {
            string letters = "";
            while (number > 0)
            {
                number--;
                letters = (char)('A' + number % 26) + letters;
                number /= 26;
            }
            return letters;
        }

        public static string Decimal_to_Base(int value, int toBase)
        {
            return Convert.ToString(value, toBase);
        }

        public static decimal CelciusToFahrenheit(decimal celcius) { return celcius * 9 / 5 + 32; }
        public static decimal FahrenheitToCelcius(decimal fahrenheit) { return (fahrenheit - 32) * 5 / 9; }
        public static decimal CelciusToFahrenheit_NoOffset(decimal celcius) { return celcius * 9 / 5; }
        public static decimal FahrenheitToCelcius_NoOffset(decimal fahrenheit) { return fahrenheit * 5 / 9; }
    }
}
