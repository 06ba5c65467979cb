using System.Xml.Serialization;

namespace Telerik.VSX.NuGet.Models
{
	/// <summary>
	/// Represents the XML structure of remote repository.
	/// </summary>
	[XmlRoot("remoteRepository")]
	public class RemotePackagesRepository
	{
		/// <summary>
		/// Gets or sets the packages.
		/// </summary>
		/// <value>The packages.</value>
		[XmlElement("package")]
		public Package[] Packages { get; set; }

		/// <summary>
		/// Gets or sets the source.
		/// </summary>
		/// <value>The source.</value>
		[XmlAttribute("source")]
		public string Source { get; set; }
	}
}
