/*
 * Chooses the WPF data template for each entry of a mixed list: distribution tokens get
 * DistributionsTemplate, command view models get CommandsTemplate, and anything else falls back to
 * the default selector.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.VSX.DistributionListing.DistributionDiscovery;

namespace Telerik.VSX.ViewModels
{
    public class DistributionTemplateSelector : DataTemplateSelector
    {
        public DataTemplate DistributionsTemplate { get; set; }
        public DataTemplate CommandsTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is IDistributionToken)
            {
                return this.DistributionsTemplate;
            }
            else if (item is CommandViewModel)
            {
                return this.CommandsTemplate;
            }

            return base.SelectTemplate(item, container);
        }
    }
}
