/*
 * Nine register type tags numbered 0 to 8; NULL takes 8, not -1.
 */
namespace Define.MacroWriter
{
    public enum RegType
    {
        INT32,
        F32,
        INT24,
        INT16,
        INT8,
        TXT,
        MACRO,
        OCTAL,
        NULL
    }
}
