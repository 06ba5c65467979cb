using System.Runtime.CompilerServices;

// The converter wizard (020) works through the WinForms part's internal project wraps, wizard
// context, distribution searcher and settings; the tests drive its wizards.
[assembly: InternalsVisibleTo("WinFormsConverterUI")]
[assembly: InternalsVisibleTo("Tests")]
