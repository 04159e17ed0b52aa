// Stand-in for Castle.ActiveRecord, which NuGet does not serve here: only the exception that the
// services catch. Quadato.Core.DataBase throws it for every failure of the database.
using System;

namespace Castle.ActiveRecord.Framework
{
    public class ActiveRecordException : Exception
    {
        public ActiveRecordException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
