/*
 * Confirms a session for a validated user. The XML request is deserialized and decrypted into a
 * user id and session id. After the user check, ValidateSessionId checks expiry and ownership and
 * marks the session validated. The resulting hashed id is converted by
 * StringConverterForCommunication for the reply.
 */
using System;
using RenneRel.Api.P8Addin.Serialization;
using RenneRel.Api.P8Addin.Tools;
using RenneRel.Services.P8Addin.DataProvider.Properties;
using RenneRel.Services.P8Addin.DataProvider.Tools;

namespace RenneRel.Services.P8Addin.DataProvider.WebMethodExecutors
{

    public class ValidateSessionIdExecutor : P8AddinWebRequestExecutor<string, byte[]>
    {
        public ValidateSessionIdExecutor(byte[] encryptedSessionId) : base(encryptedSessionId)
        {
        }

        protected override string Execute(byte[] encryptedXmlForGettingNewSessionId)
        {
            if (encryptedXmlForGettingNewSessionId == null)
                throw new ArgumentNullException("encryptedXmlForGettingNewSessionId");

            EncryptedSessionIdInfo encryptedSessionIdInfo = XmlStructureSerializer<EncryptedSessionIdInfo>.Deserialize(encryptedXmlForGettingNewSessionId);

            SessionIdInfo sessionIdInfo = SessionIdInfoFactory.Decrypt(encryptedSessionIdInfo,
                                                                       GetAsymmetricCryptor(Resources.PrivateCommunicationKey));

            string userId = sessionIdInfo.UserId;

            // The user must already be validated; only then are the session and its owner
            // compared.
            P8AddinUserIdProvider.CheckUserValidity(userId);

            return StringConverterForCommunication.ConvertForSending(P8AddinSessionIdProvider.ValidateSessionId(sessionIdInfo.SessionId, userId));
        }
    }
}
