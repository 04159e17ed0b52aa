/*
 * These tests drive the shared ResourceManager instance. Init sets the variables and the resource
 * library and namespace, and Instance returns the set-up manager. GetString fills variables into
 * the current language's text, or falls back to the default text with a leading "*".
 * LanguageConfigProvider keeps the chosen language in a file. When that file is missing, it takes
 * over the Lang setting from an old application config in a folder beside the ResourceManager
 * assembly, and then writes it to its own file.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using Quadato.Utils.Resources;
using Xunit;
using ResourceManager = Quadato.Utils.Resources.ResourceManager;

namespace RenneRel.P8Addin.Tests
{
    public class ResourcesTests : IDisposable
    {
        private static readonly ResourceString Greeting = new ResourceString("Greeting", "Hello {User}");
        /// <summary>
        /// This is the folder of the ResourceManager assembly, taken from its CodeBase URI. The
        /// old-config test creates its folder here.
        /// </summary>
        private readonly string _directory = Path.GetDirectoryName(new Uri(typeof(ResourceManager).Assembly.CodeBase).LocalPath);
        /// <summary>
        /// Each test instance gets its own Guid-named temp folder, so a stored language never
        /// carries over between tests. The folder itself is created only when a test or
        /// WriteLanguage needs it.
        /// </summary>
        private readonly string _configFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + Path.DirectorySeparatorChar.ToString() + "language.cfg");

        /// <summary>
        /// init runs Init again before every test, so each one starts from the same variables and
        /// library, with {User} set to "Anna".
        /// </summary>
        private static ResourceManager init()
        {
            ListDictionary variables = new ListDictionary();
            variables.Add("{User}", "Anna");
            ResourceManager.Init(variables, "RenneRel.P8Addin.Tests.resources.dll", "RenneRel.P8Addin.Tests.Texts");
            return ResourceManager.Instance;
        }

        public void Dispose()
        {
            // xUnit calls Dispose after each test, which removes the old-config folder and the
            // temp folder whenever they exist.
            if (Directory.Exists(Path.Combine(_directory, "1.0.1083")))
                Directory.Delete(Path.Combine(_directory, "1.0.1083"), true);
            if (Directory.Exists(Path.GetDirectoryName(_configFile)))
                Directory.Delete(Path.GetDirectoryName(_configFile), true);
        }

        [Fact]
        public void GetStringReadsTheLanguageLibraryOrMarksTheDefault()
        {
            ResourceManager manager = init();
            // In the default language the text is the default with {User} replaced, marked with
            // "*". An id missing from the library falls back to its default, also marked.
            Assert.Equal("*Hello Anna", manager.GetString(Greeting));
            Assert.Equal("*Missing", manager.GetString(new ResourceString("NoSuchId", "Missing")));

            manager.LanguageShortName = "de";
            Assert.Equal("Hallo Anna", manager.GetString(Greeting));
            Assert.Equal("*Missing", manager.GetString(new ResourceString("NoSuchId", "Missing")));

            // "fr" has no texts, so it falls back just like the default language.
            manager.LanguageShortName = "fr";
            Assert.Equal("*Hello Anna", manager.GetString(Greeting));
        }

        [Fact]
        public void GetVariableFallsBackToTheDefault()
        {
            ResourceManager manager = init();
            Assert.Equal("Anna", manager.GetVariable(new ResourceVariable("{User}", "nobody")));
            Assert.Equal("nobody", manager.GetVariable(new ResourceVariable("{Unknown}", "nobody")));
        }

        [Fact]
        public void LanguageSwitchIsStoredAndTheFoldersAreListed()
        {
            ResourceManager manager = init();
            manager.ConfigProvider = new LanguageConfigProvider(_configFile);
            // With no stored file yet, the language reads as "en".
            Assert.Equal("en", manager.LanguageShortName);

            manager.LanguageShortName = "de";
            // Setting the language writes it to the file at once. GetLanguageShortNameResource
            // lists only the language folders that exist, here "de".
            Assert.Equal("de", File.ReadAllText(_configFile).Trim());
            Assert.Equal(new[] { "de" }, manager.GetLanguageShortNameResource());

            // An empty name resets the language to "en", and "en" is stored too.
            manager.LanguageShortName = "";
            Assert.Equal("en", manager.LanguageShortName);
            Assert.Equal("en", new LanguageConfigProvider(_configFile).ReadLanguage());
        }

        [Fact]
        public void ConfigProviderReadsTheStoredLanguageOrTakesOverAnOldConfig()
        {
            new LanguageConfigProvider(_configFile).WriteLanguage("de");
            ResourceManager manager = init();
            manager.ConfigProvider = new LanguageConfigProvider(_configFile);
            Assert.Equal("de", manager.LanguageShortName);

            Directory.CreateDirectory(Path.Combine(_directory, "1.0.1083"));
            // Once the stored file is deleted, the provider reads Lang from this old config's
            // appSettings. It then writes "de" to its own file, which a fresh provider's
            // ReadLanguage confirms.
            File.WriteAllText(Path.Combine(_directory, Path.Combine("1.0.1083", "ClipProjectMarking.exe.config")),
                "<configuration><appSettings><add key='Lang' value='de' /></appSettings></configuration>");
            File.Delete(_configFile);
            manager = init();
            manager.ConfigProvider = new LanguageConfigProvider(_configFile);
            Assert.Equal("de", manager.LanguageShortName);
            Assert.Equal("de", new LanguageConfigProvider(_configFile).ReadLanguage());
        }

        [Fact]
        public void FileStoreTreatsAShortFileAsAbsent()
        {
            LanguageConfigProvider provider = new LanguageConfigProvider(_configFile);
            Assert.False(provider.IsInitialized());
            // A missing file reads as "en".
            Assert.Equal("en", provider.ReadLanguage());

            Directory.CreateDirectory(Path.GetDirectoryName(_configFile));
            // A file holding only a newline still counts as not initialized.
            File.WriteAllText(_configFile, "\n");
            Assert.False(provider.IsInitialized());

            provider.WriteLanguage("de");
            Assert.True(provider.IsInitialized());
            Assert.Equal("de", provider.ReadLanguage());
        }

        [Fact]
        public void InitRefusesMissingArguments()
        {
            // Each call is refused with ArgumentException: null variables, an empty library name,
            // and a null second argument.
            Assert.Throws<ArgumentException>(() => ResourceManager.Init(null));
            Assert.Throws<ArgumentException>(() => ResourceManager.Init(new ListDictionary(), "", "Namespace"));
            Assert.Throws<ArgumentException>(() => ResourceManager.Init("Library.dll", null));
        }
    }
}
