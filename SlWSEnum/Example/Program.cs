/*
 * Downloads one file from the enumeration service into the current folder from the command line.
 * Main builds a proxy factory and a Settings object whose callbacks write each received chunk at
 * its offset and record the final result, then starts a WSEnumClient. The main thread blocks on a
 * ManualResetEvent that the client's PropertyChanged handler sets once the status reaches
 * Completed. The exit code is 0 for a Completed result and 1 otherwise.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.Threading;

namespace SlWSEnum.Example
{
    /// <summary>
    /// Does what FileDownloadCtrl does, without its UI: downloads one file of the WSEnum service
    /// through WSEnumClient into the current folder, printing each status and the result.
    /// Usage: SlWSEnumExample.exe FILE [SERVICE_URL]
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            string fileName = args[0];
            string url = args.Length > 1 ? args[1] : "http://localhost:8080/WSEnum.svc";
            BasicHttpBinding binding = new BasicHttpBinding { MaxReceivedMessageSize = 10000000 };
            DataSourceClientFactory clientFactory = new DataSourceClientFactory(binding, new EndpointAddress(url));
            ManualResetEvent done = new ManualResetEvent(false);
            EnumerationResult result = EnumerationResult.Completed;
            WSEnumClient<WsEnumSvc.FileChunkType> client = null;
            // Path.GetFileName drops any folders in the requested name, so the copy lands in the
            // current folder. The stream stays open until the wait ends because the callbacks
            // write to it.
            using (Stream stream = File.Create(Path.GetFileName(fileName)))
            {
                Settings<WsEnumSvc.FileChunkType> settings = new Settings<WsEnumSvc.FileChunkType>
                {
                    MaxPullRetryAttempts = 3,
                    PullRetryWaitMS = 1000,
                    NewClient = clientFactory.NewClient,
                    Filter = () => new WsEnumSvc.FilterType
                    {
                        Dialect = "urn:wsenum/fileTransfer",
                        FileTransferFilter = new WsEnumSvc.FileTransferFilterType { Filter = new WsEnumSvc.FileFilterType { FileName = fileName } }
                    },
                    ItemsAction = chunk =>
                    {
                        // A chunk's position is the offset just past its bytes, so a chunk of 8192
                        // bytes at position 8192 is written from offset 0.
                        stream.Seek(chunk.position - chunk.Value.Length, SeekOrigin.Begin);
                        stream.Write(chunk.Value, 0, chunk.Value.Length);
                    },
                    EndAction = enumResult =>
                    {
                        result = enumResult;
                        Console.WriteLine("Result: {0}", enumResult);
                        if (enumResult == EnumerationResult.ErroredOut)
                        {
                            // The lambda captures the client variable, which is assigned before
                            // Start, so it is set whenever EndAction runs.
                            Console.WriteLine("LastError: {0}", client.LastError.Message);
                        }
                    }
                };
                client = new WSEnumClient<WsEnumSvc.FileChunkType>(settings);
                client.PropertyChanged += (sender, e) =>
                {
                    Console.WriteLine("Status: {0}", client.Status);
                    // Completed is the status of the state the client ends in, after EndAction.
                    if (client.Status == EnumStatus.Completed)
                    {
                        done.Set();
                    }
                };
                client.Start();
                done.WaitOne();
            }
            return result == EnumerationResult.Completed ? 0 : 1;
        }
    }
}
