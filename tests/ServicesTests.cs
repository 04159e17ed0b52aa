/*
 * These tests call the id, session, file and verification services the way a client would. newUser
 * asks P8AddinUserIdService for an id with Caller.PublicKeyRequest and decrypts the reply with
 * Caller.Own. It can then validate the id by sending it encrypted with Caller.ForServer. Later
 * requests are built through Caller from that id. Data is seeded with
 * DataBaseTests.AddConfiguration and Caller.WriteMacroFile. Refusals arrive as
 * FaultException<string>, and assertFault checks their Detail.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Quadato.Core.DataBase.Mappings.P8Addin;
using RenneRel.Api.P8Addin.Serialization;
using RenneRel.Api.P8Addin.Tools;
using RenneRel.Services.P8Addin.DataProvider.Services;
using RenneRel.Services.P8Addin.DataProvider.WebContracts;
using Xunit;

namespace RenneRel.P8Addin.Tests
{
    public class ServicesTests
    {
        /// <summary>
        /// Passing false leaves the user unvalidated, which the refusal tests rely on.
        /// </summary>
        private static string newUser(bool validate)
        {
            P8AddinUserIdService service = new P8AddinUserIdService();
            string userId = Caller.Own.DecryptToString(service.GetNewUserId(Caller.PublicKeyRequest()));
            if (validate)
                service.ValidateUserId(Caller.ForServer.Encrypt(userId));
            return userId;
        }

        private static void assertFault(string message, Action call)
        {
            // Only the start of Detail is compared, so a message that carries extra text, such as
            // a file path, still matches.
            Assert.StartsWith(message, Assert.Throws<FaultException<string>>(() => call()).Detail);
        }

        [Fact]
        public void UserIdIsIssuedForTheCallerAndValidated()
        {
            P8AddinUserIdService service = new P8AddinUserIdService();
            string userId = Caller.Own.DecryptToString(service.GetNewUserId(Caller.PublicKeyRequest()));
            P8AddinUser user = P8AddinUser.FindByUserId(new Guid(userId));
            Assert.False(user.IsValidated);

            // Validation returns the stored hash after
            // StringConverterForCommunication.ConvertForSending and sets IsValidated in the
            // database.
            Assert.Equal(StringConverterForCommunication.ConvertForSending(user.HashedUserIdForWs), service.ValidateUserId(Caller.ForServer.Encrypt(userId)));
            Assert.True(P8AddinUser.FindByUserId(user.UserIdForWs).IsValidated);
            assertFault("Validation of the userId failed.", () => service.ValidateUserId(Caller.ForServer.Encrypt(Guid.NewGuid().ToString())));
        }

        [Fact]
        public void SessionIsIssuedAndValidated()
        {
            string userId = newUser(true);
            P8AddinSessionIdService service = new P8AddinSessionIdService();
            // The first request carries no session id. Validation later sends the issued id back
            // with the same user.
            string sessionId = Caller.Own.DecryptToString(service.GetNewSessionId(Caller.SessionRequest(userId, null)));

            string hash = service.ValidateSessionId(Caller.SessionRequest(userId, sessionId));
            P8AddinSession session = P8AddinSession.FindBySessionId(new Guid(sessionId));
            Assert.True(session.IsValidated);
            Assert.Equal(StringConverterForCommunication.ConvertForSending(session.HashedSessionIdForWs), hash);
        }

        [Fact]
        public void SessionIsRefusedToUnvalidatedOtherOrUnknown()
        {
            P8AddinSessionIdService service = new P8AddinSessionIdService();
            // An unvalidated user is refused a session with the user-validation message.
            assertFault("Validation of the userId failed.", () => service.GetNewSessionId(Caller.SessionRequest(newUser(false), null)));

            string owner = newUser(true);
            string sessionId = Caller.Own.DecryptToString(service.GetNewSessionId(Caller.SessionRequest(owner, null)));
            // A different validated user cannot validate the owner's session. An unknown session
            // id and an expired session both get the sessionId message instead.
            assertFault("The user doesn't own the session.", () => service.ValidateSessionId(Caller.SessionRequest(newUser(true), sessionId)));
            assertFault("Validation of the sessionId failed.", () => service.ValidateSessionId(Caller.SessionRequest(owner, Guid.NewGuid().ToString())));

            P8AddinSession session = P8AddinSession.FindBySessionId(new Guid(sessionId));
            session.IsExpired = true;
            session.Save();
            assertFault("Validation of the sessionId failed.", () => service.ValidateSessionId(Caller.SessionRequest(owner, sessionId)));
        }

        [Fact]
        public void ConfigurationsLeaveOutFilesDownloadedSinceTheirGeneration()
        {
            string userId = newUser(true);
            P8AddinUser user = P8AddinUser.FindByUserId(new Guid(userId));
            // Configuration 1 is not generated, and 2 is generated with a macro file.
            // Configuration 3 is generated but then downloaded after its generation time.
            DataBaseTests.AddConfiguration(user, "1", false);
            DataBaseTests.AddConfiguration(user, "2", true);
            Caller.WriteMacroFile("2");
            P8AddinPlugConfiguration downloaded = DataBaseTests.AddConfiguration(user, "3", true);
            Caller.WriteMacroFile("3");
            downloaded.TimeFileLastDownloaded = DateTime.Now;
            downloaded.Save();

            ConfigurationInfoWebContract[] configurations = new P8AddinFileService().GetConfigurations(Caller.ForServer.Encrypt(userId));

            // Configuration 3 is left out because its last download is later than its generation.
            // The other two keep their order, and IsMacroFileGenerated follows IsP8Generated.
            Assert.Equal(new[] { "1", "2" }, configurations.Select(configuration => configuration.IdForP8));
            Assert.False(configurations[0].IsMacroFileGenerated);
            Assert.True(configurations[1].IsMacroFileGenerated);
            Assert.Equal("P8Macro_2", configurations[1].FileName);
            // The description is the cable article in angle brackets, then each ending's type and
            // terminal count, here Signal and Power with 3 pins each.
            Assert.Equal("<CAB-7><%Signal% 3-%Pin%><%Power% 3-%Pin%>", configurations[1].ConfigurationDescription);
            // The same refusal applies when an unvalidated user asks for the list.
            assertFault("Validation of the userId failed.", () => new P8AddinFileService().GetConfigurations(Caller.ForServer.Encrypt(newUser(false))));
        }

        [Fact]
        public void MacroFileComesEncryptedAndItsDownloadIsRecorded()
        {
            string userId = newUser(true);
            P8AddinUser user = P8AddinUser.FindByUserId(new Guid(userId));
            DataBaseTests.AddConfiguration(user, "4", true);
            byte[] content = Caller.WriteMacroFile("4");

            string encrypted = new P8AddinFileService().GetMacroFile(Caller.FileRequest(userId, "P8Macro_4"));

            // The reply decrypts with Caller.Des to exactly the bytes that were written.
            Assert.Equal(content, Caller.Des.DecryptToBytes(encrypted));
            P8AddinPlugConfiguration stored = P8AddinUser.FindByUserId(user.UserIdForWs).MacroFileInfos.Single();
            // One served file raises DownloadCount to 1 and stamps TimeFileLastDownloaded.
            Assert.Equal(1, stored.DownloadCount);
            Assert.NotNull(stored.TimeFileLastDownloaded);
        }

        [Fact]
        public void MacroFileOutsideTheFolderOrOfNoConfigurationIsRefused()
        {
            string userId = newUser(true);
            DataBaseTests.AddConfiguration(P8AddinUser.FindByUserId(new Guid(userId)), "5", true);
            // With the macro file gone, the fault detail starts with that file's path. A name that
            // matches no configuration, such as "P8Macro_6", gets the availability message.
            // Neither case counts as a download.
            File.Delete("/tmp/p8addin-tests/macros/P8Macro_5.ema");
            P8AddinFileService service = new P8AddinFileService();

            assertFault("/tmp/p8addin-tests/macros/P8Macro_5.ema", () => service.GetMacroFile(Caller.FileRequest(userId, "P8Macro_5")));
            assertFault("The provided file name is not available", () => service.GetMacroFile(Caller.FileRequest(userId, "P8Macro_6")));
            Assert.Equal(0, P8AddinUser.FindByUserId(new Guid(userId)).MacroFileInfos.Single().DownloadCount);
        }

        [Fact]
        public void DescriptorTellsEachTerminalsConnections()
        {
            string userId = newUser(true);
            P8AddinUser user = P8AddinUser.FindByUserId(new Guid(userId));
            DataBaseTests.AddConfiguration(user, "6", true);
            DataBaseTests.AddConfiguration(user, "7", false);
            P8AddinCableVerificationService service = new P8AddinCableVerificationService();

            CableConfigurationDescriptor descriptor = XmlStructureSerializer<CableConfigurationDescriptor>.Deserialize(
                Caller.Des.DecryptToBytes(service.GetCableConfigurationDescriptor(Caller.DescriptorRequest(userId, "6"))));

            // The part number carries a prefix before the cable article "CAB-7". The length comes
            // back as the string "2.5".
            Assert.Equal("TALSANIA.CAB-7", descriptor.CablePartNumber);
            Assert.Equal("2.5", descriptor.CableLength);
            Assert.Equal(3, descriptor.CableWireCount);
            Assert.Equal("MAT-6", descriptor.MaterialNumber);
            Assert.Equal(new[] { "PLUG-L", "PLUG-R" }, descriptor.PlugStrips.Select(strip => strip.PartNumber));
            // Left terminal 2 reaches B through wire 2 and terminal 3 through the bridge, and 3
            // likewise reaches C and 2. The right plug has no bridges, so each terminal reaches
            // only its wire partner.
            Assert.Equal("1>A 2>B,3 3>C,2", describe(descriptor.PlugStrips[0]));
            Assert.Equal("A>1 B>2 C>3", describe(descriptor.PlugStrips[1]));
            // Configuration 7 is not generated and gets no descriptor.
            assertFault("The provided file configurationId is not available", () => service.GetCableConfigurationDescriptor(Caller.DescriptorRequest(userId, "7")));
        }

        private static string describe(PlugStripDescriptor strip)
        {
            // Each plug is rendered as its name, ">" and its targets joined by commas, with the
            // plugs separated by spaces, for example "2>B,3".
            return string.Join(" ", strip.Plugs.Select(plug => plug.Name + ">" + string.Join(",", plug.TargetPlugs.Select(target => target.Name))));
        }
    }
}
