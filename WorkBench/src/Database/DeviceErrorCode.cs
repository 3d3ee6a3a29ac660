/*
 * Pairs an integer device error code with a timestamp; the constructor sets both, and both stay
 * public and writable.
 */
using System;

namespace WorkBench.Database
{
    public class DeviceErrorCode
    {
        public int errorCode;
        public DateTime timestamp;

        public DeviceErrorCode(int errorCode, DateTime timestamp)
        {
            this.errorCode = errorCode;
            this.timestamp = timestamp;
        }
    }
} // WorkBench.Database namespace
