using System;

namespace RenneRel.Api.P8Addin.Connection
{
   /// <summary>
   /// Matches the IConfigurationInfoWebContract data contract of the service
   /// </summary>
   public interface IConfigurationInfoWebContract
   {
      string IdForP8 { get; }
      bool IsMacroFileGenerated { get; }
      string UserConfigurationDescription { get; }
      string ConfigurationDescription { get; }
      string FileName { get; }
      string MaterialNumber { get; }
      /// <summary>
      /// Null when no macro file exists yet; IsMacroFileGenerated tells whether GetMacroFile can
      /// succeed.
      /// </summary>
      DateTime? FileGeneratedTime { get; }
   }
}
