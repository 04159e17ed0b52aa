/*
 * Contract for persisting and reading the user's selected language short name.
 */
namespace Quadato.Utils.Resources
{
	public interface ILanguageConfigProvider
	{	
		bool IsInitialized();
		string ReadLanguage();
		void WriteLanguage(string aLanguageShortName);

	}
}
