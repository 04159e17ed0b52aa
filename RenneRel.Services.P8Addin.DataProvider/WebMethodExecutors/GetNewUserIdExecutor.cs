/*
 * Issues a new user id to the add-in. The argument is the add-in's public key, decrypted with the
 * private communication key. A new user record is created, and its id is encrypted with that
 * public key for the reply.
 */
using RenneRel.Api.P8Addin.Crypting;
using RenneRel.Services.P8Addin.DataProvider.Properties;
using RenneRel.Services.P8Addin.DataProvider.Tools;

namespace RenneRel.Services.P8Addin.DataProvider.WebMethodExecutors
{
    internal class GetNewUserIdExecutor : P8AddinWebRequestExecutor<string, string>
    {
        public GetNewUserIdExecutor(string encryptedP8AddinPublicKey) : base(encryptedP8AddinPublicKey)
        {
        }

        protected override string Execute(string encryptedP8AddinPublicKey)
        {
            IMessageCryptor asymmetricCryptor = GetAsymmetricCryptor(Resources.PrivateCommunicationKey);
            byte[] p8AddinPublicKey = asymmetricCryptor.DecryptToBytes(encryptedP8AddinPublicKey);

            return getUserId(p8AddinPublicKey);
        }

        private static string getUserId(byte[] p8AddinPublicKey)
        {
            IMessageCryptor asymmetricCryptor = GetAsymmetricCryptor(p8AddinPublicKey);
            string userId = P8AddinUserIdProvider.GetNewUserId();

            return asymmetricCryptor.Encrypt(userId);
        }
    }
}
