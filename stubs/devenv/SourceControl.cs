// Part of the Visual Studio stand-in: source control as Visual Studio reports it for a solution that is
// under none (EnvDTE.SourceControl, EnvDTE80.SourceControl2). No file is under source control, so none needs checking out.
namespace DevEnv
{
    using System;

    public partial class Dte
    {
        private StandInSourceControl sourceControl;

        EnvDTE.SourceControl EnvDTE.DTE.SourceControl
        {
            get { return this.sourceControl ?? (this.sourceControl = new StandInSourceControl(this)); }
        }

        EnvDTE.SourceControl EnvDTE80.DTE2.SourceControl
        {
            get { return ((EnvDTE.DTE)this).SourceControl; }
        }
    }

    public partial class StandInSourceControl : EnvDTE.SourceControl, EnvDTE80.SourceControl2
    {
        private readonly Dte dte;

        public StandInSourceControl(Dte dte)
        {
            this.dte = dte;
        }

        public EnvDTE.DTE DTE
        {
            get { return this.dte; }
        }

        public EnvDTE.DTE Parent
        {
            get { return this.dte; }
        }

        public bool IsItemUnderSCC(string ItemName)
        {
            return false;
        }

        public bool IsItemCheckedOut(string ItemName)
        {
            return false;
        }

        public bool CheckOutItem(string ItemName)
        {
            throw new InvalidOperationException(ItemName + " is not under source control.");
        }

        public bool CheckOutItems(ref object[] ItemNames)
        {
            throw new InvalidOperationException("No file is under source control.");
        }

        /// <summary>
        /// No item is bound to a source control provider.
        /// </summary>
        public EnvDTE80.SourceControlBindings GetBindings(string ItemPath)
        {
            return null;
        }
    }
}
