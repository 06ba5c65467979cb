// Part of the Visual Studio stand-in: the Properties/Property collections of the automation model
// (EnvDTE) for projects, project items and configurations.
namespace DevEnv
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using EnvDTE;

    /// <summary>
    /// Named properties whose values are read (and written) through delegates over the real files.
    /// </summary>
    public partial class PropertyBag : Properties
    {
        private readonly List<StandInProperty> properties = new List<StandInProperty>();

        public PropertyBag(DTE dte, object parent)
        {
            this.DTE = dte;
            this.Parent = parent;
        }

        public DTE DTE { get; private set; }

        public object Parent { get; private set; }

        public int Count
        {
            get { return this.properties.Count; }
        }

        public PropertyBag Add(string name, Func<object> get, Action<object> set = null)
        {
            this.properties.Add(new StandInProperty(this, name, get, set));
            return this;
        }

        /// <summary>
        /// By name or by 1-based index; throws ArgumentException for an unknown name, as Visual Studio does.
        /// </summary>
        public Property Item(object index)
        {
            if (index is int)
            {
                return this.properties[(int)index - 1];
            }

            var property = this.properties.FirstOrDefault(p => p.Name == (string)index);
            if (property == null)
            {
                throw new ArgumentException("No property named " + index);
            }
            return property;
        }

        public IEnumerator GetEnumerator()
        {
            return this.properties.GetEnumerator();
        }
    }

    public partial class StandInProperty : Property
    {
        private readonly Func<object> get;
        private readonly Action<object> set;

        public StandInProperty(PropertyBag collection, string name, Func<object> get, Action<object> set)
        {
            this.Collection = collection;
            this.Name = name;
            this.get = get;
            this.set = set;
        }

        public string Name { get; private set; }

        public Properties Collection { get; private set; }

        public Properties Parent
        {
            get { return this.Collection; }
        }

        public DTE DTE
        {
            get { return this.Collection.DTE; }
        }

        public object Value
        {
            get
            {
                return this.get();
            }
            set
            {
                if (this.set == null)
                {
                    throw new InvalidOperationException("Property " + this.Name + " is read-only.");
                }
                this.set(value);
            }
        }
    }
}
