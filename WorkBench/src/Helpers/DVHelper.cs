using System;
using ZedGraph;
using WorkBench.UserControls.Configurator.DataViewer;

namespace WorkBench.Helpers
{
    /// <summary>
    /// Conversions the data viewer shares: ZedGraph's XDate day numbers and the column prefixes of
    /// the tbData_* tables (Ch1..16, DI1..4, Tot1..10, Aux1..16).
    /// </summary>
    public static class DVHelper
    {
        public static DateTime XDate_to_DateTime(double xDate)
        {
            return new XDate(xDate).DateTime;
        }

        public static XDate DateTime_to_XDate(DateTime dateTime)
        {
            return new XDate(dateTime);
        }

        /// <summary>
        /// In the DI/Tot section channels 1-4 are the DIs and 5 on the totalisers.
        /// </summary>
        public static string GetChannelInitialTextInDatabase(DVSectionType dvSectionType, int chan1Based)
        {
            switch (dvSectionType)
            {
                case DVSectionType.CHANNELS:
                    return "Ch";
                case DVSectionType.DI_TOT:
                    return (chan1Based <= 4) ? "DI" : "Tot";
                case DVSectionType.AUX:
                    return "Aux";
                default:
                    return "";
            }
        }
    }
}
