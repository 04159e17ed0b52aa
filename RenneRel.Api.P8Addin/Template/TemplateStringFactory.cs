namespace RenneRel.Api.P8Addin.Template
{
   public static class TemplateStringFactory
   {
      /// <summary>
      /// Marks a KnownTemplateStrings value as the add-in looks for it in a macro file, e.g.
      /// "Signal" becomes "%Signal%".
      /// </summary>
      public static string CreateTemplateString(string templateString)
      {
         return "%" + templateString + "%";
      }
   }
}
