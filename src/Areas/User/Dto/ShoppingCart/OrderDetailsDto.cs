/*
 * One order line as shown to the user: the price and quantity at purchase, the product, a
 * variation label and an image. UserOrderService maps it from OrderDetail.
 */
using QuateVio.Areas.Property.Data.Products;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace QuateVio.Areas.User.Dto.ShoppingCart
{
    public class OrderDetailsDto
    {
        public string OrderId { get; set; }
        public float BuyingPrice { get; set; }
        public int BuyingQuantity { get; set; }
        public string ProductId { get; set; }
        public virtual Product Product { get; set; }
        /// <summary>
        /// Holds the lowercase "name | value" text built by NewOrder, so "Size" and "Large" become
        /// "size | large".
        /// </summary>
        public string ProductVariation { get; set; }
        public string ImageFileContent { get; set; }
    }
}
