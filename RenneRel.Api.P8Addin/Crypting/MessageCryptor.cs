using System;
using System.Security.Cryptography;
using System.Text;
using RenneRel.Api.P8Addin.Resources;

namespace RenneRel.Api.P8Addin.Crypting
{
   /// <summary>
   /// An encrypted message is the Base64 text of the encrypted bytes; text is carried as UTF-8.
   /// This class itself does not encrypt, so it serves when internal encryption is off.
   /// </summary>
   public class MessageCryptor : IMessageCryptor
   {
      public string Encrypt(string plainMessage)
      {
         return Encrypt(Encoding.UTF8.GetBytes(plainMessage));
      }

      public string Encrypt(byte[] byteMessage)
      {
         return Convert.ToBase64String(EncryptBytes(byteMessage));
      }

      public string DecryptToString(string encryptedMessage)
      {
         return Encoding.UTF8.GetString(DecryptToBytes(encryptedMessage));
      }

      /// <summary>
      /// Text that is not Base64, or bytes that the key cannot decrypt (Mono reports a DES block of
      /// the wrong length as an ArgumentException), give an ArgumentException
      /// with Constants.UNRECOGNIZED_MESSAGE_DATA.
      /// </summary>
      public byte[] DecryptToBytes(string encryptedMessage)
      {
         try
         {
            return DecryptBytes(Convert.FromBase64String(encryptedMessage));
         }
         catch (Exception e) when (e is FormatException || e is CryptographicException || e is ArgumentException)
         {
            throw new ArgumentException(Constants.UNRECOGNIZED_MESSAGE_DATA);
         }
      }

      protected virtual byte[] EncryptBytes(byte[] message)
      {
         return message;
      }

      protected virtual byte[] DecryptBytes(byte[] message)
      {
         return message;
      }
   }
}
