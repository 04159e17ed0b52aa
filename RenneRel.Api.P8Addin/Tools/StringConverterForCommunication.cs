using System;
using System.Text;

namespace RenneRel.Api.P8Addin.Tools
{
   public static class StringConverterForCommunication
   {
      /// <summary>
      /// The Base64 text of the UTF-8 bytes, which any transport carries unchanged.
      /// </summary>
      public static string ConvertForSending(string text)
      {
         return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
      }
   }
}
