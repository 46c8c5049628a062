/*
 * Downloads a named file from an enumeration service into a file the user picks, with one button
 * that both starts a download and cancels it. The dependency properties set the client's retry and
 * response-size limits and show progress back to the layout. Download opens the target stream,
 * builds a Settings whose delegates write each received chunk and finish the download, then
 * creates and starts a WSEnumClient. Status changes from the client are posted to the dispatcher,
 * where they recolor the progress bar and set the tooltip. EndAction closes the stream and resets
 * the button, but only for the download that is still current.
 */
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.ComponentModel;
using System.Windows.Media;

namespace SlWSEnum
{
    public partial class FileDownloadCtrl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Client of the latest download, replaced on each Download; Abort and the error tooltip in
        /// EndAction go through this field.
        /// </summary>
        private WSEnumClient<WsEnumSvc.FileChunkType> _client;
        /// <summary>
        /// Stream of the latest download; EndAction compares its own stream with this one to tell
        /// whether a newer download has taken over the control.
        /// </summary>
        Stream _writeStream;

        const string LBL_DOWNLOAD = "Download";
        const string LBL_CANCEL = "Cancel";

        public EnumStatus Status
        {
            get { return (EnumStatus)GetValue(StatusProperty); }
            set { SetValue(StatusProperty, value); }
        }

        /// <summary>
        /// Set on the dispatcher from the client's status in EnumClient_PropertyChanged.
        /// </summary>
        public static readonly DependencyProperty StatusProperty =
            DependencyProperty.Register("Status", typeof(EnumStatus), typeof(FileDownloadCtrl),
            new PropertyMetadata((DependencyObject o, DependencyPropertyChangedEventArgs e) =>
            {
                var owner = o as FileDownloadCtrl;
            })
        );

        public double FileSize
        {
            get { return (double)GetValue(FileSizeProperty); }
            set { SetValue(FileSizeProperty, value); }
        }

        /// <summary>
        /// Becomes the progress bar's Maximum, so with CurrentPosition in bytes the bar shows the
        /// share already written; unset, it stays 0.
        /// </summary>
        public static readonly DependencyProperty FileSizeProperty =
            DependencyProperty.Register("FileSize", typeof(double), typeof(FileDownloadCtrl), 
            new PropertyMetadata((DependencyObject o, DependencyPropertyChangedEventArgs e) => 
            { 
                var owner = o as FileDownloadCtrl;
                owner.DownloadPb.Maximum = (double)e.NewValue;
            })
        );

        public string FileName
        {
            get { return (string)GetValue(FileNameProperty); }
            set { SetValue(FileNameProperty, value); }
        }

        /// <summary>
        /// Read by the Filter delegate each time the client sends an Enumerate request, including
        /// connect retries.
        /// </summary>
        public static readonly DependencyProperty FileNameProperty =
            DependencyProperty.Register("FileName", typeof(string), typeof(FileDownloadCtrl), null);

        public long CurrentPosition
        {
            get { return (long)GetValue(CurrentPositionProperty); }
            set { SetValue(CurrentPositionProperty, value); }
        }

        /// <summary>
        /// Set after every chunk write and pushed into the progress bar's Value.
        /// </summary>
        public static readonly DependencyProperty CurrentPositionProperty =
            DependencyProperty.Register("CurrentPosition", typeof(long), typeof(FileDownloadCtrl), 
            new PropertyMetadata((DependencyObject o, DependencyPropertyChangedEventArgs e) => 
            { 
                var owner = o as FileDownloadCtrl;
                owner.DownloadPb.Value = (long)e.NewValue;
            })
        );

        /// <summary>
        /// Copied into Settings when Download starts, so a change affects only later downloads;
        /// PullRetryWaitMS below works the same way.
        /// </summary>
        public int MaxPullRetryAttempts
        {
            get { return (int)GetValue(MaxPullRetryAttemptsProperty); }
            set { SetValue(MaxPullRetryAttemptsProperty, value); }
        }

        public static readonly DependencyProperty MaxPullRetryAttemptsProperty =
            DependencyProperty.Register("MaxPullRetryAttempts", typeof(int), typeof(FileDownloadCtrl), 
            new PropertyMetadata(100));

        public int PullRetryWaitMS
        {
            get { return (int)GetValue(PullRetryWaitMSProperty); }
            set { SetValue(PullRetryWaitMSProperty, value); }
        }

        public static readonly DependencyProperty PullRetryWaitMSProperty =
            DependencyProperty.Register("PullRetryWaitMS", typeof(int), typeof(FileDownloadCtrl), 
            new PropertyMetadata(5000));

        public string ButtonLabel
        {
            get { return (string)GetValue(ButtonLabelProperty); }
            set { SetValue(ButtonLabelProperty, value); }
        }

