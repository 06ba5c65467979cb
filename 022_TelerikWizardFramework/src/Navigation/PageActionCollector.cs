/*
 * Keeps each visited page's action list and serves one flattened list of all of them, rebuilt
 * lazily. Collect and Remove change the per-page lists and mark the cache dirty. CollectedActions
 * rebuilds the list on its next read by concatenating the lists in dictionary enumeration order,
 * skipping null lists and null actions.
 */
using System;
using System.Collections.Generic;

namespace Telerik.WizardFramework.Navigation
{
    public class PageActionCollector
    {
        private IList<IActionDef> collectedActions;
        private IDictionary<IWizardPageDef, IList<IActionDef>> rawActions;
        /// <summary>
        /// Starts dirty so that the first read builds the list, which is empty if nothing has been
        /// collected.
        /// </summary>
        private bool isDirty = true;

        public virtual IList<IActionDef> CollectedActions 
        {
            get
            {
                if (isDirty)
                {
                    collectedActions = GetMergedActions();
                    isDirty = false;
                }
                
                // The same list object is returned until the next Collect or Remove.
                return collectedActions;
            }
        }

        private IDictionary<IWizardPageDef, IList<IActionDef>> RawActions
        {
            get 
            {
                if (rawActions == null)
                    rawActions = new Dictionary<IWizardPageDef,IList<IActionDef>>();

                return rawActions;
            }
        }

        public virtual void Collect(IWizardPageDef page, IList<IActionDef> pageActions)
        {
            // Dictionary.Add throws when the same page is collected twice without a Remove in
            // between.
            RawActions.Add(page, pageActions);

            collectedActions = null;
            isDirty = true;
        }

        public virtual void Remove(IWizardPageDef page)
        {
            // An unknown page is reported with an exception instead of being ignored.
            if (!RawActions.ContainsKey(page))
                throw new ArgumentException("ActionCollector: Attempting to remove page that does not exist.");

            RawActions.Remove(page);
            collectedActions = null;
            isDirty = true;
        }

        private IList<IActionDef> GetMergedActions()
        {
            var mergedActions = new List<IActionDef>();

            foreach (var kvp in RawActions)
            {
                if (kvp.Value == null)
                    continue;

                foreach (var action in kvp.Value)
                {
                    if (action == null)
                        continue;

                    mergedActions.Add(action);
                }
            }

            return mergedActions;
        }
    }
}
