/*
 * Four device models numbered 0 to 3; NONE is explicitly -1, outside that range.
 */
namespace Define.MacroWriter
{
    public enum DeviceModel
    {
        GEN_320,
        SC320,
        SAFEWAY,
        GS100,
        NONE = -1
    }
}
