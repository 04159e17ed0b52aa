/*
 * Holds a WCF client for the cable verification service, built from a url and an optional proxy
 * through P8AddinWCFConfigurationTool. GetCableConfigurationDescriptor forwards the serialized
 * request and wraps the reply in a valid result. On any exception it rebuilds the client from the
 * stored url and proxy, so later calls go to the same address, and returns the message as an
 * invalid result. The default constructor reads the address from ServiceSettings, logs its own use
 * with the caller's location and sets the call timeout.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.ServiceModel;

using RenneRel.Api.P8Addin.Connection;
using RenneRel.Diagnostics;
using RenneRel.Tools.P8Addin.Connection.Internals;
using RenneRel.Tools.P8Addin.Connection.P8AddinCableVerificationServiceReference;

namespace RenneRel.Tools.P8Addin.Connection
{
    /// <summary>
    /// Wraps a WCF client for the cable verification service; failures come back as invalid
    /// results, never as exceptions.
    /// </summary>
    public class P8AddinCableVerificationServiceConnection : IP8AddinCableVerificationServiceConnection
    {
        /// <summary>
        /// Not readonly because each failed call replaces it with a newly built client.
        /// </summary>
        private P8AddinCableVerificationServiceClient _p8CableVerificationService;
        /// <summary>
        /// Kept only so that a failed call can rebuild the client against the same address and
        /// proxy.
        /// </summary>
        private readonly string _url;
        private readonly IWebProxy _proxy;

        public P8AddinCableVerificationServiceConnection()
        {
            RenneRelLog.ForLocation(new StackTrace(1), "Default constructor of '{0}' is used.", GetType());

            _url = ServiceSettings.AddinCableVerificationServiceURL;
            // The field is still null here, so ReplaceServiceClient receives null as the client
            // held so far.
            _p8CableVerificationService = getP8AddinCableVerificationService(_url, null);
            // One minute per call, set only for clients built by this constructor and the ones
            // rebuilt from them.
            _p8CableVerificationService.InnerChannel.OperationTimeout = new TimeSpan(0, 1, 0);
        }

        public P8AddinCableVerificationServiceConnection(string url, IWebProxy proxy)
        {
            // A null or empty url is refused at once; the default constructor makes no such check
            // on the configured address.
            if (string.IsNullOrEmpty(url)) throw new InvalidOperationException("Url address for P8AddinCableVerificationService cannot be empty.\nPlease check your settings file.");

            _url = url;
            _proxy = proxy;
            _p8CableVerificationService = getP8AddinCableVerificationService(url, proxy);
        }

        private P8AddinCableVerificationServiceClient getP8AddinCableVerificationService(string url, IWebProxy proxy)
        {
            var config = new P8AddinWCFConfigurationTool();
            var binding = config.GetServiceExtendedBinding(proxy);
            var endpoint = config.GetEndpointAddress(url);
            var p8AddinCableVerificationService = new P8AddinCableVerificationServiceClient(binding, endpoint);
            config.InitializeServiceClientCredentials(p8AddinCableVerificationService.ClientCredentials);
            // Receives the client currently held in the field and the new one; the caller stores
            // the returned client afterwards.
            config.ReplaceServiceClient(_p8CableVerificationService, p8AddinCableVerificationService);

            return p8AddinCableVerificationService;
        }

        /// <summary>
        /// configurationData is the XML-serialized encrypted descriptor request; the string
        /// returned is whatever the service sends, still encrypted.
        /// </summary>
        public ServiceRequestResult<string> GetCableConfigurationDescriptor(byte[] configurationData)
        {
            try
            {
                return new ServiceRequestResult<string>(_p8CableVerificationService.GetCableConfigurationDescriptor(configurationData));
            }
            catch (FaultException ex)
            {
                // Only service faults log their reason; other exceptions such as an unreachable
                // endpoint are returned without logging.
                RenneRelLog.Error(ex.Reason.ToString());
                // The client is rebuilt before returning, so the next call does not use the client
                // that failed.
                _p8CableVerificationService = getP8AddinCableVerificationService(_url, _proxy);
                return ServiceRequestResult<string>.GetInvalid(ex.Message);
            }
            catch (Exception ex)
            {
                _p8CableVerificationService = getP8AddinCableVerificationService(_url, _proxy);
                return ServiceRequestResult<string>.GetInvalid(ex.Message);
            }
        }
    }
}
