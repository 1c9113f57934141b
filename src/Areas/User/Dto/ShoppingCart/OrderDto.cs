/*
 * Order header that UserOrderService maps from Order. It holds the id, the status and the total,
 * four nullable stage dates, and the delivery address as it was copied at order time.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace QuateVio.Areas.User.Dto.ShoppingCart
{
    public class OrderDto
    {
        public string OrderId { get; set; }

        /// <summary>
        /// A stage that has not been reached stays null. Each date displays as two-digit day,
        /// two-digit month and four-digit year, separated by slashes.
        /// </summary>
        [DataType(DataType.Date)]
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}")]
        public DateTime? OrderDate { get; set; }

        [DataType(DataType.Date)]
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}")]
        public DateTime? ShippedDate { get; set; }

        [DataType(DataType.Date)]
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}")]
        public DateTime? OutForDeliveryDate { get; set; }

        [DataType(DataType.Date)]
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}")]
        public DateTime? DeliveredDate { get; set; }
    
        /// <summary>
        /// Comes from the total passed to NewOrder and is not summed from the order lines.
        /// </summary>
        public decimal TotalOrderPrice { get; set; }

        public string Status { get; set; }

        [Required]
        [StringLength(128)]
        public string Name { get; set; }

        [Required]
        [RegularExpression(@"^([0-9]{10})$", ErrorMessage = "Invalid Mobile Number.")]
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
