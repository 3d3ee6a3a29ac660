using System.Globalization;

namespace WorkBench.Helpers
{
    /// <summary>
    /// Every overload formats with the fixed en-GB culture, so 1.5 gives "1.5" even under a culture
    /// that uses a comma as the decimal separator.
    /// </summary>
    public static class StringFormatting
    {
        /// <summary>
        /// Changing this culture changes the separators of every value formatted here.
        /// </summary>
        private static string cultureSett = "en-GB";

        /// <summary>
        /// force to whatever decimal dot is
        /// </summary>
        /// <param name="fl"></param>
        /// <returns></returns>
        public static string ToString_WithDecDot(float fl)
        {
            return fl.ToString(CultureInfo.GetCultureInfo(cultureSett));
        }

        /// <summary>
        /// force to whatever decimal dot is
        /// </summary>
        /// <param name="dub"></param>
        /// <returns></returns>
        public static string ToString_WithDecDot(double dub)
        {
            return dub.ToString(CultureInfo.GetCultureInfo(cultureSett));
        }

        /// <summary>
        /// force to whatever decimal dot is
        /// </summary>
        /// <param name="dec"></param>
        /// <returns></returns>
        public static string ToString_WithDecDot(decimal dec)
        {
            return dec.ToString(CultureInfo.GetCultureInfo(cultureSett));
        }

    }
}
