/*
 * Formats a failed SOAP call for logging as the client's URL and the exception as
 * ExceptionFormatter renders it, on tab-indented lines. A null argument throws
 * ArgumentNullException.
 */
using System;
using System.Web.Services.Protocols;

using RenneRel.Diagnostics;

namespace RenneRel.Tools.P8Addin.Connection.Internals
{
    internal static class SoapExceptionFormatter
    {
        public static string FormatException(SoapHttpClientProtocol service, Exception e)
        {
            if (service == null) throw new ArgumentNullException("service");
            if (e == null) throw new ArgumentNullException("e");

            return string.Format("Exception thrown while connecting to server\n\tUrl: {0}\n\tException: {1}",
                                 service.Url,
                                 ExceptionFormatter.FormatException(e));
        }
    }
}
