/*
 * Handles admin-only management of products stored through the Entity Framework context: listing,
 * creating with an uploaded image, editing the description and image, deleting, and linking or
 * unlinking categories. Each request works on one context instance created with the controller and
 * released in Dispose, so every query and SaveChanges in an action goes through the same change
 * tracker. Uploaded images are checked by extension against ProductImage.Extensions, read whole
 * into memory and stored on the product as a Base64 string. When validation fails the form is
 * shown again, with its model rebuilt by Product.GetModel from the context and the posted product.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.Web;
using System.IO;
using System.Web.Mvc;
using QuateVio.Models;
using QuateVio.Areas.Property.Data.Products;
using QuateVio.ViewModel;
using AutoMapper;

namespace QuateVio.Areas.Property.Controllers.Products
{
    /// <summary>
    /// Every action, reads included, requires an authenticated user in the Admin role.
    /// </summary>
    [Authorize(Roles = "Admin")]
    public class ProductsController : Controller
    {
        #region database access variables
        /// <summary>
        /// One context per controller instance; MVC creates a controller for each request, so
        /// tracked entities do not outlive the request, and Dispose below releases the context.
        /// </summary>
        private readonly ApplicationDbContext _dbContext = ApplicationDbContext.Create();
        #endregion
        #region Controller Methods
        //
        // GET: /Products/

        public ActionResult Index()
        {
            //Bind Products list to ViewBag
            this.ViewBag.productlist = _dbContext.Products.ToList<Product>();
            return View();
        }
        //
        // GET: /Products/Details/5

        public ActionResult Details(string id)
        {
            return View();
        }
        //
        // GET: /Products/Create

        public ActionResult Create()
        {
            // Passing null as the product gives an empty form model; the POST path passes the
            // submitted product instead, so the user's input is kept.
            ProductViewModel productModel = Product.GetModel(_dbContext, null);
            return View(productModel);
        }

        //
        // POST: /Product/Create

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Create(HttpPostedFileBase imgFile, Product product)
        {
            try
            {
                // A product is saved only when no id is posted and both a name and an uploaded
                // file are present; any other combination goes to the else branch and gets the
                // "Please add an Image file" error.
                if (product.ProductId == null && product.ProductName != null && imgFile!=null)
                {
                    Product producttoadd = new Product();
                    //Validate the Image Extension
                    var fileExt = System.IO.Path.GetExtension(imgFile.FileName).ToLowerInvariant();
                    // The extension is lower-cased first, so "Photo.JPG" yields ".jpg" and
                    // matches; only the file name's extension is compared.
                    if (ProductImage.Extensions.Contains(fileExt))
                    {
                        using (var reader = new BinaryReader(imgFile.InputStream))
                        {
                            // ContentLength is the posted size, so the whole upload is read into
                            // one array; a 300 KB image becomes about 400 KB of Base64 text, since
                            // Base64 turns each 3 bytes into 4 characters.
                            byte[] imgData = reader.ReadBytes(imgFile.ContentLength);
                            //Base64 String encode the data
                            string imgDataBase64 = Convert.ToBase64String(imgData);

                            // The id is generated here and never taken from the form: "PRD-"
                            // followed by a new GUID in its default hyphenated form, 40 characters
                            // in all.
                            producttoadd.ProductId = "PRD-" + Guid.NewGuid().ToString();
                            // Only the fields listed here are copied from the bound product; any
                            // other posted properties are not saved.
                            producttoadd.ProductName = product.ProductName;
                            producttoadd.ProductDescription = product.ProductDescription;
                            producttoadd.UnitId = product.UnitId;
                            producttoadd.BrandId = product.BrandId;
                            producttoadd.ImageFileContent = imgDataBase64;

                            _dbContext.Products.Add(producttoadd);
                            // SaveChanges inserts the row, and the redirect that follows keeps a
                            // browser refresh from posting the form again.
                            _dbContext.SaveChanges();

                            return RedirectToAction("Index");
                        }
                    }
                    else
                    {
                        ModelState.AddModelError("Product.ImageFileContent", "Please select an Image file with extensions .jpg,.jpeg,.png");
                        // The submitted product goes back into the rebuilt model, so the entered
                        // values reappear beside the error.
                        ProductViewModel productModel = Product.GetModel(_dbContext, product);
                        return View(productModel);
                    }
                }
                else
                {
                    ModelState.AddModelError("Product.ImageFileContent", "Please add an Image file");
                    ProductViewModel productModel = Product.GetModel(_dbContext, product);
                    return View(productModel);
                }
            }
            catch (Exception ex)
            {
                // Any exception, database errors included, becomes a 404 result whose description
                // carries the exception message.
                return HttpNotFound("Error is sever : " + ex.Message);
            }
        }
        //
        // GET: /Products/Edit/5

        public ActionResult Edit(string id)
        {
            // Category, Brand and ProductUnit are loaded eagerly so the view can show them without
            // further queries; an unknown id gives a null model.
            Product product = _dbContext.Products.Include(c=>c.Category).Include(b=>b.Brand).Include(p=>p.ProductUnit)
                .Where(p => p.ProductId == id).FirstOrDefault();
            return View(product);
        }

        //
        // POST: /Products/Edit/5

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Edit(string id, HttpPostedFileBase imgFile, Product product)
        {
            try
            {
                // ModelState reflects the bound Product; if it is invalid, the posted product is
                // shown again with its errors.
                if (ModelState.IsValid)
                {
                    //Get the Product
                    Product productFromDb = _dbContext.Products.Where(p => p.ProductId == id).FirstOrDefault();
                    // Only the description and, optionally, the image are updated; other posted
                    // fields such as the name are not written back.
                    if (productFromDb != null)
                    {
                        productFromDb.ProductDescription = product.ProductDescription;

                        // With no file posted, the stored image stays as it is.
                        if (imgFile != null)
                        {
                            //Validate the Image Extension
                            var fileExt = System.IO.Path.GetExtension(imgFile.FileName).ToLowerInvariant();
                            if (ProductImage.Extensions.Contains(fileExt))
                            {
                                using (var reader = new BinaryReader(imgFile.InputStream))
                                {
                                    byte[] imgData = reader.ReadBytes(imgFile.ContentLength);
                                    //Base64 String encode the data
                                    string imgDataBase64 = Convert.ToBase64String(imgData);

                                    productFromDb.ImageFileContent = imgDataBase64 ?? productFromDb.ImageFileContent;
                                }
                            }
                            else
                            {
                                ModelState.AddModelError("ImageFileContent", "Please select an Image file with extensions .jpg,.jpeg,.png");
                                // The view gets the bound product, not the database one, so the
                                // stored image is copied into it to keep the image displayed next
                                // to the error.
                                product.ImageFileContent = productFromDb.ImageFileContent;
                                return View(product);
                            }
                        }
                    }
                    else
                    {
                        // A missing product returns plain text naming the posted product name, not
                        // an error status code.
                        return Content("No such product : "+ product.ProductName);
                    }
                    // Changes tracked on productFromDb are written only here, after the image
                    // branch has either passed or returned early.
                    _dbContext.SaveChanges();
                    // The redirect uses the posted ProductId, so the form must carry that value
                    // alongside the route id.
                    return RedirectToAction("Edit", new { id = product.ProductId });
                }
                return View(product);
            }
            catch
            {
                // Any exception renders the Edit view with no model.
                return View();
            }
        }

        //
        // POST: /Products/Delete/5

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Delete(string id)
        {
            if (ModelState.IsValid)
            {
                Product product = _dbContext.Products.Where(p => p.ProductId == id).FirstOrDefault();

                if (product != null)
                {
                    _dbContext.Products.Remove(product);
                    _dbContext.SaveChanges();
                    return RedirectToAction("Index");
                }
                else
                {
                    // An unknown id answers 400 rather than 404.
                    return new HttpStatusCodeResult(HttpStatusCode.BadRequest, "Product does not exist");
                }
            }
            else
            {
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest, "Product does not exist");
            }
        }
        #endregion 
        #region Performance
        /// <summary>
        /// Loads the product with its categories plus every category, so the view can list current
        /// links and offer categories to add.
        /// </summary>
        [HttpGet]
        public ActionResult CategMap(string id)
        {
            var Model = new CategoryProductViewModel();
            Model.Product = _dbContext.Products.Include(c => c.Category).Where(p => p.ProductId == id).FirstOrDefault();
            Model.Categories = _dbContext.Categories.ToList<Category>();
            return View(Model);
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult CategMap(FormCollection formCollection)
        {
            // Values are read by form field name: "Product.ProductId" from the product part of the
            // model and "CategoryId" from the selected category.
            string productId = formCollection["Product.ProductId"].ToString();
            string catId = formCollection["CategoryId"].ToString();
            Product product = _dbContext.Products.Where(p => p.ProductId == productId).FirstOrDefault();
            Category cat = _dbContext.Categories.Where(c => c.CategoryId == catId).FirstOrDefault();
            // Adding to the navigation collection creates the link, SaveChanges writes it, and the
            // redirect reloads the mapping page for the same product.
            product.Category.Add(cat);
            _dbContext.SaveChanges();
            return RedirectToAction("CategMap", new { id = productId });
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteCategMap(string ProductId, string CategoryId)
        {
            if (ModelState.IsValid)
            {
                // Category is included so Contains can test the loaded collection; Contains
                // compares references, which match because this context returns the same tracked
                // instance for the same key.
                Product product = _dbContext.Products.Include(c=>c.Category).Where(p => p.ProductId == ProductId).FirstOrDefault();

                Category cat = _dbContext.Categories.Where(c => c.CategoryId == CategoryId).FirstOrDefault();
                if (product != null && product.Category.Contains(cat))
                {
                    product.Category.Remove(cat);
                    _dbContext.SaveChanges();
                    return RedirectToAction("CategMap", new { id = ProductId });
                }
            }
            // When ModelState is invalid, the product is not found or the link does not exist, the
            // default view for this action is rendered with no model.
            return View();
        }
        #endregion
        protected override void Dispose(bool disposing)
        {
            // The context is released only on a real dispose, not during finalization.
            if (disposing)
            {
                _dbContext.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
