namespace RenneRel.Common.BusinessRules
{
    public static class RenneRelFileNames
    {
        /// <summary>
        /// The name of a configuration's macro file, e.g. "P8Macro_12" for the configuration that
        /// its user knows as "12".
        /// </summary>
        public static string GetP8MacroFileNameWithoutExtension(string idForUser)
        {
            return "P8Macro_" + idForUser;
        }
    }
}
