namespace RenneRel.Tools.P8Addin.Connection.P8AddinUserIdServiceReference {
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class P8AddinUserIdServiceClient : System.ServiceModel.ClientBase<P8AddinUserIdService>, P8AddinUserIdService {
        
        public P8AddinUserIdServiceClient() {
        }
        
        public P8AddinUserIdServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public P8AddinUserIdServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public P8AddinUserIdServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public P8AddinUserIdServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string GetNewUserId(string data) {
            return base.Channel.GetNewUserId(data);
        }
        
        public string ValidateUserId(string data) {
            return base.Channel.ValidateUserId(data);
        }
    }
}
