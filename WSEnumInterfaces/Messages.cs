// The WS-Enumeration messages with their file transfer content. The same file gives the types of
// WSEnumInterfaces and, built with SLWSENUM, those of SlWSEnum's asynchronous proxy, so that both
// write the same XML.
#if SLWSENUM
namespace SlWSEnum.WsEnumSvc {
#else
namespace WSEnumInterfaces {
#endif
    using System.ServiceModel;
    using System.Xml.Serialization;
    
    
    public static class XmlNs {
        public const string Enu = "http://www.w3.org/2009/09/ws-enu";
        public const string FileTransfer = "urn:wsenum/fileTransfer";
    }
    
    [MessageContract(IsWrapped=false)]
    public class EnumerateOpRequest {
        [MessageBodyMember(Namespace=XmlNs.Enu, Order=0)]
        public Enumerate Enumerate;
    }
    
    [MessageContract(IsWrapped=false)]
    public class EnumerateOpResponse {
        [MessageBodyMember(Namespace=XmlNs.Enu, Order=0)]
        public EnumerateResponse EnumerateResponse;
    }
    
    [MessageContract(IsWrapped=false)]
    public class PullOpRequest {
        [MessageBodyMember(Namespace=XmlNs.Enu, Order=0)]
        public Pull Pull;
    }
    
    [MessageContract(IsWrapped=false)]
    public class PullOpResponse {
        [MessageBodyMember(Namespace=XmlNs.Enu, Order=0)]
        public PullResponse PullResponse;
    }
    
    [MessageContract(IsWrapped=false)]
    public class RenewOpRequest {
        [MessageBodyMember(Namespace=XmlNs.Enu, Order=0)]
        public Renew Renew;
    }
    
    [MessageContract(IsWrapped=false)]
    public class RenewOpResponse {
        [MessageBodyMember(Namespace=XmlNs.Enu, Order=0)]
        public RenewResponse RenewResponse;
    }
    
    [MessageContract(IsWrapped=false)]
    public class GetStatusOpRequest {
        [MessageBodyMember(Namespace=XmlNs.Enu, Order=0)]
        public GetStatus GetStatus;
    }
    
    [MessageContract(IsWrapped=false)]
    public class GetStatusOpResponse {
        [MessageBodyMember(Namespace=XmlNs.Enu, Order=0)]
        public GetStatusResponse GetStatusResponse;
    }
    
    [MessageContract(IsWrapped=false)]
    public class ReleaseOpRequest {
        [MessageBodyMember(Namespace=XmlNs.Enu, Order=0)]
        public Release Release;
    }
    
    [MessageContract(IsWrapped=false)]
    public class ReleaseOpResponse {
        [MessageBodyMember(Namespace=XmlNs.Enu, Order=0)]
        public ReleaseResponse ReleaseResponse = new ReleaseResponse();
    }
    
    [XmlType(AnonymousType=true, Namespace=XmlNs.Enu)]
    public class Enumerate {
        public string Expires;
        public FilterType Filter;
    }
    
    [XmlType(AnonymousType=true, Namespace=XmlNs.Enu)]
    public class EnumerateResponse {
        public string Expires;
        public EnumerationContextType EnumerationContext;
    }
    
    [XmlType(Namespace=XmlNs.Enu)]
    public class FilterType {
        [XmlAttribute()]
        public string Dialect;
        public FileTransferFilterType FileTransferFilter;
    }
    
    /// <summary>
    /// Filter is a FileListFilterType (list the files) or a FileFilterType (read one file).
    /// </summary>
    [XmlType(Namespace=XmlNs.FileTransfer)]
    public class FileTransferFilterType {
        [XmlElement("FileListFilter", typeof(FileListFilterType))]
        [XmlElement("FileFilter", typeof(FileFilterType))]
        public object Filter;
    }
    
    [XmlType(Namespace=XmlNs.FileTransfer)]
    public class FileListFilterType {
    }
    
