/*
 * Talks to the WSEnum service through the base class's typed proxy and compares what it serves
 * with the files in the App_Data folder named in the test configuration. The listing and download
 * tests run the normal sequence of Enumerate, then Pull, then Release. The fault tests instead
 * build raw SOAP 1.1 messages and send them on a bare request channel, so only the fault reason is
 * checked. AppData is also used by the other test classes as the reference copy of the served
 * files.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using WSEnumInterfaces;

namespace WSEnumTestSuite
{
    /// <summary>
    /// Listing, download and the faults of the WSEnum service, against the files in its App_Data.
    /// </summary>
    [TestClass]
    public class ServiceTests : BaseGetFileTest
    {
        public static string AppData
        {
            // The AppData setting is relative to the test's base directory, and GetFullPath
            // resolves it to one absolute path.
            get { return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["AppData"])); }
        }

        [TestMethod]
        public void ListingHoldsEachAppDataFileWithItsSize()
        {
            Enumerate op = new Enumerate { Filter = new FilterType { Dialect = _wsenumnamespace, FileTransferFilter = new FileTransferFilterType { Filter = new FileListFilterType() } } };
            // A Pull without MaxCharacters on a listing context is expected to return the whole
            // list at once, which the EndOfSequence check confirms.
            PullResponse resp = _proxy.PullOp(new Pull { EnumerationContext = _proxy.EnumerateOp(op).EnumerationContext });
            Assert.IsNotNull(resp.EndOfSequence);
            // ToDictionary throws on a duplicate name, so the listing must name each file once,
            // and any item that is not a FileType fails the Cast.
            var listed = resp.Items.Items.Cast<FileType>().ToDictionary(f => f.name, f => f.size);
            FileInfo[] files = new DirectoryInfo(AppData).GetFiles();
            // Equal counts plus a size match for every local file mean the listing has no extra or
            // missing names.
            Assert.AreEqual(files.Length, listed.Count);
            foreach (FileInfo fi in files)
            {
                Assert.AreEqual(fi.Length, listed[fi.Name]);
            }
        }

        [TestMethod]
        public void DownloadIsTheAppDataFileByteForByte()
        {
            MemoryStream received = new MemoryStream();
            StartFile("alfredWithDescription.zip");
            PullChunks(2000000, chunk =>
            {
                // position is the offset just past the chunk, so the chunk starts at position
                // minus its length. For example, a 4096-byte chunk with position 8192 is written
                // from offset 4096.
                received.Position = chunk.position - chunk.Value.Length;
                received.Write(chunk.Value, 0, chunk.Value.Length);
            });
            Release();
            // ToArray returns the stream's whole length, so a missing chunk at the end makes the
            // arrays differ.
            CollectionAssert.AreEqual(File.ReadAllBytes(Path.Combine(AppData, "alfredWithDescription.zip")), received.ToArray());
        }

        [TestMethod]
        public void EnumerateFaultsOnWrongDialectMissingFilterAndFileOutsideAppData()
        {
            AssertFault("filter dialect requested unavailable", new EnumerateOpRequest { Enumerate = new Enumerate { Filter = new FilterType { Dialect = "urn:other" } } });
            // The right dialect with no FileTransferFilter is expected to give a different fault
            // from a wrong dialect.
            AssertFault("cannot filter as requested", new EnumerateOpRequest { Enumerate = new Enumerate { Filter = new FilterType { Dialect = _wsenumnamespace } } });
            FileTransferFilterType outside = new FileTransferFilterType { Filter = new FileFilterType { FileName = "../Web.config" } };
            // A name that leaves App_Data is expected to give only the generic server fault, so
            // only that reason prefix is checked.
            AssertFault("The server was unable to process the request", new EnumerateOpRequest { Enumerate = new Enumerate { Filter = new FilterType { Dialect = _wsenumnamespace, FileTransferFilter = outside } } });
        }

        [TestMethod]
        public void PullFaultsOnUnknownContextId()
        {
            // A fresh Guid as ctxId cannot be one the service handed out.
            EnumerationContextType unknown = new EnumerationContextType { FileTransferEnumContext = new FileTransferEnumContextType { Context = new ByteFileContextType { ctxId = Guid.NewGuid().ToString() } } };
            AssertFault("Invalid enumeration context. File transfer state not found", new PullOpRequest { Pull = new Pull { EnumerationContext = unknown } });
        }

        [TestMethod]
        public void MaxCharactersOf3596IsTheLowestAndGivesAFullAlignedChunk()
        {
            StartFile("alfredPops.zip");
            Pull op = new Pull { EnumerationContext = _currentContext, MaxCharacters = "3595" };
            // 3595 is one below the minimum, so this Pull is expected to fault, and the same Pull
            // raised by one must then succeed.
            AssertFault("The lowest supported value for MaxCharacters property is 3596", new PullOpRequest { Pull = op });
            op.MaxCharacters = "3596";
            // At the minimum, the service is expected to return one whole 4096-byte chunk.
            Assert.AreEqual(4096, ((FileChunkType)_proxy.PullOp(op).Items.Items[0]).Value.Length);
            Release();
        }

        /// <summary>
        /// Sends the request on a plain channel, so that the fault is read whatever its detail holds
        /// (Mono's proxy reads any detail as an ExceptionDetail), and checks the fault's reason.
        /// </summary>
        private void AssertFault(string reason, object request)
        {
            // The action is the Enu namespace, a slash, and the type name without OpRequest. For
            // example, PullOpRequest gives the namespace followed by /Pull.
            string action = XmlNs.Enu + "/" + request.GetType().Name.Replace("OpRequest", "");
            // The XmlSerializer format makes the body follow the XmlSerializer attributes that the
            // message types carry.
            Message message = TypedMessageConverter.Create(request.GetType(), action, new XmlSerializerFormatAttribute()).ToMessage(request, MessageVersion.Soap11);
            IChannelFactory<IRequestChannel> factory = new BasicHttpBinding().BuildChannelFactory<IRequestChannel>();
            factory.Open();
            IRequestChannel channel = factory.CreateChannel(_proxy.Endpoint.Address);
            channel.Open();
            Message reply = channel.Request(message);
            Assert.IsTrue(reply.IsFault);
            // The fault is buffered with no size limit, and only the start of its reason is
            // compared, so any text after the expected phrase does not matter.
            StringAssert.StartsWith(MessageFault.CreateFault(reply, int.MaxValue).Reason.ToString(), reason);
            // Closing the factory also closes the channel. A failing assertion above skips this
            // close.
            factory.Close();
        }
    }
}
