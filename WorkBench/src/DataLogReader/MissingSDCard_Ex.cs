/*
 * Declares a parameterless exception type that carries nothing beyond Exception's defaults.
 */
using System;

namespace WorkBench.DataLogReader
{
    public class MissingSDCard_Ex : Exception
    {
        public MissingSDCard_Ex()
        {
        }
    }
}
