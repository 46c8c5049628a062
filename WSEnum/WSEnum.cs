/*
 * Implements the WS-Enumeration operations for file transfers: Enumerate, Pull, Renew, GetStatus
 * and Release. Enumerate checks the filter dialect. For a list filter it returns a list context.
 * For a file filter it opens a transfer in the shared FileTransferManager and returns a byte
 * context holding the transfer id and position 0. Pull either returns the whole file list and ends
 * the sequence, or reads the next chunk at the context's position and sends the updated context
 * back until end of file. Renew, GetStatus and Release act on the same transfer id, and errors
 * become SOAP faults.
 */
namespace WSEnum
{
    using WSEnumInterfaces;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.ServiceModel;

    public class WSEnum : DataSource
    {
        /// <summary>
        /// Added to the client's MaxCharacters before aligning, to allow for envelope overhead.
        /// </summary>
        public const int MAX_CHARS_APPROX_MESSAGE_OVERHEAD = 500;

        public const int DEFAULT_CHUNK_SIZE_BYTES = 8192;

        /// <summary>
        /// Equals 4096; chunk sizes are aligned down to multiples of this value.
        /// </summary>
        public const int MIN_CHUNK_SIZE_BYTES = DEFAULT_CHUNK_SIZE_BYTES / 2;

        /// <summary>
        /// Equals 488 × 4096, so a size capped here is still a multiple of MIN_CHUNK_SIZE_BYTES.
        /// </summary>
        public const int MAX_CHUNK_SIZE_BYTES = 1998848;

        private FileTransferManager _ftManager = null;

        public FileTransferManager FtManager
        {
            get
            {
                // Fetched lazily on first use and then cached, so every call on this instance uses
                // the same manager.
                if (_ftManager == null)
                {
                    _ftManager = FileTransferManager.Current;
                }
                return _ftManager;
            }
        }

        /// <summary>
        /// Always throws, so code after a call to it only runs for a supported dialect; the same
        /// holds for the other fault helpers below.
        /// </summary>
        private void UnsupportedFilterException()
        {
            string faultCode = "FilterDialectRequestedUnavailable";
            string reason = "filter dialect requested unavailable";
            FaultReason fr = new FaultReason(reason);

            FaultCode fc = FaultCode.CreateSenderFaultCode(faultCode, "http://schemas.xmlsoap.org/ws/2004/09/enumeration");
            throw new FaultException(fr, fc);
        }

        /// <summary>
        /// Unlike the dialect fault, this fault carries the detail string as the fault detail
        /// rather than in the reason.
        /// </summary>
        private void CannotFilterAsExpected(string detail)
        {
            string faultCode = "CannotProcessFilter";
            string reason = "cannot filter as requested";
            System.ServiceModel.Channels.MessageFault mf = System.ServiceModel.Channels.MessageFault.CreateFault(FaultCode.CreateSenderFaultCode(faultCode, "http://schemas.xmlsoap.org/ws/2004/09/enumeration"), new FaultReason(reason), detail);
            throw new FaultException(mf);
        }

        /// <summary>
        /// Plain fault whose reason is the detail text, with no WS-Enumeration fault code.
        /// </summary>
        private void GeneralFault(string detail)
        {
            throw new FaultException(detail);
        }

        private void InvalidEnumerationContext(string p)
        {
            string faultCode = "InvalidEnumerationContext";
            // The caller's text is appended to a fixed prefix to form the reason.
            string faultString = string.Format("Invalid enumeration context. {0}", p);

            System.ServiceModel.Channels.MessageFault mf = System.ServiceModel.Channels.MessageFault.CreateFault(
                    code: FaultCode.CreateSenderFaultCode(faultCode, "http://schemas.xmlsoap.org/ws/2004/09/enumeration"),
                    reason: new FaultReason(faultString));

            throw new FaultException(mf);
        }

