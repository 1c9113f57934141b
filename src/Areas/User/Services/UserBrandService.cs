/*
 * Exposes brands and a brand's products as DTOs, reading through the injected IBrand and mapping
 * with one AutoMapper configuration built in the constructor. Each method fetches from the
 * repository and returns null if the repository returned null. Otherwise it maps the whole result,
 * and lists are converted element by element with the registered element map.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using QuateVio.Areas.User.Data;
using AutoMapper;
using QuateVio.Areas.User.Dto;
using QuateVio.Areas.Property.Data.Products;

namespace QuateVio.Areas.User.Services
{
    public class UserBrandService
    {
        private readonly IBrand _brand;
        private readonly MapperConfiguration _config;

        public UserBrandService(IBrand brand)
        {
            _brand = brand;

            _config = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<Brand, BrandDto>();

                // ProductDto flattens two nested values: the name of the first entry in the
                // product's Category collection, so any further categories are dropped, and the
                // name of its ProductUnit.
                cfg.CreateMap<Product, ProductDto>()
                    .ForMember(p => p.CategoryName, name => name.MapFrom(src => src.Category.FirstOrDefault().CategoryName))
                    .ForMember(p => p.UnitName, name => name.MapFrom(src => src.ProductUnit.UnitName));

                cfg.CreateMap<ProductImage, ProductImageDto>();
                cfg.CreateMap<ProductVariation, ProductVariationDto>();
            });
        }

        public List<BrandDto> GetBrandsList()
        {
            List<Brand> model = _brand.GetBrandsList();
            if (model == null)
                return null;

            IMapper mapper = _config.CreateMapper();
            List<BrandDto> dtos = mapper.Map<List<Brand>, List<BrandDto>>(model);
            return dtos;
        }
        public BrandDto GetBrand(string id)
        {
            Brand model = _brand.GetBrand(id);
            if (model == null)
                return null;

            IMapper mapper = _config.CreateMapper();
            BrandDto dto = mapper.Map<Brand, BrandDto>(model);
            return dto;
        }

        public List<ProductDto> GetProductsForBrand(string id)
        {
            List<Product> model = _brand.GetProductsList(id);
            if (model == null)
                return null;

            IMapper mapper = _config.CreateMapper();
            // An empty product list from the repository maps to an empty list, not to null.
            List<ProductDto> dtos = mapper.Map<List<Product>, List<ProductDto>>(model);
            return dtos;
        }
    }
}
