/*
 * Carries one monitoring update as a data contract: an array of transfer states that were set and
 * an array of those that were removed. Each setter stores the array, then raises a change
 * notification named after its property.
 */
namespace WSEnumMonitorClient {
    using System.Runtime.Serialization;
    

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:wsenum/fileTransfer/monitoring")]
    public class MonitorEvent : DomainObject {
        private TransferState[] setField;

        private TransferState[] removedField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public TransferState[] Set {
            get {
                return this.setField;
            }
            set {
                this.setField = value;
                // This fires even when the same array is assigned again; null is stored as given.
                this.OnPropertyChanged("Set");
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public TransferState[] Removed {
            get {
                return this.removedField;
            }
            set {
                this.removedField = value;
                this.OnPropertyChanged("Removed");
            }
        }
    }
}
