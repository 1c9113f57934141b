/*
 * Unit of measure keyed by an integer, referenced by Product.UnitId and CartItem.UnitId, with a
 * required name and description.
 */
using System.ComponentModel.DataAnnotations;

namespace QuateVio.Areas.Property.Data.Products
{
    public class Unit
    {
        [Required(ErrorMessage = "Please Select the Unit")]
        [Display(Name = ("Id"))]
        public int UnitId { get; set; }

        [Required(ErrorMessage = "Please enter the unit Name")]
        [Display(Name = "Name")]
        public string UnitName{ get; set; }

        [Required(ErrorMessage = "Please enter the Description")]
        [Display(Name = "Description")]
        public string Description { get; set; }
    }
}
