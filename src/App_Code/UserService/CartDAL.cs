/*
 * Manages a user's shopping cart: finding it by user id, then reading, adding, re-quantifying and
 * removing its items. Each public method first resolves the cart id into the shared _cartId field,
 * and the private item lookup filters on that field, so it must run only after such a call. Every
 * write is saved at once.
 */
using QuateVio.Areas.Property.Data.ShoppingCart;
using QuateVio.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;

namespace QuateVio.Areas.User.Data
{
    public class CartDAL : ICart
    {
        readonly ApplicationDbContext _dbContext = new ApplicationDbContext();
        /// <summary>
        /// Cart id from the latest public call, read by the private GetCartItem overload; it is
        /// state shared across calls on one instance.
        /// </summary>
        string _cartId;
        CartItem _cartItem;
        /// <summary>
        /// Null when no Cart row has this UserId; if there are several, only the first is used.
        /// </summary>
        private string GetCartId(string UserId)
        {
            Cart cart =_dbContext.Carts.Where(c => c.UserId == UserId).FirstOrDefault();
            if(cart!= null)
            {
                return cart.CartId.ToString();
            }
            else
            {
                return null;
            }
        }
        public CartItem GetCartItem(int itemId, string userId)
        {
            _cartId = GetCartId(userId);
            // The item must also be in this user's cart, so an item id from another user's cart
            // yields null.
            return _dbContext.CartItems.Include(p => p.ProductInfo).Include(v => v.ProductVariationInfo).Include(u => u.UnitInfo).Where(c => c.CartItemId == itemId && c.CartId == _cartId).FirstOrDefault();
        }
        private CartItem GetCartItem(string productid, int variationid)
        {
            return _dbContext.CartItems.Where(c => c.ProductId == productid && c.ProductVariationId == variationid && c.CartId == _cartId).FirstOrDefault();
        }
        public List<CartItem> GetCartItemList(string userId)
        {
            _cartId = GetCartId(userId);
            return _dbContext.CartItems.Include(p => p.ProductInfo).Include(v => v.ProductVariationInfo).Include(u => u.UnitInfo).Where(c => c.CartId == _cartId).ToList();
        }
        /// <summary>
        /// An existing item's quantity is replaced, not increased: a cart holding 2 and a call with
        /// 5 leaves 5. False only when no item exists and the variation id is unknown.
        /// </summary>
        public bool AddCartItem(string productid, int variationid, string userId, int quantity)
        {
            _cartId = GetCartId(userId);
            _cartItem = GetCartItem(productid, variationid);
            if (_cartItem != null)
            {
                _cartItem.Quantity = quantity;
                _dbContext.SaveChanges();
                return true;
            }
            else
            {
                // The new item takes its product id and unit from the variation and its product,
                // not from the productid argument.
                var variation = _dbContext.ProductVariations.Include(p => p.Product).Where(p => p.ProductVariationId == variationid).FirstOrDefault();
                if (variation != null)
                {
                    CartItem cartItem = new CartItem();
                    cartItem.CartId = _cartId;
                    cartItem.ProductId = variation.ProductId;
                    cartItem.ProductVariationId = variation.ProductVariationId;
                    cartItem.Quantity = quantity;
                    cartItem.UnitId = variation.Product.UnitId;
                    _dbContext.CartItems.Add(cartItem);
                    _dbContext.SaveChanges();
                    return true;
                }
                return false;
            }
        }
        public bool DeleteCartItem(string productid, int variationid, string userId)
        {
            _cartId = GetCartId(userId);
            _cartItem = GetCartItem(productid, variationid);
            if (_cartItem != null)
            {
                _dbContext.CartItems.Remove(_cartItem);
                _dbContext.SaveChanges();
                return true;
            }
            else
            {
                return false;
            }
        }
        public void CreateNewCart(string userId)
        {
            if(userId != null)
            {
                // A new GUID string becomes the cart id; a null userId adds nothing.
                Cart cart = new Cart() { CartId = Guid.NewGuid().ToString(), UserId = userId };
                _dbContext.Carts.Add(cart);
                _dbContext.SaveChanges();
            }


        }

        public bool HasCart(string userId)
        {
            _cartId = GetCartId(userId);
            if(_cartId != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Counts item rows, not quantities: items with quantities 3 and 4 give 2.
        /// </summary>
        public int ItemsCount(string userId)
        {
            _cartId = GetCartId(userId);
            if (_cartId != null)
            {
                return _dbContext.CartItems.Count(c => c.CartId == _cartId);
            }
            return 0;
        }

        /// <summary>
        /// Removes every item in one save but keeps the Cart row; true even for an already empty
        /// cart, false when the user has no cart.
        /// </summary>
        public bool DeleteCartItem(string userId)
        {
            _cartId = GetCartId(userId);
            if(_cartId != null)
            {
                var items = _dbContext.CartItems.Where(c => c.CartId == _cartId).ToList();
                _dbContext.CartItems.RemoveRange(items);
                _dbContext.SaveChanges();
                return true;
            }
            return false;
        }
    }
}
