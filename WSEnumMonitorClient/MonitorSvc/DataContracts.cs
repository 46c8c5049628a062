using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace WSEnumMonitorClient.MonitorSvc
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
	[DataContract(Name = "MonitorEvent", Namespace = "urn:wsenum/fileTransfer/monitoring")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	public class MonitorEvent : INotifyPropertyChanged
	{
		private ObservableCollection<TransferState> RemovedField;

		private ObservableCollection<TransferState> SetField;

		[DataMember]
		public ObservableCollection<TransferState> Removed
		{
			get { return this.RemovedField; }
			set
			{
				if (!object.ReferenceEquals(this.RemovedField, value))
				{
					this.RemovedField = value;
					this.RaisePropertyChanged("Removed");
				}
			}
		}

		[DataMember]
		public ObservableCollection<TransferState> Set
		{
			get { return this.SetField; }
			set
			{
				if (!object.ReferenceEquals(this.SetField, value))
				{
					this.SetField = value;
					this.RaisePropertyChanged("Set");
				}
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (null != propertyChanged)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[DataContract(Name = "TransferState", Namespace = "urn:wsenum/fileTransfer/monitoring")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
	public class TransferState : INotifyPropertyChanged
	{
		private DateTime ExpiresField;

		private string FileNameField;

		private string KeyField;

		private DateTime LastActivityField;

		private long PositionField;

		private string StatusField;

		[DataMember]
		public DateTime Expires
		{
			get { return this.ExpiresField; }
			set
			{
				if (!this.ExpiresField.Equals(value))
				{
					this.ExpiresField = value;
					this.RaisePropertyChanged("Expires");
				}
			}
		}

		[DataMember]
		public string FileName
		{
			get { return this.FileNameField; }
			set
			{
				if (!object.ReferenceEquals(this.FileNameField, value))
				{
					this.FileNameField = value;
					this.RaisePropertyChanged("FileName");
				}
			}
		}

		[DataMember]
		public string Key
		{
			get { return this.KeyField; }
			set
			{
				if (!object.ReferenceEquals(this.KeyField, value))
				{
					this.KeyField = value;
					this.RaisePropertyChanged("Key");
				}
			}
		}

		[DataMember]
		public DateTime LastActivity
		{
			get { return this.LastActivityField; }
			set
			{
				if (!this.LastActivityField.Equals(value))
				{
					this.LastActivityField = value;
					this.RaisePropertyChanged("LastActivity");
				}
			}
		}

		[DataMember]
		public long Position
		{
			get { return this.PositionField; }
			set
			{
				if (!this.PositionField.Equals(value))
				{
					this.PositionField = value;
					this.RaisePropertyChanged("Position");
				}
			}
		}

		[DataMember]
		public string Status
		{
			get { return this.StatusField; }
			set
			{
				if (!object.ReferenceEquals(this.StatusField, value))
				{
					this.StatusField = value;
					this.RaisePropertyChanged("Status");
				}
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (null != propertyChanged)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
