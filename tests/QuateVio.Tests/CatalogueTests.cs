using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using QuateVio.Areas.Property.Controllers.Products;
using QuateVio.Areas.Property.Data.Products;
using QuateVio.ViewModel;
using Xunit;

namespace QuateVio.Tests
{
    public class CatalogueTests : SiteTest
    {
        static string Error(ModelStateDictionary modelState, string key)
        {
            return modelState.ContainsKey(key) ? modelState[key].Errors.Single().ErrorMessage : null;
        }

        [Fact]
        public void BrandsAreCreatedEditedAndDeleted()
        {
            Assert.IsType<RedirectToRouteResult>(Admin(new BrandsController()).Create(new UploadedFile("acme.png"), new Brand { BrandName = "Acme" }));
            var brand = Db.Brands.Single();
            Assert.StartsWith("BRD-", brand.BrandId);
            Assert.Equal("aW1hZ2Ugb2YgYWNtZS5wbmc=", brand.ImageFileContent);

            Admin(new BrandsController()).Edit(brand.BrandId, new UploadedFile("new.JPG"), new Brand { BrandId = brand.BrandId, BrandName = "Acme Co" });
            Db.Entry(brand).Reload();
            Assert.Equal("Acme Co", brand.BrandName);
            Assert.Equal("aW1hZ2Ugb2YgbmV3LkpQRw==", brand.ImageFileContent);
            var brands = Admin(new BrandsController());
            Assert.IsType<ViewResult>(brands.Edit(brand.BrandId, null, Bind<Brand>(brands, "BrandId=" + brand.BrandId + "&BrandName=")));

            Admin(new BrandsController()).Delete(brand.BrandId);
            Assert.Empty(Db.Brands.AsNoTracking());
        }

        [Fact]
        public void CategoriesAreCreatedEditedAndDeleted()
        {
            Admin(new CategoriesController()).Create(new UploadedFile("shirts.jpeg"), new Category { CategoryName = "Shirts" });
            var category = Db.Categories.Single();
            Assert.Equal("Shirts", category.CategoryName);

            var categories = Admin(new CategoriesController());
            categories.Index();
            Assert.Equal("Shirts", ((List<Category>)categories.ViewBag.categoryList).Single().CategoryName);

            Admin(new CategoriesController()).Edit(category.CategoryId, null, new Category { CategoryId = category.CategoryId, CategoryName = "Tops" });
            Assert.Equal("Tops", Db.Categories.AsNoTracking().Single().CategoryName);
            categories = Admin(new CategoriesController());
            Assert.IsType<ViewResult>(categories.Edit(category.CategoryId, null, Bind<Category>(categories, "CategoryId=" + category.CategoryId + "&CategoryName=")));

            Admin(new CategoriesController()).Delete(category.CategoryId);
            Assert.Empty(Db.Categories.AsNoTracking());
        }

        [Theory]
        [InlineData("logo.gif", "Accepted extensions .jpg,.jpeg,.png")]
        [InlineData("logo", "Accepted extensions .jpg,.jpeg,.png")]
        [InlineData(null, "Please add Image file")]
        public void BrandAndCategoryImagesMustBePictures(string file, string error)
        {
            var upload = file == null ? null : new UploadedFile(file);
            var brands = Admin(new BrandsController());
            brands.Create(upload, new Brand { BrandName = "Acme" });
            var categories = Admin(new CategoriesController());
            categories.Create(upload, new Category { CategoryName = "Shirts" });

            foreach (var tempData in new[] { brands.TempData, categories.TempData })
                Assert.Equal(error, Error(((ViewDataDictionary)tempData["ViewData"]).ModelState, "ImageFileContent"));
            Assert.Equal("Acme", ((Brand)brands.TempData["brand"]).BrandName);
            Assert.Empty(Db.Brands);
            Assert.Empty(Db.Categories);

            var index = Admin(new BrandsController());
            index.TempData = brands.TempData;
            Assert.Equal(error, Error(((ViewResult)index.Index()).ViewData.ModelState, "ImageFileContent"));
        }

