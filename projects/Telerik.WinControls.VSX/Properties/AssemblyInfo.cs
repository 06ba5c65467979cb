using System.Runtime.CompilerServices;

<<<<<<< HEAD
// The converter wizard and the tests use internal classes of the WinForms part.
[assembly: InternalsVisibleTo("WinFormsConverterUI")]
[assembly: InternalsVisibleTo("Tests")]
=======
// The converter wizard (020) works through the WinForms part's internal project wraps, wizard
// context, distribution searcher and settings.
[assembly: InternalsVisibleTo("WinFormsConverterUI")]
>>>>>>> main
