/*
 * Contract for reading a user's orders and detail lines, and for adding or deleting orders.
 */
using QuateVio.Areas.Property.Data.ShoppingCart;
using System.Collections.Generic;

namespace QuateVio.Areas.User.Data
{
    public interface IOrder
    {
        Order GetOrder(string userId, string orderId);
        /// <summary>
        /// The order id comes first here, unlike GetOrder, which takes the user id first.
        /// </summary>
        List<OrderDetail> GetOrderDetailList(string orderId, string userId);
        List<Order> GetOrdersList(string userId);
        bool NewOrder(Order order);
        bool NewOrderItems(List<OrderDetail> orderItems);
        bool DeleteOrder(Order order);

    }
}
