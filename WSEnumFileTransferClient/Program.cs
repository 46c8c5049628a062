using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.IO;
using WSEnumInterfaces;

namespace WSEnumFileTransferClient
{
  class Program
  {
    /// <summary>
    /// APtly named does this delegate getting of a file list.  Remember,
    /// this is just a client - this side doesn't "know" anything as to what
    /// might be getting enumerated on the server side.  It just sends messages
    /// that the server responds to.
    /// </summary>
    protected static List<string> GetFiles(DataSourceClient proxy)
    {
      List<string> fileList = new List<string>();

      Enumerate enumOp = new Enumerate();
      FileTransferFilterType fileFilter = new FileTransferFilterType();
      FileListFilterType filter = new FileListFilterType();
      fileFilter.Filter = filter;

      enumOp.Filter = new FilterType();
      enumOp.Filter.Dialect = "urn:wsenum/fileTransfer";
      enumOp.Filter.FileTransferFilter = new FileTransferFilterType();
      enumOp.Filter.FileTransferFilter.Filter = new FileListFilterType();
      EnumerateResponse enumResponse = proxy.EnumerateOp(enumOp);
      EnumerationContextType context = enumResponse.EnumerationContext;

      object test = null;
      // Pulls repeat until the server sets EndOfSequence; any non-null value ends the loop.
      do
      {
        Pull pullData = new Pull();
        pullData.EnumerationContext = context;

        PullResponse pullResponse = proxy.PullOp(pullData);
        // Every item is cast to FileType, so an item of any other type throws and aborts the whole
        // listing.
        foreach (object item in pullResponse.Items.Items)
        {
          FileType file = (FileType)item;
          Console.WriteLine("File={0} size={1}", file.name, file.size);
          fileList.Add(file.name);
        }

        // If this key is null then we move through the loop
        // until it has a value. At that point we cycle again
        // through the loop.
        if (pullResponse.EnumerationContext != null)
        {
          context = pullResponse.EnumerationContext;
        }
        test = pullResponse.EndOfSequence;

      } while (test == null);

      // We would only need to call this if we were worried
      // about the server side times out of the enumeration
      // operations. We aren't so this call isn't needed here.
      Release release = new Release();
      release.EnumerationContext = context;

      proxy.ReleaseOp(release);

      return fileList;
    }

    /// <summary>
    /// This is how we get a file from the server. What you will note is 
    /// like WebDAV the client asks for a resource, gets the resource, and
    /// does its reassembly. But what about exception handling? Fault isolation?
    /// So now you see the value of message passing systems.
    /// 
    /// So the receiving is just like the sending. We set up a proper envelope,
    /// we have the server respond.
    /// </summary>
    protected static void GetFile(DataSourceClient proxy, string file)
    {
      Console.WriteLine("Downloading '{0}'", file);
      string localPath = GetLocalPath(file);
      if (localPath == null)
      {
        Console.WriteLine("Skipping '{0}': it does not resolve to a path inside '{1}'",
          file, Directory.GetCurrentDirectory());
        return;
      }
      Enumerate enumOp = new Enumerate();
      FileTransferFilterType fileFilter = new FileTransferFilterType();
      FileListFilterType filter = new FileListFilterType();
      fileFilter.Filter = filter;

      enumOp.Filter = new FilterType();
      enumOp.Filter.Dialect = "urn:wsenum/fileTransfer";
      enumOp.Filter.FileTransferFilter = new FileTransferFilterType();
      FileFilterType fileFilter2 = new FileFilterType();
      fileFilter2.FileName = file;
      enumOp.Filter.FileTransferFilter.Filter = fileFilter2;
      EnumerateResponse enumResponse = proxy.EnumerateOp(enumOp);


      FileInfo fileInfo = new FileInfo(localPath);
      // FileMode.Create truncates an existing local file of the same name.
      FileStream stream = fileInfo.Open(FileMode.Create);

      IAsyncResult result = null;

      EnumerationContextType context = enumResponse.EnumerationContext;
      object test = null;
      // The stream is closed whatever a pull, cast or write throws.
      try
      {
        do
        {
          Pull pullData = new Pull();
          // Asks the server to cap each pull response at this many characters, which bounds the
          // chunk data per round trip.
          pullData.MaxCharacters = "2000000";
          pullData.EnumerationContext = context;

          PullResponse pullResponse = proxy.PullOp(pullData);
          foreach (object item in pullResponse.Items.Items)
          {
            FileChunkType chunk = (FileChunkType)item;
            Console.WriteLine("Received chunk size={0}",
              chunk.Value.Length);

            // Only one asynchronous write is outstanding at a time: the previous one must finish
            // before the stream position is read or moved, or chunks could interleave.
            if (result != null)
            {
              result.AsyncWaitHandle.WaitOne();
              stream.EndWrite(result);
            }

            // We may have uesd different LINQ over Data techniques so we have to
            // position our filestream accordingly.
            long chunkStart = chunk.position - chunk.Value.Length;
            // The server's position is taken as the offset just past this chunk, so its start is
            // position minus length; a seek happens only when the stream is not already there.
            if (stream.Position != chunkStart)
            {
              stream.Seek(chunkStart, SeekOrigin.Begin);
            }
            result = stream.BeginWrite(chunk.Value, 0, chunk.Value.Length, null, null);
          }

          // If this key is null then we move through the loop
          // until it has a value. At that point we cycle again
          // through the loop.
          if (pullResponse.EnumerationContext != null)
          {
            context = pullResponse.EnumerationContext;
          }
          test = pullResponse.EndOfSequence;

        } while (test == null);

        // The last chunk's write is still pending after the loop; it must complete before the stream
        // is closed.
        if (result != null)
        {
          result.AsyncWaitHandle.WaitOne();
          stream.EndWrite(result);
        }
      }
      finally
      {
        stream.Close();
      }

      Release release = new Release();
      release.EnumerationContext = context;

      proxy.ReleaseOp(release);
    }

    /// <summary>
    /// Resolves a file name against the current directory and returns the
    /// full path, or null when the result would lie outside that directory.
    /// </summary>
    private static string GetLocalPath(string file)
    {
      string baseDir = Path.GetFullPath(Directory.GetCurrentDirectory());
      // The trailing separator makes the prefix check match whole directory names, so a sibling
      // such as "data2" does not pass as inside "data".
      if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
      {
        baseDir += Path.DirectorySeparatorChar;
      }
      string fullPath = Path.GetFullPath(Path.Combine(baseDir, file));
      // Combine plus GetFullPath resolves ".." segments and rooted names, so a server-supplied
      // name that climbs out of the current directory yields null and is skipped.
      if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
      {
        return null;
      }
      return fullPath;
    }

    static void Main(string[] args)
    {
      Console.WriteLine("Press 'q' to quit. Press any key to retry");
      ConsoleKeyInfo info = Console.ReadKey();

      while (info.KeyChar != 'q')
      {
        DataSourceClient proxy = null;
        try
        {
          // A new proxy is built on every retry from the "WSEnumDefault" endpoint configuration.
          proxy = new DataSourceClient("WSEnumDefault");
          List<string> fileList = GetFiles(proxy);
          foreach (string file in fileList)
          {
            GetFile(proxy, file);
          }
          proxy.Close();
        }
        catch (Exception ex)
        {
          if (proxy != null)
          {
            proxy.Abort();
          }
          Console.WriteLine(ex.Message);
          Console.WriteLine(ex.StackTrace);
        }
        info = Console.ReadKey();
      }
    }
  }
}
