/*
 * Builds the request bytes the connection tests send, the way Program does, but with internal
 * encryption always on, a fixed DES key and IV, and ApiTests.CallerKey as the caller's own pair.
 * Static fields initialize in the order written, so Factory must stay above the cryptors that use
 * it and DesKey and DesIv above Des. WriteMacroFile puts a random macro file where the tests
 * expect the service to find it.
 */
using System;
using System.IO;
using RenneRel.Api.P8Addin.Crypting;
using RenneRel.Api.P8Addin.Serialization;
using RenneRel.Api.P8Addin.Tools;

namespace RenneRel.P8Addin.Tests
{
    /// <summary>
    /// Makes requests as an add-in makes them: fields encrypted for the server's public key,
    /// serialized with XmlStructureSerializer, replies read with the caller's own keys.
    /// </summary>
    internal static class Caller
    {
        private static readonly CryptorFactory Factory = new CryptorFactory(true);
        /// <summary>
        /// The key file is looked up next to the test assembly; CodeBase is a URI, hence the
        /// conversion to a local path.
        /// </summary>
        internal static readonly IMessageCryptor ForServer = Factory.GetAsymmetricCryptor(File.ReadAllBytes(
            Path.Combine(Path.GetDirectoryName(new Uri(typeof(Caller).Assembly.CodeBase).LocalPath), "PublicCommunicationKey.bin")));
        /// <summary>
        /// Holds the private half, so the tests can read the identifiers the services encrypt for
        /// this caller.
        /// </summary>
        internal static readonly IMessageCryptor Own = Factory.GetAsymmetricCryptor(ApiTests.CallerKey.ExportCspBlob(true));
        private static readonly byte[] DesKey = { 11, 12, 13, 14, 15, 16, 17, 18 };
        private static readonly byte[] DesIv = { 21, 22, 23, 24, 25, 26, 27, 28 };
        /// <summary>
        /// The services' replies to file and descriptor requests are decrypted with this, because
        /// the same key and IV travel in those requests.
        /// </summary>
        internal static readonly IMessageCryptor Des = Factory.GetSymmetricCryptor(DesKey, DesIv);

        internal static string PublicKeyRequest()
        {
            return ForServer.Encrypt(ApiTests.CallerKey.ExportCspBlob(false));
        }

        internal static byte[] SessionRequest(string userId, string sessionId)
        {
            EncryptedSessionIdInfo request = new EncryptedSessionIdInfo();
            request.UserId = ForServer.Encrypt(userId);
            request.PublicKey = PublicKeyRequest();
            // A null sessionId asks for a new session; a given one turns the same request into a
            // validation.
            if (sessionId != null)
                request.SessionId = ForServer.Encrypt(sessionId);
            return XmlStructureSerializer<EncryptedSessionIdInfo>.Serialize(request);
        }

        internal static byte[] FileRequest(string userId, string fileName)
        {
            EncryptedGetFileInfo request = new EncryptedGetFileInfo();
            request.UserId = ForServer.Encrypt(userId);
            request.FileName = ForServer.Encrypt(fileName);
            // Key and IV go encrypted for the server's key, and the reply comes back under them.
            request.Key = ForServer.Encrypt(DesKey);
            request.Iv = ForServer.Encrypt(DesIv);
            return XmlStructureSerializer<EncryptedGetFileInfo>.Serialize(request);
        }

        internal static byte[] DescriptorRequest(string userId, string configurationId)
        {
            EncryptedGetCableConfigurationDescriptorInfo request = new EncryptedGetCableConfigurationDescriptorInfo();
            request.UserId = ForServer.Encrypt(userId);
            request.ConfigurationId = ForServer.Encrypt(configurationId);
            request.Key = ForServer.Encrypt(DesKey);
            request.Iv = ForServer.Encrypt(DesIv);
            return XmlStructureSerializer<EncryptedGetCableConfigurationDescriptorInfo>.Serialize(request);
        }

        /// <summary>
        /// Writes the generated macro file of a configuration into the test's macro folder.
        /// </summary>
        internal static byte[] WriteMacroFile(string idForUser)
        {
            // Sixteen random bytes, so a download can be checked byte for byte against what was
            // written.
            byte[] content = Guid.NewGuid().ToByteArray();
            Directory.CreateDirectory("/tmp/p8addin-tests/macros");
            // For idForUser "8" the name is P8Macro_8.ema, matching the FileName the file service
            // reports. Each call overwrites that file.
            File.WriteAllBytes("/tmp/p8addin-tests/macros/P8Macro_" + idForUser + ".ema", content);
            return content;
        }
    }
}
