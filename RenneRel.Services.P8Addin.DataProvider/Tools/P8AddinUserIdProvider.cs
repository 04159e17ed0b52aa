/*
 * Creates add-in user records and checks their ids in three steps. GetNewUserId inserts an
 * unvalidated record, and ValidateUserId sets its IsValidated flag. Only after that does
 * CheckUserValidity, which the data operations call, let the id through. Ids arrive as GUID
 * strings, so a malformed one throws from the Guid constructor before any lookup.
 */
using System;
using Castle.ActiveRecord.Framework;
using Quadato.Core.DataBase.Mappings.P8Addin;
using RenneRel.Diagnostics;

namespace RenneRel.Services.P8Addin.DataProvider.Tools
{
    internal static class P8AddinUserIdProvider
    {
        public static string GetNewUserId()
        {
            P8AddinUser user = new P8AddinUser();

            try
            {
                user.Create();

                return user.UserIdForWs.ToString();
            }
            catch (ActiveRecordException activeRecordException)
            {
                RenneRelLog.Error("Failed to create the new P8UserId. Check if the database contains proper tables for P8 Addin.",
                              activeRecordException);
                throw;
            }
        }

        public static void CheckUserValidity(string userId)
        {
            Guid userGuid = new Guid(userId);

            // The empty GUID is rejected up front, without a database query.
            if (userGuid == Guid.Empty)
                throw new ArgumentException("Validation of the userId failed.");

            P8AddinUser user = P8AddinUser.FindByUserId(userGuid);

            if (user == null)
                throw new ArgumentException("Validation of the userId failed.");

            // All three failures raise the same message, so a caller cannot tell an unknown id
            // from an unvalidated one.
            if (user.IsValidated)
                return;

            throw new ArgumentException("Validation of the userId failed.");
        }


        public static string ValidateUserId(string userId)
        {
            Guid userGuid = new Guid(userId);

            if (userGuid == Guid.Empty)
                throw new ArgumentException("Validation of the userId failed.");

            P8AddinUser user = P8AddinUser.FindByUserId(userGuid);

            if (user == null)
                throw new ArgumentException("Validation of the userId failed.");

            // Repeat validations of an already validated user return the hash without saving
            // again.
            if (!user.IsValidated)
            {
                user.IsValidated = true;
                user.Save();
            }

            return user.HashedUserIdForWs;
        }

    }
}
