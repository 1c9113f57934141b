// Sign-in stand-in for ASP.NET Identity: the role chosen at ~/Account/Login rides in the forms ticket and reaches User.IsInRole.
using System;
using System.Security.Principal;
using System.Web.Security;

namespace QuateVio
{
    public partial class MvcApplication
    {
        protected void Application_PostAuthenticateRequest(object sender, EventArgs e)
        {
            var identity = Context.User == null ? null : Context.User.Identity as FormsIdentity;
            if (identity != null)
                Context.User = new GenericPrincipal(identity, new[] { identity.Ticket.UserData });
        }
    }
}