        #region File System Enumeration
        /// <summary>
        /// Builds one FileType entry for each file from FtManager.ListFiles, holding its name and
        /// length; no files gives an empty Items array.
        /// </summary>
        private ItemListType GenerateFileList()
        {
            ItemListType itl = new ItemListType();

            List<FileInfo> matchingFiles = FtManager.ListFiles();

            List<FileType> fileList = new List<FileType>();
            foreach (FileInfo fi in matchingFiles)
            {
                FileType fiSrvc = new FileType();
                fiSrvc.name = fi.Name;
                fiSrvc.size = fi.Length;
                fiSrvc.sizeSpecified = true;
                fileList.Add(fiSrvc);
            }

            itl.Items = fileList.ToArray();

            return itl;
        }
        #endregion File System Enumeration

        #region Enumerate Operation

        public EnumerateOpResponse EnumerateOp(EnumerateOpRequest request)
        {
            EnumerateOpResponse resp = new EnumerateOpResponse();
            resp.EnumerateResponse = new EnumerateResponse();

            // The requested Expires text is echoed back unchanged, not the expiry the manager
            // actually applies.
            resp.EnumerateResponse.Expires = request.Enumerate.Expires;
            resp.EnumerateResponse.EnumerationContext = new EnumerationContextType();

            // validate that the filter dialect is right
            if (request.Enumerate.Filter == null || request.Enumerate.Filter.Dialect != "urn:wsenum/fileTransfer")
            {                
                UnsupportedFilterException();
            }

            FileTransferFilterType fxferFilter = request.Enumerate.Filter.FileTransferFilter;

            if (fxferFilter == null)
            {
                CannotFilterAsExpected("Filter contents are missing");
            }

            // A list context carries no transfer id; Pull answers it with the full list in one
            // response.
            if (fxferFilter.Filter is FileListFilterType)
            {
                FileTransferEnumContextType ctxResponse = new FileTransferEnumContextType();
                ctxResponse.Context = new FileListContextType();
                resp.EnumerateResponse.EnumerationContext.FileTransferEnumContext = ctxResponse;                      
            }
            else
            {
                FileFilterType filter = fxferFilter.Filter as FileFilterType;
                if (filter == null)
                {
                    CannotFilterAsExpected("file filter not specified correctly");
                }

                FileTransferEnumContextType ctxResponse = new FileTransferEnumContextType();
                ByteFileContextType byteCtx = new ByteFileContextType();
                ctxResponse.Context = byteCtx;

                // create a read channel for the request
                string cId = FtManager.CreateTransfer(filter.FileName, ParseExpiration(request.Enumerate.Expires));

                byteCtx.ctxId = cId; // not for list
                // Reading starts at byte 0; each Pull continues from the p it receives back.
                byteCtx.p = 0;
                byteCtx.pSpecified = true;

                resp.EnumerateResponse.EnumerationContext.FileTransferEnumContext = ctxResponse;
            }
            
            return resp;
        }

        /// <summary>
        /// Turns MaxCharacters into a chunk size. For example, "8000" becomes 8500, aligns down to
        /// 8192, and is returned. "3595" becomes 4095, aligns down to 0, and faults. "5000000" is
        /// capped at MAX_CHUNK_SIZE_BYTES. An empty string gives the default.
        /// </summary>
        protected int DetermineChunkSize(string requestSizeString)
        {
            if (string.IsNullOrEmpty(requestSizeString))
            {
                return DEFAULT_CHUNK_SIZE_BYTES;
            }

            uint mc;
            if (uint.TryParse(requestSizeString, out mc))
            {
                // add the approx size of msg overhead
                ulong t = (ulong)mc + MAX_CHARS_APPROX_MESSAGE_OVERHEAD;
                // align down
                t = ((t / MIN_CHUNK_SIZE_BYTES) * MIN_CHUNK_SIZE_BYTES);
                // Values below 3596 align down to 0 and fault; the fault text gives 3596 as the
                // lowest value.
                if (t < MIN_CHUNK_SIZE_BYTES)
                {
                    GeneralFault("The lowest supported value for MaxCharacters property is " + (MIN_CHUNK_SIZE_BYTES - MAX_CHARS_APPROX_MESSAGE_OVERHEAD));
                }

                // The cast is safe because the result never exceeds MAX_CHUNK_SIZE_BYTES.
                return (int)Math.Min(t, MAX_CHUNK_SIZE_BYTES);
            }
            // Text that uint.TryParse rejects, such as negative numbers, non-digits or values
            // above uint.MaxValue, falls back to the default.
            return DEFAULT_CHUNK_SIZE_BYTES;
        }

