/*
 * Gives administrators a dashboard of order counts by status and a page for choosing which
 * categories, brands and products carry the "new" flag. The GET Customize action loads all three
 * lists with flagged rows first. The posted form names the list it edits in Item and sends back
 * that list with its checkbox states. For the named list, the POST clears every stored flag, sets
 * the flag on the chosen ids and saves both changes in one SaveChanges. It then reloads all three
 * lists from the database, so the page shows what is stored.
 */
using QuateVio.Areas.Property.Data.ShoppingCart;
using QuateVio.Models;
using QuateVio.ViewModel;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace QuateVio.Areas.Property.Controllers
{
    /// <summary>
    /// Every action requires an authenticated user in the Admin role.
    /// </summary>
    [Authorize(Roles = "Admin")]
    public class AdminController : Controller
    {
        // GET: Property/Admin
        public ActionResult Index()
        {
            // Each count is a separate query against Orders, filtered by one status constant from
            // Order, and the three results reach the view through ViewBag.
            ViewBag.NewOrderCount = _dbContext.Orders.Where(o => o.status == Order.Ordered).Count();
            ViewBag.OrdersShippedCount = _dbContext.Orders.Where(o => o.status == Order.OutForDelivery).Count();
            ViewBag.OrdersDeliveredCount = _dbContext.Orders.Where(o => o.status == Order.Delivered).Count();
            return View();
        }

        /// <summary>
        /// The field initializer runs when the controller is constructed, so one context instance
        /// serves every action of that controller instance.
        /// </summary>
        private readonly ApplicationDbContext _dbContext = new ApplicationDbContext();

        public ActionResult Customize()
        {
            // OrderByDescending on a bool puts true rows before false ones, so the currently
            // flagged items appear at the top of each list.
            var viewmodel = new NewItemViewmodel
            {
                Categories = _dbContext.Categories.OrderByDescending(c => c.NewCategoryIndicator).ToList(),
                Brands = _dbContext.Brands.OrderByDescending(b => b.NewBrandIndicator).ToList(),
                Products = _dbContext.Products.OrderByDescending(p => p.NewProductIndicator).ToList()
            };
            return View(viewmodel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Customize(NewItemViewmodel model)
        {
            // A null or empty Item adds an error and skips all updates, while an unrecognised
            // value falls to default and changes nothing without any error.
            if (!String.IsNullOrEmpty(model.Item))
            {
                switch (model.Item)
                {
                    case "Category":
                        // Only entries whose checkbox came back true count, and they supply only
                        // ids, because the rows to change are loaded from the database below.
                        var selectedCategories = model.Categories.FindAll(c => c.NewCategoryIndicator);

                        // Accepts a count of 5 or 6. For example, 4 or 7 ticked boxes add the
                        // error and leave the stored flags untouched.
                        if (selectedCategories.Count >= 5 && selectedCategories.Count < 7)
                        {
                            //Resets all NewCategoryIndicator
                            var existingSelectedItems = _dbContext.Categories.Where(c => c.NewCategoryIndicator == true).ToList();
                            // Clearing before setting makes the new selection replace the old one.
                            // Items chosen both before and now are cleared and then set again, so
                            // their final tracked state is true.
                            existingSelectedItems.ForEach(c => c.NewCategoryIndicator = false);

                            // This is a deferred query over the posted list, and Entity Framework
                            // translates Contains over it into an IN filter on CategoryId.
                            var selectedItemsId = selectedCategories.Select(c => c.CategoryId);
                            var SelectedCategoriesInDb = _dbContext.Categories.Where(c => selectedItemsId.Contains(c.CategoryId)).ToList();
                            SelectedCategoriesInDb.ForEach(c => c.NewCategoryIndicator = true);

                            // One SaveChanges writes both the cleared flags and the newly set ones
                            // together.
                            _dbContext.SaveChanges();
                        }
                        else
                        {
                            ModelState.AddModelError("Item", "Please select 5 -10 items");
                        }
                        break;

                    case "Brand":
                        // Same clear-then-set sequence as the Category case, applied to Brands and
                        // NewBrandIndicator with the same 5-or-6 count rule.
                        var selectedBrands = model.Brands.FindAll(b => b.NewBrandIndicator);

                        if (selectedBrands.Count >= 5 && selectedBrands.Count < 7)
                        {
                            //Resets all NewBrandIndicator
                            var existingSelectedItems = _dbContext.Brands.Where(b => b.NewBrandIndicator == true).ToList();
                            existingSelectedItems.ForEach(b => b.NewBrandIndicator = false);

                            var selectedItemsId = selectedBrands.Select(b => b.BrandId);
                            var SelectedBrandsInDb = _dbContext.Brands.Where(b => selectedItemsId.Contains(b.BrandId)).ToList();
                            SelectedBrandsInDb.ForEach(b => b.NewBrandIndicator = true);

                            _dbContext.SaveChanges();
                        }
                        else
                        {
                            ModelState.AddModelError("Item", "Please select 5 -10 items");
                        }
                        break;

                    case "Product":
                        // Same clear-then-set sequence as the Category case, applied to Products
                        // and NewProductIndicator.
                        var selectedProducts = model.Products.FindAll(p => p.NewProductIndicator);
                        if (selectedProducts.Count >= 5 && selectedProducts.Count < 7)
                        {
                            //Resets all NewProductIndicator
                            var existingSelectedItems = _dbContext.Products.Where(p => p.NewProductIndicator == true).ToList();
                            existingSelectedItems.ForEach(p => p.NewProductIndicator = false);

                            var selectedItemsId = selectedProducts.Select(p => p.ProductId);
                            var SelectedProductsInDb = _dbContext.Products.Where(p => selectedItemsId.Contains(p.ProductId)).ToList();
                            SelectedProductsInDb.ForEach(p => p.NewProductIndicator = true);

                            _dbContext.SaveChanges();
                        }
                        else
                        {
                            ModelState.AddModelError("Item", "Please select 5 -10 items");
                        }
                        break;

                    default:
                        break;
                }
            }
            else
            {
                ModelState.AddModelError("Item", "Invalid Item");
            }

            // Reloads all three lists from the database whatever the outcome, replacing the posted
            // lists, so the page shows stored flags rather than the posted ticks.
            model.Categories = _dbContext.Categories.OrderByDescending(c => c.NewCategoryIndicator).ToList();
            model.Brands = _dbContext.Brands.OrderByDescending(b => b.NewBrandIndicator).ToList();
            model.Products = _dbContext.Products.OrderByDescending(p => p.NewProductIndicator).ToList();

            // The view is returned directly instead of redirecting, so any ModelState errors added
            // above reach the page.
            return View(model);
        }
    }
}
