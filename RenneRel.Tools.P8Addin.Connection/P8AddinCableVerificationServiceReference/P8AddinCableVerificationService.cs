namespace RenneRel.Tools.P8Addin.Connection.P8AddinCableVerificationServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="P8AddinCableVerificationServiceReference.P8AddinCableVerificationService")]
    public interface P8AddinCableVerificationService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/P8AddinCableVerificationService/GetCableConfigurationDescriptor", ReplyAction="http://tempuri.org/P8AddinCableVerificationService/GetCableConfigurationDescriptorResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(string), Action="http://tempuri.org/P8AddinCableVerificationService/GetCableConfigurationDescriptorStringFault", Name="string", Namespace="http://schemas.microsoft.com/2003/10/Serialization/")]
        string GetCableConfigurationDescriptor(byte[] userData);
    }
}
