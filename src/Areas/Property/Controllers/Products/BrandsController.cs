/*
 * Lets administrators list, add, rename, re-image and delete brands, storing each brand's image as
 * a Base64 string in the database. Create checks the name and the upload. On a rejection it puts
 * the ViewData, with its ModelState errors, and the posted brand into TempData and redirects to
 * Index. Index reads a brand and a ViewData dictionary from TempData before rendering. Edit and
 * Delete look brands up by their string id, and the context is created per controller instance and
 * disposed with the controller.
 */
using QuateVio.Areas.Property.Data.Products;
using QuateVio.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.Mvc;

namespace QuateVio.Areas.Property.Controllers.Products
{
    /// <summary>
    /// Every action requires an authenticated user in the Admin role.
    /// </summary>
    [Authorize(Roles = "Admin")]
    public class BrandsController : Controller
    {
        /// <summary>
        /// Disposed in the Dispose override at the end of this class.
        /// </summary>
        private readonly ApplicationDbContext _dbContext = new ApplicationDbContext();

        public ActionResult Index()
        {
            // TempData values last only into the next request. When nothing is stored, a fresh
            // empty Brand backs the form.
            var brand = TempData["brand"] as Brand;
            if (brand == null)
            {
                brand = new Brand();
            }

            // Replaces this request's ViewData with the dictionary saved by Create, carrying its
            // ModelState errors over to this page.
            ViewData = TempData["ViewData"] as ViewDataDictionary;

            // The full brand list goes to the view alongside the form model.
            ViewBag.brandList = _dbContext.Brands.ToList();
            return View(brand);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Create(HttpPostedFileBase imgFile, Brand brand)
        {
            try
            {
                // A posted BrandId means the form is not for a new brand. That case and a missing
                // name are both reported under the image field with the image message.
                if (brand.BrandId == null && brand.BrandName != null)
                {
                    if (imgFile != null)
                    {

                        Brand newBrand = new Brand();


                        // The extension is lowercased, so for example Logo.PNG yields .png before
                        // it is compared against ProductImage.Extensions.
                        var fileExtension = System.IO.Path.GetExtension(imgFile.FileName).ToLowerInvariant();
                        if (ProductImage.Extensions.Contains(fileExtension))
                        {
                            using (var reader = new System.IO.BinaryReader(imgFile.InputStream))
                            {
                                // Reads ContentLength bytes from the upload stream and stores them
                                // Base64-encoded, so a 3000-byte file becomes a 4000-character
                                // string.
                                var img = reader.ReadBytes(imgFile.ContentLength);
                                string ImageFileContent = Convert.ToBase64String(img);

                                // The id is generated here as BRD- followed by a new GUID, so the
                                // client never supplies one for a new brand.
                                newBrand.BrandId = "BRD-" + Guid.NewGuid().ToString();
                                newBrand.BrandName = brand.BrandName;
                                newBrand.ImageFileContent = ImageFileContent;
                            }

                            _dbContext.Brands.Add(newBrand);
                            _dbContext.SaveChanges();

                            // Redirecting after the insert means a browser refresh requests Index
                            // again instead of posting the form again.
                            return RedirectToAction("Index");
                        }
                        else
                        {
                            ModelState.AddModelError("ImageFileContent", "Accepted extensions .jpg,.jpeg,.png");
                            // Saving ViewData keeps the ModelState error across the redirect, and
                            // saving the brand keeps the typed name.
                            TempData["viewdata"] = ViewData;
                            TempData["brand"] = brand;
                            return RedirectToAction("Index");
                        }

                    }
                    else
                    {
                        ModelState.AddModelError("ImageFileContent", "Please add Image file");
                        TempData["viewdata"] = ViewData;
                        TempData["brand"] = brand;
                        return RedirectToAction("Index");
                    }
                }

                else
                {
                    ModelState.AddModelError("ImageFileContent", "Please add Image file");
                    TempData["viewdata"] = ViewData;
                    TempData["brand"] = brand;
                    return RedirectToAction("Index");
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from the database, yields an HTTP 404 result whose
                // description carries the exception message.
                return HttpNotFound("Error in sever : " + ex.Message);
            }
        }


        [HttpGet]
        public ActionResult Edit(string id)
        {
            // FirstOrDefault yields null for an unknown id, and the view then receives a null
            // model.
            var brand = _dbContext.Brands.Where(b => b.BrandId == id).FirstOrDefault();
            return View(brand);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Edit(string id, HttpPostedFileBase imgFile, Brand brand)
        {
            try
            {
                // ModelState covers only the binding of id and brand, and the uploaded file is
                // checked separately below.
                if (ModelState.IsValid)
                {
                    var brandInDB = _dbContext.Brands.Where(b => b.BrandId == id).FirstOrDefault();
                    if (brandInDB != null)
                    {
                        // The name is changed on the tracked entity but is saved only if the image
                        // step below does not return early.
                        brandInDB.BrandName = brand.BrandName;
                        if (imgFile != null)
                        {
                            string ImageFileContent = null;
                            var fileExtension = System.IO.Path.GetExtension(imgFile.FileName).ToLowerInvariant();
                            if (ProductImage.Extensions.Contains(fileExtension))
                            {

                                using (var reader = new System.IO.BinaryReader(imgFile.InputStream))
                                {
                                    var img = reader.ReadBytes(imgFile.ContentLength);
                                    ImageFileContent = Convert.ToBase64String(img);
                                }

                                brandInDB.ImageFileContent = ImageFileContent ?? brandInDB.ImageFileContent;
                            }
                            else
                            {
                                ModelState.AddModelError("ImageFileContent", "Please select an Image file with extensions .jpg,.jpeg,.png");
                                // The posted brand has no image content, so the stored image is
                                // copied in for redisplay. Nothing is saved, because this return
                                // skips SaveChanges.
                                brand.ImageFileContent = brandInDB.ImageFileContent;
                                return View(brand);
                            }

                        }

                    }
                    else
                    {
                        return Content("No such product : " + brand.BrandName);
                    }

                    // Saves the new name and, if one was accepted, the new image in one call.
                    _dbContext.SaveChanges();
                    // Redirects to the GET Edit action using the posted BrandId.
                    return RedirectToAction("Edit", new { id = brand.BrandId });
                }


                return View(brand);
            }
            catch
            {
                // On any exception the view is rendered with no model.
                return View();
            }
        }


        [HttpPost]
        [ValidateAntiForgeryToken]

        public ActionResult Delete(string id)
        {
            // An invalid ModelState and an unknown id both return 400 with the same text.
            if (ModelState.IsValid)
            {
                var brand = _dbContext.Brands.Where(b => b.BrandId == id).FirstOrDefault();
                if (brand != null)
                {
                    // Remove only marks the entity as deleted, and the row is removed when
                    // SaveChanges runs.
                    _dbContext.Brands.Remove(brand);
                    _dbContext.SaveChanges();

                    return RedirectToAction("Index");
                }
                else
                {
                    return new HttpStatusCodeResult(HttpStatusCode.BadRequest, "Product does not exist");
                }
            }
            else
            {
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest, "Product does not exist");
            }
        }

        /// <summary>
        /// Disposes the per-controller context when MVC disposes the controller, then lets the base
        /// class release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _dbContext.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
