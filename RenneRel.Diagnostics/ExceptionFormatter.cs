using System;
using System.Text;

namespace RenneRel.Diagnostics
{
    public static class ExceptionFormatter
    {
        /// <summary>
        /// Type, message and stack trace of the exception and of each inner exception.
        /// </summary>
        public static string FormatException(Exception exception)
        {
            StringBuilder result = new StringBuilder();
            for (Exception e = exception; e != null; e = e.InnerException)
            {
                if (e != exception)
                    result.Append("\n\tInner exception: ");
                result.AppendFormat("{0}: {1}\n{2}", e.GetType().FullName, e.Message, e.StackTrace);
            }
            return result.ToString();
        }
    }
}
