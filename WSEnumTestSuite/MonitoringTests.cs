/*
 * Starts a download through the base class's proxy and checks that the site reports it in two
 * places. One is the HTML served at the site's root. The other is the MonitorEvent replies fetched
 * by hand-built SOAP posts to MonitorProvider.svc. A session id chosen by the test ties the
 * Register post to the later polls, and each test releases its download after its checks.
 */
using System;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using WSEnumInterfaces;

namespace WSEnumTestSuite
{
    /// <summary>
    /// The site's status page and its monitor service, over plain HTTP.
    /// </summary>
    [TestClass]
    public class MonitoringTests : BaseGetFileTest
    {
        string Key
        {
            // The download's key is the ctxId of the context that StartFile left in
            // _currentContext, so the key is usable only after StartFile.
            get { return ((ByteFileContextType)_currentContext.FileTransferEnumContext.Context).ctxId; }
        }

        [TestMethod]
        public void StatusPageListsAStartedDownload()
        {
            StartFile("alfredPops.zip");
            string page = new WebClient().DownloadString(new Uri(_proxy.Endpoint.Address.Uri, "/"));
            StringAssert.Contains(page, Key);
            StringAssert.Contains(page, "alfredPops.zip");
            Release();
        }

        [TestMethod]
        public void MonitorRegisterAndPollsBringTheDownloadThenItsNewPosition()
        {
            StartFile("alfredWithDescription.zip");
            string session = Guid.NewGuid().ToString();
            Send(session, "Silverlight/IMonitorProvider/Register");
            Assert.IsTrue(PollsSeePosition(session, 0));
            // One Pull with MaxCharacters 10000 is expected to move the download from position 0
            // to 8192, the position the second poll loop waits for.
            _proxy.PullOp(new Pull { EnumerationContext = _currentContext, MaxCharacters = "10000" });
            Assert.IsTrue(PollsSeePosition(session, 8192));
            Release();
        }

        /// <summary>
        /// Polls the session until a MonitorEvent sets this download at the position, for up to
        /// ten polls.
        /// </summary>
        private bool PollsSeePosition(string session, long position)
        {
            XNamespace ns = "urn:wsenum/fileTransfer/monitoring";
            for (int i = 0; i < 10; i++)
            {
                // An empty reply means the poll brought nothing, so the loop polls again. Ten
                // empty or non-matching replies give false.
                string reply = Send(session, "urn:pollingduplex/Poll");
                // Parse runs only on a non-empty reply. A match needs the Key and the Position of
                // the same TransferState under a Set element.
                if (reply.Length > 0 && XDocument.Parse(reply).Descendants(ns + "Set").Elements(ns + "TransferState")
                    .Any(t => (string)t.Element(ns + "Key") == Key && (long)t.Element(ns + "Position") == position))
                {
                    return true;
                }
            }
            return false;
        }

        private string Send(string session, string action)
        {
            WebClient web = new WebClient();
            web.Headers["Content-Type"] = "text/xml; charset=utf-8";
            web.Headers["SOAPAction"] = "\"" + action + "\"";
            string envelope = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Header>"
                + "<SessionId xmlns=\"urn:pollingduplex\">" + session + "</SessionId></s:Header><s:Body/></s:Envelope>";
            return web.UploadString(new Uri(_proxy.Endpoint.Address.Uri, "MonitorProvider.svc"), envelope).Trim('\uFEFF');
        }
    }
}
