namespace WSEnum
{
    #region namespaces
    using System;
    using System.IO;

    #endregion

    #region class FileTransferState

    /// <summary>
    /// The file transfer state object maintains the state of transfer of a
    /// requested file. This state object holds information concerning the file
    /// in use, its state and expiry.
    /// </summary>
    public class FileTransferState
    {
        #region members and accessors
        private FileInfo _fileInfo;
        private FileStream _fileStream;
        private string _key;
        private FileTransferStatus _status = FileTransferStatus.Initial;
        private DateTime _lastActivityTime = DateTime.UtcNow;
        private DateTime _expires = DateTime.MaxValue;
        private long _currentPosition = 0;
        /// <summary>
        /// Returns the current transfer status
        /// </summary>
        public FileTransferStatus Status
        {
            get { return _status; }
        }
        /// <summary>
        /// Returns the last fio activity
        /// </summary>
        public DateTime LastActivityTime
        {
            get { return _lastActivityTime; }
        }
        /// <summary>
        /// Returns the date and time file transfer expires
        /// </summary>
        public DateTime Expires
        {
            get { return _expires; }
        }
        /// <summary>
        /// Returns the state key/id
        /// </summary>
        public string Key
        {
            get { return _key; }
        }
        /// <summary>
        /// Returns the current file postion
        /// </summary>
        public long CurrentPosition
        {
            get { return _currentPosition; }
        }
        /// <summary>
        /// Returns the file name
        /// </summary>
        public string FileName
        {
            get { return _fileInfo.Name; }
        }
        #endregion

        #region internal and protected methods and properies
        /// <summary>
        /// Internal constructor
        /// </summary>
        /// <param name="key"></param>
        /// <param name="fileInfo"></param>
        /// <param name="timeSpan"></param>
        internal FileTransferState( string key, FileInfo fileInfo, TimeSpan? timeSpan)
        {
            _key = key;
            _fileInfo = fileInfo;
            if (timeSpan.HasValue)
            {
                // Expiry counts from creation time in UTC. A null span means the transfer never
                // expires.
                _expires = _lastActivityTime.Add(timeSpan.Value);
            }
        }
        /// <summary>
        /// Returns the next chunk of data (up to the max size or less) starting at provided
        /// position and updating the ref reference to the actual stream position. Also
        /// marks whether the stream is at the end. There will be at least one more call
        /// when at the end of the stream
        /// </summary>
        /// <param name="maxSize"></param>
        /// <param name="position"></param>
        /// <param name="atEnd"></param>
        /// <returns></returns>
        internal byte[] NextChunk(int maxSize, ref long position, out bool atEnd)
        {
            byte[] theChunk = null;
            lock(this)
            {
                atEnd = false;
                // Initial and Hibernate states open the file here. All other states except Open
                // throw before any read.
                CheckForTransfer();
                // Seeking to the caller's position lets a client ask for an earlier piece again.
                // It also restores the offset after a hibernated stream is reopened from the
                // start.
                if (_fileStream.Position != position)
                {
                    _fileStream.Seek(position, SeekOrigin.Begin);
                }

                MemoryStream memStream = new MemoryStream();
                byte[] buff = new byte[4096];
                int bytesThisTime = 0;
                int bytesRead = 0;
                do
                {
                    // Each read is capped at the bytes still allowed, so the chunk never exceeds
                    // maxSize. For example, maxSize 10000 reads 4096, 4096 and then 1808.
                    bytesRead = _fileStream.Read(buff, 0, Math.Min(buff.Length, maxSize - bytesThisTime));
                    memStream.Write(buff, 0, bytesRead);
                    bytesThisTime += bytesRead;
                } while (bytesRead > 0 && bytesThisTime < maxSize);
                // The position must be read before EndOfSequence, because that closes the stream
                // and sets it to null.
                position = _fileStream.Position;
                _currentPosition = position;
                if (bytesRead == 0)
                {
                    // After this the status is EndOfSequence, so any later call throws in
                    // CheckForTransfer. EndOfSequence runs within this same lock because Monitor
                    // locks are re-entrant.
                    EndOfSequence();
                    atEnd = true;
                }
                memStream.Flush();
                memStream.Close();
                // GetBuffer returns the whole internal buffer, which can be longer than the bytes
                // written, so it is cut down to bytesThisTime.
                theChunk = memStream.GetBuffer();
                if (theChunk.Length != bytesThisTime)
                {
                    byte[] temp = theChunk;
                    theChunk = new byte[bytesThisTime];
                    Array.Copy(temp, theChunk, theChunk.Length);
                }
                // Activity is recorded only after a chunk has been read without an exception.
                _lastActivityTime = DateTime.UtcNow;
            }
            return theChunk;
        }
        /// <summary>
        /// Renews the expiry time of the file transfer
        /// </summary>
        /// <param name="timespan"></param>
        internal void Renew(TimeSpan timespan)
        {
            if (IsOpenForTransfer)
            {
                // An unlimited expiry stays at MaxValue. Adding to it would also overflow
                // DateTime.
                if (_expires != DateTime.MaxValue)
                {
                    _expires = _expires.Add(timespan);
                }
            }
            else
            {
                throw new FileTransferException("Invalid file transfer state for Renew");
            }
        }
        
