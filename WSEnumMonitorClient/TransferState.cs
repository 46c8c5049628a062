/*
 * Defines the serializable transfer record in the urn:wsenum/fileTransfer/monitoring namespace.
 * DomainObject raises PropertyChanged. TransferState calls it from every setter, even when the new
 * value equals the old one.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace WSEnumMonitorClient
{
	[DataContract(Namespace = "urn:wsenum/fileTransfer/monitoring")]
	public class DomainObject : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler    PropertyChanged;
		protected void OnPropertyChanged(string propertyName)
		{
			// Nothing is raised while no handler is attached.
			if (null != PropertyChanged)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	[DataContract(Namespace="urn:wsenum/fileTransfer/monitoring")]
	public class TransferState : DomainObject 
	{
		private string _key;
		/// <summary>
		/// MonitorObserver matches incoming entries to listed ones by this value alone.
		/// </summary>
		[DataMember]
		public string Key { get { return _key; } set { _key = value; OnPropertyChanged("Key"); } }

		private DateTime _expires;
		[DataMember]
		public DateTime Expires { get { return _expires; } set { _expires = value; OnPropertyChanged("Expires"); } }

		private long _position;
		[DataMember]
		public long Position { get { return _position; } set { _position = value; OnPropertyChanged("Position"); } }

		string _fileName;
		[DataMember]
		public string FileName { get { return _fileName; } set { _fileName = value; OnPropertyChanged("FileName"); } }

		DateTime _lastActivity;
		[DataMember]
		public DateTime LastActivity { get { return _lastActivity; } set {_lastActivity = value; OnPropertyChanged("LastActivity");} }

		string _status;
		[DataMember]
		public string Status { get { return _status; } set { _status = value; OnPropertyChanged("Status"); } }
	}
}
