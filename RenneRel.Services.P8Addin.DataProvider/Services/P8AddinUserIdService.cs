/*
 * Exposes the WCF operations that issue a new add-in user id and validate one. Each method hands
 * its encrypted string to the matching executor and casts the result of SafeExecute back to
 * string.
 */
using System.ServiceModel;
using RenneRel.Services.P8Addin.DataProvider.WebMethodExecutors;

namespace RenneRel.Services.P8Addin.DataProvider.Services
{
    [ServiceBehavior(AddressFilterMode = AddressFilterMode.Any)]
    [ServiceContract(Namespace = "http://tempuri.org/")]
    public class P8AddinUserIdService
    {
        [OperationContract]
        [FaultContract(typeof(string))]
        public string GetNewUserId(string data)
        {
            GetNewUserIdExecutor executor = new GetNewUserIdExecutor(data);

            return (string)executor.SafeExecute();
        }


        /// <summary>
        /// A newly issued user id is refused by the data operations until it has passed through
        /// this call.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(string))]
        public string ValidateUserId(string data)
        {
            ValidateUserIdExecutor executor = new ValidateUserIdExecutor(data);

            return (string)executor.SafeExecute();
        }
    }
}
