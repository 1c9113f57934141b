/*
 * Test base class that gives each test a fresh SQLite database and fake request plumbing for
 * controllers. The constructor makes a temporary folder and points the process-wide DataDirectory
 * value at it. It then builds the database from schema.sql and opens a context on it, and Dispose
 * undoes all of this in reverse. As and Admin wire a controller to a fake HttpContext carrying a
 * chosen principal, and Bind runs the MVC model binder against that controller. AddProduct seeds
 * catalogue rows with predictable ids. Parallel runs are switched off because DataDirectory is
 * shared by the whole AppDomain, so concurrent tests would overwrite each other's folder.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Security.Principal;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using QuateVio.Areas.Property.Data.Products;
using QuateVio.Models;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuateVio.Tests
{
    // Each test gets a database of its own, made from App_Data/schema.sql as the site makes it at start.
    public abstract class SiteTest : IDisposable
    {
        /// <summary>
        /// A new Guid in "N" format (32 hex digits, no dashes) makes the folder unique for each
        /// test instance.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "quatevio-" + Guid.NewGuid().ToString("N"));
        protected readonly ApplicationDbContext Db;

        protected SiteTest()
        {
            Directory.CreateDirectory(folder);
            // This has to be set before CreateDatabase and the context below, so that both resolve
            // DataDirectory to this test's folder.
            AppDomain.CurrentDomain.SetData("DataDirectory", folder);
            // The schema file is read from the test output directory.
            ApplicationDbContext.CreateDatabase(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql"));
            Db = new ApplicationDbContext();
        }

        public void Dispose()
        {
            Db.Dispose();
            // Pooled connections can keep the database file open, and an open file would make the
            // delete below fail.
            SQLiteConnection.ClearAllPools();
            Directory.Delete(folder, true);
        }

        // the controller as a request of this user in this role reaches it (no user: not signed in)
        protected T As<T>(T controller, string userName = null, string role = null) where T : Controller
        {
            // A row is added only when none exists, so calling As twice with the same name is
            // harmless and the signed-in name always has a matching ApplicationUser.
            if (userName != null && Db.Set<ApplicationUser>().Find(userName) == null)
            {
                Db.Set<ApplicationUser>().Add(new ApplicationUser { Id = userName });
                Db.SaveChanges();
            }
            // A null user gets an empty-name GenericIdentity, which reports IsAuthenticated as
            // false, and a null role gives no roles at all.
            var user = new GenericPrincipal(new GenericIdentity(userName ?? ""), role == null ? new string[0] : new[] { role });
            controller.ControllerContext = new ControllerContext(new FakeHttpContext { User = user }, new RouteData(), controller);
            return controller;
        }

        protected T Admin<T>(T controller) where T : Controller
        {
            return As(controller, "ann", "Admin");
        }

        // binds and validates form fields as MVC's model binder does for an action's parameter
        protected static T Bind<T>(Controller controller, string form)
        {
            // The form is URL-encoded, e.g. "Name=Tee&Price=3" gives the fields Name and Price.
            var fields = HttpUtility.ParseQueryString(form);
            // Validation errors go into the controller's own ModelState, so a test can check
            // IsValid afterwards; the controller needs a ControllerContext first, e.g. from As.
            var context = new ModelBindingContext
            {
                ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(T)),
                ModelState = controller.ModelState,
                ValueProvider = new NameValueCollectionValueProvider(fields, CultureInfo.InvariantCulture)
            };
            return (T)new DefaultModelBinder().BindModel(controller.ControllerContext, context);
        }

        protected static object Json(ActionResult result, string name)
        {
            // This throws InvalidCastException if the result is not a JsonResult, and returns null
            // when the data has no property of that name.
            var data = ((JsonResult)result).Data;
            return data.GetType().GetProperty(name)?.GetValue(data);
        }

        /// <summary>
        /// Ids take the prefixes PRD-, BRD- and CTG-, and a brand or category that already exists
        /// is found and reused. Two products with brand "Acme" therefore share the single row
        /// BRD-Acme.
        /// </summary>
        protected Product AddProduct(string name, string brandName = "Acme", string categoryName = null, float retailPrice = 10, float wholeSalePrice = 8)
        {
            var brand = Db.Brands.Find("BRD-" + brandName) ?? Db.Brands.Add(new Brand { BrandId = "BRD-" + brandName, BrandName = brandName });
            // This reuses the unit with key 1, or otherwise adds a unit named Piece.
            var unit = Db.Units.Find(1) ?? Db.Units.Add(new Unit { UnitName = "Piece", Description = "One piece" });
            var product = new Product { ProductId = "PRD-" + name, ProductName = name, ProductDescription = name, BrandId = brand.BrandId, Brand = brand, ProductUnit = unit, ImageFileContent = "aW1n" };
            if (categoryName != null)
                product.Category.Add(Db.Categories.Find("CTG-" + categoryName) ?? Db.Categories.Add(new Category { CategoryId = "CTG-" + categoryName, CategoryName = categoryName }));
            // A retail price of zero or less leaves the product with no variation; otherwise it
            // gets one in-stock variation (Size M, quantity 50).
            if (retailPrice > 0)
                product.ProductVariations = new System.Collections.Generic.List<ProductVariation> { new ProductVariation { ProductVariationName = "Size", ProductVariationValue = "M", RetailPrice = retailPrice, WholeSalePrice = wholeSalePrice, Quantity = 50, IsInStock = true } };
            Db.Products.Add(product);
            Db.SaveChanges();
            return product;
        }

        /// <summary>
        /// The file content is the ASCII text "image of " plus the name; for "a.png" that is 14
        /// bytes.
        /// </summary>
        protected class UploadedFile : HttpPostedFileBase
        {
            readonly string name;
            readonly byte[] content;
            public UploadedFile(string name) { this.name = name; content = Encoding.ASCII.GetBytes("image of " + name); }
            public override string FileName => name;
            public override int ContentLength => content.Length;
            /// <summary>
            /// Each access returns a new stream, so every reader starts at position 0.
            /// </summary>
            public override Stream InputStream => new MemoryStream(content);
        }

        /// <summary>
        /// Only these members are overridden; the other HttpContextBase members throw
        /// NotImplementedException from the base class.
        /// </summary>
        class FakeHttpContext : HttpContextBase
        {
            public override IPrincipal User { get; set; }
            public override IDictionary Items { get; } = new Hashtable();
            public override HttpResponseBase Response { get; } = new FakeResponse();
        }

        /// <summary>
        /// The cache members below exist because AuthorizeAttribute calls SetProxyMaxAge and
        /// AddValidationCallback when authorization succeeds. They do nothing here.
        /// </summary>
        class FakeResponse : HttpResponseBase
        {
            public override HttpCachePolicyBase Cache { get; } = new FakeCachePolicy();
        }

        class FakeCachePolicy : HttpCachePolicyBase
        {
            public override void SetProxyMaxAge(TimeSpan delta) { }
            public override void AddValidationCallback(HttpCacheValidateHandler handler, object data) { }
        }
    }
}
