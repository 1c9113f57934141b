/*
 * Admin-only MVC actions that add, edit, list and delete the variations of one product, with each
 * query scoped by the product's string id. Create follows post-redirect-get and always redirects
 * to Index. When validation fails, it first stashes the posted variation and the ViewData in
 * TempData so Index can redisplay them with their validation state. Edit and Delete look a
 * variation up by its numeric id and its product id together, so a variation is never reached
 * through another product's id. Delete answers with the refreshed list partial.
 */
using QuateVio.Areas.Property.Data.Products;
using QuateVio.Models;
using System;
using System.Linq;
using System.Net;
using System.Web.Mvc;

namespace QuateVio.Areas.Property.Controllers.Products
{
    [Authorize(Roles = "Admin")]
    public class VariationsController : Controller
    {
        /// <summary>
        /// One context per controller instance; every query and save in these actions goes through
        /// it.
        /// </summary>
        private readonly ApplicationDbContext _dbContext = new ApplicationDbContext();

        // GET: Property/Variations
        public ActionResult Index(string id)
        {
            // This is present only when Create just failed validation; otherwise a blank variation
            // already bound to this product is shown.
            object data = TempData["variation"];
            if (data == null)
            {
                data = new ProductVariation { ProductId = id };
            }
            var model = (ProductVariation)data;

            // Restores the ModelState errors carried over from Create. This must run before the
            // ViewBag write below, because replacing ViewData afterwards would discard that list.
            ViewData = (ViewDataDictionary)TempData["ViewData"] ?? new ViewDataDictionary();

            ViewBag.variationList = _dbContext.ProductVariations.Where(v => v.ProductId == id).ToList();

            return View(model);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Create(ProductVariation variation)
        {
            try
            {
                if (ModelState.IsValid && !String.IsNullOrEmpty(variation.ProductId))
                {
                    // The fresh entity copies only the editable fields, so ProductVariationId
                    // keeps its default and no posted key reaches the insert.
                    var productVariation = new ProductVariation
                    {
                        ProductId = variation.ProductId,
                        ProductVariationName = variation.ProductVariationName,
                        ProductVariationValue = variation.ProductVariationValue,
                        RetailPrice = variation.RetailPrice,
                        WholeSalePrice = variation.WholeSalePrice,
                        Quantity = variation.Quantity,
                        IsInStock = variation.IsInStock
                    };
                    _dbContext.ProductVariations.Add(productVariation);
                    _dbContext.SaveChanges();

                    return RedirectToAction("Index", new { id = variation.ProductId });
                }
                TempData["variation"] = variation;
                TempData["viewdata"] = ViewData;
                return RedirectToAction("Index", new { id = variation.ProductId });
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown by SaveChanges, becomes a 404 result
                // carrying the exception message.
                return HttpNotFound("Error in sever : " + ex.Message);
            }
        }

        public ActionResult Edit(int id, string productId)
        {
            // The result is null unless the id and the product match the same row; in that case
            // the view receives a null model.
            var variation = _dbContext.ProductVariations.Where(i => i.ProductVariationId == id && i.ProductId == productId)
                .FirstOrDefault();
            return View(variation);
        }


        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Edit(int id, ProductVariation variation)
        {
            try
            {
                // The route id must equal the posted id, and the lookup below also requires the
                // posted ProductId to match.
                if (ModelState.IsValid && id == variation.ProductVariationId)
                {
                    var dbVariation = _dbContext.ProductVariations
                        .Where(i => i.ProductVariationId == id && i.ProductId == variation.ProductId)
                        .FirstOrDefault();
                    if (dbVariation != null)
                    {
                        // Only the prices, quantity and stock flag change; the variation's name
                        // and value stay as stored.
                        dbVariation.RetailPrice = variation.RetailPrice;
                        dbVariation.WholeSalePrice = variation.WholeSalePrice;
                        dbVariation.Quantity = variation.Quantity;
                        dbVariation.IsInStock = variation.IsInStock;
                        _dbContext.SaveChanges();
                    }
                    else
                    {
                        return Content("No such existing variation,create a new one ");
                    }
                    return RedirectToAction("Index", new { id = variation.ProductId });
                }
                return View(variation);
            }
            catch
            {
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest, "Variation does not exist");
            }
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Delete(int id, string productId)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    var dbVariation = _dbContext.ProductVariations
                        .Where(i => i.ProductVariationId == id && i.ProductId == productId).FirstOrDefault();
                    if (dbVariation != null)
                    {
                        _dbContext.ProductVariations.Remove(dbVariation);
                        _dbContext.SaveChanges();

                        // Re-queries after SaveChanges so the returned partial lists only the
                        // variations that remain.
                        return PartialView("VariationList_Partial", _dbContext.ProductVariations.Where(v => v.ProductId == productId).ToList());
                    }
                    return new HttpStatusCodeResult(HttpStatusCode.BadRequest, "Variation does not exist");
                }
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest, "Variation does not exist");
            }
            catch
            {
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest, "Variation does not exist");
            }
        }

        /// <summary>
        /// Reachable only as a child action rendered from a view, not by a direct request.
        /// </summary>
        [ChildActionOnly]
        public ActionResult VariationList_Partial(string id)
        {
            var data = _dbContext.ProductVariations.Where(i => i.ProductId == id).ToList();
            return PartialView(data);
        }
    }
}
