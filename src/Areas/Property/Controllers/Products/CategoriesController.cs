/*
 * Lets admins manage product categories, each stored with its image as a Base64 string in the
 * Categories table. Create and Index work as a post-redirect-get pair. Create either saves and
 * redirects, or records a model error, puts ViewData and the submitted category into TempData, and
 * redirects so that Index can restore them. Edit and Delete look up a row by its CategoryId
 * string, and the one context per controller is disposed along with it.
 */
using QuateVio.Areas.Property.Data.Products;
using QuateVio.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.Mvc;

namespace QuateVio.Areas.Property.Controllers.Products {

	[Authorize(Roles = "Admin")]
	public class CategoriesController : Controller {

		/// <summary>
		/// The context lives for the controller instance, so entities loaded in one action stay
		/// tracked until SaveChanges or Dispose.
		/// </summary>
		readonly ApplicationDbContext _dbContext = new ApplicationDbContext();

		public ActionResult Index() {

			// When Create redirected here after a failure, the submitted category and its model
			// errors come back from TempData; otherwise the form starts from an empty Category.
			Category category = (Category)TempData["category"] ?? new Category();
			ViewData = (ViewDataDictionary)TempData["ViewData"];
			
			ViewBag.categoryList = _dbContext.Categories.ToList();
			return View(category);
		}

		[ValidateAntiForgeryToken]
		public ActionResult Create(HttpPostedFileBase imgFile, Category category) {

			try {
				// Only a new category is saved: the posted CategoryId must be null, and both a
				// name and an uploaded file must be present.
				if(category.CategoryId==null && category.CategoryName != null && imgFile != null) {
					
					var categoryObj = new Category();
					// The extension is lowercased before lookup, so "Photo.JPG" gives ".jpg" and
					// passes if ProductImage.Extensions lists ".jpg".
					string extension = Path.GetExtension(imgFile.FileName).ToLowerInvariant();

					if(ProductImage.Extensions.Contains(extension)) {

						byte[] imageBytes= null;
						using(var reader = new BinaryReader(imgFile.InputStream)) {
							// The whole upload is read into memory by ContentLength and encoded as
							// Base64, so the stored text is about four thirds the file size.
							imageBytes = reader.ReadBytes(imgFile.ContentLength);
							string image = Convert.ToBase64String(imageBytes);

							// Keys are generated here rather than posted, as "CTG-" followed by a
							// 36-character GUID string.
							categoryObj.CategoryId = "CTG-" + Guid.NewGuid().ToString();
							categoryObj.CategoryName = category.CategoryName;
							categoryObj.ImageFileContent = image;

							_dbContext.Categories.Add(categoryObj);
							_dbContext.SaveChanges();
						}

						return RedirectToAction("Index");


					} else {
						ModelState.AddModelError("ImageFileContent", "Accepted extensions .jpg,.jpeg,.png");
						// ModelState lives inside ViewData, so copying ViewData carries the error
						// across the redirect for Index to restore.
						TempData["viewdata"] = ViewData;
						TempData["category"] = category;
						return RedirectToAction("Index");
					}

				} else {
					ModelState.AddModelError("ImageFileContent", "Please add Image file");
					TempData["viewdata"] = ViewData;
					TempData["category"] = category;
					return RedirectToAction("Index");
				}

			} catch(Exception e) {
				return HttpNotFound("Error in sever : " + e.Message);
			}
		
		}

		[HttpGet]
		public ActionResult Edit(string id) {
			var category =_dbContext.Categories.Where(c =>c.CategoryId == id).FirstOrDefault();

			return View(category);
		}

		[HttpPost]
		[ValidateAntiForgeryToken]
		public ActionResult Edit(string id, HttpPostedFileBase imgFile, Category category) {

			try {
				if(ModelState.IsValid) {

					var categoryObj = _dbContext.Categories.Where(c => c.CategoryId == id).FirstOrDefault();
					if(categoryObj != null) {
						// The name is changed on the tracked entity first and is saved only when
						// the SaveChanges below is reached.
						categoryObj.CategoryName = category.CategoryName;

						if(imgFile != null) {

							string extension = Path.GetExtension(imgFile.FileName).ToLowerInvariant();
							if(ProductImage.Extensions.Contains(extension)) {

								byte[] imageBytes;
								using(var reader = new BinaryReader(imgFile.InputStream)) {
									imageBytes = reader.ReadBytes(imgFile.ContentLength);
									string image = Convert.ToBase64String(imageBytes);
									categoryObj.ImageFileContent = image ?? categoryObj.ImageFileContent;
								}
							} else {
								ModelState.AddModelError("ImageFileContent", "Please select an Image file with extensions .jpg,.jpeg,.png");
								// This returns before SaveChanges, so the rename above is not
								// saved. The stored image is copied into the posted model so the
								// redisplayed form can still show it.
								category.ImageFileContent = categoryObj.ImageFileContent;
								return View(category);
							}

						}
						_dbContext.SaveChanges();
					} else {
						return Content("No such product : " + category.CategoryName);
					}
					return RedirectToAction("Edit", new { id = category.CategoryId });


				}
				return View(category);
			} catch {
				return View();
			}

		}

		[HttpPost]
		[ValidateAntiForgeryToken]
		public ActionResult Delete(string id) {

			// A category is removed only when the id matches an existing row; otherwise the
			// response is 400 Bad Request.
			if(ModelState.IsValid) {

				var category = _dbContext.Categories.Where(c => c.CategoryId == id).FirstOrDefault();

				if(category != null) {
					_dbContext.Categories.Remove(category);
					_dbContext.SaveChanges();
					return RedirectToAction("Index");
				} else {
					return new HttpStatusCodeResult(HttpStatusCode.BadRequest, "Product does not exist");
				}
			} else {
				return new HttpStatusCodeResult(HttpStatusCode.BadRequest, "Product does not exist");
			}

		}
        /// <summary>
        /// Disposing the controller releases the context created in the field initializer.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing) {
				_dbContext.Dispose();
			}
			base.Dispose(disposing);
		}
	}

}
