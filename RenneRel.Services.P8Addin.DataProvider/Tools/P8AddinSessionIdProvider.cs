/*
 * Creates add-in sessions tied to a user and validates a session against its owner.
 * GetNewSessionId inserts a session row and returns its web-service id. ValidateSessionId looks up
 * the session and the user by GUID, rejects missing, expired or foreign sessions, marks the
 * session validated once and returns a hashed id.
 */
using System;
using Castle.ActiveRecord.Framework;
using Quadato.Core.DataBase.Mappings.P8Addin;
using RenneRel.Diagnostics;

namespace RenneRel.Services.P8Addin.DataProvider.Tools
{
    internal static class P8AddinSessionIdProvider
    {
        public static string GetNewSessionId(P8AddinUser user)
        {
            if (user == null)
                throw new ArgumentNullException("user");

            P8AddinSession session = new P8AddinSession();

            try
            {
                session.User = user;

                session.Create();

                return session.SessionIdForWs.ToString();
            }
            catch (ActiveRecordException activeRecordException)
            {
                // The database failure is logged with a hint about the tables and then rethrown,
                // so the caller still sees the original exception.
                RenneRelLog.Error("Failed to create the new P8SessionId. Check if the database contains proper tables for P8 Addin.",
                              activeRecordException);
                throw;
            }
        }


        public static string ValidateSessionId(string sessionId, string userId)
        {
            Guid sessionGuid = new Guid(sessionId);

            P8AddinSession session = P8AddinSession.FindBySessionId(sessionGuid);

            Guid userGuid = new Guid(userId);

            P8AddinUser user = P8AddinUser.FindByUserId(userGuid);

            if (session == null)
                throw new ArgumentException("Validation of the sessionId failed.");

            if (session.IsExpired)
                throw new ArgumentException("Validation of the sessionId failed.");

            // Ownership is compared by IdUser, so the session must reference the same user record
            // as the id that was sent in.
            if (user == null || session.User == null || user.IdUser != session.User.IdUser)
                throw new ArgumentException("The user doesn't own the session.");

            // The flag is written only on the first successful validation; later calls skip the
            // save.
            if (!session.IsValidated)
            {
                session.IsValidated = true;
                session.Save();
            }

            return session.HashedSessionIdForWs;
        }

    }
}
