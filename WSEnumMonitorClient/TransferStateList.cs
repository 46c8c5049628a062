/*
 * Observable collection of TransferState that adds no members of its own.
 */
using System.Collections.ObjectModel;

namespace WSEnumMonitorClient
{
    public class TransferStateList : ObservableCollection<TransferState>
    {
    }
}
