/*
 * Wraps the generated user id service client, returning each call's reply or failure message as a
 * ServiceRequestResult. Clients are built as in the file service connection, with the previous
 * client aborted and its operation timeout carried over. The two calls recover differently:
 * GetNewUserId rebuilds the client only when its state is no longer Opened, while ValidateUserId
 * rebuilds after every failure.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.ServiceModel;

using RenneRel.Api.P8Addin.Connection;
using RenneRel.Diagnostics;
using RenneRel.Tools.P8Addin.Connection.Internals;
using RenneRel.Tools.P8Addin.Connection.P8AddinUserIdServiceReference;

namespace RenneRel.Tools.P8Addin.Connection
{
    public class P8AddinUserIdServiceConnection : IP8AddinUserIdServiceConnection
    {
        /// <summary>
        /// Replaced after failures; its current value is the client that getP8AddinUserIdService
        /// retires.
        /// </summary>
        private P8AddinUserIdServiceClient _p8UserIdService;
        private readonly string _url;
        private readonly IWebProxy _proxy;

        public P8AddinUserIdServiceConnection()
        {
          // Logs the caller's location one frame up, so uses of the settings-based constructor can
          // be traced.
          RenneRelLog.ForLocation(new StackTrace(1), "Default constructor of '{0}' is used.", GetType());
          
          _url = ServiceSettings.AddinUserServiceURL;
          _p8UserIdService = getP8AddinUserIdService(_url, null);
          // One minute per call, set only for clients built by this constructor and the ones
          // rebuilt from them.
          _p8UserIdService.InnerChannel.OperationTimeout = new TimeSpan(0, 1, 0);
        }

        public P8AddinUserIdServiceConnection(string url, IWebProxy proxy)
        {
              if (string.IsNullOrEmpty(url)) throw new InvalidOperationException("Url address for P8AddinUserIdService cannot be empty.\nPlease check your settings file.");

           _url = url;
           _proxy = proxy;
           _p8UserIdService = getP8AddinUserIdService(url, proxy);
        }

        private P8AddinUserIdServiceClient getP8AddinUserIdService(string url, IWebProxy proxy)
        {
            var config = new P8AddinWCFConfigurationTool();
            var binding = config.GetServiceExtendedBinding(proxy);
            var endpoint = config.GetEndpointAddress(url);
            var p8AddinUserIdService = new P8AddinUserIdServiceClient(binding, endpoint);
            config.InitializeServiceClientCredentials(p8AddinUserIdService.ClientCredentials);
            // While a constructor runs, _p8UserIdService is null, so the first client replaces
            // none. Later calls pass the failed client, which is aborted once its timeout is
            // copied.
            config.ReplaceServiceClient(_p8UserIdService, p8AddinUserIdService);

            return p8AddinUserIdService;
        }

        public ServiceRequestResult<string> GetNewUserId(string data)
        {
            try
            {
                return new ServiceRequestResult<string>(_p8UserIdService.GetNewUserId(data));
            }
            catch (FaultException<ApplicationException> ex)
            {
                // A client still in the Opened state is kept, so a fault reported over a working
                // channel gives an invalid result and the next call reuses that channel. A Faulted
                // or Closed client is rebuilt from the stored url and proxy.
                bool isAlive = _p8UserIdService.State == CommunicationState.Opened;
                if (!isAlive)
                {
                  _p8UserIdService = getP8AddinUserIdService(_url, _proxy);
                }

                return ServiceRequestResult<string>.GetInvalid(ex.Message);
            }
            catch (FaultException ex)
            {
                bool isAlive = _p8UserIdService.State == CommunicationState.Opened;
                if (!isAlive)
                {
                  _p8UserIdService = getP8AddinUserIdService(_url, _proxy);
                } 
                // Only this branch logs the fault reason, after the optional rebuild; the typed
                // fault caught above is not logged.
                RenneRelLog.Error(ex.Reason.ToString());
                return ServiceRequestResult<string>.GetInvalid(ex.Message);
            }
            catch (Exception ex)
            {
                bool isAlive = _p8UserIdService.State == CommunicationState.Opened;
                if (!isAlive)
                {
                  _p8UserIdService = getP8AddinUserIdService(_url, _proxy);
                } 

                return ServiceRequestResult<string>.GetInvalid(ex.Message);
            }

        }

        public ServiceRequestResult<string> ValidateUserId(string data)
        {
            try
            {
                return new ServiceRequestResult<string>(_p8UserIdService.ValidateUserId(data));
            }
            catch (FaultException<ApplicationException> ex)
            {
                // No state check here: any failure replaces the client, even one still Opened,
                // before the invalid result is returned.
                _p8UserIdService = getP8AddinUserIdService(_url, _proxy);

                return ServiceRequestResult<string>.GetInvalid(ex.Message);
            }
            catch (FaultException ex)
            {
                // The reason is logged before the rebuild, so it reaches the log even if building
                // the new client throws.
                RenneRelLog.Error(ex.Reason.ToString());
                _p8UserIdService = getP8AddinUserIdService(_url, _proxy);
                return ServiceRequestResult<string>.GetInvalid(ex.Message);
            }
            catch (Exception ex)
            {
                _p8UserIdService = getP8AddinUserIdService(_url, _proxy);
                return ServiceRequestResult<string>.GetInvalid(ex.Message);
            }

        }
    }
}
