using System.Collections.Generic;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.WizardFramework;

namespace Telerik.VSX.WizardEngine
{
    /// <summary>
    /// Represents a page set whose pages exchange data through a common storage object.
    /// </summary>
    /// <typeparam name="TDataStorage">The type of the data exchange object.</typeparam>
    public class PageSet<TDataStorage> : Telerik.VSX.WizardEngine.Configuration.PageSet, IContainablePageSet where TDataStorage : IPageSetDataStorage
    {
        /// <summary>
        /// Created lazily on first access and then shared by every page added to this set.
        /// </summary>
        private TDataStorage commonStorage;

        /// <summary>
        /// An object of type <typeparamref name="TDataStorage"/>, used to exchange data between
        /// the pages.
        /// </summary>
        protected virtual TDataStorage CommonStorage
        {
            get
            {
                if(commonStorage == null)
                {
                    // The default factory returns the type's default value, so for a reference
                    // type this stays null and is rebuilt on every access until a subclass
                    // overrides it.
                    commonStorage = CreateCommonStorage();
                }
                return commonStorage;
            }
        }

        /// <summary>
        /// Sets the incoming and outgoing arguments for the scenario. This method cann be called multiple times.
        /// </summary>
        /// <param name="inputs">The arguments coming to the scenario.</param>
        /// <param name="outputs">The arguments going out from the scenario.</param>
        public void SetArguments(List<ArgumentInfo> inputs, List<ArgumentInfo> outputs)
        {
            this.Input = inputs;
            this.Output = outputs;
            // Input and Output are replaced, not merged; use PopulateArguments to append.
            CommonStorage.SetArguments(inputs, outputs);
        }

        /// <summary>
        /// Adds more input and output arguments. This method cann be called multiple times.
        /// </summary>
        public void PopulateArguments(List<ArgumentInfo> inputs, List<ArgumentInfo> outputs)
        {
            // Appends to the existing lists, so Input and Output must already be set, and the
            // storage is not told about the added arguments.
            this.Input.AddRange(inputs);
            this.Output.AddRange(outputs);
        }

        /// <summary>
        /// Creates the common storage for a page set.
        /// </summary>
        protected virtual TDataStorage CreateCommonStorage()
        {
            return default(TDataStorage);
        }

        /// <summary>
        /// Adds a new predefined page (page where we don't have to describe the UI from XML and
        /// we don't have to choose actions).
        /// </summary>
        /// <typeparam name="TPage">The type of the page.</typeparam>
        protected void AddNewPage<TPage>() where TPage : IPredefinedPageDef, new()
        {
            IPredefinedPageDef pageDef = new TPage();
            // Every predefined page shares the same storage instance, which is how pages exchange
            // data.
            pageDef.InitStorage(CommonStorage);
            base.Add(pageDef);
        }

        /// <summary>
        /// Adds a new predefined page (page where we don't have to describe the UI from XML and
        /// we don't have to choose actions).
        /// </summary>
        /// <typeparam name="TPage">The type of the page.</typeparam>
        protected void AddNewPage<TPage>(string title, string description) where TPage : IPredefinedPageDef, new()
        {
            IPredefinedPageDef pageDef = new TPage{
                Title = title, 
                Description = description
            };
            pageDef.InitStorage(CommonStorage);
            base.Add(pageDef);
        }

        /// <summary>
        /// Adds new page set where data source selection is relevant. These page sets have a self-sufficent
        /// behavior.
        /// </summary>
        protected void AddNewPageSet<TDataSourcePageSet>() where TDataSourcePageSet : IContainablePageSet, new()
        {
            TDataSourcePageSet pageSet = new TDataSourcePageSet();
            // The child set receives this set's argument lists, so it must be added after
            // SetArguments.
            pageSet.SetArguments(base.Input, base.Output);
            base.Add(pageSet);
        }
    }
}
