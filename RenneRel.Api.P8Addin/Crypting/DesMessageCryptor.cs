/*
 * Supplies the DES step that MessageCryptor wraps with its UTF-8 and Base64 conversions; each call
 * encrypts or decrypts one whole message.
 */
using System.Security.Cryptography;

namespace RenneRel.Api.P8Addin.Crypting
{
   /// <summary>
   /// DES with the key and IV that the caller chose (8 bytes each).
   /// </summary>
   public class DesMessageCryptor : MessageCryptor
   {
      private readonly DESCryptoServiceProvider _des = new DESCryptoServiceProvider();
      private readonly byte[] _key;
      private readonly byte[] _iv;

      public DesMessageCryptor(byte[] desKey, byte[] desIv)
      {
         _key = desKey;
         _iv = desIv;
      }

      protected override byte[] EncryptBytes(byte[] message)
      {
         // A new transform is made for each call, so no state carries from one message to the
         // next; TransformFinalBlock processes the whole message, padding included, in one step.
         using (ICryptoTransform encryptor = _des.CreateEncryptor(_key, _iv))
            return encryptor.TransformFinalBlock(message, 0, message.Length);
      }

      protected override byte[] DecryptBytes(byte[] message)
      {
         using (ICryptoTransform decryptor = _des.CreateDecryptor(_key, _iv))
            return decryptor.TransformFinalBlock(message, 0, message.Length);
      }
   }
}
