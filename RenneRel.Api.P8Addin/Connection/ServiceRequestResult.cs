namespace RenneRel.Api.P8Addin.Connection
{
   /// <summary>
   /// The outcome of a service call: the result when it is valid, the error message otherwise.
   /// </summary>
   public class ServiceRequestResult<T>
   {
      public ServiceRequestResult(T result)
      {
         Result = result;
         IsValid = true;
      }

      public bool IsValid { get; private set; }

      public T Result { get; private set; }

      public string ErrorMessage { get; private set; }

      public static ServiceRequestResult<T> GetInvalid(string errorMessage)
      {
         ServiceRequestResult<T> result = new ServiceRequestResult<T>(default(T));
         result.IsValid = false;
         result.ErrorMessage = errorMessage;
         return result;
      }
   }
}
