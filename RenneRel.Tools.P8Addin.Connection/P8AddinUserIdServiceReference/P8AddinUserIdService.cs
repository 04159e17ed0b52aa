namespace RenneRel.Tools.P8Addin.Connection.P8AddinUserIdServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="P8AddinUserIdServiceReference.P8AddinUserIdService")]
    public interface P8AddinUserIdService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/P8AddinUserIdService/GetNewUserId", ReplyAction="http://tempuri.org/P8AddinUserIdService/GetNewUserIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(string), Action="http://tempuri.org/P8AddinUserIdService/GetNewUserIdStringFault", Name="string", Namespace="http://schemas.microsoft.com/2003/10/Serialization/")]
        string GetNewUserId(string data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/P8AddinUserIdService/ValidateUserId", ReplyAction="http://tempuri.org/P8AddinUserIdService/ValidateUserIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(string), Action="http://tempuri.org/P8AddinUserIdService/ValidateUserIdStringFault", Name="string", Namespace="http://schemas.microsoft.com/2003/10/Serialization/")]
        string ValidateUserId(string data);
    }
}
