/*
 * Plain holder for hardware options: supply, output mode, relay count, setpoint and display type.
 */
using Define.Utilities;

namespace WorkBench.DataClasses
{
    public class MerlinSentry_Hardware
    {
        public PowSuppType powSuppType;
        public AOMode aoType;
        public int relays;
        public SPTypes spType;
        public DisplayType displayType;
    }
}
