namespace SlWSEnum.WsEnumSvc {
    using System.Diagnostics;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class DataSourceClient : System.ServiceModel.ClientBase<SlWSEnum.WsEnumSvc.DataSource>, SlWSEnum.WsEnumSvc.DataSource {
        private System.ServiceModel.ClientBase<DataSource>.BeginOperationDelegate onBeginEnumerateOpDelegate;

        private System.ServiceModel.ClientBase<DataSource>.EndOperationDelegate onEndEnumerateOpDelegate;

        private System.Threading.SendOrPostCallback onEnumerateOpCompletedDelegate;

        private System.ServiceModel.ClientBase<DataSource>.BeginOperationDelegate onBeginPullOpDelegate;

        private System.ServiceModel.ClientBase<DataSource>.EndOperationDelegate onEndPullOpDelegate;

        private System.Threading.SendOrPostCallback onPullOpCompletedDelegate;

        private System.ServiceModel.ClientBase<DataSource>.BeginOperationDelegate onBeginRenewOpDelegate;

        private System.ServiceModel.ClientBase<DataSource>.EndOperationDelegate onEndRenewOpDelegate;

        private System.Threading.SendOrPostCallback onRenewOpCompletedDelegate;

        private System.ServiceModel.ClientBase<DataSource>.BeginOperationDelegate onBeginGetStatusOpDelegate;

        private System.ServiceModel.ClientBase<DataSource>.EndOperationDelegate onEndGetStatusOpDelegate;

        private System.Threading.SendOrPostCallback onGetStatusOpCompletedDelegate;

        private System.ServiceModel.ClientBase<DataSource>.BeginOperationDelegate onBeginReleaseOpDelegate;

        private System.ServiceModel.ClientBase<DataSource>.EndOperationDelegate onEndReleaseOpDelegate;

        private System.Threading.SendOrPostCallback onReleaseOpCompletedDelegate;

        private System.ServiceModel.ClientBase<DataSource>.BeginOperationDelegate onBeginOpenDelegate;

        private System.ServiceModel.ClientBase<DataSource>.EndOperationDelegate onEndOpenDelegate;

        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;

        private System.ServiceModel.ClientBase<DataSource>.BeginOperationDelegate onBeginCloseDelegate;

        private System.ServiceModel.ClientBase<DataSource>.EndOperationDelegate onEndCloseDelegate;

        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;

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

        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains a" +
                            "n HttpCookieContainerBindingElement.");
                }
            }
        }

        public event System.EventHandler<EnumerateOpCompletedEventArgs> EnumerateOpCompleted;

        public event System.EventHandler<PullOpCompletedEventArgs> PullOpCompleted;

        public event System.EventHandler<RenewOpCompletedEventArgs> RenewOpCompleted;

        public event System.EventHandler<GetStatusOpCompletedEventArgs> GetStatusOpCompleted;

        public event System.EventHandler<ReleaseOpCompletedEventArgs> ReleaseOpCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SlWSEnum.WsEnumSvc.DataSource.BeginEnumerateOp(SlWSEnum.WsEnumSvc.EnumerateOpRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEnumerateOp(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginEnumerateOp(SlWSEnum.WsEnumSvc.Enumerate Enumerate, System.AsyncCallback callback, object asyncState) {
            SlWSEnum.WsEnumSvc.EnumerateOpRequest inValue = new SlWSEnum.WsEnumSvc.EnumerateOpRequest();
            inValue.Enumerate = Enumerate;
            return ((SlWSEnum.WsEnumSvc.DataSource)(this)).BeginEnumerateOp(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SlWSEnum.WsEnumSvc.EnumerateOpResponse SlWSEnum.WsEnumSvc.DataSource.EndEnumerateOp(System.IAsyncResult result) {
            return base.Channel.EndEnumerateOp(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private SlWSEnum.WsEnumSvc.EnumerateResponse EndEnumerateOp(System.IAsyncResult result) {
            SlWSEnum.WsEnumSvc.EnumerateOpResponse retVal = ((SlWSEnum.WsEnumSvc.DataSource)(this)).EndEnumerateOp(result);
            return retVal.EnumerateResponse;
        }
        
        private System.IAsyncResult OnBeginEnumerateOp(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SlWSEnum.WsEnumSvc.Enumerate Enumerate = ((SlWSEnum.WsEnumSvc.Enumerate)(inValues[0]));
            return this.BeginEnumerateOp(Enumerate, callback, asyncState);
        }
        
        private object[] OnEndEnumerateOp(System.IAsyncResult result) {
            SlWSEnum.WsEnumSvc.EnumerateResponse retVal = this.EndEnumerateOp(result);
            return new object[] {
                    retVal};
        }
        
        private void OnEnumerateOpCompleted(object state) {
            if ((this.EnumerateOpCompleted != null)) {
                System.ServiceModel.ClientBase<DataSource>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DataSource>.InvokeAsyncCompletedEventArgs)(state));
                this.EnumerateOpCompleted(this, new EnumerateOpCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EnumerateOpAsync(SlWSEnum.WsEnumSvc.Enumerate Enumerate) {
            this.EnumerateOpAsync(Enumerate, null);
        }
        
        public void EnumerateOpAsync(SlWSEnum.WsEnumSvc.Enumerate Enumerate, object userState) {
            if ((this.onBeginEnumerateOpDelegate == null)) {
                this.onBeginEnumerateOpDelegate = new System.ServiceModel.ClientBase<DataSource>.BeginOperationDelegate(this.OnBeginEnumerateOp);
            }
            if ((this.onEndEnumerateOpDelegate == null)) {
                this.onEndEnumerateOpDelegate = new System.ServiceModel.ClientBase<DataSource>.EndOperationDelegate(this.OnEndEnumerateOp);
            }
            if ((this.onEnumerateOpCompletedDelegate == null)) {
                this.onEnumerateOpCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEnumerateOpCompleted);
            }
            base.InvokeAsync(this.onBeginEnumerateOpDelegate, new object[] {
                        Enumerate}, this.onEndEnumerateOpDelegate, this.onEnumerateOpCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SlWSEnum.WsEnumSvc.DataSource.BeginPullOp(SlWSEnum.WsEnumSvc.PullOpRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPullOp(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginPullOp(SlWSEnum.WsEnumSvc.Pull Pull, System.AsyncCallback callback, object asyncState) {
            SlWSEnum.WsEnumSvc.PullOpRequest inValue = new SlWSEnum.WsEnumSvc.PullOpRequest();
            inValue.Pull = Pull;
            return ((SlWSEnum.WsEnumSvc.DataSource)(this)).BeginPullOp(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SlWSEnum.WsEnumSvc.PullOpResponse SlWSEnum.WsEnumSvc.DataSource.EndPullOp(System.IAsyncResult result) {
            return base.Channel.EndPullOp(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private SlWSEnum.WsEnumSvc.PullResponse EndPullOp(System.IAsyncResult result) {
            SlWSEnum.WsEnumSvc.PullOpResponse retVal = ((SlWSEnum.WsEnumSvc.DataSource)(this)).EndPullOp(result);
            return retVal.PullResponse;
        }
        
        private System.IAsyncResult OnBeginPullOp(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SlWSEnum.WsEnumSvc.Pull Pull = ((SlWSEnum.WsEnumSvc.Pull)(inValues[0]));
            return this.BeginPullOp(Pull, callback, asyncState);
        }
        
        private object[] OnEndPullOp(System.IAsyncResult result) {
            SlWSEnum.WsEnumSvc.PullResponse retVal = this.EndPullOp(result);
            return new object[] {
                    retVal};
        }
        
        private void OnPullOpCompleted(object state) {
            if ((this.PullOpCompleted != null)) {
                System.ServiceModel.ClientBase<DataSource>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DataSource>.InvokeAsyncCompletedEventArgs)(state));
                this.PullOpCompleted(this, new PullOpCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PullOpAsync(SlWSEnum.WsEnumSvc.Pull Pull) {
            this.PullOpAsync(Pull, null);
        }
        
        public void PullOpAsync(SlWSEnum.WsEnumSvc.Pull Pull, object userState) {
            if ((this.onBeginPullOpDelegate == null)) {
                this.onBeginPullOpDelegate = new System.ServiceModel.ClientBase<DataSource>.BeginOperationDelegate(this.OnBeginPullOp);
            }
            if ((this.onEndPullOpDelegate == null)) {
                this.onEndPullOpDelegate = new System.ServiceModel.ClientBase<DataSource>.EndOperationDelegate(this.OnEndPullOp);
            }
            if ((this.onPullOpCompletedDelegate == null)) {
                this.onPullOpCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPullOpCompleted);
            }
            base.InvokeAsync(this.onBeginPullOpDelegate, new object[] {
                        Pull}, this.onEndPullOpDelegate, this.onPullOpCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SlWSEnum.WsEnumSvc.DataSource.BeginRenewOp(SlWSEnum.WsEnumSvc.RenewOpRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRenewOp(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginRenewOp(SlWSEnum.WsEnumSvc.Renew Renew, System.AsyncCallback callback, object asyncState) {
            SlWSEnum.WsEnumSvc.RenewOpRequest inValue = new SlWSEnum.WsEnumSvc.RenewOpRequest();
            inValue.Renew = Renew;
            return ((SlWSEnum.WsEnumSvc.DataSource)(this)).BeginRenewOp(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SlWSEnum.WsEnumSvc.RenewOpResponse SlWSEnum.WsEnumSvc.DataSource.EndRenewOp(System.IAsyncResult result) {
            return base.Channel.EndRenewOp(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private SlWSEnum.WsEnumSvc.RenewResponse EndRenewOp(System.IAsyncResult result) {
            SlWSEnum.WsEnumSvc.RenewOpResponse retVal = ((SlWSEnum.WsEnumSvc.DataSource)(this)).EndRenewOp(result);
            return retVal.RenewResponse;
        }
        
        private System.IAsyncResult OnBeginRenewOp(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SlWSEnum.WsEnumSvc.Renew Renew = ((SlWSEnum.WsEnumSvc.Renew)(inValues[0]));
            return this.BeginRenewOp(Renew, callback, asyncState);
        }
        
        private object[] OnEndRenewOp(System.IAsyncResult result) {
            SlWSEnum.WsEnumSvc.RenewResponse retVal = this.EndRenewOp(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRenewOpCompleted(object state) {
            if ((this.RenewOpCompleted != null)) {
                System.ServiceModel.ClientBase<DataSource>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DataSource>.InvokeAsyncCompletedEventArgs)(state));
                this.RenewOpCompleted(this, new RenewOpCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RenewOpAsync(SlWSEnum.WsEnumSvc.Renew Renew) {
            this.RenewOpAsync(Renew, null);
        }
        
        public void RenewOpAsync(SlWSEnum.WsEnumSvc.Renew Renew, object userState) {
            if ((this.onBeginRenewOpDelegate == null)) {
                this.onBeginRenewOpDelegate = new System.ServiceModel.ClientBase<DataSource>.BeginOperationDelegate(this.OnBeginRenewOp);
            }
            if ((this.onEndRenewOpDelegate == null)) {
                this.onEndRenewOpDelegate = new System.ServiceModel.ClientBase<DataSource>.EndOperationDelegate(this.OnEndRenewOp);
            }
            if ((this.onRenewOpCompletedDelegate == null)) {
                this.onRenewOpCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRenewOpCompleted);
            }
            base.InvokeAsync(this.onBeginRenewOpDelegate, new object[] {
                        Renew}, this.onEndRenewOpDelegate, this.onRenewOpCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SlWSEnum.WsEnumSvc.DataSource.BeginGetStatusOp(SlWSEnum.WsEnumSvc.GetStatusOpRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetStatusOp(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginGetStatusOp(SlWSEnum.WsEnumSvc.GetStatus GetStatus, System.AsyncCallback callback, object asyncState) {
            SlWSEnum.WsEnumSvc.GetStatusOpRequest inValue = new SlWSEnum.WsEnumSvc.GetStatusOpRequest();
            inValue.GetStatus = GetStatus;
            return ((SlWSEnum.WsEnumSvc.DataSource)(this)).BeginGetStatusOp(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SlWSEnum.WsEnumSvc.GetStatusOpResponse SlWSEnum.WsEnumSvc.DataSource.EndGetStatusOp(System.IAsyncResult result) {
            return base.Channel.EndGetStatusOp(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private SlWSEnum.WsEnumSvc.GetStatusResponse EndGetStatusOp(System.IAsyncResult result) {
            SlWSEnum.WsEnumSvc.GetStatusOpResponse retVal = ((SlWSEnum.WsEnumSvc.DataSource)(this)).EndGetStatusOp(result);
            return retVal.GetStatusResponse;
        }
        
        private System.IAsyncResult OnBeginGetStatusOp(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SlWSEnum.WsEnumSvc.GetStatus GetStatus = ((SlWSEnum.WsEnumSvc.GetStatus)(inValues[0]));
            return this.BeginGetStatusOp(GetStatus, callback, asyncState);
        }
        
        private object[] OnEndGetStatusOp(System.IAsyncResult result) {
            SlWSEnum.WsEnumSvc.GetStatusResponse retVal = this.EndGetStatusOp(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetStatusOpCompleted(object state) {
            if ((this.GetStatusOpCompleted != null)) {
                System.ServiceModel.ClientBase<DataSource>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DataSource>.InvokeAsyncCompletedEventArgs)(state));
                this.GetStatusOpCompleted(this, new GetStatusOpCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetStatusOpAsync(SlWSEnum.WsEnumSvc.GetStatus GetStatus) {
            this.GetStatusOpAsync(GetStatus, null);
        }
        
        public void GetStatusOpAsync(SlWSEnum.WsEnumSvc.GetStatus GetStatus, object userState) {
            if ((this.onBeginGetStatusOpDelegate == null)) {
                this.onBeginGetStatusOpDelegate = new System.ServiceModel.ClientBase<DataSource>.BeginOperationDelegate(this.OnBeginGetStatusOp);
            }
            if ((this.onEndGetStatusOpDelegate == null)) {
                this.onEndGetStatusOpDelegate = new System.ServiceModel.ClientBase<DataSource>.EndOperationDelegate(this.OnEndGetStatusOp);
            }
            if ((this.onGetStatusOpCompletedDelegate == null)) {
                this.onGetStatusOpCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetStatusOpCompleted);
            }
            base.InvokeAsync(this.onBeginGetStatusOpDelegate, new object[] {
                        GetStatus}, this.onEndGetStatusOpDelegate, this.onGetStatusOpCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SlWSEnum.WsEnumSvc.DataSource.BeginReleaseOp(SlWSEnum.WsEnumSvc.ReleaseOpRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginReleaseOp(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginReleaseOp(SlWSEnum.WsEnumSvc.Release Release, System.AsyncCallback callback, object asyncState) {
            SlWSEnum.WsEnumSvc.ReleaseOpRequest inValue = new SlWSEnum.WsEnumSvc.ReleaseOpRequest();
            inValue.Release = Release;
            return ((SlWSEnum.WsEnumSvc.DataSource)(this)).BeginReleaseOp(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SlWSEnum.WsEnumSvc.ReleaseOpResponse SlWSEnum.WsEnumSvc.DataSource.EndReleaseOp(System.IAsyncResult result) {
            return base.Channel.EndReleaseOp(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private SlWSEnum.WsEnumSvc.ReleaseResponse EndReleaseOp(System.IAsyncResult result) {
            SlWSEnum.WsEnumSvc.ReleaseOpResponse retVal = ((SlWSEnum.WsEnumSvc.DataSource)(this)).EndReleaseOp(result);
            return retVal.ReleaseResponse;
        }
        
        private System.IAsyncResult OnBeginReleaseOp(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SlWSEnum.WsEnumSvc.Release Release = ((SlWSEnum.WsEnumSvc.Release)(inValues[0]));
            return this.BeginReleaseOp(Release, callback, asyncState);
        }
        
        private object[] OnEndReleaseOp(System.IAsyncResult result) {
            SlWSEnum.WsEnumSvc.ReleaseResponse retVal = this.EndReleaseOp(result);
            return new object[] {
                    retVal};
        }
        
        private void OnReleaseOpCompleted(object state) {
            if ((this.ReleaseOpCompleted != null)) {
                System.ServiceModel.ClientBase<DataSource>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DataSource>.InvokeAsyncCompletedEventArgs)(state));
                this.ReleaseOpCompleted(this, new ReleaseOpCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ReleaseOpAsync(SlWSEnum.WsEnumSvc.Release Release) {
            this.ReleaseOpAsync(Release, null);
        }
        
        public void ReleaseOpAsync(SlWSEnum.WsEnumSvc.Release Release, object userState) {
            if ((this.onBeginReleaseOpDelegate == null)) {
                this.onBeginReleaseOpDelegate = new System.ServiceModel.ClientBase<DataSource>.BeginOperationDelegate(this.OnBeginReleaseOp);
            }
            if ((this.onEndReleaseOpDelegate == null)) {
                this.onEndReleaseOpDelegate = new System.ServiceModel.ClientBase<DataSource>.EndOperationDelegate(this.OnEndReleaseOp);
            }
            if ((this.onReleaseOpCompletedDelegate == null)) {
                this.onReleaseOpCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnReleaseOpCompleted);
            }
            base.InvokeAsync(this.onBeginReleaseOpDelegate, new object[] {
                        Release}, this.onEndReleaseOpDelegate, this.onReleaseOpCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                System.ServiceModel.ClientBase<DataSource>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DataSource>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<DataSource>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<DataSource>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                System.ServiceModel.ClientBase<DataSource>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DataSource>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<DataSource>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<DataSource>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override SlWSEnum.WsEnumSvc.DataSource CreateChannel() {
            return new DataSourceClientChannel(this);
        }
        
        private class DataSourceClientChannel : System.ServiceModel.ClientBase<DataSource>.ChannelBase<DataSource>, SlWSEnum.WsEnumSvc.DataSource {
            
            public DataSourceClientChannel(System.ServiceModel.ClientBase<DataSource> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginEnumerateOp(SlWSEnum.WsEnumSvc.EnumerateOpRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("EnumerateOp", _args, callback, asyncState);
                return _result;
            }
            
            public SlWSEnum.WsEnumSvc.EnumerateOpResponse EndEnumerateOp(System.IAsyncResult result) {
                object[] _args = new object[0];
                SlWSEnum.WsEnumSvc.EnumerateOpResponse _result = ((SlWSEnum.WsEnumSvc.EnumerateOpResponse)(base.EndInvoke("EnumerateOp", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginPullOp(SlWSEnum.WsEnumSvc.PullOpRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("PullOp", _args, callback, asyncState);
                return _result;
            }
            
            public SlWSEnum.WsEnumSvc.PullOpResponse EndPullOp(System.IAsyncResult result) {
                object[] _args = new object[0];
                SlWSEnum.WsEnumSvc.PullOpResponse _result = ((SlWSEnum.WsEnumSvc.PullOpResponse)(base.EndInvoke("PullOp", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginRenewOp(SlWSEnum.WsEnumSvc.RenewOpRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("RenewOp", _args, callback, asyncState);
                return _result;
            }
            
            public SlWSEnum.WsEnumSvc.RenewOpResponse EndRenewOp(System.IAsyncResult result) {
                object[] _args = new object[0];
                SlWSEnum.WsEnumSvc.RenewOpResponse _result = ((SlWSEnum.WsEnumSvc.RenewOpResponse)(base.EndInvoke("RenewOp", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetStatusOp(SlWSEnum.WsEnumSvc.GetStatusOpRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetStatusOp", _args, callback, asyncState);
                return _result;
            }
            
            public SlWSEnum.WsEnumSvc.GetStatusOpResponse EndGetStatusOp(System.IAsyncResult result) {
                object[] _args = new object[0];
                SlWSEnum.WsEnumSvc.GetStatusOpResponse _result = ((SlWSEnum.WsEnumSvc.GetStatusOpResponse)(base.EndInvoke("GetStatusOp", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginReleaseOp(SlWSEnum.WsEnumSvc.ReleaseOpRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("ReleaseOp", _args, callback, asyncState);
                return _result;
            }
            
            public SlWSEnum.WsEnumSvc.ReleaseOpResponse EndReleaseOp(System.IAsyncResult result) {
                object[] _args = new object[0];
                SlWSEnum.WsEnumSvc.ReleaseOpResponse _result = ((SlWSEnum.WsEnumSvc.ReleaseOpResponse)(base.EndInvoke("ReleaseOp", _args, result)));
                return _result;
            }
        }
    }
}
