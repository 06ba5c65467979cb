namespace Telerik.WinControls.VSX.Actions
{
    /// <summary>
    /// Used to perform the update references action.
    /// </summary>
    internal class AdvancedUpdateReferencesAction : Telerik.VSX.Actions.AdvancedUpdateReferencesAction
    {
        #region Abstract overrides

        /// <summary>
        /// Simple name of the main controls assembly, to be kept equal to the name used by the
        /// other actions.
        /// </summary>
        protected override string MainAssemblyShortName
        {
            get
            {
                return "Telerik.WinControls";
            }
        }

        #endregion
    }
}
