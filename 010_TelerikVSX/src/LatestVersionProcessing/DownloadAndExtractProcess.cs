/*
 * Downloads a release file into a temporary folder and then unpacks it into the user's download
 * folder, reporting progress and a single Complete event for each outcome. Start begins the
 * UpdateGetter download. DownloadHelper_DownloadComplete either finishes with Failed or Cancelled,
 * or starts the UpdateUnpacker. Unpacker_Finished then removes the temporary folder and raises
 * Complete with Cancelled, Failed or DownloadSuccessEventArgs. The downloading, unpacking and
 * cancellationPending flags are shared by these handlers and make up IsBusy, which RollBack
 * checks. Download start, end and failure are also sent to the events tracker and the tracking
 * transport service.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using Telerik.VSX.Helpers;
using Telerik.VSX.UserSettings;
using Telerik.VSX.WebServices;
using Telerik.VSX.WebServices.DownloadsService.DataModels;
using Telerik.VSX.WebServices.Events;
using Telerik.VSX.WebServices.TrackingService;

namespace Telerik.VSX.LatestVersionProcessing {
    /// <summary>
    /// Encapsulates all steps of the process of downloading an update.
    /// </summary>
    class DownloadAndExtractProcess : IRevertibleTrackableMonitoredProcess {
        private const string DownloadCancelledText = "Download cancelled";
        private const string DownloadSuccessfulText = "Download successful";
        private const string StartingDownloadText = "Starting Download";

        private readonly DownloadFile file;
        private readonly Release release;
        private readonly IEventsTracker eventsTracker;
        private readonly IPayloadFactory payloadFactory;
        private readonly ITrackingTransportService trackingTransportService;

        /// <summary>
        /// Created on first use and then reused, so the download and later cleanup work on the same
        /// folder.
        /// </summary>
        private string tempDownloadDir;
        private bool downloading;
        private bool unpacking;
        private bool cancellationPending;
        /// <summary>
        /// Created in Start. TrackDownloadFinished sends no timing when it is still null.
        /// </summary>
        private Stopwatch downloadWatch;

        private UpdateGetter downloadHelper;
        private UpdateUnpacker unpacker;

        private EventHandlerList events = new EventHandlerList();
        private object completeEvent = new object();
        private object progressChangedEvent = new object();
        
        /// <summary>
        /// Set only after a successful download, so DeleteUnpackedFiles does nothing before then.
        /// </summary>
        private string extractTo;
        private CommonUserSettings userSettings;
        
        /// <summary>
        /// The helper and unpacker events are wired here once, so one instance keeps a single set
        /// of handlers for all its phases.
        /// </summary>
        public DownloadAndExtractProcess(DownloadFile file, Release release, IEventsTracker eventsTracker) {
            this.payloadFactory = new PayloadFactory();
            this.trackingTransportService = TrackingTransportService.Instance;
            this.userSettings = new CommonUserSettings();
            this.downloadHelper = new UpdateGetter();
            this.downloadHelper.ProgressChanged += this.DownloadHelper_ProgressChanged;
            this.downloadHelper.DownloadComplete += DownloadHelper_DownloadComplete;
            this.unpacker = new UpdateUnpacker();
            this.unpacker.ProgressChanged += this.Unpacker_ProgressChanged;
            this.unpacker.Finished += Unpacker_Finished;

            this.file = file;
            this.release = release;
            this.eventsTracker = eventsTracker;
        }

        /// <summary>
        /// Event that subscribers use to get notified when the process has finished
        /// </summary>
        public event EventHandler Complete {
            add {
                events.AddHandler(completeEvent, value);
            }
            remove {
                events.RemoveHandler(completeEvent, value);
            }
        }

        /// <summary>
        /// Event that subscribers use to get notified when the process has progressed
        /// </summary>
        public event EventHandler ProgressChanged {
            add {
                events.AddHandler(progressChangedEvent, value);
            }
            remove {
                events.RemoveHandler(progressChangedEvent, value);
            }
        }
        
        public bool IsBusy {
            get { return downloading || unpacking || cancellationPending; }
        }

        /// <summary>
        /// Starts the process
        /// </summary>
        public void Start() {
            // Subscribers see 0% and the starting text before the download flag is set.
            SetProgress(0, StartingDownloadText);
            downloading = true;

            eventsTracker.TrackDownloadStart(file, release);
           
            downloadWatch = Stopwatch.StartNew();
            downloadHelper.StartDownloadAsync(file.DownloadUrl, GetTempDownloadDir(), this.file.Name);
        }

        /// <summary>
        /// Cancels the process
        /// </summary>
        public void Cancel() {
            // The flag is set before the active phase is cancelled. If the download still ends
            // normally, unpacking starts, and Unpacker_Finished reports Cancelled because this
            // flag is checked first.
            cancellationPending = true;

            if (downloading) {
                downloadHelper.CancelAsync();
            }

            if (unpacking) {
                unpacker.CancelAsync();
            }
        }

        /// <summary>
        /// Rolls back the process and executes cleanup of the created artifacts (downloaded and extracted files)
        /// </summary>
        public void RollBack() {
            // While a phase runs or a cancel is pending, files may still be in use, so rolling
            // back is refused.
            if (IsBusy) {
                throw new InvalidOperationException("Cannot revert while process is running! Use the IsBusy property to determine when it is safe to revert!");
            }

            // The temporary download goes first, then the extracted folder.
            CleanTempFiles();
            DeleteUnpackedFiles();
        }

        public void DeleteUnpackedFiles() {
            // Guards against both an unset path and a folder that was never created or was already
            // removed.
            if(!String.IsNullOrEmpty(extractTo) && Directory.Exists(extractTo)) {
                Directory.Delete(extractTo, true);
            }
        }

        private void SetProgress(int progressPercentage, string progressText) {
            // The delegate is null when nobody subscribes, so progress is then silently dropped.
            EventHandler progressChangedEvent = (EventHandler)events[this.progressChangedEvent];
            if (progressChangedEvent != null) progressChangedEvent(this, new ProgressEventArgs(progressText, progressPercentage));
        }

        /// <summary>
        /// Runs when unpacking ends. The downloaded archive is no longer needed, so the temporary
        /// folder is removed whatever the outcome.
        /// </summary>
        private void Unpacker_Finished(object sender, EventArgs e) {
            unpacking = false;

            CleanTempFiles();

            // A pending cancel wins even when the unpack itself succeeded, and the flag is cleared
            // so IsBusy can return false.
            if (cancellationPending) {
                SetProgress(0, DownloadCancelledText);
                cancellationPending = false;
                OnComplete(new CompleteEventArgs(OperationResult.Cancelled, String.Empty));
            } else {
                // The unpacker is expected to pass CompleteEventArgs here. Any other type throws
                // on this cast.
                CompleteEventArgs completeEventArgs = (CompleteEventArgs)e;

                if (completeEventArgs.Result == OperationResult.Successful) {
                    SetProgress(100, DownloadSuccessfulText);
                    // The success args carry extractTo, so the subscriber learns where the files
                    // landed.
                    OnComplete(new DownloadSuccessEventArgs(extractTo));
                } else {
                    // The failure text goes only to the progress message. The Complete args carry
                    // just the Failed result.
                    SetProgress(0, completeEventArgs.ErrorMessage);
                    OnComplete(new CompleteEventArgs(OperationResult.Failed));
                }
            }
        }

        private void OnComplete(CompleteEventArgs args) {
            EventHandler eventHandler = (EventHandler)events[completeEvent];
            if(eventHandler != null) eventHandler(this, args);
        }

        /// <summary>
        /// Directory.Delete throws DirectoryNotFoundException, an IOException, when the folder does
        /// not exist, and that is ignored. Other exceptions, such as access errors, propagate.
        /// </summary>
        private void CleanTempFiles() {
            try {
                Directory.Delete(GetTempDownloadDir(), true);
            } catch(IOException) {
            }
        }

        private void Unpacker_ProgressChanged(object sender, ProgressEventArgs e) {
            SetProgress(e.ProgressPercentage, e.ProgressText);
        }

        /// <summary>
        /// Error and Cancelled are checked before e.Result is read, because
        /// RunWorkerCompletedEventArgs.Result throws when the work failed or was cancelled.
        /// </summary>
        private void DownloadHelper_DownloadComplete(object sender, RunWorkerCompletedEventArgs e) {
            downloading = false;

            if (e.Error != null) {
                this.eventsTracker.TrackDownloadEnd(file, release, "Failure");
                this.TrackDownloadFinished(OperationResult.Failed);
                this.TrackDownloadFailed(e.Error);
                // Clearing the flag here lets IsBusy become false, because no unpack phase
                // follows.
                cancellationPending = false;
                OnComplete(new CompleteEventArgs(OperationResult.Failed, e.Error.Message));
            } else if (e.Cancelled) {
                this.eventsTracker.TrackDownloadEnd(file, release, "Canceled");
                this.TrackDownloadFinished(OperationResult.Cancelled);
                SetProgress(0, DownloadCancelledText);
                cancellationPending = false;
                OnComplete(new CompleteEventArgs(OperationResult.Cancelled, DownloadCancelledText));
            } else {
                this.eventsTracker.TrackDownloadEnd(file, release, "Success");
                this.TrackDownloadFinished(OperationResult.Successful);
                // The worker's result is the full path of the downloaded file.
                string downloadedFilePath = (string)e.Result;

                // Set before UnpackAsync, so IsBusy stays true across the switch from download to
                // unpack.
                unpacking = true;

                // The update is unzipped in the downloads folder, to a folder of the same name as the zip archive.
                extractTo = Path.Combine(GetDownloadsDir(), Path.GetFileNameWithoutExtension(downloadedFilePath));

                // For example, a download ending in Setup.zip with download folder D is extracted
                // to D/Setup.
                unpacker.UnpackAsync(downloadedFilePath, extractTo);
            }

        }

        private void DownloadHelper_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            // The percentage comes from the event, but the text is read from the helper's
            // ProgressText.
            SetProgress(e.ProgressPercentage, downloadHelper.ProgressText);
        }

        #region Helpers

        private string GetDownloadsDir() {
            // Taken from the user settings on every call, so a changed setting affects the next
            // extraction.
            return userSettings.DownloadFolderPath;
	    }

        private string GetTempDownloadDir() {
            if(String.IsNullOrEmpty(tempDownloadDir)) {
                // A fresh GUID name under the system temp path keeps parallel downloads from
                // sharing a folder.
                tempDownloadDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            }

            return tempDownloadDir;
        }

        private void TrackDownloadFailed(Exception ex) {
            var additionalMetrics = this.GetAdditionalMetrics(ex);
            // Sends the failure payload with the exception details from GetAdditionalMetrics.
            var payload = this.payloadFactory.GetDownloadFailedPayload(release.DownloadOptionId.ToString(), file.Name, file.Id.ToString(), file.DownloadUrl, additionalMetrics);
            this.trackingTransportService.SendMetricsAsync(payload);
        }

        private void TrackDownloadFinished(OperationResult status) {
		    if (this.downloadWatch != null) {
				this.downloadWatch.Stop();
                // Convert.ToInt32 rounds to the nearest whole second, with halves going to the
                // even number, so 12.5 s gives "12" and 13.5 s gives "14".
                string downloadTime = Convert.ToInt32(this.downloadWatch.Elapsed.TotalSeconds).ToString();
                var payload = this.payloadFactory.GetDownloadFinishedPayload(status.ToString(), release.DownloadOptionId.ToString(), file.Name, file.Id.ToString(), file.DownloadUrl, downloadTime);
                this.trackingTransportService.SendMetricsAsync(payload);
            }
        }

        private System.Collections.Generic.IDictionary<string, string> GetAdditionalMetrics(Exception ex) {
            var additionalMetrics = new System.Collections.Generic.Dictionary<string, string>();
            // ErrorDetails holds the full exception text, including the stack trace and inner
            // exceptions.
            additionalMetrics.Add("ErrorDetails", ex.ToString());
            additionalMetrics.Add("ErrorMessage", ex.Message);
            additionalMetrics.Add("ErrorType", ex.GetType().ToString());
            return additionalMetrics;
        }

        #endregion
    }
}
