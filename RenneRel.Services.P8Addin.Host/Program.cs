// Stand-in for IIS, which is not on these machines: hosts the four services itself.
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using RenneRel.Diagnostics;
using RenneRel.Services.P8Addin.DataProvider.Services;
using RenneRel.Tools.P8Addin.Connection.Internals;

namespace RenneRel.Services.P8Addin.Host
{
    /// <summary>
    /// Opens a ServiceHost for each service under the base address (first argument, default
    /// http://localhost:8731/), with the clients' binding and the certificate CN=EldeRixAddinServer
    /// from the machine store, and runs until it is stopped.
    /// </summary>
    public static class Program
    {
        private static readonly Type[] Services =
        {
            typeof(P8AddinUserIdService), typeof(P8AddinSessionIdService), typeof(P8AddinFileService), typeof(P8AddinCableVerificationService)
        };

        private static void Main(string[] args)
        {
            string baseAddress = args.Length > 0 ? args[0] : "http://localhost:8731/";
            Open(baseAddress);
            RenneRelLog.General("The services are listening at {0}.", baseAddress);
            Thread.Sleep(Timeout.Infinite);
        }

        public static ServiceHost[] Open(string baseAddress)
        {
            return Services.Select(service =>
            {
                ServiceHost host = new ServiceHost(service, new Uri(new Uri(baseAddress), service.Name));
                host.AddServiceEndpoint(service, new P8AddinWCFConfigurationTool().GetServiceExtendedBinding(null), "");
                ServiceCredentials credentials = new ServiceCredentials();
                credentials.ServiceCertificate.SetCertificate(StoreLocation.LocalMachine, StoreName.My,
                                                              X509FindType.FindBySubjectDistinguishedName, "CN=EldeRixAddinServer");
                host.Description.Behaviors.Add(credentials);
                host.Open();
                return host;
            }).ToArray();
        }
    }
}
