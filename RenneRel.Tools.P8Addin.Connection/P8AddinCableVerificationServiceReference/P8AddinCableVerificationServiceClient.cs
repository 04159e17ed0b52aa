namespace RenneRel.Tools.P8Addin.Connection.P8AddinCableVerificationServiceReference {
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class P8AddinCableVerificationServiceClient : System.ServiceModel.ClientBase<P8AddinCableVerificationService>, P8AddinCableVerificationService {
        
        public P8AddinCableVerificationServiceClient() {
        }
        
        public P8AddinCableVerificationServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public P8AddinCableVerificationServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public P8AddinCableVerificationServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public P8AddinCableVerificationServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string GetCableConfigurationDescriptor(byte[] userData) {
            return base.Channel.GetCableConfigurationDescriptor(userData);
        }
    }
}
