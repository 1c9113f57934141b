// Sign-in stand-in for ASP.NET Identity: a user name and one role, over forms authentication; no password.
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using QuateVio.Models;

namespace QuateVio.Controllers
{
    public class AccountController : Controller
    {
        public static readonly string[] Roles = { "Admin", "RetailUser", "WholeSaleUser" };

        public ActionResult Login(string returnUrl)
        {
            ViewBag.ReturnUrl = returnUrl;
            return View();
        }

        [HttpPost]
        public ActionResult Login(string userName, string role, string returnUrl)
        {
            if (string.IsNullOrWhiteSpace(userName) || !Roles.Contains(role))
            {
                ModelState.AddModelError("", "Enter a user name and choose a role");
                ViewBag.ReturnUrl = returnUrl;
                return View();
            }
            using (var dbContext = ApplicationDbContext.Create())
            {
                if (dbContext.Set<ApplicationUser>().Find(userName) == null)
                {
                    dbContext.Set<ApplicationUser>().Add(new ApplicationUser { Id = userName });
                    dbContext.SaveChanges();
                }
            }
            var ticket = new FormsAuthenticationTicket(1, userName, DateTime.Now, DateTime.Now.AddHours(2), false, role);
            Response.Cookies.Add(new HttpCookie(FormsAuthentication.FormsCookieName, FormsAuthentication.Encrypt(ticket)));
            if (Url.IsLocalUrl(returnUrl))
                return Redirect(returnUrl);
            return RedirectToAction("Index", "Home");
        }

        [HttpPost]
        public ActionResult LogOff()
        {
            FormsAuthentication.SignOut();
            return RedirectToAction("Index", "Home");
        }
    }
}
