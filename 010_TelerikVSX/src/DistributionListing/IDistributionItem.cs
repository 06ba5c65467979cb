using System.Collections.Generic;
using System.Reflection;
using Telerik.VSX.Internal.Assembly;

namespace Telerik.VSX.DistributionListing
{
    /// <summary>
    /// One assembly of a distribution, linked to the items it needs and to the items that need it.
    /// </summary>
    public interface IDistributionItem
    {
        /// <summary>
        /// Gets the assembly wrap.
        /// </summary>
        AssemblyWrap AssemblyWrap { get; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets the distribution the item belongs to.
        /// </summary>
        IDistribution Distribution { get; }

        /// <summary>
        /// Gets the references of the item that belong to the same distribution.
        /// </summary>
        IList<AssemblyName> DistributionWidePrerequisites { get; }

        /// <summary>
        /// Gets the items this item needs.
        /// </summary>
        IList<IDistributionItem> Providers { get; }

        /// <summary>
        /// Gets the items that need this item.
        /// </summary>
        IList<IDistributionItem> Consumers { get; }

        /// <summary>
        /// Checks whether this item references the given item.
        /// </summary>
        bool IsConsumerOf(IDistributionItem potentialProvider);
    }
}
