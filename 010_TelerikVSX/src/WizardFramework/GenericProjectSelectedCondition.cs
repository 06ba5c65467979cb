/*
 * Takes its project list keys from a semicolon-separated string supplied through SetProperty, and
 * splits that string anew on every read.
 */
using System.Collections.Generic;

namespace Telerik.VSX.WizardFramework
{
    /// <summary>
    /// This is a generic version of ProjectSelectedCondition which determines the project list argument keys during runtime.
    /// </summary>
    internal class GenericProjectSelectedCondition : ProjectSelectedCondition
    {
        internal const string ProjectListArgumentKeysPropertyName = "ProjectListArgumentKeys";

        private const char ProjectListArgumentKeysSeparator = ';';

        private string projectListArgumentKeysProperty = string.Empty;

        protected override List<string> ProjectListArgumentKeys
        {
            get
            {
                return this.GetProjectListArgumentKeys();
            }
        }

        /// <summary>
        /// Only the ProjectListArgumentKeys name is stored, compared case-sensitively. Other names
        /// are ignored, and a non-string value throws InvalidCastException.
        /// </summary>
        public override void SetProperty(string name, object value)
        {
            if (name.Equals(GenericProjectSelectedCondition.ProjectListArgumentKeysPropertyName))
            {
                projectListArgumentKeysProperty = (string)value;
            }
        }

        /// <summary>
        /// For example, "A;B" gives keys A and B, while the unset empty string gives one empty key.
        /// </summary>
        private List<string> GetProjectListArgumentKeys()
        {
            return new List<string>(projectListArgumentKeysProperty.Split(GenericProjectSelectedCondition.ProjectListArgumentKeysSeparator));
        }
    }
}
