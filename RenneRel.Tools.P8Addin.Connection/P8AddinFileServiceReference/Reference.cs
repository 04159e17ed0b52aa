namespace RenneRel.Tools.P8Addin.Connection.P8AddinFileServiceReference {
    using System.Diagnostics;
    using System.ServiceModel;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class P8AddinFileServiceClient : System.ServiceModel.ClientBase<P8AddinFileService>, P8AddinFileService {
        
        public P8AddinFileServiceClient() {
        }
        
        public P8AddinFileServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public P8AddinFileServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public P8AddinFileServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public P8AddinFileServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public ConfigurationInfoWebContract[] GetConfigurations(string userData) {
            return base.Channel.GetConfigurations(userData);
        }
        
        public string GetMacroFile(byte[] macroFileData) {
            return base.Channel.GetMacroFile(macroFileData);
        }
    }
}

namespace RenneRel.Tools.P8Addin.Connection.P8AddinFileServiceReference {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfigurationInfoWebContract", Namespace="http://schemas.datacontract.org/2004/07/RenneRel.Services.P8Addin.DataProvider.WebCo" +
        "ntracts")]
    [System.SerializableAttribute()]
    public partial class ConfigurationInfoWebContract : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string _configurationDescriptionField;
        
        private System.Nullable<System.DateTime> _fileGeneratedTimeField;
        
        private string _fileNameField;
        
        private string _idForP8Field;
        
        private bool _isMacroFileGeneratedField;
        
        private string _materialNumberField;
        
        private string _userConfigurationDescriptionField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string _configurationDescription {
            get {
                return this._configurationDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this._configurationDescriptionField, value) != true)) {
                    this._configurationDescriptionField = value;
                    this.RaisePropertyChanged("_configurationDescription");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<System.DateTime> _fileGeneratedTime {
            get {
                return this._fileGeneratedTimeField;
            }
            set {
                if ((this._fileGeneratedTimeField.Equals(value) != true)) {
                    this._fileGeneratedTimeField = value;
                    this.RaisePropertyChanged("_fileGeneratedTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string _fileName {
            get {
                return this._fileNameField;
            }
            set {
                if ((object.ReferenceEquals(this._fileNameField, value) != true)) {
                    this._fileNameField = value;
                    this.RaisePropertyChanged("_fileName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string _idForP8 {
            get {
                return this._idForP8Field;
            }
            set {
                if ((object.ReferenceEquals(this._idForP8Field, value) != true)) {
                    this._idForP8Field = value;
                    this.RaisePropertyChanged("_idForP8");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool _isMacroFileGenerated {
            get {
                return this._isMacroFileGeneratedField;
            }
            set {
                if ((this._isMacroFileGeneratedField.Equals(value) != true)) {
                    this._isMacroFileGeneratedField = value;
                    this.RaisePropertyChanged("_isMacroFileGenerated");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string _materialNumber {
            get {
                return this._materialNumberField;
            }
            set {
                if ((object.ReferenceEquals(this._materialNumberField, value) != true)) {
                    this._materialNumberField = value;
                    this.RaisePropertyChanged("_materialNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string _userConfigurationDescription {
            get {
                return this._userConfigurationDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this._userConfigurationDescriptionField, value) != true)) {
                    this._userConfigurationDescriptionField = value;
                    this.RaisePropertyChanged("_userConfigurationDescription");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
