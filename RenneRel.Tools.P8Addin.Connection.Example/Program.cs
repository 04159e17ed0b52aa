/*
 * Runs the sequence an add-in goes through against four services and prints each result: it gets
 * or takes a user id, opens and validates a session, lists the user's configurations, then
 * downloads each generated macro file and fetches its cable descriptor. Every field sent is
 * encrypted for the server's public key, read from PublicCommunicationKey.bin. Identifier replies
 * come back encrypted for this run's own RSA key, whose public half travels encrypted in the
 * requests. File and descriptor replies are decrypted with a random DES key and IV that each
 * request carries. The user id must exist before the session step, because the session request
 * carries it. Every service call goes through call, so the first invalid result stops the run with
 * exit code 1.
 */
using System;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using RenneRel.Api.P8Addin.Connection;
using RenneRel.Api.P8Addin.Crypting;
using RenneRel.Api.P8Addin.Serialization;
using RenneRel.Api.P8Addin.Tools;
using RenneRel.Diagnostics;

namespace RenneRel.Tools.P8Addin.Connection.Example
{
    /// <summary>
    /// Does an add-in's part against the services at the addresses of the connections' settings:
    /// registers a user (or takes the user id given as argument), opens and validates a session,
    /// lists the configurations, downloads the generated macro files and gets their descriptors.
    /// </summary>
    internal static class Program
    {
        private static readonly RSACryptoServiceProvider OwnKey = new RSACryptoServiceProvider(2048);
        /// <summary>
        /// Both arrays are filled with random bytes at the start of Main, before the symmetric
        /// cryptor is built from them and before they are sent.
        /// </summary>
        private static readonly byte[] DesKey = new byte[8];
        private static readonly byte[] DesIv = new byte[8];

        private static int Main(string[] args)
        {
            // Only the exact value "yes" turns internal encryption on; a missing key or any other
            // text gives false.
            CryptorFactory factory = new CryptorFactory(ConfigurationManager.AppSettings["rennerel.p8addin.communication.use internal encryption"] == "yes");
            // Read before the try block, so a missing key file ends the program with an uncaught
            // exception rather than exit code 1.
            IMessageCryptor forServer = factory.GetAsymmetricCryptor(File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PublicCommunicationKey.bin")));
            IMessageCryptor own = factory.GetAsymmetricCryptor(OwnKey.ExportCspBlob(true));
            RandomNumberGenerator.Create().GetBytes(DesKey);
            RandomNumberGenerator.Create().GetBytes(DesIv);
            IMessageCryptor des = factory.GetSymmetricCryptor(DesKey, DesIv);
            // Only the public half of OwnKey is exported here (false), encrypted for the server
            // and reused in the user and session requests.
            string publicKey = forServer.Encrypt(OwnKey.ExportCspBlob(false));

            try
            {
                // A user id given as the first argument skips registration and is used as is.
                string userId = args.Length > 0 ? args[0] : null;
                if (userId == null)
                {
                    P8AddinUserIdServiceConnection users = new P8AddinUserIdServiceConnection();
                    userId = own.DecryptToString(call("GetNewUserId", () => users.GetNewUserId(publicKey)));
                    Console.WriteLine("New user id: {0}", userId);
                    Console.WriteLine("Validated, hash: {0}", call("ValidateUserId", () => users.ValidateUserId(forServer.Encrypt(userId))));
                }

                P8AddinSessionIdServiceConnection sessions = new P8AddinSessionIdServiceConnection();
                EncryptedSessionIdInfo sessionRequest = new EncryptedSessionIdInfo { UserId = forServer.Encrypt(userId), PublicKey = publicKey };
                string sessionId = own.DecryptToString(call("GetNewSessionId", () => sessions.GetNewSessionId(XmlStructureSerializer<EncryptedSessionIdInfo>.Serialize(sessionRequest))));
                Console.WriteLine("Session id: {0}", sessionId);
                sessionRequest.SessionId = forServer.Encrypt(sessionId);
                Console.WriteLine("Validated, hash: {0}", call("ValidateSessionId", () => sessions.ValidateSessionId(XmlStructureSerializer<EncryptedSessionIdInfo>.Serialize(sessionRequest))));

                P8AddinFileServiceConnection files = new P8AddinFileServiceConnection();
                P8AddinCableVerificationServiceConnection cables = new P8AddinCableVerificationServiceConnection();
                // Unlike the other requests, this one sends the encrypted user id as a plain
                // string, not serialized XML.
                IConfigurationInfoWebContract[] configurations = call("GetConfigurations", () => files.GetConfigurations(forServer.Encrypt(userId)));
                Console.WriteLine("{0} configuration(s)", configurations.Length);
                foreach (IConfigurationInfoWebContract configuration in configurations)
                {
                    Console.WriteLine("{0}: {1} '{2}', material {3}, file {4}, generated: {5} {6}", configuration.IdForP8, configuration.ConfigurationDescription,
                                      configuration.UserConfigurationDescription, configuration.MaterialNumber, configuration.FileName,
                                      configuration.IsMacroFileGenerated, configuration.FileGeneratedTime);
                    // Configurations without a generated macro file get neither a download nor a
                    // descriptor request.
                    if (!configuration.IsMacroFileGenerated)
                        continue;

                    EncryptedGetFileInfo fileRequest = new EncryptedGetFileInfo
                    {
                        UserId = forServer.Encrypt(userId), FileName = forServer.Encrypt(configuration.FileName), Key = forServer.Encrypt(DesKey), Iv = forServer.Encrypt(DesIv)
                    };
                    byte[] macro = des.DecryptToBytes(call("GetMacroFile", () => files.GetMacroFile(XmlStructureSerializer<EncryptedGetFileInfo>.Serialize(fileRequest))));
                    Console.WriteLine("Macro file {0}.ema: {1} bytes", configuration.FileName, macro.Length);

                    EncryptedGetCableConfigurationDescriptorInfo descriptorRequest = new EncryptedGetCableConfigurationDescriptorInfo
                    {
                        UserId = forServer.Encrypt(userId), ConfigurationId = forServer.Encrypt(configuration.IdForP8), Key = forServer.Encrypt(DesKey), Iv = forServer.Encrypt(DesIv)
                    };
                    string descriptor = call("GetCableConfigurationDescriptor",
                        () => cables.GetCableConfigurationDescriptor(XmlStructureSerializer<EncryptedGetCableConfigurationDescriptorInfo>.Serialize(descriptorRequest)));
                    // The descriptor arrives as encrypted text; its decrypted bytes are shown as
                    // UTF-8.
                    Console.WriteLine(Encoding.UTF8.GetString(des.DecryptToBytes(descriptor)));
                }
                return 0;
            }
            catch (ApplicationException e)
            {
                // Only the ApplicationException thrown by call is caught here; any other exception
                // leaves Main unhandled.
                Console.WriteLine(e.Message);
                return 1;
            }
        }

        /// <summary>
        /// Times one call; an invalid result ends the example with its message.
        /// </summary>
        private static T call<T>(string name, Func<ServiceRequestResult<T>> request)
        {
            ServiceRequestResult<T> result;
            // The timing span covers only the request itself, not the validity check that follows.
            using (new RenneRelLogTimeSpan(name))
                result = request();
            if (!result.IsValid)
                throw new ApplicationException(string.Format("{0} failed: {1}", name, result.ErrorMessage));
            return result.Result;
        }
    }
}
