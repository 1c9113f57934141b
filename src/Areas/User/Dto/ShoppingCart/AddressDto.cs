/*
 * Binds and validates the delivery address chosen at checkout, and NewOrder copies its fields onto
 * the order. Several labels differ from the property names: Pincode shows as Building Number,
 * State as Street and Address as "Governerate".
 */
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace QuateVio.Areas.User.Dto.ShoppingCart
{
    public class AddressDto
    {
        [Required(ErrorMessage = "Please Select an Address")]
        public int Id { get; set; }

        [Required]
        [StringLength(128)]
        public string Name { get; set; }

        [Required]
        [RegularExpression(@"^([0-9]{8,11})$", ErrorMessage = "Invalid Mobile Number.")]
        [Display(Name = "Mobile Number")]
        public string MobileNumber { get; set; }

        [Required]
        [Display(Name = "Governerate")]
        public string Address { get; set; }

        [Required]
        [RegularExpression(@"^([0-9]+)$", ErrorMessage = "Please enter a valid Building Number.")]
        [Display(Name = "Building Number")]
        [StringLength(128)]
        public string Pincode { get; set; }

        [Required]
        [Display(Name = "City")]
        [StringLength(128)]
        public string City { get; set; }

        [Required]
        [Display(Name = "Street")]
        [StringLength(128)]
        public string State { get; set; }

        public string Landmark { get; set; }

        [Display(Name = "Block Number")]
        [StringLength(128)]
        public string Locality { get; set; }

        [Display(Name = "Alternate Mobile Number")]
        public string AlternateMobileNumber { get; set; }
    }
}
