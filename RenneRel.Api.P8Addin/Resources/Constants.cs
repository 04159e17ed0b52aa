/*
 * Holds two fixed message texts as compile-time string constants, visible only within this
 * assembly.
 */
namespace RenneRel.Api.P8Addin.Resources
{
   internal static class Constants
   {
      public const string UNRECOGNIZED_MESSAGE_DATA = "Message contains unrecognized data.";
      public const string CANNOT_DECRYPT_DATA = "This instance can only encrypt messages.";
   }
}
