/*
 * Assembly-level attribute that pairs a base type with the concrete type to instantiate for it;
 * VSActivator reads these pairs, and one assembly may declare many.
 */
using System;

namespace Telerik.VSX.Shell.Helpers
{
	[AttributeUsage(AttributeTargets.Assembly, Inherited = false, AllowMultiple = true)]
	public class ActivatedTypeAttribute : Attribute
	{
		public ActivatedTypeAttribute(Type baseType, Type inheritedType)
		{
			this.BaseType = baseType;
			this.InheritedType = inheritedType;
		}

		public Type BaseType { get; private set; }

		public Type InheritedType { get; private set; }
	}
}
