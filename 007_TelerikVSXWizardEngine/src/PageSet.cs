/*
 * Builds a wizard page set whose pages share one storage object of type TDataStorage, which the
 * CommonStorage getter obtains from CreateCommonStorage on first use. SetArguments records the
 * input and output argument lists and forwards them to that storage. The AddNewPage overloads
 * create a page, give it the shared storage, then add it, and AddNewPageSet gives a nested set
 * this set's Input and Output.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.VSX.WizardEngine.Helpers;

namespace Telerik.VSX.WizardEngine
{
    /// <summary>
    /// Container that can hold different kind of WizardItems
    /// </summary>
    public class PageSet<TDataStorage> : PageSet, IContainablePageSet
        where TDataStorage : IPageSetDataStorage
    {
        /// <summary>
        /// Backing field for CommonStorage; it keeps the storage once CreateCommonStorage has
        /// returned a non-null value.
        /// </summary>
        private TDataStorage commonStorage;

        protected virtual TDataStorage CommonStorage
        {
            get
            {
                if (commonStorage == null)
                    commonStorage = CreateCommonStorage();

                return commonStorage;
            }
        }

        
        public void SetArguments(List<ArgumentInfo> inputs, List<ArgumentInfo> outputs)
        {
            this.Input = inputs;
            this.Output = outputs;
            // Reading CommonStorage here creates the storage if no earlier call has done so.
            this.CommonStorage.SetArguments(inputs, outputs);
        }

        /// <summary>
        /// Appends to the existing Input and Output lists instead of replacing them, and unlike
        /// SetArguments does not pass the arguments on to the common storage.
        /// </summary>
        public void PopulateArguments(List<ArgumentInfo> inputs, List<ArgumentInfo> outputs)
        {
            this.Input.AddRange(inputs);
            this.Output.AddRange(outputs);
        }
        
        /// <summary>
        /// The base version returns default(TDataStorage); a subclass overrides it to supply the
        /// storage that AddNewPage hands to each page.
        /// </summary>
        protected virtual TDataStorage CreateCommonStorage()
        {
            return default(TDataStorage);
        }

        protected void AddNewPage<TPage>() where TPage : IPredefinedPageDef, new()
        {
            IPredefinedPageDef page = new TPage();
            page.InitStorage(this.CommonStorage);
            this.Add(page);
        }

        protected void AddNewPage<TPage>(string title, string description) where TPage : IPredefinedPageDef, new()
        {
            TPage page = new TPage {
                Title = title,
                Description = description
            };

            IPredefinedPageDef predefinedPage = (IPredefinedPageDef)page;
            predefinedPage.InitStorage(this.CommonStorage);
            this.Add(predefinedPage);
        }

        protected void AddNewPageSet<TDataSourcePageSet>()
        where TDataSourcePageSet : IContainablePageSet, new()
        {
            TDataSourcePageSet newPageSet = new TDataSourcePageSet();
            newPageSet.SetArguments(this.Input, this.Output);
            this.Add(newPageSet);
        }
    }
}
