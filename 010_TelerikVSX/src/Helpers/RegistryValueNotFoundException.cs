/*
 * Exception for a missing registry value, with the three standard constructors passing message and
 * inner exception to Exception.
 */
using System;

namespace Telerik.VSX.Helpers
{
	public class RegistryValueNotFoundException : Exception
	{
		public RegistryValueNotFoundException()
			: base()
		{ }
		
		public RegistryValueNotFoundException(string message)
			: base(message)
		{ }

		public RegistryValueNotFoundException(string message, Exception innerException)
			: base(message, innerException)
		{ }
	}
}
