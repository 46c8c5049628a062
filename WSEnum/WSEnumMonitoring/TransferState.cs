namespace WSEnumMonitoring
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// A snapshot of one transfer as monitors and the status page see it.
	/// </summary>
	[DataContract(Namespace = "urn:wsenum/fileTransfer/monitoring")]
	public class TransferState
	{
		[DataMember]
		public string Key { get; set; }

		[DataMember]
		public string FileName { get; set; }

		[DataMember]
		public DateTime Expires { get; set; }

		[DataMember]
		public DateTime LastActivity { get; set; }

		[DataMember]
		public long Position { get; set; }

		[DataMember]
		public string Status { get; set; }
	}
}
