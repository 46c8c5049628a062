/*
 * Tracks file transfers in memory. Each transfer gets a generated key and a state in a keyed
 * collection, and callers read the file chunk by chunk through that key. A ten-second timer runs
 * Cleanup off the timer thread; Cleanup expires, hibernates, marks and removes stale transfers.
 * Every change is turned into a TransferState snapshot and pushed asynchronously to Updated
 * subscribers. The Current singleton can be replaced by a subclass named in settings, and that
 * subclass may override the folder and the file lookup.
 */
using System;
using System.Web;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using System.Timers;
using System.Diagnostics;
using WSEnumMonitoring;

namespace WSEnum
{
	public class FileTransferManager
	{
		/// <summary>
		/// Raised with TransferState snapshots after every change; MonitorBroker.Start subscribes
		/// its RecordEvent here.
		/// </summary>
		public event MonitorEventHandler Updated;

		public const string APP_DATA = "App_Data";
		public const int TIMER_INTERVAL = 10000; //milliseconds

		private System.Timers.Timer _timer = null;
		private FileTransferStateCollection _fileStates = new FileTransferStateCollection();

		private static FileTransferManager _current = null;
		/// <summary>
		/// Created once, under a lock on the type with a double null test. A null
		/// FileTransferManager setting gives the base class. Otherwise the setting is read as type
		/// name, comma, assembly name, and any failure to create or cast the instance is rethrown
		/// as FileTransferException.
		/// </summary>
		public static FileTransferManager Current
		{
			get
			{
				if (_current == null)
				{
					lock (typeof(FileTransferManager))
					{
						if (_current == null)
						{
							string ftmConfig = Properties.Settings.Default.FileTransferManager;
							if (ftmConfig == null)
							{
								_current = new FileTransferManager();
							}
							else
							{
								try
								{
									string[] tempArr = ftmConfig.Split(',');
									// Activator.CreateInstance takes the assembly name first, so
									// element 1 is passed before element 0. For example,
									// 'MyNs.MyManager,MyLib' loads MyNs.MyManager from MyLib,
									// which must derive from FileTransferManager.
									var oh = Activator.CreateInstance(tempArr[1], tempArr[0]);
									_current = (FileTransferManager)oh.Unwrap();
								}
								catch (Exception ex)
								{
									throw new FileTransferException(string.Format("Unable to create FileManager instance from type reference '{0}'", ftmConfig), ex);
								}
							}
						}
					}
				}
				return _current;
			}
		}

		internal void Start()
		{
			// Stopping first means a second Start replaces the timer rather than adding one.
			Stop();
			_timer = new System.Timers.Timer(TIMER_INTERVAL);
			_timer.Elapsed += new ElapsedEventHandler(_timer_Elapsed);
			_timer.Start();
		}

		internal void Stop()
		{
			if (_timer != null)
				_timer.Stop();
			_timer = null;
		}

		private void _timer_Elapsed(object sender, ElapsedEventArgs e)
		{
			// Cleanup is started through a delegate BeginInvoke so the timer callback returns at
			// once.
			ThreadStart asyncCleanup = () =>
			{
				Cleanup();
			};
			asyncCleanup.BeginInvoke(null, null);
		}

		/// <summary>
		/// The file is resolved first, so a reference outside the folder throws before any state is
		/// added. The returned GUID string is the key for every later call, and expires is passed
		/// through as given, null included.
		/// </summary>
		internal string CreateTransfer(string fileReference, TimeSpan? expires)
		{
			FileInfo fi = GetFileForTransfer(fileReference);
			string key = Guid.NewGuid().ToString();
			FileTransferState newState = new FileTransferState(key, fi, expires);
			_fileStates.Add(newState);
			OnTransferStateChanged(newState);
			return key;
		}

		/// <summary>
		/// position and atEnd come back from the state's own NextChunk. An unknown key throws
		/// TransferStateNotFound from GetTransfer before anything is read.
		/// </summary>
		internal byte[] NextChunk(string key, int maxSize, ref long position, out bool atEnd)
		{
			FileTransferState fts = GetTransfer(key);
			byte[] data = fts.NextChunk(maxSize, ref position, out atEnd);
			OnTransferStateChanged(fts);
			return data;
		}

