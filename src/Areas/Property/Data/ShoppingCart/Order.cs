/*
 * Order header: owner, lines, lifecycle dates, total and a delivery address. The static strings
 * are the values the status text field is meant to hold. These strings parallel the integer codes
 * in OrderStatus by name, but nothing here maps one set to the other. Unlike UserAddress, none of
 * the address fields are required.
 */
using QuateVio.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QuateVio.Areas.Property.Data.ShoppingCart
{
    public class Order
    {
        /// <summary>
        /// static readonly rather than const, so these values cannot be used as switch case labels.
        /// </summary>
        public static readonly string Ordered = "Ordered";
        public static readonly string OrderConfirmed = "Confirmed";
        public static readonly string OutForDelivery = "Out for Delivery";
        public static readonly string Delivered = "Delivered";
        public static readonly string Rejected = "Rejected";

        [Required]
        public string OrderId { get; set; }

        [Required]
        public string UserId { get; set; }

        [ForeignKey("UserId")]
        public virtual ApplicationUser User { get; set; }

        public ICollection<OrderDetail> OrderDetails { get; set; }

        /// <summary>
        /// All four dates display as dd/MM/yyyy. Only OrderDate also applies that format in edit
        /// mode.
        /// </summary>
        [DataTypeAttribute(DataType.Date)]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:dd/MM/yyyy}")]
        public DateTime? OrderDate { get; set; }

        [DataTypeAttribute(DataType.Date)]
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}")]
        public DateTime? ShippedDate { get; set; }

        [DataTypeAttribute(DataType.Date)]
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}")]
        public DateTime? OutForDeliveryDate { get; set; }

        [DataTypeAttribute(DataType.Date)]
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}")]
        public DateTime? DeliveredDate { get; set; }

        public decimal TotalOrderPrice { get; set; }

        [StringLength(128)]
        public string Name { get; set; }

        /// <summary>
        /// Accepts 8 to 11 digits and nothing else. For example, "98765432" passes, while
        /// "+919876543210" fails on the plus sign. An empty value is not rejected, since the field
        /// is not required.
        /// </summary>
        [RegularExpression("^([0-9]{8,11})$", ErrorMessage = "Invalid Mobile Number.")]
        [Display(Name = "Mobile Number")]
        public string MobileNumber { get; set; }

        public string Address { get; set; }

        public string Pincode { get; set; }

        [StringLength(128)]
        public string City { get; set; }

        [StringLength(128)]
        public string State { get; set; }

        public string Landmark { get; set; }

        public string Locality { get; set; }

        [Display(Name = "Alternate Mobile Number")]
        public string AlternateMobileNumber { get; set; }

        public string status { get; set; }
    }
}
