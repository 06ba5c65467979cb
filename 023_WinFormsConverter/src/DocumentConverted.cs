/*
 * Declares the handler signature for DocumentConverted events, carrying
 * DocumentConvertedEventArgs.
 */
namespace WinFormsConverter {
    public delegate void DocumentConverted(object sender, DocumentConvertedEventArgs e);
}
