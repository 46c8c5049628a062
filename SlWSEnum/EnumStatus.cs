/*
 * Declares two status enums plus two callback delegate types, one taking a collection of FileType
 * values and one taking a single FileChunkType.
 */
namespace SlWSEnum {
    using System.Collections.ObjectModel;
    using SlWSEnum.WsEnumSvc;

    public enum EnumStatus {
        /// <summary>
        /// Ready is 0, so a default EnumStatus value reads as Ready.
        /// </summary>
        Ready=0,
        Connecting,
        Downloading,
        Completed,
        Retrying,
        Aborting,
        Error
    };

    public enum EnumerationResult {
        /// <summary>
        /// Completed is 0, so an unassigned EnumerationResult defaults to Completed.
        /// </summary>
        Completed = 0,
        ErroredOut,
        Aborted
    };

    public delegate void FileListDelegate(Collection<FileType> files);

    public delegate void FileChunkDelegate(FileChunkType chunk);
}