        /// <summary>
        /// Opens the file for download
        /// </summary>
        protected void Open()
        {
            lock(this)
            {
                _fileStream = _fileInfo.OpenRead();
                _status = FileTransferStatus.Open;
            }
        }
        /// <summary>
        /// Checks whether status permits transfer
        /// </summary>
        internal bool IsOpenForTransfer
        {
            get
            {
                // Initial and Hibernate count as open because CheckForTransfer reopens the file
                // for them.
                return _status == FileTransferStatus.Open ||
                       _status == FileTransferStatus.Initial ||
                       _status == FileTransferStatus.Hibernate;

            }
        }
        /// <summary>
        /// Checks whether the state has been closed or timed out
        /// </summary>
        internal bool IsClosedOrExpired
        {
            get { return _status == FileTransferStatus.Closed || _status == FileTransferStatus.Expired; }
        }
        /// <summary>
        /// Checks whether open and not hibernating
        /// </summary>
        internal bool IsOpenAndNotHibernating
        {
            get { return _status == FileTransferStatus.Open || _status == FileTransferStatus.Initial; }
        }
        /// <summary>
        /// Checks whether marked for cleanup
        /// </summary>
        internal bool IsMarkedForCleanup
        {
            get { return _status == FileTransferStatus.Cleanup; }
        }
        /// <summary>
        /// Marks transfer ended and closes resources
        /// </summary>
        internal void EndOfSequence()
        {
            lock(this)
            {
                Close();
                _status = FileTransferStatus.EndOfSequence;
            }
        }
        /// <summary>
        /// Marks file transfer closed. Can be re-opened
        /// </summary>
        internal void Close()
        {
            lock(this)
            {
                if (_fileStream != null)
                {
                    try
                    {
                        // Close errors are ignored so the stream is still released and the status
                        // still changes.
                        _fileStream.Close();
                    }
                    catch
                    {
                    }
                }
                _fileStream = null;
                _status = FileTransferStatus.Closed;
            }
        }
        /// <summary>
        /// Marks file transfer hibernated. Can be re-opened
        /// </summary>
        internal void Hibernate()
        {
            lock(this)
            {
                // Close sets the status to Closed, which the next line then overwrites. The same
                // holds for Expire, MarkForCleanup and EndOfSequence.
                Close();
                _status = FileTransferStatus.Hibernate;
            }
        }
        /// <summary>
        /// Marks file transfer expired. Cannot be re-opened
        /// </summary>
        internal void Expire()
        {
            lock(this)
            {
                Close();
                _status = FileTransferStatus.Expired;
            }
        }
        /// <summary>
        /// Marks for cleanup. Cannot be re-opened
        /// </summary>
        internal void MarkForCleanup()
        {
            lock (this)
            {
                Close();
                _status = FileTransferStatus.Cleanup;
            }
        }
        /// <summary>
        /// Throws exception if not OK to transfer
        /// </summary>
        protected void CheckForTransfer()
        {
            switch (_status)
            {
                case FileTransferStatus.Initial:
                    Open();
                    break;
                case FileTransferStatus.Open:
                    break;
                case FileTransferStatus.EndOfSequence:
                    throw new FileTransferException("End of sequence reached");
                case FileTransferStatus.Closed:
                    throw new FileTransferException("File has been closed");
                case FileTransferStatus.Expired:
                    throw new FileTransferException("File transfer has expired");
                case FileTransferStatus.Hibernate:
                    Open();
                    break;
                case FileTransferStatus.Cleanup:
                    throw new FileTransferException("File transfer no longer available");
                default:
                    break;
            }
        }
        #endregion
    }
    #endregion class FileTransferState
}
