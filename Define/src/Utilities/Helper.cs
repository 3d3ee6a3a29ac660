using System;
using System.Configuration;
using System.Globalization;
using System.Windows.Forms;

namespace Define.Utilities
{
    /// <summary>
    /// Bit, number-format and control helpers shared by the parts.
    /// </summary>
    public static class Helper
    {
        public static void SetBit(int bit, ref ushort value) { value = (ushort)(value | (1 << bit)); }
        public static void SetBit(int bit, ref uint value) { value |= (1u << bit); }
        public static void SetBit(int bit, ref int value) { value |= (1 << bit); }

        public static void ClearBit(int bit, ref ushort value) { value = (ushort)(value & ~(1 << bit)); }
        public static void ClearBit(int bit, ref uint value) { value &= ~(1u << bit); }
        public static void ClearBit(int bit, ref int value) { value &= ~(1 << bit); }

        public static bool IsBitSet(int bit, long value)
        {
            return ((value >> bit) & 1) == 1;
        }

        /// <summary>
        /// The byte as a backslash and three octal digits: 8 gives \010.
        /// </summary>
        public static string EncodeOctalString(byte value)
        {
            return "\\" + Convert.ToString(value, 8).PadLeft(3, '0');
        }

        /// <summary>
        /// Places the decimal point dp digits from the right of an integer string: ("12345", 2) gives "123.45".
        /// </summary>
        public static string FormatValStringWithDP(string val, int dp)
        {
            decimal d;
            if (dp <= 0 || !decimal.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                return val;
            for (int i = 0; i < dp; i++)
                d /= 10;
            return d.ToString(GetFormatString(dp), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A format string that shows dp decimal places: 0 gives "0", 2 gives "0.00".
        /// </summary>
        public static string GetFormatString(int dp)
        {
            return dp > 0 ? "0." + new string('0', dp) : "0";
        }

        public static void GetMinMax(int[] vals, ref int min, ref int max)
        {
            min = int.MaxValue;
            max = int.MinValue;
            foreach (int v in vals)
            {
                if (v < min) min = v;
                if (v > max) max = v;
            }
        }

        public static void InvalidateAndRefreshControl(this Control control)
        {
            control.Invalidate(true);
            control.Refresh();
        }

        /// <summary>
        /// The prefix length of a dotted subnet mask: "255.255.255.0" gives 24. A mask that is not four numbers gives 0.
        /// </summary>
        public static int MaskToCIDR(string mask)
        {
            string[] parts = (mask ?? "").Split('.');
            if (parts.Length != 4)
                return 0;
            int cidr = 0;
            foreach (string part in parts)
            {
                byte b;
                if (!byte.TryParse(part, out b))
                    return 0;
                for (int bit = 7; bit >= 0 && IsBitSet(bit, b); bit--)
                    cidr++;
                if (b != 0xFF)
                    break;
            }
            return cidr;
        }

        public static bool StringStartsWithLetter(string str)
        {
            return !string.IsNullOrEmpty(str) && char.IsLetter(str[0]);
        }

        /// <summary>
        /// Gives the control dp decimal places and limits min and max, each divided by 10^dp.
        /// </summary>
        public static void SetupNumControlForDP(NumericUpDown num, int dp, decimal min, decimal max)
        {
            decimal scale = 1;
            for (int i = 0; i < dp; i++)
                scale *= 10;
            num.DecimalPlaces = Math.Max(dp, 0);
            num.Increment = 1 / scale;
            num.Minimum = min / scale;
            num.Maximum = max / scale;
        }

        /// <summary>
        /// The install time that Program writes into the appSettings key "08xx2"; empty when it is absent.
        /// </summary>
        public static string GetInstallTimeFromAppConfig()
        {
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                KeyValueConfigurationElement setting = config.AppSettings.Settings["08xx2"];
                return setting == null ? "" : setting.Value;
            }
            catch (ConfigurationErrorsException)
            {
                return "";
            }
        }
    }
}
