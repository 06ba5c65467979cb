/*
 * Declares the handler signature for DocumentConverting events, which receive
 * DocumentConvertingCancelEventArgs.
 */
namespace WinFormsConverter {
    public delegate void DocumentConverting(object sender, DocumentConvertingCancelEventArgs e);
}
