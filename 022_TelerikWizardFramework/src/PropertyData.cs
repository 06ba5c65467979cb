using System;

namespace Telerik.WizardFramework
{
    /// <summary>
    /// Represents a single data value together with its type.
    /// </summary>
    public class PropertyData : MarshalByRefObject
    {
        /// <summary>
        /// Both fields are set only in the constructor, so an instance never changes after
        /// creation.
        /// </summary>
        private Type type;
        private object value;

        /// <summary>
        /// Creates a new instance of the PropertyData class.
        /// </summary>
        /// <param name="value">The value represented by the new instance.</param>
        /// <param name="type">The type of the value represented by the new instance.</param>
        public PropertyData(object value, Type type)
        {
            this.value = value;
            this.type = type;
        }

        /// <summary>
        /// The type of data represented by this instance.
        /// </summary>
        public Type Type
        {
            get { return type; }
        }

        /// <summary>
        /// The value represented by this instance.
        /// </summary>
        public object Value
        {
            get { return value; }
        }

        /// <summary>
        /// Creates a new instance of the PropertyData class representing a value of type TDataType
        /// and initializes that instance with the <paramref name="value"/>.
        /// </summary>
        /// <typeparam name="TDataType">The type of the value to be represented by the new instance.</typeparam>
        /// <param name="value">The value to initialize the new instance with.</param>
        /// <returns>A new instance of the PropertyData class representing a value of type TDataType.</returns>
        public static PropertyData Create<TDataType>(TDataType value)
        {
            return new PropertyData(value, typeof(TDataType));
        }
    }
}
