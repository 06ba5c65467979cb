/*
 * Registers the assemblies that define this class, UnfoldFilesAction and WizardControlBase with
 * the shared TypeResolver instance, one SafeAddAssembly call each, in that order.
 */
using Telerik.VSX.Internal;
using Telerik.VSX.TextTemplating.Actions;
using Telerik.VSX.WizardEngine.Controls;
namespace Telerik.VSX.Controls
{
	public class BaseControlResolverPopulator
	{
		public static void PopulateControlResolver()
		{
			TypeResolver.Instance.SafeAddAssembly(typeof(BaseControlResolverPopulator).Assembly);
			TypeResolver.Instance.SafeAddAssembly(typeof(UnfoldFilesAction).Assembly);
			TypeResolver.Instance.SafeAddAssembly(typeof(WizardControlBase).Assembly);
		}
	}
}
