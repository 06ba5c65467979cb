// Stand-in for the vendor's WPF controls assembly: maps its XAML namespace onto the stand-in types.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
