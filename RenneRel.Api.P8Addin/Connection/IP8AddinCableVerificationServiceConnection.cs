namespace RenneRel.Api.P8Addin.Connection
{
   /// <summary>
   /// Service contract that turns raw configuration bytes into a descriptor string, wrapped with
   /// request outcome.
   /// </summary>
   public interface IP8AddinCableVerificationServiceConnection
   {
      /// <summary>
      /// Gets the service generated configuration descriptor based on the passed in data
      /// </summary>
      ServiceRequestResult<string> GetCableConfigurationDescriptor(byte[] configurationData); 
   }
}
