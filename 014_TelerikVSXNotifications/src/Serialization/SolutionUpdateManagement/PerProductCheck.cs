/*
 * A check record keyed by product code. Equals compares only Product and ignores LastChecked, so
 * List operations such as Contains find a product's record whatever its time.
 */
using System;
using System.Xml.Serialization;

namespace Telerik.VSX.Notifications.Serialization.SolutionUpdateManagement
{
    public class PerProductCheck : Check, IEquatable<PerProductCheck>
    {
        [XmlAttribute]
        public string Product { get; set; }

        public PerProductCheck()
        {
        }

        public PerProductCheck(string product, DateTime checkTime)
            : base(checkTime)
        {
            this.Product = product;
        }

        public bool Equals(PerProductCheck other)
        {
            return Product == other.Product;
        }
    }
}
