/*
 * Finds one of a user's plug configurations by its per-user id and converts it into a
 * CableConfigurationDescriptor. The user is looked up by GUID, and the configuration is the first
 * entry in MacroFileInfos whose IdForUser matches exactly. That configuration must be flagged as
 * P8-generated before it is handed to the translator as a PlugConfiguration.
 */
using System;
using Castle.ActiveRecord.Framework;
using Quadato.Core.DataBase.Mappings.Ordering;
using Quadato.Core.DataBase.Mappings.P8Addin;
using RenneRel.Api.P8Addin.Serialization;
using RenneRel.Api.P8Addin.Template;
using RenneRel.Diagnostics;

namespace RenneRel.Services.P8Addin.DataProvider.Tools
{
    internal static class P8CableConfigurationDescriptorProvider
    {
        public static CableConfigurationDescriptor GetCableConfigurationDescriptor(string userId, string configurationId)
        {
            Guid userGuid = new Guid(userId);

            P8AddinUser user = P8AddinUser.FindByUserId(userGuid);

            if (user == null)
                throw new ArgumentException(string.Format("The provided sessionId is unrecognized: '{0}'.", userId));


            P8AddinPlugConfiguration configurationFound = null;
            // This is a linear search; if ids repeat, the first one in the collection wins.
            foreach (P8AddinPlugConfiguration configuration in user.MacroFileInfos)
            {
                if (configuration.IdForUser == configurationId)
                {
                    configurationFound = configuration;
                    break;
                }
            }

            // A configuration that exists but is not P8-generated is refused with the same error
            // as an unknown one.
            if (configurationFound == null || !configurationFound.IsP8Generated)
                throw new ArgumentException(string.Format("The provided file configurationId is not available for this user:\n\tUerId: '{0}'\n\tFilename: {1}", userId, configurationId));

            return getCableConfigurationDescriptor(configurationFound);
        }

        private static CableConfigurationDescriptor getCableConfigurationDescriptor(PlugConfiguration plugConfiguration)
        {
            PlugConfiguration2CableConfigurationDescriptor translator = new PlugConfiguration2CableConfigurationDescriptor(plugConfiguration);

            return translator.Translate();
        }
    }
}
