namespace Telerik.VSX.WebServices
{
    /// <summary>
    /// Tells what the vendor's services know of the current user.
    /// </summary>
    public interface IUserInfoService
    {
        /// <summary>
        /// The name of the user's country, or an empty string when the profile holds no known
        /// country.
        /// </summary>
        string GetUserCountry();
    }
}
