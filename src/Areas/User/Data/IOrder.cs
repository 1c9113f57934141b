using QuateVio.Areas.Property.Data.ShoppingCart;
using QuateVio.Models;
using System.Collections.Generic;

namespace QuateVio.Areas.User.Data
{
    public interface IOrder
    {
        List<Order> GetOrdersList(string userId);
        Order GetOrder(string userId,string orderId);
        List<OrderDetail> GetOrderDetailList(string orderId, string userId);
        bool NewOrder(Order order);
        bool NewOrderItems(List<OrderDetail> orderItems);
    }
}
