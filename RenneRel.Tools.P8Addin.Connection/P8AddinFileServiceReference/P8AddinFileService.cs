namespace RenneRel.Tools.P8Addin.Connection.P8AddinFileServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="P8AddinFileServiceReference.P8AddinFileService")]
    public interface P8AddinFileService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/P8AddinFileService/GetConfigurations", ReplyAction="http://tempuri.org/P8AddinFileService/GetConfigurationsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(string), Action="http://tempuri.org/P8AddinFileService/GetConfigurationsStringFault", Name="string", Namespace="http://schemas.microsoft.com/2003/10/Serialization/")]
        ConfigurationInfoWebContract[] GetConfigurations(string userData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/P8AddinFileService/GetMacroFile", ReplyAction="http://tempuri.org/P8AddinFileService/GetMacroFileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(string), Action="http://tempuri.org/P8AddinFileService/GetMacroFileStringFault", Name="string", Namespace="http://schemas.microsoft.com/2003/10/Serialization/")]
        string GetMacroFile(byte[] macroFileData);
    }
}
