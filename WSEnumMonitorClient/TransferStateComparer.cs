/*
 * Matches MonitorSvc.TransferState values by Key alone, so hashed sets or Distinct keep one state
 * per key.
 */
using System.Collections.Generic;

namespace WSEnumMonitorClient
{
    public class TransferStateComparer : IEqualityComparer<MonitorSvc.TransferState>
    {
        public bool Equals(MonitorSvc.TransferState x, MonitorSvc.TransferState y)
        {
            return (x.Key == y.Key);
        }
        public int GetHashCode(MonitorSvc.TransferState obj)
        {
            return obj.Key.GetHashCode();
        }
    }
}
