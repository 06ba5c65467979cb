using System.Collections.Generic;

namespace Telerik.VSX.WebServices
{
    /// <summary>
    /// The countries the user profile service refers to by number.
    /// </summary>
    public interface ICountryService
    {
        /// <summary>
        /// Country names by the number the profile service gives (ISO 3166-1 numeric).
        /// </summary>
        IDictionary<int, string> Countries { get; }

        /// <summary>
        /// True when the named country is a member of the European Union; case is ignored.
        /// </summary>
        bool CheckIsEUCountry(string country);
    }
}
