/*
 * Lets admins manage the images of a product, storing each image as a Base64 string in the
 * ProductImages table and keyed to a ProductId. The upload actions work with the Variations
 * controller's Index page. The POST upload returns there by redirect and passes model errors
 * through TempData, and the GET partials restore ViewData from TempData. Delete answers with the
 * refreshed image list partial rather than a redirect.
 */
using QuateVio.Areas.Property.Data.Products;
using QuateVio.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.Mvc;

namespace QuateVio.Areas.Property.Controllers.Products {

	[Authorize(Roles = "Admin")]
	public class ImagesController : Controller {

		private ApplicationDbContext _dbContext = new ApplicationDbContext();

		public ActionResult Index() {
			
			return View();
		}

		[ChildActionOnly]
		public ActionResult ImageList_Partial(string id) {
			ViewData = (ViewDataDictionary)TempData["ViewData"];

			var imageList = _dbContext.ProductImages.Where(i => i.ProductId == id).ToList();
			return PartialView(imageList);
		}

		public ActionResult ImageUpload_Partial(string id) {
			ViewData = (ViewDataDictionary)TempData["ViewData"];

			// Pre-sets ProductId so that the upload form posts back to the right product.
			var image = new ProductImage();
			image.ProductId = id;
			return PartialView(image);
		}

		[HttpPost]
		[ValidateAntiForgeryToken]
		
		public ActionResult ImageUpload_Partial(string id, IList<HttpPostedFileBase> imgFiles) {

			try {
				// If no files were posted, or the first entry is null, the request counts as an
				// empty upload.
				if(ModelState.IsValid && imgFiles != null && imgFiles[0]!=null) {
					var fileValidator = 0;
					// Every file is checked before any is read, so one bad extension rejects the
					// whole batch and nothing is stored.
					foreach(var img in imgFiles) {
						string extension = Path.GetExtension(img.FileName).ToLowerInvariant();
						if(ProductImage.Extensions.Contains(extension)) {
							fileValidator ++;

						} else {
							ModelState.AddModelError("ImageFileContent", "Accepted extensions .jpg,.jpeg,.png");
							TempData["viewdata"] = ViewData;
							return RedirectToAction("Index", "Variations", new { id = id });
						}
					}

					// The counter equals the file count only when every extension passed; for
					// example, three valid files give 3 == 3.
					if(fileValidator== imgFiles.Count) {
						// save
						foreach(var img in imgFiles) {
							var image = new ProductImage();
							image.ProductId = id;
							byte[] imageBytes;
							using(var reader = new BinaryReader(img.InputStream)) {
								imageBytes = reader.ReadBytes(img.ContentLength);
								string image_f = Convert.ToBase64String(imageBytes);

								// Each image gets a fresh GUID as its name, so duplicate uploads
								// of the same file become separate rows.
								image.ImageName = Guid.NewGuid().ToString();
								image.ImageFileContent = image_f;
								_dbContext.ProductImages.Add(image);
							}
						}
						// All images in the batch are added first and then written in this one
						// SaveChanges call.
						_dbContext.SaveChanges();

						TempData["viewdata"] = ViewData;
						return RedirectToAction("Index", "Variations", new { id = id });
					}

					
				} else {
					ModelState.AddModelError("ImageFileContent", "Please add Image file");
					TempData["viewdata"] = ViewData;
					return RedirectToAction("Index", "Variations", new { id = id });
				}



			} catch(Exception e) {
				return HttpNotFound("Error in sever : " + e.Message);
			}
			return RedirectToAction("Index", "Variations", new { id = id });
		}

		[HttpPost]
		[ValidateAntiForgeryToken]
		public ActionResult Delete(int id) {

			try {
				if(ModelState.IsValid) {
					ProductImage image = _dbContext.ProductImages.Where(i => i.Id == id).FirstOrDefault();
					if(image != null) {
						// The ProductId is captured before removal so that the remaining images of
						// the same product can be queried and re-rendered.
						string productId = image.ProductId;
						_dbContext.ProductImages.Remove(image);
						_dbContext.SaveChanges();
						var list = _dbContext.ProductImages.Where(i => i.ProductId == productId).ToList();
						return PartialView("ImageList_Partial", list);
					} else {
						return new HttpStatusCodeResult(HttpStatusCode.BadRequest, "Image does not exist");
					}
				} else {
					return new HttpStatusCodeResult(HttpStatusCode.BadRequest, "Image does not exist");
				}



			} catch {
				return View();
			}

		}

	}

}
