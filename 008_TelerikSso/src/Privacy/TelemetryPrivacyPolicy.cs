/*
 * Decides whether telemetry should be anonymous by reading an integer registry value, and treats a
 * missing value as anonymous. The answer is computed on the first read of AnonymousExecution and
 * cached after that.
 */
using Telerik.IO.Registry;

namespace Telerik.Sso.Privacy
{
	public class TelemetryPrivacyPolicy : ITelemetryPrivacyPolicy
	{
		private const string PrivacyPolicyRegistryKey = "Software\\Telerik\\TelemetryPrivacyPolicy";
		private const string PrivacyPolicyRegistryValue = "AnonymousExecution";

		/// <summary>
		/// Null until the first read; after that it holds the cached result, so later registry
		/// changes are not picked up.
		/// </summary>
		private bool? anonymousExecution;
		private IRegistryOperator registryOperator;

		public TelemetryPrivacyPolicy() : this(RegistryOperator.CurrentUser)
		{
		}

		public TelemetryPrivacyPolicy(IRegistryOperator registryOperator)
		{
			this.registryOperator = registryOperator;
		}

		public bool AnonymousExecution
		{
			get
			{
				if (!this.anonymousExecution.HasValue)
				{
					this.anonymousExecution = CheckIsAnonymousExecutionRequired();
				}
				return this.anonymousExecution.Value;
			}
		}

		private bool CheckIsAnonymousExecutionRequired()
		{
			object anonymousExecutionValue = registryOperator.GetValue(PrivacyPolicyRegistryKey, PrivacyPolicyRegistryValue);

			// If the key is not found true value is returned
			if (anonymousExecutionValue == null)
			{
				return true;
			}

			// A value of 1 gives true and any other integer, such as 0, gives false. A stored
			// value that is not a boxed int throws InvalidCastException.
			return (int)anonymousExecutionValue == 1;
		}
	}
}
