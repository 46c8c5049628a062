namespace SlWSEnum.WsEnumSvc {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.w3.org/2009/09/ws-enu", ConfigurationName="WsEnumSvc.DataSource")]
    public interface DataSource {
        
        // CODEGEN: Generating message contract since the operation EnumerateOp is neither RPC nor document wrapped.
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.w3.org/2009/09/ws-enu/Enumerate", ReplyAction="http://www.w3.org/2009/09/ws-enu/EnumerateResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AttributedAnyType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ProblemActionType))]
        System.IAsyncResult BeginEnumerateOp(EnumerateOpRequest request, System.AsyncCallback callback, object asyncState);
        
        EnumerateOpResponse EndEnumerateOp(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since the operation PullOp is neither RPC nor document wrapped.
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.w3.org/2009/09/ws-enu/Pull", ReplyAction="http://www.w3.org/2009/09/ws-enu/PullResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AttributedAnyType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ProblemActionType))]
        System.IAsyncResult BeginPullOp(PullOpRequest request, System.AsyncCallback callback, object asyncState);
        
        PullOpResponse EndPullOp(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since the operation RenewOp is neither RPC nor document wrapped.
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.w3.org/2009/09/ws-enu/Renew", ReplyAction="http://www.w3.org/2009/09/ws-enu/RenewResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AttributedAnyType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ProblemActionType))]
        System.IAsyncResult BeginRenewOp(RenewOpRequest request, System.AsyncCallback callback, object asyncState);
        
        RenewOpResponse EndRenewOp(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since the operation GetStatusOp is neither RPC nor document wrapped.
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.w3.org/2009/09/ws-enu/GetStatus", ReplyAction="http://www.w3.org/2009/09/ws-enu/GetStatusResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AttributedAnyType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ProblemActionType))]
        System.IAsyncResult BeginGetStatusOp(GetStatusOpRequest request, System.AsyncCallback callback, object asyncState);
        
        GetStatusOpResponse EndGetStatusOp(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since the operation ReleaseOp is neither RPC nor document wrapped.
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.w3.org/2009/09/ws-enu/Release", ReplyAction="http://www.w3.org/2009/09/ws-enu/ReleaseResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AttributedAnyType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ProblemActionType))]
        System.IAsyncResult BeginReleaseOp(ReleaseOpRequest request, System.AsyncCallback callback, object asyncState);
        
        ReleaseOpResponse EndReleaseOp(System.IAsyncResult result);
    }
}
