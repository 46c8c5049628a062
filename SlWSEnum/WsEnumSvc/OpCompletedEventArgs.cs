/*
 * Hands each asynchronous operation's completed handler its typed response. The base constructor
 * keeps the error, the cancel flag and the user state, this class keeps the raw results array, and
 * Result casts its first element to T. Each subclass only fixes T to one operation's response
 * type, so each completed event has its own argument type.
 */
namespace SlWSEnum.WsEnumSvc {
    using System;
    using System.ComponentModel;
    
    
    /// <summary>
    /// What an asynchronous operation of DataSourceClient completed with: Result holds its response
    /// and throws the operation's Error.
    /// </summary>
    public class OpCompletedEventArgs<T> : AsyncCompletedEventArgs {
        
        /// <summary>
        /// Only element 0 is read, and only after the error check in Result.
        /// </summary>
        private object[] results;
        
        public OpCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public T Result {
            get {
                // RaiseExceptionIfNecessary throws a TargetInvocationException wrapping Error when
                // the operation failed, or an InvalidOperationException when it was cancelled, so
                // a failed call never reaches the array.
                base.RaiseExceptionIfNecessary();
                // A null or empty array throws NullReferenceException or IndexOutOfRangeException
                // here, and an element of another type throws InvalidCastException.
                return ((T)(this.results[0]));
            }
        }
    }
    
    public class EnumerateOpCompletedEventArgs : OpCompletedEventArgs<EnumerateResponse> {
        public EnumerateOpCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public class PullOpCompletedEventArgs : OpCompletedEventArgs<PullResponse> {
        public PullOpCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public class RenewOpCompletedEventArgs : OpCompletedEventArgs<RenewResponse> {
        public RenewOpCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public class GetStatusOpCompletedEventArgs : OpCompletedEventArgs<GetStatusResponse> {
        public GetStatusOpCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public class ReleaseOpCompletedEventArgs : OpCompletedEventArgs<ReleaseResponse> {
        public ReleaseOpCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
}
