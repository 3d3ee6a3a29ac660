/*
 * Eleven register type tags, implicitly numbered 0 to 10 in declared order.
 */
namespace Define.MacroWriter
{
    public enum IniRegType
    {
        U_8,
        S_8,
        O_8,
        U_16,
        S_16,
        S_24,
        U_32,
        S_32,
        F_32,
        L_8_T,
        L_32_T
    }
}