        #endregion Enumerate Operation

        #region Pull Operation

        public PullOpResponse PullOp(PullOpRequest request)
        {
            PullOpResponse resp = new PullOpResponse();
            resp.PullResponse = new PullResponse();
            resp.PullResponse.EnumerationContext = new EnumerationContextType();

            // Handle transfer of the files as specified in the request being passed forward in
            // addition to all other parameters

            EnumerationContextType ctx = request.Pull.EnumerationContext;

            // Only a missing FileTransferEnumContext is checked here; the context object itself is
            // used as given.
            if (ctx.FileTransferEnumContext == null)
            {
                InvalidEnumerationContext("FileTransferEnumContext not found");
            }
            FileListContextType listCtx = null;
            ByteFileContextType byteCtx = null;

            // Faults thrown inside this block are caught too, and are raised again through
            // InvalidEnumerationContext carrying their message.
            try
            {
                FileTransferEnumContextType ftmCtx = ctx.FileTransferEnumContext;
                if (ftmCtx.Context is FileListContextType)
                {
                    // just list
                    listCtx = ftmCtx.Context as FileListContextType;
                }
                else
                {
                    byteCtx = ftmCtx.Context as ByteFileContextType;
                    if (byteCtx == null)
                    {
                        InvalidEnumerationContext("Invalid FileTransferEnumContextType");
                    }

                    if (string.IsNullOrEmpty(byteCtx.ctxId))
                    {
                        InvalidEnumerationContext("ByteFileContext ctxId is not present");
                    }
                }
            }
            catch (Exception ex)
            {
                InvalidEnumerationContext(ex.Message);
            }

            // A list request finishes in one response: EndOfSequence is set and no context is
            // returned.
            if (listCtx != null)
            {
                // NextFileBatch
                resp.PullResponse.EndOfSequence = new object();
                resp.PullResponse.EnumerationContext = null;
                resp.PullResponse.Items = GenerateFileList();
            }
            else
            {
                try
                {
                    // A fault from DetermineChunkSize is caught by the general handler below, so
                    // the client sees it as a general fault with the same message.
                    int roundedChunkSize = DetermineChunkSize(request.Pull.MaxCharacters);
                    string enumCtxId = byteCtx.ctxId;
                    long position = byteCtx.p;
                    bool eof = false;

                    // NextChunk advances position by reference and reports end of file; writing
                    // position back into byteCtx updates the request's own context object.
                    byte[] tempChunk = FtManager.NextChunk(enumCtxId, roundedChunkSize, ref position, out eof);
                    byteCtx.p = position;
                    byteCtx.pSpecified = true;

                    resp.PullResponse.Items = new ItemListType()
                    {
                        Items = new object[1]
                                {
                                    new FileChunkType()
                                    {
                                        // The chunk reports the same position value that is stored
                                        // back into the context.
                                        position = position,
                                        positionSpecified = true,
                                        Value = tempChunk
                                    }
                                }
                    };

                    if (eof)
                    {
                        // send EOF response
                        resp.PullResponse.EndOfSequence = new object();
                        resp.PullResponse.EnumerationContext = null;
                    }
                    else
                    {
                        resp.PullResponse.EndOfSequence = null; // there is more data to send
                        // The request's context is returned as is; it already holds the new p, so
                        // the next Pull resumes from there.
                        resp.PullResponse.EnumerationContext = request.Pull.EnumerationContext;
                    }

                }
                catch (TransferStateNotFound tsnfEx)
                {
                    // A transfer id the manager does not know is reported as an invalid context;
                    // any other error becomes a general fault.
                    InvalidEnumerationContext(tsnfEx.Message);
                }
                catch (Exception ex)
                {
                    GeneralFault(ex.Message);
                }
            }

            return resp;
        }

        #endregion Pull Operation

        #region Renew Operation

