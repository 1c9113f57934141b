/*
 * Tests of the shop pages: category, brand and product listings, role-based prices, search and
 * typing suggestions. The constructor seeds four products. Linen Shirt is Acme in Shirts at 20
 * retail and 15 wholesale. Oxford Shirt is Bolt in Shirts at 30 and 22, and Runner is Bolt in
 * Shoes at 50 and 40. Draft is Acme in Shirts with no variation. Each test reads the controller's
 * ViewBag, view model or JSON and checks that Draft never shows up.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using QuateVio.Areas.User.Controllers;
using QuateVio.Areas.User.Dto;
using QuateVio.Areas.User.ViewModel;
using Xunit;

namespace QuateVio.Tests
{
    public class StorefrontTests : SiteTest
    {
        public StorefrontTests()
        {
            AddProduct("Linen Shirt", "Acme", "Shirts", 20, 15);
            AddProduct("Oxford Shirt", "Bolt", "Shirts", 30, 22);
            AddProduct("Runner", "Bolt", "Shoes", 50, 40);
            // A retail price of 0 gives Draft no variation, so every listing has to leave it out.
            AddProduct("Draft", "Acme", "Shirts", retailPrice: 0);
        }

        static List<string> Names(object products)
        {
            // Names are sorted so that the assertions do not depend on the order the query
            // returns.
            return ((List<UserProductViewModel>)products).Select(p => p.Product.ProductName).OrderBy(n => n).ToList();
        }

        [Fact]
        public void CategoriesListTheirProductsThatHaveAVariation()
        {
            var categories = new CategoriesController();
            categories.Index();
            Assert.Equal(new[] { "Shirts", "Shoes" }, ((List<CategoryDto>)categories.ViewBag.categoryList).Select(c => c.CategoryName).OrderBy(n => n));

            categories.GetProducts("CTG-Shirts");
            // Draft is also in Shirts but is expected to be missing, because it has no variation.
            Assert.Equal(new[] { "Linen Shirt", "Oxford Shirt" }, Names(categories.ViewBag.products));
        }

        [Fact]
        public void BrandsListTheirProductsThatHaveAVariation()
        {
            var brands = new BrandsController();
            brands.Index();
            Assert.Equal(new[] { "Acme", "Bolt" }, ((List<BrandDto>)brands.ViewBag.brandList).Select(b => b.BrandName).OrderBy(n => n));

            brands.GetProducts("BRD-Acme");
            // Acme owns Linen Shirt and Draft, so Single checks that only Linen Shirt is listed,
            // at its retail price of 20.
            var shirt = ((List<UserProductViewModel>)brands.ViewBag.products).Single();
            Assert.Equal("Linen Shirt", shirt.Product.ProductName);
            Assert.Equal(20, shirt.Variation.RetailPrice);
            brands.GetProducts("BRD-Bolt");
            Assert.Equal(new[] { "Oxford Shirt", "Runner" }, Names(brands.ViewBag.products));
        }

        [Fact]
        public void ProductsListsOnlyProductsThatHaveAVariation()
        {
            // With no user, As still gives the controller the ControllerContext it needs, as an
            // anonymous request.
            var products = As(new ProductsController());
            products.Index();
            Assert.Equal(new[] { "Linen Shirt", "Oxford Shirt", "Runner" }, ((List<ProductDto>)products.ViewBag.ProductList).Select(p => p.ProductName).OrderBy(n => n));
        }

        [Theory]
        [InlineData(null, 50)]
        [InlineData("RetailUser", 50)]
        [InlineData("WholeSaleUser", 40)]
        public void ProductPricesFollowTheRole(string role, float price)
        {
            // Runner costs 50 retail and 40 wholesale; anonymous visitors and RetailUser see 50,
            // and WholeSaleUser sees 40.
            var details = (UserProductViewModel)((ViewResult)As(new ProductsController(), role == null ? null : "sam", role).Details("PRD-Runner")).Model;
            Assert.Equal("Runner", details.Product.ProductName);
            Assert.Equal("Bolt", details.Product.BrandName);
            Assert.Equal("Piece", details.Product.UnitName);
            Assert.Equal(price, details.Variation.Price);

            int variationId = details.Variation.ProductVariationId;
            // A second controller with the same user asks for the variation alone, and its JSON
            // Price has to match the details page.
            var variation = As(new ProductsController(), role == null ? null : "sam", role).GetVariationDetails(variationId, "PRD-Runner");
            Assert.Equal(price, Json(variation, "Price"));
        }

        [Theory]
        [InlineData("PRD-Draft")]
        [InlineData("PRD-Unknown")]
        public void DetailsOfAProductWithoutAVariationGiveTheErrorPage(string id)
        {
            // Draft exists but has no variation, while PRD-Unknown does not exist at all; both
            // give the Error view.
            Assert.Equal("Error", ((ViewResult)As(new ProductsController()).Details(id)).ViewName);
        }

        [Theory]
        [InlineData("oxford", "Oxford Shirt")]
        [InlineData("ACME", "Linen Shirt")]
        [InlineData("shoe", "Runner")]
        public void SearchMatchesProductBrandOrCategoryWhateverTheCase(string key, string found)
        {
            var customer = As(new CustomerController());
            // Search redirects and leaves its matches in TempData["products"], which are copied
            // over by hand so that Products Index lists them as after the redirect. "ACME" matches
            // the brand Acme, which leaves only Linen Shirt once Draft is excluded.
            Assert.IsType<RedirectToRouteResult>(customer.Search(new FormCollection { { "SearchKey", key } }));
            var products = As(new ProductsController());
            products.TempData["products"] = customer.TempData["products"];
            products.Index();
            Assert.Equal(found, ((List<ProductDto>)products.ViewBag.ProductList).Single().ProductName);
        }

        [Fact]
        public void TypingSuggestsMatchingNames()
        {
            // "BOL" matches the brand name Bolt regardless of case. "shirt" matches two product
            // names and the category Shirts.
            var suggestions = (JsonResult)As(new CustomerController()).Index("BOL");
            Assert.Equal(new[] { "Bolt" }, (IEnumerable<string>)suggestions.Data);
            suggestions = (JsonResult)As(new CustomerController()).Index("shirt");
            Assert.Equal(new[] { "Linen Shirt", "Oxford Shirt", "Shirts" }, ((IEnumerable<string>)suggestions.Data).OrderBy(n => n));
        }
    }
}
