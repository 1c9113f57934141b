/*
 * Brand record whose validation requires a chosen id and a name of at most 25 characters, and
 * allows an optional image string and a boolean flag.
 */
using System.ComponentModel.DataAnnotations;

namespace QuateVio.Areas.Property.Data.Products
{
    public class Brand
    {
        [Required(ErrorMessage = "Please Select the Brand")]
        [Display(Name = "Id")]
        public string BrandId { get; set; }

        [Required]
        [Display(Name = "Name")]
        [StringLength(25, ErrorMessage = "Name cannot be more than 25 Characters")]
        public string BrandName { get; set; }

        [Display(Name = "Brand Image")]
        public string ImageFileContent { get; set; }

        public bool NewBrandIndicator { get; set; }
    }
}