		/// <summary>
		/// Any failure from the indexer, such as a missing key, is reported as
		/// TransferStateNotFound.
		/// </summary>
		internal FileTransferState GetTransfer(string key)
		{
			FileTransferState fts = null;
			try
			{
				fts = _fileStates[key];
			}
			catch (Exception)
			{
				throw new TransferStateNotFound();
			}
			return fts;
		}

		/// <summary>
		/// timespan must have a value, since .Value on null throws InvalidOperationException.
		/// Returns Expires as read after the renewal.
		/// </summary>
		internal DateTime Renew(string key, TimeSpan? timespan)
		{
			FileTransferState fts = GetTransfer(key);
			fts.Renew(timespan.Value);
			OnTransferStateChanged(fts);
			return fts.Expires;
		}

		/// <summary>
		/// Unlike GetTransfer, this ignores an unknown key instead of throwing.
		/// </summary>
		internal void CloseTransfer(string key)
		{
			// Under the collection's lock, so a sweep cannot remove the entry between the check and
			// the lookup.
			lock (_fileStates.SyncRoot)
			{
				if (_fileStates.Contains(key))
				{
					FileTransferState fts = _fileStates[key];
					fts.Close();
					OnTransferStateChanged(fts);
				}
			}
		}

		/// <summary>
		/// Returns null both for an unknown key and for a transfer that is not open, so callers
		/// cannot tell the two apart.
		/// </summary>
		internal DateTime? GetStatus(string key)
		{
			DateTime? expires = null;
			// Under the collection's lock, as in CloseTransfer.
			lock (_fileStates.SyncRoot)
			{
				if (_fileStates.Contains(key))
				{
					FileTransferState fts = _fileStates[key];
					if (fts.IsOpenForTransfer)
					{
						expires = fts.Expires;
					}
				}
			}
			return expires;
		}

		/// <summary>
		/// A closed or expired transfer is marked for cleanup, and one already marked (but not
		/// closed or expired) is collected for removal. An open transfer past Expires is expired,
		/// and one idle past the hibernate limit is hibernated.
		/// </summary>
		internal void Cleanup()
		{
			// Iterates a copy so entries can be removed from the collection afterwards without
			// disturbing the loop.
			var iterationStates = new List<FileTransferState>(_fileStates);
			var removeStates = new List<FileTransferState>();
			var updatedStates = new List<FileTransferState>();
			foreach (FileTransferState fts in iterationStates)
			{
				if (fts.IsClosedOrExpired)
				{
					fts.MarkForCleanup();
					updatedStates.Add(fts);
				}
				else if (fts.IsMarkedForCleanup)
				{
					removeStates.Add(fts);
				}
				else if (fts.IsOpenForTransfer)
				{
					if (fts.Expires < DateTime.UtcNow)
					{
						fts.Expire();
						updatedStates.Add(fts);
					}
					if (fts.IsOpenAndNotHibernating)
					{
						// Example: last activity at 10:00 with HibernateInactivityMinutes 15 gives
						// 10:15, so any sweep after 10:15 UTC hibernates it.
						DateTime HibernateTime = fts.LastActivityTime.AddMinutes(Properties.Settings.Default.HibernateInactivityMinutes);
						if (HibernateTime < DateTime.UtcNow)
						{
							fts.Hibernate();
							updatedStates.Add(fts);
						}
					}
				}
				// Runs for every state whichever branch was taken above, so open transfers idle
				// past MaxInactivityMinutes are marked too.
				DateTime RemoveTime = fts.LastActivityTime.AddMinutes(Properties.Settings.Default.MaxInactivityMinutes);
				if (RemoveTime < DateTime.UtcNow)
				{
					fts.MarkForCleanup();
					updatedStates.Add(fts);
				}
			}
			foreach (FileTransferState fts in removeStates)
			{
				// Any exception from Remove is ignored so one entry cannot stop the rest.
				try
				{
					_fileStates.Remove(fts.Key);
				}
				catch { }
			}
			// One event carries every marked, expired or hibernated state as Set and the removed
			// ones as Removed.
			OnTransferStatesChanged(updatedStates, removeStates);
		}

