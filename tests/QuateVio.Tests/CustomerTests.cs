using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using QuateVio.Areas.User.Controllers;
using QuateVio.Areas.User.Data;
using QuateVio.Areas.User.Dto.ShoppingCart;
using QuateVio.Areas.User.Services;
using Xunit;

namespace QuateVio.Tests
{
    /// <summary>
    /// Each test starts from its own database, so these two products are the only ones with a
    /// variation. Their prices are retail 20 / 50.5 and wholesale 15 / 40.
    /// </summary>
    public class CustomerTests : SiteTest
    {
        readonly int shirt, shoe;

        public CustomerTests()
        {
            // ProductVariations[0] exists only because the retail price is above zero. AddProduct
            // makes no variation for a price of 0.
            shirt = AddProduct("Shirt", retailPrice: 20, wholeSalePrice: 15).ProductVariations[0].ProductVariationId;
            shoe = AddProduct("Shoe", retailPrice: 50.5f, wholeSalePrice: 40).ProductVariations[0].ProductVariationId;
        }

        ActionResult AddToCart(string user, string role, string productId, int variationId, int quantity)
        {
            return As(new CartController(), user, role).AddToCart(new FormCollection { { "cartQty", quantity.ToString() }, { "Product.ProductId", productId }, { "options", variationId.ToString() } });
        }

        CartController Cart(string user, string role, out List<CartItemDto> items)
        {
            var cart = As(new CartController(), user, role);
            items = (List<CartItemDto>)((ViewResult)cart.Index()).Model;
            return cart;
        }

        int AddAddress(string user, string mobileNumber = "98765432")
        {
            var customer = As(new CustomerController(), user, "RetailUser");
            var address = Bind<AddressDto>(customer, "Name=Rita&Address=Capital&Pincode=12&City=Kuwait&State=Main&MobileNumber=" + mobileNumber);
            customer.Address(address, "New");
            // Returns the newest address id of this user, or 0 when the address was refused and
            // nothing was saved.
            return Db.UserAddress.Where(a => a.UserId == user).Select(a => a.Id).ToList().LastOrDefault();
        }

        [Theory]
        [InlineData("RetailUser", 20, 50.5, 686, 123.48, 809)]
        [InlineData("WholeSaleUser", 15, 40, 540, 97.2, 637)]
        public void CartPricesByRoleWithTaxAndTotal(string role, decimal shirtPrice, decimal shoePrice, decimal subtotal, decimal tax, decimal total)
        {
            Assert.Equal(1, Json(AddToCart("rita", role, "PRD-Shirt", shirt, 12), "ItemsCount"));
            Assert.Equal(2, Json(AddToCart("rita", role, "PRD-Shoe", shoe, 12), "ItemsCount"));
            // Adding the shirt again keeps two cart lines. Its quantity becomes 14, not 12 + 14 =
            // 26.
            Assert.Equal(2, Json(AddToCart("rita", role, "PRD-Shirt", shirt, 14), "ItemsCount"));

            var cart = Cart("rita", role, out var items);
            Assert.Equal(new[] { shirtPrice, shoePrice }, items.Select(i => i.Price));
            Assert.Equal(new[] { 14, 12 }, items.Select(i => i.Quantity));
            // Retail: 20 × 14 + 50.5 × 12 = 280 + 606 = 886.
            Assert.Equal(shirtPrice * 14 + shoePrice * 12, (decimal)cart.ViewBag.subtotal);

            var update = As(new CartController(), "rita", role).UpdateCartItem(items[0].CartItemId, 4, 0);
            // SubTotal here is the changed line alone, 4 shirts, not the whole cart.
            Assert.Equal(shirtPrice * 4, Json(update, "SubTotal"));
            cart = Cart("rita", role, out items);
            // Retail: 4 × 20 + 12 × 50.5 = 686, tax 686 × 0.18 = 123.48, and 809.48 shows as 809.
            // Wholesale: 60 + 480 = 540, tax 97.2, total 637.
            Assert.Equal(subtotal, (decimal)cart.ViewBag.subtotal);
            Assert.Equal(tax, (decimal)cart.ViewBag.tax);
            Assert.Equal(total, (decimal)cart.ViewBag.total);

            Assert.IsType<RedirectToRouteResult>(As(new CartController(), "rita", role).DeleteCartItem(items[1].CartItemId));
            Cart("rita", role, out items);
            // After the delete, items[1] (the shoe) is gone and the shirt line is left.
            Assert.Equal("Shirt", items.Single().Product.Name);
        }

        [Theory]
        [InlineData("RetailUser", 101, "Quantity Should not exceed 100")]
        [InlineData("WholeSaleUser", 101, "Quantity Should not exceed 100")]
        [InlineData("WholeSaleUser", 11, "Quantity must be greater than 12")]
        public void AddToCartRefusesOutOfRangeQuantities(string role, int quantity, string error)
        {
            Assert.Equal(error, Json(AddToCart("rita", role, "PRD-Shirt", shirt, quantity), "Error"));
            Cart("rita", role, out var items);
            // A refused quantity must leave no cart line behind.
            Assert.Empty(items);
        }

