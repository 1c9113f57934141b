/*
 * Declares per-user address operations: list, fetch one by id and user, and add or delete, each
 * reporting success.
 */
using QuateVio.Areas.Property.Data.ShoppingCart;
using System.Collections.Generic;

namespace QuateVio.Areas.User.Data
{
    public interface IAddress
    {
        List<UserAddress> GetUserAddressList(string UserId);
        UserAddress GetUserAddress(int id, string UserId);
        bool AddUserAddress(UserAddress address);
        bool DeleteUserAddress(UserAddress address);
    }
}
