namespace Telerik.VSX.Privacy
{
    /// <summary>
    /// Asks the user for consent to the privacy agreement where the law requires it.
    /// </summary>
    internal interface IPrivacyAgreementConsentCollector
    {
        bool ConsentProvided { get; }

        void CollectConsent();

        void CollectConsent(string country);
    }
}
