using RenneRel.Api.P8Addin.Crypting;

namespace RenneRel.Api.P8Addin.Serialization
{
   /// <summary>
   /// Request for a macro file, each field encrypted for the server's public key. Key and Iv are
   /// the caller's DES key and IV, with which the file comes back encrypted.
   /// </summary>
   public class EncryptedGetFileInfo
   {
      public string UserId { get; set; }
      public string FileName { get; set; }
      public string Key { get; set; }
      public string Iv { get; set; }
   }

   public class GetFileInfo
   {
      public string UserId { get; set; }
      public string FileName { get; set; }
      public byte[] Key { get; set; }
      public byte[] Iv { get; set; }
   }

   public static class GetFileInfoFactory
   {
      public static GetFileInfo Decrypt(EncryptedGetFileInfo encryptedInfo, IMessageCryptor cryptor)
      {
         GetFileInfo result = new GetFileInfo();
         result.UserId = cryptor.DecryptToString(encryptedInfo.UserId);
         result.FileName = cryptor.DecryptToString(encryptedInfo.FileName);
         result.Key = cryptor.DecryptToBytes(encryptedInfo.Key);
         result.Iv = cryptor.DecryptToBytes(encryptedInfo.Iv);
         return result;
      }
   }
}
