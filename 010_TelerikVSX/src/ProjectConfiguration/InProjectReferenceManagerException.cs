/*
 * Carries the user-facing message when an in-project assembly update must stop.
 */
using System;

namespace Telerik.VSX.ProjectConfiguration
{
	internal class InProjectReferenceManagerException : Exception
	{
		public InProjectReferenceManagerException(string message)
			: base(message)
		{
		}
	}
}
