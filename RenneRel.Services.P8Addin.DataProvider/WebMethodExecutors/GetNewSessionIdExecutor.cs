/*
 * Issues a new session id. The byte payload is deserialized into an encrypted session-id structure
 * and decrypted with the service's private communication key. The user id inside it is checked,
 * and a new session id for that user is returned, encrypted with the public key the caller
 * supplied.
 */
#region Using Directives

using System;

using Quadato.Core.DataBase.Mappings.P8Addin;

using RenneRel.Api.P8Addin.Crypting;
using RenneRel.Api.P8Addin.Serialization;
using RenneRel.Api.P8Addin.Tools;
using RenneRel.Services.P8Addin.DataProvider.Properties;
using RenneRel.Services.P8Addin.DataProvider.Tools;

#endregion

namespace RenneRel.Services.P8Addin.DataProvider.WebMethodExecutors
{
    internal class GetNewSessionIdExecutor : P8AddinWebRequestExecutor<string, byte[]>
    {
        #region Constructor

        public GetNewSessionIdExecutor(byte[] encryptedXmlForGettingNewSessionId):base(encryptedXmlForGettingNewSessionId)
        {}

        #endregion
        
        #region Overrides of P8AddinWebRequestExecutor

        protected override string Execute(byte[] encryptedXmlForGettingNewSessionId)
        {
            // A null payload is rejected before deserialization is attempted.
            if (encryptedXmlForGettingNewSessionId == null) throw new ArgumentNullException("encryptedXmlForGettingNewSessionId");

            EncryptedSessionIdInfo encryptedSessionIdInfo = XmlStructureSerializer<EncryptedSessionIdInfo>.Deserialize(encryptedXmlForGettingNewSessionId);

            SessionIdInfo sessionIdInfo = SessionIdInfoFactory.Decrypt(encryptedSessionIdInfo, GetAsymmetricCryptor(Resources.PrivateCommunicationKey));

            string userId = sessionIdInfo.UserId;

            // The user is checked before the user id is parsed as a Guid and looked up.
            P8AddinUserIdProvider.CheckUserValidity(userId);

            return getSessionId(sessionIdInfo.PublicKey, userId);
        }
        
        #endregion

        #region Private methods

        private static string getSessionId(byte[] p8AddinPublicKey, string userId)
        {
            // new Guid throws FormatException if the user id is not in GUID text form.
            Guid p8AddinUserId = new Guid(userId);
            P8AddinUser p8AddinUser = P8AddinUser.FindByUserId(p8AddinUserId);

            IMessageCryptor p8AddinCryptor = GetAsymmetricCryptor(p8AddinPublicKey);
            string newSessionId = P8AddinSessionIdProvider.GetNewSessionId(p8AddinUser);
            // The reply is encrypted with the caller's own key taken from the request, not with
            // the service key used to decrypt it.
            return p8AddinCryptor.Encrypt(newSessionId);
        }
        
        #endregion
    }
}
