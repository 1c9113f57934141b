// Sign-in stand-in for ASP.NET Identity (not served here): the signed-in user's id is the name given at ~/Account/Login.
using System.Security.Principal;

namespace Microsoft.AspNet.Identity
{
    public static class IdentityExtensions
    {
        public static string GetUserId(this IIdentity identity)
        {
            return identity.IsAuthenticated ? identity.Name : null;
        }
    }
}
