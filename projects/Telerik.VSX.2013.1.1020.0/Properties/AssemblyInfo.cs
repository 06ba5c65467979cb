using System.Runtime.CompilerServices;

// The WinForms part derives from many internal classes of this assembly; the converter wizard and
// the tests use them too.
[assembly: InternalsVisibleTo("Telerik.WinControls.VSX")]
[assembly: InternalsVisibleTo("WinFormsConverterUI")]
[assembly: InternalsVisibleTo("Tests")]