        /// <summary>
        /// Only byte contexts can be renewed: a missing context, a list context or an empty Expires
        /// faults before the manager is called.
        /// </summary>
        public RenewOpResponse RenewOp(RenewOpRequest request)
        {
            EnumerationContextType ctx = request.Renew.EnumerationContext;
            if (ctx == null || ctx.FileTransferEnumContext == null)
            {
                InvalidEnumerationContext("Enumeration context is missing");
            }
            ByteFileContextType byteCtx = ctx.FileTransferEnumContext.Context as ByteFileContextType;
            if (byteCtx == null)
            {
                InvalidEnumerationContext("FileTransferEnumContext is invalid for Renew operation");
            }                       

            if (string.IsNullOrEmpty(request.Renew.Expires))
            {
                GeneralFault("Expires value is invalid");
            }

            DateTime newExpiry = DateTime.MinValue;
            try
            {                
                // Expires may be an absolute xs:dateTime or an xs:duration; the manager returns
                // the resulting expiry time.
                newExpiry = FtManager.Renew(byteCtx.ctxId, ParseExpiration(request.Renew.Expires));
            }
            catch (TransferStateNotFound tsnfEx)
            {
                InvalidEnumerationContext(tsnfEx.Message);
            }
            catch (Exception ex)
            {
                GeneralFault(ex.Message);
            }

            RenewOpResponse renewRespObj = new RenewOpResponse();
            renewRespObj.RenewResponse = new RenewResponse();
            // The expiry is written as an xs:dateTime in UTC.
            renewRespObj.RenewResponse.Expires = System.Xml.XmlConvert.ToString(newExpiry, System.Xml.XmlDateTimeSerializationMode.Utc);
            return renewRespObj;
        }

        /// <summary>
        /// Converts Expires into the time left. An absolute time gives that time minus the current
        /// UTC time, which is negative if it has already passed. Otherwise the text is read as an
        /// xs:duration, so "PT10M" gives ten minutes. Text fitting neither format gives
        /// TimeSpan.MaxValue, and null or empty text gives null.
        /// </summary>
        protected TimeSpan? ParseExpiration(string expiry)
        {
            if (string.IsNullOrEmpty(expiry))
            {
                return null;
            }

            TimeSpan exp = TimeSpan.MaxValue;

            try
            {
                DateTime dtExp = System.Xml.XmlConvert.ToDateTime(expiry, System.Xml.XmlDateTimeSerializationMode.Utc);
                exp = dtExp.Subtract(DateTime.UtcNow);
                return exp;
            }
            catch
            {

            }
            try
            {
                exp = System.Xml.XmlConvert.ToTimeSpan(expiry);

            }
            catch
            {

            }
            return exp;
        }
        #endregion Renew Operation

        #region GetStatus Operation

        /// <summary>
        /// Reports an expiry only for a byte context whose transfer the manager returns a value
        /// for; otherwise the response carries no Expires.
        /// </summary>
        public GetStatusOpResponse GetStatusOp(GetStatusOpRequest request)
        {
            GetStatusOpResponse resp = new GetStatusOpResponse();
            resp.GetStatusResponse = new GetStatusResponse();
            EnumerationContextType ctx = request.GetStatus.EnumerationContext;

            if (ctx != null && ctx.FileTransferEnumContext != null)
            {
                ByteFileContextType byteCtx = ctx.FileTransferEnumContext.Context as ByteFileContextType;
                if (byteCtx != null)
                {
                    DateTime? exp = FtManager.GetStatus(byteCtx.ctxId);
                    if (exp != null)
                    {
                        resp.GetStatusResponse.Expires = System.Xml.XmlConvert.ToString(exp.Value, System.Xml.XmlDateTimeSerializationMode.Utc);
                    }
                }
            }

            return resp;
        }

        #endregion GetStatus Operation

        #region Release Operation

        /// <summary>
        /// Closes the transfer for byte contexts; a list context or a missing context gets an empty
        /// response without any fault.
        /// </summary>
        public ReleaseOpResponse ReleaseOp(ReleaseOpRequest request)
        {
            if (request.Release.EnumerationContext != null && request.Release.EnumerationContext.FileTransferEnumContext != null)
            {
                ByteFileContextType byteCtx = request.Release.EnumerationContext.FileTransferEnumContext.Context as ByteFileContextType;
                if (byteCtx != null)
                {
                    FtManager.CloseTransfer(byteCtx.ctxId);
                }
            }

            return new ReleaseOpResponse();
        }

        #endregion Release Operation
    }
}
