/*
 * Wraps the injected ICart store for a user's shopping cart. Reads map CartItem entities to
 * CartItemDto objects, while add, delete, count and cart creation pass straight through to the
 * store. The mapping builds each DTO's nested Product from the cart item's own product id, its
 * ProductInfo and its chosen ProductVariationInfo, so both prices come from the variation rather
 * than from the product.
 */
using System.Collections.Generic;
using QuateVio.Areas.User.Data;
using AutoMapper;
using QuateVio.Areas.User.Dto.ShoppingCart;
using QuateVio.Areas.Property.Data.Products;
using QuateVio.Areas.Property.Data.ShoppingCart;

namespace QuateVio.Areas.User.Services
{
    public class UserCartService
    {
        private readonly Data.ICart _cart;
        private readonly MapperConfiguration _config;

        public UserCartService(Data.ICart cart)
        {
            _cart = cart;

            _config = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<Product, CartProductDto>();

                // ForPath writes into the nested Product object of the DTO. The variation label
                // joins name and value with a colon, so a variation named Size with value L
                // becomes Size:L.
                cfg.CreateMap<CartItem, CartItemDto>()
                   .ForPath(c => c.Product.Id, name => name.MapFrom(src => src.ProductId))
                   .ForPath(c => c.Product.Name, name => name.MapFrom(src => src.ProductInfo.ProductName))
                   .ForPath(c => c.Product.ImageFileContent, name => name.MapFrom(src => src.ProductInfo.ImageFileContent))
                   .ForPath(c => c.Product.UnitName, name => name.MapFrom(src => src.ProductInfo.ProductUnit.UnitName))
                   .ForPath(c => c.Product.variationId, name => name.MapFrom(src => src.ProductVariationId))
                   .ForPath(c => c.Product.Variation, name => name.MapFrom(src => src.ProductVariationInfo.ProductVariationName + ":" + src.ProductVariationInfo.ProductVariationValue))
                   .ForPath(c => c.Product.RetailPrice, name => name.MapFrom(src => src.ProductVariationInfo.RetailPrice))
                   .ForPath(c => c.Product.WholeSalePrice, name => name.MapFrom(src => src.ProductVariationInfo.WholeSalePrice));
            });
        }

        public List<CartItemDto> GetCartItemList(string userId)
        {
            List<CartItem> model = _cart.GetCartItemList(userId);
            if (model == null)
                return null;

            IMapper mapper = _config.CreateMapper();
            List<CartItemDto> dtos = mapper.Map<List<CartItem>, List<CartItemDto>>(model);
            return dtos;
        }

        public CartItemDto GetCartItem(int itemId, string userId)
        {
            CartItem model = _cart.GetCartItem(itemId, userId);
            if (model == null)
                return null;

            IMapper mapper = _config.CreateMapper();
            CartItemDto dto = mapper.Map<CartItem, CartItemDto>(model);
            return dto;
        }

        public bool AddCartItem(string productid, int variationid, string userId, int quantity)
        {
            if (_cart.AddCartItem(productid, variationid, userId, quantity))
                return true;
            return false;
        }

        public bool DeleteCartItem(string productid, int variationid, string userId)
        {
            if (_cart.DeleteCartItem(productid, variationid, userId))
                return true;
            return false;
        }

        /// <summary>
        /// This overload takes only the user id and calls the store's single-argument
        /// DeleteCartItem, unlike the overload that names one product and variation.
        /// </summary>
        public bool DeleteCartItem(string userId)
        {
            if (_cart.DeleteCartItem(userId))
                return true;
            return false;
        }

        /// <summary>
        /// Checking HasCart first keeps a repeat call from creating a second cart for the same
        /// user. The method returns true in both cases, so its result does not show whether a cart
        /// was created.
        /// </summary>
        public bool CreateNewCart(string userId)
        {
            if (!_cart.HasCart(userId))
                _cart.CreateNewCart(userId);
            return true;
        }

        public int GetItemsCount(string userId)
        {
            return _cart.ItemsCount(userId);
        }
    }
}
