/*
 * Stores and reads a user's saved addresses through one database context, and every lookup matches
 * both the address id and the user id. The add method looks the address up first: if it is found,
 * the new values are copied onto the stored row; if not, the address is inserted. The delete
 * method removes a row only when that same lookup finds it.
 */
using QuateVio.Areas.Property.Data.ShoppingCart;
using QuateVio.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace QuateVio.Areas.User.Data
{
    public class AddressDAL : IAddress
    {
        /// <summary>
        /// One context per instance is shared by all methods, so an entity found by GetUserAddress
        /// stays tracked for the update or delete that follows.
        /// </summary>
        private readonly ApplicationDbContext _dbContext = new ApplicationDbContext();

        public UserAddress GetUserAddress(int id, string UserId)
        {
            return _dbContext.UserAddress.Where(a => a.Id == id && a.UserId == UserId).FirstOrDefault();
        }

        public List<UserAddress> GetUserAddressList(string UserId)
        {
            return _dbContext.UserAddress.Where(a => a.UserId == UserId).ToList();
        }

        public bool AddUserAddress(UserAddress address)
        {
            var userAddress = GetUserAddress(address.Id, address.UserId);
            if (userAddress!=null)
            {
                // SetValues copies every matching property of the incoming address onto the
                // tracked row. Both branches return true.
                _dbContext.Entry(userAddress).CurrentValues.SetValues(address);
                _dbContext.SaveChanges();
                return true;
            }
            else
            {
                _dbContext.UserAddress.Add(address);
                _dbContext.SaveChanges();
                return true;
            }
        }

        public bool DeleteUserAddress(UserAddress address)
        {
            var useraddress = GetUserAddress(address.Id, address.UserId);
            // Returns false when no address with this id belongs to this user, so nothing of
            // another user's can be removed.
            if (useraddress != null)
            {
                _dbContext.UserAddress.Remove(useraddress);
                _dbContext.SaveChanges();
                return true;
            }
            return false;
        }
    }
}
