/*
 * Reads the service's switches from the application's appSettings on every access, with nothing
 * cached. A missing or empty macro destination path throws, while the encryption switch is true
 * only for the yes value.
 */
using System;
using System.Configuration;
using RenneRel.Services.P8Addin.DataProvider.Properties;

namespace RenneRel.Services.P8Addin.DataProvider.Tools
{
    internal static class Settings
    {
        public static bool UseInternalEncryption
        {
            get
            {
                string useInternalEncryption = ConfigurationManager.AppSettings[Constants.CONFIG_KEY_USE_INTERNAL_ENCRYPTION];
                return isYes(useInternalEncryption);
            }
        }

        public static string GeneratedMacroDestinationPath
        {
            get
            {
                string generatedMacroDestinationPath = ConfigurationManager.AppSettings[Constants.CONFIG_KEY_GENERATED_MACRO_DESTINATION_PATH];
                if (string.IsNullOrEmpty(generatedMacroDestinationPath))
                    throw new Exception(string.Format("The following setting is not present in the config file:\n\t{0}",
                                                      Constants.CONFIG_KEY_GENERATED_MACRO_DESTINATION_PATH));
                return generatedMacroDestinationPath;
            }
        }

        private static bool isYes(string value)
        {
            // The comparison is ordinal and ignores case, so any letter casing of the yes value
            // matches; every other value gives false.
            return String.Compare(value, Constants.CONFIG_VALUE_YES, StringComparison.OrdinalIgnoreCase)==0;
        }
    }
}
