// Stand-in for Telerik.WinControls.Localization.LocalizationProvider<T> of the vendor's WinForms core
// assembly: the provider of a control's texts, one current provider per kind of control.
using System;

namespace Telerik.WinControls.Localization
{
    public abstract class LocalizationProvider<T>
        where T : LocalizationProvider<T>
    {
        private static T currentProvider;

        /// <summary>
        /// The provider the controls ask for their texts; the kind's own (English) provider until
        /// another is set.
        /// </summary>
        public static T CurrentProvider
        {
            get
            {
                if (currentProvider == null)
                {
                    currentProvider = (T)Activator.CreateInstance(typeof(T));
                }

                return currentProvider;
            }
            set
            {
                currentProvider = value;
            }
        }

        public abstract string GetLocalizedString(string id);
    }
}
