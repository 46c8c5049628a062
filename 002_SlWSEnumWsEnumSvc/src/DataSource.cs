namespace SlWSEnum.WsEnumSvc {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.w3.org/2009/09/ws-enu", ConfigurationName="WsEnumSvc.DataSource")]
    public interface DataSource {
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AttributedAnyType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ProblemActionType))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.w3.org/2009/09/ws-enu/Enumerate", ReplyAction="http://www.w3.org/2009/09/ws-enu/EnumerateResponse")]
        System.IAsyncResult BeginEnumerateOp(SlWSEnum.WsEnumSvc.EnumerateOpRequest request, System.AsyncCallback callback, object asyncState);
        
        SlWSEnum.WsEnumSvc.EnumerateOpResponse EndEnumerateOp(System.IAsyncResult result);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AttributedAnyType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ProblemActionType))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.w3.org/2009/09/ws-enu/Pull", ReplyAction="http://www.w3.org/2009/09/ws-enu/PullResponse")]
        System.IAsyncResult BeginPullOp(SlWSEnum.WsEnumSvc.PullOpRequest request, System.AsyncCallback callback, object asyncState);
        
        SlWSEnum.WsEnumSvc.PullOpResponse EndPullOp(System.IAsyncResult result);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AttributedAnyType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ProblemActionType))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.w3.org/2009/09/ws-enu/Renew", ReplyAction="http://www.w3.org/2009/09/ws-enu/RenewResponse")]
        System.IAsyncResult BeginRenewOp(SlWSEnum.WsEnumSvc.RenewOpRequest request, System.AsyncCallback callback, object asyncState);
        
        SlWSEnum.WsEnumSvc.RenewOpResponse EndRenewOp(System.IAsyncResult result);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AttributedAnyType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ProblemActionType))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.w3.org/2009/09/ws-enu/GetStatus", ReplyAction="http://www.w3.org/2009/09/ws-enu/GetStatusResponse")]
        System.IAsyncResult BeginGetStatusOp(SlWSEnum.WsEnumSvc.GetStatusOpRequest request, System.AsyncCallback callback, object asyncState);
        
        SlWSEnum.WsEnumSvc.GetStatusOpResponse EndGetStatusOp(System.IAsyncResult result);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AttributedAnyType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ProblemActionType))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.w3.org/2009/09/ws-enu/Release", ReplyAction="http://www.w3.org/2009/09/ws-enu/ReleaseResponse")]
        System.IAsyncResult BeginReleaseOp(SlWSEnum.WsEnumSvc.ReleaseOpRequest request, System.AsyncCallback callback, object asyncState);
        
        SlWSEnum.WsEnumSvc.ReleaseOpResponse EndReleaseOp(System.IAsyncResult result);
    }
}
