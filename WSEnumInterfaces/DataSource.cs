/*
 * Declares two WCF service contracts for WS-Enumeration messages, each serialized with
 * XmlSerializer and addressed by SOAP actions built from XmlNs.Enu. DataSource covers
 * request/reply operations on an enumeration, and EnumerationEndPortType carries a one-way
 * EnumerationEnd message described by the EnumerationEndOp message contract.
 */
namespace WSEnumInterfaces {
    using System.ServiceModel;
    
    
    /// <summary>
    /// The WS-Enumeration data source on the 2009/09 namespace: the service WSEnum.WSEnum
    /// implements it, DataSourceClient calls it, and SlWSEnum's asynchronous proxy names the same
    /// actions.
    /// </summary>
    [ServiceContract(Namespace=XmlNs.Enu, ConfigurationName="WSEnumInterfaces.DataSource")]
    public interface DataSource {
        
        /// <summary>
        /// Each action is XmlNs.Enu plus "/" and the operation name, and its reply action adds
        /// "Response", so both ends must use the same namespace constant. The known types let the
        /// serializer read and write AttributedAnyType and ProblemActionType wherever they appear
        /// in these messages.
        /// </summary>
        [OperationContract(Action=XmlNs.Enu + "/Enumerate", ReplyAction=XmlNs.Enu + "/EnumerateResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(AttributedAnyType))]
        [ServiceKnownType(typeof(ProblemActionType))]
        EnumerateOpResponse EnumerateOp(EnumerateOpRequest request);
        
        /// <summary>
        /// Pull, Renew, GetStatus and Release use the same action pattern and known types as
        /// Enumerate.
        /// </summary>
        [OperationContract(Action=XmlNs.Enu + "/Pull", ReplyAction=XmlNs.Enu + "/PullResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(AttributedAnyType))]
        [ServiceKnownType(typeof(ProblemActionType))]
        PullOpResponse PullOp(PullOpRequest request);
        
        [OperationContract(Action=XmlNs.Enu + "/Renew", ReplyAction=XmlNs.Enu + "/RenewResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(AttributedAnyType))]
        [ServiceKnownType(typeof(ProblemActionType))]
        RenewOpResponse RenewOp(RenewOpRequest request);
        
        [OperationContract(Action=XmlNs.Enu + "/GetStatus", ReplyAction=XmlNs.Enu + "/GetStatusResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(AttributedAnyType))]
        [ServiceKnownType(typeof(ProblemActionType))]
        GetStatusOpResponse GetStatusOp(GetStatusOpRequest request);
        
        [OperationContract(Action=XmlNs.Enu + "/Release", ReplyAction=XmlNs.Enu + "/ReleaseResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(AttributedAnyType))]
        [ServiceKnownType(typeof(ProblemActionType))]
        ReleaseOpResponse ReleaseOp(ReleaseOpRequest request);
    }
    
    /// <summary>
    /// Kept separate from DataSource because it holds only a one-way operation.
    /// </summary>
    [ServiceContract(Namespace=XmlNs.Enu, ConfigurationName="WSEnumInterfaces.EnumerationEndPortType")]
    public interface EnumerationEndPortType {
        
        /// <summary>
        /// IsOneWay means no reply message or ReplyAction, so the sender gets no response or fault
        /// from the receiver.
        /// </summary>
        [OperationContract(IsOneWay=true, Action=XmlNs.Enu + "/EnumerationEnd")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(AttributedAnyType))]
        [ServiceKnownType(typeof(ProblemActionType))]
        void EnumerationEndOp(EnumerationEndOp request);
    }
    
    /// <summary>
    /// Unwrapped, so the EnumerationEnd element sits directly in the SOAP body with no wrapper
    /// element around it.
    /// </summary>
    [MessageContract(IsWrapped=false)]
    public class EnumerationEndOp {
        [MessageBodyMember(Namespace=XmlNs.Enu, Order=0)]
        public EnumerationEnd EnumerationEnd;
    }
}
