/*
 * Holds a WCF client for the session identifier service, built from a url and an optional proxy
 * through P8AddinWCFConfigurationTool. GetNewSessionId and ValidateSessionId both forward the
 * serialized request bytes through request. That helper wraps the reply in a valid result. On any
 * exception it rebuilds the client from the stored url and proxy and returns the message as an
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
using RenneRel.Tools.P8Addin.Connection.P8AddinSessionIdServiceReference;

namespace RenneRel.Tools.P8Addin.Connection
{
    /// <summary>
    /// Wraps a WCF client for the session identifier service; failures come back as invalid
    /// results, never as exceptions.
    /// </summary>
    public class P8AddinSessionIdServiceConnection : IP8AddinSessionIdServiceConnection
    {
        /// <summary>
        /// Not readonly because request swaps in a freshly built client after every failure.
        /// </summary>
        private P8AddinSessionIdServiceClient _p8SessionIdService;
        /// <summary>
        /// Stored so a rebuild reaches the same address; the tests check that a refused call leaves
        /// the connection usable.
        /// </summary>
        private readonly string _url;
        private readonly IWebProxy _proxy;

        public P8AddinSessionIdServiceConnection()
        {
            RenneRelLog.ForLocation(new StackTrace(1), "Default constructor of '{0}' is used.", GetType());

            _url = ServiceSettings.AddinSessionServiceURL;
            // The field is still null at this point, so ReplaceServiceClient gets null as the
            // previous client.
            _p8SessionIdService = getP8AddinSessionIdService(_url, null);
            // One minute per call, set only for clients built by this constructor and the ones
            // rebuilt from them.
            _p8SessionIdService.InnerChannel.OperationTimeout = new TimeSpan(0, 1, 0);
        }

        public P8AddinSessionIdServiceConnection(string url, IWebProxy proxy)
        {
            // Null or empty url throws here; the default constructor does not check the configured
            // address.
            if (string.IsNullOrEmpty(url)) throw new InvalidOperationException("Url address for P8AddinSessionIdService cannot be empty.\nPlease check your settings file.");

            _url = url;
            _proxy = proxy;
            _p8SessionIdService = getP8AddinSessionIdService(url, proxy);
        }

        private P8AddinSessionIdServiceClient getP8AddinSessionIdService(string url, IWebProxy proxy)
        {
            var config = new P8AddinWCFConfigurationTool();
            var binding = config.GetServiceExtendedBinding(proxy);
            var endpoint = config.GetEndpointAddress(url);
            var p8AddinSessionIdService = new P8AddinSessionIdServiceClient(binding, endpoint);
            config.InitializeServiceClientCredentials(p8AddinSessionIdService.ClientCredentials);
            // Gets the client held so far and the new one; the caller assigns the returned client
            // to the field.
            config.ReplaceServiceClient(_p8SessionIdService, p8AddinSessionIdService);

            return p8AddinSessionIdService;
        }

        /// <summary>
        /// userData is the XML-serialized EncryptedSessionIdInfo without SessionId; the reply text
        /// is passed on still encrypted.
        /// </summary>
        public ServiceRequestResult<string> GetNewSessionId(byte[] userData)
        {
            return request(() => _p8SessionIdService.GetNewSessionId(userData));
        }

        /// <summary>
        /// Same request type, now carrying the encrypted SessionId.
        /// </summary>
        public ServiceRequestResult<string> ValidateSessionId(byte[] userData)
        {
            return request(() => _p8SessionIdService.ValidateSessionId(userData));
        }

        /// <summary>
        /// Any failure rebuilds the client from the connection's url and proxy and returns the
        /// message as an invalid result.
        /// </summary>
        private ServiceRequestResult<string> request(Func<string> call)
        {
            try
            {
                return new ServiceRequestResult<string>(call());
            }
            catch (FaultException ex)
            {
                // Service faults log their reason; other exceptions go straight to the invalid
                // result.
                RenneRelLog.Error(ex.Reason.ToString());
                // Rebuilt before returning, so the following call runs on a new client with the
                // same url and proxy.
                _p8SessionIdService = getP8AddinSessionIdService(_url, _proxy);
                return ServiceRequestResult<string>.GetInvalid(ex.Message);
            }
            catch (Exception ex)
            {
                _p8SessionIdService = getP8AddinSessionIdService(_url, _proxy);
                return ServiceRequestResult<string>.GetInvalid(ex.Message);
            }
        }
    }
}
