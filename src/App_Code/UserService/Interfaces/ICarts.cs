/*
 * Cart access keyed by user id, implemented by CartDAL in this namespace.
 */
using QuateVio.Areas.Property.Data.ShoppingCart;
using System.Collections.Generic;

namespace QuateVio.Areas.User.Data
{
    public interface ICart
    {
        CartItem GetCartItem(int itemId, string userId);
        List<CartItem> GetCartItemList(string userId);
        bool AddCartItem(string productid, int variationid, string userId, int quantity);
        bool DeleteCartItem(string productid, int variationid, string userId);
        /// <summary>
        /// This overload takes only a user id and empties that user's whole cart.
        /// </summary>
        bool DeleteCartItem(string userId);
        void CreateNewCart(string userId);
        bool HasCart(string userId);
        int ItemsCount(string userId);

    }
}
