namespace RenneRel.Tools.P8Addin.Connection.P8AddinSessionIdServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="P8AddinSessionIdServiceReference.P8AddinSessionIdService")]
    public interface P8AddinSessionIdService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/P8AddinSessionIdService/GetNewSessionId", ReplyAction="http://tempuri.org/P8AddinSessionIdService/GetNewSessionIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(string), Action="http://tempuri.org/P8AddinSessionIdService/GetNewSessionIdStringFault", Name="string", Namespace="http://schemas.microsoft.com/2003/10/Serialization/")]
        string GetNewSessionId(byte[] userData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/P8AddinSessionIdService/ValidateSessionId", ReplyAction="http://tempuri.org/P8AddinSessionIdService/ValidateSessionIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(string), Action="http://tempuri.org/P8AddinSessionIdService/ValidateSessionIdStringFault", Name="string", Namespace="http://schemas.microsoft.com/2003/10/Serialization/")]
        string ValidateSessionId(byte[] userData);
    }
}
