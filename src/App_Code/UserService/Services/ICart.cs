/*
 * Internal cart contract in the Services namespace, distinct from the Data ICart: it has EmptyCart
 * but no listing, counting or cart-creation methods.
 */
using QuateVio.Areas.Property.Data.Products;
using QuateVio.Areas.Property.Data.ShoppingCart;
using System.Data.Entity.Validation;
using System.Web;

namespace QuateVio.Areas.User.Services
{
    interface ICart
    {
        CartItem GetCartItem(int itemId, string userId);
        bool AddCartItem(string productid, int variationid, string userId, int quantity);
        bool DeleteCartItem(string productid, int variationid, string userId);
        bool EmptyCart(string userId);

    }

}