        /// <summary>
        /// The callback copies each new label into LabelTx; it does not run for the default value,
        /// which is why the constructor sets LabelTx itself.
        /// </summary>
        public static readonly DependencyProperty ButtonLabelProperty =
            DependencyProperty.Register("ButtonLabel", typeof(string), typeof(FileDownloadCtrl), 
            new PropertyMetadata(LBL_DOWNLOAD, (DependencyObject o, DependencyPropertyChangedEventArgs e) => 
            { 
                var owner = o as FileDownloadCtrl;
                owner.LabelTx.Text = e.NewValue as string;
            })
        );

        /// <summary>
        /// Must be set before a download starts: the client calls it each time it needs a new
        /// proxy, such as after the previous one closed or faulted.
        /// </summary>
        public DataSourceClientFactory ClientFactory
        {
            get { return (DataSourceClientFactory)GetValue(ClientFactoryProperty); }
            set { SetValue(ClientFactoryProperty, value); }
        }

        public static readonly DependencyProperty ClientFactoryProperty =
            DependencyProperty.Register("ClientFactory", typeof(DataSourceClientFactory), typeof(FileDownloadCtrl), null);

        /// <summary>
        /// Chooses between starting and canceling on a click; set true after Start, and false by
        /// Abort or by EndAction of the current download.
        /// </summary>
        public bool IsDownloading
        {
            get { return (bool)GetValue(IsDownloadingProperty); }
            set { SetValue(IsDownloadingProperty, value); }
        }

        public static readonly DependencyProperty IsDownloadingProperty =
            DependencyProperty.Register("IsDownloading", typeof(bool), typeof(FileDownloadCtrl), 
            new PropertyMetadata(false));


        public int MaxPullResponseSize
        {
            get { return (int)GetValue(MaxPullResponseSizeProperty); }
            set { SetValue(MaxPullResponseSizeProperty, value); }
        }

        /// <summary>
        /// 0 leaves MaxCharacters out of Pull requests; this replaces the 100000 default of
        /// Settings, since Download always copies this value.
        /// </summary>
        public static readonly DependencyProperty MaxPullResponseSizeProperty =
            DependencyProperty.Register("MaxPullResponseSize", typeof(int), typeof(FileDownloadCtrl),
            new PropertyMetadata(0/*unlimited*/));

        public FileDownloadCtrl()
        {
            this.InitializeComponent();
            LabelTx.Text = LBL_DOWNLOAD;
        }


        private void DownloadBtn_Click(object sender, RoutedEventArgs e)
        {
            if (!IsDownloading)
            {
                Download();
            }
            else
            {
                Abort();
            }
        }

        /// <summary>
        /// Resets the button at once without waiting for the client to finish canceling; the client
        /// later calls EndAction with Aborted, which closes the stream.
        /// </summary>
        private void Abort()
        {
            if (_client != null)
            {
                _client.Abort();
            }
            IsDownloading = false;
            ButtonLabel = LBL_DOWNLOAD;
        }

