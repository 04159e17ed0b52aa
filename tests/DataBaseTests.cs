/*
 * These tests store users, sessions and plug configurations through the ActiveRecord mappings and
 * read them back by their web-service ids. AddConfiguration builds the fixture cable described in
 * its summary and saves a configuration for a given user. ServicesTests also calls it to seed data
 * for the services. The tests check four things: id issuing and lookup, that IsValidated changes
 * persist after Save, that a configuration loads whole through its user's MacroFileInfos, and that
 * a create pointing at an unknown user fails with ActiveRecordException.
 */
using System;
using System.Linq;
using Castle.ActiveRecord.Framework;
using Quadato.Core.DataBase.Mappings.Ordering;
using Quadato.Core.DataBase.Mappings.P8Addin;
using Xunit;

namespace RenneRel.P8Addin.Tests
{
    public class DataBaseTests
    {
        /// <summary>
        /// Cable CAB-7 (3 wires, 2.5 m); left Signal plug PLUG-L: 1, 2, 3 carry wires 1, 2, 3 and
        /// 2-3 are bridged; right Power plug PLUG-R: A, B carry wires 1, 2 and C carries 3.
        /// </summary>
        internal static P8AddinPlugConfiguration AddConfiguration(P8AddinUser user, string idForUser, bool generated)
        {
            CableInfo cable = new CableInfo { ArticleNumber = "CAB-7" };
            PlugEnding left = new PlugEnding { EndingType = (int)EndingType.Signal, PlugArticleNumber = "PLUG-L" };
            PlugEnding right = new PlugEnding { EndingType = (int)EndingType.Power, PlugArticleNumber = "PLUG-R" };
            // Both arrays are indexed by wire - 1. Wire 1 pairs with "1" on the left and "A" on
            // the right, and wire 3 pairs with "3" and "C".
            string[] leftTerminals = { "1", "2", "3" }, rightTerminals = { "A", "B", "C" };
            for (int wire = 1; wire <= 3; wire++)
            {
                left.PinPoleWireAssignments.Add(new PinPoleWireAssignment { TerminalName = leftTerminals[wire - 1], WireNumber = wire });
                right.PinPoleWireAssignments.Add(new PinPoleWireAssignment { TerminalName = rightTerminals[wire - 1], WireNumber = wire });
            }
            // This is the only bridge, and it joins left terminals 2 and 3. The verification
            // descriptor later shows it as "2>B,3" and "3>C,2".
            left.Bridges.Add(new PlugBridge { FirstTerminalName = "2", SecondTerminalName = "3" });
            // The cable and both endings are created first, so they are already stored when the
            // configuration that refers to them is saved.
            cable.Create();
            left.Create();
            right.Create();

            // MaterialNumber is "MAT-" plus the id, for example "MAT-6" for "6". Generated
            // configurations get a TimeFileGenerated one hour in the past, so a download stamped
            // with DateTime.Now counts as later. Configurations that are not generated keep null.
            P8AddinPlugConfiguration configuration = new P8AddinPlugConfiguration
            {
                User = user, IdForUser = idForUser, IsP8Generated = generated, Description = "my cable", MaterialNumber = "MAT-" + idForUser,
                CableLength = 2.5, CableInfo = cable, LeftEnding = left, RightEnding = right,
                TimeFileGenerated = generated ? DateTime.Now.AddHours(-1) : (DateTime?)null
            };
            configuration.Save();
            return configuration;
        }

        [Fact]
        public void CreatedUserGetsItsIdAndIsFoundByIt()
        {
            P8AddinUser user = new P8AddinUser();
            user.Create();

            // Create alone gives the user a non-empty UserIdForWs.
            Assert.NotEqual(Guid.Empty, user.UserIdForWs);
            P8AddinUser found = P8AddinUser.FindByUserId(user.UserIdForWs);
            Assert.Equal(user.IdUser, found.IdUser);
            Assert.False(found.IsValidated);
            // The stored hash is 64 characters long and differs from the id's string form.
            Assert.Equal(64, found.HashedUserIdForWs.Length);
            Assert.NotEqual(user.UserIdForWs.ToString(), found.HashedUserIdForWs);
            // An unknown Guid gives null rather than an exception.
            Assert.Null(P8AddinUser.FindByUserId(Guid.NewGuid()));
        }

        [Fact]
        public void ValidatingSaves()
        {
            P8AddinUser user = new P8AddinUser();
            user.Create();
            P8AddinSession session = new P8AddinSession { User = user };
            session.Create();

            user.IsValidated = true;
            user.Save();
            session.IsValidated = true;
            session.Save();

            Assert.True(P8AddinUser.FindByUserId(user.UserIdForWs).IsValidated);
            P8AddinSession found = P8AddinSession.FindBySessionId(session.SessionIdForWs);
            Assert.True(found.IsValidated);
            Assert.Equal(user.IdUser, found.User.IdUser);
        }

        [Fact]
        public void ConfigurationLoadsThroughItsUser()
        {
            P8AddinUser user = new P8AddinUser();
            user.Create();
            AddConfiguration(user, "7", true);

            // Assert.Single checks that the user has exactly one configuration and returns it.
            P8AddinPlugConfiguration loaded = Assert.Single(P8AddinUser.FindByUserId(user.UserIdForWs).MacroFileInfos);
            Assert.Equal("7", loaded.IdForUser);
            Assert.True(loaded.IsP8Generated);
            Assert.Equal("CAB-7", loaded.CableInfo.ArticleNumber);
            Assert.Equal(2.5, loaded.CableLength);
            Assert.Equal((int)EndingType.Power, loaded.RightEnding.EndingType);
            // The assignments come back in the order they were added, so the third one carries
            // wire 3.
            Assert.Equal(new[] { "1", "2", "3" }, loaded.LeftEnding.PinPoleWireAssignments.Select(a => a.TerminalName));
            Assert.Equal(3, loaded.LeftEnding.PinPoleWireAssignments[2].WireNumber);
            Assert.Equal("3", Assert.Single(loaded.LeftEnding.Bridges).SecondTerminalName);
            // The right ending was given no bridges and must load with an empty list.
            Assert.Empty(loaded.RightEnding.Bridges);
        }

        [Fact]
        public void FailingCreateGivesActiveRecordException()
        {
            // IdUser -1 belongs to no stored user, and the test expects Create to fail with
            // ActiveRecordException.
            P8AddinSession session = new P8AddinSession { User = new P8AddinUser { IdUser = -1 } };
            Assert.Throws<ActiveRecordException>(() => session.Create());
        }
    }
}