        [Fact]
        public void UnitsAreCreatedEditedAndDeletedAndAnInvalidOneComesBack()
        {
            var units = Admin(new UnitsController());
            units.Create(Bind<Unit>(units, "UnitName=Box&Description=A box"));
            var unit = Db.Units.AsNoTracking().Single();

            units = Admin(new UnitsController());
            units.Edit(unit.UnitId, Bind<Unit>(units, "UnitId=" + unit.UnitId + "&UnitName=Crate&Description=A crate"));
            Assert.Equal("Crate", Db.Units.AsNoTracking().Single().UnitName);

            units = Admin(new UnitsController());
            var invalid = Bind<Unit>(units, "UnitId=" + unit.UnitId + "&UnitName=&Description=Bare");
            Assert.Same(invalid, ((ViewResult)units.Edit(unit.UnitId, invalid)).Model);

            units = Admin(new UnitsController());
            units.Create(Bind<Unit>(units, "UnitName=&Description=Bare"));
            var index = Admin(new UnitsController());
            index.TempData = units.TempData;
            var form = (ViewResult)index.Index();
            Assert.Equal("Bare", ((Unit)form.Model).Description);
            Assert.Equal("Please enter the unit Name", Error(form.ViewData.ModelState, "UnitName"));
            Assert.Single(Db.Units);

            Assert.IsType<ViewResult>(Admin(new UnitsController()).Details(unit.UnitId));
            Admin(new UnitsController()).Delete(unit.UnitId);
            Assert.Empty(Db.Units);
        }

        [Fact]
        public void ProductsAreCreatedEditedAndDeleted()
        {
            var product = AddProduct("Seed");
            Admin(new ProductsController()).Create(new UploadedFile("tee.png"), new Product { ProductName = "Tee", ProductDescription = "Cotton", UnitId = product.UnitId, BrandId = product.BrandId });
            var tee = Db.Products.AsNoTracking().Single(p => p.ProductName == "Tee");
            Assert.Equal("BRD-Acme", tee.BrandId);

            var products = Admin(new ProductsController());
            products.Index();
            Assert.Equal(2, ((List<Product>)products.ViewBag.productlist).Count);
            Assert.Equal("Tee", ((Product)((ViewResult)Admin(new ProductsController()).Edit(tee.ProductId)).Model).ProductName);

            tee.ProductDescription = "Linen";
            Admin(new ProductsController()).Edit(tee.ProductId, null, tee);
            Assert.Equal("Linen", Db.Products.AsNoTracking().Single(p => p.ProductId == tee.ProductId).ProductDescription);
            products = Admin(new ProductsController());
            Assert.IsType<ViewResult>(products.Edit(tee.ProductId, null, Bind<Product>(products, "ProductId=" + tee.ProductId + "&ProductName=Tee&ProductDescription=&UnitId=1&BrandId=BRD-Acme")));
            Assert.IsType<ViewResult>(Admin(new ProductsController()).Details(tee.ProductId));

            Admin(new ProductsController()).Delete(tee.ProductId);
            Assert.Equal("Seed", Db.Products.AsNoTracking().Single().ProductName);
        }

        [Theory]
        [InlineData("tee.bmp", "Please select an Image file with extensions .jpg,.jpeg,.png")]
        [InlineData(null, "Please add an Image file")]
        public void ProductImagesMustBePictures(string file, string error)
        {
            var seed = AddProduct("Seed");
            var products = Admin(new ProductsController());
            var form = (ViewResult)products.Create(file == null ? null : new UploadedFile(file), new Product { ProductName = "Tee", ProductDescription = "Cotton", UnitId = seed.UnitId, BrandId = seed.BrandId });
            Assert.Equal("Tee", ((ProductViewModel)form.Model).Product.ProductName);
            Assert.Equal(error, Error(products.ModelState, "Product.ImageFileContent"));
            Assert.Single(Db.Products);
        }

        [Fact]
        public void CategoriesAreMappedToAProductAndRemoved()
        {
            AddProduct("Tee", categoryName: "Shirts");
            AddProduct("Polo", categoryName: "Tops");
            Admin(new ProductsController()).CategMap(new FormCollection { { "Product.ProductId", "PRD-Tee" }, { "CategoryId", "CTG-Tops" } });
            var map = (CategoryProductViewModel)((ViewResult)Admin(new ProductsController()).CategMap("PRD-Tee")).Model;
            Assert.Equal(new[] { "Shirts", "Tops" }, map.Product.Category.Select(c => c.CategoryName).OrderBy(n => n));

            Assert.IsType<RedirectToRouteResult>(Admin(new ProductsController()).DeleteCategMap("PRD-Tee", "CTG-Shirts"));
            map = (CategoryProductViewModel)((ViewResult)Admin(new ProductsController()).CategMap("PRD-Tee")).Model;
            Assert.Equal("Tops", map.Product.Category.Single().CategoryName);
            Assert.IsType<ViewResult>(Admin(new ProductsController()).DeleteCategMap("PRD-Tee", "CTG-Shirts"));
        }

