namespace RenneRel.Api.P8Addin.Connection
{
   /// <summary>
   /// User identifier contract; unlike sessions, both calls take their data as a string.
   /// </summary>
   public interface IP8AddinUserIdServiceConnection
   {
      /// <summary>
      /// Validates a given userId
      /// </summary>
      ServiceRequestResult<string> ValidateUserId(string data);

      /// <summary>
      /// Gets a new userId
      /// </summary>
      ServiceRequestResult<string> GetNewUserId(string data);
   }
}