    [XmlType(Namespace=XmlNs.FileTransfer)]
    public class FileFilterType {
        public string FileName;
    }
    
    [XmlType(Namespace=XmlNs.Enu)]
    public class EnumerationContextType {
        public FileTransferEnumContextType FileTransferEnumContext;
    }
    
    /// <summary>
    /// Context is a FileListContextType (a listing) or a ByteFileContextType (a read).
    /// </summary>
    [XmlType(Namespace=XmlNs.FileTransfer)]
    public class FileTransferEnumContextType {
        [XmlElement("FileListContext", typeof(FileListContextType))]
        [XmlElement("ByteFileContext", typeof(ByteFileContextType))]
        public object Context;
    }
    
    [XmlType(Namespace=XmlNs.FileTransfer)]
    public class FileListContextType {
    }
    
    [XmlType(Namespace=XmlNs.FileTransfer)]
    public class ByteFileContextType {
        [XmlAttribute()]
        public string ctxId;
        [XmlAttribute()]
        public long p;
        [XmlIgnore()]
        public bool pSpecified;
    }
    
    [XmlType(AnonymousType=true, Namespace=XmlNs.Enu)]
    public class Pull {
        public EnumerationContextType EnumerationContext;
        public string MaxCharacters;
    }
    
    [XmlType(AnonymousType=true, Namespace=XmlNs.Enu)]
    public class PullResponse {
        public EnumerationContextType EnumerationContext;
        public ItemListType Items;
        public object EndOfSequence;
    }
    
    /// <summary>
    /// Items holds FileType entries (a listing) or FileChunkType entries (a read).
    /// </summary>
    [XmlType(Namespace=XmlNs.Enu)]
    public class ItemListType {
        [XmlElement("File", typeof(FileType), Namespace=XmlNs.FileTransfer)]
        [XmlElement("FileChunk", typeof(FileChunkType), Namespace=XmlNs.FileTransfer)]
        public object[] Items;
    }
    
    [XmlType(Namespace=XmlNs.FileTransfer)]
    public class FileType {
        [XmlAttribute()]
        public string name;
        [XmlAttribute()]
        public long size;
        [XmlIgnore()]
        public bool sizeSpecified;
    }
    
    /// <summary>
    /// position is the offset just past the chunk's bytes in the file.
    /// </summary>
    [XmlType(Namespace=XmlNs.FileTransfer)]
    public class FileChunkType {
        [XmlAttribute()]
        public long position;
        [XmlIgnore()]
        public bool positionSpecified;
        [XmlText(DataType="base64Binary")]
        public byte[] Value;
    }
    
    [XmlType(AnonymousType=true, Namespace=XmlNs.Enu)]
    public class Renew {
        public EnumerationContextType EnumerationContext;
        public string Expires;
    }
    
    [XmlType(AnonymousType=true, Namespace=XmlNs.Enu)]
    public class RenewResponse {
        public string Expires;
    }
    
    [XmlType(AnonymousType=true, Namespace=XmlNs.Enu)]
    public class GetStatus {
        public EnumerationContextType EnumerationContext;
    }
    
    [XmlType(AnonymousType=true, Namespace=XmlNs.Enu)]
    public class GetStatusResponse {
        public string Expires;
    }
    
    [XmlType(AnonymousType=true, Namespace=XmlNs.Enu)]
    public class Release {
        public EnumerationContextType EnumerationContext;
    }
    
    [XmlType(AnonymousType=true, Namespace=XmlNs.Enu)]
    public class ReleaseResponse {
    }
    
    [XmlType(AnonymousType=true, Namespace=XmlNs.Enu)]
    public class EnumerationEnd {
    }
    
    [XmlType(Namespace=XmlNs.Enu)]
    public class AttributedAnyType {
    }
    
    [XmlType(Namespace="http://www.w3.org/2005/08/addressing")]
    public class ProblemActionType {
    }
}
