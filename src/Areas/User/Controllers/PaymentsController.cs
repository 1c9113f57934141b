/*
 * Runs checkout for a signed-in user. The GET action lists the user's saved addresses. The POST
 * takes the chosen address id, reprices the cart, places the order and empties the cart; the
 * class-level Authorize covers both actions.
 */
using System.Web.Mvc;
using Microsoft.AspNet.Identity;
using QuateVio.Areas.User.Data;
using QuateVio.Areas.User.Services;

namespace QuateVio.Areas.User.Controllers
{
    [Authorize]
    public class PaymentsController : Controller
    {
        private readonly UserAddressService _addressService;
        private readonly UserCartService _cartService;
        private readonly UserOrderService _orderService;

        public PaymentsController()
        {
            _addressService = new UserAddressService(new AddressDAL());
            _cartService = new UserCartService(new CartDAL());
            _orderService = new UserOrderService(new OrderDAL());
        }

        public ActionResult SelectAddress()
        {
            ViewBag.addressList = _addressService.GetUserAddressList(User.Identity.GetUserId());
            return View();
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult SelectAddress(int id)
        {
            string userId = User.Identity.GetUserId();
            var address = _addressService.GetUserAddress(id, userId);
            var cartItems = _cartService.GetCartItemList(userId);
            // A missing address or a null or empty cart goes to Error before any order is written.
            if (address == null || cartItems == null || cartItems.Count == 0)
                return View("Error");

            // priced as Cart/Index prices them
            string role = User.IsInRole("RetailUser") ? "RetailUser" : "WholeSaleUser";
            decimal subtotal = 0;
            foreach (var cartItem in cartItems)
            {
                // Each cart item's Price is overwritten here, so NewOrder receives the recomputed
                // prices rather than stored ones; any user not in RetailUser is priced as
                // WholeSaleUser.
                cartItem.Price = cartItem.Product.GetPrice(role);
                subtotal += cartItem.Price * cartItem.Quantity;
            }
            // Adds 18% and rounds to a whole number with decimal.Round's default to-even rounding:
            // a subtotal of 250.50 becomes 250.50 + 45.09 = 295.59, then 296.
            decimal total = decimal.Round(subtotal + (subtotal * 18) / 100);

            // The && short-circuits, so the cart is deleted only after NewOrder succeeds; if
            // deletion then fails, the order stays but Error is shown.
            if (_orderService.NewOrder(userId, address, cartItems, total) && _cartService.DeleteCartItem(userId))
                return RedirectToAction("Index", "Orders");
            return View("Error");
        }
    }
}
