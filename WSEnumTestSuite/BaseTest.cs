using Microsoft.VisualStudio.TestTools.UnitTesting;
using WSEnumInterfaces;
using System.Net.Security;
using System.ServiceModel;
using System.Xml.Schema;
using System.Security.Principal;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel.Security;

namespace WSEnumTestSuite
{
    [TestClass]
    public abstract class BaseTest
    {
        /// <summary>
        /// One proxy per test, rebuilt in TestInitialize so a faulted channel from one test never
        /// carries over to the next.
        /// </summary>
        protected DataSourceClient _proxy;
        protected const string _wsenumnamespace = "urn:wsenum/fileTransfer";
        /// <summary>
        /// Holds the latest context the service handed back; Release and every follow-up call send
        /// whatever is stored here.
        /// </summary>
        protected EnumerationContextType _currentContext;

        protected BaseTest()
        {
        }

        private TestContext testContextInstance;

        [TestInitialize()]
        public void TestInitialize()
        {
            // "WSEnumDefault" must match an endpoint name in the test project's configuration, or
            // construction throws before any test body runs.
            _proxy = new DataSourceClient("WSEnumDefault");
        }

        [TestCleanup()]
        public void TestCleanup()
        {
            // Aborted rather than closed, as a test may leave the channel faulted.
            _proxy.Abort();
        }

        protected void Release()
        {
            // Sends the current context as stored, so call it only after a StartFile or Start has
            // set one.
            Release op = new Release();
            op.EnumerationContext = _currentContext;
            _proxy.ReleaseOp(op);

        }


        /// <summary>
        ///Gets or sets the test context which provides
        ///information about and functionality for the current test run.
        ///</summary>
        public TestContext TestContext
        {
            get
            {
                return testContextInstance;
            }
            set
            {
                testContextInstance = value;
            }
        }
    }
}
