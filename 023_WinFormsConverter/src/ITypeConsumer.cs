/*
 * Gives implementers a settable INodeProvider, so the provider can be assigned after construction.
 */
namespace WinFormsConverter {
    public interface ITypeConsumer {
        INodeProvider Provider { get; set; }
    }
}
