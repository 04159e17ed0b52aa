using System;
using System.Collections.Generic;

namespace Quadato.Core.DataBase.Mappings.P8Addin
{
    /// <summary>
    /// A user of the add-in; the database gives UserIdForWs to a new row.
    /// </summary>
    public class P8AddinUser : DataBaseRecord
    {
        public int IdUser { get; set; }
        public Guid UserIdForWs { get; set; }
        public bool IsValidated { get; set; }
        public IList<P8AddinPlugConfiguration> MacroFileInfos { get; set; }

        public string HashedUserIdForWs
        {
            get { return Hash(UserIdForWs); }
        }

        /// <summary>
        /// Null when no user has the id.
        /// </summary>
        public static P8AddinUser FindByUserId(Guid userId)
        {
            return FindOne<P8AddinUser>(user => user.UserIdForWs == userId);
        }
    }
}
