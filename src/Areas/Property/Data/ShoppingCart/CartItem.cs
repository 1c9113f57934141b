/*
 * Cart line linking a cart to a product, unit and variation. Each link is stored as both a key and
 * a navigation property, plus a quantity.
 */
using QuateVio.Areas.Property.Data.Products;

namespace QuateVio.Areas.Property.Data.ShoppingCart
{
    public class CartItem
    {
        public int CartItemId { get; set; }
        public int Quantity { get; set; }
        public string CartId { get; set; }
        public Cart CartInfo { get; set; }
        public string ProductId { get; set; }
        public Product ProductInfo { get; set; }
        public int UnitId { get; set; }
        public Unit UnitInfo { get; set; }
        public int ProductVariationId { get; set; }
        public ProductVariation ProductVariationInfo { get; set; }
    }
}
