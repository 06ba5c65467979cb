using System.Runtime.CompilerServices;

// The assemblies built on this one use its internal classes (project wraps, registry operator).
[assembly: InternalsVisibleTo("Telerik.VSX.WizardEngine.2013.1.1020.0")]
[assembly: InternalsVisibleTo("Telerik.VSX.2013.1.1020.0")]
[assembly: InternalsVisibleTo("Telerik.WinControls.VSX")]
[assembly: InternalsVisibleTo("WinFormsConverterUI")]
[assembly: InternalsVisibleTo("Tests")]
