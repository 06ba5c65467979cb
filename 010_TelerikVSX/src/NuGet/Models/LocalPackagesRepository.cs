using System.Xml.Serialization;

namespace Telerik.VSX.NuGet.Models
{
	/// <summary>
	/// Represents the XML structure of repository.
	/// </summary>
	[XmlRoot("localRepository")]
	public class LocalPackagesRepository
	{
		/// <summary>
		/// Gets or sets the packages.
		/// </summary>
		/// <value>The packages.</value>
		[XmlElement("package")]
		public Package[] Packages { get; set; }

		/// <summary>
		/// Gets or sets the keyName.
		/// </summary>
		/// <value>The keyname.</value>
		[XmlAttribute("keyName")]
		public string KeyName { get; set; }

		/// <summary>
		/// Gets or sets the isPreunzipped.
		/// </summary>
		/// <value>The isPreunzipped.</value>
		[XmlAttribute("isPreunzipped")]
		public bool IsPreunzipped { get; set; }
	}
}
