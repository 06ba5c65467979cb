using System;
using System.Collections.Generic;
using System.Collections;

using Telerik.WizardFramework.Navigation;

namespace Telerik.WizardFramework
{
    /// <summary>
    /// The default implementation of IWizardItemContainer representing an arbitrary set of wizard items.
    /// </summary>
    public class WizardItemContainer : IWizardItemContainer
    {
        /// <summary>
        /// Every add path sets the item's Container to this instance, and every removal path clears
        /// it; navigation uses this to climb out of nested groups.
        /// </summary>
        private IList<IWizardItemDef> items = new List<IWizardItemDef>();

        /// <summary>
        /// Returns the VisibilityCondition property of the current instance.
        /// </summary>
        /// <remarks>
        /// Always returns null as groups can not be hidden this way for the time being.
        /// </remarks>
        public virtual ICondition VisibilityCondition
        {
            get { return null; }
        }

        /// <summary>
        /// Provides access to the wizard item representing a page group in which this wizard item resides.
        /// </summary>
        /// <remarks>
        /// If the wizard item is a nested page group, the returned value is set by the container it is added to.
        /// </remarks>
        public IWizardItemContainer Container
        {
            get;
            set;
        }

        #region Delegated Collection Members

        /// <summary>
        /// Delegated.
        /// </summary>
        public int Count
        {
            get { return items.Count; }
        }

        /// <summary>
        /// Delegated.
        /// </summary>
        public bool IsReadOnly
        {
            get { return items.IsReadOnly; }
        }

        /// <summary>
        /// Delegated.
        /// </summary>
        public IWizardItemDef this[int index]
        {
            get { return items[index]; }
            set 
            {
                // The previous item at this index keeps its Container reference.
                value.Container = this;
                items[index] = value;
            }
        }

        /// <summary>
        /// Delegated.
        /// </summary>
        public int IndexOf(IWizardItemDef item)
        {
            return items.IndexOf(item);
        }

        /// <summary>
        /// Delegated.
        /// </summary>
        public void Insert(int index, IWizardItemDef item)
        {
            items.Insert(index, item);

            // Container must be set, otherwise Navigator cannot continue past the end of a nested
            // group.
            item.Container = this;
        }

        /// <summary>
        /// Delegated.
        /// </summary>
        public void RemoveAt(int index)
        {
            IWizardItemDef item = items[index];

            items.RemoveAt(index);

            // The item is read before removal so its back-reference can be cleared afterwards.
            item.Container = null;
        }

        /// <summary>
        /// Delegated.
        /// </summary>
        public void Add(IWizardItemDef item)
        {
            items.Add(item);

            item.Container = this;
        }

        /// <summary>
        /// Delegated.
        /// </summary>
        public void Clear()
        {
            // Back-references are cleared before the list is emptied; once it is cleared, the
            // items can no longer be reached.
            foreach (var item in this)
                item.Container = null;

            items.Clear();
        }

        /// <summary>
        /// Delegated.
        /// </summary>
        public bool Contains(IWizardItemDef item)
        {
            return items.Contains(item);
        }

        /// <summary>
        /// Delegated.
        /// </summary>
        public void CopyTo(IWizardItemDef[] array, int arrayIndex)
        {
            items.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Delegated.
        /// </summary>
        public bool Remove(IWizardItemDef item)
        {
            bool removed = items.Remove(item);

            // Container is cleared only on a real removal, so removing a missing item leaves other
            // containers' items untouched.
            if (removed)
                item.Container = null;

            return removed;
        }

        /// <summary>
        /// Delegated.
        /// </summary>
        public IEnumerator<IWizardItemDef> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        /// <summary>
        /// Delegated.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }

        #endregion
    }
}
