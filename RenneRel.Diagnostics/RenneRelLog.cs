using System;
using System.Diagnostics;

namespace RenneRel.Diagnostics
{
    /// <summary>
    /// Writes the log through System.Diagnostics.Trace, so each application chooses where it goes
    /// with its trace listeners.
    /// </summary>
    public static class RenneRelLog
    {
        public static void General(string format, params object[] args)
        {
            Trace.WriteLine(string.Format(format, args), "General");
        }

        public static void Error(string message)
        {
            Trace.WriteLine(message, "Error");
        }

        public static void Error(string message, Exception exception)
        {
            Trace.WriteLine(string.Format("{0}\n\t{1}", message, ExceptionFormatter.FormatException(exception)), "Error");
        }

        /// <summary>
        /// Names the method of the stack trace's first frame before the message.
        /// </summary>
        public static void ForLocation(StackTrace location, string format, params object[] args)
        {
            StackFrame frame = location.GetFrame(0);
            string method = frame == null || frame.GetMethod() == null ? "<unknown>" : frame.GetMethod().DeclaringType + "." + frame.GetMethod().Name;
            Trace.WriteLine(string.Format("{0}: {1}", method, string.Format(format, args)), "General");
        }
    }
}
