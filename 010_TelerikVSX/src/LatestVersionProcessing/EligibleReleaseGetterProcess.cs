using System;
using System.Linq;
using Telerik.VSX.VSDispatcher;
using Telerik.VSX.WebServices;
using Telerik.VSX.WebServices.DownloadsService.DataModels;
using Telerik.WebSite.DataContracts;

namespace Telerik.VSX.LatestVersionProcessing {
    internal class EligibleReleaseGetterProcess : ReleaseGetterProcessBase {
        private const string AuthenticationErrorText = "Authentication did not succeed. Possible invalid credentials.";
        private const string GettingEligibleReleaseErrorText = "Latest release retrieval did not succeed.";

        private readonly Release availablePublicRelease;
        private readonly string productCode;
        private readonly UserCredential credentials;

        public EligibleReleaseGetterProcess(string productCode, Release availablePublicRelease, UserCredential credentials)
            : this(productCode, availablePublicRelease, credentials, new VSDispatcher.VSDispatcher()) {
        }

        public EligibleReleaseGetterProcess(string productCode, Release availablePublicRelease, UserCredential credentials, IVSDispatcher dispatcher)
            : base(dispatcher) {
            this.productCode = productCode;
            this.availablePublicRelease = availablePublicRelease;
            this.credentials = credentials;
        }

        protected override ResultOrError<Release, string> DoAsyncJob() {
            try {
                // Credentials are checked first; on failure no release lookup is made and the
                // fixed authentication message is returned.
                bool userSetSuccessfully = TrySetCurrentUser();

                if (!userSetSuccessfully) {
                    // authentication wasn't succesful. will return a default error message
                    return new ResultOrError<Release, string>(AuthenticationErrorText);
                }

                Release licensedRelease = GetLicensedRelease();

                //if there is a licensed release that would be the one
                //we need, because it would contain the download options,
                //available for this current user.
                //if no licensed release found, we'll return the public
                //release we have.

                //The product id of the available public release is kept
                //on the licensed release for analytical purposes.
                if (licensedRelease != null) {
                    // Overwrites the licensed release's own ProductId.
                    licensedRelease.ProductId = availablePublicRelease.ProductId;
                } else {
                    licensedRelease = availablePublicRelease;
                }

                // The URLs and file locations are set on whichever release was chosen, so the
                // public release object is changed in place when no licensed one exists.
                SetLicenseAgreementUrl(licensedRelease);
                TrySetReleaseNotesUrl(licensedRelease);

                PopulateFilesDownloadLocation(licensedRelease.Files);

                return new ResultOrError<Release, string>(licensedRelease);

            } catch (ProductsServiceException) {
                // Only ProductsServiceException becomes an error result; any other exception
                // propagates out of the job thread.
                return new ResultOrError<Release, string>(GettingEligibleReleaseErrorText);
            }
        }

        private bool TrySetCurrentUser() {
            try {
                ProductsService.Instance.SetCurrentUser(credentials.Name, credentials.Password);
                return true;
            } catch (Exception) {
                return false;
            }
        }

        private Release GetLicensedRelease() {
            // Ascending DownloadType decides the winner when several releases share the version,
            // and versions compare by SemanticVersion only. An empty list or no match yields null.
            var allReleases = ProductsService.Instance.GetReleases(productCode);

            //Take the first release, by download type, that has the version of the public release
            Release licensedRelease = allReleases.OrderBy(x => x.DownloadType)
                                        .Where(x => x.Version.SemanticVersion == availablePublicRelease.Version.SemanticVersion)
                                        .FirstOrDefault();

            return licensedRelease;
        }

        private void SetLicenseAgreementUrl(Release release) {
            var repository = new LicenseAgreementUrlRepository();
            // The URL is looked up by the chosen release's ProductCode.
            string downloadProductCode = repository.GetUrl(release.ProductCode);
            release.LicenseAgreementUrl = downloadProductCode;
        }

        private void PopulateFilesDownloadLocation(DownloadFile[] files) {
            foreach(DownloadFile file in files) {
                // One service call per file; Files must not be null. Each DownloadUrl is replaced
                // in place.
                string downloadLocation = ProductsService.Instance.GetFileDownloadLocation(file.Name, file.Hash);
                file.DownloadUrl = downloadLocation;
            }
        }
    }

}
