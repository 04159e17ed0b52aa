/*
 * Validates a freshly issued user id. The id is decrypted with the private communication key, the
 * user record is marked validated, and its hashed id is returned converted for sending.
 */
using System;
using RenneRel.Api.P8Addin.Crypting;
using RenneRel.Api.P8Addin.Tools;
using RenneRel.Services.P8Addin.DataProvider.Properties;
using RenneRel.Services.P8Addin.DataProvider.Tools;

namespace RenneRel.Services.P8Addin.DataProvider.WebMethodExecutors
{
    public class ValidateUserIdExecutor : P8AddinWebRequestExecutor<string, string>
    {
        public ValidateUserIdExecutor(string encryptedUserId) : base(encryptedUserId)
        {
        }

        protected override string Execute(string encryptedUserId)
        {
            // An empty string is rejected like null, before any decryption is attempted.
            if (string.IsNullOrEmpty(encryptedUserId))
                throw new ArgumentNullException("encryptedUserId");

            IMessageCryptor asymmetricCryptor = GetAsymmetricCryptor(Resources.PrivateCommunicationKey);
            string userId = asymmetricCryptor.DecryptToString(encryptedUserId);

            return StringConverterForCommunication.ConvertForSending(P8AddinUserIdProvider.ValidateUserId(userId));
        }
    }
}
