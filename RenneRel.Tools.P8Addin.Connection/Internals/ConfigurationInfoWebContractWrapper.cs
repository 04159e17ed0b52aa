/*
 * Presents each configuration from the file service's generated reference type through the API's
 * IConfigurationInfoWebContract. Each property reads the matching field of the wrapped object on
 * every access, so nothing is copied at wrap time.
 */
using System;

using RenneRel.Api.P8Addin.Connection;
using RenneRel.Tools.P8Addin.Connection.P8AddinFileServiceReference;

namespace RenneRel.Tools.P8Addin.Connection.Internals
{
    /// <summary>
    /// Shows a configuration as the file service sends it through the API's contract.
    /// </summary>
    internal class ConfigurationInfoWebContractWrapper : IConfigurationInfoWebContract
    {
        private readonly ConfigurationInfoWebContract _contract;

        /// <summary>
        /// Private constructor: wrappers are only made through GetList.
        /// </summary>
        private ConfigurationInfoWebContractWrapper(ConfigurationInfoWebContract contract)
        {
            _contract = contract;
        }

        /// <summary>
        /// Gives one wrapper per element, in the same order. A null array makes Array.ConvertAll
        /// throw ArgumentNullException. A null element yields a wrapper whose properties throw when
        /// read.
        /// </summary>
        public static IConfigurationInfoWebContract[] GetList(ConfigurationInfoWebContract[] contracts)
        {
            return Array.ConvertAll(contracts, contract => (IConfigurationInfoWebContract)new ConfigurationInfoWebContractWrapper(contract));
        }

        public string IdForP8 { get { return _contract._idForP8; } }
        public bool IsMacroFileGenerated { get { return _contract._isMacroFileGenerated; } }
        public string UserConfigurationDescription { get { return _contract._userConfigurationDescription; } }
        public string ConfigurationDescription { get { return _contract._configurationDescription; } }
        public string FileName { get { return _contract._fileName; } }
        public string MaterialNumber { get { return _contract._materialNumber; } }
        public DateTime? FileGeneratedTime { get { return _contract._fileGeneratedTime; } }
    }
}