        [Fact]
        public void AddressesAreSavedAndAnInvalidMobileNumberComesBack()
        {
            var customer = As(new CustomerController(), "rita", "RetailUser");
            var address = Bind<AddressDto>(customer, "Name=Rita&Address=Capital&Pincode=12&City=Kuwait&State=Main&MobileNumber=12ab");
            Assert.IsType<ViewResult>(customer.Address(address, "New"));
            // Bind shares the controller's ModelState, so the failed field can be read here.
            Assert.False(customer.ModelState.IsValidField("MobileNumber"));
            Assert.Empty(Db.UserAddress);

            customer = As(new CustomerController(), "rita", "RetailUser");
            address = Bind<AddressDto>(customer, "Name=Rita&Address=Capital&Pincode=12&City=Kuwait&State=Main&MobileNumber=12345678");
            Assert.Equal("Address", ((RedirectToRouteResult)customer.Address(address, "New")).RouteValues["action"]);
            customer = As(new CustomerController(), "rita", "RetailUser");
            // An 11-digit number passes the same check that refused 12ab.
            address = Bind<AddressDto>(customer, "Name=Rita&Address=Office&Pincode=14&City=Kuwait&State=Main&MobileNumber=12345678901");
            Assert.Equal("SelectAddress", ((RedirectToRouteResult)customer.Address(address, null)).RouteValues["action"]);

            customer = As(new CustomerController(), "rita", "RetailUser");
            customer.Address();
            Assert.Equal(new[] { "Capital", "Office" }, ((List<AddressDto>)customer.ViewBag.addressList).Select(a => a.Address));
        }

        [Fact]
        public void AnotherUsersAddressCannotBeDeleted()
        {
            int id = AddAddress("rita");
            // The other user's request gets the error view, and the row stays, as the next line
            // checks.
            Assert.Equal("Error", ((ViewResult)As(new CustomerController(), "walt", "RetailUser").DeleteAddress(id)).ViewName);
            Assert.Equal(1, Db.UserAddress.Count());
            Assert.Equal("Deleted", Json(As(new CustomerController(), "rita", "RetailUser").DeleteAddress(id), "Deleted"));
            Assert.Empty(Db.UserAddress);
        }

        [Fact]
        public void CheckoutWritesTheOrderAtTheCartPricesAndEmptiesTheCart()
        {
            AddToCart("walt", "WholeSaleUser", "PRD-Shirt", shirt, 12);
            AddToCart("walt", "WholeSaleUser", "PRD-Shoe", shoe, 20);
            int address = AddAddress("walt");

            var payments = As(new PaymentsController(), "walt", "WholeSaleUser");
            payments.SelectAddress();
            Assert.Equal(address, ((List<AddressDto>)payments.ViewBag.addressList).Single().Id);
            // A successful checkout redirects to the Orders controller.
            Assert.Equal("Orders", ((RedirectToRouteResult)payments.SelectAddress(address)).RouteValues["controller"]);

            Cart("walt", "WholeSaleUser", out var items);
            Assert.Empty(items);
            var order = Db.Orders.Include("OrderDetails").Single();
            // Wholesale: 12 × 15 + 20 × 40 = 980, tax 176.4, and 1156.4 is stored as 1156.
            Assert.Equal(1156m, order.TotalOrderPrice);
            // The order takes the address's mobile number, which is AddAddress's default.
            Assert.Equal("98765432", order.MobileNumber);
            // Lines keep the wholesale prices they were bought at.
            Assert.Equal(new[] { 15f, 40f }, order.OrderDetails.OrderBy(d => d.BuyingPrice).Select(d => d.BuyingPrice));
            // With the cart now empty, a second checkout gives the error view.
            Assert.Equal("Error", ((ViewResult)As(new PaymentsController(), "walt", "WholeSaleUser").SelectAddress(address)).ViewName);
        }

        [Fact]
        public void AnOrderThatCannotBeWrittenWholeIsNotPlaced()
        {
            var address = new UserAddressService(new AddressDAL()).GetUserAddress(AddAddress("rita"), "rita");
            var line = new CartItemDto { ProductId = "PRD-Shirt", ProductVariationId = shirt, Quantity = 1, Price = 20, Product = new CartProductDto() };
            // no user: the order itself is refused
            Assert.False(new UserOrderService(new OrderDAL()).NewOrder(null, address, new List<CartItemDto> { line }, 24));
            // the shoe's variation is not the shirt's: its line can't be written, and the order goes with it
            line.ProductVariationId = shoe;
            Assert.False(new UserOrderService(new OrderDAL()).NewOrder("rita", address, new List<CartItemDto> { line }, 24));
            // Neither failed attempt may leave an order row, not even a partial one.
            Assert.Empty(Db.Orders);
        }

        [Fact]
        public void UsersSeeTheirOwnOrdersOnly()
        {
            AddToCart("rita", "RetailUser", "PRD-Shoe", shoe, 2);
            As(new PaymentsController(), "rita", "RetailUser").SelectAddress(AddAddress("rita"));
            string orderId = Db.Orders.Single().OrderId;

            var orders = (List<OrderDto>)((ViewResult)As(new OrdersController(), "rita", "RetailUser").Index()).Model;
            // Retail: 2 × 50.5 = 101, tax 18.18, and 119.18 is shown as 119.
            Assert.Equal(119m, orders.Single().TotalOrderPrice);
            var rita = As(new OrdersController(), "rita", "RetailUser");
            Assert.Equal("Ordered", ((OrderDto)((ViewResult)rita.Details(orderId)).Model).Status);
            Assert.Equal(2, ((List<OrderDetailsDto>)rita.ViewBag.orderDetails).Single().BuyingQuantity);

            Assert.Empty((List<OrderDto>)((ViewResult)As(new OrdersController(), "walt", "RetailUser").Index()).Model);
            // Another user gets the error view for an existing order id, not its details.
            Assert.Equal("Error", ((ViewResult)As(new OrdersController(), "walt", "RetailUser").Details(orderId)).ViewName);
        }
    }
}
