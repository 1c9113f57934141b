using QuateVio.Areas.Property.Data.ShoppingCart;
using QuateVio.Models;
using System.Collections.Generic;

namespace QuateVio.Areas.User.Data
{
    public interface ICart
    {
        void CreateNewCart(string userId);
        List<CartItem> GetCartItemList(string userId);
        bool AddCartItem(string productid, int variationid, string UserId, int quantity);
        CartItem GetCartItem(int itemId, string userId);
        bool DeleteCartItem(string productid, int variationid, string userId);
        bool DeleteCartItem(string userId);
        bool HasCart(string userId);
        int ItemsCount(string userId);
    }
}
