/*
 * One sellable variant of a product, identified by a name and value pair. It carries separate
 * retail and wholesale prices, a quantity and a stock flag, and links back to its product by
 * ProductId.
 */
using System.ComponentModel.DataAnnotations;

namespace QuateVio.Areas.Property.Data.Products
{
    public class ProductVariation
    {
        [Required]
        [Display(Name = "Id")]
        public int ProductVariationId { get; set; }

        [Required(ErrorMessage = "please enter a variation name")]
        [Display(Name = "Variation")]
        public string ProductVariationName { get; set; }

        [Required(ErrorMessage = "please enter a variation value")]
        [Display(Name = "Value")]
        public string ProductVariationValue { get; set; }

        [Required(ErrorMessage = "please enter Retail Price")]
        [Display(Name = "Retail Price")]
        public float RetailPrice { get; set; }

        [Required(ErrorMessage = "please enter Whole Sale price")]
        [Display(Name = "Whole sale Price")]
        public float WholeSalePrice { get; set; }

        [Display(Name = "Quantity")]
        public int Quantity { get; set; }

        /// <summary>
        /// IsInStock is stored on its own; nothing here derives it from Quantity.
        /// </summary>
        public bool IsInStock{ get; set; }

        public string ProductId { get; set; }
        public Product Product { get; set; }
    }
}
