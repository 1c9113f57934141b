/*
 * Serves the signed-in user's shopping cart. The Index page lists the items with a subtotal, 18%
 * tax and a rounded total, and anti-forgery-protected POST actions add, change or remove items,
 * answering with JSON or a redirect. Each action first calls userInfo to fill _userId, then passes
 * that id to the UserCartService that the constructor builds over CartDAL.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using QuateVio.Areas.User.Data;
using QuateVio.Areas.User.Dto.ShoppingCart;
using QuateVio.Areas.User.Services;
using Microsoft.AspNet.Identity;

namespace QuateVio.Areas.User.Controllers
{
    [Authorize]
    public class CartController : Controller
    {
        private readonly UserCartService _service;
        /// <summary>
        /// Null until userInfo runs for an authenticated user; each action reads it only after that
        /// call.
        /// </summary>
        private string _userId;

        public CartController()
        {
            _service = new UserCartService(new CartDAL());
        }

        // GET
        public ActionResult Index()
        {
            userInfo();
            List<CartItemDto> cartItems = _service.GetCartItemList(_userId);
            ViewBag.subtotal = 0;
            foreach (var cartItem in cartItems)
            {
                // Authenticated users not in RetailUser are priced as WholeSaleUser, and the price
                // found is written back onto the DTO for the view.
                var role = User.Identity.IsAuthenticated
                    ? User.IsInRole("RetailUser") ? "RetailUser" : "WholeSaleUser"
                    : null;
                cartItem.Price =
                    User.Identity.IsAuthenticated ? cartItem.Product.GetPrice(role) : cartItem.Product.RetailPrice;
                ViewBag.subtotal += cartItem.Price * cartItem.Quantity;
            }

            // Example: a subtotal of 250 gives tax 45 and total 295; decimal.Round with no digits
            // rounds to a whole number using banker's rounding, so 295.5 becomes 296.
            ViewBag.tax = (ViewBag.subtotal * 18) / 100;
            ViewBag.total = decimal.Round(ViewBag.subtotal + ViewBag.tax);
            return View(cartItems);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult AddToCart(FormCollection collection)
        {
            // int.Parse throws when cartQty or options is missing or not numeric, so a malformed
            // post fails before any limit check.
            int quantity = int.Parse(collection["cartQty"]);
            string productId = collection["Product.ProductId"].ToString();
            int options = Int32.Parse(collection["options"]);
            userInfo();
            if (quantity > 100)
            {
                return Json(new {Error = "Quantity Should not exceed 100"});
            }

            // Wholesale buyers need at least 12 units; exactly 12 passes.
            if (User.IsInRole("WholeSaleUser") && quantity < 12)
            {
                return Json(new {Error = "Quantity must be greater than 12"});
            }

            bool cartResult = _service.AddCartItem(productId, options, _userId, quantity);
            if (cartResult)
            {
                return Json(new
                    {Added = "Added", ItemsCount = _service.GetItemsCount(User.Identity.GetUserId())});
            }

            return Json(new {Error = "Internal server error"});
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult UpdateCartItem(int id, int quantity, int row)
        {
            userInfo();
            var cartItem = _service.GetCartItem(id, _userId);
            if (cartItem != null && quantity > 0)
            {
                // AddCartItem is reused with the new quantity for the item's product and
                // variation. The item is then re-read so the returned subtotal uses the stored
                // quantity, and the row index is echoed back for the client to locate the line.
                if (_service.AddCartItem(cartItem.ProductId, cartItem.ProductVariationId, _userId, quantity))
                {
                    cartItem = _service.GetCartItem(id, _userId);
                    var role = User.Identity.IsAuthenticated
                        ? User.IsInRole("RetailUser") ? "RetailUser" : "WholeSaleUser"
                        : null;
                    cartItem.Price =
                        User.Identity.IsAuthenticated ? cartItem.Product.GetPrice(role) : cartItem.Product.RetailPrice;

                    return Json(new {SubTotal = cartItem.Price * cartItem.Quantity, Order = row});
                }
            }

            return Json(new {Error = "Error"});
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteCartItem(int id)
        {
            userInfo();
            var cartItem = _service.GetCartItem(id, _userId);
            if (cartItem != null)
            {
                // Success redirects to the cart page; any failure, including an id not found for
                // this user, gets a JSON error.
                if (_service.DeleteCartItem(cartItem.ProductId, cartItem.ProductVariationId, _userId))
                {
                    return RedirectToAction("index");
                }
            }

            return Json(new {Error = "Error"});
        }

        /// <summary>
        /// Leaves _userId unchanged when no user is signed in; otherwise also calls CreateNewCart
        /// for that id on every request.
        /// </summary>
        private void userInfo()
        {
            if (User != null && User.Identity.IsAuthenticated)
            {
                _userId = User.Identity.GetUserId();
                _service.CreateNewCart(_userId);
            }
        }
    }
}
