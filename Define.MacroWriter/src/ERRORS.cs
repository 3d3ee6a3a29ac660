/*
 * Error codes where NoError is 0, so default(ERRORS) reads as no error; NULL takes 10.
 */
namespace Define.MacroWriter
{
    public enum ERRORS
    {
        NoError,
        INCOMPATABILITY,
        BAD_CODEGEN,
        LOADING_FILE,
        PARSING_FILE,
        ERASING_MACRO,
        SETTING_MODAL,
        CONNECTION,
        COMMUNICATION,
        SETTING_TIME,
        NULL
    }
}
