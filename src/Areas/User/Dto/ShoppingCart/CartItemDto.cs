/*
 * One cart line, holding the quantity, a price, and the product and variation it refers to.
 * NewOrder turns each line into one order detail and stores Price as the buying price.
 */
using QuateVio.Areas.Property.Data.Products;
using System.Web;

namespace QuateVio.Areas.User.Dto.ShoppingCart
{
    public class CartItemDto
    {
        public int CartItemId { get; set; }

        public int Quantity { get; set; }

        public decimal Price { get; set; }

        public string ProductId { get; set; }

        public int ProductVariationId { get; set; }

         public  CartProductDto Product { get; set; }

    }
}
