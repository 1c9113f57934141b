/*
 * Public product listing and detail pages. Index shows the search results left in TempData, or all
 * products when there are none. Details and GetVariationDetails set each variation's Price from
 * the signed-in user's role.
 */
using QuateVio.Areas.User.Data;
using QuateVio.Areas.User.Services;
using QuateVio.Areas.User.ViewModel;
using System.Linq;
using System.Web.Mvc;

namespace QuateVio.Areas.User.Controllers
{
    public class ProductsController : Controller
    {
        private readonly UserProductService _service;
        public ProductsController()
        {
            _service = new UserProductService(new ProductDAL());
        }
        public ActionResult Index()
        {
            // Once TempData is read it is dropped after this request, so a refresh shows the full
            // list again.
            ViewBag.ProductList = TempData["products"] != null ? TempData["products"] : _service.GetProductsList();
            return View();
        }

        public ActionResult Details(string id)
        {
            var productDto = _service.GetProduct(id);
            var productViewModel = new UserProductViewModel
            {
                Product = productDto,
                Variation = productDto?.ProductVariations.Take(1).FirstOrDefault()
            };
            if (productViewModel.Variation == null)
                return View("Error");
            // An authenticated user in RetailUser keeps that role, any other authenticated user
            // counts as WholeSaleUser, and anonymous users get RetailPrice directly. The first
            // variation is the one shown initially, and a missing product or a product with no
            // variations gives the Error view.
            string UserRole = User.Identity.IsAuthenticated ? User.IsInRole("RetailUser") ? "RetailUser" : "WholeSaleUser" : "RetailUser";
            productViewModel.Variation.Price = User.Identity.IsAuthenticated ? productViewModel.Variation.GetPrice(UserRole) : productViewModel.Variation.RetailPrice;
            return View(productViewModel);
        }

        [HttpPost]
        public ActionResult GetVariationDetails(int variationId, string productId)
        {
            var variation = _service.GetVariationDetails(variationId, productId);
            // The role stays null for anonymous users, but that branch uses RetailPrice and never
            // calls GetPrice.
            string UserRole = User.Identity.IsAuthenticated ? User.IsInRole("RetailUser") ? "RetailUser" : "WholeSaleUser" : null;
            variation.Price = User.Identity.IsAuthenticated ? variation.GetPrice(UserRole) : variation.RetailPrice;
            return Json(variation);
        }
    }
}
