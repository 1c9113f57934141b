/*
 * Serves the home, about and contact pages, filling ViewBag with database-backed lists of newly
 * flagged categories, brands and products plus a random category selection for the landing page.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using QuateVio.Areas.Property.Data.Products;
using QuateVio.Models;


namespace QuateVio.Controllers
{
    public class HomeController : Controller
    {
        ApplicationDbContext _dbContext = ApplicationDbContext.Create();

        public ActionResult Index()
        {
            // Each list keeps only rows whose flag is true, and ToList runs the query here.
            ViewBag.Categories = _dbContext.Categories.Where(c=>c.NewCategoryIndicator == true).ToList();
            ViewBag.Brands = _dbContext.Brands.Where(b => b.NewBrandIndicator == true).ToList();
            ViewBag.Products = _dbContext.Products.Where(p => p.NewProductIndicator == true).ToList();
            // Ordering by a fresh Guid shuffles the categories so the six taken change between
            // requests; without ToList the query is deferred until something enumerates it.
            ViewBag.Carosel = _dbContext.Categories.OrderBy(r => Guid.NewGuid()).Take(6);

            return View();
        }

        public ActionResult About()
        {
            ViewBag.Message = "Your application description page.";

            return View();
        }

        public ActionResult Contact()
        {
            ViewBag.Message = "Your contact page.";

            return View();
        }
    }
}
