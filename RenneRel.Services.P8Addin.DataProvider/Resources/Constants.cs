/*
 * Holds shared string constants: a fixed session id and macro file name, two configuration keys
 * with yes/no values, and the reply text sent once a session has been validated.
 */
#region Using Directives

#endregion

namespace RenneRel.Services.P8Addin.DataProvider.Properties
{
    internal static class Constants
    {
        public const string FAKE_SESSION_ID = "{810B3BC8-D9E5-48c1-9A4C-8C1E73939D05}";
        public const string FAKE_MACRO_FILE_NAME = "P8MacroTestFile.ema";

        public const string CONFIG_KEY_USE_INTERNAL_ENCRYPTION = @"rennerel.p8addin.communication.use internal encryption";
        public const string CONFIG_KEY_GENERATED_MACRO_DESTINATION_PATH = "rennerel.p8addin.location.generated.macro.destination";

        public const string CONFIG_VALUE_YES = "yes";
        public const string CONFIG_VALUE_NO = "no";
        public const string MSG_SESSION_WAS_VALIDATED = "OK";
    }
}
