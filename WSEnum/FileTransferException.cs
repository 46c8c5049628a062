namespace WSEnum
{
    #region namespaces
    using System;    
    #endregion

    #region class FileTransferException
    /// <summary>
    /// File transfer exception. Used for exceptions particular to FileTransferManager
    /// </summary>
    public class FileTransferException : Exception
    {
        #region methods
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="msg"></param>
        public FileTransferException(string msg) : base(msg)
        {
        }
        /// <summary>
        /// Default constructor with inner exception
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="innerException"></param>
        public FileTransferException(string msg, Exception innerException) : base(msg, innerException)
        {
        }
        #endregion methods
    }
    #endregion class FileTransferException    
}
