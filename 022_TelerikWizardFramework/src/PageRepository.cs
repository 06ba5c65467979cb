/*
 * Caches one page object per page definition. It creates the object through the supplied
 * PageCreator delegate on the first request and returns that same instance afterwards.
 */
using System.Collections.Generic;

using Telerik.WizardFramework.UI;
using Telerik.WizardFramework.Navigation;

namespace Telerik.WizardFramework
{
    internal class PageRepository : IPageRepository
    {
        private PageCreator createPage;
        private IDictionary<IWizardPageDef, IWizardPage> pages = new Dictionary<IWizardPageDef, IWizardPage>();

        public PageRepository(PageCreator createPage)
        {
            this.createPage = createPage;
        }

        public IWizardPage GetPage(IWizardPageDef definition)
        {
            if (pages.ContainsKey(definition))
                return pages[definition];

            // Creation runs only on a cache miss; whatever the creator returns, null included, is
            // stored and returned for later requests.
            IWizardPage newPage = createPage(definition);

            pages[definition] = newPage;

            return newPage;
        }
    }
}
