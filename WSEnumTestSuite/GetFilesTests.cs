/*
 * Exercises file transfers end to end: each test opens a transfer with StartFile, may check or
 * change its expiry, pulls every chunk through PullChunks, then releases the context. Size tests
 * add up chunk lengths and compare them with a known byte count. The chunking test checks chunk
 * sizes against maxChars. Expiry tests compare the server's reported expiry with the requested
 * one, wait for it to lapse, or renew it. The checkpoint test rewinds the shared context
 * mid-transfer and checks that the lost chunk is sent again.
 */
using System;
using System.Linq;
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
    public class GetFilesTests : BaseGetFileTest
    {
        public GetFilesTests()
            : base()
        {
        }

        [TestMethod]
        public void GetSmallFile()
        {
            // Each chunk's Value length is added to the total, which after the final Pull must
            // equal the file's known size.
            int totalBytes = 0;
            int expectedBytes = 12722;
            StartFile("alfredPops.zip");
            PullChunks(null,
               delegate(FileChunkType chunk)
               {
                   totalBytes = totalBytes + chunk.Value.Length;
               }
            );
            Release();
            Assert.AreEqual(totalBytes, expectedBytes);

        }

        [TestMethod]
        public void GetMediumFile()
        {
            // Same summing as GetSmallFile, but for a 2458319-byte file, far above the default
            // 10000-character limit per Pull.
            int totalBytes = 0;
            int expectedBytes = 2458319;
            StartFile("alfredWithDescription.zip");
            PullChunks(null,
               delegate(FileChunkType chunk)
               {
                   totalBytes = totalBytes + chunk.Value.Length;
               }
            );
            Release();
            Assert.AreEqual(totalBytes, expectedBytes);

        }

        [TestMethod]
        public void GetLargeFile()
        {
            int totalBytes = 0;
            int expectedBytes = 2458319;
            StartFile("alfredWithDescription.zip");
            PullChunks(null,
               delegate(FileChunkType chunk)
               {
                   totalBytes = totalBytes + chunk.Value.Length;
               }
            );
            Release();
            Assert.AreEqual(totalBytes, expectedBytes);

        }

        [TestMethod]
        public void GetMediumFileInSmallChunks()
        {
            StartFile("alfredWithDescription.zip");
            // The 5000 limit is above the 4096 chunk size checked below, so every chunk must fit
            // within it; the test fails at the first longer chunk.
            uint? maxChars = 5000;
            int count = 0;
            PullChunks(maxChars,
               delegate(FileChunkType chunk)
               {
                   if (count == 0)
                   {
                       Assert.AreEqual(4096, chunk.Value.Length);  // this is the size of the chunk on serve: independent of maxChars
                   }
                   if (chunk.Value.Length > maxChars)
                   {
                       Assert.Fail("Chunk size cannot exceed max char");
                   }
                   count++;
               }
            );
            Release();
        }

        [TestMethod]
        public void ExpiryDateTimePositive()
        {
            DateTime expDT = DateTime.UtcNow;
            expDT = expDT.AddMinutes(1);
            StartFile("alfredWithDescription.zip", expDT);
            DateTime? srvexpdt = GetStatus();
            Assert.IsNotNull(srvexpdt);
            // The server's expiry must come back within a second of the requested UTC time; for
            // example, a request for now plus 60 s answered with now plus 59.6 s gives 0.4 s and
            // passes.
            TimeSpan ts = expDT.Subtract(srvexpdt.Value);
            Assert.IsTrue(ts < new TimeSpan(0, 0, 1));
            PullChunks(null,
               delegate(FileChunkType chunk)
               {
               }

            );
            Release();

        }

        [TestMethod]
        public void ExpiryTimeSpanPositive()
        {
            TimeSpan ts = new TimeSpan(0, 1, 0);
            // The expected expiry is taken before the request, so the server's now-plus-one-minute
            // should lie slightly later, making the difference a small negative value well under
            // the one-minute bound.
            DateTime before = DateTime.UtcNow.Add(ts);
            StartFile("alfredWithDescription.zip", ts);
            DateTime? srvexpdt = GetStatus();
            TimeSpan diffTs = before.Subtract(srvexpdt.Value);
            Assert.IsTrue(diffTs < new TimeSpan(0, 1, 0));
            PullChunks(null,
               delegate(FileChunkType chunk)
               {
               }

            );
            Release();

        }

        [TestMethod]
        public void ExpiryDateTimeNegative()
        {
            DateTime expDT = DateTime.UtcNow;
            expDT = expDT.AddMinutes(1);
            StartFile("alfredWithDescription.zip", expDT);
            DateTime? srvexpdt = GetStatus();
            Assert.IsNotNull(srvexpdt);
            TimeSpan ts = expDT.Subtract(srvexpdt.Value);
            Assert.IsTrue(ts < new TimeSpan(0, 0, 1));
            // Waits past the one-minute expiry until the service's sweep, every 10 seconds, has
            // expired the transfer (GetStatus then gives no expiry), so the next Pull is expected
            // to fault.
            System.Threading.Thread.Sleep(61000);
            // Polls up to 30 times, 500 ms apart (at most 15 s more), and stops as soon as
            // GetStatus reports no expiry.
            for (int i = 0; i < 30 && GetStatus() != null; i++)
            {
                System.Threading.Thread.Sleep(500);
            }
            // Assert.Fail throws an assertion exception, not a FaultException, so it escapes the
            // catch and fails the test if the Pull succeeds.
            try
            {
                PullChunks(null,
                   delegate(FileChunkType chunk)
                   {
                   }
                );
                Assert.Fail("A Pull after the expiry must fault");
            }
            catch (FaultException ex)
            {
                Assert.AreEqual("File transfer has expired", ex.Message);
            }
            Release();

        }

        [TestMethod]
        public void Renew()
        {
            DateTime expDT = DateTime.UtcNow;
            // 60 seconds: under Mono each Pull takes about 0.1 s, so the 300 pulls below need about 30.
            expDT = expDT.AddSeconds(60);
            StartFile("alfredWithDescription.zip", expDT);
            DateTime? srvexpdt = GetStatus();
            Assert.IsNotNull(srvexpdt);
            TimeSpan ts = expDT.Subtract(srvexpdt.Value);
            Assert.IsTrue(ts < new TimeSpan(0, 0, 1));
            System.Threading.Thread.Sleep(15);
            // A 30-second renewal, long enough that an expiry left as it was fails the check below.
            TimeSpan renewTs = new TimeSpan(0, 0, 30);
            DateTime? newDT = this.Renew(renewTs);
            Assert.IsNotNull(newDT);
            // The renewal is expected to extend the old expiry, not the current time: start plus
            // 60 s renewed by 30 s should be reported as start plus 90 s.
            DateTime expectedNewDT = expDT.Add(renewTs);
            TimeSpan renewdiff = expectedNewDT.Subtract(newDT.Value);
            Assert.IsTrue(renewdiff < new TimeSpan(0, 0, 10));  // Allow for 10 second communication lag
            PullChunks(null,
               delegate(FileChunkType chunk)
               {
               }

            );
            Release();
        }

        [TestMethod]
        public void CheckPointRestart()
        {
            StartFile("alfredWithDescription.zip");
            uint? maxChars = 5000;
            int count = 0;
            EnumerationContextType oldContext = null;
            long oldPosition = 0;
            // The first delegate does nothing. The second runs after PullChunks has stored each
            // response's context, so the context it saves or restores is the one the following
            // Pull sends.
            PullChunks(maxChars,
               delegate(FileChunkType chunk)
               {
               },
               delegate(FileChunkType chunk)
               {
                   if (count == 2)
                   {
                       // save context after receiving the second chunk.
                       oldContext = _currentContext;
                   }
                   if (count == 3)
                   {
                       // save the position after the third chunk
                       // set back the context to the save point
                       // at this point in time we basically lost the third transfer
                       _currentContext = oldContext;
                       oldPosition = chunk.position;
                   }
                   if (count == 4)
                   {
                       // the fourth chunk must have the same position as the third one.
                       Assert.AreEqual(oldPosition, chunk.position);
                   }
                   // count rises once per chunk across all Pull responses, so the checks above key
                   // on chunk order, not on Pull order.
                   count++;
               }
            );
            Release();
        }
    }
}
