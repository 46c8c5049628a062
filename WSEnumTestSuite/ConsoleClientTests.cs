/*
 * Runs the console file transfer client as a separate process in a fresh temporary folder and
 * types the keys x and q to it. It waits up to two minutes for the process to exit. It then checks
 * that every file in the service's App_Data arrived in that folder with identical bytes.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace WSEnumTestSuite
{
    [TestClass]
    public class ConsoleClientTests
    {
        [TestMethod]
        public void AKeyDownloadsEachAppDataFileAndQEndsTheClient()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WSEnumFileTransferClient.exe");
            // Mono's Console.ReadKey reads keys only from a terminal, which script gives the client.
            ProcessStartInfo psi = new ProcessStartInfo("script", "-q -c \"mono '" + exe + "'\" /dev/null")
            {
                WorkingDirectory = dir,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using (Process client = Process.Start(psi))
            {
                // The output is drained without waiting, so the client cannot block on a full pipe
                // before it reads its keys.
                client.StandardOutput.ReadToEndAsync();
                client.StandardInput.Write("xq");
                client.StandardInput.Flush();
                // A client still running after 120 seconds is killed before the assertion fails,
                // so it does not outlive the test.
                bool ended = client.WaitForExit(120000);
                if (!ended)
                {
                    client.Kill();
                }
                Assert.IsTrue(ended);
            }
            foreach (FileInfo fi in new DirectoryInfo(ServiceTests.AppData).GetFiles())
            {
                CollectionAssert.AreEqual(File.ReadAllBytes(fi.FullName), File.ReadAllBytes(Path.Combine(dir, fi.Name)));
            }
            // The folder is deleted only when every assertion above passed.
            Directory.Delete(dir, true);
        }
    }
}
