/*
 * Downloads a file from a URL on a BackgroundWorker, streaming it chunk by chunk into a target
 * folder and reporting progress. StartDownloadAsync stores the URL and destination in fields that
 * the worker thread then reads. The public ProgressChanged and DownloadComplete events are
 * forwarded straight to the worker's own events. Before each progress report the worker updates
 * ProgressText, so handlers read the text from this object and the percentage from the event args.
 * A finished download puts the full file path in the result, and cancellation is polled between
 * chunks.
 */
using System;
using System.Net;
using System.IO;
using System.ComponentModel;

namespace Telerik.VSX.Helpers
{
    internal class UpdateGetter
    {
        private const string DownloadProgressTextFormatString = "Downloaded {0:0.00}MB out of {1:0.00}MB ({2}%)";
        private const string DownloadingText = "Downloading...";
        private const int BytesInAMegaByte = 1048576;

        /// <summary>
        /// Any computed chunk size at or above this 6 MB cap is cut to 3145728 bytes (3 MB).
        /// </summary>
        private const int DownloadChunkSize = 6 * BytesInAMegaByte;
        private const int ResponseReadTimeout = 300000; // 5 minutes

        private BackgroundWorker downloadWorker;
        private string progressText;
        private string url;
        private string targetDir;
        private string targetFileName;

        public UpdateGetter()
        {
            this.downloadWorker = new BackgroundWorker();
            this.downloadWorker.WorkerReportsProgress = true;
            this.downloadWorker.DoWork += this.Worker_DoWork;
            this.downloadWorker.WorkerSupportsCancellation = true;
        }

        public event ProgressChangedEventHandler ProgressChanged
        {
            // Handlers attach to the BackgroundWorker itself, so they run where it raises
            // ProgressChanged, usually the context that started the download.
            add { this.downloadWorker.ProgressChanged += value; }
            remove { this.downloadWorker.ProgressChanged -= value; }
        }

        public event RunWorkerCompletedEventHandler DownloadComplete
        {
            add { this.downloadWorker.RunWorkerCompleted += value; }
            remove { this.downloadWorker.RunWorkerCompleted -= value; }
        }

        public string ProgressText
        {
            get
            {
                return this.progressText;
            }
            set
            {
                this.progressText = value;
            }
        }

        public void StartDownloadAsync(string url, string targetDir, string targetFileName)
        {
            this.url = url;
            this.targetDir = targetDir;
            // Holds the combined full path; the worker writes to it and returns it as the result.
            this.targetFileName = Path.Combine(targetDir, targetFileName);

            // RunWorkerAsync throws InvalidOperationException if a download is already running.
            this.downloadWorker.RunWorkerAsync();
        }

        public void CancelAsync()
        {
            // This only requests cancellation; the worker notices the request after its next read.
            if (this.downloadWorker.IsBusy)
            {
                this.downloadWorker.CancelAsync();
            }
        }

        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            this.PerformDownload(e);
        }

        private void PerformDownload(DoWorkEventArgs e)
        {
            using (var client = new UpdateGetterWebClient())
            {
                using (var openStream = client.OpenRead(this.url))
                {
                    // allow up to 5 minutes for reading the response
                    openStream.ReadTimeout = ResponseReadTimeout;
                    // The GetWebResponse override sets this during OpenRead. A ContentLength of -1
                    // (unknown) turns off percentage reporting.
                    long totalLength = client.ResponseLength;
                    bool lengthAvailable = totalLength > 0;

                    if (!Directory.Exists(this.targetDir))
                    {
                        Directory.CreateDirectory(this.targetDir);
                    }

                    // A known length aims at about 200 reads; for example, 104857600 bytes gives
                    // 524288-byte chunks. An unknown length uses 81920 bytes. Lengths of 6 MB ×
                    // 200 (about 1.2 GB) and above are clamped by the next check.
                    int chunkSize = totalLength > 0 ? (int)(totalLength / 200) : 81920;
                    if (chunkSize >= DownloadChunkSize)
                    {
                        // large chunks are reduced to half of the maximum chunk size
                        chunkSize = (int)Math.Ceiling(DownloadChunkSize / 2d);
                    }

                    // FileMode.Create overwrites an existing file of the same name.
                    using (var fileStream = new FileStream(this.targetFileName, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        int bytesRead = 0;
                        var buffer = new byte[chunkSize];

                        while ((bytesRead = openStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            // The check runs after a read but before the write. On cancel, the
                            // file keeps only earlier chunks and Result stays unset.
                            if (this.downloadWorker.CancellationPending)
                            {
                                e.Cancel = true;
                                fileStream.Close();
                                return;
                            }

                            fileStream.Write(buffer, 0, bytesRead);

                            if (lengthAvailable)
                            {
                                // Long integer division truncates. For example, 52428800 of
                                // 104857600 bytes gives 50, shown as "Downloaded 50.00MB out of
                                // 100.00MB (50%)".
                                int percentage = Convert.ToInt32(fileStream.Position * 100 / totalLength);

                                float totalLengthInMB =(float)totalLength / BytesInAMegaByte;
                                float currentLengthMB = (float)fileStream.Position / BytesInAMegaByte;

                                this.progressText = string.Format(DownloadProgressTextFormatString, currentLengthMB, totalLengthInMB, percentage);
                                this.downloadWorker.ReportProgress(percentage);
                            }
                            else
                            {
                                this.progressText = DownloadingText;
                                // With an unknown length the worker still reports progress, using
                                // 0 percent and the generic text.
                                this.downloadWorker.ReportProgress(0);
                            }

                        }

                        e.Result = this.targetFileName;
                    }
                }
            }
        }
        

        /// <summary>
        /// WebClient does not expose the response, so this subclass records its ContentLength when
        /// the response is obtained.
        /// </summary>
        private class UpdateGetterWebClient : WebClient
        {
            private long responseLength;

            public long ResponseLength
            {
                get { return this.responseLength; }
            }

            protected override WebResponse GetWebResponse(WebRequest request)
            {
                var response = base.GetWebResponse(request);
                this.responseLength = response.ContentLength;
                return response;
            }
        }
    }
}
