using System;

namespace Quadato.Core.DataBase.Mappings.P8Addin
{
    /// <summary>
    /// A session of a user; the database gives SessionIdForWs to a new row.
    /// </summary>
    public class P8AddinSession : DataBaseRecord
    {
        public int IdSession { get; set; }
        public Guid SessionIdForWs { get; set; }
        public P8AddinUser User { get; set; }
        public bool IsValidated { get; set; }
        public bool IsExpired { get; set; }

        public string HashedSessionIdForWs
        {
            get { return Hash(SessionIdForWs); }
        }

        /// <summary>
        /// Null when no session has the id.
        /// </summary>
        public static P8AddinSession FindBySessionId(Guid sessionId)
        {
            return FindOne<P8AddinSession>(session => session.SessionIdForWs == sessionId);
        }
    }
}
