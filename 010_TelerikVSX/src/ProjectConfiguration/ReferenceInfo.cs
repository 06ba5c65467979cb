/*
 * Exposes a project reference's name and its assembly name, giving null when the reference has no
 * assembly wrap or the wrap is not valid.
 */
using Telerik.VSX.Internal.ProjectManagement;
using System.Reflection;

namespace Telerik.VSX.ProjectConfiguration
{
	internal class ReferenceInfo : IReferenceInfo
	{
		private ProjectAssemblyReferenceBase reference;

		public ReferenceInfo(ProjectAssemblyReferenceBase reference)
		{
			this.reference = reference;
		}

		public string ReferenceName
		{
			get
			{
				return reference.Name;
			}
		}

		public AssemblyName GetAssemblyName()
		{
			var assemblyWrap = reference.GetAssemblyReference();
			if (assemblyWrap == null)
			{
				return null;
			}

			if (!assemblyWrap.Valid)
			{
                return null;
			}

			return assemblyWrap.AssemblyName;
		}
	}
}
