/*
 * Registers the MVC area "Property" with one route. Because no default controller is given, a URL
 * must name one; for example, /Property/Products maps to Products.Index.
 */
using System.Web.Mvc;

namespace QuateVio.Areas.Property
{
    public class PropertyAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "Property";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            context.MapRoute(
                "Property_default",
                "Property/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
