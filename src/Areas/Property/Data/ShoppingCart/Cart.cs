/*
 * Cart header keyed by CartId, holding user, session and token strings.
 */
namespace QuateVio.Areas.Property.Data.ShoppingCart
{
    public class Cart
    {
        public string CartId { get; set; }
        public string UserId { get; set; }
        public string SessionId { get; set; }
        public string Token { get; set; }
    }
}
