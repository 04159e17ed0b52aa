/*
 * Exposes two WCF operations for the add-in: listing a user's configurations and fetching one
 * macro file. Each operation wraps its raw argument in the matching executor and casts the object
 * returned by SafeExecute to the operation's declared return type.
 */
using System.ServiceModel;
using RenneRel.Services.P8Addin.DataProvider.WebContracts;
using RenneRel.Services.P8Addin.DataProvider.WebMethodExecutors;

namespace RenneRel.Services.P8Addin.DataProvider.Services
{
    /// <summary>
    /// AddressFilterMode.Any makes the dispatcher accept messages whatever their To address.
    /// </summary>
    [ServiceContract(Namespace = "http://tempuri.org/")]
    [ServiceBehavior(AddressFilterMode = AddressFilterMode.Any)]
    public class P8AddinFileService
    {
        [OperationContract]
        [FaultContract(typeof(string))]
        public ConfigurationInfoWebContract[] GetConfigurations(string userData)
        {
            GetConfigurationsExecutor executor = new GetConfigurationsExecutor(userData);

            return (ConfigurationInfoWebContract[])executor.SafeExecute();
        }


        [OperationContract]
        [FaultContract(typeof(string))]
        public string GetMacroFile(byte[] macroFileData)
        {
            GetMacroFileExecutor executor = new GetMacroFileExecutor(macroFileData);

            return (string)executor.SafeExecute();
        }
    }
}
