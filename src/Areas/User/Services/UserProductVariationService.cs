/*
 * Fetches one variation by variation id and product id through the injected store and maps it to
 * ProductVariationDto. The constructor configures a single map for this, once per instance.
 */
using AutoMapper;
using QuateVio.Areas.Property.Data.Products;
using QuateVio.Areas.User.Data;
using QuateVio.Areas.User.Dto;
using System.Web;

namespace QuateVio.Areas.User.Services
{
    public class UserProductVariationService
    {
        private readonly IProductVariation _productVariation;
        private readonly MapperConfiguration _config;
        public UserProductVariationService(IProductVariation productVariation)
        {
            _productVariation = productVariation;
            _config = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<ProductVariation, ProductVariationDto>();
            });
        }

        public ProductVariationDto GetVariation(int variationId, string productId)
        {
            // Both ids go to the store, so a variation id that belongs to a different product does
            // not match.
            ProductVariation variation = _productVariation.GetVariation(variationId, productId);            
                var mapper = _config.CreateMapper();
                var variationDto = mapper.Map<ProductVariation, ProductVariationDto>(variation);
                return variationDto;            
        }
    }
}
