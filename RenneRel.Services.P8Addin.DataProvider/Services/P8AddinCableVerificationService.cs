/*
 * Exposes one WCF operation that passes the caller's byte payload to
 * GetCableConfigurationDescriptorExecutor and returns the SafeExecute result.
 * AddressFilterMode.Any makes WCF accept messages whatever their To address.
 */
#region Using Directives

using System.ServiceModel;

using RenneRel.Services.P8Addin.DataProvider.Properties;
using RenneRel.Services.P8Addin.DataProvider.WebMethodExecutors;

#endregion

namespace RenneRel.Services.P8Addin.DataProvider.Services
{
    [ServiceContract(Namespace = "http://tempuri.org/")]
    [ServiceBehavior(AddressFilterMode = AddressFilterMode.Any)]
    public class P8AddinCableVerificationService
    {
        [OperationContract]
        [FaultContract(typeof (string))]
        public string GetCableConfigurationDescriptor(byte[] userData)
        {
            GetCableConfigurationDescriptorExecutor getCableConfigurationDescriptorExecutor = new GetCableConfigurationDescriptorExecutor(userData);

            // The cast expects a string result, so any other result type would throw
            // InvalidCastException.
            return (string)getCableConfigurationDescriptorExecutor.SafeExecute();
        }
    }
}
