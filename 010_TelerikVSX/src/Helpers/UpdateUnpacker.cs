/*
 * Extracts a downloaded .zip archive on a dedicated thread and reports progress and completion
 * through events stored in an EventHandlerList. UnpackAsync checks the file and prepares the
 * target folder, then starts the thread. The thread unpacks with a per-file progress callback and
 * raises Finished as Successful, or as Failed when unpacking throws ZipException. Cancel aborts
 * the thread and raises Finished as Cancelled; CancelAsync does the same from a new thread so the
 * caller does not block. Both events are raised on background threads.
 */
using System;
using System.IO;
using Microsoft.Deployment.Compression;
using Microsoft.Deployment.Compression.Zip;
using System.ComponentModel;
using System.Threading;
using Telerik.WizardEngine.Helpers;
using Telerik.WizardFramework;

namespace Telerik.VSX.Helpers
{
    internal class UpdateUnpacker : IEventRaiser
    {
        private const int BytesInAMegaByte = 1048576;
        private const string ExtractProgressTextFormatString = "Extracted {0:0.#}MB out of {1:0.#}MB ({2}%)";

        private const string UnableToExtractzipMessage = "Unable to extract downloaded package";

        private ZipInfo downloadedZip;
        private Thread extractionThread;

        /// <summary>
        /// Backs both events. It is exposed through IEventRaiser so that EventHelper.RaiseEvent can
        /// look up the Finished handlers by key.
        /// </summary>
        readonly EventHandlerList events = new EventHandlerList();

        /// <summary>
        /// These keys are told apart only by object identity.
        /// </summary>
        readonly object finishedEvent = new object();

        readonly object progressEvent = new object();

        public UpdateUnpacker()
        {
        }

        // ----------------------------------------------------------

        #region Public event handlers

        public event EventHandler<CompleteEventArgs> Finished
        {
            add { events.AddHandler(finishedEvent, value); }
            remove { events.RemoveHandler(finishedEvent, value); }
        }

        public event EventHandler<ProgressEventArgs> ProgressChanged
        {
            add { events.AddHandler(progressEvent, value); }
            remove { events.RemoveHandler(progressEvent, value); }
        }

        #endregion

        // ----------------------------------------------------------

        EventHandlerList IEventRaiser.Events
        {
            get { return events; }
        }

        // ----------------------------------------------------------

        public void Cancel()
        {
            if (extractionThread != null && extractionThread.IsAlive)
            {
                // Abort interrupts extraction mid-file. Finished is then raised from the
                // cancelling thread, not from the worker.
                extractionThread.Abort();
                this.Finish(new CompleteEventArgs(OperationResult.Cancelled));
            }
        }

        public void CancelAsync()
        {
            var abortThread = new Thread(new ThreadStart(Cancel));
            abortThread.Start();
        }

        public void UnpackAsync(string filePath, string extractTo)
        {
            this.extractionThread = new Thread(new ParameterizedThreadStart(UnpackDownloadedContent));
            // The extension check is case-sensitive. A non-.zip name or a missing file returns
            // without raising Finished, and the thread created above is never started.
            if (Path.GetExtension(filePath) != ".zip")
            {
                return;
            }

            if (!File.Exists(filePath))
            {
                return;
            }

            if (!Directory.Exists(extractTo))
            {
                Directory.CreateDirectory(extractTo);
            }

            downloadedZip = new ZipInfo(filePath);
            extractionThread.Start(extractTo);
        }

        private void DownloadedZip_ExtractProgress(object sender, ArchiveProgressEventArgs e)
        {
            // Progress covers bytes of the current file only, so the percentage restarts for every
            // entry in the archive. A zero-length entry is reported as complete.
            float progressPercentage = e.TotalFileBytes == 0 ? 100f : (float)(e.FileBytesProcessed * 100) / e.TotalFileBytes;

            // For example, 1572864 of 3145728 bytes gives 50 and "Extracted 1.5MB out of 3MB
            // (50%)".
            float fileBytesProcessedMB = (float)e.FileBytesProcessed / BytesInAMegaByte;
            float totalFileBytesMB = (float)e.TotalFileBytes / BytesInAMegaByte;
            int progressPercentageInt = Convert.ToInt32(progressPercentage);

            string progressText = string.Format(ExtractProgressTextFormatString, fileBytesProcessedMB, totalFileBytesMB, progressPercentageInt);
            // The handler is read from the list at each call, so handlers added or removed during
            // extraction take effect.
            EventHandler<ProgressEventArgs> progressChanged = (EventHandler<ProgressEventArgs>)events[progressEvent];
            if (progressChanged != null)
            {
                progressChanged(this, new ProgressEventArgs(progressText, progressPercentageInt));
            }
        }

        private void Finish(CompleteEventArgs args)
        {
            EventHelper.RaiseEvent<CompleteEventArgs>(this, finishedEvent, args);
        }

        private void UnpackDownloadedContent(object extractTo)
        {
            try
            {
                this.downloadedZip.Unpack((string)extractTo, DownloadedZip_ExtractProgress);
                this.Finish(new CompleteEventArgs(OperationResult.Successful));
            }
            catch (ZipException)
            {
                this.Finish(new CompleteEventArgs(OperationResult.Failed, UnableToExtractzipMessage));
            }
        }
    }
}