        [Fact]
        public void VariationsAreCreatedEditedAndDeletedAndAnInvalidOneComesBack()
        {
            AddProduct("Tee", retailPrice: 0);
            var variations = Admin(new VariationsController());
            variations.Create(Bind<ProductVariation>(variations, "ProductId=PRD-Tee&ProductVariationName=Size&ProductVariationValue=S&RetailPrice=10&WholeSalePrice=8&Quantity=5&IsInStock=true"));
            variations = Admin(new VariationsController());
            variations.Create(Bind<ProductVariation>(variations, "ProductId=PRD-Tee&ProductVariationName=Size&ProductVariationValue=M&RetailPrice=11&WholeSalePrice=9&Quantity=5&IsInStock=true"));
            var small = Db.ProductVariations.AsNoTracking().Single(v => v.ProductVariationValue == "S");

            small.RetailPrice = 12;
            Admin(new VariationsController()).Edit(small.ProductVariationId, small);
            Assert.Equal(12, Db.ProductVariations.AsNoTracking().Single(v => v.ProductVariationId == small.ProductVariationId).RetailPrice);
            variations = Admin(new VariationsController());
            var wrong = Bind<ProductVariation>(variations, "ProductVariationId=" + small.ProductVariationId + "&ProductId=PRD-Tee&ProductVariationName=Size&ProductVariationValue=S&RetailPrice=abc&WholeSalePrice=8&Quantity=5");
            Assert.IsType<ViewResult>(variations.Edit(small.ProductVariationId, wrong));

            var list = (PartialViewResult)Admin(new VariationsController()).Delete(small.ProductVariationId, "PRD-Tee");
            Assert.Equal("M", ((List<ProductVariation>)list.Model).Single().ProductVariationValue);

            variations = Admin(new VariationsController());
            var back = (RedirectToRouteResult)variations.Create(Bind<ProductVariation>(variations, "ProductId=PRD-Tee&ProductVariationName=&ProductVariationValue=L&RetailPrice=abc"));
            var index = Admin(new VariationsController());
            index.TempData = variations.TempData;
            var form = (ViewResult)index.Index((string)back.RouteValues["id"]);
            Assert.Equal("M", ((List<ProductVariation>)form.ViewBag.variationList).Single().ProductVariationValue);
            Assert.Equal("L", ((ProductVariation)form.Model).ProductVariationValue);
            Assert.Equal("please enter a variation name", Error(form.ViewData.ModelState, "ProductVariationName"));
            Assert.Single(Db.ProductVariations);

            // shown once: the page and its image form keep nothing for the next visit
            var upload = Admin(new ImagesController());
            upload.TempData = index.TempData;
            upload.ImageUpload_Partial("PRD-Tee");
            var next = new NextRequest();
            index.TempData.Save(index.ControllerContext, next);
            Assert.Empty(next.TempData);
        }

        class NextRequest : ITempDataProvider
        {
            public IDictionary<string, object> TempData;
            public IDictionary<string, object> LoadTempData(ControllerContext context) => TempData;
            public void SaveTempData(ControllerContext context, IDictionary<string, object> values) { TempData = values; }
        }

        [Fact]
        public void SeveralImagesUploadAtOnceAndAreDeleted()
        {
            AddProduct("Tee");
            Admin(new ImagesController()).ImageUpload_Partial("PRD-Tee", new List<HttpPostedFileBase> { new UploadedFile("front.png"), new UploadedFile("back.jpg") });
            var images = Db.ProductImages.AsNoTracking().OrderBy(i => i.Id).ToList();
            Assert.Equal(2, images.Count);

            var list = (PartialViewResult)Admin(new ImagesController()).Delete(images[0].Id);
            Assert.Equal(images[1].Id, ((List<ProductImage>)list.Model).Single().Id);
        }

        [Fact]
        public void AnUploadWithOneImageOfAnotherKindSavesNone()
        {
            AddProduct("Tee");
            var images = Admin(new ImagesController());
            images.ImageUpload_Partial("PRD-Tee", new List<HttpPostedFileBase> { new UploadedFile("front.png"), new UploadedFile("back.gif") });
            Assert.Equal("Accepted extensions .jpg,.jpeg,.png", Error(((ViewDataDictionary)images.TempData["ViewData"]).ModelState, "ImageFileContent"));
            Assert.Empty(Db.ProductImages);
        }
    }
}
