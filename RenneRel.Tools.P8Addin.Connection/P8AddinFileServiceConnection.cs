/*
 * Wraps the generated file service client, turning each call's reply or failure into a
 * ServiceRequestResult instead of letting exceptions reach callers. The client is built through
 * P8AddinWCFConfigurationTool from the url and proxy kept by the constructor. After any failed
 * call it is rebuilt, so the next call gets a fresh channel. Each rebuild aborts the old client
 * and carries its operation timeout over.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.ServiceModel;

using RenneRel.Api.P8Addin.Connection;
using RenneRel.Diagnostics;
using RenneRel.Tools.P8Addin.Connection.Internals;
using RenneRel.Tools.P8Addin.Connection.P8AddinFileServiceReference;

namespace RenneRel.Tools.P8Addin.Connection
{
    public class P8AddinFileServiceConnection : IP8AddinFileServiceConnection
    {
        /// <summary>
        /// Not readonly: each failure swaps in a new client, and getP8AddinFileService reads the
        /// current value in order to retire it.
        /// </summary>
        private P8AddinFileServiceClient _p8AddinFileService;
        private readonly string _url;
        private readonly IWebProxy _proxy;

        public P8AddinFileServiceConnection()
        {
              // StackTrace(1) skips this constructor's frame, so the log names the code that chose
              // the settings-based constructor.
              RenneRelLog.ForLocation(new StackTrace(1), "Default constructor of '{0}' is used.", GetType());

            _url = ServiceSettings.AddinFileServiceURL;
            _p8AddinFileService = getP8AddinFileService(_url, null);
            // One minute per call; this is set only here, so clients created by the other
            // constructor keep the binding's defaults. A rebuilt client takes over its timeout.
            _p8AddinFileService.InnerChannel.OperationTimeout = new TimeSpan(0, 1, 0);


        }

        public P8AddinFileServiceConnection(string url, IWebProxy proxy)
        {
              if (string.IsNullOrEmpty(url)) throw new InvalidOperationException("Url address for P8AddinFileService cannot be empty.\nPlease check your settings file.");

           _url = url;
           _proxy = proxy;
           _p8AddinFileService = getP8AddinFileService(url, proxy);
        }

        /// <summary>
        /// Builds a new client each time it is called; the client it replaces hands on its call
        /// timeout and is aborted here.
        /// </summary>
        private P8AddinFileServiceClient getP8AddinFileService(string url, IWebProxy proxy)
        {
              var config = new P8AddinWCFConfigurationTool();
            var binding = config.GetServiceExtendedBinding(proxy);
            var endpoint = config.GetEndpointAddress(url);
            var p8AddinFileService = new P8AddinFileServiceClient(binding, endpoint);
            config.InitializeServiceClientCredentials(p8AddinFileService.ClientCredentials);
            // While a constructor runs, _p8AddinFileService is still null, so nothing is replaced.
            // On a rebuild it holds the failed client, whose timeout moves to the new client
            // before the old one is aborted.
            config.ReplaceServiceClient(_p8AddinFileService, p8AddinFileService);

            return p8AddinFileService;
        }

        public ServiceRequestResult<IConfigurationInfoWebContract[]> GetConfigurations(string userData)
        {
            try
            {
                // The wrapper conversion is inside the try, so a failure while wrapping the reply
                // is handled like a failed call.
                return new ServiceRequestResult<IConfigurationInfoWebContract[]>(ConfigurationInfoWebContractWrapper.GetList(_p8AddinFileService.GetConfigurations(userData)));
            }
            catch (FaultException<ApplicationException> ex)
            {
                // After a failure the client is rebuilt from the url and proxy it was built from.
                _p8AddinFileService = getP8AddinFileService(_url, _proxy);
                return ServiceRequestResult<IConfigurationInfoWebContract[]>.GetInvalid(ex.Message);
            }
            catch (FaultException ex)
            {
                // The typed ApplicationException fault derives from FaultException, so it must
                // stay caught above this branch. Only this branch logs, and it writes the fault
                // reason.
                _p8AddinFileService = getP8AddinFileService(_url, _proxy); 
                RenneRelLog.Error(ex.Reason.ToString());
                return ServiceRequestResult<IConfigurationInfoWebContract[]>.GetInvalid(ex.Message);
            }
            catch (Exception ex)
            {
                _p8AddinFileService = getP8AddinFileService(_url, _proxy); 
                return ServiceRequestResult<IConfigurationInfoWebContract[]>.GetInvalid(ex.Message);
            }
        }

        public ServiceRequestResult<string> GetMacroFile(byte[] macroFileData)
        {
            try
            {
                // No branch here logs. Every failure rebuilds the client and returns only the
                // message.
                return new ServiceRequestResult<string>(_p8AddinFileService.GetMacroFile(macroFileData));
            }
            catch (FaultException<ApplicationException> ex)
            {
                _p8AddinFileService = getP8AddinFileService(_url, _proxy);

                return ServiceRequestResult<string>.GetInvalid(ex.Message);
            }
            catch (FaultException ex)
            {
                _p8AddinFileService = getP8AddinFileService(_url, _proxy);

                return ServiceRequestResult<string>.GetInvalid(ex.Message);
            }
            catch (Exception ex)
            {
                _p8AddinFileService = getP8AddinFileService(_url, _proxy);

                return ServiceRequestResult<string>.GetInvalid(ex.Message);
            }
        }
    }
}
