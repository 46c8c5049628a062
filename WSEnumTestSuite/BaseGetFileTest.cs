/*
 * Base class for file-transfer tests that drive the enumeration service through the shared proxy.
 * StartFile opens a transfer and stores the returned context in _currentContext. GetStatus, Renew
 * and PullChunks then send that context, and PullChunks replaces it whenever a response carries a
 * new one. Calls must follow that order, ending with the base Release. Expiry values go out as XML
 * Schema strings and come back as UTC DateTime values, or null when the service sends none.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using WSEnumInterfaces;
using System.Xml;
using System.Net.Security;
using System.ServiceModel;
using System.Xml.Schema;
using System.Security.Principal;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel.Security;

namespace WSEnumTestSuite
{
    /// <summary>
    /// Callback run once per received chunk; PullChunks uses it both for main processing and for
    /// processing after the context has advanced.
    /// </summary>
    public delegate void ChunkDelegate(FileChunkType fileChunk);

    [TestClass]
    public abstract class BaseGetFileTest : BaseTest
    {
        public BaseGetFileTest()
            : base()
        {
        }
        protected void StartFile(string fileName, params object[] dateTimeOrTimeSpan)
        {
            Enumerate op = new Enumerate();
            op.Filter = new FilterType();
            op.Filter.Dialect = _wsenumnamespace;
            op.Filter.FileTransferFilter = new FileTransferFilterType();
            FileFilterType fileFilter = new FileFilterType();
            DateTime expDT;
            TimeSpan ts;
            // Only the first extra argument is read: a DateTime becomes an absolute UTC expiry and
            // a TimeSpan a relative duration. Any other type, or no argument, leaves Expires
            // unset.
            if (dateTimeOrTimeSpan.Length > 0)
            {
                if (dateTimeOrTimeSpan[0] is DateTime)
                {
                    expDT = (DateTime)dateTimeOrTimeSpan[0];
                    op.Expires = XmlConvert.ToString(expDT, XmlDateTimeSerializationMode.Utc);
                }
                else if (dateTimeOrTimeSpan[0] is TimeSpan)
                {
                    ts = (TimeSpan)dateTimeOrTimeSpan[0];
                    op.Expires = XmlConvert.ToString(ts);
                }
            }
            fileFilter.FileName = fileName;
            op.Filter.FileTransferFilter.Filter = fileFilter;

            EnumerateResponse resp = _proxy.EnumerateOp(op);
            _currentContext = resp.EnumerationContext;
        }

        protected DateTime? GetStatus()
        {
            GetStatus op = new GetStatus();
            op.EnumerationContext = _currentContext;

            GetStatusResponse resp = _proxy.GetStatusOp(op);
            DateTime? expiresOn = null;
            // An absent or empty Expires gives null, which the tests read as no expiry being
            // reported.
            if (!string.IsNullOrEmpty(resp.Expires))
            {
                expiresOn = XmlConvert.ToDateTime(resp.Expires, XmlDateTimeSerializationMode.Utc);
            }
            return expiresOn;
        }

        protected DateTime? Renew(TimeSpan ts)
        {
            Renew op = new Renew();
            op.EnumerationContext = _currentContext;
            op.Expires = XmlConvert.ToString(ts);
            RenewResponse resp = _proxy.RenewOp(op);
            DateTime? expiresOn = null;
            if (!string.IsNullOrEmpty(resp.Expires))
            {
                expiresOn = XmlConvert.ToDateTime(resp.Expires, XmlDateTimeSerializationMode.Utc);
            }
            return expiresOn;
        }

        protected void PullChunks(uint? maxCharacters, ChunkDelegate mainProcessingDlg, params ChunkDelegate[] postProcessingDlgs)
        {
            // With no limit given, each Pull asks for up to 10000 characters.
            string maxChars = "10000";
            if (maxCharacters.HasValue)
            {
                maxChars = maxCharacters.ToString();
            }
            object endOfSeq = null;
            // Pulls repeat until a response carries any EndOfSequence value.
            while (endOfSeq == null)
            {
                Pull op = new Pull();
                op.MaxCharacters = maxChars;
                op.EnumerationContext = _currentContext;
                PullResponse resp = _proxy.PullOp(op);
                foreach (object obj in resp.Items.Items)
                {
                    FileChunkType fileChunk = (FileChunkType)obj;
                    mainProcessingDlg(fileChunk);
                }
                // A response without a context keeps the previous one, so the next Pull sends it
                // again.
                if (resp.EnumerationContext != null)
                {
                    _currentContext = resp.EnumerationContext;
                }
                endOfSeq = resp.EndOfSequence;
                // Post-processing runs after _currentContext is updated, so these delegates see,
                // and can overwrite, the context the next Pull will send; CheckPointRestart relies
                // on this to rewind a transfer.
                foreach (ChunkDelegate postDlg in postProcessingDlgs)
                {
                    foreach (object obj in resp.Items.Items)
                    {
                        FileChunkType fileChunk = (FileChunkType)obj;
                        postDlg(fileChunk);
                    }
                }
            }
        }

    }    



    
}
