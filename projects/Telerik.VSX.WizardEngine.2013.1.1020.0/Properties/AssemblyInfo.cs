using System.Runtime.CompilerServices;

// The main extension assembly builds on this one's internal classes (010's reference view among them).
[assembly: InternalsVisibleTo("Telerik.VSX.2013.1.1020.0")]
[assembly: InternalsVisibleTo("Tests")]
