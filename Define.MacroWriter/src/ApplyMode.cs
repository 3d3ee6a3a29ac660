/*
 * Three apply choices numbered 0 to 2; NULL is explicitly -1.
 */
namespace Define.MacroWriter
{
    public enum ApplyMode
    {
        MACRO,
        CONFIG,
        BOTH,
        NULL = -1
    }
}
