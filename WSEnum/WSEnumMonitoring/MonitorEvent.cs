/*
 * Serializable message carrying two arrays of transfer states, Set and Removed, for monitor
 * clients.
 */
namespace WSEnumMonitoring
{
	using System.Runtime.Serialization;
	
	[DataContract(Namespace = "urn:wsenum/fileTransfer/monitoring")]
	public class MonitorEvent
	{
		[DataMember]
		public TransferState[] Set { get; set; }

		[DataMember]
		public TransferState[] Removed { get; set; }
	}
}
