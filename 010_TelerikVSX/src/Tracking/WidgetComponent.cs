/*
 * Gives a widget component an identity based only on its name, compared without regard to letter
 * case, so instances can be compared or used as keys in hash-based collections.
 */
using System;
namespace Telerik.VSX.Tracking
{
     public class WidgetComponent : IEquatable<WidgetComponent>
    {
        public WidgetComponent(string name)
        {
            this.Name = name;
        }
        public string Name { get; private set; }

        /// <summary>
        /// A null argument gives false, and "Grid" equals "grid".
        /// </summary>
        public bool Equals(WidgetComponent other)
        {
            bool equals = false;
            if (other != null)
            {
                equals = this.Name.Equals(other.Name,System.StringComparison.InvariantCultureIgnoreCase);
            }
            return equals;
        }
        /// <summary>
        /// Any object that is not a WidgetComponent, including null, yields false.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool equals = false;
            if (obj is WidgetComponent)
            {
                equals = this.Equals(obj as WidgetComponent);
            }
            return equals;
        }
        /// <summary>
        /// Hashing the lowercased name gives "Grid" and "grid" the same hash, as their equality
        /// requires.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Name.ToLower().GetHashCode();
        }
    }
}
