/*
 * Builds the WCF pieces that the service connection classes assemble into a client. These are a
 * message-secured WSHttpBinding with lifted quotas and short timeouts, an endpoint address tied to
 * a DNS identity, and credentials that fix the server certificate from the local machine store. A
 * connection class creates the binding and the endpoint, builds its generated client from them,
 * and then calls InitializeServiceClientCredentials on that client's credentials. It then calls
 * ReplaceServiceClient to retire the previous client. ResolveBinding and ResolveEndpointBehavior
 * instead read named entries from a separate client config file and reopen that file on every
 * call.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;

using RenneRel.Diagnostics;

namespace RenneRel.Tools.P8Addin.Connection.Internals
{
    internal class P8AddinWCFConfigurationTool
    {
        /// <summary>
        /// Relative file name passed to OpenMappedExeConfiguration on each Resolve call; nothing is
        /// cached, so the next call sees any edit to the file.
        /// </summary>
        readonly string _wcfClientConfigFilePath = "wcfClient.config";

        /// <summary>
        /// Returns a binding with every setting at its default, without the quotas, timeouts and
        /// security choices of GetServiceExtendedBinding.
        /// </summary>
        public WSHttpBinding getServiceDefaultBinding()
        {
            var result = new WSHttpBinding();

            return result;
        }

        public WSHttpBinding GetServiceExtendedBinding(IWebProxy proxy)
        {
            var result = new WSHttpBinding();
            result.Security.Mode = SecurityMode.Message;
            result.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
            result.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
            result.Security.Message.ClientCredentialType = MessageCredentialType.None;

            // With no security context token, each message is secured on its own. With negotiation
            // off, the client must already hold the service certificate, which
            // InitializeServiceClientCredentials supplies.
            result.Security.Message.EstablishSecurityContext = false;
            result.Security.Message.NegotiateServiceCredential = false;

            // Int32.MaxValue effectively removes the size and quota limits, which lets large macro
            // data and configuration lists through.
            result.MaxBufferPoolSize = int.MaxValue;
            result.MaxReceivedMessageSize = int.MaxValue;
            result.ReaderQuotas.MaxDepth = int.MaxValue;
            result.ReaderQuotas.MaxArrayLength = int.MaxValue;
            result.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            result.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            result.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
            // Opening may take up to 13 seconds, and each send or receive up to 10 seconds; a
            // channel's OperationTimeout set later by a caller governs whole calls.
            result.OpenTimeout = TimeSpan.FromSeconds(13);
            result.ReceiveTimeout = TimeSpan.FromSeconds(10);
            result.SendTimeout = TimeSpan.FromSeconds(10);

            // WebRequest.DefaultWebProxy is static, so a proxy passed here reroutes every later
            // request in the process that uses the default proxy, not only this binding. A null
            // proxy leaves both settings untouched.
            if (proxy != null)
            {
                result.UseDefaultWebProxy = true;
                WebRequest.DefaultWebProxy = proxy;
                RenneRelLog.General("P8AddinFileService is used through a proxy.");
            }


            return result;
        }

        public EndpointAddress GetEndpointAddress(string url)
        {
            // The DNS identity is the name the server certificate must carry, the same subject
            // that InitializeServiceClientCredentials searches for. The Uri constructor throws on
            // a null or malformed url.
            var result = new EndpointAddress(
                new Uri(url),
                EndpointIdentity.CreateDnsIdentity("EldeRixAddinServer"),
                new AddressHeader[0]);

            return result;
        }

        public ClientCredentials GetClientCredentials()
        {
            // InitializeServiceClientCredentials copies this validation mode. PeerOrChainTrust
            // accepts a server certificate found in the TrustedPeople store or one that chains to
            // a trusted root.
            var result = new ClientCredentials();
            result.ServiceCertificate.Authentication.CertificateValidationMode =
                System.ServiceModel.Security.X509CertificateValidationMode.PeerOrChainTrust;

            return result;
        }

        private BindingsSection GetBindingsSection(string path)
        {
            var execonfigfilemap = new ExeConfigurationFileMap();
            execonfigfilemap.ExeConfigFilename = path;
            var configFile = ConfigurationManager.OpenMappedExeConfiguration(execonfigfilemap, ConfigurationUserLevel.None);

            ServiceModelSectionGroup group = ServiceModelSectionGroup.GetSectionGroup(configFile);

            if (group != null)
                return group.Bindings;

            throw new InvalidOperationException("ServiceModelSectionGroup.GetSectionGroup return null");
        }

        public Binding ResolveBinding(string name)
        {
            BindingsSection section = GetBindingsSection(_wcfClientConfigFilePath);

            // Only the first configured binding of each binding kind is compared. A name that
            // stands second under wsHttpBinding, for example, is never matched, and the method
            // then returns null.
            foreach (BindingCollectionElement bce in section.BindingCollections)
            {
                if (bce.ConfiguredBindings.Count > 0 && bce.ConfiguredBindings[0].Name == name)
                {
                    IBindingConfigurationElement bindingConfig = bce.ConfiguredBindings[0];

                    // Create an instance of the binding using the BindingType property
                    Binding binding = (Binding)Activator.CreateInstance(bce.BindingType);
                    // The binding type needs a public parameterless constructor;
                    // ApplyConfiguration then copies the configured values onto the new instance.
                    binding.Name = bindingConfig.Name;

                    // Apply the Binding Configuration
                    bindingConfig.ApplyConfiguration(binding);

                    // Return the binding
                    return binding;
                }
            }
            return null;
        }

        private static BehaviorsSection getBehaviorsSection(string path)
        {
            var execonfigfilemap = new ExeConfigurationFileMap();
            execonfigfilemap.ExeConfigFilename = path;
            var configFile = ConfigurationManager.OpenMappedExeConfiguration(execonfigfilemap, ConfigurationUserLevel.None);

            ServiceModelSectionGroup group = ServiceModelSectionGroup.GetSectionGroup(configFile);

            if (group != null)
                return group.Behaviors;

            throw new InvalidOperationException("ServiceModelSectionGroup.GetSectionGroup return null");
        }

        public List<IEndpointBehavior> ResolveEndpointBehavior(string name)
        {
            BehaviorsSection section = getBehaviorsSection(_wcfClientConfigFilePath);

            var result = new List<IEndpointBehavior>();


            // Only the first endpoint behaviour in the file is compared. No match returns null,
            // while a matching element with no extensions returns an empty list.
            if (section.EndpointBehaviors.Count > 0 && section.EndpointBehaviors[0].Name == name)
            {
                EndpointBehaviorElement element = section.EndpointBehaviors[0];

                foreach (BehaviorExtensionElement ext in element)
                {
                    // CreateBehavior is not public on BehaviorExtensionElement, so it is invoked
                    // through reflection. A behaviour that is not an IEndpointBehavior makes the
                    // cast below throw InvalidCastException.
                    object instance = ext.GetType().InvokeMember("CreateBehavior",
                                                                 System.Reflection.BindingFlags.Instance |
                                                                 System.Reflection.BindingFlags.NonPublic |
                                                                 System.Reflection.BindingFlags.InvokeMethod, null, ext, null);

                    result.Add((IEndpointBehavior)instance);
                }

                return result;
            }

            return null;
        }

        /// <summary>
        /// Hands the call timeout of a replaced client on to the client that replaces it and
        /// aborts the replaced one, so its channel does not stay open. A first client replaces none.
        /// </summary>
        public void ReplaceServiceClient<TChannel>(ClientBase<TChannel> replaced, ClientBase<TChannel> replacement) where TChannel : class
        {
            if (replaced == null)
                return;

            replacement.InnerChannel.OperationTimeout = replaced.InnerChannel.OperationTimeout;
            replaced.Abort();
        }

        public void InitializeServiceClientCredentials(ClientCredentials serviceCredentials)
        {
            var defaultCredentials = GetClientCredentials();
            serviceCredentials.ServiceCertificate.Authentication.CertificateValidationMode = defaultCredentials.ServiceCertificate.Authentication.CertificateValidationMode;

            // The server certificate is looked up by exact subject name in the machine's personal
            // store, as the disabled negotiation requires. A missing certificate makes building
            // the client fail.
            serviceCredentials.ServiceCertificate.SetDefaultCertificate(
                    StoreLocation.LocalMachine,
                   StoreName.My,
                   X509FindType.FindBySubjectDistinguishedName,
                    "CN=EldeRixAddinServer");
            // The client presents a certificate with the same subject as the server's.
            serviceCredentials.ClientCertificate.SetCertificate(
                    StoreLocation.LocalMachine,
                   StoreName.My,
                   X509FindType.FindBySubjectDistinguishedName,
                    "CN=EldeRixAddinServer");
        }

    }
}
