using System;

namespace Quadato.Utils.Resources
{
	/// <summary>
	/// Configuration provider for the ResourceManager
	/// </summary>
	public class LanguageConfigProvider :
		ILanguageConfigProvider
	{
		private string _path;

		/// <summary>
		/// Creates a new instance for the given path
		/// </summary>
		/// <param name="configurationFilePath">Path of the configuration file</param>
		public LanguageConfigProvider(string configurationFilePath)
		{
			_path = configurationFilePath;
		}

		#region ILanguageConfigProvider Members

		/// <summary>
		/// Returns whether the provider is initialized,
		/// i.e. the configuration file exists and is longer than two bytes.
		/// </summary>
		/// <see cref="ILanguageConfigProvider.IsInitialized"/>
		public bool IsInitialized()
		{
			// A file of two bytes or fewer counts as not initialized, so a file holding only a
			// line break reads as absent.
			string path = _path;    // Inhibit errors from path being changed by writeLanguage
			if (System.IO.File.Exists(path))
			{
				System.IO.FileInfo fi = new System.IO.FileInfo(path);
				return fi.Length > 2;
			}
			else return false;
		}

		/// <summary>
		/// Returns the language to be used for loading strings and variables
		/// </summary>
		/// <see cref="ILanguageConfigProvider.ReadLanguage"/>
		public string ReadLanguage()
		{
			string path = _path;    // Inhibit errors from path being changed by writeLanguage
			// Returned whenever the file is absent, too short or unreadable.
			string language = "en";

			if (IsInitialized())
			{
				try
				{
					System.IO.StreamReader sr = new System.IO.StreamReader(path);
					language = sr.ReadLine();
					sr.Close();
				}
				catch (System.Exception ex)
				{
					// Read failures are only traced, and the caller still gets "en".
					System.Diagnostics.Trace.WriteLine("readLanguageFromFileConfig " + ex);
				}
			}

			return language;
		}

		/// <summary>
		/// Writes the given language to the configuration file,
		/// replacing an existing file and creating its directory if needed.
		/// </summary>
		/// <see cref="ILanguageConfigProvider.WriteLanguage"/>
		public void WriteLanguage(string aLanguageShortName)
		{
			string path = _path;    // Inhibit errors from path being changed by writeLanguage
			try
			{
				// The delete only happens when IsInitialized is true, so a file of two bytes or
				// fewer stays and is overwritten by the StreamWriter below.
				DeleteFile();

				//create directory 
				string directory = System.IO.Path.GetDirectoryName(path);
				// GetDirectoryName gives an empty string for a bare file name and null for a root,
				// and neither can be created.
				if (!string.IsNullOrEmpty(directory) && !System.IO.Directory.Exists(directory))
				{
					System.IO.Directory.CreateDirectory(directory);
				}

				//create file
				System.IO.StreamWriter sw = new System.IO.StreamWriter(path);
				sw.WriteLine(aLanguageShortName);
				sw.Close();
			}
			catch (System.Exception ex)
			{
				// Any failure, including a partly written file, is only traced, and no exception
				// reaches the caller.
				System.Diagnostics.Trace.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// Reset the configuration.
		/// This deletes the configuration file, no matter if there is an instance using it
		/// (which is changed then).
		/// </summary>
		/// <see cref="ILanguageConfigProvider.DeleteFile"/>
		public void DeleteFile()
		{
			try
			{
				if (IsInitialized())
				{
					System.IO.File.Delete(_path);
				}
			}
			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString());
			}
		}

		#endregion
	}
}
