/*
 * Saved delivery address owned by a user through UserId. It has the same fields as Order's address
 * block, but name, mobile, address, pincode, city and state are required here.
 */
using QuateVio.Models;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QuateVio.Areas.Property.Data.ShoppingCart
{
    public class UserAddress
    {
        public int Id { get; set; }

        [Required]
        public string UserId { get; set; }

        [ForeignKey("UserId")]
        public virtual ApplicationUser User { get; set; }

        [Required]
        [StringLength(128)]
        public string Name { get; set; }

        /// <summary>
        /// Only 8 to 11 plain digits pass. For example, "0123456789" passes, while a number with
        /// spaces or a plus sign fails.
        /// </summary>
        [Required]
        [RegularExpression("^([0-9]{8,11})$", ErrorMessage = "Invalid Mobile Number.")]
        [Display(Name = "Mobile Number")]
        public string MobileNumber { get; set; }

        [Required]
        public string Address { get; set; }

        [Required]
        public string Pincode { get; set; }

        [Required]
        [StringLength(128)]
        public string City { get; set; }

        [Required]
        [StringLength(128)]
        public string State { get; set; }

        public string Landmark { get; set; }

        public string Locality { get; set; }

        [Display(Name = "Alternate Mobile Number")]
        public string AlternateMobileNumber { get; set; }

    }
}
