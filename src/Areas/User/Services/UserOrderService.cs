/*
 * Turns a user's stored orders and order lines into DTOs, and places new orders from a checked-out
 * cart. Reads go through the injected order store, using AutoMapper maps that are configured once
 * per instance, and a null from the store comes back as null. Placing an order saves the header
 * first. It then builds one detail per cart item, using a variation lookup for the item's label,
 * and saves the details. If that second save fails or anything throws, the header is deleted
 * again.
 */
using AutoMapper;
using QuateVio.Areas.Property.Data.ShoppingCart;
using QuateVio.Areas.User.Data;
using QuateVio.Areas.User.Dto.ShoppingCart;
using System;
using System.Collections.Generic;
using System.Web;

namespace QuateVio.Areas.User.Services
{
    public class UserOrderService
    {
        private readonly Data.IOrder _order;
        /// <summary>
        /// This is created here rather than injected, so NewOrder always reads variations through
        /// ProductVariationDAL.
        /// </summary>
        private readonly IProductVariation _variation;
        private readonly MapperConfiguration _config;
        public UserOrderService(Data.IOrder order)
        {
            _order = order;
            _variation = new ProductVariationDAL();
            _config = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<Order, OrderDto>();
                cfg.CreateMap<OrderDetail, OrderDetailsDto>();
            });
        }
        public List<OrderDto> GetOrderList(string userId)
        {
            List<Order> orders = _order.GetOrdersList(userId);
            if (orders != null)
            {
                var mapper = _config.CreateMapper();
                var ordersDto = mapper.Map<List<Order>, List<OrderDto>>(orders);
                return ordersDto;
            }
            return null;
        }
        public List<OrderDetailsDto> GetOrderDetailsList(string orderId, string userId)
        {
            List<OrderDetail> orders = _order.GetOrderDetailList(orderId, userId);
            if (orders != null)
            {
                var mapper = _config.CreateMapper();
                var ordersDto = mapper.Map<List<OrderDetail>, List<OrderDetailsDto>>(orders);
                return ordersDto;
            }
            return null;
        }
        public OrderDto GetOrder(string orderId, string userId)
        {
            // Passes the user id before the order id, the reverse of this method's own parameter
            // order.
            Order order = _order.GetOrder(userId, orderId);
            if (order != null)
            {
                var mapper = _config.CreateMapper();
                var ordersDto = mapper.Map<Order, OrderDto>(order);
                return ordersDto;
            }
            return null;
        }
        public bool NewOrder(string userId, AddressDto address, List<CartItemDto> cartItems, decimal total)
        {
            bool Ordered = false;
            Order order = null;
            try
            {
                // The id is "ORD-" followed by a new GUID in its hyphenated form. The address
                // fields are copied, so later edits to a saved address leave this order unchanged.
                order = new Order()
                {
                    OrderId = "ORD-" + Guid.NewGuid().ToString(),
                    UserId = userId,
                    OrderDate = DateTime.Now,
                    TotalOrderPrice = total,
                    Name = address.Name,
                    MobileNumber = address.MobileNumber,
                    Address = address.Address,
                    Pincode = address.Pincode,
                    City = address.City,
                    State = address.State,
                    Landmark = address.Landmark,
                    Locality = address.Locality,
                    AlternateMobileNumber = address.AlternateMobileNumber,
                    status = Order.Ordered
                };

                // Ordered also serves as the marker for the catch block: once it is true, the
                // header exists and must be removed if a later step fails.
                Ordered = _order.NewOrder(order);
                if (Ordered)
                {
                    List<OrderDetail> orderDetails = new List<OrderDetail>();
                    foreach (var item in cartItems)
                    {
                        // If no variation matches, this is null, and reading its name throws. The
                        // catch then deletes the saved header.
                        var variation = _variation.GetVariation(item.ProductVariationId, item.ProductId);
                       OrderDetail orderDetail = new OrderDetail()
                        {
                            OrderId = order.OrderId,
                            ProductId = item.ProductId,
                            BuyingPrice = (float)item.Price,
                            BuyingQuantity = item.Quantity,
                            ImageFileContent = item.Product.ImageFileContent,
                            ProductVariation = (variation.ProductVariationName+" | "+ variation.ProductVariationValue).ToLowerInvariant()
                        };
                        orderDetails.Add(orderDetail);
                    }

                    // The details are saved in one call after every cart item has been converted,
                    // so a failed lookup leaves no details saved.
                    Ordered = _order.NewOrderItems(orderDetails);
                    if (!Ordered)
                        _order.DeleteOrder(order);
                }
                return Ordered;                
            }
            catch
            {
                // Ordered is true here only when the header was saved and a later step threw, such
                // as the variation lookup or the detail save.
                if (Ordered)
                    _order.DeleteOrder(order);
                return false;
            }
        }
    }
}
