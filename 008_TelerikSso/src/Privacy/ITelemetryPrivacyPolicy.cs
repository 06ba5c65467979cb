/*
 * Exposes a read-only flag saying whether telemetry must run anonymously.
 */
namespace Telerik.Sso.Privacy
{
	public interface ITelemetryPrivacyPolicy
	{
		bool AnonymousExecution { get; }
	}
}
