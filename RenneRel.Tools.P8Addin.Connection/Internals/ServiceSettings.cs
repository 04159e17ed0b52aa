/*
 * Exposes the four service URLs as static properties. Each property reads the generated
 * Settings.Default on every access, so it returns whatever the settings hold at call time, and the
 * private constructor prevents instances.
 */
using RenneRel.Tools.P8Addin.Connection.Properties;

namespace RenneRel.Tools.P8Addin.Connection.Internals
{
    internal class ServiceSettings
    {
        private ServiceSettings()
        {
        }

        public static string AddinSessionServiceURL
        {
            get { return Settings.Default.P8AddinSessionIdService; }
        }
        
        public static string AddinUserServiceURL
        {
            get { return Settings.Default.P8AddinUserIdService; }
        }

        public static string AddinFileServiceURL
        {
            get { return Settings.Default.P8AddinFileService; }
        }

        public static string AddinCableVerificationServiceURL
        {
            get { return Settings.Default.P8AddinCableVerificationService; }
        }
    }
}
