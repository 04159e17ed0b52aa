using RenneRel.Api.P8Addin.Crypting;

namespace RenneRel.Api.P8Addin.Tools
{
   /// <summary>
   /// Gives DES and RSA cryptors, or, with internal encryption off, cryptors that only carry the
   /// message in the same string form.
   /// </summary>
   public class CryptorFactory
   {
      private readonly bool _useInternalEncryption;

      public CryptorFactory(bool useInternalEncryption)
      {
         _useInternalEncryption = useInternalEncryption;
      }

      public IMessageCryptor GetSymmetricCryptor(byte[] desKey, byte[] desIv)
      {
         return _useInternalEncryption ? new DesMessageCryptor(desKey, desIv) : new MessageCryptor();
      }

      public IMessageCryptor GetAsymmetricCryptor(byte[] cspBlob)
      {
         return _useInternalEncryption ? new RsaMessageCryptor(cspBlob) : new MessageCryptor();
      }
   }
}
