/*
 * Lets a signed-in user list their orders and view one, passing the current user's id to
 * UserOrderService on every call.
 */
using System.Web.Mvc;
using Microsoft.AspNet.Identity;
using QuateVio.Areas.User.Data;
using QuateVio.Areas.User.Services;

namespace QuateVio.Areas.User.Controllers
{
    [Authorize]
    public class OrdersController : Controller
    {
        private readonly UserOrderService _service;

        public OrdersController()
        {
            _service = new UserOrderService(new OrderDAL());
        }

        public ActionResult Index()
        {
            return View(_service.GetOrderList(User.Identity.GetUserId()));
        }

        public ActionResult Details(string id)
        {
            var order = _service.GetOrder(id, User.Identity.GetUserId());
            // When GetOrder returns null for this id and user, the Error view is shown and the
            // detail lines are never loaded.
            if (order == null)
                return View("Error");
            ViewBag.orderDetails = _service.GetOrderDetailsList(id, User.Identity.GetUserId());
            return View(order);
        }
    }
}
