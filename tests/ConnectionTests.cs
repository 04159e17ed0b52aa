/*
 * Integration tests that host every service on loopback through the host's Program.Open and drive
 * each one through its connection class. xUnit makes a new instance per test, so the hosts open in
 * the field initializer and close in Dispose for every test. Most tests register a fresh user
 * through register and add configurations with DataBaseTests.AddConfiguration. Several send a
 * refused request before the good one, to check that the rebuilt client still reaches the same
 * address.
 */
using System;
using System.Linq;
using System.ServiceModel;
using Quadato.Core.DataBase.Mappings.P8Addin;
using RenneRel.Api.P8Addin.Connection;
using RenneRel.Api.P8Addin.Serialization;
using RenneRel.Api.P8Addin.Tools;
using RenneRel.Services.P8Addin.Host;
using RenneRel.Tools.P8Addin.Connection;
using Xunit;

namespace RenneRel.P8Addin.Tests
{
    /// <summary>
    /// The connections against the services, hosted on loopback as the self-host hosts them.
    /// </summary>
    public class ConnectionTests : IDisposable
    {
        /// <summary>
        /// Port 8732, not the settings' default 8731, so every connection here is built with an
        /// explicit url.
        /// </summary>
        private const string BASE_ADDRESS = "http://localhost:8732/";
        private readonly ServiceHost[] _hosts = Program.Open(BASE_ADDRESS);

        public void Dispose()
        {
            foreach (ServiceHost host in _hosts)
                host.Close();
        }

        /// <summary>
        /// Registers a new user and validates it, returning the plain user id; the validation
        /// result is not checked here.
        /// </summary>
        private static string register()
        {
            P8AddinUserIdServiceConnection connection = new P8AddinUserIdServiceConnection(BASE_ADDRESS + "P8AddinUserIdService", null);
            string userId = Caller.Own.DecryptToString(connection.GetNewUserId(Caller.PublicKeyRequest()).Result);
            connection.ValidateUserId(Caller.ForServer.Encrypt(userId));
            return userId;
        }

        [Fact]
        public void UserIdConnectionRegistersAndValidates()
        {
            P8AddinUserIdServiceConnection connection = new P8AddinUserIdServiceConnection(BASE_ADDRESS + "P8AddinUserIdService", null);
            // A refused call rebuilds the client, which must keep the connection's own address.
            Assert.False(connection.ValidateUserId(Caller.ForServer.Encrypt(Guid.NewGuid().ToString())).IsValid);
            ServiceRequestResult<string> newUserId = connection.GetNewUserId(Caller.PublicKeyRequest());
            Assert.True(newUserId.IsValid);
            string userId = Caller.Own.DecryptToString(newUserId.Result);

            ServiceRequestResult<string> validated = connection.ValidateUserId(Caller.ForServer.Encrypt(userId));
            // The expected value is the user's stored hashed id as converted for sending.
            Assert.Equal(StringConverterForCommunication.ConvertForSending(P8AddinUser.FindByUserId(new Guid(userId)).HashedUserIdForWs), validated.Result);
        }

        [Fact]
        public void SessionIdConnectionOpensAndValidates()
        {
            string userId = register();
            P8AddinSessionIdServiceConnection connection = new P8AddinSessionIdServiceConnection(BASE_ADDRESS + "P8AddinSessionIdService", null);
            string sessionId = Caller.Own.DecryptToString(connection.GetNewSessionId(Caller.SessionRequest(userId, null)).Result);

            ServiceRequestResult<string> validated = connection.ValidateSessionId(Caller.SessionRequest(userId, sessionId));
            Assert.Equal(StringConverterForCommunication.ConvertForSending(P8AddinSession.FindBySessionId(new Guid(sessionId)).HashedSessionIdForWs), validated.Result);
        }

        [Fact]
        public void FileConnectionListsAndDownloads()
        {
            string userId = register();
            DataBaseTests.AddConfiguration(P8AddinUser.FindByUserId(new Guid(userId)), "8", true);
            byte[] content = Caller.WriteMacroFile("8");
            P8AddinFileServiceConnection connection = new P8AddinFileServiceConnection(BASE_ADDRESS + "P8AddinFileService", null);
            // P8Macro_0 names no configuration of this user, so the call fails and the connection
            // rebuilds its client before the next call.
            Assert.False(connection.GetMacroFile(Caller.FileRequest(userId, "P8Macro_0")).IsValid);

            IConfigurationInfoWebContract configuration = connection.GetConfigurations(Caller.ForServer.Encrypt(userId)).Result.Single();
            Assert.Equal("8", configuration.IdForP8);
            Assert.Equal("P8Macro_8", configuration.FileName);
            Assert.True(configuration.IsMacroFileGenerated);
            Assert.NotNull(configuration.FileGeneratedTime);
            Assert.Equal("MAT-8", configuration.MaterialNumber);
            Assert.Equal("my cable", configuration.UserConfigurationDescription);
            Assert.StartsWith("<CAB-7>", configuration.ConfigurationDescription);

            Assert.Equal(content, Caller.Des.DecryptToBytes(connection.GetMacroFile(Caller.FileRequest(userId, configuration.FileName)).Result));
        }

        [Fact]
        public void CableVerificationConnectionGetsTheDescriptor()
        {
            string userId = register();
            DataBaseTests.AddConfiguration(P8AddinUser.FindByUserId(new Guid(userId)), "9", true);
            P8AddinCableVerificationServiceConnection connection = new P8AddinCableVerificationServiceConnection(BASE_ADDRESS + "P8AddinCableVerificationService", null);
            // Configuration "0" does not exist for this user, so the result is invalid; the call
            // with "9" then runs on the rebuilt client.
            Assert.False(connection.GetCableConfigurationDescriptor(Caller.DescriptorRequest(userId, "0")).IsValid);

            ServiceRequestResult<string> result = connection.GetCableConfigurationDescriptor(Caller.DescriptorRequest(userId, "9"));

            // The decrypted reply is XML; configuration "9" yields material MAT-9 and two plug
            // strips.
            CableConfigurationDescriptor descriptor = XmlStructureSerializer<CableConfigurationDescriptor>.Deserialize(Caller.Des.DecryptToBytes(result.Result));
            Assert.Equal("MAT-9", descriptor.MaterialNumber);
            Assert.Equal(2, descriptor.PlugStrips.Count);
        }

        [Fact]
        public void RefusedOrUnreachableServiceGivesAnInvalidResult()
        {
            P8AddinSessionIdServiceConnection connection = new P8AddinSessionIdServiceConnection(BASE_ADDRESS + "P8AddinSessionIdService", null);
            // A random user id was never registered, so the service refuses with its own message.
            ServiceRequestResult<string> refused = connection.GetNewSessionId(Caller.SessionRequest(Guid.NewGuid().ToString(), null));
            Assert.False(refused.IsValid);
            Assert.Equal("Validation of the userId failed.", refused.ErrorMessage);
            // After the refusal, the same connection works again for a registered user.
            Assert.True(connection.GetNewSessionId(Caller.SessionRequest(register(), null)).IsValid);

            ServiceRequestResult<IConfigurationInfoWebContract[]> unreachable =
                new P8AddinFileServiceConnection("http://localhost:1/P8AddinFileService", null).GetConfigurations("x");
            Assert.False(unreachable.IsValid);
            Assert.Null(unreachable.Result);
            Assert.False(string.IsNullOrEmpty(unreachable.ErrorMessage));
        }
    }
}
