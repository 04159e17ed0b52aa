/*
 * Localized strings are served from a satellite resource assembly chosen by language, with
 * placeholder substitution from an application variable table. One of the static Init overloads
 * must run before Instance is used; each call replaces the shared instance. The library name and
 * namespace come either from the arguments or from the appSettings keys "ResLibrary",
 * "ResNamespace" and "lang". The language can change later through LanguageShortName or by
 * assigning ConfigProvider, and each change reloads the underlying System.Resources manager. Any
 * lookup failure falls back to the caller's default text, prefixed with "*".
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Text;
using System.Xml.XPath;
using System.Configuration;
using RM = System.Resources.ResourceManager;

namespace Quadato.Utils.Resources
{
	public class ResourceManager
	{
		private ListDictionary _applicationVariables;

		private RM	         _manager;

		/// <summary>
		/// True when the language subdirectory lacks the resource library, so GetString returns
		/// defaults without attempting a lookup.
		/// </summary>
		private bool          _isResourceAssemblyMissing;
		private string		 _lang = "en";
		private string		 _resourceLibraryName = "";
		private string		 _resourceNamespace = "";


		private ILanguageConfigProvider _configProvider;
	
		private static ResourceManager	_instance;
		/// <summary>
		/// Static, so it is shared by every instance; it is set in the constructor from the
		/// location of this assembly.
		/// </summary>
		private static string			_assemblyDirectory;

		/// <summary>
		/// Passing empty library and namespace makes the constructor read both from the
		/// configuration file.
		/// </summary>
		public static void Init( ListDictionary appVariables )
		{
			if(null == appVariables)
				throw new ArgumentException("appVariables");
			_instance = new ResourceManager( appVariables, "", "" );

		}

		public static void Init( ListDictionary appVariables, string resourceLibraryName, string resourceNamespace )
		{
			if(null == appVariables)
				throw new ArgumentException("appVariables");
			if(string.IsNullOrEmpty(resourceLibraryName))
				throw new ArgumentException("resourceLibraryName");
			if(string.IsNullOrEmpty(resourceNamespace))
				throw new ArgumentException("resourceNamespace");
			_instance = new ResourceManager( appVariables, resourceLibraryName, resourceNamespace );

		}

		public static void Init(string resourceLibraryName, string resourceNamespace)
		{
			if(string.IsNullOrEmpty(resourceLibraryName))
				throw new ArgumentException("resourceLibraryName");
			if(string.IsNullOrEmpty(resourceNamespace))
				throw new ArgumentException("resourceNamespace");
			_instance = new ResourceManager(new ListDictionary() , resourceLibraryName, resourceNamespace );
		}
		
		private ResourceManager( ListDictionary appVariables, string resourceLibraryName, string resourceNamespace )
		{
			_applicationVariables         = appVariables;
			// Either value being empty sends both to the configuration file, overwriting any value
			// that was passed.
			if (("" == resourceLibraryName) || ("" == resourceNamespace))
				readSettignsFromConfigurationFile();
			else
			{
				_resourceLibraryName = resourceLibraryName;
				_resourceNamespace  = resourceNamespace;
			}
			// Resets the language to "en" whatever the settings step chose; a ConfigProvider
			// assigned later can change it.
			_lang = "en";


			_assemblyDirectory    = System.IO.Path.GetDirectoryName(new Uri(GetType().Assembly.CodeBase).LocalPath);
			

			loadResourceManager();


		}

		public static ResourceManager Instance
		{
			get
			{

				if (null == _instance)
				{
					InvalidOperationException e = new InvalidOperationException( "ResourceManager has not been initialized.");
					e.Source = typeof(ResourceManager).ToString();
					throw e;
				}

				return _instance;
			}
		}

		/// <summary>
		/// The resource is looked up by Id in the current language; a missing, empty or failing
		/// lookup yields "*" plus the Default.
		/// </summary>
		public string GetString( ResourceString resourceString )
		{

			string s;
			try
			{
				if (_isResourceAssemblyMissing)
				{
					s = "*" + resourceString.Default;
				}
				else
				{
					s =  _manager.GetString(resourceString.Id);
					if (string.IsNullOrEmpty(s)) s = "*" + resourceString.Default;
				}
			}
			catch (Exception)
			{
				s = "*" + resourceString.Default;
			}

			if (null != _applicationVariables)
			{
				// Substitution only runs when the text contains "{". Each key found in the text is
				// replaced by its value; for example, key "{App}" mapped to "Tool" turns "Start
				// {App}" into "Start Tool". Keys and values are cast to string.
				if (-1 != s.IndexOf( "{" ) ) // contains{}
				{
					foreach (string  r  in _applicationVariables.Keys)
					{
						if (-1 != s.IndexOf( r ) )
						{
							s= s.Replace( r , (string)_applicationVariables[r]);
						}
					}
				}

			}

			return s;

		}

		public string GetVariable( ResourceVariable resourceVariable )
		{
			try
			{

				if (null != _applicationVariables)
				{

					// Using "as" means a non-string value yields null, which falls through to the
					// Default just as a missing or empty entry does.
					string result = _applicationVariables[resourceVariable.Id] as string ;
					if (string.IsNullOrEmpty(result))
					{
						result = resourceVariable.Default;
					}
					return result;
				}
				return resourceVariable.Default;

			}
			catch (Exception)
			{
				return resourceVariable.Default;
			}
		}


		/// <summary>
		/// sets/gets the selected locale language
		/// </summary>
		public string LanguageShortName
		{
			get 
			{ 
				return _lang;
			} 
			set 
			{
				// Setting the current value again does nothing. Null or empty becomes "en", which
				// is persisted through the provider if one is set and then used to reload
				// resources.
				if (value != _lang)
				{
					_lang = value; 
					if (string.IsNullOrEmpty(_lang)) _lang = "en";
					if (isConfigProvider()) _configProvider.WriteLanguage(_lang);
					loadResourceManager();
				}
			}
		}

		/// <summary>
		/// Persists the language without changing the current language or reloading resources.
		/// </summary>
		public void StoreLanguageNoSideEffectOnApp(string langId)
		{
			if (isConfigProvider())
			{
				_configProvider.WriteLanguage(langId);
			}
		}

		/// <summary>
		/// answers all available subdirectory names containig the resource assembly
		/// </summary>
		/// <returns> language short names</returns>
		public string[] GetLanguageShortNameResource()
		{
			// Each subdirectory of the assembly directory holding a file named after the resource
			// library contributes its own name, for example "de". On an error, the names collected
			// so far are returned.
			ArrayList result = new ArrayList();
			try
			{

				string resAssemblyFile = _resourceLibraryName;

				string [] subDirs = System.IO.Directory.GetDirectories(_assemblyDirectory);
				foreach (string dir in subDirs)
				{
					string path = System.IO.Path.Combine(dir, resAssemblyFile);
					if (System.IO.File.Exists(path))
					{
						string shortname = System.IO.Path.GetFileName(dir);
						result.Add(shortname);
					}
				}
			}
			catch (Exception e)
			{
				Trace.WriteLine(e);
			}
 			return (string[])result.ToArray(typeof(string));
		}

		private void loadResourceManager()
		{
			try
			{

				string resAssemblyFile = _resourceLibraryName;
				string resSpace        = _resourceNamespace;
				// Resolves to <assembly directory>/<language>/<library file>, and the resource
				// base name becomes namespace plus "." plus language, for example "X.Res.de".
				string langPath        = Path.Combine(_assemblyDirectory, _lang );
				
				string resAssemblyPath = Path.Combine(langPath, resAssemblyFile ); 

				if ( System.IO.File.Exists(resAssemblyPath) ) 
				{
					Assembly assembly = Assembly.LoadFrom(resAssemblyPath);

					_manager = new RM(resSpace + "." + _lang , assembly);
					_isResourceAssemblyMissing = false;
				}
				else
				{
					// Falls back to a manager bound to this type and flags the assembly as missing
					// so GetString uses defaults.
					_manager = new RM(GetType());
					_isResourceAssemblyMissing = true;

				}
			}
			catch (Exception )
			{ 
				// The missing flag is left unchanged here, so GetString relies on its catch block
				// to return the default.
				_manager = new RM(GetType());
			}
		}
		
		private static string get_old_version_1064_1083_language()
		{
			string result = "";
			try
			{
				string path = _assemblyDirectory;

				// Two versioned subdirectories are checked; when the second exists it takes
				// precedence over the first.
				string fileName = Path.Combine( path,  @"1.0.64\ClipProjectMarking.exe.config");
				if ( !File.Exists(fileName) ) fileName = "";

				string tryDeeper =Path.Combine( path,  @"1.0.1083\ClipProjectMarking.exe.config");
				if ( File.Exists(tryDeeper) ) fileName = tryDeeper;

				if ( fileName == "") return ""; // no history

				// Selects the value of the appSettings entry keyed "Lang"; only the first match is
				// used.
				string xQuery = "/configuration/appSettings/add[@key='Lang']/@value";

				XPathDocument doc = new XPathDocument( fileName );
				XPathNavigator nav = doc.CreateNavigator();

				XPathNodeIterator iterator = nav.Select( xQuery );
				while( iterator.MoveNext() )
				{
					result = iterator.Current.Value;
					Console.WriteLine( "<" + iterator.Current.Name + "> " + iterator.Current.Value );    
					break;
				}


			}
			catch (Exception e)
			{
				Trace.WriteLine("patch_old_version_1064_1083 " + e );
			}
			return result;
		}
		private void readSettignsFromConfigurationFile()
		{
			try
			{
				_resourceLibraryName = ConfigurationSettings.AppSettings["ResLibrary"];
				_resourceNamespace  = ConfigurationSettings.AppSettings["ResNamespace"];
				// Goes through the property setter, so the language is normalized and resources
				// are reloaded immediately.
				this.LanguageShortName = System.Configuration.ConfigurationSettings.AppSettings["lang"];
			}
			catch (Exception e)
			{
				Trace.WriteLine("can't read configuration settings " + e);
			}
		}

		public ILanguageConfigProvider ConfigProvider
		{
			get { return _configProvider; }
			// An uninitialized provider receives the language found in the older configuration
			// file, if any, which is then applied. An initialized provider supplies the language
			// to apply. Assigning null only clears the provider.
			set 
			{
				_configProvider = value;
				if (isConfigProvider())
				{
					if (! _configProvider. IsInitialized() )// migrate to 2.1 where language setting is separated from app setting file
					{
						string lang = get_old_version_1064_1083_language();
						if (lang != "")
						{
								_configProvider.WriteLanguage(lang);
								this.LanguageShortName = lang;
						}
					}
					else
					{
						this.LanguageShortName = _configProvider.ReadLanguage();
					}
				}
			}
		}
		/// <summary>
		/// Lets callers check for a prior Init before Instance would throw.
		/// </summary>
		public static bool Initialized
		{
			get { return _instance != null; }
		}

		private bool isConfigProvider()
		{
			return _configProvider != null;
		}		
	}
}
