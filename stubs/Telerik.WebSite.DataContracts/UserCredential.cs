// Stand-in for Telerik.WebSite.DataContracts.UserCredential of the vendor's website data
// contracts: a user's sign-in name and password.
namespace Telerik.WebSite.DataContracts
{
    public class UserCredential
    {
        public string Name { get; set; }

        public string Password { get; set; }
    }
}
