/*
 * Runs WSEnumClient downloads against the service at ServiceUrl and records what the client
 * reports. Every chunk is written into _received at its offset, and every PropertyChanged adds the
 * current Status to _statuses. EndAction keeps the final result and the client's LastError. Run
 * blocks until the status reaches Completed, so the assertions see the whole sequence. Short retry
 * waits and two pull attempts keep the failure tests quick.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.Threading;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using SlWSEnum;
using SlWSEnum.WsEnumSvc;

namespace WSEnumTestSuite
{
    /// <summary>
    /// Downloads through SlWSEnum's WSEnumClient and its asynchronous proxy, as FileDownloadCtrl
    /// drives them.
    /// </summary>
    [TestClass]
    public class WSEnumClientTests
    {
        const string ServiceUrl = "http://localhost:8080/WSEnum.svc";

        WSEnumClient<FileChunkType> _client;
        /// <summary>
        /// MSTest creates a new instance for each test method, so these fields start fresh in every
        /// test.
        /// </summary>
        MemoryStream _received = new MemoryStream();
        List<EnumStatus> _statuses = new List<EnumStatus>();
        EnumerationResult _result;
        Exception _lastErrorAtEnd;
        ManualResetEvent _done = new ManualResetEvent(false);

        private Settings<FileChunkType> NewSettings(string fileName, string url, Action<FileChunkType> afterChunk)
        {
            // MaxReceivedMessageSize is raised because the binding's default of 65536 bytes would
            // reject larger Pull responses.
            DataSourceClientFactory clientFactory = new DataSourceClientFactory(new BasicHttpBinding { MaxReceivedMessageSize = 10000000 }, new EndpointAddress(url));
            return new Settings<FileChunkType>
            {
                ConnectRetryWaitMS = 10,
                PullRetryWaitMS = 10,
                MaxPullRetryAttempts = 2,
                NewClient = clientFactory.NewClient,
                Filter = () => new FilterType { Dialect = "urn:wsenum/fileTransfer", FileTransferFilter = new FileTransferFilterType { Filter = new FileFilterType { FileName = fileName } } },
                ItemsAction = chunk =>
                {
                    // position marks the end of the chunk, so its bytes are written starting at
                    // position minus their length.
                    _received.Position = chunk.position - chunk.Value.Length;
                    _received.Write(chunk.Value, 0, chunk.Value.Length);
                    // afterChunk runs after the bytes are stored, so a test that aborts here has
                    // still kept that chunk.
                    afterChunk(chunk);
                },
                EndAction = result =>
                {
                    _result = result;
                    // LastError is captured at the end, so tests can check the error the run ended
                    // with.
                    _lastErrorAtEnd = _client.LastError;
                }
            };
        }

        private void Run(Settings<FileChunkType> settings)
        {
            _client = new WSEnumClient<FileChunkType>(settings);
            _client.PropertyChanged += (sender, e) =>
            {
                // Status is recorded on every property change, whichever property changed.
                _statuses.Add(_client.Status);
                // Every run ends with Completed, errors included, as the asserted sequences show,
                // so Completed is the one signal to wait on.
                if (_client.Status == EnumStatus.Completed)
                {
                    _done.Set();
                }
            };
            _client.Start();
            // A run that does not reach Completed within 60 seconds fails the test instead of
            // hanging it.
            Assert.IsTrue(_done.WaitOne(60000));
        }

        [TestMethod]
        public void DownloadCompletesWithTheFilesBytes()
        {
            Run(NewSettings("alfredWithDescription.zip", ServiceUrl, chunk => { }));
            Assert.AreEqual(EnumerationResult.Completed, _result);
            CollectionAssert.AreEqual(new[] { EnumStatus.Connecting, EnumStatus.Downloading, EnumStatus.Completed }, _statuses);
            CollectionAssert.AreEqual(File.ReadAllBytes(Path.Combine(ServiceTests.AppData, "alfredWithDescription.zip")), _received.ToArray());
        }

        [TestMethod]
        public void AbortDuringADownloadEndsAborted()
        {
            Settings<FileChunkType> settings = NewSettings("alfredWithDescription.zip", ServiceUrl, chunk => _client.Abort());
            // With a MaxPullResponseSize of 10000, a Pull is expected to bring an 8192-byte chunk.
            // The Abort raised from the first chunk keeps a second chunk from being stored.
            settings.MaxPullResponseSize = 10000;
            Run(settings);
            Assert.AreEqual(EnumerationResult.Aborted, _result);
            Assert.IsTrue(_statuses.Contains(EnumStatus.Aborting));
            Assert.AreEqual(8192, _received.Length);
        }

        [TestMethod]
        public void UnreachableServiceErrorsOutWithLastError()
        {
            // Port 1 is expected to refuse the connection, so the client errors out while still
            // Connecting and never reaches Downloading.
            Run(NewSettings("alfredPops.zip", "http://localhost:1/WSEnum.svc", chunk => { }));
            Assert.AreEqual(EnumerationResult.ErroredOut, _result);
            Assert.IsNotNull(_lastErrorAtEnd);
            CollectionAssert.AreEqual(new[] { EnumStatus.Connecting, EnumStatus.Error, EnumStatus.Completed }, _statuses);
        }

        [TestMethod]
        public void FailingPullsGoThroughRetryingToErroredOut()
        {
            // A file the service lacks is expected to get past Enumerate but fail each Pull, so
            // the client goes through Retrying before Error.
            Run(NewSettings("missing.zip", ServiceUrl, chunk => { }));
            Assert.AreEqual(EnumerationResult.ErroredOut, _result);
            StringAssert.Contains(_lastErrorAtEnd.Message, "missing.zip");
            CollectionAssert.AreEqual(new[] { EnumStatus.Connecting, EnumStatus.Downloading, EnumStatus.Retrying, EnumStatus.Error, EnumStatus.Completed }, _statuses);
        }
    }
}
