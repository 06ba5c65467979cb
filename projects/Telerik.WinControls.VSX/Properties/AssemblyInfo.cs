using System.Runtime.CompilerServices;

// The converter wizard and the tests use internal classes of the WinForms part.
[assembly: InternalsVisibleTo("WinFormsConverterUI")]
[assembly: InternalsVisibleTo("Tests")]
