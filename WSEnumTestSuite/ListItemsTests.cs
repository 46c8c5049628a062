/*
 * Lists the files the service offers. Start opens an enumeration with a file-list filter instead
 * of a file name. Pull then reads items until the end of the sequence, printing each file's name
 * and size, before the test releases the context.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using WSEnumInterfaces;
using System.IO;
using System.Net.Security;
using System.ServiceModel;
using System.Xml.Schema;
using System.Security.Principal;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel.Security;


namespace WSEnumTestSuite
{
    [TestClass]
    public class ListItemsTests : BaseTest
    {
        public ListItemsTests()
            : base()
        {
        }

        [TestMethod]
        public void GetFilesList()
        {
            Start();
            Pull();
            Release();
        }


        private void Start()
        {
            Enumerate op = new Enumerate();
            FileTransferFilterType filter = new FileTransferFilterType();
            FileListFilterType flFilter = new FileListFilterType();
            filter.Filter = flFilter;
            op.Filter = new FilterType();
            op.Filter.Dialect = _wsenumnamespace;
            op.Filter.FileTransferFilter = new FileTransferFilterType();
            // An empty FileListFilterType selects a listing rather than one file's content; no
            // Expires is sent.
            op.Filter.FileTransferFilter.Filter = new FileListFilterType();

            EnumerateResponse resp = _proxy.EnumerateOp(op);
            _currentContext = resp.EnumerationContext;
        }

        private void Pull()
        {
            Object endOfSeq = null;
            while (endOfSeq == null)
            {
                Pull op = new Pull();
                op.EnumerationContext = _currentContext;
                PullResponse resp = _proxy.PullOp(op);
                // These pulls set no MaxCharacters, and every item is cast to FileType, so an item
                // of any other type would throw InvalidCastException.
                foreach (object obj in resp.Items.Items)
                {
                    FileType fInfo = (FileType)obj;
                    Console.WriteLine("File={0} size={1}", fInfo.name, fInfo.size);
                }
                if (resp.EnumerationContext != null)
                {
                    _currentContext = resp.EnumerationContext;
                }
                endOfSeq = resp.EndOfSequence;
            }
        }


    }    
}
