/*
 * Names the stages that a file transfer's status can take.
 */
namespace WSEnum
{
	public enum FileTransferStatus
	{
		Initial,
		Open,
		EndOfSequence,
		Hibernate,
		Closed,
		Expired,
		Cleanup
	}
}
