/*
 * Serves product lists, single products and variation details as DTOs. The constructor configures
 * AutoMapper once so that category, brand and unit are flattened to their names, with the category
 * taken from the first entry in the product's category collection. Both list methods drop products
 * that have no variations. GetProduct returns whatever the store gives back, mapped, without that
 * filter.
 */
using AutoMapper;
using QuateVio.Areas.Property.Data.Products;
using QuateVio.Areas.User.Data;
using QuateVio.Areas.User.Dto;
using QuateVio.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace QuateVio.Areas.User.Services
{
    public class UserProductService
    {
        private readonly IProduct _product;
        private readonly MapperConfiguration _config;
        public UserProductService(IProduct product)
        {
            _product = product;
            _config = new MapperConfiguration(cfg =>
            {
                // A product with several categories shows only the first one in its collection.
                cfg.CreateMap<Property.Data.Products.Product, ProductDto>()
                      .ForMember(p => p.CategoryName, name =>
                                  name.MapFrom(src => src.Category.FirstOrDefault().CategoryName))
                      .ForMember(p => p.BrandName, name =>
                                        name.MapFrom(src => src.Brand.BrandName))
                      .ForMember(p => p.UnitName, name =>
                                  name.MapFrom(src => src.ProductUnit.UnitName));
                cfg.CreateMap<ProductImage, ProductImageDto>();
                cfg.CreateMap<ProductVariation, ProductVariationDto>();
            });
        }

        public List<ProductDto> GetProductsList()
        {
            List<Product> products = _product.GetProductsList();            
                var mapper = _config.CreateMapper();
                var productsDto = mapper.Map<List<Product>, List<ProductDto>>(products);
                // Filters after mapping, so three stored products of which one has an empty
                // variation list yield two DTOs.
                return productsDto.Where(p => p.ProductVariations.Count>0).ToList();
        }

        public List<ProductDto> GetProductsList(string key)
        {
            // The key is passed to the store unchanged, and the store decides how it filters.
            List<Product> products = _product.GetProductsList(key);
            var mapper = _config.CreateMapper();
            var productsDto = mapper.Map<List<Product>, List<ProductDto>>(products);
            return productsDto.Where(p=>p.ProductVariations.Count>0).ToList();
        }

        public ProductDto GetProduct(string id)
        {
            Product product = _product.GetProduct(id);            
                var mapper = _config.CreateMapper();
                var productDto = mapper.Map<Product, ProductDto>(product);
                return productDto;            
        }

        public ProductVariationDto GetVariationDetails(int variationId, string productId)
        {
            // Builds a new variation service and ProductVariationDAL on every call rather than
            // reusing one.
            var pv = new UserProductVariationService(new ProductVariationDAL());
           return pv.GetVariation(variationId, productId);
        }
    }
}
