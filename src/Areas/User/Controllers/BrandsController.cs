/*
 * Serves the brand pages. Index puts the brand list from UserBrandService into ViewBag.
 * GetProducts turns one brand's products into view models, each pairing a product with its first
 * variation, and drops products that have no variation.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using QuateVio.Areas.User.Data;
using QuateVio.Areas.User.Dto;
using QuateVio.Areas.User.Services;
using QuateVio.Areas.User.ViewModel;

namespace QuateVio.Areas.User.Controllers
{
    public class BrandsController : Controller
    {
        private readonly UserBrandService _service;

        /// <summary>
        /// Each controller instance builds its own service over a new BrandDAL.
        /// </summary>
        public BrandsController()
        {
            _service = new UserBrandService(new BrandDAL());
        }

        // GET
        public ActionResult Index()
        {
            ViewBag.brandList = _service.GetBrandsList();
            return View();
        }

        public ActionResult GetProducts(string id)
        {
            List<ProductDto> productsList =
                _service.GetProductsForBrand(id);
            List<UserProductViewModel> productList = new List<UserProductViewModel>();
            foreach (ProductDto product in productsList)
            {
                var productViewModel = new UserProductViewModel()
                {
                    Product = product,
                    Variation = product.ProductVariations.Take(1).FirstOrDefault()
                };

                if (productViewModel.Variation != null)
                {
                    productList.Add(productViewModel);
                }
            }
            // For example, 3 products where one has no variations leave 2 entries in
            // ViewBag.products.
            ViewBag.products = productList;
            return View();
        }
    }
}
