using RenneRel.Api.P8Addin.Crypting;

namespace RenneRel.Api.P8Addin.Serialization
{
   /// <summary>
   /// Request for a configuration's descriptor, each field encrypted for the server's public key.
   /// Key and Iv are the caller's DES key and IV, with which the descriptor comes back encrypted.
   /// </summary>
   public class EncryptedGetCableConfigurationDescriptorInfo
   {
      public string UserId { get; set; }
      public string ConfigurationId { get; set; }
      public string Key { get; set; }
      public string Iv { get; set; }
   }

   public class GetCableConfigurationDescriptorInfo
   {
      public string UserId { get; set; }
      public string ConfigurationId { get; set; }
      public byte[] Key { get; set; }
      public byte[] Iv { get; set; }
   }

   public static class GetCableConfigurationDescriptorFactory
   {
      public static GetCableConfigurationDescriptorInfo Decrypt(EncryptedGetCableConfigurationDescriptorInfo encryptedInfo, IMessageCryptor cryptor)
      {
         GetCableConfigurationDescriptorInfo result = new GetCableConfigurationDescriptorInfo();
         result.UserId = cryptor.DecryptToString(encryptedInfo.UserId);
         result.ConfigurationId = cryptor.DecryptToString(encryptedInfo.ConfigurationId);
         result.Key = cryptor.DecryptToBytes(encryptedInfo.Key);
         result.Iv = cryptor.DecryptToBytes(encryptedInfo.Iv);
         return result;
      }
   }
}
