namespace WSEnumInterfaces {
    using System.Diagnostics;
    using System.ComponentModel;
    using System.CodeDom.Compiler;
    using System.ServiceModel;
    
    
    [GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class DataSourceClient : ClientBase<DataSource>, DataSource {
        
        public DataSourceClient() {
        }
        
        public DataSourceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DataSourceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DataSourceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DataSourceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        EnumerateOpResponse DataSource.EnumerateOp(EnumerateOpRequest request) {
            return base.Channel.EnumerateOp(request);
        }
        
        public EnumerateResponse EnumerateOp(Enumerate Enumerate) {
            EnumerateOpRequest inValue = new EnumerateOpRequest();
            inValue.Enumerate = Enumerate;
            EnumerateOpResponse retVal = ((DataSource)(this)).EnumerateOp(inValue);
            return retVal.EnumerateResponse;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        PullOpResponse DataSource.PullOp(PullOpRequest request) {
            return base.Channel.PullOp(request);
        }
        
        public PullResponse PullOp(Pull Pull) {
            PullOpRequest inValue = new PullOpRequest();
            inValue.Pull = Pull;
            PullOpResponse retVal = ((DataSource)(this)).PullOp(inValue);
            return retVal.PullResponse;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        RenewOpResponse DataSource.RenewOp(RenewOpRequest request) {
            return base.Channel.RenewOp(request);
        }
        
        public RenewResponse RenewOp(Renew Renew) {
            RenewOpRequest inValue = new RenewOpRequest();
            inValue.Renew = Renew;
            RenewOpResponse retVal = ((DataSource)(this)).RenewOp(inValue);
            return retVal.RenewResponse;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetStatusOpResponse DataSource.GetStatusOp(GetStatusOpRequest request) {
            return base.Channel.GetStatusOp(request);
        }
        
        public GetStatusResponse GetStatusOp(GetStatus GetStatus) {
            GetStatusOpRequest inValue = new GetStatusOpRequest();
            inValue.GetStatus = GetStatus;
            GetStatusOpResponse retVal = ((DataSource)(this)).GetStatusOp(inValue);
            return retVal.GetStatusResponse;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ReleaseOpResponse DataSource.ReleaseOp(ReleaseOpRequest request) {
            return base.Channel.ReleaseOp(request);
        }
        
        public ReleaseResponse ReleaseOp(Release Release) {
            ReleaseOpRequest inValue = new ReleaseOpRequest();
            inValue.Release = Release;
            ReleaseOpResponse retVal = ((DataSource)(this)).ReleaseOp(inValue);
            return retVal.ReleaseResponse;
        }
    }
}
