/*
 * Customer pages for saved addresses and product search, backed by an address service and a
 * product service. Both services are built with their DAL objects in the constructor. Search
 * results pass to ProductsController.Index through TempData, and the suggestion endpoint returns
 * names as JSON.
 */
using QuateVio.Areas.User.Data;
using QuateVio.Areas.User.Services;
using Microsoft.AspNet.Identity;
using System.Linq;
using System.Web.Mvc;

namespace QuateVio.Areas.User.Controllers
{
    public class CustomerController : Controller
    {
        private readonly UserAddressService _service;
        private readonly UserProductService _productService;
        /// <summary>
        /// Services are created directly here, so each controller instance gets its own DAL
        /// objects.
        /// </summary>
        public CustomerController()
        {
            _service = new UserAddressService(new AddressDAL());
            _productService = new UserProductService(new ProductDAL());
        }
        // GET: Customer
        public ActionResult Index()
        {
            return View();
        }

        #region Addresses
        public ActionResult Address()
        {
            ViewBag.addressList = _service.GetUserAddressList(User.Identity.GetUserId());
            return View();
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Address(Dto.ShoppingCart.AddressDto AddressDto, string ReturnUrl)
        {
            if (ModelState.IsValid)
            {
                // When the model is valid, the address is always saved first. The user returns to
                // the address list only if the save succeeded and ReturnUrl is exactly "New"; any
                // other outcome goes to Payments.SelectAddress.
                if (_service.AddUserAddress(AddressDto, User.Identity.GetUserId()) && !string.IsNullOrEmpty(ReturnUrl) && ReturnUrl == "New")
                    return RedirectToAction("Address");
                else
                    return RedirectToAction("SelectAddress", "Payments" );
                
            }
            // This path does not set ViewBag.addressList, unlike the GET action.
            return View();
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteAddress(int Id)
        {
            bool IsDeleted = false;
            if (ModelState.IsValid)
            {
                // The id is looked up only within the current user's own addresses, so an id owned
                // by someone else is not found and yields the Error view, not JSON.
                var addressList = _service.GetUserAddressList(User.Identity.GetUserId());
                var DeleteAddress = addressList.Where(a => a.Id == Id).FirstOrDefault();
                if (DeleteAddress == null)
                    return View("Error");
                IsDeleted = _service.DeleteUserAddress(DeleteAddress, User.Identity.GetUserId());
            }
            if (IsDeleted)
                return Json(new { Deleted = "Deleted", message = "Deleted Successfully" });
            else
                return Json(new { Error = "Error", message = "Internal server error" });
        }
        #endregion

        [HttpPost]
        public JsonResult Index(string Prefix)
        {
            // Matches are substrings, not prefixes: for example, "ice" matches "Rice". Product,
            // brand and category names are searched separately and then merged in that order.
            Prefix = Prefix?.ToLowerInvariant();
            var UPDto = _productService.GetProductsList();
            var Product = (from p in UPDto
                           where p.ProductName.ToLowerInvariant().Contains(Prefix)
                           select p.ProductName).ToList();
            var Brand = (from p in UPDto
                         where p.BrandName.ToLowerInvariant().Contains(Prefix)
                         select p.BrandName).ToList();
            var Category = (from p in UPDto
                            where (p.CategoryName ?? "").ToLowerInvariant().Contains(Prefix)
                            select p.CategoryName).ToList();
            var FinalList = new System.Collections.Generic.List<string> ();
            FinalList.AddRange(Product);
            FinalList.AddRange(Brand);
            FinalList.AddRange(Category);
            // The HashSet drops duplicates by exact, case-sensitive comparison, so a name found in
            // two lists appears once.
            var UniqueList = new System.Collections.Generic.HashSet<string>(FinalList);
            return Json(UniqueList, JsonRequestBehavior.DenyGet);
        }

        [HttpPost]
        public ActionResult Search(FormCollection collection)
        {
            string Prefix = collection["SearchKey"].ToString();
            var UPDto = _productService.GetProductsList();
            var Products = UPDto.Where(Products => Products.ProductName.ToLowerInvariant().Contains(Prefix.ToLowerInvariant()) ||
              Products.BrandName.ToLowerInvariant().Contains(Prefix.ToLowerInvariant()) ||
              (Products.CategoryName ?? "").ToLowerInvariant().Contains(Prefix.ToLowerInvariant())).ToList();
            // TempData keeps the filtered list through the redirect so ProductsController.Index
            // can show it in place of the full list.
            TempData["products"] = Products;
            
            return RedirectToAction("Index", "Products");
            
        }
    }
}
