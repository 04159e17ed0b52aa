/*
 * Hands the resource manager a value for {User} and points it at a language.cfg beside the
 * executable. It then prints the greeting in "en" and in "de", the {User} variable, the available
 * language short names and the language the config provider reads back.
 */
using System;
using System.Collections.Specialized;
using System.IO;

namespace Quadato.Utils.Resources.Example
{
    /// <summary>
    /// Initialises the ResourceManager from App.config and prints a text in "en" and in "de".
    /// </summary>
    internal static class Program
    {
        private static readonly ResourceString Greeting = new ResourceString("Greeting", "Good day, {User}!");
        private static readonly ResourceVariable User = new ResourceVariable("{User}", "nobody");

        private static void Main()
        {
            ListDictionary variables = new ListDictionary();
            // The current account name is the value that Init receives for the {User} key, before
            // Instance is read below.
            variables.Add("{User}", Environment.UserName);
            ResourceManager.Init(variables);

            ResourceManager manager = ResourceManager.Instance;
            // BaseDirectory is the executable's directory, not the working directory, so the file
            // is found wherever the program is started from.
            manager.ConfigProvider = new LanguageConfigProvider(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "language.cfg"));

            manager.LanguageShortName = "en";
            Console.WriteLine("en: " + manager.GetString(Greeting));
            manager.LanguageShortName = "de";
            Console.WriteLine("de: " + manager.GetString(Greeting));
            Console.WriteLine("variable {User}: " + manager.GetVariable(User));
            Console.WriteLine("languages: " + string.Join(", ", manager.GetLanguageShortNameResource()));
            Console.WriteLine("stored language: " + manager.ConfigProvider.ReadLanguage());
        }
    }
}
