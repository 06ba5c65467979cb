namespace Telerik.VSX.WebServices.Privacy
{
    /// <summary>
    /// Tells whether the user agreed that usage data may be sent.
    /// </summary>
    public interface IPrivacyAgreementConsentProvider
    {
        bool ConsentProvided { get; }
    }
}
