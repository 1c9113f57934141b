using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using QuateVio.Areas.Property.Controllers;
using QuateVio.Areas.Property.Controllers.Products;
using QuateVio.Areas.Property.Data.Products;
using QuateVio.Areas.Property.Data.ShoppingCart;
using QuateVio.ViewModel;
using Xunit;

namespace QuateVio.Tests
{
    public class AdminTests : SiteTest
    {
        Order AddOrder(string id, string status, int daysAgo = 0)
        {
            var order = Db.Orders.Add(new Order { OrderId = id, UserId = "rita", status = status, OrderDate = DateTime.Now.AddDays(-daysAgo), TotalOrderPrice = 10 });
            Db.SaveChanges();
            return order;
        }

        [Fact]
        public void DashboardCountsOrdersByStatus()
        {
            As(new AdminController(), "rita", "RetailUser");
            AddOrder("ORD-1", Order.Ordered);
            AddOrder("ORD-2", Order.Ordered);
            AddOrder("ORD-3", Order.OutForDelivery);
            AddOrder("ORD-4", Order.Delivered);
            AddOrder("ORD-5", Order.Delivered);
            AddOrder("ORD-6", Order.Delivered);
            AddOrder("ORD-7", Order.Rejected);

            var admin = Admin(new AdminController());
            admin.Index();
            Assert.Equal(2, admin.ViewBag.NewOrderCount);
            Assert.Equal(1, admin.ViewBag.OrdersShippedCount);
            Assert.Equal(3, admin.ViewBag.OrdersDeliveredCount);
        }

        [Theory]
        [InlineData(4, 0)]
        [InlineData(5, 5)]
        [InlineData(6, 6)]
        [InlineData(7, 0)]
        public void FiveOrSixFeaturedItemsAreSaved(int ticked, int saved)
        {
            for (int i = 0; i < 8; i++)
                AddProduct("Tee" + i, "Brand" + i, "Category" + i);
            var model = (NewItemViewmodel)((ViewResult)Admin(new AdminController()).Customize()).Model;
            model.Item = "Brand";
            model.Brands.ForEach(b => b.NewBrandIndicator = model.Brands.IndexOf(b) < ticked);

            var admin = Admin(new AdminController());
            admin.Customize(model);
            Assert.Equal(saved, Db.Brands.AsNoTracking().Count(b => b.NewBrandIndicator));
            Assert.Equal(saved == 0, admin.ModelState.ContainsKey("Item"));
        }

        [Fact]
        public void RefusedFeaturedItemsLeaveTheSavedOnes()
        {
            for (int i = 0; i < 8; i++)
                AddProduct("Tee" + i, "Brand" + i, "Category" + i);
            var categories = Db.Categories.OrderBy(c => c.CategoryName).ToList();
            var products = Db.Products.OrderBy(p => p.ProductName).ToList();
            Admin(new AdminController()).Customize(new NewItemViewmodel { Item = "Category", Categories = categories.Select((c, i) => new Category { CategoryId = c.CategoryId, NewCategoryIndicator = i < 5 }).ToList() });
            Admin(new AdminController()).Customize(new NewItemViewmodel { Item = "Product", Products = products.Select((p, i) => new Product { ProductId = p.ProductId, NewProductIndicator = i >= 2 }).ToList() });
            Admin(new AdminController()).Customize(new NewItemViewmodel { Item = "Category", Categories = categories.Select((c, i) => new Category { CategoryId = c.CategoryId, NewCategoryIndicator = i > 4 }).ToList() });

            Assert.Equal(new[] { "Category0", "Category1", "Category2", "Category3", "Category4" }, Db.Categories.AsNoTracking().Where(c => c.NewCategoryIndicator).Select(c => c.CategoryName).OrderBy(n => n));
            Assert.Equal(6, Db.Products.AsNoTracking().Count(p => p.NewProductIndicator));
        }

        [Theory]
        [InlineData("Out for Delivery", "Out for Delivery", "OutForDeliveryDate")]
        [InlineData("Delivered", "Delivered", "DeliveredDate")]
        [InlineData("Rejected", "Rejected", "ShippedDate")]
        [InlineData("Confirmed", "Confirmed", null)]
        [InlineData("Lost", "Ordered", null)]
        public void UpdateStatusSetsTheStatusAndItsDate(string posted, string status, string dated)
        {
            As(new AdminController(), "rita", "RetailUser");
            AddOrder("ORD-1", Order.Ordered);
            Admin(new OrdersController()).UpdateStatus(new FormCollection { { "OrderId", "ORD-1" }, { "status", posted } });

            var order = Db.Orders.AsNoTracking().Single();
            Assert.Equal(status, order.status);
            foreach (var date in new[] { "OutForDeliveryDate", "DeliveredDate", "ShippedDate" })
                Assert.Equal(date == dated, typeof(Order).GetProperty(date).GetValue(order) != null);
        }

        [Fact]
        public void OrdersAreListedNewestFirstWithTheirDetails()
        {
            As(new AdminController(), "rita", "RetailUser");
            AddProduct("Tee");
            AddOrder("ORD-old", Order.Delivered, 3);
            AddOrder("ORD-new", Order.OutForDelivery, 1);
            Db.OrderDetails.Add(new OrderDetail { OrderId = "ORD-new", ProductId = "PRD-Tee", BuyingPrice = 12, BuyingQuantity = 3, ProductVariation = "size | m" });
            Db.SaveChanges();

            var orders = (IEnumerable<Order>)((ViewResult)Admin(new OrdersController()).Index()).Model;
            Assert.Equal(new[] { "ORD-new", "ORD-old" }, orders.Select(o => o.OrderId));

            var details = Admin(new OrdersController());
            var order = (Order)((ViewResult)details.Details("ORD-new")).Model;
            Assert.Equal("size | m", order.OrderDetails.Single().ProductVariation);
            Assert.Equal("Out for Delivery", ((List<SelectListItem>)details.ViewBag.statusList).Single(s => s.Selected).Value);
            var dateFormat = ModelMetadataProviders.Current.GetMetadataForProperty(null, typeof(Order), "OrderDate").DisplayFormatString;
            Assert.Equal(order.OrderDate.Value.ToString("dd/MM/yyyy"), string.Format(dateFormat, order.OrderDate));
        }
    }
}
