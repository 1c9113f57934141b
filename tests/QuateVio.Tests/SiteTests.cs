/*
 * Site-level tests: the home page's featured lists and carousel, the About and Contact messages,
 * and two rules applied across the site. Admin pages must require the Admin role, and
 * data-changing POST actions must carry an anti-forgery check. The filter tests collect filters
 * through the global FilterProviders and the same descriptors MVC would build, rather than through
 * requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using QuateVio.Areas.Property.Controllers;
using QuateVio.Areas.Property.Data.Products;
using QuateVio.Controllers;
using Xunit;

namespace QuateVio.Tests
{
    public class SiteTests : SiteTest
    {
        [Fact]
        public void HomeShowsTheFeaturedItemsAndACarousel()
        {
            // This makes eight products, each with its own brand and category: Tee0 to Tee7,
            // Brand0 to Brand7 and Category0 to Category7.
            for (int i = 0; i < 8; i++)
                AddProduct("Tee" + i, "Brand" + i, "Category" + i);
            // Only one category, one brand and one product are flagged as new, so each featured
            // list below must hold exactly that one.
            Db.Categories.Find("CTG-Category1").NewCategoryIndicator = true;
            Db.Brands.Find("BRD-Brand2").NewBrandIndicator = true;
            Db.Products.Find("PRD-Tee3").NewProductIndicator = true;
            Db.SaveChanges();

            var home = new HomeController();
            Assert.IsType<ViewResult>(home.Index());

            Assert.Equal("Category1", ((List<Category>)home.ViewBag.Categories).Single().CategoryName);
            Assert.Equal("Brand2", ((List<Brand>)home.ViewBag.Brands).Single().BrandName);
            Assert.Equal("Tee3", ((List<Product>)home.ViewBag.Products).Single().ProductName);
            // The carousel has to show six distinct categories taken from the eight.
            Assert.Equal(6, ((IEnumerable<Category>)home.ViewBag.Carosel).Select(c => c.CategoryId).Distinct().Count());
        }

        [Fact]
        public void AboutAndContactShowTheirMessage()
        {
            var home = new HomeController();
            home.About();
            Assert.Equal("Your application description page.", home.ViewBag.Message);
            home.Contact();
            Assert.Equal("Your contact page.", home.ViewBag.Message);
        }

        [Theory]
        [InlineData(null, false)]
        [InlineData("RetailUser", false)]
        [InlineData("WholeSaleUser", false)]
        [InlineData("Admin", true)]
        public void AdminPagesNeedTheAdminRole(string role, bool reached)
        {
            // A user name is given only when there is a role; a null role means no one is signed
            // in.
            var admin = As(new AdminController(), role == null ? null : "ann", role);
            var action = new ReflectedActionDescriptor(typeof(AdminController).GetMethod("Index"), "Index", new ReflectedControllerDescriptor(typeof(AdminController)));
            var context = new AuthorizationContext(admin.ControllerContext, action);

            // Every authorization filter runs against the context, and a filter that refuses sets
            // context.Result. For "RetailUser" a result is set, so the page is not reached.
            foreach (var filter in FilterProviders.Providers.GetFilters(admin.ControllerContext, action).Select(f => f.Instance).OfType<IAuthorizationFilter>())
                filter.OnAuthorization(context);

            Assert.Equal(reached, context.Result == null);
        }

        [Fact]
        public void PostsThatChangeDataCheckTheAntiForgeryToken()
        {
            // These POST actions are left out of the check by name, wherever they are declared.
            var readOnly = new[] { "Index", "Search", "GetVariationDetails", "Login", "LogOff" };
            // All methods across the site assembly that declare HttpPost themselves are counted,
            // because inherit is false; exactly 26 are expected.
            var posts = typeof(AdminController).Assembly.GetTypes().SelectMany(t => t.GetMethods()).Where(m => m.IsDefined(typeof(HttpPostAttribute), false) && !readOnly.Contains(m.Name)).ToList();
            Assert.Equal(26, posts.Count);
            foreach (var post in posts)
            {
                // Each declaring controller needs a parameterless constructor, and it is set up as
                // an admin so that it has a ControllerContext.
                var controller = Admin((Controller)Activator.CreateInstance(post.DeclaringType));
                var action = new ReflectedActionDescriptor(post, post.Name, new ReflectedControllerDescriptor(post.DeclaringType));
                // Exactly one anti-forgery filter must apply, whether it is placed on the method
                // or on the controller.
                Assert.Single(FilterProviders.Providers.GetFilters(controller.ControllerContext, action).Select(f => f.Instance).OfType<ValidateAntiForgeryTokenAttribute>());
            }
        }
    }
}
