/*
 * Tests the API's cryptors and serializer without any service. They cover DES and RSA round trips
 * with internal encryption on and off, the refusal to decrypt with a public-only key, and refusal
 * of malformed input. They also check that an encrypted file request survives XML serialization
 * and GetFileInfoFactory.Decrypt. CallerKey is shared with Caller, which uses it as the caller's
 * own key pair.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using RenneRel.Api.P8Addin.Crypting;
using RenneRel.Api.P8Addin.Serialization;
using RenneRel.Api.P8Addin.Tools;
using Xunit;

namespace RenneRel.P8Addin.Tests
{
    public class ApiTests
    {
        internal static readonly RSACryptoServiceProvider CallerKey = new RSACryptoServiceProvider(2048);
        /// <summary>
        /// Fixed key and IV make every run encrypt the same way.
        /// </summary>
        private static readonly byte[] DesKey = { 1, 2, 3, 4, 5, 6, 7, 8 };
        private static readonly byte[] DesIv = { 8, 7, 6, 5, 4, 3, 2, 1 };

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void CryptorsRoundTripTextAndLongMessages(bool useInternalEncryption)
        {
            CryptorFactory factory = new CryptorFactory(useInternalEncryption);
            // 600 bytes is more than one RSA block can carry, so the RSA round trip has to split
            // and rejoin the message.
            byte[] longMessage = Encoding.ASCII.GetBytes(new string('x', 600));
            IMessageCryptor des = factory.GetSymmetricCryptor(DesKey, DesIv);
            IMessageCryptor rsa = factory.GetAsymmetricCryptor(CallerKey.ExportCspBlob(true));
            IMessageCryptor rsaPublic = factory.GetAsymmetricCryptor(CallerKey.ExportCspBlob(false));

            // Non-ASCII text checks that strings pass through UTF-8 and back unchanged.
            Assert.Equal("Grüße", des.DecryptToString(des.Encrypt("Grüße")));
            Assert.Equal(longMessage, des.DecryptToBytes(des.Encrypt(longMessage)));
            Assert.Equal("Grüße", rsa.DecryptToString(rsaPublic.Encrypt("Grüße")));
            Assert.Equal(longMessage, rsa.DecryptToBytes(rsaPublic.Encrypt(longMessage)));
            // With internal encryption off, DES output is just the Base64 of the UTF-8 bytes; with
            // it on, the output differs.
            Assert.Equal(useInternalEncryption, des.Encrypt("Grüße") != Convert.ToBase64String(Encoding.UTF8.GetBytes("Grüße")));
            // With encryption on, the 600 bytes become three 256-byte blocks: 3 × 256 = 768 bytes
            // after Base64 decoding. With it off, the length stays 600.
            Assert.Equal(useInternalEncryption ? 3 * 256 : 600, Convert.FromBase64String(rsaPublic.Encrypt(longMessage)).Length);
        }

        [Fact]
        public void PublicOnlyKeyCannotDecrypt()
        {
            IMessageCryptor rsaPublic = new CryptorFactory(true).GetAsymmetricCryptor(CallerKey.ExportCspBlob(false));
            // A cryptor built from the public-only blob refuses to decrypt with this exact
            // message.
            InvalidOperationException refused = Assert.Throws<InvalidOperationException>(() => rsaPublic.DecryptToString(rsaPublic.Encrypt("id")));
            Assert.Equal("This instance can only encrypt messages.", refused.Message);
        }

        [Fact]
        public void UnrecognizedDataIsRefused()
        {
            CryptorFactory factory = new CryptorFactory(true);
            IMessageCryptor rsa = factory.GetAsymmetricCryptor(CallerKey.ExportCspBlob(true));
            IMessageCryptor des = factory.GetSymmetricCryptor(DesKey, DesIv);
            // Four malformed inputs: text that is not Base64, 100 bytes (shorter than one 256-byte
            // RSA block), 5 bytes (not a multiple of DES's 8-byte block), and non-Base64 text with
            // encryption off and null key and IV.
            foreach (Func<string> decrypt in new Func<string>[] {
                () => rsa.DecryptToString("not Base64!"),
                () => rsa.DecryptToString(Convert.ToBase64String(new byte[100])),
                () => des.DecryptToString(Convert.ToBase64String(new byte[5])),
                () => new CryptorFactory(false).GetSymmetricCryptor(null, null).DecryptToString("%%") })
            {
                Assert.Equal("Message contains unrecognized data.", Assert.Throws<ArgumentException>(decrypt).Message);
            }
        }

        [Fact]
        public void RequestTravelsSerializedAndDecrypts()
        {
            CryptorFactory factory = new CryptorFactory(true);
            IMessageCryptor forServer = factory.GetAsymmetricCryptor(CallerKey.ExportCspBlob(false));
            EncryptedGetFileInfo request = new EncryptedGetFileInfo();
            request.UserId = forServer.Encrypt("user");
            request.FileName = forServer.Encrypt("P8_1");
            request.Key = forServer.Encrypt(DesKey);
            request.Iv = forServer.Encrypt(DesIv);

            byte[] xml = XmlStructureSerializer<EncryptedGetFileInfo>.Serialize(request);
            // The private-key cryptor plays the server's part and decrypts what the public-key
            // cryptor encrypted.
            GetFileInfo info = GetFileInfoFactory.Decrypt(XmlStructureSerializer<EncryptedGetFileInfo>.Deserialize(xml),
                                                          factory.GetAsymmetricCryptor(CallerKey.ExportCspBlob(true)));

            Assert.Equal("user", info.UserId);
            Assert.Equal("P8_1", info.FileName);
            Assert.Equal(DesKey, info.Key);
            Assert.Equal(DesIv, info.Iv);
        }
    }
}
