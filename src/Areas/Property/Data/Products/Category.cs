/*
 * Category record with the same validation shape as Brand, plus a Products collection that pairs
 * with Product.Category to link categories and products in both directions.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace QuateVio.Areas.Property.Data.Products
{
    public class Category
    {
        public Category()
        {
            // Products starts as an empty set, so callers can enumerate it or add to it before
            // anything loads it.
            Products = new HashSet<Product>();
        }

        [Required(ErrorMessage = "Please Select the Category")]
        [Display(Name = "Id")]
        public string CategoryId { get; set; }

        [Required(ErrorMessage = "Please enter the name")]
        [Display(Name = "Name")]
        [StringLength(25, ErrorMessage = "Name cannot be more than 25 Characters")]
        public string CategoryName{ get; set; }

        [Display(Name = "Category Image")]
        public string ImageFileContent { get; set; }

        public virtual ICollection<Product> Products { get; set; }
        public bool NewCategoryIndicator { get; set; }
    }
}
