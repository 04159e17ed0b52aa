namespace RenneRel.Tools.P8Addin.Connection.P8AddinSessionIdServiceReference {
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class P8AddinSessionIdServiceClient : System.ServiceModel.ClientBase<P8AddinSessionIdService>, P8AddinSessionIdService {
        
        public P8AddinSessionIdServiceClient() {
        }
        
        public P8AddinSessionIdServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public P8AddinSessionIdServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public P8AddinSessionIdServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public P8AddinSessionIdServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string GetNewSessionId(byte[] userData) {
            return base.Channel.GetNewSessionId(userData);
        }
        
        public string ValidateSessionId(byte[] userData) {
            return base.Channel.ValidateSessionId(userData);
        }
    }
}
