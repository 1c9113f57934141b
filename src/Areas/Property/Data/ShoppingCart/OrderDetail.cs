/*
 * One order line, linked to its product and order by required keys. It stores the price and
 * quantity at purchase, an image string and the variation as text.
 */
using QuateVio.Areas.Property.Data.Products;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QuateVio.Areas.Property.Data.ShoppingCart
{
    public class OrderDetail
    {
        public int Id { get; set; }

        [Required]
        public string ProductId { get; set; }

        [ForeignKey("ProductId")]
        public virtual Product Product { get; set; }

        [Required]
        public string OrderId { get; set; }

        [ForeignKey("OrderId")]
        public virtual Order Order { get; set; }

        public float BuyingPrice { get; set; }

        public int BuyingQuantity { get; set; }

        public string ImageFileContent { get; set; }

        /// <summary>
        /// The variation is kept as plain text, not as a key to ProductVariation.
        /// </summary>
        public string ProductVariation { get; set; }
    }
}
