/*
 * Decides whether the user has agreed to the privacy terms and exposes the outcome through
 * ConsentProvided. The overload without a country looks up the user's country first; the country
 * overload then either shows the agreement dialog, reads the choice from the view model and sends
 * a tracking event, or grants consent without asking. Every step runs inside SafelyExecute, so
 * exceptions never escape: they reset consent to false and are reported as handled errors.
 */
using System;
using Telerik.VSX.ErrorReporting.Tracking;
using Telerik.VSX.LatestVersionProcessing.UI;
using Telerik.VSX.LatestVersionProcessing.ViewModels;
using Telerik.VSX.WebServices;
using Telerik.VSX.WebServices.Privacy;
using Telerik.VSX.WebServices.TrackingService;

namespace Telerik.VSX.Privacy
{
    internal class PrivacyAgreementConsentCollector : IPrivacyAgreementConsentCollector, IPrivacyAgreementConsentProvider
    {
        private const string ConsentCollectionErrorCategory = "PrivacyAgreementConsentCollecting";

        private readonly IPrivacyAgreementDialogService dialogService;
        private readonly IUserInfoService userInfoService;
        private readonly IPrivacyAgreementDialogViewModel viewModel;
        private readonly ITrackingTransportService trackingTransportService;
        private readonly IHandledErrorTracker handledErrorTracker;
        private readonly IPayloadFactory payloadFactory;
        private readonly ICountryService countryService;
        private readonly string productCode;

        /// <summary>
        /// Wires the default implementations, including the shared products service as the source
        /// of the user's country.
        /// </summary>
        public PrivacyAgreementConsentCollector(string productCode)
            : this(
            new PrivacyAgreementDialogViewModel(productCode),
            new PrivacyAgreementDialogService(),
            ProductsService.Instance,
            TrackingTransportService.Instance,
            new HandledErrorTracker(),
            new PayloadFactory(),
            new CountryService(),
            productCode)
        {
        }

        public PrivacyAgreementConsentCollector(
            IPrivacyAgreementDialogViewModel viewModel,
            IPrivacyAgreementDialogService dialogService,
            IUserInfoService userInfoService,
            ITrackingTransportService trackingTransportService,
            IHandledErrorTracker handledErrorTracker,
            IPayloadFactory payloadFactory,
            ICountryService countryService,
            string productCode)
        {
            this.viewModel = viewModel;
            this.dialogService = dialogService;
            this.userInfoService = userInfoService;
            this.trackingTransportService = trackingTransportService;
            this.handledErrorTracker = handledErrorTracker;
            this.payloadFactory = payloadFactory;
            this.countryService = countryService;
            this.productCode = productCode;
        }

        public bool ConsentProvided { get; private set; }

        public void CollectConsent()
        {
            // Stays empty if the lookup throws, which makes the following call show the dialog.
            string userCountry = string.Empty;

            this.SafelyExecute(() =>
            {
                userCountry = userInfoService.GetUserCountry();
            });

            this.CollectConsent(userCountry);
        }

        public void CollectConsent(string country)
        {
            this.SafelyExecute(() =>
            {
                // Cases: an empty country shows the dialog, and so does an EU country; any other
                // country sets consent to true without a dialog. The final else is reached only
                // when a dialog is needed but the dialog service is null, and gives false.
                bool shouldCollectConsent = !string.IsNullOrEmpty(country);
                bool showDialog = shouldCollectConsent && countryService.CheckIsEUCountry(country);

                if ((!shouldCollectConsent || showDialog) && dialogService != null)
                {
                    dialogService.ShowPrivacyAgreementDialog(viewModel);
                    ConsentProvided = viewModel.ConsentGiven;

                    // Sent only after a dialog; an exception while sending resets ConsentProvided
                    // to false through SafelyExecute.
                    this.TrackConsentCollected();
                }
                else if (shouldCollectConsent && !showDialog)
                {
                    ConsentProvided = true;
                }
                else
                {
                    ConsentProvided = false;
                }
            });
        }

        private void TrackConsentCollected()
        {
            var data = payloadFactory.GetPrivacyAgreementConsentCollectedPayload(this.ConsentProvided);
            trackingTransportService.SendMetricsAsync(data);
        }

        private void SafelyExecute(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                // Any failure counts as no consent.
                ConsentProvided = false;
                handledErrorTracker.TrackHandledError(ex, productCode, ConsentCollectionErrorCategory);
            }
        }
    }
}
