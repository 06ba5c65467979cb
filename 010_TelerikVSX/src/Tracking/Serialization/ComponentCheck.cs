/*
 * Records when a product's component was last checked, stored as XML attributes. Equality and
 * hashing ignore case, so the pair can serve as a set or dictionary key.
 */
using System;
using System.Xml.Serialization;

namespace Telerik.VSX.Tracking.Serialization
{
    /// <summary>
    /// When a component of a product was last reported; two checks are equal when product and
    /// component match, ignoring case.
    /// </summary>
    public class ComponentCheck : Check, IEquatable<ComponentCheck>
    {
        /// <summary>
        /// XmlSerializer needs this parameterless constructor to rebuild instances.
        /// </summary>
        public ComponentCheck()
        {
        }

        public ComponentCheck(string productCode, string componentName)
        {
            this.ProductCode = productCode;
            this.ComponentName = componentName;
        }

        [XmlAttribute]
        public string ProductCode { get; set; }

        [XmlAttribute]
        public string ComponentName { get; set; }

        public bool Equals(ComponentCheck other)
        {
            // A null field equals only another null.
            return other != null
                && string.Equals(this.ProductCode, other.ProductCode, StringComparison.OrdinalIgnoreCase)
                && string.Equals(this.ComponentName, other.ComponentName, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as ComponentCheck);
        }

        public override int GetHashCode()
        {
            // Values are lowered with the invariant culture, so Grid and GRID hash alike. Null
            // hashes as empty, and because of the XOR, swapping product and component gives the
            // same hash.
            return (this.ProductCode ?? string.Empty).ToLowerInvariant().GetHashCode() ^ (this.ComponentName ?? string.Empty).ToLowerInvariant().GetHashCode();
        }
    }
}
