/*
 * Builds one AutoMapper configuration at construction, mapping Product to ProductDto and Brand to
 * BrandDto, and exposes it read-only.
 */
using AutoMapper;
using QuateVio.Areas.Property.Data.Products;
using QuateVio.Areas.User.Dto;

namespace QuateVio.App_Start
{
    public class MappingProfile
    {
        public MapperConfiguration Config { get; }

        public MappingProfile()
        {
            Config = new MapperConfiguration(cfg => {
                cfg.CreateMap<Product,ProductDto>();
                cfg.CreateMap<Brand,BrandDto>();
            });
        }
    }
}
