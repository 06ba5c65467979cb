namespace Telerik.VSX.Models
{
    /// <summary>
    /// An item listed by its display order.
    /// </summary>
    public interface IDisplayOrder
    {
        int DisplayOrder { get; }
    }
}
