/*
 * Creates a license for a release file on BaseMonitoredProcess's background thread. Result holds
 * true on success, or the service's error message.
 */
using System;
using Telerik.VSX.WebServices;

namespace Telerik.VSX.LatestVersionProcessing {
    internal class NewLicenseRegistrationProcess : BaseMonitoredProcess<bool> {
        private readonly Guid releaseId;
        private readonly Guid fileId;
        private readonly Guid sessionId;

        public NewLicenseRegistrationProcess(Guid releaseId, Guid fileId, Guid sessionId) {
            this.releaseId = releaseId;
            this.fileId = fileId;
            this.sessionId = sessionId;
        }

        /// <summary>
        /// Only a ProductsServiceException becomes an error result. Any other exception leaves
        /// DoAsyncJob on the worker thread.
        /// </summary>
        protected override ResultOrError<bool, string> DoAsyncJob() {
            try {
                ProductsService.Instance.CreateLicense(releaseId, fileId, sessionId);
            } catch (ProductsServiceException ex) {
                return new ResultOrError<bool, string>(ex.Message);
            }

            return new ResultOrError<bool, string>(true);
        }
    }
}
