/*
 * Status lookup row, with integer codes 0 to 4 named like the status strings on Order.
 */
namespace QuateVio.Areas.Property.Data.ShoppingCart
{
    public class OrderStatus
    {
        public static readonly int Ordered = 0;
        public static readonly int OrderConfirmed = 1;
        public static readonly int OutForDelivery = 2;
        public static readonly int Delivered = 3;
        public static readonly int Rejected = 4;

        public int OrderStatusId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
