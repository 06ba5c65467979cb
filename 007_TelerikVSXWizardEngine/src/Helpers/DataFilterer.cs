using System.Collections.Generic;
using System.Linq;
using Telerik.WizardFramework;

namespace Telerik.VSX.WizardEngine.Helpers
{
    /// <summary>
    /// Picks from the collected data the values that a list of arguments asks for, and remembers
    /// the ones that are missing.
    /// </summary>
    public class DataFilterer
    {
        private readonly IPropertyDataDictionary data;
        private readonly List<string> missingKeys = new List<string>();

        public DataFilterer(IPropertyDataDictionary data)
        {
            this.data = data;
        }

        public bool HasErrors
        {
            get { return this.missingKeys.Count > 0; }
        }

        /// <summary>
        /// Keeps each argument's value under its collected-data name (Name); names absent from the
        /// data are recorded as missing.
        /// </summary>
        public IPropertyDataDictionary GetFilteredData(IList<IArgument> arguments)
        {
            this.missingKeys.Clear();
            IPropertyDataDictionary result = new PropertyDataDictionary();
            foreach (IArgument argument in arguments)
            {
                PropertyData value;
                if (this.data.TryGetValue(argument.Name, out value))
                {
                    result[argument.Name] = value;
                }
                else if (!this.missingKeys.Contains(argument.Name))
                {
                    this.missingKeys.Add(argument.Name);
                }
            }

            return result;
        }

        public string GetMissingDataKeysString(string separator)
        {
            return string.Join(separator, this.missingKeys.ToArray());
        }
    }
}
