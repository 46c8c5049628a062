namespace WSEnum
{
    #region namespaces
    using System;    
    #endregion

    #region class TransferStateNotFound
    /// <summary>
    /// Transfer state not found: FileTransferManager throws it for a key it does not hold.
    /// </summary>
    public class TransferStateNotFound : FileTransferException
    {

        #region methods
        /// <summary>
        /// Default constructor
        /// </summary>
        public TransferStateNotFound()
            : base("File transfer state not found. It may have not been created or is closed or expired")
        {
        }
        /// <summary>
        /// Default constructor with message
        /// </summary>
        /// <param name="msg"></param>
        public TransferStateNotFound(string msg)
            : base(msg)
        {
        }
        /// <summary>
        /// Default constructor with message and inner exception
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="innerException"></param>
        public TransferStateNotFound(string msg, Exception innerException)
            : base(msg, innerException)
        {
        }
        #endregion methods
    }
    #endregion class TransferStateNotFound
}
