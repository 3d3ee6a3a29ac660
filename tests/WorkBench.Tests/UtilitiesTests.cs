/*
 * Pins the conversions between numbers, text and addresses and 16-bit register words. 32-bit
 * values split low word first, and signed types wrap through their two's-complement bit patterns.
 * Text packs two characters per word with the first in the high byte, and IPv4 text becomes two
 * words. Other tests cover channel letters, bit helpers, decimal-place formatting and the file
 * logger's enable switch.
 */
using System.IO;
using System.Windows.Forms;
using Define;
using Define.Utilities;
using Xunit;

namespace WorkBench.Tests
{
    public class UtilitiesTests
    {
        [Fact]
        public void ThirtyTwoBitValuesTakeTheLowWordFirst()
        {
            // 0x12345678 splits into low word 0x5678, followed by high word 0x1234.
            Assert.Equal(new ushort[] { 0x5678, 0x1234 }, MyConvert.U32_to_TwoU16s(0x12345678));
            Assert.Equal(-2, MyConvert.TwoU16s_to_S32(MyConvert.S32_to_TwoU16s(-2)));
            // -2 is 0xFFFFFFFE in 32 bits, so the low word is 0xFFFE and the high word is 0xFFFF.
            Assert.Equal(new ushort[] { 0xFFFE, 0xFFFF }, MyConvert.S32_to_TwoU16s(-2));
            Assert.Equal(12.5f, MyConvert.TwoU16s_to_Float(MyConvert.Float_to_TwoU16s(12.5f)));
            // -1 in 24 bits is 0xFFFFFF, so the high word holds only 0xFF.
            Assert.Equal(new ushort[] { 0xFFFF, 0xFF }, MyConvert.S24_to_TwoU16s(-1));
        }

        [Fact]
        public void SignedRegistersWrap()
        {
            Assert.Equal(-1, MyConvert.U16_to_S16(0xFFFF));
            // short.MinValue has the bit pattern 0x8000.
            Assert.Equal(0x8000, MyConvert.S16_to_U16(short.MinValue));
            Assert.Equal(-128, MyConvert.U8_to_S8(0x80));
            Assert.Equal(0xFF, MyConvert.S8_to_U8(-1));
        }

        [Fact]
        public void TextPutsTheFirstCharacterInTheHighByteAndPadsOddLengths()
        {
            // 'A', 'B' and 'C' are 0x41, 0x42 and 0x43; the odd third character gets a zero low
            // byte.
            Assert.Equal(new ushort[] { 0x4142, 0x4300 }, MyConvert.Text_to_Int("ABC").ToArray());
        }

        [Fact]
        public void IPv4AddressRoundTripsAndBadTextIsRefused()
        {
            ushort[] words = null;
            Assert.True(MyConvert.IPv4StringToTwoU16s("192.168.1.20", ref words));
            // 192, 168, 1 and 20 are 0xC0, 0xA8, 0x01 and 0x14, packed two octets per word with
            // the first octet high.
            Assert.Equal(new ushort[] { 0xC0A8, 0x0114 }, words);
            Assert.Equal("192.168.1.20", MyConvert.TwoU16sToIPv4String(words));
            // Both three octets and an octet above 255 make it return false.
            Assert.False(MyConvert.IPv4StringToTwoU16s("192.168.1", ref words));
            Assert.False(MyConvert.IPv4StringToTwoU16s("192.168.1.300", ref words));
        }

        [Fact]
        public void ChannelLettersAndNumbers()
        {
            Assert.Equal("A", MyConvert.NumberToLetters(1));
            // Numbering runs from 1; after the 26 single letters, 27 becomes "AA".
            Assert.Equal("AA", MyConvert.NumberToLetters(27));
            Assert.Equal(3, MyConvert.LetterToNumber('C'));
        }

        [Fact]
        public void BitHelpersChangeOnlyTheirBit()
        {
            ushort reg = 0x0010;
            Helper.SetBit(1, ref reg);
            Helper.ClearBit(4, ref reg);
            // 0x0010 with bit 1 set is 0x0012, and clearing bit 4 leaves 0x0002.
            Assert.Equal(0x0002, reg);
            uint wide = 0;
            Helper.SetBit(31, ref wide);
            Assert.True(Helper.IsBitSet(31, wide));
            Assert.False(Helper.IsBitSet(30, wide));
            // 15 is 17 in octal, written as a backslash followed by three octal digits.
            Assert.Equal("\\017", Helper.EncodeOctalString(15));
        }

        [Fact]
        public void DecimalPlacesAndMasks()
        {
            // With 2 decimal places, the point goes two digits from the right: "12345" becomes
            // "123.45".
            Assert.Equal("123.45", Helper.FormatValStringWithDP("12345", 2));
            Assert.Equal("0.00", Helper.GetFormatString(2));
            Assert.Equal(24, Helper.MaskToCIDR("255.255.255.0"));
            // Text that is not a mask yields 0 rather than throwing.
            Assert.Equal(0, Helper.MaskToCIDR("not a mask"));
            NumericUpDown num = new NumericUpDown();
            Helper.SetupNumControlForDP(num, 2, -32768L, 32767L);
            // The raw limits are divided by 100 for 2 decimal places: -32768 becomes -327.68 and
            // 32767 becomes 327.67.
            Assert.Equal(-327.68m, num.Minimum);
            Assert.Equal(327.67m, num.Maximum);
        }

        [Fact]
        public void LoggingAppendsALineOnlyWhenEnabled()
        {
            string file = Path.GetTempFileName();
            Logging.SetupLogFile(file);
            Logging.LogToFile("not written");
            // GetTempFileName creates an empty file, so a length of 0 proves nothing was written
            // while logging was disabled.
            Assert.Equal(0, new FileInfo(file).Length);
            Logging.loggingEnabled = true;
            Logging.LogToFile("written");
            Logging.loggingEnabled = false;
            Assert.True(new FileInfo(file).Length > 0);
            File.Delete(file);
        }
    }
}
