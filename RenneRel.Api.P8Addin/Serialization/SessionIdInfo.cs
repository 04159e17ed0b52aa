using RenneRel.Api.P8Addin.Crypting;

namespace RenneRel.Api.P8Addin.Serialization
{
   /// <summary>
   /// Request for a new session id (UserId, PublicKey) or for its validation (UserId, SessionId),
   /// each field encrypted for the server's public key.
   /// </summary>
   public class EncryptedSessionIdInfo
   {
      public string UserId { get; set; }
      public string SessionId { get; set; }
      public string PublicKey { get; set; }
   }

   public class SessionIdInfo
   {
      public string UserId { get; set; }
      public string SessionId { get; set; }
      /// <summary>
      /// The caller's public key as a CSP blob; the reply is encrypted for it.
      /// </summary>
      public byte[] PublicKey { get; set; }
   }

   public static class SessionIdInfoFactory
   {
      /// <summary>
      /// A field that the caller left out stays null.
      /// </summary>
      public static SessionIdInfo Decrypt(EncryptedSessionIdInfo encryptedInfo, IMessageCryptor cryptor)
      {
         SessionIdInfo result = new SessionIdInfo();
         result.UserId = cryptor.DecryptToString(encryptedInfo.UserId);
         if (encryptedInfo.SessionId != null)
            result.SessionId = cryptor.DecryptToString(encryptedInfo.SessionId);
         if (encryptedInfo.PublicKey != null)
            result.PublicKey = cryptor.DecryptToBytes(encryptedInfo.PublicKey);
         return result;
      }
   }
}
