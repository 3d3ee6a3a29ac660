/*
 * Static register numbers: the control-flags register and the bit of its save-to-flash flag.
 */
namespace WorkBench.RegMaps
{
    public static class RegMap_Gen
    {
        public static int controlFlags = 74; //0x004A
        public static int bInd_ControlFlags_SaveFlash = 0; //0x0001
    }
}
