namespace Telerik.VSX.WizardEngine.Helpers
{
    /// <summary>
    /// Describes the product whose wizards run: its name, short code, icon and the message shown
    /// when a newer version is available.
    /// </summary>
    public abstract class ProductInfo
    {
        protected ProductInfo(string productName, string productCode, string productIcon, string updateAvailableMessageTitle, string updateAvailableMessage)
        {
            this.ProductName = productName;
            this.ProductCode = productCode;
            this.ProductIcon = productIcon;
            this.UpdateAvailableMessageTitle = updateAvailableMessageTitle;
            this.UpdateAvailableMessage = updateAvailableMessage;
        }

        public string ProductName { get; private set; }

        public string ProductCode { get; private set; }

        public string ProductIcon { get; private set; }

        public string UpdateAvailableMessageTitle { get; private set; }

        public string UpdateAvailableMessage { get; private set; }

        /// <summary>
        /// The name of the folder that holds the product's files in a solution.
        /// </summary>
        public virtual string SolutionDirectory
        {
            get { return this.ProductName; }
        }
    }
}
