using System;

namespace SlWSEnum
{
    /// <summary>
    /// Holds retry limits and the delegates a WSEnumClient needs; defaults are set in the
    /// constructor.
    /// </summary>
    public class Settings<T>
    {
        public int MaxConnectTryAttempts { get; set; }
        public int ConnectRetryWaitMS { get; set; }
        public int MaxPullRetryAttempts { get; set; }
        public int PullRetryWaitMS { get; set; }
        public Func<WsEnumSvc.FilterType> Filter { get; set; }                                        //the filter type settings to perform enumerations
        public Action<T> ItemsAction { get; set; }                                                    //the delegate to be executed to process the items resulting from an Enumerate or Pull operation  
        public Action<EnumerationResult> EndAction { get; set; }                                      // the delegate to be executed when the Enumeration reaches its end
        public Func<WsEnumSvc.DataSourceClient> NewClient { get; set; }                               //function to instantiate a new DataSourceClient
        /// <summary>
        /// 0 or less means no limit is requested.
        /// </summary>
        public int MaxPullResponseSize { get; set; }                                             // requested size in characters for Pull responses
        public Settings()
        {
            MaxConnectTryAttempts = 3;
            ConnectRetryWaitMS = 2000;
            MaxPullRetryAttempts = 100;
            PullRetryWaitMS = 5000;
            MaxPullResponseSize = 100000; 
           
        }

        /// <summary>
        /// Only the delegates are checked; counts and waits are used as given.
        /// </summary>
        public void Validate()
        {
            EnsureNotNull(Filter, "Filter");
            EnsureNotNull(ItemsAction, "ItemsAction");
            EnsureNotNull(NewClient, "NewClient");
            EnsureNotNull(EndAction, "EndAction");
        }

        private void EnsureNotNull(Object val, string argName)
        {
            if (val == null)
            {
                throw new ArgumentNullException(argName);
            }
        }
    }
}
