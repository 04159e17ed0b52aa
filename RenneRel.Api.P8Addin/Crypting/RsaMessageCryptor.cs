/*
 * Supplies the RSA step that MessageCryptor wraps: EncryptBytes cuts the message into parts that
 * fit one padded block and writes the encrypted blocks in turn, and DecryptBytes undoes this block
 * by block with the private key.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using RenneRel.Api.P8Addin.Resources;

namespace RenneRel.Api.P8Addin.Crypting
{
   /// <summary>
   /// RSA with PKCS#1 v1.5 padding from a CSP blob. A message longer than one block is split, and
   /// the encrypted blocks stand one after another. A public-only blob can only encrypt.
   /// </summary>
   public class RsaMessageCryptor : MessageCryptor
   {
      /// <summary>
      /// PKCS#1 v1.5 padding takes at least 11 bytes of each block.
      /// </summary>
      private const int PADDING_SIZE = 11;
      private readonly RSACryptoServiceProvider _rsa = new RSACryptoServiceProvider();

      public RsaMessageCryptor(byte[] cspBlob)
      {
         _rsa.ImportCspBlob(cspBlob);
      }

      private int blockSize
      {
         get { return _rsa.KeySize / 8; }
      }

      protected override byte[] EncryptBytes(byte[] message)
      {
         // With a 1024-bit key a block is 128 bytes and a part 117 bytes, so a 300-byte message
         // goes as parts of 117, 117 and 66 bytes and comes out as 384 bytes.
         int partSize = blockSize - PADDING_SIZE;
         MemoryStream result = new MemoryStream();
         int offset = 0;
         // A do-while loop, so an empty message still yields one encrypted block made from an
         // empty part.
         do
         {
            byte[] part = new byte[Math.Min(partSize, message.Length - offset)];
            Array.Copy(message, offset, part, 0, part.Length);
            byte[] encryptedPart = _rsa.Encrypt(part, false);
            result.Write(encryptedPart, 0, encryptedPart.Length);
            offset += partSize;
         } while (offset < message.Length);
         return result.ToArray();
      }

      protected override byte[] DecryptBytes(byte[] message)
      {
         if (_rsa.PublicOnly)
            throw new InvalidOperationException(Constants.CANNOT_DECRYPT_DATA);
         // Every block that EncryptBytes writes is exactly blockSize long, so input of any other
         // length cannot have come from it.
         if (message.Length == 0 || message.Length % blockSize != 0)
            throw new CryptographicException(Constants.UNRECOGNIZED_MESSAGE_DATA);

         MemoryStream result = new MemoryStream();
         for (int offset = 0; offset < message.Length; offset += blockSize)
         {
            byte[] part = new byte[blockSize];
            Array.Copy(message, offset, part, 0, blockSize);
            byte[] decryptedPart = _rsa.Decrypt(part, false);
            result.Write(decryptedPart, 0, decryptedPart.Length);
         }
         return result.ToArray();
      }
   }
}
