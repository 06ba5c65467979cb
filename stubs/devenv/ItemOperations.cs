// Part of the Visual Studio stand-in: the item operations of the automation model
// (EnvDTE.ItemOperations). Navigate opens nothing: it records the address that Visual Studio
// would show in its browser window.
namespace DevEnv
{
    using System.Collections.Generic;
    using EnvDTE;

    public partial class Dte
    {
        private StandInItemOperations itemOperations;

        public StandInItemOperations StandInItemOperations
        {
            get { return this.itemOperations ?? (this.itemOperations = new StandInItemOperations(this)); }
        }

        public ItemOperations ItemOperations
        {
            get { return this.StandInItemOperations; }
        }
    }

    public partial class StandInItemOperations : ItemOperations
    {
        private readonly Dte dte;

        public StandInItemOperations(Dte dte)
        {
            this.dte = dte;
            this.Navigated = new List<string>();
        }

        /// <summary>
        /// Every address navigated to, in order.
        /// </summary>
        public List<string> Navigated { get; private set; }

        public DTE DTE
        {
            get { return this.dte; }
        }

        public DTE Parent
        {
            get { return this.dte; }
        }

        public Window Navigate(string URL, vsNavigateOptions Options)
        {
            lock (this.Navigated)
            {
                this.Navigated.Add(URL);
            }

            return null;
        }
    }
}
