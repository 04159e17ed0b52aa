namespace RenneRel.Api.P8Addin.Crypting
{
   /// <summary>
   /// Encrypted messages are always strings; string and byte inputs share one encrypted form, so
   /// decryption picks the output type.
   /// </summary>
   public interface IMessageCryptor
   {
      /// <summary>
      /// Encrypts a given message
      /// </summary>
      string Encrypt(string plainMessage);

      /// <summary>
      /// Encrypts a given message represented as bytes
      /// </summary>
      string Encrypt(byte[] byteMessage);

      /// <summary>
      /// Decrypts a given message to a string
      /// </summary>
      string DecryptToString(string encryptedMessage);

      /// <summary>
      /// Decrypts a given message to a byte array
      /// </summary>
      byte[] DecryptToBytes(string encryptedMessage);

   }
}
