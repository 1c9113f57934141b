/*
 * Reads a user's orders and detail lines, and saves new orders, new lines and deletions through
 * one context per instance. Reads check ownership by first loading the user's orders. Writes save
 * at once and turn any exception into a false return.
 */
using QuateVio.Areas.Property.Data.ShoppingCart;
using QuateVio.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace QuateVio.Areas.User.Data
{
    public class OrderDAL : IOrder
    {
        readonly ApplicationDbContext _dbContext = new ApplicationDbContext();
        public Order GetOrder(string userId, string orderId)
        {
            // Loads all of the user's orders and filters in memory, so another user's order yields
            // null.
            var orders = GetOrdersList(userId);
            return orders.Where(o => o.OrderId == orderId).FirstOrDefault();
        }

        public List<OrderDetail> GetOrderDetailList(string orderId, string userId)
        {
            var orders = GetOrdersList(userId);
            // Null, not an empty list, when the order is not the user's; an owned order without
            // lines gives an empty list.
            if (orders.Any(o => o.OrderId == orderId))
            {
                return _dbContext.OrderDetails.Where(o => o.OrderId == orderId).ToList();
            }
            return null;
            
        }

        public List<Order> GetOrdersList(string userId)
        {
            // Newest first by OrderDate.
            return _dbContext.Orders.Where(o => o.UserId == userId).OrderByDescending(o => o.OrderDate).ToList();
        }

        public bool NewOrder(Order order)
        {
            try
            {
                _dbContext.Orders.Add(order);
                _dbContext.SaveChanges();
                return true;
            }
            catch (Exception)
            {

                return false;
            }
           
        }

        public bool NewOrderItems(List<OrderDetail> orderItems)
        {
            try
            {
                // All items are added before one SaveChanges call; an empty list saves nothing and
                // still returns true.
                foreach (var item in orderItems)
                {
                    _dbContext.OrderDetails.Add(item);
                }
                _dbContext.SaveChanges();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool DeleteOrder(Order order)
        {
            try
            {
                // Remove needs an order tracked by this instance's context; the exception
                // otherwise thrown becomes false.
                _dbContext.Orders.Remove(order);
                _dbContext.SaveChanges();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
    
}
