/*
 * Three time zone choices numbered 0 to 2, with NULL at 3.
 */
namespace Define.MacroWriter
{
    public enum SyncTimeZone
    {
        AUCKLAND,
        SYDNEY,
        PERTH,
        NULL
    }
}
