/*
 * Registers the User area's single route, so a URL such as User/Orders/Details/5 reaches that
 * controller and action, with the action defaulting to Index and the id optional.
 */
using System.Web.Mvc;

namespace QuateVio.Areas.User
{
    public class UserAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "User";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            context.MapRoute(
                "User_default",
                "User/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
