/*
 * Chooses how a distribution assembly row is displayed. Items whose description is longer than 750
 * characters get the long-description template, and other checkable distribution items get the
 * regular one.
 */
using Telerik.VSX.DistributionListing;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.VSX.ViewModels
{
    public class AssemblyTemplateSelector : DataTemplateSelector
    {
        public DataTemplate AssembliesTemplate { get; set; }
        public DataTemplate LongDescriptionAssembliesTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var checkableItem = item as CheckableItem<IDistributionItem>;

            if (checkableItem != null)
            {
                // A description of exactly 750 characters still gets AssembliesTemplate; 751 or
                // more switches to the long template.
                if (checkableItem.Item.Description.Length > 750)
                {
                    return LongDescriptionAssembliesTemplate;
                }
                else
                {
                    return AssembliesTemplate;
                }
            }

            // Anything that is not a CheckableItem<IDistributionItem> falls back to the default
            // DataTemplateSelector behaviour.
            return base.SelectTemplate(item, container);
        }
    }
}