		/// <summary>
		/// App_Data under the web application's physical root, which needs a hosting environment;
		/// subclasses may point elsewhere.
		/// </summary>
		protected virtual string DefaultFolder
		{
			get
			{
				return Path.Combine(System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath, APP_DATA);
			}
		}

		public virtual List<FileInfo> ListFiles()
		{
			List<FileInfo> listFiles = new List<FileInfo>();
			// Only files directly in the folder; subfolders are not searched.
			string[] allFiles = Directory.GetFiles(DefaultFolder);
			foreach (string file in allFiles)
			{
				FileInfo fi = new FileInfo(file);
				listFiles.Add(fi);
			}
			return listFiles;
		}

		/// <summary>
		/// Resolves fileReference against the folder and rejects any result not under it, comparing
		/// case-insensitively. Example: base /site/App_Data with '../x.txt' resolves to /site/x.txt
		/// and throws; an absolute reference is checked the same way. The file's existence is not
		/// checked here.
		/// </summary>
		protected virtual FileInfo GetFileForTransfer(string fileReference)
		{
			string baseFolder = DefaultFolder;
			// An empty folder falls back to the current directory.
			string basePath = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
			string path = Path.GetFullPath(Path.Combine(basePath, fileReference));
			// The trailing separator keeps a sibling such as /site/App_Data2 from passing as
			// inside /site/App_Data.
			string prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar;
			if (!path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
			{
				throw new FileTransferException(string.Format("File reference '{0}' is outside the transfer folder", fileReference), null);
			}
			return new FileInfo(path);
		}

		public List<TransferState> CurrentStatus()
		{
			// Works on a snapshot list, like Cleanup.
			var iterationStates = new List<FileTransferState>(_fileStates);

			var outStates = new List<TransferState>();
			foreach (FileTransferState fts in iterationStates)
			{
				outStates.Add(ToTransferState(fts));
			}
			return outStates;
		}

		protected TransferState ToTransferState(FileTransferState ft)
		{
			return new TransferState()
			{
				Key = ft.Key,
				FileName = ft.FileName,
				Expires = ft.Expires,
				LastActivity = ft.LastActivityTime,
				Position = ft.CurrentPosition,
				Status = ft.Status.ToString()
			};
		}

		/// <summary>
		/// The snapshot is built only when someone is subscribed.
		/// </summary>
		protected void OnTransferStateChanged(FileTransferState ft)
		{
			if (Updated != null)
			{
				TransferState ts = ToTransferState(ft);
				MonitorEvent me = new MonitorEvent() { Set = new TransferState[]{ts}};
				OnMonitorEvent(me);
			}
		}

		protected void OnTransferStatesChanged(List<FileTransferState> updatedList, List<FileTransferState> removeList)
		{
			if (Updated != null)
			{
				var removedTransfers = new List<TransferState>();
				var updatedTransfers = new List<TransferState>();
				foreach (FileTransferState ft in removeList)
				{
					removedTransfers.Add(ToTransferState(ft));
				}
				foreach (FileTransferState ft in updatedList)
				{
					updatedTransfers.Add(ToTransferState(ft));
				}
				var me = new MonitorEvent { Set = updatedTransfers.ToArray(), Removed=removedTransfers.ToArray()};
				OnMonitorEvent(me);
			}
		}

		protected void OnMonitorEvent(MonitorEvent me)
		{
			if (Updated != null)
			{
				var meArgs = new MonitorEventArgs { MonitorEvent = me };
				// Each subscriber is started separately with BeginInvoke, so the caller does not
				// wait and one handler does not delay another. Only exceptions thrown while
				// starting a call reach the catch.
				Delegate[] dels = Updated.GetInvocationList();

				foreach (Delegate del in dels)
				{
					MonitorEventHandler updatedHandler = del as MonitorEventHandler;
					if (updatedHandler != null)
					{
						try
						{
							updatedHandler.BeginInvoke(this, meArgs, null, null);
						}
						catch (Exception ex)
						{
							Debug.WriteLine(ex.Message);
						}
					}
				}
			}
		}
	}
}
