namespace WSEnumInterfaces {
    using System.Diagnostics;
    using System.ComponentModel;
    using System.CodeDom.Compiler;
    using System.ServiceModel;
    
    
    [GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class EnumerationEndPortTypeClient : ClientBase<EnumerationEndPortType>, EnumerationEndPortType {
        
        public EnumerationEndPortTypeClient() {
        }
        
        public EnumerationEndPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public EnumerationEndPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public EnumerationEndPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public EnumerationEndPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        void EnumerationEndPortType.EnumerationEndOp(EnumerationEndOp request) {
            base.Channel.EnumerationEndOp(request);
        }
        
        public void EnumerationEndOp(EnumerationEnd EnumerationEnd) {
            EnumerationEndOp inValue = new EnumerationEndOp();
            inValue.EnumerationEnd = EnumerationEnd;
            ((EnumerationEndPortType)(this)).EnumerationEndOp(inValue);
        }
    }
}
