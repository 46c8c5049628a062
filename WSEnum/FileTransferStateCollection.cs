/*
 * Keys each transfer state by its Key string in a synchronized collection.
 */
using System.Web;
using System.Collections.Generic;

namespace WSEnum
{
	internal class FileTransferStateCollection : SynchronizedKeyedCollection<string, FileTransferState>
	{
		protected override string GetKeyForItem(FileTransferState item)
		{
			return item.Key;
		}
	}
}
