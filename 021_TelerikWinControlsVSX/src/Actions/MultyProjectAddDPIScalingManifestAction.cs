/*
 * Applies AddDPIScalingManifestAction through MultiProjectActionBase, adding no members.
 */
using Telerik.VSX.Actions;
using Telerik.VSX.Internal.ProjectManagement;

namespace Telerik.WinControls.VSX.Actions
{
    class MultyProjectAddDPIScalingManifestAction : MultiProjectActionBase<AddDPIScalingManifestAction>
    {
    }
}
