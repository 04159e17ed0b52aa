namespace RenneRel.Api.P8Addin.Connection
{
   /// <summary>
   /// Session identifiers are requested and validated from byte user data, returned as strings.
   /// </summary>
   public interface IP8AddinSessionIdServiceConnection
   {
      /// <summary>
      /// Validates a given SessionId
      /// </summary>
      ServiceRequestResult<string> ValidateSessionId(byte[] userData);

      /// <summary>
      /// Gets a new SessionId
      /// </summary>
      ServiceRequestResult<string> GetNewSessionId(byte[] userData);
   }
}
