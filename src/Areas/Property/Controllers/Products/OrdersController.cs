/*
 * Lets admins list customer orders, view one order with its details, and change its status.
 * Details builds a five-entry status dropdown with the current status selected. UpdateStatus maps
 * the posted display text back to an Order constant through getStatus, then stamps the matching
 * date through getStatusDate before saving.
 */
using QuateVio.Areas.Property.Data.ShoppingCart;
using QuateVio.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace QuateVio.Areas.Property.Controllers.Products {

	[Authorize(Roles = "Admin")]
	public class OrdersController : Controller {

		readonly ApplicationDbContext _dbContext = new ApplicationDbContext();
		// GET: Order
		public ActionResult Index() {

			// Newest orders come first, and the query is deferred, so it runs only when the view
			// enumerates it.
			var orders = _dbContext.Orders.OrderByDescending(o => o.OrderDate);
			return View(orders);
		}
		
		public ActionResult Details(string id) {

			// Include loads the OrderDetails collection in the same query, so the view can show
			// line items without further lookups.
			var order = _dbContext.Orders.Include(O => O.OrderDetails).Where(O => O.OrderId == id).FirstOrDefault();

			// Each Text here is the same string that getStatus accepts, so the selected option
			// posts back as text that maps to an Order constant.
			var statusList = new List<SelectListItem> {
				new SelectListItem {
					Text = "Ordered",
					Value = Order.Ordered,
					Selected = order.status == Order.Ordered
				},
				new SelectListItem {
					Text = "Confirmed",
					Value = Order.OrderConfirmed,
					Selected = order.status == Order.OrderConfirmed
				},

				new SelectListItem {
					Text = "Out for Delivery",
					Value = Order.OutForDelivery,
					Selected = order.status == Order.OutForDelivery
				},

				new SelectListItem {
					Text = "Delivered",
					Value = Order.Delivered,
					Selected = order.status == Order.Delivered
				},

				new SelectListItem {
					Text = "Rejected",
					Value = Order.Rejected,
					Selected= order.status == Order.Rejected
				}
			};

			ViewBag.statusList = statusList;
			return View(order);
		}

		[HttpPost]
		[ValidateAntiForgeryToken]
		public ActionResult UpdateStatus(FormCollection collection) {
			try {

				// A missing form field makes ToString throw, and the catch below then returns the
				// default view.
				string newStatus = collection["status"].ToString();
				string OrderId = collection["OrderId"].ToString();

				if(ModelState.IsValid) {

					var order = _dbContext.Orders.Where(o => o.OrderId == OrderId).FirstOrDefault();

					// A missing order or a non-Admin user changes nothing, but the request still
					// redirects to Index.
					if(order != null && User.IsInRole("Admin")) {

						// Unrecognised text falls back to Ordered; for example, "Shipped" makes
						// getStatus return null, so the order becomes Order.Ordered.
						order.status = getStatus(newStatus) ?? Order.Ordered;
						getStatusDate(order.status, order);
						_dbContext.SaveChanges();
					}
				}
				return RedirectToAction("Index");
			} catch {
				return View();
			}

		}

		private string getStatus(string status) {
			switch(status) {
				case "Ordered": return Order.Ordered;
				case "Confirmed": return Order.OrderConfirmed;
				case "Out for Delivery": return Order.OutForDelivery;
				case "Delivered": return Order.Delivered;
				case "Rejected": return Order.Rejected;
			}
			return null;
		}

		private void getStatusDate(string status, Order order) {
			// The status is compared with these literal strings. A match stamps one date field
			// with local time, and any other value leaves every date unchanged.
			switch(status) {
				case "Out for Delivery": order.OutForDeliveryDate = DateTime.Now; break;
				case "Delivered": order.DeliveredDate = DateTime.Now; break;
				case "Rejected": order.ShippedDate = DateTime.Now; break;
			}
			return;
		}


    }
}
