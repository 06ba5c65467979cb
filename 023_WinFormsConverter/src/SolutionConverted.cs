/*
 * Declares the handler signature for SolutionConverted events, carrying
 * SolutionConvertedEventArgs.
 */
namespace WinFormsConverter {
    public delegate void SolutionConverted(object sender, SolutionConvertedEventArgs e);
}