        private void Download()
        {
            var sfd = new SaveFileDialog();
            var dlResult = sfd.ShowDialog();
            
            // Goes on only when the dialog returned true; false or null leaves the control
            // unchanged.
            if (dlResult.GetValueOrDefault() && dlResult.HasValue)
            {
                // The stream stays open across asynchronous pulls and is closed only in EndAction.
                // Each download's actions keep their own stream, as a canceled client may still end
                // after the next download has started.
                var writeStream = sfd.OpenFile();
                _writeStream = writeStream;

                // Connect-retry values are not set here, so the Settings defaults of 3 retries and
                // 2000 ms apply.
                var settings = new Settings<WsEnumSvc.FileChunkType>()
                    {
                        MaxPullRetryAttempts = MaxPullRetryAttempts,
                        PullRetryWaitMS = PullRetryWaitMS,
                        MaxPullResponseSize = MaxPullResponseSize,
                        
                        NewClient = () => ClientFactory.NewClient(),
                        
                        Filter = () => 
                        {
                            // Builds the request filter anew on each Enumerate, with the
                            // file-transfer dialect and the current FileName.
                            return new WsEnumSvc.FilterType() 
                            { 
                                Dialect = "urn:wsenum/fileTransfer",
                                FileTransferFilter = new WsEnumSvc.FileTransferFilterType()
                                { 
                                    Filter = new WsEnumSvc.FileFilterType() { FileName = FileName }
                                }
                            };
                        },
                        
                        ItemsAction = (WsEnumSvc.FileChunkType receivedChunk) =>
                        {
                            // position is the offset just past this chunk, so its start is
                            // position minus length: a 1000-byte chunk with position 3000 starts
                            // at 2000.
                            var newPos = receivedChunk.position - receivedChunk.Value.Length;
                            // Seeks only on a seekable stream whose position differs from the
                            // chunk's start; in order chunks are appended without a seek.
                            if (writeStream.CanSeek && writeStream.Position != newPos)
                            {
                                writeStream.Seek(newPos, SeekOrigin.Begin);
                            }
                            writeStream.Write(receivedChunk.Value, 0, receivedChunk.Value.Length);
                            //always update the final position, as writeStream.Position may be changed by a previous Seek
                            CurrentPosition = writeStream.Position;
                        },
                        
                        EndAction = (EnumerationResult enumResult) =>
                        {
                            // Closes this download's own stream before the staleness check, so a
                            // stream is closed even when a newer download has taken over.
                            writeStream.Close();
                            // A canceled download that ends after the next one started leaves the
                            // control to that one.
                            if (_writeStream != writeStream)
                            {
                                return;
                            }
                            IsDownloading = false;
                            ButtonLabel = LBL_DOWNLOAD;
                            switch (enumResult)
                            {
                                case EnumerationResult.Completed:
                                    ToolTipService.SetToolTip(LabelTx, "Download completed successfully");                                    
                                    break;
                                case EnumerationResult.Aborted:
                                    ToolTipService.SetToolTip(LabelTx, "Download canceled");
                                    break;
                                case EnumerationResult.ErroredOut:
                                    FileDownloadRoot.Background = new SolidColorBrush(System.Windows.Media.Colors.Red);
                                    // LastError is non-null here because the client keeps
                                    // ErroredOut as its current state while EndAction runs.
                                    ToolTipService.SetToolTip(LabelTx, "Unable to download. Reason:" + _client.LastError.Message);
                                    break;
                            }
                        }
                    };

                // Subscribing before Start matters: Start moves the client into Enumerating, and
                // that change is the first Status event.
                _client = new WSEnumClient<WsEnumSvc.FileChunkType>(settings);
                _client.PropertyChanged += new PropertyChangedEventHandler(EnumClient_PropertyChanged);
                // Resets the bar and the error background from a previous download;
                // CurrentPosition itself is not reset here.
                DownloadPb.Value = 0;
                FileDownloadRoot.Background = null;
                // Start sends the first Enumerate asynchronously; the label then turns into the
                // cancel action.
                _client.Start();
                IsDownloading = true;
                ButtonLabel = LBL_CANCEL;
            }
        }

        /// <summary>
        /// Runs on whatever thread the client raised the event on and posts the work to the
        /// dispatcher. The queued call reads _client.Status when it runs, not when the event was
        /// raised, so a quick series of changes may show only the latest. Each status picks brushes
        /// by key from Resources; Completed keeps the colors it had, and the error tooltip comes
        /// from EndAction.
        /// </summary>
        private void EnumClient_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Dispatcher.BeginInvoke(() =>
            {
                if (e.PropertyName == "Status")
                {
                    Status = _client.Status;
                    switch (Status)
                    {
                        case EnumStatus.Ready:
                            DownloadPb.Background = (SolidColorBrush)Resources["PbReady"];
                            break;
                        case EnumStatus.Connecting:
                            DownloadPb.Background = (SolidColorBrush)Resources["PbConnecting"];
                            ToolTipService.SetToolTip(LabelTx, "Connecting...");
                            break;
                        case EnumStatus.Downloading:
                            DownloadPb.Background = (SolidColorBrush)Resources["PbDownloading"];
                            DownloadPb.Foreground = (SolidColorBrush)Resources["PbDownloading2"];
                            ToolTipService.SetToolTip(LabelTx, "Downloading...");
                            break;
                        case EnumStatus.Completed:
                            break;
                        case EnumStatus.Aborting:
                            DownloadPb.Background = (SolidColorBrush)Resources["PbAborting"];
                            ToolTipService.SetToolTip(LabelTx, "Canceling...");
                            break;
                        case EnumStatus.Retrying:
                            DownloadPb.Background = (SolidColorBrush)Resources["PbRetrying"];
                            DownloadPb.Foreground = (SolidColorBrush)Resources["PbRetrying2"];
                            ToolTipService.SetToolTip(LabelTx, "Retrying...");
                            break;
                        case EnumStatus.Error:
                            DownloadPb.Background = (SolidColorBrush)Resources["PbError"];
                            DownloadPb.Foreground = (SolidColorBrush)Resources["PbError2"];
                            break;
                    }
                }
            });
        }
        
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Posts the event to the application's dispatcher, so handlers run on the UI thread after
        /// the current call returns.
        /// </summary>
        protected virtual void OnPropertyChanged(string pName)
        {
            if (this.PropertyChanged != null)
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => this.PropertyChanged(this, new PropertyChangedEventArgs(pName)));
            }
        }
    }
}
