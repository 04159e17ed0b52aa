/*
 * Lists a validated user's configurations. The argument is an encrypted user id, which is
 * decrypted with the private communication key, checked, and then passed to P8MacroFileProvider.
 */
using System;
using RenneRel.Api.P8Addin.Crypting;
using RenneRel.Services.P8Addin.DataProvider.Properties;
using RenneRel.Services.P8Addin.DataProvider.Tools;
using RenneRel.Services.P8Addin.DataProvider.WebContracts;

namespace RenneRel.Services.P8Addin.DataProvider.WebMethodExecutors
{
    internal class GetConfigurationsExecutor : P8AddinWebRequestExecutor<ConfigurationInfoWebContract[], string>
    {
        public GetConfigurationsExecutor(string encryptedUserId) : base(encryptedUserId)
        {
        }

        protected override ConfigurationInfoWebContract[] Execute(string encryptedUserId)
        {
            if (encryptedUserId == null)
                throw new ArgumentNullException("encryptedUserId");

            IMessageCryptor asymmetricCryptor = GetAsymmetricCryptor(Resources.PrivateCommunicationKey);
            string userId = asymmetricCryptor.DecryptToString(encryptedUserId);

            // Throws for an unknown or unvalidated id, so the list is built only for users that
            // passed ValidateUserId.
            P8AddinUserIdProvider.CheckUserValidity(userId);

            return P8MacroFileProvider.GetAvailableUserConfigurations(userId);
        }
    }
}
