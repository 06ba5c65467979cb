using System.Xml.Serialization;

namespace Telerik.VSX.NuGet.Models
{
	/// <summary>
	/// Represents the XML structure of NuGet package.
	/// </summary>
	public class Package
	{
		/// <summary>
		/// Gets or sets the id.
		/// </summary>
		/// <value>The id.</value>
		[XmlAttribute("id")]
		public string Id { get; set; }

		/// <summary>
		/// Gets or sets the version.
		/// </summary>
		/// <value>The version.</value>
		[XmlAttribute("version")]
		public string Version { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether assembly references are skipped.
		/// </summary>
		/// <value><c>true</c> if assembly references are skipped; otherwise, <c>false</c>.</value>
		[XmlAttribute("skipAssemblyReferences")]
		public bool SkipAssemblyReferences { get; set; }
	}
}
