/*
 * Exposes two WCF operations: one issues a new session id, and one validates an existing one. Each
 * operation wraps the raw byte payload in its own executor and returns the SafeExecute result cast
 * to string. All decoding and checking happens inside the executors. The FaultContract attributes
 * declare that faults carry a string detail.
 */
#region Using Directives

using System.Diagnostics;
using System.ServiceModel;

using RenneRel.Api.P8Addin.Crypting;
using RenneRel.Services.P8Addin.DataProvider.Properties;
using RenneRel.Services.P8Addin.DataProvider.WebMethodExecutors;

using Debug = System.Diagnostics.Debug;

#endregion

namespace RenneRel.Services.P8Addin.DataProvider.Services
{
    [ServiceContract(Namespace = "http://tempuri.org/")]
    [ServiceBehavior(AddressFilterMode = AddressFilterMode.Any)]
    public class P8AddinSessionIdService
    {
        [FaultContract(typeof(string))]
        [OperationContract]
        public string GetNewSessionId(byte[] userData)
        {
            GetNewSessionIdExecutor getNewSessionIdExecutor = new GetNewSessionIdExecutor(userData);
            return (string)getNewSessionIdExecutor.SafeExecute();
        }

        [OperationContract]
        [FaultContract(typeof (string))]
        public string ValidateSessionId(byte[] userData)
        {
            ValidateSessionIdExecutor validateSessionIdExecutor = new ValidateSessionIdExecutor(userData);
            return (string)validateSessionIdExecutor.SafeExecute();
        }
    }
}
