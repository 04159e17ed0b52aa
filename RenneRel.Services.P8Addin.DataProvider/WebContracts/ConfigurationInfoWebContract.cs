/*
 * Carries one entry of a user's configuration list back to the add-in.
 * P8MacroFileProvider.GetAvailableUserConfigurations sets every property from a stored plug
 * configuration. The class has no logic beyond plain get/set pairs over private fields.
 */
using System;
using System.Xml.Serialization;

namespace RenneRel.Services.P8Addin.DataProvider.WebContracts
{
    /// <summary>
    /// Holds the basic information about the available configuration.
    /// </summary>
    [Serializable]
    public class ConfigurationInfoWebContract
    {
        private string _idForP8;
        private string _userConfigurationDescription;
        private string _fileName;
        private string _materialNumber;
        private bool _isMacroFileGenerated;
        private DateTime? _fileGeneratedTime;
        private string _configurationDescription;

        /// <summary>
        /// True only when the configuration is flagged as P8-generated and its .ema file existed on
        /// disk when the list was built.
        /// </summary>
        public bool IsMacroFileGenerated
        {
            get { return _isMacroFileGenerated; }
            set { _isMacroFileGenerated = value; }
        }

        /// <summary>
        /// Built as &lt;cable article number&gt;&lt;left ending&gt;&lt;right ending&gt;.
        /// </summary>
        public string ConfigurationDescription
        {
            get { return _configurationDescription; }
            set { _configurationDescription = value; }
        }


        public string UserConfigurationDescription
        {
            get { return _userConfigurationDescription; }
            set { _userConfigurationDescription = value; }
        }

        public string IdForP8
        {
            get { return _idForP8; }
            set { _idForP8 = value; }
        }

        /// <summary>
        /// The macro file name derived from the configuration id, without extension; file requests
        /// are matched against this same name.
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        public string MaterialNumber
        {
            get { return _materialNumber; }
            set { _materialNumber = value; }
        }

        public DateTime? FileGeneratedTime
        {
            get { return _fileGeneratedTime; }
            set { _fileGeneratedTime = value; }
        }
    }

}
