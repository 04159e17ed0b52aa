namespace RenneRel.Api.P8Addin.Connection
{
   /// <summary>
   /// File service contract; configurations take session data as text, macro files take it as
   /// bytes.
   /// </summary>
   public interface IP8AddinFileServiceConnection
   {
      /// <summary>
      /// Gets a collection of available user defined configurations
      /// </summary>
      ServiceRequestResult<IConfigurationInfoWebContract[]> GetConfigurations(string sessionData);

      /// <summary>
      /// Gets the macro file for the requested configuration
      /// </summary>
      ServiceRequestResult<string> GetMacroFile(byte[] macroFileData);
      
   }
}
