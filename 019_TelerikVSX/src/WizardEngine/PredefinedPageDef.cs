using System.Collections.Generic;
using Telerik.WizardFramework;
using Telerik.WizardFramework.Navigation;
using Telerik.WizardFramework.UI;

namespace Telerik.VSX.WizardEngine
{
    /// <summary>
    /// Represents a common base class for all predefined pages (pages created with code).
    /// </summary>
    /// <typeparam name="TDataStorage">The type of the object holding wizard data.</typeparam>
    /// <typeparam name="TUI">The type of the user interface.</typeparam>
    public class PredefinedPageDef<TDataStorage, TUI> : IPredefinedPageDef<TDataStorage, TUI>
        where TDataStorage : IPageSetDataStorage
        where TUI : IPredefinedPage<TDataStorage>, new()
    {
        private TDataStorage commonStorage;
        private bool isDataValid;
        private string errorString;
        private bool isVisible;

        /// <summary>
        /// Initializes a new instance of the <see cref="PredefinedPageDef{TDataStorage,TUI}"/> class.
        /// </summary>
        public PredefinedPageDef()
        {
            // Pages start valid and visible until a subclass or the UI says otherwise.
            isDataValid = true;
            isVisible = true;
        }

        /// <summary>
        /// Gets or sets the container (a page set, for example).
        /// </summary>
        /// <value>The container.</value>
        public IWizardItemContainer Container { get; set; }

        /// <summary>
        /// Gets the human readable title.
        /// </summary>
        /// <value>The title.</value>
        public string Title { get; set; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description { get; set; }

        /// <summary>
        /// Gets a value indicating whether the data in the page is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is data valid; otherwise, <c>false</c>.</value>
        public bool IsDataValid { get { return isDataValid; } set { isDataValid = value; } }

        /// <summary>
        /// Gets the error string.
        /// </summary>
        /// <value>The error string.</value>
        public string ErrorString { get { return errorString; } set { errorString = value; } }

        /// <summary>
        /// Gets a value indicating whether this page is visible.
        /// </summary>
        /// <value><c>true</c> the page is visible; otherwise, <c>false</c>.</value>
        public bool IsVisible { get { return isVisible; } set { isVisible = value; } }

        /// <summary>
        /// Gets the visibility condition.
        /// </summary>
        /// <value>The visibility condition.</value>
        public virtual ICondition VisibilityCondition { get { return null; } }

        /// <summary>
        /// The object holding wizard data.
        /// </summary>
        public TDataStorage CommonStorage { get { return commonStorage; } }

        IPageSetDataStorage IPredefinedPageDef.CommonStorage
        {
            get { return CommonStorage; }
        }

        /// <summary>
        /// The user interface.
        /// </summary>
        public TUI UI { get { return ui; } }

        IPredefinedPage IPredefinedPageDef.UI
        {
            get { return UI; }
        }
        
        /// <summary>
        /// Gets the actions.
        /// </summary>
        /// <value>The actions.</value>
        public virtual IList<IActionDef> Actions { get { return null; } }

        /// <summary>
        /// Initializes the specified gathered data.
        /// </summary>
        /// <param name="gatheredData">The gathered data.</param>
        public virtual void Init(IPropertyDataDictionary gatheredData)
        {
            
        }

        /// <summary>
        /// Initializes the object holding wizard data.
        /// </summary>
        /// <param name="commonStorage">The object holding wizard data.</param>
        public void InitStorage(TDataStorage commonStorage)
        {
            this.commonStorage = commonStorage;
        }

        /// <summary>
        /// Creates the user interface.
        /// </summary>
        public virtual void CreateUI()
        {
            // A new UI instance is created on every call and receives the storage set by
            // InitStorage, so InitStorage must be called first.
            ui = new TUI();
            ui.SetStorage(commonStorage);
        }

        void IPredefinedPageDef.InitStorage(IPageSetDataStorage commonStorage)
        {
            // Throws InvalidCastException if the storage belongs to a page set of a different
            // storage type.
            InitStorage((TDataStorage)commonStorage);
        }

        private TUI ui;
    }
}
